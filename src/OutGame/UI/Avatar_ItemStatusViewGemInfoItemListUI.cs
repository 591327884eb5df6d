/*
 * Fills a fixed, pre-assigned set of gem slot rows from an equipment item's gem slots. The list
 * never grows, so slots beyond its count are not shown.
 */
using Common;
using System.Collections.Generic;
using UnityEngine;

namespace OutGame.UI
{
    public class Avatar_ItemStatusViewGemInfoItemListUI : Utility.MonoObject
    {
        [SerializeField, MyGUIToggle, Label("自動設定フラグ")]
        private bool auto_setting_ = false;

        [SerializeField, MyGUIDisable, Label("ジェムアイテム情報アイテムUIリスト")]
        private List<Avatar_ItemStatusViewGemInfoItemListItemUI> item_ui_list_ = new List<Avatar_ItemStatusViewGemInfoItemListItemUI>();


        public void Init(EquipmentItemInfo info)
        {
            // スロットの数分ループ
            for (int i = 0; i < item_ui_list_.Count; ++i)
            {
                // 装備の装着スロット数よりも小さいか
                if (i < info.gemEquipSlot.GetCountOfGemItemType())
                {
                    item_ui_list_[i].SetActive(true);
                    // Open state and texture are set before Init, which may get a null gem and
                    // then hide only the item part while the slot frame stays.
                    item_ui_list_[i].OpenSlot(info.gemEquipSlot.IsOpenable(i));
                    item_ui_list_[i].SetSlotTexture(info.gemEquipSlot.GetSlotTexutreByIndex(i));
                    item_ui_list_[i].Init(info.gemEquipSlot.GetGemItemInfoByIndex(i));
                }
                else
                {
                    item_ui_list_[i].UnInit();
                    item_ui_list_[i].SetActive(false);
                }
            }
        }

        public void UnInit()
        {
            // Clears the stored gem in every row without hiding any of them.
            foreach (var ui in item_ui_list_)
            {
                ui.UnInit();
            }
        }
    }
}
