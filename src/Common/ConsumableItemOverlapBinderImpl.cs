/*
 * Gives consumable stack groups their cool time and consumable type from the item table row cast
 * to ConsumableItemTableData, and returns the base class's stacks as ConsumableItemInfo.
 */
using UnityEngine;

namespace Common {
	public class ConsumableItemOverlapBinderImpl : ItemOverlapBinderImpl, ConsumableItemOverlapBinder {
		//============================================================
		// ConsumableItemOverlapBinder
		//============================================================
		public float coolTime {
			get { return consumableItemTableData.coolTime; }
		}
		public ConsumableItemType consumableItemType {
			get { return consumableItemTableData.consumableType; }
		}
		//============================================================
		public ConsumableItemTableData consumableItemTableData {
			get { return itemTableData as ConsumableItemTableData; }
		}
        public int GetCountOfConsumableItemInfo()
        {
            return GetCountOfItemInfo();
        }

        public ConsumableItemInfo GetConsumableItemInfoByIndex(int index)
        {
            // Yields null both for an index past the last stack and for a stack that is not a
            // ConsumableItemInfo.
            return GetItemInfoInfoByIndex(index) as ConsumableItemInfo;
        }
		//============================================================
	}
}
