/*
 * Shows level-up material items in a recycled NGUI scroll list, five per row group. Init copies
 * the items, computes the last row, bounds the wrap content and resets the scroll view, which
 * makes OnInitializeItem give each group its slice via RefreshItem. Refresh only redraws selection
 * marks, and UnInit clears the data and shows the blank object.
 */
using System.Collections.Generic;
using UnityEngine;

namespace OutGame.UI {
    public class UpgradeItem_LevelPageMaterialItemViewListUI : Utility.MonoObject {
        [SerializeField] UIScrollView scroll_view_;
        [SerializeField] UIWrapContent wrap_content_;
        [SerializeField] List<UpgradeItem_LevelPageMaterialItemViewListGroupUI> group_ui_list_;
        [SerializeField] GameObject blank_obj_;
        [SerializeField] GameObject unblank_obj_;
        [SerializeField] bool auto_setting_ = false;
        /// <summary>
        /// Last row index from CalcMaxScrollCount: 7 materials give 6 / 5 = 1, and an empty list
        /// gives 0.
        /// </summary>
        int max_scroll_count_;
        int horizon_count_ = 5;

        List<Common.ItemInfo> material_list_ = new List<Common.ItemInfo>();
        /// <summary>
        /// material item view list를 초기화한다.
        /// </summary>
        public void Init(List<Common.ItemInfo> material_list) {
            material_list_.Clear();
            material_list_.AddRange(material_list);

            blank_obj_.SetActive(false);
            unblank_obj_.SetActive(true);

            max_scroll_count_ = CalcMaxScrollCount();
            // With 7 materials minIndex is -1, and it never rises above -1 even for a single row.
            wrap_content_.minIndex = Mathf.Min(-1, -max_scroll_count_);
            // Set before ResetPosition, whose WrapContent call fills the groups through this
            // callback.
            wrap_content_.onInitializeItem = new UIWrapContent.OnInitializeItem(OnInitializeItem);
            ResetPosition();
        }
        /// <summary>
        /// material item view list를 초기화 해제한다.
        /// </summary>
        public void UnInit() {
            material_list_.Clear();

            blank_obj_.SetActive(true);
            unblank_obj_.SetActive(false);
        }
        /// <summary>
        /// material item view list를 갱신한다.
        /// </summary>
        public void Refresh() {
            foreach (var group in group_ui_list_) {
                group.Refresh();
            }
        }
        /// <summary>
        /// item ui를 갱신합니다.
        /// </summary>
        void RefreshItem(int wrap_index, int real_index) {
            // With 7 materials, row 1 starts at 5 and takes Min(5, 2) = 2 items; a start at or
            // past the count empties and hides the group.
            var start_index = real_index * horizon_count_;
            if (start_index < material_list_.Count) {
                var count = Mathf.Min(horizon_count_, material_list_.Count - start_index);
                group_ui_list_[wrap_index].SetActive(true);
                group_ui_list_[wrap_index].Init(material_list_.GetRange(start_index, count));
            } else {
                group_ui_list_[wrap_index].UnInit();
                group_ui_list_[wrap_index].SetActive(false);
            }
        }
        /// <summary>
        /// wrap컨텐츠 초기화 함수
        /// </summary>
        void OnInitializeItem(GameObject go, int wrap_index, int real_index) {
            // Rows come from the negated real index; a group past the last row uses its wrap index
            // as row, whose start always reaches the count, so it stays hidden.
            if (wrap_index <= max_scroll_count_) {
                RefreshItem(wrap_index, -real_index);
            } else {
                RefreshItem(wrap_index, wrap_index);
            }
        }
        /// <summary>
        /// 스크롤 뷰의 갯수를 계산합니다.
        /// </summary>
        int CalcMaxScrollCount() {
            return Mathf.Max(0, material_list_.Count - 1) / horizon_count_;
        }
        /// <summary>
        /// 스크롤 뷰의 포지션을 초기화 합니다.
        /// </summary>
        void ResetPosition() {
            // Stops spring motion, moves the panel back to its local origin, then sorts the wrap
            // children by name and re-wraps; group_ui_list_ is indexed by wrap index, so its order
            // must match that sort.
            scroll_view_.DisableSpring();
            scroll_view_.MoveRelative(-scroll_view_.transform.localPosition);
            wrap_content_.SortAlphabetically();
            wrap_content_.WrapContent();
        }
    }
}
