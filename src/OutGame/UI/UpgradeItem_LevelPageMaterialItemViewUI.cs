/*
 * Fills the level-up material panel for one equipment item. At max level it shows the blocked
 * panel with a message. Otherwise it asks the smelter for exp-up materials of the item's inventory
 * type, removes the item itself, sorts them, shows the count and hands them to the list. FillUI
 * reads info_ without a null check, so Refresh needs an earlier Init.
 */
using UnityEngine;

namespace OutGame.UI {
    public class UpgradeItem_LevelPageMaterialItemViewUI : Utility.MonoObject {
        [SerializeField] UpgradeItem_LevelPageMaterialItemViewInfoUI info_ui_;
        [SerializeField] UpgradeItem_LevelPageMaterialItemViewListUI list_ui_;
        [SerializeField] UpgradeItem_LevelPageMaterialItemViewNotifyUI notify_ui_;
        [SerializeField] GameObject enable_obj_;
        [SerializeField] GameObject unable_obj_;
        Common.EquipmentItemInfo info_;
        /// <summary>
        /// material item view ui를 초기화 한다.
        /// </summary>
        public void Init(Common.EquipmentItemInfo info) {
            info_ = info;
            FillUI();
        }
        /// <summary>
        /// material item view ui를 해제한다.
        /// </summary>
        public void UnInit() {
            info_ = null;
        }
        /// <summary>
        /// material item view ui를 갱신한다.
        /// </summary>
        public void Refresh() {
            FillUI();
        }

        /// <summary>
        /// material item view ui의 프레임을 변경한다.
        /// </summary>
        public void MoveFrame() {

        }
        /// <summary>
        /// material item ui 뷰를 갱신한다.
        /// </summary>
        public void RefreshMaterialView() {
            // Redraws selection marks only; the material list itself is rebuilt just by Init or
            // Refresh.
            list_ui_.Refresh();
        }
        /// <summary>
        /// ui 정보를 채운다.
        /// </summary>
        void FillUI() {
            if (info_.isMaxLevel) {
                enable_obj_.SetActive(false);
                unable_obj_.SetActive(true);
                notify_ui_.SetMessage(Common.StringTable.Get("KEY_SMELTEQUIPMENTITEM_14"));
            } else {
                enable_obj_.SetActive(true);
                unable_obj_.SetActive(false);
                var list = Common.AccountInfo.instance.smelter.GetExpUpMaterialItemInfoList(info_.itemInventoryType);
                // The item being upgraded is matched by unique ID and removed, so it cannot be
                // offered as its own material.
                list.RemoveAll(v => v.uniqueID == info_.uniqueID);
                list.SortInventory();
                // The key is built from the inventory type's enum name in upper case.
                info_ui_.SetInventoryName(Common.StringTable.Get(string.Format("KEY_INVENTORY_{0}", info_.itemInventoryType.ToString().ToUpper())));
                info_ui_.SetInventoryCount(list.Count);
                // With no materials the list view shows its blank object.
                if (0 < list.Count) {
                    list_ui_.Init(list);
                } else {
                    list_ui_.UnInit();
                }
            }
        }
    }
}
