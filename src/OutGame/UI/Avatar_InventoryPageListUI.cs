/*
 * Switches between the per-type inventory pages, with the single active page kept in
 * current_item_. Refresh, MoveFrame and RefreshList go to that page only. SelectPage uses the enum
 * value of the inventory type as an index into the serialized page list, so the list must follow
 * that enum's order. ChangeSaleMode alone goes to every page, active or not.
 */
namespace OutGame.UI
{
    using Common;
    using Common.UI;

    using UnityEngine;

    using System.Collections.Generic;

    // Avatar Inventory page 관리.
    public class Avatar_InventoryPageListUI : Utility.MonoObject
    {
        [SerializeField]
        private List<Avatar_InventoryPageListItemUI> item_ui_list_;

        [SerializeField]
        private bool auto_setting_ = false;

        private Avatar_InventoryPageListItemUI current_item_ui_ = null;
        
        #region unity function

        #endregion

        #region interface 

        public void Init()
        {
        }
        public void UnInit()
        {
            if(null != this.current_item_ui_)
                this.current_item_ui_.UnInit();

            this.current_item_ui_ = null;
        }
        public void Refresh()
        {
            if(null != this.current_item_ui_)
                this.current_item_ui_.Refresh();
        }
        public void MoveFrame()
        {
            if(null != this.current_item_ui_)
                this.current_item_ui_.MoveFrame();
        }

        public void RefreshList()
        {
            if(null != this.current_item_ui_)
                this.current_item_ui_.RefreshList();
        }

        public void ChangeSaleMode(bool sale_mode)
        {
            foreach(var item in this.item_ui_list_)
            {
                item.ChangeSaleMode(sale_mode);
            }
        }
        public void SelectPage(ItemInventoryType type)
        {
            // All pages are hidden before the range check. An out-of-range type therefore leaves
            // every page hidden and current_item_ unchanged.
            foreach(var item in this.item_ui_list_)
            {
                item.SetActive(false);
            }

            var page_index = (int)type;
            if(page_index < this.item_ui_list_.Count)
            {
                // The previous page is uninitialized even when the same type is chosen again, so
                // choosing it again reloads it.
                if(null != this.current_item_ui_)
                    this.current_item_ui_.UnInit();

                this.current_item_ui_ = this.item_ui_list_[page_index];
                this.current_item_ui_.SetActive(true);
                this.current_item_ui_.Init(type);
            }
        }
        
        #endregion
    }
}
