/*
 * Fills in one reward icon: an icon texture, rarity and grade sprites chosen by number, and a
 * count label, each hidden when its value is absent or not positive. SetDepth shifts all four
 * widgets by the change from the last depth it was given, which keeps their relative layering.
 * MarkAsChanged flags each widget as changed.
 */
using UnityEngine;

namespace InGame.UI
{
    public class ItemRewardInfoUI : Utility.MonoObject
    {
        [SerializeField]
        private UITexture icon_texture_;

        [SerializeField]
        private UISprite rarity_sprite_;

        [SerializeField]
        private UISprite grade_sprite_;

        [SerializeField]
        private UILabel count_label_;

        /// <summary>
        /// Holds the depth last passed to SetDepth, starting at 0, so the first call adds the whole
        /// depth to the widgets' authored depths.
        /// </summary>
        private int save_start_depth_;

        /// <summary>
        /// 全て非表示にする
        /// </summary>
        public void HideAll()
        {
            // Leaves the icon texture as it is; only SetIconTexture hides it.
            rarity_sprite_.SetActive(false);
            grade_sprite_.SetActive(false);
            count_label_.SetActive(false);
        }

        /// <summary>
        /// アイコンテクスチャを設定する
        /// </summary>
        /// <param name="texture">Texture.</param>
        public void SetIconTexture(UnityEngine.Texture texture)
        {
            // A null texture leaves the icon hidden and keeps its previous mainTexture.
            icon_texture_.SetActive(false);
            if (null != texture)
            {
                icon_texture_.SetActive(true);
                icon_texture_.mainTexture = texture;
            }
        }

        /// <summary>
        /// レアリティを設定する
        /// </summary>
        /// <param name="rarity">Rarity.</param>
        public void SetRarity(int rarity)
        {
            rarity_sprite_.SetActive(0 < rarity);
            // The sprite name is set even while hidden; rarity 3 selects the sprite named
            // "rarity_3".
            rarity_sprite_.spriteName = string.Format("rarity_{0}", rarity);
        }

        /// <summary>
        /// グレードを設定する
        /// </summary>
        /// <param name="grade">Grade.</param>
        public void SetGrade(int grade)
        {
            grade_sprite_.SetActive(0 < grade);
            grade_sprite_.spriteName = string.Format("grade_{0}", grade);
        }

        /// <summary>
        /// 数を設定する
        /// </summary>
        /// <param name="count">Count.</param>
        public void SetCount(int count)
        {
            count_label_.SetActive(0 < count);
            // Zero or negative counts hide the label; 1500 shows as "1,500".
            count_label_.text = string.Format("{0:#,##0}", count);
        }

        /// <summary>
        /// 変更をマークする
        /// </summary>
        public void MarkAsChanged()
        {
            icon_texture_.MarkAsChanged();
            rarity_sprite_.MarkAsChanged();
            grade_sprite_.MarkAsChanged();
            count_label_.MarkAsChanged();
        }

        /// <summary>
        /// 描画優先度を設定する
        /// </summary>
        /// <param name="depth">Depth.</param>
        public void SetDepth(int depth)
        {
            // Subtracting the saved depth and adding the new one moves each widget by the
            // difference: a widget at 5 with saved 0 and new 10 goes to 15, and a later call with
            // 20 moves it to 25.
            icon_texture_.depth = icon_texture_.depth - this.save_start_depth_ + depth;
            rarity_sprite_.depth = rarity_sprite_.depth - this.save_start_depth_ + depth;
            grade_sprite_.depth = grade_sprite_.depth - this.save_start_depth_ + depth;
            count_label_.depth = count_label_.depth - this.save_start_depth_ + depth;

            this.save_start_depth_ = depth;
        }
    }
}
