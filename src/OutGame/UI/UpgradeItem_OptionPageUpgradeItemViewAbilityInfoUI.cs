/*
 * Fills prepared text rows with the current item's sub abilities. The whole view is hidden when
 * the item has none.
 */
namespace OutGame.UI
{
	using UnityEngine;
	using System.Collections.Generic;
	using Common;
	using Utility;

	public class UpgradeItem_OptionPageUpgradeItemViewAbilityInfoUI : MonoObject
	{
		[SerializeField]
		List<UpgradeItem_OptionPageAbilityInfoTextUI> text_ui_list_;

		public void Init(EquipmentItemInfo curr_info)
		{
			// With zero sub abilities the view is hidden, but the loop still runs and hides every
			// row.
			SetActive(0 < curr_info.GetCountOfSubAbilityData());

			for (int index = 0; index < text_ui_list_.Count; ++index)
			{
				text_ui_list_[index].SetActive(false);

				// For example, 2 abilities over 4 rows show rows 0 and 1 and leave rows 2 and 3
				// hidden.
				if (index < curr_info.GetCountOfSubAbilityData())
				{
					AbilityData data = curr_info.GetSubAbilityDataByIndex(index);

					text_ui_list_[index].SetActive(true);
					text_ui_list_[index].SetName(data.ToAbilityTypeString());
					text_ui_list_[index].SetAbilityText(data.ToAbilityValueString());
				}
			}
		}
	}
}
