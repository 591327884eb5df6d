/*
 * Represents one row of material slots in the scrolling list. Init matches the list to slots by
 * index: slot i shows item i, and slots past the end of the list are cleared and hidden. For
 * example, 3 items on 5 slots leave 2 slots hidden. Items beyond the slot count are not shown.
 */
using System;
using System.Collections.Generic;
using Common;
using UnityEngine;
using Utility;

namespace OutGame.UI
{
    public class UpgradeGem_MaterialItemViewListGroupUI : MonoObject
    {
        [SerializeField]
        List<UpgradeGem_MaterialItemViewListItemUI> item_ui_list_;
        [SerializeField]
        bool auto_setting_;

        public void Init(List<ItemInfo> item_list)
        {
            for (int i = 0; i < item_ui_list_.Count; ++i)
            {
                if (i < item_list.Count)
                {
                    item_ui_list_[i].SetActive(true);
                    item_ui_list_[i].Init(item_list[i]);
                }
                else
                {
                    // Clearing before hiding makes a later Refresh on this slot return early,
                    // leaving its marker untouched.
                    item_ui_list_[i].UnInit();
                    item_ui_list_[i].SetActive(false);
                }
            }
        }

        /// <summary>
        /// Clears item info but leaves the slots' active state as it is.
        /// </summary>
        public void UnInit()
        {
            foreach (UpgradeGem_MaterialItemViewListItemUI item_ui in item_ui_list_)
            {
                item_ui.UnInit();
            }
        }

        /// <summary>
        /// Recomputes every slot's selection marker from the current selection state.
        /// </summary>
        public void Refresh()
        {
            foreach (UpgradeGem_MaterialItemViewListItemUI item_ui in item_ui_list_)
            {
                item_ui.Refresh();
            }
        }
    }
}
