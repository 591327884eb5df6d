/*
 * Content row that shows a gem's description text and hides itself when the description is null or
 * empty.
 */
using UnityEngine;
using Common;

namespace OutGame.UI
{
	public class UpgradeItem_GemPageItemStatusViewDescriptionUI : UpgradeItem_GemPageItemStatusViewContentListItemUI
	{
		[SerializeField] private UILabel									description_label_	= null;

		//===============================================================
		public override void SetInfo(Common.GemItemInfo info)
		{
			// The row is hidden first, so a row reused for a gem without a description does not
			// keep showing.
			SetActive(false);
			if (!string.IsNullOrEmpty(info.description))
			{
				SetActive(true);
				SetDescription(info.description);
			}
		}

		// [ implementation ] ============================================
		//-------------
		private void SetDescription(string description) {
			description_label_.text = description;
		}
	}
}
