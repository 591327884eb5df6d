/*
 * Holds the labels for one gem ability row: name, current value, an optional next value and an
 * optional difference. The visibility of the next-value and difference labels is switched
 * separately from their text.
 */
using UnityEngine;

namespace OutGame.UI
{
    public class UpgradeGem_ChangeResultAbilityInfoTextUI : Utility.MonoObject
    {
        [SerializeField]
        UILabel name_label_;

        [SerializeField]
        UILabel ability_label_;

        [SerializeField]
        UILabel next_ability_label_;

        [SerializeField]
        UILabel varience_label_;

        public void SetName(string name)
        {
            name_label_.text = name;
        }

        
        public void SetAbilityText(string ability)
        {
            ability_label_.text = ability;
        }

        public void SetActiveNextAbilityText(bool active)
        {
            next_ability_label_.SetActive(active);
        }
        public void SetNextAbilityText(string ability)
        {
            next_ability_label_.text = ability;
        }

        public void SetActiveVarienceText(bool active)
        {
            varience_label_.SetActive(active);
        }

        public void SetVarienceText(bool more, string varience)
        {
            // When more is true a plus sign is prefixed, so "5" shows as "+5". When it is false
            // the string is shown unchanged, so any minus sign must already be in it.
            varience_label_.text = !more ? string.Format("{0}", varience) : string.Format("+{0}", varience);
        }
        public void SetVarienceColor(bool more)
        {
            // more false colours the difference red and true colours it green.
            varience_label_.color = !more ? Color.red : Color.green;
        }
    }
}
