/*
 * Shows one material item in a slot, the selected count against the maximum, and a button that
 * clears every selected material through the owner's material system.
 */
using UnityEngine;

namespace OutGame.UI {
    public class UpgradeItem_LevelPageChangeResultMaterialUI : Utility.MonoObject {
        [SerializeField] UpgradeItem_PageListItemLevelPageUI owner_;
        [SerializeField] Slot_ItemUI slot_ui_;
        [SerializeField] UILabel count_label_;
        [SerializeField] GameObject button_obj_;

        bool is_set_default_color_ = false;
        Color default_color_ = Color.white;
        /// <summary>
        /// material info ui의 정보를 설정한다.
        /// </summary>
        public void SetMaterialInfo(Common.ItemInfo info) {
            // Button and slot are hidden first, so a null item leaves an empty slot with no
            // button.
            button_obj_.SetActive(false);
            slot_ui_.SetActiveItemSlot(false);
            if(info != null) {
                button_obj_.SetActive(true);
                slot_ui_.SetActiveItemSlot(true);
                slot_ui_.SetItemInfo(info);
            }
        }
        /// <summary>
        /// material info ui의 갯수 정보를 설정한다.
        /// </summary>
        public void SetCount(int curr_count, int max_count) {
            // The label's own color is captured before any recolor, so a red from an earlier call
            // is never stored as the default.
            InitDefaultColor();
            // Counts use thousands separators, so 1234 of 2000 reads 1,234 / 2,000; the label
            // turns red once the count reaches the maximum, as in 10 / 10.
            count_label_.text = string.Format("{0:#,##0} / {1:#,##0}", curr_count, max_count);
            count_label_.color = curr_count >= max_count ? Color.red : default_color_;
        }

        /// <summary>
        /// 재료 바꾸기 버튼
        /// </summary>
        public void OnDeselectAllClick() {
            owner_.listener.materialInfoSystem.DeselectAll(true);
        }
        /// <summary>
        /// 기본 색상을 초기화 한다.
        /// </summary>
        void InitDefaultColor() {
            if (false == is_set_default_color_) {
                default_color_ = count_label_.color;
                is_set_default_color_ = true;
            }
        }
    }
}
