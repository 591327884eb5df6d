/*
 * One slot of the sale list, drawn through Slot_ItemUI. Its remove button takes the item out of
 * the owner's sale selection by unique ID.
 */
namespace OutGame.UI
{
    using Common;

    using UnityEngine;

    using System.Collections.Generic;

    // 판매 Item List 아이템.
    public class Avatar_SaleItemListItemUI : Slot_ItemUI
    {
        [SerializeField]
        private AvatarPageUI owner_ = null;

        private ItemInfo info_ = null;

        #region unity function

        #endregion

        #region interface 

        public void Init(ItemInfo info)
        {
            this.info_ = info;
            this.SetItemInfo(info);
        }
        public void UnInit()
        {
            this.info_ = null;
        }

        #endregion

        #region UI event

        public void OnRemoveItemClick()
        {
            this.owner_.listener.selectSaleItemSystem.DeselectByUID(this.info_.uniqueID);
        }

        #endregion
    }
}
