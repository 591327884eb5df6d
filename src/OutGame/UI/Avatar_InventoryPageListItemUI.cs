/*
 * Manages one inventory page bound to an inventory type. FillUI fetches that type's items from the
 * account's item inventory, then copies and sorts them. The list is shown only when there is at
 * least one item. Refresh and ChangeSaleMode query the inventory again, while RefreshList only
 * redraws the rows already bound.
 */
namespace OutGame.UI
{
    using Common;
    using Common.UI;

    using UnityEngine;

    using System.Collections.Generic;

    // Avatar Inventory Item page 관리.
    public class Avatar_InventoryPageListItemUI : Utility.MonoObject
    {
        [SerializeField]
        private Avatar_InventoryItemListUI list_ui_ = null;

        private ItemInventoryType type_ = ItemInventoryType.Unknown;
        private List<ItemInfo> info_list_ = new List<ItemInfo>();

        #region unity function

        #endregion

        #region interface 

        public void Init(ItemInventoryType type)
        {
            type_ = type;

            this.FillUI();
        }
        public void UnInit()
        {
            this.type_ = ItemInventoryType.Unknown;
            this.info_list_.Clear();
        }

        public void Refresh()
        {
            this.FillUI();
        }
        public void MoveFrame()
        {
        }

        public void RefreshList()
        {
            this.list_ui_.Refresh();
        }

        public void ChangeSaleMode(bool sale_mode)
        {
            // The list is rebuilt first, so the rows it binds then receive the new mode.
            this.FillUI();

            this.list_ui_.ChangeSaleMode(sale_mode);
        }
        
        #endregion
        
        #region implementation

        private void FillUI()
        {
            this.info_list_.Clear();

            var list = AccountInfo<ItemInfoManager>.instance.inventory.GetItemInfoListByInventoryType(this.type_);
            // A null result is treated like an empty inventory, and the list is hidden.
            if(null != list)
            {
                this.info_list_.AddRange(list);
                // Sorts the local copy and leaves the order of the inventory's own list unchanged.
                this.info_list_.SortInventory();
            }

            if(0 < this.info_list_.Count)
            {
                this.list_ui_.SetActive(true);
                this.list_ui_.Init(this.info_list_);
            }
            else
            {
                this.list_ui_.UnInit();
                this.list_ui_.SetActive(false);
            }
        }

        #endregion
    }
}
