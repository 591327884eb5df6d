/*
 * Passes one gem's info to every content row in a table. It then repositions the table and resets
 * the scroll view, so rows that changed size or visibility are laid out from the top.
 */
using System.Collections.Generic;
using UnityEngine;
using Common;

namespace OutGame.UI
{
	public class UpgradeItem_GemPageItemStatusViewContentListUI : Utility.MonoObject
	{
		[SerializeField] private UIScrollView								scroll_view_		= null;
		[SerializeField] private UITable									table_				= null;
		[SerializeField] private List<UpgradeItem_GemPageItemStatusViewContentListItemUI> item_ui_list_ = null;
		[SerializeField] private bool										auto_setting_		= false;
		//===============================================================
		public void SetInfo(Common.GemItemInfo info)
		{
			foreach (var item_ui in item_ui_list_)
			{
				item_ui.SetInfo(info);
			}
			table_.Reposition();
			scroll_view_.ResetPosition();
		}
	}
}
