/*
 * Formats the avatar's level, name and battle power labels; #,##0 groups thousands and rounds,
 * e.g. 12345.6 shows as 12,346, and battle power is prefixed with a localized caption.
 */
using UnityEngine;

using Common;

using Utility;

namespace OutGame.UI {
	public class Elixir_SimpleStatusUI : Utility.MonoObject {
		[SerializeField] UILabel level_label_ = null;
		[SerializeField] UILabel name_label_ = null;
		[SerializeField] UILabel battle_power_label_ = null;

		public void SetLevel(int level) {
			level_label_.text = string.Format("Lv.{0:#,##0}", level);
		}

		public void SetName(string name) {
			name_label_.text = name;
		}

		public void SetBattlePower(double battle_power) {
			battle_power_label_.text = string.Format("{0} : {1:#,##0}", StringTable.Get("KEY_ELIXIR_3"), battle_power);
		}
	}
}
