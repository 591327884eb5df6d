/*
 * One ability comparison row, showing a name, the before and after values, and a change value.
 */
using UnityEngine;

namespace OutGame.UI
{
	public class ElixirLimitbreakLevelUp_AbilityListItemUI : Utility.MonoObject
	{
		[SerializeField]
		private UILabel name_label_ = null;

		[SerializeField]
		private UILabel prev_label_ = null;

		[SerializeField]
		private UILabel curr_label_ = null;

		[SerializeField]
		private UILabel variance_label_ = null;



		public void SetName(string name)
		{
			name_label_.text = name;
		}

		public void SetPrevAbilityText(string text)
		{
			prev_label_.text = text;
		}

		public void SetCurrAbilityText(string text)
		{
			curr_label_.text = text;
		}

		public void SetVarianceText(bool more, string variance)
		{
			// Only a positive change gets a leading plus; zero and negative changes show the value
			// string as given.
			variance_label_.text = ( false == more ) ? string.Format("{0}", variance) : string.Format("+{0}", variance);
		}

		public void SetVarianceColor(bool more)
		{
			// Zero counts as not more, so an unchanged value is shown in red.
			variance_label_.color = ( false == more ) ? Color.red : Color.green;
		}
	}
}
