/*
 * Displays a message string passed in by the caller on its single label.
 */
using UnityEngine;
using Common;

namespace OutGame.UI
{
    public class UpgradeItem_ElevationPageMaterialItemViewNotifyUI : Utility.MonoObject
    {
        [SerializeField]
        private UILabel description_label_;

        public void SetMessage(string message)
        {
            description_label_.text = message;
        }
    }
}
