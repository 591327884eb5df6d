/*
 * One reward slot for the elite clear popup, with an icon, rarity and grade sprites, level,
 * enhance and count labels, and an equip marker. SetRewardData is the entry point: it hides the
 * optional parts, then turns on only those that the item type and values call for. SetDepth moves
 * all drawn widgets together and keeps their relative draw order.
 */
namespace InGame.UI
{
    using Common;
    using System.Runtime.CompilerServices;
    using UnityEngine;
    using Utility;

    public class EliteDungeonClear_RewardUI : MonoObject
    {
        [SerializeField]
        private UITexture icon_texture_;
        [SerializeField]
        private UISprite rarity_sprite_;
        [SerializeField]
        private UISprite grade_sprite_;
        [SerializeField]
        private UILabel level_label_;
        [SerializeField]
        private UILabel enhance_label_;
        [SerializeField]
        private UILabel count_label_;
        [SerializeField]
        private GameObject equip_obj_;
        private int save_start_depth_;

        public void HideAll()
        {
            // The icon texture is not hidden here; SetIconTexture controls its visibility
            // separately.
            this.rarity_sprite_.SetActive(false);
            this.grade_sprite_.SetActive(false);
            this.level_label_.SetActive(false);
            this.enhance_label_.SetActive(false);
            this.count_label_.SetActive(false);
            this.equip_obj_.SetActive(false);
        }

        public void MarkAsChanged()
        {
            this.icon_texture_.MarkAsChanged();
            this.rarity_sprite_.MarkAsChanged();
            this.grade_sprite_.MarkAsChanged();
            this.level_label_.MarkAsChanged();
            this.enhance_label_.MarkAsChanged();
            this.count_label_.MarkAsChanged();
        }

        public void SetActiveEquipObj(bool active)
        {
            this.equip_obj_.SetActive(active);
        }

        public void SetCount(int count)
        {
            // A count of zero or below hides the label, though its text is still set.
            this.count_label_.SetActive(0 < count);
            this.count_label_.text = string.Format("{0:#,##0}", count);
        }

        public void SetDepth(int depth)
        {
            // Each widget is shifted by the difference between the new depth and the last one
            // applied. Starting from 0, an icon at depth 3 becomes 13 after SetDepth(10) and 23
            // after a later SetDepth(20). equip_obj_ is a plain GameObject and is not shifted.
            this.icon_texture_.depth = this.icon_texture_.depth - this.save_start_depth_ + depth;
            this.rarity_sprite_.depth = this.rarity_sprite_.depth - this.save_start_depth_ + depth;
            this.grade_sprite_.depth = this.grade_sprite_.depth - this.save_start_depth_ + depth;
            this.level_label_.depth = this.level_label_.depth - this.save_start_depth_ + depth;
            this.enhance_label_.depth = this.enhance_label_.depth - this.save_start_depth_ + depth;
            this.count_label_.depth = this.count_label_.depth - this.save_start_depth_ + depth;
            this.save_start_depth_ = depth;
        }

        public void SetEnhanceLevel(int enhance_level)
        {
            this.enhance_label_.SetActive(0 < enhance_level);
            // An enhance level of 5 shows "+5"; zero or below hides the label.
            this.enhance_label_.text = string.Format("+{0:#,##0}", enhance_level);
        }

        public void SetGrade(int grade)
        {
            this.grade_sprite_.SetActive(0 < grade);
            // The sprite name is built from the value, so grade 3 uses "grade_3"; a grade of zero
            // or below hides the sprite.
            this.grade_sprite_.spriteName = string.Format("grade_{0}", grade);
        }

        public void SetIconTexture(Texture texture)
        {
            // The icon is hidden first so that a null texture leaves the slot with no icon rather
            // than a stale one.
            this.icon_texture_.SetActive(false);
            if (null != texture)
            {
                this.icon_texture_.SetActive(true);
                this.icon_texture_.mainTexture = texture;
            }
        }

        public void SetLevel(int level)
        {
            this.level_label_.SetActive(0 < level);
            // A level of 12 shows "Lv.12".
            this.level_label_.text = string.Format("Lv.{0:#,##0}", level);
        }

        public void SetRarity(int rarity)
        {
            this.rarity_sprite_.SetActive(0 < rarity);
            this.rarity_sprite_.spriteName = string.Format("rarity_{0}", rarity);
        }

        public void SetRewardData(Common.RewardData data)
        {
            // HideAll runs first because each setter below only shows what applies; otherwise
            // parts left over from a previous reward would remain visible.
            this.HideAll();
            this.SetIconTexture(data.iconTexture);
            this.SetCount((int) data.count);
            ItemType itemType = data.itemType;
            switch (itemType)
            {
                case ItemType.Equipment:
                {
                    // itemTableData must match the item type; a mismatched table type makes this
                    // cast null, and reading its properties then throws.
                    EquipmentItemTableData itemTableData = data.itemTableData as EquipmentItemTableData;
                    this.SetRarity(itemTableData.rarity);
                    this.SetGrade(itemTableData.grade);
                    return;
                }
                case ItemType.Gem:
                {
                    GemItemTableData data3 = data.itemTableData as GemItemTableData;
                    this.SetRarity(data3.rarity);
                    this.SetGrade(data3.grade);
                    return;
                }
            }
            // Combinable items show only a grade; any other item type shows just the icon and the
            // count.
            if (itemType == ItemType.Combinable)
            {
                CombinableItemTableData data4 = data.itemTableData as CombinableItemTableData;
                this.SetGrade(data4.grade);
            }
        }
    }
}
