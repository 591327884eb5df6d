using System.Collections.Generic;
using UnityEngine;

namespace OutGame.UI
{
	/// <summary>
	/// 보조능력치 합성 정보 UI.
	/// </summary>
	public class ItemResult_CombinePageSubAbilityInfoUI : Utility.MonoObject {
		//! UI.
		[SerializeField] private List<ItemResult_CombinePageSubAbilityInfoTextUI> text_ui_list_;

		//! 초기화.
		public void Init(Common.EquipmentItemInfo curr_info) {
			//! 능력치 갯수가 0보다 크면 오브젝트 활성화.
			SetActive(0 < curr_info.GetCountOfSubAbilityData());

			// Slots beyond the sub-ability count stay hidden, and sub-abilities beyond the slot
			// count are not shown. The panel hides when there are none.
			for (int i = 0; i < text_ui_list_.Count; ++i) {
				text_ui_list_[i].SetActive(false);

				if (i < curr_info.GetCountOfSubAbilityData()) {
					var curr = curr_info.GetSubAbilityDataByIndex(i);
					text_ui_list_[i].SetActive(true);
					text_ui_list_[i].SetName(curr.ToAbilityTypeString());
					text_ui_list_[i].SetCurrAbilityText(curr.ToAbilityValueString());
				}
			}
		}
	}

} // namespace OutGame.UI
