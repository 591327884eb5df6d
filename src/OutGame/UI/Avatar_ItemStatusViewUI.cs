/*
 * Detail popup for one item. Init stores the item, and FillUI fills the name, the slot icon, an
 * equipment section shown only for equipment items, and the content and button lists. Each action
 * button passes the item to the owner's listener and then hides the popup through HideView, which
 * uninitializes the view and its lists before deactivating it. Selling and gem extraction first
 * ask for confirmation in the shared message box, whose OK and cancel callbacks carry out or undo
 * the action.
 */
namespace OutGame.UI
{
    using Common.UI;
    using Common;

    using UnityEngine;


    // Item 상세 정보 뷰.
    public class Avatar_ItemStatusViewUI : Utility.MonoObject
    {
        [SerializeField]
        private AvatarPageUI owner_ = null;
        [SerializeField]
        private Avatar_ItemStatusViewNameUI name_ui_ = null;
        [SerializeField]
        private Slot_ItemUI slot_ui_ = null;
        [SerializeField]
        private Avatar_ItemStatusViewEquipmentInfoUI equipment_info_ui_ = null;
        [SerializeField]
        private Avatar_ItemStatusViewContentListUI content_list_ui_ = null;
        [SerializeField]
        private Avatar_ItemStatusViewButtonListUI button_list_ui_ = null;

        private Common.ItemInfo info_ = null;

        /// <summary>
        /// Callback slot that callers may set. UnInit clears it along with the item.
        /// </summary>
        public delegate void OnShowAnotherItemStatusView(Common.ItemInfo info);
        private OnShowAnotherItemStatusView onShowAntherItemStatusView_ = null;
        public OnShowAnotherItemStatusView onShowAntherItemStatusView
        {
            get
            {
                return this.onShowAntherItemStatusView_;
            }
            set
            {
                this.onShowAntherItemStatusView_ = value;
            }
        }

        #region unity function

        #endregion

        #region interface 
        
        public void Init(Common.ItemInfo info)
        {
            this.info_ = info;
            this.FillUI();
        }
        public void UnInit()
        {
            this.info_ = null;
            this.onShowAntherItemStatusView_ = null;
            this.content_list_ui_.UnInit();
            this.button_list_ui_.UnInit();
        }
        public void Refresh()
        {
            this.FillUI();
        }

        #endregion

        #region implementation

        private void FillUI()
        {
            this.name_ui_.SetName(this.info_.name);
            this.slot_ui_.SetItemInfo(this.info_);
            // Hidden first, so an equipment section from an earlier item does not stay visible for
            // other item types.
            this.equipment_info_ui_.SetActive(false);

            if(this.info_.itemType == ItemType.Equipment)
            {
                this.equipment_info_ui_.SetActive(true);
                this.equipment_info_ui_.SetEquipmentInfo(this.info_ as EquipmentItemInfo);
            }

            this.content_list_ui_.Init(this.info_);
            this.button_list_ui_.Init(this.info_);
        }
        private void HideView()
        {
            // UnInit runs before the object is deactivated and clears the item, so a view hidden
            // this way needs Init before Refresh.
            this.UnInit();
            this.SetActive(false);
        }

        #endregion

        #region public

        /// <summary>
        /// Lets child widgets ask the owning page whether an item is an auto-equip candidate.
        /// </summary>
        public bool IsAutoEquipInfo(Common.ItemInfo info)
        {
            return this.owner_.IsAutoEquipInfo(info);
        }

        #endregion

        #region UI event

        public void OnHideClick()
        {
            this.HideView();
        }

        #endregion

        #region button event

        public void OnUpgradeEquipItemClick()
        {
            // Switches the listener to the smelting state for this equipment, then closes the
            // popup.
            this.owner_.listener.OnChangeSmeltEquipmentItemState(this.info_ as EquipmentItemInfo);
            this.HideView();
        }
        public void OnUpgradeGemItemClick()
        {
            this.owner_.listener.OnChangeSmeltGemItemState(this.info_ as GemItemInfo);
            this.HideView();
        }
        public void OnSaleItemClick()
        {
            // The item is selected before the box is filled, so the sale count and price read
            // below already include it.
            this.owner_.listener.selectSaleItemSystem.SelectByUID(this.info_.uniqueID);

            MessageBoxUI.instance.onOKOnce += delegate()
            {
                // Sells everything currently selected in the sale system, which includes this
                // item.
                this.owner_.listener.OnSaleAllBySelectedItem();
                this.HideView();
            };
            // Cancel deselects the item again, undoing the selection made above.
            MessageBoxUI.instance.onCancelOnce += delegate()
            {
                this.owner_.listener.selectSaleItemSystem.DeselectByUID(this.info_.uniqueID);
            };
            MessageBoxUI.instance.contentType = MessageBoxContentType.Price;
            MessageBoxUI.instance.priceType = this.owner_.listener.selectSaleItemSystem.salePriceType.ToPriceType();
            MessageBoxUI.instance.price = this.owner_.listener.selectSaleItemSystem.salePrice.ToString();
            MessageBoxUI.instance.Show(StringTable.Format("KEY_AVATAR_25", this.owner_.listener.selectSaleItemSystem.saleCount), MessageBoxType.Ok_Cancel);
        }
        public void OnEquipClick()
        {
            this.owner_.listener.OnEquipItemByEquipmentItem(this.info_ as EquipmentItemInfo);
            this.HideView();
        }
        public void OnUnEquipClick()
        {
            this.owner_.listener.OnUnEquipItemByEquipmentItem(this.info_ as EquipmentItemInfo);
            this.HideView();
        }
        public void OnUnEquipGemClick()
        {
            var gem_item_info = this.info_ as GemItemInfo;

            // The OK button shows the gem's extraction price from its table data.
            MessageBoxUI.instance.okPriceType = gem_item_info.gemItemTableData.extractionPriceType.ToPriceType();
            MessageBoxUI.instance.okText = gem_item_info.gemItemTableData.extractionPrice.ToString();
            MessageBoxUI.instance.onOKOnce += delegate()
            {
                this.owner_.listener.OnUnEquipByGemItem(gem_item_info);
                this.HideView();
            };
            MessageBoxUI.instance.Show(StringTable.Get("KEY_AVATAR_26"), MessageBoxType.Ok_Cancel);
        }

        #endregion
    }
}
