/*
 * Fills the popup's ability rows from an elixir. The one-argument SetInfo shows only current
 * values and is used at max level; the two-argument form also shows the next level's value and the
 * difference. Both hide every row first and show row i again only while i is below the current
 * elixir's ability count.
 */
using System.Collections.Generic;

using UnityEngine;

using Common;

using Utility;

namespace OutGame.UI {
	public class Elixir_ElixirStatusAbilityListUI : Utility.MonoObject {
		[SerializeField] List<Elixir_ElixirStatusAbilityListItemUI> item_ui_list_ = null;

		[SerializeField]
		bool auto_setting_ = false;

		public void SetInfo(ElixirInfo curr_info) {
			for (int i=0; i<item_ui_list_.Count; ++i) {
				item_ui_list_[i].SetActive(false);

				if (i < curr_info.GetCountOfAbilityData()) {
					AbilityData curr = curr_info.GetAbilityDataByIndex(i);

					item_ui_list_[i].SetActive(true);
					item_ui_list_[i].SetName(curr.ToAbilityTypeString());
					item_ui_list_[i].SetAbilityText(curr.ToAbilityValueString());
					item_ui_list_[i].SetActiveNextAbilityText(false);
					item_ui_list_[i].SetActiveVarianceText(false);
				}
			}
		}

		public void SetInfo(ElixirInfo curr_info, ElixirInfo next_info) {
			for (int i=0; i<item_ui_list_.Count; ++i) {
				item_ui_list_[i].SetActive(false);

				if (i < curr_info.GetCountOfAbilityData()) {
					AbilityData curr = curr_info.GetAbilityDataByIndex(i);
					// next_info is indexed by the current info's count, so it must hold at least
					// as many ability entries in the same order.
					AbilityData next = next_info.GetAbilityDataByIndex(i);
					AbilityData variance = next - curr;

					item_ui_list_[i].SetActive(true);
					item_ui_list_[i].SetName(curr.ToAbilityTypeString());

					item_ui_list_[i].SetAbilityText(curr.ToAbilityValueString());

					item_ui_list_[i].SetActiveNextAbilityText(true);
					item_ui_list_[i].SetNextAbilityText(next.ToAbilityValueString());

					item_ui_list_[i].SetActiveVarianceText(true);
					// The variance is next minus current, e.g. 120 next and 100 current gives 20,
					// shown as +20 in green; a variance of 0 counts as no gain and shows red
					// without a plus.
					item_ui_list_[i].SetVarianceText(0 < variance.value, variance.ToAbilityValueString());
					item_ui_list_[i].SetVarianceColor(0 < variance.value);
				}
			}
		}
	}
}
