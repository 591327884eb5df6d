/*
 * Adds the consumable kind and its table row to ItemInfo.
 */
namespace Common
{
	public interface ConsumableItemInfo : ItemInfo {
		ConsumableItemType consumableItemType {get;}
		ConsumableItemTableData consumableItemTableData {get;}
	}
}
