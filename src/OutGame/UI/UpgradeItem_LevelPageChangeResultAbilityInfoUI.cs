/*
 * Lists an equipment item's main abilities, one text row per ability. The one-argument SetInfo
 * shows current values only; the two-argument one adds the next value and the change between them.
 * Rows past the ability count stay hidden, and abilities past the row count are not shown.
 */
using System.Collections.Generic;
using UnityEngine;

namespace OutGame.UI {
    public class UpgradeItem_LevelPageChangeResultAbilityInfoUI : Utility.MonoObject {
        [SerializeField] List<UpgradeItem_LevelPageAbilityInfoTextUI> text_ui_list_;
        /// <summary>
        /// ability info ui의 정보를 설정한다.
        /// </summary>
        public void SetInfo(Common.EquipmentItemInfo curr_info) {
            // The whole panel is hidden when the item has no main abilities.
            SetActive(0 < curr_info.GetCountOfMainAbilityData());
            for (int i = 0; i < text_ui_list_.Count; ++i) {
                // Each row is hidden first, so rows left over from an earlier item with more
                // abilities do not stay visible.
                text_ui_list_[i].SetActive(false);
                if (i < curr_info.GetCountOfMainAbilityData()) {
                    var curr_data = curr_info.GetMainAbilityDataByIndex(i);
                    text_ui_list_[i].SetActive(true);
                    text_ui_list_[i].SetName(curr_data.ToAbilityTypeString());
                    text_ui_list_[i].SetAbilityText(curr_data.ToAbilityValueString());
                    text_ui_list_[i].SetActiveNextAbilityText(false);
                    text_ui_list_[i].SetActiveVarienceText(false);

                }
            }
        }
        public void SetInfo(Common.EquipmentItemInfo curr_info, Common.EquipmentItemInfo next_info) {
            SetActive(0 < curr_info.GetCountOfMainAbilityData());
            for (int i = 0; i < text_ui_list_.Count; ++i) {
                text_ui_list_[i].SetActive(false);
                if (i < curr_info.GetCountOfMainAbilityData()) {
                    var curr_data = curr_info.GetMainAbilityDataByIndex(i);
                    // next_info is read at the same index, so it needs at least as many main
                    // abilities as curr_info.
                    var next_data = next_info.GetMainAbilityDataByIndex(i);
                    var varience_data = next_data - curr_data;
                    text_ui_list_[i].SetActive(true);
                    text_ui_list_[i].SetName(curr_data.ToAbilityTypeString());
                    text_ui_list_[i].SetAbilityText(curr_data.ToAbilityValueString());
                    text_ui_list_[i].SetActiveNextAbilityText(true);
                    text_ui_list_[i].SetNextAbilityText(next_data.ToAbilityValueString());
                    // The change text appears only when nonzero, and zero or more counts as a
                    // gain: current 120 and next 150 give +30 in green, while a negative change
                    // gets no plus and turns red.
                    text_ui_list_[i].SetActiveVarienceText(varience_data.value != 0d);
                    text_ui_list_[i].SetVarienceText(0d <= varience_data.value, varience_data.ToAbilityValueString());
                    text_ui_list_[i].SetVarienceColor(0d <= varience_data.value);
                }
            }
        }
    }
}
