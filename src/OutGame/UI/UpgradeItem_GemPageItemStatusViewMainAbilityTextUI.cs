/*
 * Writes one main ability's text and hides the label when the data is invalid or its value is
 * negative.
 */
using UnityEngine;
using Common;

namespace OutGame.UI
{
	public class UpgradeItem_GemPageItemStatusViewMainAbilityTextUI : Utility.MonoObject
	{
		[SerializeField] private UILabel									ability_label_      = null;

		//===============================================================
		public void SetAbility(Common.AbilityData data)
		{
			ability_label_.SetActive(!data.isInvalid && 0 <= data.value);
			ability_label_.text = data.ToAbilityString();
		}
	}
}
