/*
 * Lists an equipment item's gem-slot abilities in a scrolling grid, one row per ability.
 * SetEquipSlot hides every row, then fills rows by index, creating rows from a prefab when the
 * list runs short. The row list therefore only grows, and spare rows stay hidden for reuse.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Common;

namespace OutGame.UI
{
	public class UpgradeItem_GemPageChangeResultAbilityListUI : Utility.MonoObject
	{
		[SerializeField] private UIScrollView		scroll_view_		= null;
		[SerializeField] private UIGrid				grid_				= null;
		[SerializeField] private List<UpgradeItem_GemPageChangeResultAbilityListItemUI> item_ui_list_ = null;
		[SerializeField] private bool				auto_setting_		= false;

		//===============================================================
		public void SetEquipSlot(Common.EquipmentItemInfo info)
		{
			// The whole list is hidden when the gem slots report no ability data.
			SetActive(0 < info.gemEquipSlot.GetCountOfAbilityData());
			HideAllItemUI();
			for (int i = 0; i < info.gemEquipSlot.GetCountOfAbilityData(); ++i)
			{
				var ability_data	= info.gemEquipSlot.GetAbilityDataByIndex(i);
				// Each earlier call either returned an existing row or appended one, so index i is
				// never past the end and a new row lands at index i.
				var item_ui			= GetItemUI(i);
				item_ui.SetActive(true);
				item_ui.SetName			(ability_data.ToAbilityTypeString());
				item_ui.SetAbilityText	(ability_data.ToAbilityValueString());
			}
			// Layout and scroll position are reset after all rows are filled, so shown and hidden
			// rows are placed from the top.
			grid_.Reposition();
			scroll_view_.ResetPosition();
		}

		// [ implementation ] ============================================
		//-------------
		private UpgradeItem_GemPageChangeResultAbilityListItemUI GetItemUI(int index)
		{
			if (index < item_ui_list_.Count)
			{
				return item_ui_list_[index];
			}
			else
			{
				// The path joins Assets, the common UI folder and the prefab file name. The
				// instance is parented without keeping its world position, so it takes the grid's
				// local layout.
				var asset_uri		= Path.Combine(Path.Combine("Assets", "Res/Object/UI/OutGame/CommonUI/"), string.Format("{0}.prefab", "UpgradeItemGemAbilityUI"));
				var ui_object_data	= Common.GameAssetData<Common.UIObjectAssetData>.instance.GetUIObjectByPath(asset_uri);
				var ui_object		= GameObject.Instantiate(ui_object_data);
				ui_object.transform.SetParent(grid_.transform, false);
				var item_ui			= ui_object.GetComponent<UpgradeItem_GemPageChangeResultAbilityListItemUI>();
				item_ui_list_.Add(item_ui);
				return item_ui;
			}
		}
		private void HideAllItemUI()
		{
			foreach (var item_ui in item_ui_list_)
			{
				item_ui.SetActive(false);
			}
		}
	}
}
