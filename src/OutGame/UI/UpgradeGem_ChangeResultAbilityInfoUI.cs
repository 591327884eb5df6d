/*
 * Fills a fixed list of ability rows from a gem's main ability data. Both SetInfo forms hide the
 * whole panel when the gem has no main abilities. They hide every row, then show rows only up to
 * the smaller of the ability count and the list length. The one-argument form shows current values
 * only. The two-argument form adds each ability's next value and the change between them.
 */
using System.Collections.Generic;

namespace OutGame.UI
{
    public class UpgradeGem_ChangeResultAbilityInfoUI : Utility.MonoObject
    {
        [UnityEngine.SerializeField]
        List<UpgradeGem_ChangeResultAbilityInfoTextUI> text_ui_list_;

        [UnityEngine.SerializeField]
        bool auto_setting_;

        public void SetInfo(Common.GemItemInfo curr_info)
        {
            SetActive(0 < curr_info.GetCountOfMainAbilityData());

            for (int index = 0; index < text_ui_list_.Count; ++index)
            {
                // Each row starts hidden so that rows left from a gem with more abilities do not
                // stay on screen.
                text_ui_list_[index].SetActive(false);

                if (index < curr_info.GetCountOfMainAbilityData())
                {
                    var data = curr_info.GetMainAbilityDataByIndex(index);
                    
                    text_ui_list_[index].SetActive(true);
                    text_ui_list_[index].SetName(data.ToAbilityTypeString());

                    text_ui_list_[index].SetAbilityText(data.ToAbilityValueString());
                    text_ui_list_[index].SetActiveNextAbilityText(false);
                    text_ui_list_[index].SetActiveVarienceText(false);
                }
            }
        }

        public void SetInfo(Common.GemItemInfo curr_info, Common.GemItemInfo next_info)
        {
            SetActive(0 < curr_info.GetCountOfMainAbilityData());

            for (int index = 0; index < text_ui_list_.Count; ++index)
            {
                text_ui_list_[index].SetActive(false);

                if (index < curr_info.GetCountOfMainAbilityData())
                {
                    var curr = curr_info.GetMainAbilityDataByIndex(index);
                    // next_info is indexed with the current gem's positions, so abilities are
                    // paired by order, not by type.
                    var next = next_info.GetMainAbilityDataByIndex(index);
                    var diff = next - curr;

                    text_ui_list_[index].SetActive(true);
                    text_ui_list_[index].SetName(curr.ToAbilityTypeString());

                    text_ui_list_[index].SetAbilityText(curr.ToAbilityValueString());
                    text_ui_list_[index].SetActiveNextAbilityText(true);
                    text_ui_list_[index].SetNextAbilityText(next.ToAbilityValueString());
                    // The difference shows only when it is non-zero. For example, current 10 and
                    // next 15 give a diff of 5, shown as "+5" in green. A drop from 15 to 10 gives
                    // -5 in red. Zero would count as an increase, but it stays hidden.
                    text_ui_list_[index].SetActiveVarienceText(0 != diff.value);
                    text_ui_list_[index].SetVarienceText(0 <= diff.value, diff.ToAbilityValueString());
                    text_ui_list_[index].SetVarienceColor(0 <= diff.value);
                }
            }
        }
    }
}
