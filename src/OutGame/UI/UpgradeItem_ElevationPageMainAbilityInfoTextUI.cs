/*
 * One main-ability row showing a name, the current value, the next value and a signed, colored
 * variance. The caller sets each label and its visibility separately.
 */
using UnityEngine;
using Common;

namespace OutGame.UI
{
    public class UpgradeItem_ElevationPageMainAbilityInfoTextUI : Utility.MonoObject
    {
        [SerializeField]
        private UILabel name_label_;

        [SerializeField]
        private UILabel ability_label_;

        [SerializeField]
        private UILabel next_ability_label_;

        [SerializeField]
        private UILabel varience_label_;

        public void SetName(string name)
        {
            name_label_.text = name;
        }

        public void SetAbilityText(string ability)
        {
            // ability is a string, so the numeric "#,##0" pattern does not reformat it; the text
            // appears as passed.
            ability_label_.text = string.Format("{0:#,##0}", ability);
        }

        public void SetActiveNextAbilityText(bool active)
        {
            next_ability_label_.SetActive(active);
        }

        public void SetNextAbilityText(string ability)
        {
            // Same handling as the current value: the string is placed unchanged.
            next_ability_label_.text = string.Format("{0:#,##0}", ability);
        }

        public void SetActiveVarienceText(bool active)
        {
            varience_label_.SetActive(active);
        }

        public void SetVarienceText(bool more, string varience)
        {
            // When more is true a "+" is prepended, so "5" becomes "+5"; otherwise the string is
            // shown as given.
            varience_label_.text = more ? string.Format("+{0}", varience) : string.Format("{0}", varience);
        }

        public void SetVarienceColor(bool more)
        {
            // Green when the value rises or stays the same, red when it falls; the caller passes
            // the same flag used for the text.
            varience_label_.color = more ? Color.green : Color.red;
        }
    }
}
