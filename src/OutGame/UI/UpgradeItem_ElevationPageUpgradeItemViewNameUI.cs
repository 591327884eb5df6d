/*
 * Writes the given item name to a single label.
 */
using UnityEngine;
using Common;

namespace OutGame.UI
{
    public class UpgradeItem_ElevationPageUpgradeItemViewNameUI : Utility.MonoObject
    {
        [SerializeField]
        private UILabel name_label_;

        public void SetName(string name)
        {
            name_label_.text = name;
        }
    }
}
