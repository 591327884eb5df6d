/*
 * Writes the infinity dungeon name into one inspector-assigned label on the status panel.
 */
namespace OutGame.UI
{
    using UnityEngine;
    using Utility;

    /// <summary>
    /// 無限ダンジョン情報名前UI
    /// </summary>
    public class SelectInfinityDungeon_StatusNameUI : MonoObject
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
