using UnityEngine;

namespace OutGame.UI {
    /// <summary>
    /// Top part of the gem page: gear name, item slot and the gem change preview.
    /// </summary>
    public class UpgradeItem_GemPageUpgradeItemViewUI : Utility.MonoObject {
        [SerializeField] UpgradeItem_GemPageUpgradeItemViewNameUI name_ui_;
        [SerializeField] Slot_ItemUI slot_ui_;
        [SerializeField] UpgradeItem_GemPageUpgradeItemViewChangeResultUI change_result_ui_;

        Common.EquipmentItemInfo info_;
        /// <summary>
        /// item view ui를 초기화 한다.
        /// </summary>
        public void Init(Common.EquipmentItemInfo info) {
            info_ = info;
            // The preview takes its own reference to info, so clearing info_ here does not clear
            // it.
            change_result_ui_.Init(info_);
            FillUI();
        }
        /// <summary>
        /// item view ui를 초기화 해제한다.
        /// </summary>
        public void UnInit() {
            info_ = null;
            change_result_ui_.UnInit();
        }
        /// <summary>
        /// item view ui를 갱신한다.
        /// </summary>
        public void Refresh() {
            FillUI();
            change_result_ui_.Refresh();
        }

        /// <summary>
        /// item view ui의 프레임을 변경한다.
        /// </summary>
        public void MoveFrame() {
            change_result_ui_.MoveFrame();
        }
        /// <summary>
        /// change result ui를 갱신한다.
        /// </summary>
        public void RefreshChangeResult() {
            // Refreshes only the preview, leaving name and slot as they are. Use this when only
            // the gem selection has changed.
            change_result_ui_.Refresh();
        }
        /// <summary>
        /// ui 정보를 채운다.
        /// </summary>
        void FillUI() {
            name_ui_.SetName(info_.name);
            slot_ui_.SetItemInfo(info_);
        }
    }
}
