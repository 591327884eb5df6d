/*
 * Shows sub-ability rows for an equipment or gem item from a fixed, serialized pool of labels.
 * Init hides the section and dispatches on itemType. Each branch shows the section only when the
 * item has at least one sub-ability, then fills rows in index order and hides the extra ones. With
 * 4 rows and 2 abilities, rows 0–1 show and rows 2–3 hide; with 6 abilities, only the first 4
 * appear.
 */
using System.Collections.Generic;
using UnityEngine;
using Common;

namespace OutGame.UI
{
    public class Avatar_ItemStatusViewContentItemSubAbilityUI : Avatar_ItemStatusViewContentItemUI
    {
        [SerializeField]
        bool auto_setting_;
        [SerializeField]
        List<Avatar_ItemStatusViewContentItemSubAbilityTextUI> text_ui_list_ = new List<Avatar_ItemStatusViewContentItemSubAbilityTextUI>();

        public override void Init(ItemInfo info)
        {
            SetActive(false);
            // Items of any other type leave the section hidden.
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
            if (0 >= info.GetCountOfSubAbilityData())
            {
                return;
            }
            SetActive(true);

            for (int i = 0; i < text_ui_list_.Count; i++)
            {
                // Hide before deciding, so a row filled for an earlier item with more
                // sub-abilities does not stay visible.
                text_ui_list_[i].SetActive(false);
                if (i < info.GetCountOfSubAbilityData())
                {
                    text_ui_list_[i].SetActive(true);
                    text_ui_list_[i].SetAbility(info.GetSubAbilityDataByIndex(i));
                }
            }
        }

        void InitGemItem(GemItemInfo info)
        {
            if (0 >= info.GetCountOfSubAbilityData())
            {
                return;
            }
            SetActive(true);

            for (int i = 0; i < text_ui_list_.Count; i++)
            {
                text_ui_list_[i].SetActive(false);
                if (i < info.GetCountOfSubAbilityData())
                {
                    text_ui_list_[i].SetActive(true);
                    text_ui_list_[i].SetAbility(info.GetSubAbilityDataByIndex(i));
                }
            }
        }
    }
}
