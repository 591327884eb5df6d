/*
 * Holds one inspector-set tint color for a tower list item state; Apply writes that color onto the
 * texture it is given.
 */
namespace OutGame.UI
{
    using UnityEngine;
    using Utility;

    /// <summary>
    /// 無限ダンジョン情報UI
    /// </summary>
    public class SelectInfinityDungeon_InfoListItemSettingUI : MonoObject
    {
        [SerializeField]
        private Color color_ = Color.white;

        /// <summary>
        /// 見た目設定
        /// </summary>
        public void Apply(UITexture texture)
        {
            texture.color = color_;
        }
    }
}
