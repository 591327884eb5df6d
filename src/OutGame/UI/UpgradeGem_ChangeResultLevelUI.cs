/*
 * Shows a gem's level as "next / max" text, for example "4 / 10", and its experience as a progress
 * bar.
 */
using UnityEngine;

namespace OutGame.UI
{
    public class UpgradeGem_ChangeResultLevelUI : Utility.MonoObject
    {
        [SerializeField]
        UILabel level_label_;

        [SerializeField]
        UIProgressBar level_progress_bar_;

        public void SetLevelText(int next_level, int max_level)
        {
            level_label_.text = string.Format("{0} / {1}", next_level, max_level);
        }

        public void SetExpText(float exp_rate)
        {
            // Clamp01 keeps the bar in range, so a rate of 1.3 shows as full and -0.2 shows as
            // empty.
            level_progress_bar_.value = Mathf.Clamp01(exp_rate);
        }
    }
}
