/*
 * Writes one equipment item's numbers into its labels and level bar. Battle power, grade and
 * enhance value get thousands grouping, level is shown as current over max, and progress goes to
 * the bar as a raw rate. Each setter touches only its own widget, so they can be called in any
 * order.
 */
using Common;
using UnityEngine;

namespace OutGame.UI
{
    public class Avatar_ItemStatusViewEquipmentInfoStatusUI : Utility.MonoObject
    {
        [SerializeField, MyGUILabel, Label("戦力ラベル")]
        private UILabel battle_power_label_ = default;

        [SerializeField, MyGUILabel, Label("グレードラベル")]
        private UILabel grade_label_ = default;

        [SerializeField, MyGUILabel, Label("強化値ラベル")]
        private UILabel enhance_label_ = default;

        [SerializeField, MyGUILabel, Label("レベルラベル")]
        private UILabel level_label_ = default;

        [SerializeField, MyGUILabel, Label("レベルプログレスバー")]
        private UIProgressBar level_progress_bar_ = default;


        public void SetBattlePower(double battle_power)
        {
            // The custom format keeps no decimals and rounds, so 1234567.6 shows as 1,234,568,
            // using the current culture's group separator.
            battle_power_label_.text = $"{battle_power:#,##0}";
        }

        public void SetGrade(int grade)
        {
            grade_label_.text = $"{grade:#,##0}";
        }

        public void SetEnhanceLevel(int enhance_level)
        {
            enhance_label_.text = $"{enhance_level:#,##0}";
        }

        public void SetLevel(int curr_level, int max_level)
        {
            // No grouping here: level 5 of 50 reads 5/50.
            level_label_.text = $"{curr_level}/{max_level}";
        }

        public void SetLevelProgress(float rate)
        {
            level_progress_bar_.value = rate;
        }
    }
}
