/*
 * Content section listing the gems and gem abilities of equipment items; for any other item type
 * it stays hidden. Init hands the same EquipmentItemInfo to both child lists. UnInit forwards to
 * both children whether or not Init showed the section.
 */
using UnityEngine;
using Common;

namespace OutGame.UI
{
    public class Avatar_ItemStatusViewContentItemGemInfoUI : Avatar_ItemStatusViewContentItemUI
    {
        [SerializeField]
        Avatar_ItemStatusViewGemInfoItemListUI item_list_ui_;
        [SerializeField]
        Avatar_ItemStatusViewGemInfoAbilityListUI ability_list_ui_;

        public override void Init(ItemInfo info)
        {
            SetActive(false);
            if (ItemType.Equipment == info.itemType)
            {
                SetActive(true);
                // The itemType check is what this cast relies on; if the item is not an
                // EquipmentItemInfo, as yields null and the child lists receive null.
                EquipmentItemInfo equipment_item_info = info as EquipmentItemInfo;
                item_list_ui_.Init(equipment_item_info);
                ability_list_ui_.Init(equipment_item_info);
            }
        }

        public override void UnInit()
        {
            item_list_ui_.UnInit();
            ability_list_ui_.UnInit();
        }
    }
}
