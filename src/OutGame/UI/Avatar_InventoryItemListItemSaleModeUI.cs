/*
 * Drives the sale-mode overlay of one inventory slot. The add and remove buttons show whether the
 * item's unique ID is selected in the owner's sale selection system, and an equip marker follows
 * the item's equipped flag. Init stores the item and draws, and Refresh redraws. The click
 * handlers only change the selection, so the buttons update on the next Refresh.
 */
namespace OutGame.UI
{
    using Common;

    using UnityEngine;

    using System.Collections.Generic;

    // 인벤토리 Item List 아이템 Sale mode 처리.
    public class Avatar_InventoryItemListItemSaleModeUI : Utility.MonoObject
    {
        [SerializeField]
        private AvatarPageUI owner_ = null;
        [SerializeField]
        private GameObject add_sale_item_button_obj_ = null;
        [SerializeField]
        private GameObject remove_sale_item_button_obj_ = null;
        [SerializeField]
        private GameObject equip_obj_ = null;

        private ItemInfo info_ = null;

        #region unity function

        #endregion

        #region interface 

        public void Init(ItemInfo info)
        {
            this.info_ = info;
            this.FillUI();
        }
        public void UnInit()
        {
            this.info_ = null;
        }
        public void Refresh()
        {
            this.FillUI();
        }

        #endregion

        #region implementation

        /// <summary>
        /// Without an item nothing is touched, and the objects stay as last drawn. Exactly one of
        /// the add and remove buttons is active.
        /// </summary>
        private void FillUI()
        {
            if(null == this.info_)
                return;

            var is_select = this.owner_.listener.selectSaleItemSystem.IsSelectedByUID(this.info_.uniqueID);

            this.add_sale_item_button_obj_.SetActive(!is_select);
            this.remove_sale_item_button_obj_.SetActive(is_select);
            this.equip_obj_.SetActive(this.info_.isEquiped);
        }

        #endregion

        #region button event
        
        public void OnAddSaleItemClick()
        {
            this.owner_.listener.selectSaleItemSystem.SelectByUID(this.info_.uniqueID);
        }
        public void OnRemoveSaleItemClick()
        {
            this.owner_.listener.selectSaleItemSystem.DeselectByUID(this.info_.uniqueID);
        }

        #endregion
    }
}
