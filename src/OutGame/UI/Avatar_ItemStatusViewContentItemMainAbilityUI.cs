/*
 * Shows main-ability rows for an equipment or gem item using a fixed, serialized pool of text
 * rows; abilities beyond the pool size are not shown. Init hides the section and dispatches on
 * itemType, and each branch shows it only when the item has at least one main ability. For
 * equipment, each value is split into a base part and an enhancement bonus. An unequipped item is
 * also compared with the item in the same slot on the selected avatar.
 */
using System.Collections.Generic;
using UnityEngine;
using Common;

namespace OutGame.UI
{
    public class Avatar_ItemStatusViewContentItemMainAbilityUI : Avatar_ItemStatusViewContentItemUI
    {
        [SerializeField]
        bool auto_setting_;
        [SerializeField]
        List<Avatar_ItemStatusViewContentItemMainAbilityTextUI> text_ui_list_ = new List<Avatar_ItemStatusViewContentItemMainAbilityTextUI>();

        public override void Init(ItemInfo info)
        {
            SetActive(false);
            if (ItemType.Equipment == info.itemType)
            {
                InitEquipmentItem(info as EquipmentItemInfo);
            }
            else if (ItemType.Gem == info.itemType)
            {
                InitGemItem(info as GemItemInfo);
            }
        }

        public override void UnInit()
        {
        }

        void InitEquipmentItem(EquipmentItemInfo info)
        {
            // A count of zero or less returns early, so the section stays hidden from Init.
            if (0 >= info.GetCountOfMainAbilityData())
            {
                return;
            }
            SetActive(true);

            AvatarInfo avatar_info = AccountInfo<AvatarInfoManager>.instance.selectedAvatarInfo;
            EquipmentItemEquipSlot equip_slot = avatar_info.itemEquipSlot;

            for (int i = 0; i < text_ui_list_.Count; i++)
            {
                // Hide each row first so rows left over from an item with more abilities do not
                // linger.
                text_ui_list_[i].SetActive(false);
                if (i < info.GetCountOfMainAbilityData())
                {
                    text_ui_list_[i].SetActive(true);
                    AbilityData item_data = info.GetMainAbilityDataByIndex(i);
                    // The bonus is the level table's ability at the same index, scaled by the
                    // enhancement table's increase through AbilityData's multiply operator.
                    AbilityData enhance_data = info.levelTableData.GetAbilityDataByIndex(i) * info.enhanceLevelTableData.increaseAbility;
                    // This default value is passed on unchanged when the item is equipped or its
                    // slot holds nothing.
                    AbilityData varience_data = new AbilityData();

                    if (!info.isEquiped)
                    {
                        // Compares against whatever the selected avatar wears at index 0 of the
                        // same equipmentItemType.
                        EquipmentItemInfo target_info = equip_slot.GetEquipmentItemInfo(info.equipmentItemType, 0);
                        if (null != target_info)
                        {
                            // The comparison is made by ability type rather than by index; for
                            // example, a candidate at 120 against an equipped 100 gives +20, shown
                            // in green.
                            varience_data = item_data - target_info.GetMainAbilityDataByAbilityType(item_data.abilityType);
                        }
                    }

                    // The main label shows the total minus the bonus, so if the total is 120 and
                    // the bonus is 20, it shows 100 next to "+20".
                    text_ui_list_[i].SetMainAbility(item_data - enhance_data);
                    text_ui_list_[i].SetEnhanceAbility(enhance_data);
                    text_ui_list_[i].SetVarienceAbility(varience_data);
                }
            }
        }

        void InitGemItem(GemItemInfo info)
        {
            if (0 >= info.GetCountOfMainAbilityData())
            {
                return;
            }
            SetActive(true);

            for (int i = 0; i < text_ui_list_.Count; i++)
            {
                text_ui_list_[i].SetActive(false);
                if (i < info.GetCountOfMainAbilityData())
                {
                    text_ui_list_[i].SetActive(true);
                    text_ui_list_[i].SetMainAbility(info.GetMainAbilityDataByIndex(i));
                    // Gems have no enhancement or comparison, so default AbilityData values go to
                    // both of those labels.
                    text_ui_list_[i].SetEnhanceAbility(new AbilityData());
                    text_ui_list_[i].SetVarienceAbility(new AbilityData());
                }
            }
        }
    }
}
