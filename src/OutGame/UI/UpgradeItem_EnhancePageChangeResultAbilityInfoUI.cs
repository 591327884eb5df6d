/*
 * Fills a fixed pool of enhance-page rows from an item's main-ability data. The one-argument
 * SetInfo shows only current values. The two-argument SetInfo also shows the next item's value and
 * a signed, colored difference per index. Rows past the main-ability count are hidden, and the
 * panel hides itself when that count is zero.
 */
using UnityEngine;
using Common;

namespace OutGame.UI
{
    public class UpgradeItem_EnhancePageChangeResultAbilityInfoUI : Utility.MonoObject
    {
        /// <summary>
        /// Inspector-assigned rows; their Count limits how many main abilities can appear.
        /// </summary>
        [SerializeField]
        private System.Collections.Generic.List<UpgradeItem_EnhancePageAbilityInfoTextUI> text_ui_list_;

        public void SetInfo(EquipmentItemInfo curr_info)
        {
            this.SetActive(0 < curr_info.GetCountOfMainAbilityData());

            for (int i = 0; i < text_ui_list_.Count; ++i)
            {
                // Every row is hidden first, so rows from an item with more abilities do not
                // linger.
                text_ui_list_[i].SetActive(false);

                if (i < curr_info.GetCountOfMainAbilityData())
                {
                    AbilityData curr_data = curr_info.GetMainAbilityDataByIndex(i);
                    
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
            this.SetActive(0 < curr_info.GetCountOfMainAbilityData());

            for (int i = 0; i < text_ui_list_.Count; ++i)
            {
                text_ui_list_[i].SetActive(false);

                if (i < curr_info.GetCountOfMainAbilityData())
                {
                    AbilityData curr_data = curr_info.GetMainAbilityDataByIndex(i);
                    // next_info is indexed over the current item's range, so it needs at least as
                    // many main abilities as the current item.
                    AbilityData next_data = next_info.GetMainAbilityDataByIndex(i);
                    // Next minus current: 100 to 120 gives 20, shown as "+20" in green; 100 to 90
                    // gives -10, shown in red.
                    AbilityData var_data = next_data - curr_data;

                    text_ui_list_[i].SetActive(true);
                    text_ui_list_[i].SetName(curr_data.ToAbilityTypeString());
                    text_ui_list_[i].SetAbilityText(curr_data.ToAbilityValueString());
                    text_ui_list_[i].SetActiveNextAbilityText(true);
                    text_ui_list_[i].SetNextAbilityText(next_data.ToAbilityValueString());
                    // A zero difference hides the variance label, but its text and color are still
                    // set.
                    text_ui_list_[i].SetActiveVarienceText(0 != var_data.value);
                    text_ui_list_[i].SetVarienceText(0 <= var_data.value ? true : false, var_data.ToAbilityValueString());
                    text_ui_list_[i].SetVarienceColor(0 <= var_data.value ? true : false);
                }
            }
        }
    }
}
