/*
 * Shows a text message on the material panel, which the gem material view uses when no materials
 * can be chosen.
 */
using Common;
using Common.UI;
using UnityEngine;
using Utility;

namespace OutGame.UI
{
    public class UpgradeGem_MaterialItemViewNotifyUI : MonoObject
    {
        [SerializeField]
        UILabel description_label_;

        public void SetMessage(string message)
        {
            description_label_.text = message;
        }
    }
}
