/*
 * Writes the swept dungeon's name into one inspector-assigned label on the clear result panel.
 */
namespace OutGame.UI
{
    using UnityEngine;
    using Utility;

    /// <summary>
    /// 一掃結果の名前UI
    /// </summary>
    public class SelectInfinityDungeon_ClearResultNameUI : MonoObject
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
