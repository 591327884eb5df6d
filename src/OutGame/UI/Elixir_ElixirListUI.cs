/*
 * Binds the fixed list of rows to an elixir slot: row i is shown and initialized with the slot's
 * i-th elixir only when i is below the slot's elixir count. Refresh skips hidden rows since they
 * may hold no info, while UnInit and MoveFrame visit every row.
 */
using System.Collections.Generic;

using UnityEngine;

using Common;

using Utility;

namespace OutGame.UI {
	public class Elixir_ElixirListUI : Utility.MonoObject {
		[SerializeField]
		List<Elixir_ElixirListItemUI> item_ui_list_;

		[SerializeField]
		bool auto_setting_ = false;

		public void Init(ElixirSlot elixir_slot) {
			// With 6 rows and 4 elixirs, rows 4 and 5 stay hidden; elixirs beyond the row count
			// are not shown.
			for (int i=0; i<item_ui_list_.Count; ++i) {
				item_ui_list_[i].SetActive(false);

				if (i < elixir_slot.GetCountOfElixirInfo()) {
					item_ui_list_[i].SetActive(true);
					item_ui_list_[i].Init(elixir_slot.GetElixirInfoByIndex(i));
				}
			}
		}

		public void UnInit() {
			foreach (var item_ui in item_ui_list_) {
				item_ui.UnInit();
			}
		}

		public void Refresh() {
			foreach (var item_ui in item_ui_list_) {
				if (!item_ui.gameObject.activeSelf) { continue; }
				item_ui.Refresh();
			}
		}

		public void MoveFrame() {
			foreach (var item_ui in item_ui_list_) {
				item_ui.MoveFrame();
			}
		}

		void OnDrawGizmos() {
			if (Application.isPlaying) { return; }
		}
	}
}
