/*
 * Describes how many sub-abilities an elevation adds; the label hides for a count of zero or less,
 * but its text is still formatted.
 */
using UnityEngine;
using Common;

namespace OutGame.UI
{
    public class UpgradeItem_ElevationPageAdditionalInfoSubAbilityUI : Utility.MonoObject
    {
        [SerializeField]
        private UILabel description_label_;

        public void SetDescription(int add_count)
        {
            description_label_.SetActive(0 < add_count);
            description_label_.text = StringTable.Format("KEY_SMELTEQUIPMENTITEM_30", add_count);
        }
    }
}
