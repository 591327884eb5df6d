/*
 * Heads the inventory screen. It shows slot usage through the expansion widget, a marker when the
 * equiper has an item that can be equipped, and the ability list. Init and Refresh redraw both the
 * counts and the list. The buttons forward to the owning page to show detailed stats, auto-equip,
 * or switch to the batch sale view.
 */
namespace OutGame.UI
{
    using Common;
    using Common.UI;

    using UnityEngine;


    // 인벤토리 타이틀 화면.
    public class Avatar_InventoryStatusUI : Utility.MonoObject
    {
        [SerializeField]
        private AvatarPageUI owner_ = null;

        [SerializeField]
        private GameObject auto_equip_nofify_obj_ = null;
        [SerializeField]
        private Avatar_InventoryStatusStatsListUI stats_list_ui_ = null;
        [SerializeField]
        private Avatar_InventoryStatusExtendUI extend_ui_ = null;

        #region unity function
        #endregion

        #region interface 

        public void Init()
        {
            this.FillUI();
            this.stats_list_ui_.Init();
        }
        public void UnInit()
        {
            this.stats_list_ui_.UnInit();
        }

        public void Refresh()
        {
            this.FillUI();
            this.stats_list_ui_.Refresh();
        }
        public void MoveFrame()
        {
            this.stats_list_ui_.MoveFrame();
        }

        #endregion

        #region implementation
        private void FillUI()
        {
            var inventory = Common.AccountInfo<ItemInfoManager>.instance.inventory;
            // Used slots are max minus left, so 100 slots with 30 left show "70 / 100".
            this.extend_ui_.SetCount(inventory.maxSlotCount - inventory.leftSlotCount, inventory.maxSlotCount);
            this.auto_equip_nofify_obj_.SetActive(Common.AccountInfo<ItemInfoManager>.instance.equiper.HasEquipmentItemEquipable());
        }

        #endregion

        #region button event

        public void OnShowDetailStatsClick()
        {
            this.owner_.ShowDetalStatsView();
        }
        /// <summary>
        /// The listener does the equipping. This panel redraws only when Refresh is called.
        /// </summary>
        public void OnAutoEquipClick()
        {
            this.owner_.listener.OnAutoEquipItem();
        }
        public void OnBatchSaleClick()
        {
            this.owner_.ChangeViewType(AvatarPageViewType.BatchSale);
        }

        #endregion
    }
}
