using UnityEngine;

namespace OutGame.UI {
    /// <summary>
    /// One material cell. Whether it is selected is kept in the owner's materialInfoSystem by
    /// uniqueID, not in this cell.
    /// </summary>
    public class UpgradeItem_LevelPageMaterialItemViewListItemUI : Slot_ItemUI {
        [SerializeField] UpgradeItem_PageListItemLevelPageUI owner_;
        [SerializeField] GameObject select_obj_;
        Common.ItemInfo info_;
        /// <summary>
        /// material item view list item ui를 초기화한다.
        /// </summary>
        public void Init(Common.ItemInfo info) {
            info_ = info;
            SetItemInfo(info_);
            FillUI();
        }
        /// <summary>
        /// material item view list item ui를 초기화 해제한다.
        /// </summary>
        public void UnInit() {
            info_ = null;
        }
        /// <summary>
        /// material item view list item ui를 갱신한다.
        /// </summary>
        public void Refresh() {
            FillUI();
        }

        /// <summary>
        /// item select 오브젝트를 설정한다.
        /// </summary>
        public void SetSelectObj(bool is_selected) {
            select_obj_.SetActive(is_selected);
        }
        /// <summary>
        /// View에 정보를 채워준다.
        /// </summary>
        void FillUI() {
            // UnInit clears info_, so a hidden cell skips the lookup instead of showing a stale
            // item's selection.
            if (info_ == null) {
                return;
            }
            SetSelectObj(owner_.listener.materialInfoSystem.IsSelectedByUID(info_.uniqueID));
        }
        /// <summary>
        /// 선택 버튼
        /// </summary>
        public void OnSelecteInfoClick() {
            // Toggles the selection by uniqueID. This method does not touch select_obj_; the
            // highlight follows on the next FillUI.
            if (owner_.listener.materialInfoSystem.IsSelectedByUID(info_.uniqueID)) {
                owner_.listener.materialInfoSystem.DeselectByUID(info_.uniqueID);
            } else {
                owner_.listener.materialInfoSystem.SelectByUID(info_.uniqueID);
            }
        }

    }
}
