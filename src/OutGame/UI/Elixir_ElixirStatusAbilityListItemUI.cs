/*
 * One ability row in the elixir status popup, showing the current value and, when enabled, the
 * next level's value and the change between them. SetVarianceText adds a plus sign only when more
 * is true, so a zero or negative change shows as given, and SetVarianceColor uses green for a gain
 * and red otherwise, zero included.
 */
using UnityEngine;

using Common;
using Utility;

namespace OutGame.UI {
	public class Elixir_ElixirStatusAbilityListItemUI : Utility.MonoObject {
		[SerializeField] UILabel name_label_ = null;
		[SerializeField] UILabel curr_label_ = null;
		[SerializeField] UILabel next_label_ = null;
		[SerializeField] UILabel variance_label_ = null;

		public void SetName(string name) {
			name_label_.text = name;
		}

		public void SetAbilityText(string text) {
			curr_label_.text = text;
		}

		public void SetActiveNextAbilityText(bool active) {
			next_label_.SetActive(active);
		}

		public void SetNextAbilityText(string text) {
			next_label_.text = text;
		}

		public void SetActiveVarianceText(bool active) {
			variance_label_.SetActive(active);
		}

		public void SetVarianceText(bool more, string variance) {
			variance_label_.text = (more == false) ? string.Format("{0}", variance) : string.Format("+{0}", variance);
		}

		public void SetVarianceColor(bool more) {
			variance_label_.color = (more == false) ? Color.red : Color.green;
		}
	}
}
