/*
 * Builds the status popup for one elixir. At max level it shows the current level alone, current
 * ability values and the max marker, hides the material list, and hides and uninitializes the
 * level-up button. Otherwise it fetches the next-level elixir and shows the level and ability
 * comparison, required materials and the priced button. Closing goes through the page so its
 * selection is cleared as well.
 */
using UnityEngine;

using Common;

using Utility;

namespace OutGame.UI {
	public class Elixir_ElixirStatusUI : Utility.MonoObject {
		[SerializeField] ElixirPageUI owner_ = null;
		[SerializeField] Elixir_ElixirStatusNameUI name_ui_ = null;
		[SerializeField] Elixir_ElixirStatusLevelUI level_ui_ = null;
		[SerializeField] Elixir_ElixirStatusAbilityListUI ability_list_ui_ = null;
		[SerializeField] Elixir_ElixirStatusMaterialListUI material_list_ui_ = null;
		[SerializeField] Elixir_ElixirStatusButtonUI button_ui_ = null;
		[SerializeField] GameObject max_obj_ = null;

		ElixirInfo info_ = null;

		public void Init(ElixirInfo info) {
			info_ = info;

			name_ui_.SetName(info_.elixirTableData.name);

			if (info_.isMaxLevel == true) {
				// A next level of 0 makes the level widget hide its next label.
				level_ui_.SetLevel(info_.level, 0);
				ability_list_ui_.SetInfo(info_);

				material_list_ui_.SetActive(false);

				button_ui_.SetActive(false);
				button_ui_.UnInit();

				max_obj_.SetActive(true);
			} else {
				ElixirInfo next_info = info_.GetNextLevelElixir();

				level_ui_.SetLevel(info_.level, next_info.level);
				ability_list_ui_.SetInfo(info_, next_info);

				material_list_ui_.SetActive(true);
				material_list_ui_.SetInfo(info_);

				button_ui_.Init(info_);
				button_ui_.SetActive(true);

				max_obj_.SetActive(false);
			}
		}

		public void UnInit() {
			info_ = null;
		}

		public void OnHideClick() {
			owner_.HideElixirStatus();
		}
	}
}
