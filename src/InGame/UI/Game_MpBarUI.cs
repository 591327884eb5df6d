/*
 * Shows MP as a bar fill ratio and a grouped "current/max" label.
 */
using UnityEngine;

namespace InGame.UI
{
	public class Game_MpBarUI : UnityEngine.MonoBehaviour 
	{
		[UnityEngine.SerializeField]
		private UIProgressBar			hp_bar_ = null;
		[UnityEngine.SerializeField]
		private UILabel					hp_label_ = null;


		//-----------------------------------------------------------
		// Method
		//-----------------------------------------------------------
		public void SetMp(int mp, int max_mp)
		{
			// For example, 30 of 120 fills the bar to 0.25, and 1500 of 2000 reads "1,500/2,000"
			// in a culture that groups digits with commas.
			hp_bar_.value = (float)mp / (float)max_mp;
			hp_label_.text = string.Format("{0:#,##0}/{1:#,##0}", mp, max_mp);
		}

	}
}
