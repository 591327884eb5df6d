/*
 * Shows combine materials in a list that scrolls with NGUI's UIScrollView and reuses a fixed pool
 * of row groups through UIWrapContent. Init copies the items and splits them into rows of
 * horizon_count_ (5). It sets the wrap content's minimum index and callback, then resets the
 * scroll position. Whenever the wrap content lays out a group, OnInitializeItem maps its indices
 * to a row, and RefreshItem gives that group its slice or hides it. UnInit shows the blank object
 * instead.
 */
using System;
using System.Collections.Generic;
using Common;
using Common.UI;
using UnityEngine;
using Utility;

namespace OutGame.UI
{
    public class UpgradeItem_CombinePageMaterialItemViewListUI : MonoObject
    {
        [SerializeField]
        UIScrollView                                scroll_view_;
        [SerializeField]
        UIWrapContent                               wrap_content_;
        [SerializeField]
        List<UpgradeItem_CombinePageMaterialItemViewGroupUI> group_ui_list_;
        [SerializeField]
        GameObject                                  blank_obj_;
        [SerializeField]
        GameObject                                  unblank_obj_;
        [SerializeField]
        bool                                        auto_setting_;

        /// <summary>
        /// A private copy, so later changes to the caller's list do not affect the rows.
        /// </summary>
        readonly List<ItemInfo> material_list_ = new List<ItemInfo>();

        public void Init(List<ItemInfo> material_list)
        {
            material_list_.Clear();
            material_list_.AddRange(material_list);
            blank_obj_.SetActive(false);
            unblank_obj_.SetActive(true);
            max_scroll_count_= CalcMaxScrollCount();
            // Rows sit at negative indices. For example, 7 items give max_scroll_count_ 1 and
            // minIndex -1, and 11 items give 2 and -2.
            wrap_content_.minIndex = Mathf.Min(-1, -max_scroll_count_);
            wrap_content_.onInitializeItem = OnInitializeItem;
            // Runs after the callback is set, because re-wrapping asks the callback to fill each
            // group.
            ResetPosition();
        }

        public void UnInit()
        {
            material_list_.Clear();
            blank_obj_.SetActive(true);
            unblank_obj_.SetActive(false);
        }

        public void Refresh()
        {
            foreach (UpgradeItem_CombinePageMaterialItemViewGroupUI group_ui in group_ui_list_)
            {
                group_ui.Refresh();
            }
        }

        #region PrivateMethods
        void RefreshItem(int wrap_index, int real_index)
        {
            // Row r starts at r*5. With 7 items, row 1 starts at 5 and gets Min(5, 7-5) = 2 items.
            int start = real_index * horizon_count_;
            if (start < material_list_.Count)
            {
                int count = Mathf.Min(horizon_count_, material_list_.Count - start);
                group_ui_list_[wrap_index].SetActive(true);
                group_ui_list_[wrap_index].Init(material_list_.GetRange(start, count));
            }
            else
            {
                group_ui_list_[wrap_index].UnInit();
                group_ui_list_[wrap_index].SetActive(false);
            }
        }

        /// <summary>
        /// Groups up to max_scroll_count_ use the negated real index as their row. Any later group
        /// uses its own index as the row, which always starts at or past the item count, so that
        /// group is hidden.
        /// </summary>
        void OnInitializeItem(GameObject go, int wrap_index, int real_index)
        {
            if (wrap_index <= max_scroll_count_)
            {
                RefreshItem(wrap_index, -real_index);
            }
            else
            {
                RefreshItem(wrap_index, wrap_index);
            }
        }

        int CalcMaxScrollCount()
        {
            // Gives the index of the last row: 0 items → 0, 5 → 0, 6 → 1, 11 → 2.
            return Mathf.Max(0, material_list_.Count - 1) / horizon_count_;
        }

        void ResetPosition()
        {
            // Stops spring motion, moves the view back to its origin, sorts the groups by name,
            // then lays them out again.
            scroll_view_.DisableSpring();
            scroll_view_.MoveRelative(-scroll_view_.transform.localPosition);
            wrap_content_.SortAlphabetically();
            wrap_content_.WrapContent();
        }
        #endregion
        int max_scroll_count_;
        /// <summary>
        /// Number of items per row and per group.
        /// </summary>
        int horizon_count_ = 5;
    }
}
