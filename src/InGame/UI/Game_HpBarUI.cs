/*
 * Sets an HP bar's fill to hp divided by max_hp and its label to a form such as "1,200/3,000"; a
 * max_hp of 0 makes the float division non-finite.
 */
using UnityEngine;

namespace InGame.UI
{
    public class Game_HpBarUI : Utility.MonoObject
    {
        [SerializeField]
        private UIProgressBar hp_bar_;

        [SerializeField]
        private UILabel hp_label_;

		/// <summary>
		/// HPを設定する
		/// </summary>
		/// <param name="hp">Hp.</param>
        public void SetHp(int hp , int max_hp)
        {
            hp_bar_.value = (float)hp / (float)max_hp;
            hp_label_.text = string.Format("{0:#,##0}/{1:#,##0}", hp, max_hp);
        }
    }
}
