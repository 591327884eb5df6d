using System.Collections.Generic;
using UnityEngine;

namespace OutGame.UI {
    /// <summary>
    /// One row of the level material grid. Each slot shows one item of the sublist the row is
    /// given.
    /// </summary>
    public class UpgradeItem_LevelPageMaterialItemViewListGroupUI : Utility.MonoObject {
        [SerializeField] List<UpgradeItem_LevelPageMaterialItemViewListItemUI> item_ui_list_;
        [SerializeField] bool auto_setting_ = false;
        /// <summary>
        /// material item view list group ui를 초기화 한다.
        /// </summary>
        public void Init(List<Common.ItemInfo> item_list) {
            // Slots past the end of item_list are cleared and hidden. A last row of 3 items in 5
            // slots shows 3, and an empty list hides every slot.
            for (int i = 0; i < item_ui_list_.Count; ++i) {
                if (i < item_list.Count) {
                    item_ui_list_[i].SetActive(true);
                    item_ui_list_[i].Init(item_list[i]);
                } else {
                    item_ui_list_[i].UnInit();
                    item_ui_list_[i].SetActive(false);
                }
            }
        }
        /// <summary>
        /// material item view list group ui를 초기화 해제한다.
        /// </summary>
        public void UnInit() {
            foreach (var item_ui in item_ui_list_) {
                item_ui.UnInit();
            }
        }
        /// <summary>
        /// material item view list group ui를 갱신한다.
        /// </summary>
        public void Refresh() {
            foreach (var item_ui in item_ui_list_) {
                item_ui.Refresh();
            }
        }
    }
}
