/*
 * Switches a normal dungeon item between its enter button and its lock display, and shows the
 * unlock level.
 */
namespace OutGame.UI
{
    using UnityEngine;
    using Utility;

    public class SelectNormalDungeon_ItemLockUI : MonoObject
    {
        [SerializeField]
        private UILabel enter_level_label_ = null;

        [SerializeField]
        private GameObject lock_obj_ = null;

        [SerializeField]
        private GameObject enter_button_obj_ = null;

        /// <summary>
        /// 解除状態設定
        /// </summary>
        public void SetUnLockState(bool is_unlock)
        {
            // The two objects are always set opposite to each other, so exactly one of them is
            // active.
            enter_button_obj_.SetActive(is_unlock);
            lock_obj_.SetActive(!is_unlock);
        }

        /// <summary>
        /// 解除レベル設定
        /// </summary>
        public void SetUnLockLevel(int unlock_level)
        {
            // A level of 15 shows as "Lv.15".
            enter_level_label_.text = string.Format("Lv.{0}", unlock_level);
        }
    }
}
