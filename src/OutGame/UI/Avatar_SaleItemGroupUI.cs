/*
 * Fills one row of the sale list with a slice of selected items, one item per slot.
 */
namespace OutGame.UI
{
    using Common;

    using UnityEngine;

    using System.Collections.Generic;
    
    // Item Group.
    public class Avatar_SaleItemGroupUI : Utility.MonoObject
    {
        [SerializeField]
        private bool auto_setting_ = false;
        [SerializeField]
        private List<Avatar_SaleItemListItemUI> item_ui_list_ = new List<Avatar_SaleItemListItemUI>();
        
        /// <summary>
        /// Slots past the end of the slice are uninitialized and hidden. With 2 items in a 5-slot
        /// row, slots 2 to 4 disappear.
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
    }
}
