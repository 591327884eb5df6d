/*
 * Stack of consumable item infos of one kind, reachable by index; coolTime is a float here, while
 * the table row stores an int.
 */
using UnityEngine;

namespace Common
{
    public interface ConsumableItemOverlapBinder : ItemOverlapBinder {
		float coolTime {get;}
        
        ConsumableItemType consumableItemType {get;}
		ConsumableItemTableData consumableItemTableData {get;}

        int GetCountOfConsumableItemInfo();
		ConsumableItemInfo GetConsumableItemInfoByIndex(int index);
    }
}
