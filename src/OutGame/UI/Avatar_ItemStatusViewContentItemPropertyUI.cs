/*
 * Shows the property name, level and description of an equipment item that has a property. Any
 * other item, including one where the cast yields null, leaves the section hidden. After the
 * labels are filled, the table is repositioned so its rows lay out to the new text sizes.
 */
using UnityEngine;
using Common;

namespace OutGame.UI
{
	public class Avatar_ItemStatusViewContentItemPropertyUI : Avatar_ItemStatusViewContentItemUI
	{
        [SerializeField]
        UITable table_;
        [SerializeField]
        UILabel name_label_;
        [SerializeField]
        UILabel level_label_;
        [SerializeField]
        UILabel description_label_;

        public override void Init(ItemInfo info)
        {
            EquipmentItemInfo equip_info = info as EquipmentItemInfo;
            SetActive(false);
            // The null check covers items that are not EquipmentItemInfo, and hasProperty gates
            // reading propertyLevelTableData.
            if (null != equip_info && equip_info.hasProperty)
            {
                SetActive(true);
                SetName(equip_info.propertyLevelTableData.name);
                SetLevel(equip_info.propertyLevel);
                SetDescription(equip_info.propertyLevelTableData.description);
                table_.Reposition();
            }
        }

        public override void UnInit()
        {
        }
		
        void SetName(string name)
        {
            name_label_.text = name;
        }
		
        void SetLevel(int level)
        {
            // Uses a thousands separator and no decimals with the current culture; for example,
            // level 1234 becomes "Lv.1,234" with a comma separator.
            level_label_.text = string.Format("Lv.{0:#,##0}", level);
        }
		
        void SetDescription(string description)
        {
            description_label_.text = description;
        }
	}
}
