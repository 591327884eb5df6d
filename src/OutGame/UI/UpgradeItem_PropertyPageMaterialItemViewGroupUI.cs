/*
 * Draws one row of material slots in the property material list. Init binds items to slots by
 * position, and UnInit and Refresh pass through to every slot.
 */
namespace OutGame.UI
{
	using UnityEngine;
	using System.Collections.Generic;
	using Common;
	using Utility;

	public class UpgradeItem_PropertyPageMaterialItemViewGroupUI : MonoObject
	{
		[SerializeField]
		List<UpgradeItem_PropertyPageMaterialItemViewListItemUI> item_ui_list_;

		[SerializeField]
		bool auto_setting_;

		public void Init(List<ItemInfo> item_list)
		{
			for (int Index = 0; Index < item_ui_list_.Count; Index++)
			{
				// Slots past the end of the list are cleared, then hidden. For example, 2 items
				// over 5 slots fill slots 0 and 1 and empty slots 2 to 4.
				if (Index < item_list.Count)
				{
					item_ui_list_[Index].SetActive(true);
					item_ui_list_[Index].Init(item_list[Index]);
				}
				else
				{
					item_ui_list_[Index].UnInit();
					item_ui_list_[Index].SetActive(false);
				}
			}
		}

		public void UnInit()
		{
			foreach (UpgradeItem_PropertyPageMaterialItemViewListItemUI item in item_ui_list_)
			{
				item.UnInit();
			}
		}

		public void Refresh()
		{
			foreach (UpgradeItem_PropertyPageMaterialItemViewListItemUI item in item_ui_list_)
			{
				item.Refresh();
			}
		}
	}
}
