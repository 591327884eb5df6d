/*
 * Shows one row of the detail stats list: a stat name and its value text, each in its own label.
 */
using UnityEngine;
using Common;
using Utility;

namespace OutGame
{
	namespace UI
	{
		public class Avatar_DetailStatsListItemUI : MonoObject
		{
			[SerializeField] 
			UILabel name_label_ = null;

			[SerializeField] 
			UILabel stats_label_ = null;

			public void SetName( string name )
			{
				this.name_label_.text = name;
			}

			/// <summary>
			/// The text is shown as given, so any number formatting is up to the caller.
			/// </summary>
			public void SetStatsText( string stats_text )
			{
				this.stats_label_.text = stats_text;
			}
		} // class Avatar_DetailStatsListItemUI
	} // namespace UI
} // namespace OutGame
