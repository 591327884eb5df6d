/*
 * One row of the detail stats list, with setters for an ability name label and a value label that
 * the list fills.
 */
using UnityEngine;

using Common;
using Utility;

namespace OutGame.UI {
	public class Elixir_DetailStatsListItemUI : Utility.MonoObject {
		[SerializeField] UILabel name_label_ = null;
		[SerializeField] UILabel stats_label_ = null;

		public void SetName(string name) {
			name_label_.text = name;
		}

		public void SetStatsText(string stats_text) {
			stats_label_.text = stats_text;
		}
	}
}
