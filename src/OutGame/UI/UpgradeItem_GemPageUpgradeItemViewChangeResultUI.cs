using UnityEngine;

namespace OutGame.UI {
    /// <summary>
    /// Preview of the gear's gem slots and abilities, plus the equip button for the selected gem.
    /// </summary>
    public class UpgradeItem_GemPageUpgradeItemViewChangeResultUI : Utility.MonoObject {
        [SerializeField] UpgradeItem_PageListItemGemPageUI owner_;
        [SerializeField] UpgradeItem_GemPageChangeResultSlotListUI slot_list_ui_;
        [SerializeField] UpgradeItem_GemPageChangeResultAbilityListUI ability_list_ui_;
        [SerializeField] GameObject button_obj_;
        Common.EquipmentItemInfo info_;
        /// <summary>
        /// change result ui를 초기화 한다.
        /// </summary>
        public void Init(Common.EquipmentItemInfo info) {
            info_ = info;
            FillUI();
        }
        /// <summary>
        /// change result ui를 초기화 해제한다.
        /// </summary>
        public void UnInit() {
            info_ = null;
        }
        /// <summary>
        /// change result ui를 갱신한다.
        /// </summary>
        public void Refresh() {
            FillUI();
        }

        /// <summary>
        /// change result ui의 프레임을 변경한다.
        /// </summary>
        public void MoveFrame() {

        }
        /// <summary>
        /// ui 정보를 채운다.
        /// </summary>
        void FillUI() {
            // Only the first selected gem, at index 0, drives the button.
            var gem_item = owner_.listener.gemInfoSystem.GetItemInfoByIndex<Common.GemItemInfo>(0);
            
            slot_list_ui_.SetEquipSlot(info_);
            ability_list_ui_.SetEquipSlot(info_);
            // The button stays hidden unless a gem is selected, is not yet equipped, and its type
            // fits a slot of this gear.
            button_obj_.SetActive(false);
            if(gem_item != null) {
                button_obj_.SetActive(!gem_item.isEquiped && info_.gemEquipSlot.IsEquipableByType(gem_item.gemItemTableData.gemItemType));
            }
        }
        /// <summary>
        /// 적용 버튼
        /// </summary>
        public void OnEquipClick() {
            owner_.listener.OnEquipGemItem();
        }
    }
}
