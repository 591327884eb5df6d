/*
 * Writes the equipment name to its label as given, with no string-table lookup.
 */
using UnityEngine;
using Utility;

namespace OutGame.UI
{
    public class UpgradeItem_CombinePageUpgradeItemViewNameUI : MonoObject
    {
        [SerializeField]
        UILabel name_label_;

        public void SetName(string name)
        {
            name_label_.text = name;
        }
    }
}
