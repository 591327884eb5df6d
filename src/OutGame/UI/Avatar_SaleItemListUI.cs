/*
 * Lists the items selected for sale in a recycled NGUI scroll view, five items per row. FillUI
 * copies the selection out of the owner's sale system by index, works out the last row, hooks the
 * wrap content callback and rewinds the view. Every Init and Refresh therefore rebuilds the list
 * and scrolls back to the top. OnInitializeItem then maps each wrapped child to a row and binds
 * that row's slice to the matching group.
 */
namespace OutGame.UI
{
    using Common;

    using UnityEngine;

    using System.Collections.Generic;

    // 판매 Item List.
    public class Avatar_SaleItemListUI : Utility.MonoObject
    {
        [SerializeField]
        private AvatarPageUI owner_ = null;
        [SerializeField]
        private UIScrollView scroll_view_ = null;
        [SerializeField]
        private UIWrapContent wrap_content_ = null;
        private int max_scroll_count_;

        [SerializeField]
        private bool auto_setting_ = false;
        [SerializeField]
        private List<Avatar_SaleItemGroupUI> group_ui_list_ = new List<Avatar_SaleItemGroupUI>();

        private List<ItemInfo> sale_item_list_ = new List<ItemInfo>();
        private int horizon_count_ = 5;

        #region unity function

        #endregion

        #region interface 

        public void Init()
        {
            this.FillUI();
        }
        public void UnInit()
        {
        }
        public void Refresh()
        {
            this.FillUI();
        }
        public void MoveFrame()
        {
        }

        private void FillUI()
        {
            this.sale_item_list_.Clear();
            // Copies the selection, so rows bind from this list until the next fill.
            for(int i = 0; i < this.owner_.listener.selectSaleItemSystem.GetCountOfItemInfo(); i++)
            {
                this.sale_item_list_.Add(this.owner_.listener.selectSaleItemSystem.GetItemInfoByIndex(i));
            }

            this.max_scroll_count_ = CalcMaxScrollCount();
            // Kept at -1 or below. 7 selected items give a last row of 1 and a minIndex of -1, and
            // 11 items give row 2 and a minIndex of -2.
            this.wrap_content_.minIndex = Mathf.Min(-1, -this.max_scroll_count_);
            this.wrap_content_.onInitializeItem = OnInitializeItem;

            this.ResetPosition();
        }

        #endregion

        #region implementation

        private void RefreshItem(int wrap_index, int real_index)
        {
            // Row 1 of 7 items starts at index 5 and takes min(5, 2) = 2 items. An empty selection
            // hides every group.
            var index = real_index * this.horizon_count_;

            if(index < this.sale_item_list_.Count)
            {
                var count = Mathf.Min(this.horizon_count_, this.sale_item_list_.Count - index);

                this.group_ui_list_[wrap_index].SetActive(true);
                this.group_ui_list_[wrap_index].Init(this.sale_item_list_.GetRange(index, count));
            }
            else
            {
                this.group_ui_list_[wrap_index].UnInit();
                this.group_ui_list_[wrap_index].SetActive(false);
            }
        }

        private void OnInitializeItem(GameObject go, int wrap_index, int real_index)
        {
            // Children within the row range use the negated real_index as their row. Any other
            // child is given a row past the data and is hidden.
            if(wrap_index <= this.max_scroll_count_)
                this.RefreshItem(wrap_index, -real_index);
            else
                this.RefreshItem(wrap_index, wrap_index);
        }

        private int CalcMaxScrollCount()
        {
            return Mathf.Max(0, this.sale_item_list_.Count - 1) / this.horizon_count_;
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
