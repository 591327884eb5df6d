/*
 * Declares one callback that selects a ranking page by ranking type.
 */
using Common;
using Common.UI;

namespace OutGame.UI
{
	public interface RankingPageEventListener : PageEventListener
	{
		void OnSelectRankingPageByRankingType( RankingType ranking_type );
	}
}
