/*
 * Binds a fixed set of slot rows to an equipment item's gem slots. Every row gets its position as
 * its index. Rows below the count of gem item types are shown and initialised, and the rest are
 * cleared and hidden.
 */
using System.Collections.Generic;
using UnityEngine;
using Common;

namespace OutGame.UI
{
	public class UpgradeItem_GemPageChangeResultSlotListUI : Utility.MonoObject
	{
		[SerializeField] private List<UpgradeItem_GemPageChangeResultSlotListItemUI> item_ui_list_ = null;
		[SerializeField] private bool auto_setting_ = false;
		//===============================================================
		public void SetEquipSlot(Common.EquipmentItemInfo info)
		{
			for (int i = 0; i < item_ui_list_.Count; ++i)
			{
				item_ui_list_[i].index = i;
				if (i < info.gemEquipSlot.GetCountOfGemItemType())
				{
					item_ui_list_[i].SetActive(true);
					item_ui_list_[i].Init(info);
				}
				else
				{
					item_ui_list_[i].UnInit();
					item_ui_list_[i].SetActive(false);
				}
			}
		}
	}
}
