/*
 * Fills the fixed set-bonus rows from a set's ability table, one row per bonus, and leaves rows
 * past the table's count hidden. Each row is tinted by whether the equipped group holds enough
 * pieces.
 */
using Common;
using System.Collections.Generic;
using UnityEngine;

namespace OutGame.UI
{
    public class Avatar_ItemStatusViewSetItemInfoInfoListUI : Utility.MonoObject
    {
        [SerializeField, MyGUIToggle, Label("自動設定フラグ")]
        private bool auto_setting_ = false;

        [SerializeField, MyGUIDisable, Label("アビリティ情報アイテムUIリスト")]
        private List<Avatar_ItemStatusViewSetItemInfoInfoListItemUI> item_ui_list_ = new List<Avatar_ItemStatusViewSetItemInfoInfoListItemUI>();


        public void Init(EquipmentItemSetGroup group, ItemSetAbilityTableData set_ability_data)
        {
            for (int i = 0; i < item_ui_list_.Count; ++i)
            {
                // 非表示にする
                item_ui_list_[i].SetActive(false);

                // 能力の数が0なら以降処理はしない
                if (i < set_ability_data.GetCountOfAbilityData())
                {
                    // 表示する
                    item_ui_list_[i].SetActive(true);

                    // 能力値をセットする
                    var data = set_ability_data.GetAbilityDataByIndex(i);
                    // Item1 is the piece count for the bonus and Item2 is its ability.
                    item_ui_list_[i].SetAbility(data.Item2);
                    item_ui_list_[i].SetNumber(data.Item1);
                    // With no group every bonus is greyed. Otherwise a bonus needing 3 pieces is
                    // grey with 2 equipped and keeps its colour with 3 or more.
                    item_ui_list_[i].SetNumberColor(group == null ? false : data.Item1 <= group.GetCountOfEquipmentItem());
                }
            }
        }


        public void UnInit()
        {

        }
    }
}
