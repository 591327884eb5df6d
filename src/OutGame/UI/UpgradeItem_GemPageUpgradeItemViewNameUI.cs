/*
 * Writes a name into one label; the gem-page item view passes it the equipment item's name.
 */
using UnityEngine;

namespace OutGame.UI {
    public class UpgradeItem_GemPageUpgradeItemViewNameUI : Utility.MonoObject {
        [SerializeField] UILabel name_label_;
        /// <summary>
        /// name ui name를 설정한다.
        /// </summary>
        public void SetName(string name) {
            name_label_.text = name;
        }
    }
}
