/*
 * Sets the elixir name label in the status popup.
 */
using UnityEngine;

using Common;

using Utility;

namespace OutGame.UI {
	public class Elixir_ElixirStatusNameUI : Utility.MonoObject {
		[SerializeField]
		UILabel name_label_ = null;

		public void SetName(string name) {
			name_label_.text = name;
		}
	}
}
