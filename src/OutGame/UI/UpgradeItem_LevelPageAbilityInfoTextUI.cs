using UnityEngine;

namespace OutGame.UI {
    /// <summary>
    /// One ability row: current value, next value, and the signed difference between them.
    /// </summary>
    public class UpgradeItem_LevelPageAbilityInfoTextUI : Utility.MonoObject {
        [SerializeField] UILabel name_label_;
        [SerializeField] UILabel ability_label_;
        [SerializeField] UILabel next_ability_label_;
        [SerializeField] UILabel varience_label_;
        /// <summary>
        /// name text를 설정한다.
        /// </summary>
        public void SetName(string name) {
            name_label_.text = name;
        }
        /// <summary>
        /// ability text를 설정한다.
        /// </summary>
        public void SetAbilityText(string ability) {
            ability_label_.text = ability;
        }
        /// <summary>
        /// next ability text의 활성화 상태를 설정한다.
        /// </summary>
        public void SetActiveNextAbilityText(bool active) {
            next_ability_label_.SetActive(active);
        }
        /// <summary>
        /// next ability text를 설정한다.
        /// </summary>
        public void SetNextAbilityText(string ability) {
            next_ability_label_.text = ability;
        }
        /// <summary>
        /// varience text의 활성화 상태를 설정한다.
        /// </summary>
        public void SetActiveVarienceText(bool active) {
            varience_label_.SetActive(active);
        }
        /// <summary>
        /// varience text를 설정한다.
        /// </summary>
        public void SetVarienceText(bool more, string varience) {
            // A "+" is added only when more is true. Negative values rely on the sign already in
            // the string, for example "-5".
            varience_label_.text = more == false ? string.Format("{0}", varience) : string.Format("+{0}", varience);
        }
        /// <summary>
        /// varience text의 색상을 설정한다.
        /// </summary>
        public void SetVarienceColor(bool more) {
            // Zero or gain is green, a loss is red.
            varience_label_.color = more == false ? Color.red : Color.green;
        }
    }
}
