/*
 * Puts a message on one label; the level material view uses it for its notice when the item is at
 * max level.
 */
using UnityEngine;

namespace OutGame.UI {
    public class UpgradeItem_LevelPageMaterialItemViewNotifyUI : Utility.MonoObject {
        [SerializeField] UILabel description_label_;
        /// <summary>
        /// notify ui의 메시지를 설정한다.
        /// </summary>
        public void SetMessage(string message) {
            description_label_.text = message;
        }
    }
}
