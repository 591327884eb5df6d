/*
 * Fills a fixed set of text rows with an equipment item's main abilities, either alone or beside a
 * second item's values and the difference between them. Both SetInfo overloads hide the whole
 * panel when the current item has no main abilities. They then hide every row and re-show only the
 * leading rows that have data, so abilities beyond the row count get no row.
 */
using System.Collections.Generic;
using UnityEngine;
using Common;

namespace OutGame
{
	namespace UI
	{
		public class UpgradeItem_ElevationPageAbilityInfoMainAbilityInfoUI : Utility.MonoObject
		{
			[SerializeField]
			private List<UpgradeItem_ElevationPageMainAbilityInfoTextUI> text_ui_list_ = null;
			// *************************************************************************
			public void SetInfo( EquipmentItemInfo curr_info )
			{
				SetActive( 0<curr_info.GetCountOfMainAbilityData() );
				for( int i=0; i<text_ui_list_.Count; ++i )
				{
					var ui = text_ui_list_[i];
					ui.SetActive( false );
					if( i<curr_info.GetCountOfMainAbilityData() )
					{
						var curr_ability = curr_info.GetMainAbilityDataByIndex( i );
						ui.SetActive( true );
						ui.SetName		   ( curr_ability.ToAbilityTypeString() );
						ui.SetAbilityText   ( curr_ability.ToAbilityValueString() );
						ui.SetActiveNextAbilityText( false );
						ui.SetActiveVarienceText   ( false );
					}
				}
			}
			public void SetInfo( EquipmentItemInfo curr_info, EquipmentItemInfo next_info )
			{
				SetActive( 0<curr_info.GetCountOfMainAbilityData() );
				for( int i=0; i<text_ui_list_.Count; ++i )
				{
					var ui = text_ui_list_[i];
					ui.SetActive( false );
					if( i<curr_info.GetCountOfMainAbilityData() )
					{
						var curr_ability_data = curr_info.GetMainAbilityDataByIndex( i );
						var next_ability_data = next_info.GetMainAbilityDataByIndex( i );
						// The difference comes from the ability data's subtraction operator, and
						// the next item is read at the same index as the current one.
						var varience          = next_ability_data - curr_ability_data;
						
						ui.SetActive( true );
						ui.SetName		   ( curr_ability_data.ToAbilityTypeString() );
						ui.SetAbilityText   ( curr_ability_data.ToAbilityValueString() );
						ui.SetActiveNextAbilityText( true );
						ui.SetNextAbilityText( next_ability_data.ToAbilityValueString() );
						// A zero difference hides the text. Zero or more counts as non-negative
						// for both the sign given to the text and the colour.
						ui.SetActiveVarienceText( 0!=varience.value );
						ui.SetVarienceText( 0<=varience.value, varience.ToAbilityValueString() );
						ui.SetVarienceColor( 0<=varience.value );
					}
				}
			}
		}
	}
}
