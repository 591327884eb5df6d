/*
 * Content section that shows an item's description text, and hides itself when the description is
 * null or empty.
 */
using UnityEngine;
using Common;

namespace OutGame.UI
{
	public class Avatar_ItemStatusViewContentItemDescriptionUI : Avatar_ItemStatusViewContentItemUI
	{
        [SerializeField]
        UILabel description_label_;

        public override void Init(ItemInfo info)
        {
            // Hide first so that a view reused for another item does not keep showing the previous
            // description.
            SetActive(false);
            if (!string.IsNullOrEmpty(info.description))
            {
                SetActive(true);
                SetDescription(info.description);
            }
        }

        public override void UnInit()
        {
        }
		
        void SetDescription(string description)
        {
            description_label_.text = description;
        }
	}
}
