/*
 * Represents one inventory slot with two display modes, drawn through the Slot_ItemUI base. In
 * normal mode a notification marker shows when the owner reports the item as an auto-equip
 * candidate, and a click opens the item status view. In sale mode it shows equipped and selected
 * markers, and a click toggles the item in the owner's sale selection. The mode is kept in a
 * field, so Init and Refresh reapply the mode last set.
 */
namespace OutGame.UI
{
    using Common;
    using Common.UI;

    using UnityEngine;

    using System.Collections.Generic;

    // 인벤토리 Item List 아이템.
    public class Avatar_InventoryItemListItemUI : Slot_ItemUI
    {
        [SerializeField]
        private AvatarPageUI owner_ = null;
        [SerializeField]
        private GameObject sale_equip_obj_ = null;
        [SerializeField]
        private GameObject sale_select_obj_ = null;
        [SerializeField]
        private GameObject notification_obj_ = null;

        private ItemInfo info_ = null;
        private bool sale_mode_ = false;

        #region unity function

        #endregion

        #region interface 

        public void Init(ItemInfo info)
        {
            this.info_ = info;
            this.SetItemInfo(this.info_);

            // Reapplies the stored mode, so a slot rebound while scrolling matches the mode of the
            // rest of the list.
            this.ChangeSaleMode(this.sale_mode_);
        }
        public void UnInit()
        {
            this.info_ = null;
        }
        public void Refresh()
        {
            this.ChangeSaleMode(this.sale_mode_);
        }
        public void ChangeSaleMode(bool sale_mode)
        {
            // Stored before the null check, so a slot without an item still takes the mode on its
            // next Init.
            this.sale_mode_ = sale_mode;

            if(null == this.info_)
                return;

            if(sale_mode == true)
            {
                this.notification_obj_.SetActive(false);
                this.sale_equip_obj_.SetActive(this.info_.isEquiped);
                this.sale_select_obj_.SetActive(this.owner_.listener.selectSaleItemSystem.IsSelectedByUID(this.info_.uniqueID));
            }
            else
            {
                this.notification_obj_.SetActive(this.owner_.IsAutoEquipInfo(this.info_));
                this.sale_equip_obj_.SetActive(false);
                this.sale_select_obj_.SetActive(false);
            }
        }

        #endregion

        #region button event

        public void OnButtonClick()
        {
            if(this.sale_mode_ == true)
            {
                // Equipped items are left out of the sale selection, so the click does nothing for
                // them.
                if(this.info_.isEquiped == true)
                    return;
                if(this.owner_.listener.selectSaleItemSystem.IsSelectedByUID(this.info_.uniqueID) == true)
                {
                    this.owner_.listener.selectSaleItemSystem.DeselectByUID(this.info_.uniqueID);
                }
                else
                {
                    this.owner_.listener.selectSaleItemSystem.SelectByUID(this.info_.uniqueID);
                }
            }
            else
            {
                this.owner_.ShowInventoryItemStatusView(this.info_);
            }
        }
        
        #endregion
    }
}
