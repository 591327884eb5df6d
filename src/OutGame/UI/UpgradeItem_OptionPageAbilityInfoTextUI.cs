/*
 * Shows one ability row, writing the ability's name and its value text to two separate labels.
 */
namespace OutGame.UI
{
	using UnityEngine;
	using Common;
	using Utility;

	public class UpgradeItem_OptionPageAbilityInfoTextUI : MonoObject
	{
		[SerializeField]
		UILabel name_label_;

		[SerializeField]
		UILabel ability_label_;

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
