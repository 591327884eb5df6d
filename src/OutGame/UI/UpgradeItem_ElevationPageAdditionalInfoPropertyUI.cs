/*
 * Shows a fixed localized property line only when is_added is true; the label text is set whether
 * or not it is visible.
 */
using UnityEngine;
using Common;

namespace OutGame.UI
{
    public class UpgradeItem_ElevationPageAdditionalInfoPropertyUI : Utility.MonoObject
    {
        [SerializeField]
        private UILabel description_label_;

        public void SetDescription(bool is_added)
        {
            bool active = true;

            description_label_.SetActive(active == is_added);
            description_label_.text = StringTable.Get("KEY_SMELTEQUIPMENTITEM_29");
        }
    }
}
