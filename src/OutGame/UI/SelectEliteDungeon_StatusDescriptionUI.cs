/*
 * Writes a given description string into one inspector-assigned label; nothing is stored or
 * formatted here.
 */
namespace OutGame.UI
{
    using UnityEngine;
    using Utility;

    /// <summary>
    /// 説明UI
    /// </summary>
    public class SelectEliteDungeon_StatusDescriptionUI : MonoObject
    {
        [SerializeField]
        private UILabel description_label_ = null;

        /// <summary>
        /// データ設定
        /// </summary>
        public void SetDescription(string description)
        {
            description_label_.text = description;
        }
    }
}
