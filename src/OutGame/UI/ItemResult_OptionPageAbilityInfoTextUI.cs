/*
 * One option page ability row that shows only an ability name and its current value, with no
 * previous value or difference.
 */
using UnityEngine;
using Utility;
using Common.UI;

namespace OutGame.UI
{
	public class ItemResult_OptionPageAbilityInfoTextUI : MonoObject
	{
		[SerializeField]
		private UILabel name_label_;
		[SerializeField]
		private UILabel curr_ability_label_;

		//==============================
		// public
		//==============================
		public void SetName(string name)
		{
			this.name_label_.text = name;
		}

		public void SetCurrAbilityText(string ability)
		{
			this.curr_ability_label_.text = string.Format("{0:#,##0}", ability);
		}
	}
}
