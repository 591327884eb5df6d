using UnityEngine;

namespace OutGame.UI {
    /// <summary>
    /// Header with the inventory name and item count.
    /// </summary>
    public class UpgradeItem_LevelPageMaterialItemViewInfoUI : Utility.MonoObject {
        [SerializeField] UILabel name_label_;
        [SerializeField] UILabel count_label_;
        /// <summary>
        /// view info ui의 이름을 설정한다.
        /// </summary>
        public void SetInventoryName(string name) {
            name_label_.text = name;
        }
        /// <summary>
        /// view info ui의 갯수를 설정한다.
        /// </summary>
        public void SetInventoryCount(int count) {
            // Thousands separators, so 1234 becomes "1,234".
            count_label_.text = string.Format("{0:#,##0}", count);
        }
    }
}
