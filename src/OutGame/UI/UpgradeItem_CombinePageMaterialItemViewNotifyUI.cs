/*
 * Shows a text message on the combine material panel, used when the equipment cannot take combine
 * materials.
 */
using Common;
using Common.UI;
using UnityEngine;
using Utility;

namespace OutGame.UI
{
    public class UpgradeItem_CombinePageMaterialItemViewNotifyUI : MonoObject
    {
        [SerializeField]
        UILabel description_label_;

        public void SetMessage(string message)
        {
            description_label_.text = message;
        }
    }
}
