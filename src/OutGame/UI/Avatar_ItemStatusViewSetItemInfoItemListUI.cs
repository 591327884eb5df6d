/*
 * Shows a set's piece icons in the fixed rows, one row per piece in the set table, and marks each
 * row by whether the group has an item at the same index. Extra rows stay hidden.
 */
using Common;
using System.Collections.Generic;
using UnityEngine;

namespace OutGame.UI
{
    public class Avatar_ItemStatusViewSetItemInfoItemListUI : Utility.MonoObject
    {
        [SerializeField, MyGUIToggle, Label("自動設定フラグ")]
        private bool auto_setting_ = false;

        [SerializeField, MyGUIDisable, Label("アイテム情報アイテムUIリスト")]
        private List<Avatar_ItemStatusViewSetItemInfoItemListItemUI> item_ui_list_ = new List<Avatar_ItemStatusViewSetItemInfoItemListItemUI>();


        public void Init(EquipmentItemSetGroup group, ItemSetAbilityTableData set_ability_data)
        {
            for (int i = 0; i < item_ui_list_.Count; ++i)
            {
                // 非表示にする
                item_ui_list_[i].SetActive(false);

                // 能力の数が0なら以降処理はしない
                if (i < set_ability_data.GetCountOfSetEquipmentItemData())
                {
                    // 表示する
                    item_ui_list_[i].SetActive(true);

                    // アイコンテクスチャをセットする
                    var data = set_ability_data.GetSetEquipmentItemDataByIndex(i);
                    item_ui_list_[i].SetIconTexture(data.iconTexture);
                    // Matching is by index: row i counts as equipped only when the group is given
                    // and returns a non-null item at i, so a null group marks every piece as not
                    // equipped.
                    item_ui_list_[i].SetEquipObj(group != null && null != group.GetEquipmentItemByIndex(i));
                }
            }
        }

        public void UnInit()
        {
            
        }
    }
}
