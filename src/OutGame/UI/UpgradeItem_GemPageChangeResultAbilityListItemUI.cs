/*
 * Fills one row of the gem change-result ability list; each setter overwrites its label's text on
 * every call.
 */
using UnityEngine;
using Common;

namespace OutGame.UI
{
	public class UpgradeItem_GemPageChangeResultAbilityListItemUI : Utility.MonoObject
	{
		[SerializeField] private UILabel name_label_ = null;
		[SerializeField] private UILabel ability_label_ = null;
		//===============================================================
		public void SetName(string name)
		{
			name_label_.text = name;
		}
		public void SetAbilityText(string ability)
		{
			ability_label_.text = string.Format("{0:#,##0}", ability);
		}
	}
}
