/*
 * Fills a fixed pool of sub-ability text rows from an equipment item's sub-ability data. The
 * one-argument SetInfo shows only current values. The two-argument SetInfo also shows the next
 * item's value and a signed, colored difference for each index. Rows past the item's sub-ability
 * count are hidden, and the whole panel hides itself when that count is zero.
 */
using UnityEngine;
using Common;

namespace OutGame.UI
{
    public class UpgradeItem_ElevationPageAbilityInfoSubAbilityInfoUI : Utility.MonoObject
    {
        /// <summary>
        /// Inspector-assigned row pool. Its Count caps how many sub-abilities can appear, so data
        /// entries at or beyond that index are never shown.
        /// </summary>
        [SerializeField]
        private System.Collections.Generic.List<UpgradeItem_ElevationPageSubAbilityInfoTextUI> text_ui_list_;

        public void SetInfo(EquipmentItemInfo curr_info)
        {
            this.SetActive(0 < curr_info.GetCountOfSubAbilityData());

            for (int i = 0; i < text_ui_list_.Count; ++i)
            {
                // Each row is hidden before it is considered, so rows left over from an item that
                // had more sub-abilities do not stay visible.
                text_ui_list_[i].SetActive(false);

                if(i < curr_info.GetCountOfSubAbilityData())
                {
                    AbilityData curr_data = curr_info.GetSubAbilityDataByIndex(i);

                    text_ui_list_[i].SetActive(true);
                    text_ui_list_[i].SetName(curr_data.ToAbilityTypeString());
                    text_ui_list_[i].SetAbilityText(curr_data.ToAbilityValueString());
                    text_ui_list_[i].SetActiveNextAbilityText(false);
                    text_ui_list_[i].SetActiveVarienceText(false);
                }
            }
        }

        public void SetInfo(EquipmentItemInfo curr_info, EquipmentItemInfo next_info)
        {
            this.SetActive(0 < curr_info.GetCountOfSubAbilityData());

            for (int i = 0; i < text_ui_list_.Count; ++i)
            {
                text_ui_list_[i].SetActive(false);

                if (i < curr_info.GetCountOfSubAbilityData())
                {
                    AbilityData curr_data = curr_info.GetSubAbilityDataByIndex(i);
                    // next_info is read with the same index range as curr_info, so it is expected
                    // to have at least as many sub-abilities as the current item.
                    AbilityData next_data = next_info.GetSubAbilityDataByIndex(i);
                    // The difference is next minus current: a current value of 10 and a next value
                    // of 15 give 5, which shows as "+5" in green.
                    AbilityData var_data = next_data - curr_data;

                    text_ui_list_[i].SetActive(true);
                    text_ui_list_[i].SetName(curr_data.ToAbilityTypeString());
                    text_ui_list_[i].SetAbilityText(curr_data.ToAbilityValueString());
                    text_ui_list_[i].SetActiveNextAbilityText(true);
                    text_ui_list_[i].SetNextAbilityText(next_data.ToAbilityValueString());
                    // A zero difference hides the variance label. A negative difference gets no
                    // added "+" and is colored red.
                    text_ui_list_[i].SetActiveVarienceText(0 != var_data.value);
                    text_ui_list_[i].SetVarienceText(0 <= var_data.value ? true : false, var_data.ToAbilityValueString());
                    text_ui_list_[i].SetVarienceColor(0 <= var_data.value ? true : false);
                }
            }
        }
    }
}
