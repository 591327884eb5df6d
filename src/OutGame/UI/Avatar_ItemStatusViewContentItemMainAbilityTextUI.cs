/*
 * One main-ability row with three labels: the base value, the enhancement bonus and the difference
 * from the equipped item. Each setter writes its text even when it hides the label.
 */
using UnityEngine;
using Common;

namespace OutGame.UI
{
	public class Avatar_ItemStatusViewContentItemMainAbilityTextUI : Utility.MonoObject
	{
        [SerializeField]
        UILabel main_label_;
        [SerializeField]
        UILabel enhance_label_;
        [SerializeField]
        UILabel varience_label_;

        public void SetMainAbility(AbilityData data)
        {
            // A zero value still shows the main label, while the enhance label needs a value above
            // zero and the variance label any nonzero value.
            main_label_.SetActive(!data.isInvalid && 0 <= data.value);
            main_label_.text = data.ToAbilityString();
        }

        public void SetEnhanceAbility(AbilityData data)
        {
            enhance_label_.SetActive(!data.isInvalid && 0 < data.value);
            enhance_label_.text = string.Format("+{0}", data.ToAbilityValueString());
        }

        public void SetVarienceAbility(AbilityData data)
        {
            varience_label_.SetActive(!data.isInvalid && 0 != data.value);
            // A positive difference gets an explicit plus sign and green; otherwise the value
            // string is used as it is, in red. For example, 5 gives "+5" in green.
            varience_label_.text = 0 < data.value ? string.Format("+{0}", data.ToAbilityValueString()) : string.Format("{0}", data.ToAbilityValueString());
            varience_label_.color = 0 < data.value ? Color.green : Color.red;
        }
	}
}
