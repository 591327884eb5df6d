/*
 * Binds a list of material binders to a fixed pool of list-item rows by index. Each binder gets
 * one active, initialized row, and the remaining rows are un-initialized and hidden. Refresh and
 * UnInit are passed to every row, hidden ones included.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Common;

namespace OutGame.UI
{
    public class UpgradeItem_ElevationPageMaterialItemViewGroupUI : Utility.MonoObject
    {
        [SerializeField]
        private List<UpgradeItem_ElevationPageMaterialItemViewListItemUI> item_ui_list_;

        [SerializeField]
        private bool auto_setting_;

        public void Init(List<CombinableItemOverlapBinder> item_list)
        {
            for (int i = 0; i < item_ui_list_.Count; ++i)
            {
                // With 3 binders and 5 rows, rows 0 to 2 are initialized and rows 3 and 4 are
                // cleared. Binders beyond the pool size are not displayed.
                if (i < item_list.Count)
                {
                    item_ui_list_[i].SetActive(true);
                    item_ui_list_[i].Init(item_list[i]);
                }
                else
                {
                    // UnInit clears the row's binder before hiding it, so a later Refresh on that
                    // row does nothing.
                    item_ui_list_[i].UnInit();
                    item_ui_list_[i].SetActive(false);
                }
            }
        }

        public void UnInit()
        {
            foreach (var item_ui in item_ui_list_)
            {
                item_ui.UnInit();
            }
        }

        public void Refresh()
        {
            foreach (var item_ui in item_ui_list_)
            {
                item_ui.Refresh();
            }
        }
    }
}
