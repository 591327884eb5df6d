/*
 * Lists the abilities of an equipment item's gem slot, one row each, under a grid. Init hides the
 * whole list first and shows it only when the slot has at least one ability. Rows are reused from
 * item_ui_list_ by index, and new ones are made from a prefab when the list is too short, so the
 * list only grows. After filling, the grid is repositioned to lay out the rows.
 */
using Common;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

using Object = UnityEngine.Object;

namespace OutGame.UI
{
    public class Avatar_ItemStatusViewGemInfoAbilityListUI : Utility.MonoObject
    {
        [SerializeField, MyGUIGrid, Label("グリッド")]
        private UIGrid grid_ = default;

        [SerializeField, MyGUIToggle, Label("自動設定フラグ")]
        private bool auto_setting_ = false;

        [SerializeField, MyGUIDisable, Label("アビリティ情報アイテムUIリスト")]
        private List<Avatar_ItemStatusViewGemInfoAbilityListItemUI> item_ui_list_ = new List<Avatar_ItemStatusViewGemInfoAbilityListItemUI>();


        public void Init(EquipmentItemInfo info)
        {
            // Starting hidden means an item with no abilities leaves the whole list inactive.
            SetActive(false);
            // 能力の数が0なら非表示
            if (0 < info.gemEquipSlot.GetCountOfAbilityData())
            {
                SetActive(true);
                // 一度非表示にする
                HideAllItemUI();

                // Hiding every row first keeps rows left over from an item with more abilities out
                // of view. For example, 5 pooled rows and 3 abilities leaves rows 3 and 4
                // inactive.
                for (int i = 0; i < info.gemEquipSlot.GetCountOfAbilityData(); ++i)
                {
                    // 使用しているアイテムUIを取得する
                    var item_ui = GetItemUI(i);
                    item_ui.SetActive(true);

                    // 能力値をセットする
                    item_ui.SetAbility(info.gemEquipSlot.GetAbilityDataByIndex(i));
                }

                // 再配置する
                ResetPosition();
            }
        }

        public void UnInit()
        {

        }

        /// <summary>
        /// The loop asks for indices in order from zero, so index is at most Count and a new row
        /// always lands at that same index.
        /// </summary>
        private Avatar_ItemStatusViewGemInfoAbilityListItemUI GetItemUI(int index)
        {
            if (index < item_ui_list_.Count)
            {
                return item_ui_list_[index];
            }

            // 登録されていない場合はプレハブからオブジェクトとして生成してリストに格納する
            var path = Path.Combine(Path.Combine("Assets", "Res/Object/UI/OutGame/CommonUI/"), string.Format("{0}.prefab", "GemAbilityUI"));
            var asset_data = GameAssetData<UIObjectAssetData>.instance;
            var prefab = asset_data.GetUIObjectByPath(path);
            // Created under the grid so it is laid out with the others. The new UI is only recorded in the list here.
            var obj = Object.Instantiate(prefab, grid_.transform);
            var item_ui = obj.GetComponent<Avatar_ItemStatusViewGemInfoAbilityListItemUI>();
            // リストに格納
            item_ui_list_.Add(item_ui);
            return item_ui;
        }

        private void HideAllItemUI()
        {
            foreach (var ui in item_ui_list_)
            {
                ui.SetActive(false);
            }
        }

        private void ResetPosition()
        {
            grid_.Reposition();
        }
    }
}
