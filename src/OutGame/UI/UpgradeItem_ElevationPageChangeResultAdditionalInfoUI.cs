/*
 * Lists what an elevation adds: extra gem slots, added sub-abilities and a property. Each row
 * starts hidden and is shown only when the next item gains something over the current one. The
 * grid is then repositioned so the layout follows the rows that ended up visible.
 */
using UnityEngine;
using Common;

namespace OutGame.UI
{
    public class UpgradeItem_ElevationPageChangeResultAdditionalInfoUI : Utility.MonoObject
    {
        [SerializeField]
        private UIGrid grid_;

        [SerializeField]
        private UpgradeItem_ElevationPageAdditionalInfoGemSlotUI gem_slot_ui_;

        [SerializeField]
        private UpgradeItem_ElevationPageAdditionalInfoSubAbilityUI sub_ability_ui_;

        [SerializeField]
        private UpgradeItem_ElevationPageAdditionalInfoPropertyUI property_ui_;

        public void Init(EquipmentItemInfo curr_info, EquipmentItemInfo next_info)
        {
            // Gain in gem slots, for example maxSlot 2 to 3 gives 1 and the row shows; equal or
            // fewer slots keep it hidden.
            int inc_slot_count = next_info.equipmentItemTableData.maxSlot - curr_info.equipmentItemTableData.maxSlot;

            gem_slot_ui_.SetActive(false);
            if (0 < inc_slot_count)
            {
                gem_slot_ui_.SetActive(true);
                gem_slot_ui_.SetDescription(inc_slot_count);
            }

            // A missing sub-ability table counts as zero, so going from none to a table with 2
            // sub-abilities gives a gain of 2.
            int curr_add_sub_ability_count = curr_info.subAbilityTableData == null ? 0 : curr_info.subAbilityTableData.subAbilityCount;
            int next_add_sub_ability_count = next_info.subAbilityTableData == null ? 0 : next_info.subAbilityTableData.subAbilityCount;
            int inc_add_sub_ability_count = next_add_sub_ability_count - curr_add_sub_ability_count;

            sub_ability_ui_.SetActive(false);
            if(0 < inc_add_sub_ability_count)
            {
                sub_ability_ui_.SetActive(true);
                sub_ability_ui_.SetDescription(inc_add_sub_ability_count);
            }

            property_ui_.SetActive(false);
            // The property row depends on the current item being elevationable and the next item
            // having property-level data, not on any count.
            if(curr_info.equipmentItemTableData.isElevationable && next_info.propertyLevelTableData != null)
            {
                property_ui_.SetActive(true);
                property_ui_.SetDescription(true);
            }

            // Runs after every visibility change so the grid lays out the rows in their final
            // state.
            grid_.Reposition();
        }
    }
}
