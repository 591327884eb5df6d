/*
 * Builds the elevation preview for one item. It reads the next elevation item and the first
 * selected material binder, then fills the material count, the ability comparison, the price
 * button and the additions list. The comparison, button and additions appear only when the item is
 * elevationable and a material is selected; otherwise only current abilities show.
 */
using UnityEngine;
using Common;

namespace OutGame.UI
{
    public class UpgradeItem_ElevationPageUpgradeItemViewChangeResultUI : Utility.MonoObject
    {
        [SerializeField]
        private UpgradeItem_PageListItemElevationPageUI owner_;

        [SerializeField]
        private UpgradeItem_ElevationPageChangeResultMaterialUI material_ui_;

        [SerializeField]
        private UpgradeItem_ElevationPageChangeResultAbilityInfoUI ability_info_ui_;

        [SerializeField]
        private UpgradeItem_ElevationPageChangeResultButtonUI button_ui_;

        [SerializeField]
        private UpgradeItem_ElevationPageChangeResultAdditionalInfoUI additional_info_ui_;

        /// <summary>
        /// Set by Init and cleared by UnInit; FillUI uses it without a null check.
        /// </summary>
        private EquipmentItemInfo info_;

        public void Init(EquipmentItemInfo info)
        {
            info_ = info;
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

        public void MoveFrame()
        {
        }

        private void FillUI()
        {
            // Used only in the comparison branch, but it is fetched on every fill.
            EquipmentItemInfo next_info = info_.GetNextElevationItem();

            // Index 0 is the first selected material; the result is null when nothing is selected.
            CombinableItemOverlapBinder elevation_material_binder = owner_.listener.materialBinderSystem.GetItemOverlapBinderByIndex<CombinableItemOverlapBinder>(0);

            material_ui_.SetMaterialInfo(elevation_material_binder);
            // A missing binder counts as zero, so with 3 required and nothing selected the label
            // shows "0 / 3" in red.
            material_ui_.SetCount(elevation_material_binder == null ? 0 : elevation_material_binder.count, info_.equipmentItemTableData.elevationMaterialItemCount);

            // This branch checks only that a material exists, not that its count reaches the
            // required amount.
            if(info_.equipmentItemTableData.isElevationable && elevation_material_binder != null)
            {
                ability_info_ui_.SetInfo(info_, next_info);

                button_ui_.SetActive(true);
                additional_info_ui_.SetActive(true);

                button_ui_.SetPrice(info_.equipmentItemTableData.elevationPriceType, info_.equipmentItemTableData.elevationPrice);
                additional_info_ui_.Init(info_, next_info);
            }
            else
            {
                // Current-only mode; the button and additions list are hidden because no elevation
                // can be previewed.
                ability_info_ui_.SetInfo(info_);

                button_ui_.SetActive(false);
                additional_info_ui_.SetActive(false);
            }
        }
    }
}
