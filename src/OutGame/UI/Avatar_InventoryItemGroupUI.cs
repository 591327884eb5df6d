/*
 * Fills one row of inventory slots with a slice of items, and passes Refresh and ChangeSaleMode on
 * to every slot in the row. The list view above it calls Init with at most one row of items each
 * time a scrolled row is rebound.
 */
namespace OutGame.UI
{
    using Common;

    using UnityEngine;

    using System.Collections.Generic;
    
    // Item Group.
    public class Avatar_InventoryItemGroupUI : Utility.MonoObject
    {
        [SerializeField]
        private bool auto_setting_ = false;
        [SerializeField]
        private List<Avatar_InventoryItemListItemUI> item_ui_list_ = new List<Avatar_InventoryItemListItemUI>();
        
        /// <summary>
        /// Slot i shows item i. With 3 items and 5 slots, slots 3 and 4 are uninitialized and
        /// hidden, so a slot past the slice never keeps an earlier item on screen.
        /// </summary>
        public void Init(List<ItemInfo> info_list)
        {
            for(int i = 0; i < this.item_ui_list_.Count; i++)
            {
                if(i < info_list.Count)
                {
                    this.item_ui_list_[i].SetActive(true);
                    this.item_ui_list_[i].Init(info_list[i]);
                }
                else
                {
                    this.item_ui_list_[i].UnInit();
                    this.item_ui_list_[i].SetActive(false);
                }
            }
        }
        public void UnInit()
        {
        }
        public void Refresh()
        {
            foreach(var item in this.item_ui_list_)
            {
                item.Refresh();
            }
        }
        public void ChangeSaleMode(bool sale_mode)
        {
            foreach(var item in this.item_ui_list_)
            {
                item.ChangeSaleMode(sale_mode);
            }
        }
    }
}
