/*
 * Item that serves as material: its combinable kind and row, the exp it gives and what using it
 * costs.
 */
namespace Common {
	public interface CombinableItemInfo : ItemInfo {
		CombinableItemType combinableItemType {get;}
		CombinableItemTableData combinableItemTableData {get;}

		int materialGainExp {get;}
		CurrencyType materialUsePriceType {get;}
		int materialUsePrice {get;}
	}
}
