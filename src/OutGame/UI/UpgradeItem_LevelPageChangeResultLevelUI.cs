using UnityEngine;

namespace OutGame.UI {
    public class UpgradeItem_LevelPageChangeResultLevelUI : Utility.MonoObject {
        [SerializeField] UILabel level_label_;
        [SerializeField] UIProgressBar level_progress_bar_;
        /// <summary>
        /// level ui의 레벨 정보를 설정한다.
        /// </summary>
        public void SetLevelText(int next_level, int max_level) {
            // For example, "15 / 40" for the next level over the maximum level.
            level_label_.text = string.Format("{0} / {1}", next_level, max_level);
        }
        /// <summary>
        /// level ui의 경험치 정보를 설정한다.
        /// </summary>
        public void SetExpText(float exp_rate) {
            // Clamped so a rate outside 0 to 1, such as 1.3, shows a full or empty bar.
            level_progress_bar_.value = Mathf.Clamp01(exp_rate);
        }
    }
}
