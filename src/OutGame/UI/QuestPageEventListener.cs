/*
 * Declares one callback for claiming the reward of a given quest.
 */
using Common;
using Common.UI;

namespace OutGame.UI
{
	public interface QuestPageEventListener : PageEventListener
	{
		void OnGainReward( QuestInfo info );
	}
}
