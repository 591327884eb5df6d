/*
 * Writes both levels as "Lv." with digit grouping and at least one digit, so 1234 becomes
 * "Lv.1,234" under a comma-grouping culture and 0 becomes "Lv.0".
 */
using UnityEngine;

namespace OutGame.UI
{
	public class ElixirLimitbreakLevelUp_LevelUI : Utility.MonoObject
	{
		[SerializeField]
		private UILabel prev_level_label_ = null;

		[SerializeField]
		private UILabel curr_level_label_ = null;


		public void SetLevel(int prev_level, int curr_level)
		{
			prev_level_label_.text = string.Format ("Lv.{0:#,##0}", prev_level);
			curr_level_label_.text = string.Format ("Lv.{0:#,##0}", curr_level);
		}
	}
}
