/*
 * Fills the gem material panel for one equipment item. When its gem slot cannot take gems, it
 * shows the blocked panel with a message. Otherwise it collects unequipped gems the slot accepts,
 * sorts them, shows their count and hands them to the list. Init and Refresh both rebuild through
 * FillUI, which reads info_ without a null check, so neither works after UnInit.
 */
using UnityEngine;

namespace OutGame.UI {
    public class UpgradeItem_GemPageMaterialItemViewUI : Utility.MonoObject {
        [SerializeField] UpgradeItem_GemPageMaterialItemViewInfoUI info_ui_;
        [SerializeField] UpgradeItem_GemPageMaterialItemViewListUI list_ui_;
        [SerializeField] UpgradeItem_GemPageMaterialItemViewNotifyUI notify_ui_;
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
            // Only re-reads selection marks on the shown groups and does not rebuild the gem list;
            // use Refresh when the inventory changes.
            list_ui_.Refresh();
        }
        /// <summary>
        /// ui 정보를 채운다.
        /// </summary>
        void FillUI() {
            if (!info_.gemEquipSlot.IsEquipable()) {
                enable_obj_.SetActive(false);
                unable_obj_.SetActive(true);
                notify_ui_.SetMessage(Common.StringTable.Get("KEY_SMELTEQUIPMENTITEM_39"));
            } else {
                enable_obj_.SetActive(true);
                unable_obj_.SetActive(false);
                var list = Common.AccountInfo.instance.inventory.GetItemInfoListByInventoryType(Common.ItemInventoryType.Gem);
                // Equipped gems, and gems of a type this slot rejects, are dropped before
                // counting, so the count label matches the list shown.
                list.RemoveAll(v => v.isEquiped);
                list.RemoveAll(v => {
                    var gem = v as Common.GemItemInfo;
                    return !info_.gemEquipSlot.IsEquipableByType(gem.gemItemType);
                });
                list.SortInventory();


                // The key is built from the enum name in upper case, giving KEY_INVENTORY_GEM.
                info_ui_.SetInventoryName(Common.StringTable.Get(string.Format("KEY_INVENTORY_{0}", Common.ItemInventoryType.Gem.ToString().ToUpper())));
                info_ui_.SetInventoryCount(list.Count);
                // An empty list switches the list view to its blank object instead of building
                // rows.
                if (0 < list.Count) {
                    list_ui_.Init(list);
                } else {
                    list_ui_.UnInit();
                }
            }
        }
    }
}
