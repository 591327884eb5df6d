/*
 * Compares ability values between two limit-break levels. Both levels' table rows are looked up,
 * and each shown row lists the current ability name, its previous and current values, and the
 * difference. In the editor, ticking auto_setting_ refills the row list from child components.
 */
using UnityEngine;
using System.Collections.Generic;

namespace OutGame.UI
{
	public class ElixirLimitbreakLevelUp_AbilityListUI : Utility.MonoObject
	{
		[SerializeField]
		private List<ElixirLimitbreakLevelUp_AbilityListItemUI> item_ui_list_ = null;

		[SerializeField]
		private bool auto_setting_ = false;


		public void SetLevel(int prev_level, int curr_level)
		{
			Common.ElixirLimitbreakLevelTableData prev_table_data = Common.GameTable<Common.ElixirLimitbreakLevelTableDataManager>.instance.GetLimitbreakLevelTableDataByLevel (prev_level);
			Common.ElixirLimitbreakLevelTableData curr_table_data = Common.GameTable<Common.ElixirLimitbreakLevelTableDataManager>.instance.GetLimitbreakLevelTableDataByLevel (curr_level);

			for (int ui_index=0; ui_index < item_ui_list_.Count; ui_index++) {
				item_ui_list_ [ui_index].SetActive (false);

				// The current level's ability count decides how many rows show, and the extra rows
				// stay hidden.
				if(ui_index < curr_table_data.GetCountOfAbilityData() ) {
					item_ui_list_ [ui_index].SetActive (true);

					// When the previous level has no table data, the row compares against Empty.
					// The current level's data must be present, since it is used without a check.
					Common.AbilityData prev_ability = ( null == prev_table_data ) ? Common.AbilityData.Empty : prev_table_data.GetAbilityDataByIndex (ui_index);
					Common.AbilityData curr_ability = curr_table_data.GetAbilityDataByIndex (ui_index);
					// The sign of the resulting value decides both the plus prefix and the green
					// or red color.
					Common.AbilityData variance_ability = curr_ability - prev_ability;

					item_ui_list_ [ui_index].SetName ( curr_ability.ToAbilityTypeString() );
					item_ui_list_ [ui_index].SetPrevAbilityText ( prev_ability.ToAbilityValueString() );
					item_ui_list_ [ui_index].SetCurrAbilityText ( curr_ability.ToAbilityValueString() );
					item_ui_list_ [ui_index].SetVarianceText ( 0 < variance_ability.value, variance_ability.ToAbilityValueString() );
					item_ui_list_ [ui_index].SetVarianceColor ( 0 < variance_ability.value );
				}
			}
		}



		/// <summary>
		/// Editor-only helper. While the game is not playing, a ticked auto_setting_ replaces the
		/// list with every child row, inactive ones included, in hierarchy order, then unticks
		/// itself so it runs once.
		/// </summary>
		void OnDrawGizmos()
		{   
			if (Application.isPlaying) {
				return;
			}

			if (auto_setting_) {
				item_ui_list_.Clear ();
				item_ui_list_.AddRange (GetComponentsInChildren<ElixirLimitbreakLevelUp_AbilityListItemUI> (true));
				auto_setting_ = false;
			}
		}
	}
}
