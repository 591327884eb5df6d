/*
 * Declares shop callbacks for switching category or a string-keyed sub-category, claiming a quest
 * reward, and buying a shop entry.
 */
using Common;
using Common.UI;

namespace OutGame.UI
{
	public interface ShopPageEventListener : PageEventListener
	{
		void OnChangePageByCategory			( ShopCategory category );
		void OnChangePageBySubCategory		( string sub_category );
		void OnGainRewardByQuestInfo		( QuestInfo info );
		void OnPurchaseByShopInfo			( ShopInfo info );
	}
}
