/*
 * Exposes combinable-item data for a group of stacks by reading the shared item table row as
 * CombinableItemTableData, and narrows the base class's stack accessors to CombinableItemInfo.
 * Enhance-level rolls go to the table data only for the three enhance item types.
 */
using UnityEngine;

namespace Common {
	public class CombinableItemOverlapBinderImpl : ItemOverlapBinderImpl, CombinableItemOverlapBinder {
		//============================================================
		// CombinableItemOverlapBinder
		//============================================================
		public int grade {
			get { return combinableItemTableData.grade; }
		}
		public CombinableItemType combinableItemType {
			get { return combinableItemTableData.combinableType; }
		}
		//============================================================
		public CombinableItemTableData combinableItemTableData {
			// The item ID must resolve to a CombinableItemTableData row. For any other row the
			// as-cast yields null, and grade, combinableItemType and the enhance roll cannot be
			// read.
			get { return itemTableData as CombinableItemTableData; }
		}
        public int GetCountOfCombinableItemInfo()
        {
            return GetCountOfItemInfo();
        }

        public CombinableItemInfo GetCombinableItemInfoByIndex(int index)
        {
            return GetItemInfoInfoByIndex(index) as CombinableItemInfo;
        }

        public int GetEnhanceLevelByRandomChoice()
        {
            switch(combinableItemType) {
            case CombinableItemType.Weapon_Enhance:
            case CombinableItemType.Armor_Enhance:
            case CombinableItemType.Accessory_Enhance:
                return combinableItemTableData.GetEnhanceLevelByRandomChoice();
            }
            return 0;
        }
		//============================================================
	}
}
