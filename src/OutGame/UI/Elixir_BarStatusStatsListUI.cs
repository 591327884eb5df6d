/*
 * Forwards lifecycle calls to a fixed, serialized list of stat rows laid out in a UITable. Init
 * and Refresh call Reposition after the rows update, so the table is laid out again once their
 * labels change; UnInit and MoveFrame only forward.
 */
using System.Collections.Generic;

using UnityEngine;

using Common;

using Utility;

namespace OutGame.UI {
	public class Elixir_BarStatusStatsListUI : Utility.MonoObject {
		[SerializeField] UITable table_ = null;
		[SerializeField] List<Elixir_BarStatusStatsListItemUI> item_ui_list_;

		[SerializeField]
		bool auto_setting_ = false;

		public void Init() {
			foreach (Elixir_BarStatusStatsListItemUI item_ui in item_ui_list_) {
				item_ui.Init();
			}

			table_.Reposition();
		}

		public void UnInit() {
			foreach (Elixir_BarStatusStatsListItemUI item_ui in item_ui_list_) {
				item_ui.UnInit();
			}
		}

		public void Refresh() {
			foreach (Elixir_BarStatusStatsListItemUI item_ui in item_ui_list_) {
				item_ui.Refresh();
			}

			table_.Reposition();
		}

		public void MoveFrame() {
			foreach (Elixir_BarStatusStatsListItemUI item_ui in item_ui_list_) {
				item_ui.MoveFrame();
			}
		}
	}
}
