/*
 * Compares the main abilities of an upgraded equipment item or gem before and after the upgrade.
 * Each ability of the new item gets one text row showing the previous value, the new value and the
 * difference. Both overloads follow the same steps and hide the whole panel when the new item has
 * no main abilities.
 */
using System.Collections.Generic;
using UnityEngine;

namespace OutGame.UI
{
	/// <summary>
	/// 주능력치 정보 UI.
	/// </summary>
	public class ItemResult_ElevationPageMainAbilityInfoUI : Utility.MonoObject {
		//! UI.
		[SerializeField] private List<ItemResult_ElevationPageMainAbilityInfoTextUI> text_ui_list_;

		//! 초기화.
		public void Init(Common.EquipmentItemInfo prev_info, Common.EquipmentItemInfo curr_info) {
			//! 유효 능력치 체크.
			bool is_valid_ablity_check = true;

			//! 능력치 갯수가 0보다 크면 오브젝트 활성화.
			SetActive(0 < curr_info.GetCountOfMainAbilityData());

			for (int i = 0; i < text_ui_list_.Count; ++i) {
				text_ui_list_[i].SetActive(false);

				// The new item's count decides how many rows are filled, and the previous item is
				// read at the same index, so the two lists are compared position by position.
				if (i < curr_info.GetCountOfMainAbilityData()) {
					var prev = prev_info.GetMainAbilityDataByIndex(i);
					var curr = curr_info.GetMainAbilityDataByIndex(i);
					var gap = curr - prev;
					text_ui_list_[i].SetActive(true);
					text_ui_list_[i].SetName(curr.ToAbilityTypeString());
					text_ui_list_[i].SetPrevAbilityText(prev.ToAbilityValueString());
					text_ui_list_[i].SetCurrAbilityText(curr.ToAbilityValueString());
					// The new-ability marker appears exactly when the previous entry at this index
					// is invalid, because the flag is compared with true.
					text_ui_list_[i].SetActiveNewAbility(is_valid_ablity_check == prev.isInvalid);
					text_ui_list_[i].SetActiveVarienceText(0d != gap.value);
					// A zero gap hides the difference text but still counts as an increase. A
					// negative gap gets no plus sign and turns red, while a positive gap gets a
					// plus sign and turns green.
					text_ui_list_[i].SetVarienceText(0d <= gap.value, gap.ToAbilityValueString());
					text_ui_list_[i].SetVarienceColor(0d <= gap.value);
				}
			}
		}

		//! 초기화.
		public void Init(Common.GemItemInfo prev_info, Common.GemItemInfo curr_info) {
			//! 유효 능력치 체크.
			bool is_valid_ablity_check = true;

			//! 능력치 갯수가 0보다 크면 오브젝트 활성화.
			SetActive(0 < curr_info.GetCountOfMainAbilityData());

			for (int i = 0; i < text_ui_list_.Count; ++i) {
				text_ui_list_[i].SetActive(false);

				if (i < curr_info.GetCountOfMainAbilityData()) {
					var prev = prev_info.GetMainAbilityDataByIndex(i);
					var curr = curr_info.GetMainAbilityDataByIndex(i);
					var gap = curr - prev;
					text_ui_list_[i].SetActive(true);
					text_ui_list_[i].SetName(curr.ToAbilityTypeString());
					text_ui_list_[i].SetPrevAbilityText(prev.ToAbilityValueString());
					text_ui_list_[i].SetCurrAbilityText(curr.ToAbilityValueString());
					text_ui_list_[i].SetActiveNewAbility(is_valid_ablity_check == prev.isInvalid);
					text_ui_list_[i].SetActiveVarienceText(0d != gap.value);
					text_ui_list_[i].SetVarienceText(0d <= gap.value, gap.ToAbilityValueString());
					text_ui_list_[i].SetVarienceColor(0d <= gap.value);
				}
			}
		}
	}

} // namespace OutGame.UI
