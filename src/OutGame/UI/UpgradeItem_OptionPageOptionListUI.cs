/*
 * Lists an equipment item's sub abilities in a grid. With no sub ability table it shows the unable
 * object. Otherwise it fills one prepared row per ability, then repositions the grid.
 */
namespace OutGame.UI
{
	using UnityEngine;
	using System.Collections.Generic;
	using Common;
	using Utility;

	public class UpgradeItem_OptionPageOptionListUI : MonoObject
	{
		[SerializeField]
		UIGrid grid_;

		[SerializeField]
		GameObject unable_obj_;

		[SerializeField]
		GameObject enable_obj_;

		[SerializeField]
		List<UpgradeItem_OptionPageOptionListItemUI> item_ui_list_;

		[SerializeField]
		bool auto_settings_;

		EquipmentItemInfo info_;

		public void Init(EquipmentItemInfo info)
		{
			info_ = info;

			FillUI();
		}

		public void UnInit()
		{
			info_ = null;
		}

		public void Refresh()
		{
			FillUI();
		}

		public void MoveFrame()
		{
		}

		void FillUI()
		{
			// Starts in the unable state, so a null table returns with that state showing.
			unable_obj_.SetActive(true);
			enable_obj_.SetActive(false);

			if (info_.subAbilityTableData == null)
			{
				return;
			}

			unable_obj_.SetActive(false);
			enable_obj_.SetActive(true);

			for (int index = 0; index < item_ui_list_.Count; ++index)
			{
				// Each row is hidden first and shown again only if an ability exists at its index.
				// Abilities past the number of prepared rows are not shown.
				item_ui_list_[index].SetActive(false);

				if (index < info_.subAbilityTableData.GetCountOfAbilityData())
				{
					AbilityData Data = info_.subAbilityTableData.GetAbilityDataByIndex(index);

					item_ui_list_[index].SetActive(true);
					item_ui_list_[index].SetName(Data.ToAbilityTypeString());
					item_ui_list_[index].SetAbilityText(Data.ToAbilityValueString());
				}
			}

			// Lays out the grid again after the rows' visibility has changed.
			grid_.Reposition();
		}
	}
}
