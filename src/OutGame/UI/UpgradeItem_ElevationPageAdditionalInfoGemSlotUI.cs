/*
 * Shows how many gem slots an elevation adds by formatting add_count into a localized string-table
 * entry.
 */
using UnityEngine;
using Common;

namespace OutGame.UI
{
    public class UpgradeItem_ElevationPageAdditionalInfoGemSlotUI : Utility.MonoObject
    {
        [SerializeField]
        private UILabel description_label_;

        public void SetDescription(int add_count)
        {
            description_label_.text = StringTable.Format("KEY_SMELTEQUIPMENTITEM_31", add_count);
        }
    }
}
