/*
 * Shows one clear-type description, greyed out when it is not achieved.
 */
using UnityEngine;

namespace OutGame.UI
{
	public class EliteDungeonClear_TypeUI : Utility.MonoObject
	{
		[SerializeField]
		private UILabel description_label_ = null;


		private bool is_set_default_color_ = false;
		private Color default_color_ = Color.white;


		public void SetClear(bool clear)
		{
			InitDefaultColor ();
			description_label_.color = (false == clear) ? Color.grey : default_color_;
		}

		public void SetDescription(string description)
		{
			description_label_.text = description;
		}


		/// <summary>
		/// Captures the label's own color on the first call, before any grey is applied, so a later
		/// SetClear(true) restores the original color rather than grey.
		/// </summary>
		private void InitDefaultColor()
		{
			if (false == is_set_default_color_) {
				default_color_ = description_label_.color;
				is_set_default_color_ = true;
			}
		}
	}
}
