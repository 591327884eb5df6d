/*
 * Shows the inventory slot count and handles the inventory expansion button. When there are no
 * slots left to add, a click shows a toast. Otherwise it sets up a confirmation box priced from
 * the inventory's level table, and on OK asks the owner's listener to raise the inventory level.
 */
namespace OutGame.UI
{
    using Common.UI;
    using Common;

    using UnityEngine;

    // 인벤토리 확장 UI.
    public class Avatar_InventoryStatusExtendUI : MonoBehaviour
    {
        [SerializeField]
        private AvatarPageUI owner_ = null;
        [SerializeField]
        private UILabel count_label_ = null;

        #region unity function

        #endregion

        #region interface 

        public void SetCount(int curr_count, int max_count)
        {
            // For example, 40 and 60 are shown as "40 / 60".
            this.count_label_.text = string.Format("{0} / {1}", curr_count, max_count);
        }

        #endregion

        #region event

        public void OnInventoryLevelUpClick()
        {
            var inventory = Common.AccountInfo<ItemInfoManager>.instance.inventory;

            if(0 >= inventory.addSlotCount)
            {
                ToastPopupUI.instance.Show(StringTable.Get("KEY_AVATAR_27"));
                return;
            }

            // The price and the OK callback are set on the shared message box before Show. The
            // message passes in the number of slots to add and the top level's maximum slot count.
            MessageBoxUI.instance.okPriceType = inventory.inventoryLevelTableData.priceType.ToPriceType();
            MessageBoxUI.instance.okText = inventory.inventoryLevelTableData.price.ToString();
            MessageBoxUI.instance.onOKOnce += delegate()
            {
                this.owner_.listener.OnInventoryLevelUp();
            };
            MessageBoxUI.instance.Show(StringTable.Format("KEY_AVATAR_24", inventory.addSlotCount, GameTable<ItemInventoryLevelTableDataManager>.instance.maxLevelTableData.maxSlotCount), MessageBoxType.Ok_Cancel);
        }

        #endregion
    }
}
