/*
 * Top-level elevation item view. It shows the item's name and slot and passes the same item down
 * to the change-result panel, and Init, UnInit and Refresh cascade to that panel.
 */
using UnityEngine;
using Common;

namespace OutGame.UI
{
    public class UpgradeItem_ElevationPageUpgradeItemViewUI : Utility.MonoObject
    {
        [SerializeField]
        private UpgradeItem_ElevationPageUpgradeItemViewNameUI name_ui_;

        [SerializeField]
        private Slot_ItemUI slot_ui_;

        [SerializeField]
        private UpgradeItem_ElevationPageUpgradeItemViewChangeResultUI change_result_ui_;

        private EquipmentItemInfo info_;

        public void Init(EquipmentItemInfo info)
        {
            info_ = info;
            FillUI();
            // The child is initialized after this view's own labels and receives the same stored
            // item.
            change_result_ui_.Init(info_);
        }

        public void UnInit()
        {
            info_ = null;
            change_result_ui_.UnInit();
        }

        public void Refresh()
        {
            FillUI();
            change_result_ui_.Refresh();
        }

        /// <summary>
        /// Passed to the child, whose MoveFrame is empty.
        /// </summary>
        public void MoveFrame()
        {
            change_result_ui_.MoveFrame();
        }

        /// <summary>
        /// Rebuilds only the preview, leaving the name and slot as they are.
        /// </summary>
        public void RefreshChangeResult()
        {
            change_result_ui_.Refresh();
        }

        private void FillUI()
        {
            name_ui_.SetName(info_.name);
            slot_ui_.SetItemInfo(info_);
        }
    }
}
