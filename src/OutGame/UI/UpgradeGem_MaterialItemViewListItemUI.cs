/*
 * Represents one selectable material slot. It extends Slot_ItemUI for the item display and adds a
 * selection marker tied, by unique ID, to the owner page's selection system. Clicking toggles the
 * item's selection in that system. The marker is recomputed in FillUI, which runs on Init and
 * Refresh.
 */
using UnityEngine;
using Common;
using Common.UI;

namespace OutGame.UI
{
    public class UpgradeGem_MaterialItemViewListItemUI : Slot_ItemUI
    {
        [SerializeField]
        UpgradeGemPageUI owner_;
        [SerializeField]
        GameObject select_obj_;
        
        ItemInfo info_;

        #region PublicMethods
        public void Init(ItemInfo info)
        {
            // Stored before FillUI, which needs it to look up the selection state.
            info_ = info;
            SetItemInfo(info);
            FillUI();
        }
        
        public void UnInit()
        {
            info_ = null;
        }

        public void Refresh()
        {
            FillUI();
        }

        public void SetSelectObj(bool is_selected)
        {
            select_obj_.SetActive(is_selected);
        }
        #endregion

        #region PrivateMethods
        void FillUI()
        {
            // Null after UnInit; the marker then keeps its last state.
            if (info_ == null)
            {
                return;
            }

            SetSelectObj(owner_.listener.selectMaterialSystem.IsSelectedByUID(info_.uniqueID));
        }
        #endregion

        #region EventListener
        /// <summary>
        /// Toggles by the current selection state. The marker is not changed here, so it follows
        /// the new state only on the next Refresh or Init.
        /// </summary>
        public void OnSelecteInfoClick()
        {
            if (owner_.listener.selectMaterialSystem.IsSelectedByUID(info_.uniqueID))
            {
                owner_.listener.selectMaterialSystem.DeselectByUID(info_.uniqueID);
            }
            else
            {
                owner_.listener.selectMaterialSystem.SelectByUID(info_.uniqueID);
            }
        }
        #endregion
    }
}
