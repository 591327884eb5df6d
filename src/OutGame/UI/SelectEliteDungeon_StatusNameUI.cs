/*
 * Writes a given dungeon name into one inspector-assigned label.
 */
namespace OutGame.UI
{
    using UnityEngine;
    using Utility;

    /// <summary>
    /// 名前UI
    /// </summary>
    public class SelectEliteDungeon_StatusNameUI : MonoObject
    {
        [SerializeField]
        private UILabel name_label_ = null;

        /// <summary>
        /// 名前設定
        /// </summary>
        public void SetName(string name)
        {
            name_label_.text = name;
        }
    }
}
