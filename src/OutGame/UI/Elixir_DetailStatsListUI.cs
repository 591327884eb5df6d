/*
 * Fills a scrollable grid with one row per printable ability of an avatar, checking ability types
 * 0 to 38 in order. Serialized rows are reused first, and further rows are cloned from clone_ui_
 * under the grid. Every row is deactivated and re-enabled only when its ability is printable, so
 * rows from an earlier call never linger. After filling, the grid is repositioned and the scroll
 * view reset; hiding runs UnInit and deactivates the panel.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using Common;

using Utility;

namespace OutGame.UI {
	public class Elixir_DetailStatsListUI : Utility.MonoObject {
		[SerializeField] UIScrollView scroll_view_ = null;
		[SerializeField] UIGrid grid_ = null;
		[SerializeField] List<Elixir_DetailStatsListItemUI> item_ui_list_;

		[SerializeField]
		Elixir_DetailStatsListItemUI clone_ui_ = null;

		[SerializeField]
		bool auto_setting_ = false;

		public void Init(AvatarInfo info) {
			for (int i=0; i<39; ++i) {
				AbilityType ability_type = (AbilityType)i;
				var data = new AbilityData(ability_type, info.GetUIAbilityValue(ability_type));
				Elixir_DetailStatsListItemUI item_ui = GetItemUIByIndex(i);

				item_ui.SetActive(false);

				if (data.IsPrintable()) {
					item_ui.SetActive(true);

					item_ui.SetName(data.ToAbilityTypeString());
					item_ui.SetStatsText(data.ToAbilityValueString());
				}
			}

			grid_.Reposition();
			scroll_view_.ResetPosition();
		}

		public void UnInit() {
		}

		/// <summary>
		/// Only an index at or past the list's end clones a row; since Init walks indexes upward
		/// from 0, each new row lands at that index and one Init leaves at least 39 rows in the
		/// list.
		/// </summary>
		Elixir_DetailStatsListItemUI GetItemUIByIndex(int index) {
			Elixir_DetailStatsListItemUI ret = null;

			if (index < item_ui_list_.Count) { return item_ui_list_[index]; }

			ret = UnityEngine.Object.Instantiate<Elixir_DetailStatsListItemUI>(clone_ui_);
			ret.transform.SetParent(grid_.transform, false);
			item_ui_list_.Add(ret);
			return ret;
		}

		public void OnHideClick() {
			UnInit();

			SetActive(false);
		}
	}
}
