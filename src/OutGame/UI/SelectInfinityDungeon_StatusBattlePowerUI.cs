/*
 * Shows the recommended and the player's battle power as whole numbers with group separators. The
 * player's figure turns green when it meets or exceeds the recommendation and red when it falls
 * short.
 */
namespace OutGame.UI
{
    using UnityEngine;
    using Common.UI;
    using Utility;

    /// <summary>
    /// 推奨戦闘力UI
    /// </summary>
    public class SelectInfinityDungeon_StatusBattlePowerUI : MonoObject
    {
        [SerializeField]
        private UILabel recommend_battle_power_label_ = null;

        [SerializeField]
        private UILabel my_battle_power_label_ = null;

        private bool is_set_default_color_ = false;

        private Color default_color_ = Color.white;

        /// <summary>
        /// 戦闘力設定
        /// </summary>
        public void SetBattlePower(double recommend_battle_power, double my_battle_power)
        {
            InitDefaultColor();

            // The #,##0 format rounds to a whole number with the current culture's separators; for
            // example, 1234567.8 becomes 1,234,568 under an English culture.
            recommend_battle_power_label_.text = string.Format("{0:#,##0}", recommend_battle_power);
            my_battle_power_label_.text = string.Format("{0:#,##0}", my_battle_power);
            my_battle_power_label_.color = (my_battle_power >= recommend_battle_power) ? Color.green : Color.red;
        }

        /// <summary>
        /// 初期色設定
        /// </summary>
        private void InitDefaultColor()
        {
            // The label's original color is captured once, on the first call, before
            // SetBattlePower recolors it.
            if (!is_set_default_color_)
            {
                default_color_ = my_battle_power_label_.color;
                is_set_default_color_ = true;
            }
        }
    }
}
