/*
 * Shows the items of one inventory page in a recycled NGUI scroll view, five items per row. Init
 * copies the items, works out the last row index, hooks the wrap content callback and rewinds the
 * scroll view. As NGUI wraps its children it calls OnInitializeItem, which maps each child to a
 * row and gives that row's slice to the matching group. Refresh and ChangeSaleMode only pass
 * through to the groups already bound.
 */
namespace OutGame.UI
{
    using Common;

    using UnityEngine;

    using System.Collections.Generic;

    // 인벤토리 Item List.
    public class Avatar_InventoryItemListUI : Utility.MonoObject
    {
        [SerializeField]
        private UIScrollView scroll_view_ = null;
        [SerializeField]
        private UIWrapContent wrap_content_ = null;
        private int max_scroll_count_;

        [SerializeField]
        private bool auto_setting_ = false;
        [SerializeField]
        private List<Avatar_InventoryItemGroupUI> group_ui_list_ = new List<Avatar_InventoryItemGroupUI>();

        private List<ItemInfo> info_list_ = new List<ItemInfo>();
        private int horizon_count_ = 5;

        #region unity function

        #endregion

        #region interface 

        public void Init(List<Common.ItemInfo> info_list)
        {
            this.info_list_.Clear();
            this.info_list_.AddRange(info_list);

            this.max_scroll_count_ = CalcMaxScrollCount();
            // minIndex stays at -1 or below even for a single row. With 12 items the last row is
            // 2, so minIndex is -2.
            this.wrap_content_.minIndex = Mathf.Min(-1, -this.max_scroll_count_);
            // Assigned before ResetPosition, because its WrapContent call fires this callback for
            // the children.
            this.wrap_content_.onInitializeItem = OnInitializeItem;

            this.ResetPosition();
        }
        public void UnInit()
        {
            this.info_list_.Clear();
        }
        public void Refresh()
        {
            foreach(var item in this.group_ui_list_)
            {
                item.Refresh();
            }
        }
        public void ChangeSaleMode(bool sale_mode)
        {
            foreach(var item in this.group_ui_list_)
            {
                item.ChangeSaleMode(sale_mode);
            }
        }

        #endregion

        #region implementation

        /// <summary>
        /// wrap_index indexes group_ui_list_ directly, so the list needs one group per wrapped
        /// child, in the same order. Row 2 of 12 items starts at index 10 and takes min(5, 2) = 2
        /// items. A row at or past the end hides its group.
        /// </summary>
        private void RefreshItem(int wrap_index, int real_index)
        {
            var index = real_index * this.horizon_count_;

            if(index < this.info_list_.Count)
            {
                var count = Mathf.Min(this.horizon_count_, this.info_list_.Count - index);

                this.group_ui_list_[wrap_index].SetActive(true);
                this.group_ui_list_[wrap_index].Init(this.info_list_.GetRange(index, count));
            }
            else
            {
                this.group_ui_list_[wrap_index].UnInit();
                this.group_ui_list_[wrap_index].SetActive(false);
            }
        }

        /// <summary>
        /// Within the row range, real_index counts from 0 downward, so it is negated into a row
        /// number. A child whose wrap index is past the last row is given a row beyond the data,
        /// and its group is hidden.
        /// </summary>
        private void OnInitializeItem(GameObject go, int wrap_index, int real_index)
        {
            if(wrap_index <= this.max_scroll_count_)
                this.RefreshItem(wrap_index, -real_index);
            else
                this.RefreshItem(wrap_index, wrap_index);
        }

        private int CalcMaxScrollCount()
        {
            // Index of the last row: 12 items give 11 / 5 = 2, and an empty list gives 0.
            return Mathf.Max(0, this.info_list_.Count - 1) / this.horizon_count_;
        }
        private void ResetPosition()
        {
            this.scroll_view_.DisableSpring();
            this.scroll_view_.MoveRelative(-this.scroll_view_.transform.localPosition);

            this.wrap_content_.SortAlphabetically();
            this.wrap_content_.WrapContent();
        }

        #endregion
    }
}
