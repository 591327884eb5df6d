/*
 * Shows the current and next level labels, hiding either one when its value is 0 or less, then
 * repositions the table so the visible labels close up; e.g. SetLevel(10, 0) at max level shows
 * only Lv.10.
 */
using UnityEngine;

using Common;

using Utility;

namespace OutGame.UI {
	public class Elixir_ElixirStatusLevelUI : Utility.MonoObject {
		[SerializeField] UILabel curr_level_label_ = null;
		[SerializeField] UILabel next_level_label_ = null;
		[SerializeField] UITable table_ = null;

		public void SetLevel(int curr, int next) {
			curr_level_label_.SetActive(0 < curr);
			curr_level_label_.text = string.Format("Lv.{0:#,##0}", curr);

			next_level_label_.SetActive(0 < next);
			next_level_label_.text = string.Format("Lv.{0:#,##0}", next);

			table_.Reposition();
		}
	}
}
