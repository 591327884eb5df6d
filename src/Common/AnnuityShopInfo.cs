/*
 * Shop info that adds an unlock item ID and a quest group to ShopInfo, all read-only.
 */
namespace Common {
	public interface AnnuityShopInfo : ShopInfo {
		int unlockItemID {get;}
		QuestInfoGroup questInfoGroup {get;}
	}
}
