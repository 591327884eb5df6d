/*
 * For equipment that belongs to a set, shows the set's name plus its member-item list and its
 * set-bonus list. The set group comes from the selected avatar's equip slots, looked up by
 * setAbilityID. The set ability table row is looked up in the game table by the same ID. Both are
 * handed to each child list.
 */
using UnityEngine;
using Common;

namespace OutGame.UI
{
	public class Avatar_ItemStatusViewContentItemSetItemInfoUI : Avatar_ItemStatusViewContentItemUI
	{
        [SerializeField]
        UILabel set_name_label_;
        [SerializeField]
        Avatar_ItemStatusViewSetItemInfoItemListUI item_list_ui_;
        [SerializeField]
        Avatar_ItemStatusViewSetItemInfoInfoListUI info_list_ui_;

        public override void Init(ItemInfo info)
        {
            EquipmentItemInfo equip_info = info as EquipmentItemInfo;
            SetActive(false);
            // Non-equipment items fail the cast and non-set equipment fails isSetItem; either way
            // the section stays hidden.
            if (null != equip_info && equip_info.isSetItem)
            {
                SetActive(true);

                AvatarInfo avatar_info = AccountInfo<AvatarInfoManager>.instance.selectedAvatarInfo;
                EquipmentItemSetGroup set_item_group = avatar_info.itemEquipSlot.GetItemSetGroupBySetAbilityID(equip_info.setAbilityID);
                ItemSetAbilityTableData ability_data = GameTable<ItemSetAbilityTableDataManager>.instance.GetSetAbilityTableDataByID(equip_info.setAbilityID);

                set_name_label_.text = ability_data.name;
                item_list_ui_.Init(set_item_group, ability_data);
                info_list_ui_.Init(set_item_group, ability_data);
            }
        }

        public override void UnInit()
        {
            // Forwards to both children even if Init left the section hidden.
            item_list_ui_.UnInit();
            info_list_ui_.UnInit();
        }
	}
}
