/*
 * A selectable material slot built on Slot_ItemUI. It keeps its binder and uses the binder's item
 * ID to read and toggle selection in the owner listener's materialBinderSystem.
 */
using UnityEngine;
using Common;

namespace OutGame.UI
{
    public class UpgradeItem_ElevationPageMaterialItemViewListItemUI : Slot_ItemUI
    {
        [SerializeField]
        private UpgradeItem_PageListItemElevationPageUI owner_;

        [SerializeField]
        private GameObject select_obj_;

        /// <summary>
        /// Null after UnInit; FillUI checks it and leaves the highlight unchanged.
        /// </summary>
        private CombinableItemOverlapBinder binder_;

        public void Init(CombinableItemOverlapBinder binder)
        {
            binder_ = binder;

            SetItemOverlapBinder(binder);

            // Runs after the binder is stored, because FillUI reads binder_.
            FillUI();
        }

        public void UnInit()
        {
            binder_ = null;
        }

        public void Refresh()
        {
            FillUI();
        }

        public void SetSelectObj(bool is_selected)
        {
            select_obj_.SetActive(is_selected);
        }

        private void FillUI()
        {
            if(null == binder_)
            {
                return;
            }

            // The highlight mirrors whether this item ID is currently selected in the material
            // binder system.
            SetSelectObj(this.owner_.listener.materialBinderSystem.IsSelectedByItemID(binder_.itemID));
        }

        /// <summary>
        /// Toggles selection: a selected ID is deselected, otherwise it is selected. The highlight
        /// itself changes only when FillUI runs again.
        /// </summary>
        public void OnSelecteInfoClick()
        {
            if (this.owner_.listener.materialBinderSystem.IsSelectedByItemID(binder_.itemID))
            {
                this.owner_.listener.materialBinderSystem.DeselectByItemID(binder_.itemID);
            }
            else
            {
                this.owner_.listener.materialBinderSystem.SelectByItemID(binder_.itemID);
            }
        }
    }
}
