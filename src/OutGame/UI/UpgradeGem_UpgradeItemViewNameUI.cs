/*
 * Writes the gem name to its label as given, with no string-table lookup.
 */
using UnityEngine;
using Utility;

namespace OutGame.UI
{
    public class UpgradeGem_UpgradeItemViewNameUI : MonoObject
    {
        [SerializeField]
        UILabel name_label_;

        public void SetName(string name)
        {
            name_label_.text = name;
        }
    }
}
