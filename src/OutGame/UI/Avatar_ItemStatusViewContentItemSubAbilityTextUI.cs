/*
 * A single sub-ability label, hidden when the data is invalid or negative; zero still shows, and
 * the text is written either way.
 */
using UnityEngine;
using Common;

namespace OutGame.UI
{
	public class Avatar_ItemStatusViewContentItemSubAbilityTextUI : Utility.MonoObject
	{
        [SerializeField]
        UILabel ability_label_;

        public void SetAbility(AbilityData data)
        {
            ability_label_.SetActive(!data.isInvalid && 0 <= data.value);
            ability_label_.text = data.ToAbilityString();
        }
	}
}
