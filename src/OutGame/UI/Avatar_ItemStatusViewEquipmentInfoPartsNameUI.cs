/*
 * Holds the label for an equipment part's name; the caller supplies the text.
 */
using UnityEngine;
using Common;

namespace OutGame.UI
{
	public class Avatar_ItemStatusViewEquipmentInfoPartsNameUI : Utility.MonoObject
    {
        [SerializeField]
        UILabel parts_name_label_;

        public void SetName(string name)
        {
            parts_name_label_.text = name;
        }
	}
}
