/*
 * Fills one reward entry of the normal clear popup through an ItemRewardInfoUI, choosing which
 * details to show from the item type.
 */
namespace InGame.UI
{
    using Common;
    using System.Runtime.CompilerServices;
    using UnityEngine;
    using Utility;

    public class NormalDungeonClear_RewardInfoListItemUI : MonoObject
    {
        [SerializeField]
        private ItemRewardInfoUI reward_info_ui_;

        public void Init(RewardInfo reward_info)
        {
            // Everything is hidden first and the icon is set for every type; the cases below add
            // only what applies.
            this.reward_info_ui_.HideAll();
            this.reward_info_ui_.SetIconTexture(reward_info.iconTexture);
            ItemType itemType = reward_info.itemType;
            // Item types not listed in this switch show only the icon.
            switch (itemType)
            {
                case ItemType.Equipment:
                {
                    // If the table data is not of the expected type, the cast gives null and the
                    // entry shows only its icon.
                    EquipmentItemTableData itemTableData = reward_info.itemTableData as EquipmentItemTableData;
                    if (itemTableData != null)
                    {
                        this.reward_info_ui_.SetGrade(itemTableData.grade);
                        this.reward_info_ui_.SetRarity(itemTableData.rarity);
                    }
                    return;
                }
                // Combinable items show a grade and a count but no rarity.
                case ItemType.Combinable:
                {
                    CombinableItemTableData data2 = reward_info.itemTableData as CombinableItemTableData;
                    if (data2 != null)
                    {
                        this.reward_info_ui_.SetGrade(data2.grade);
                        this.reward_info_ui_.SetCount((int) reward_info.count);
                    }
                    return;
                }
                // Consumable and Other items show only the count besides the icon.
                case ItemType.Consumable:
                {
                    ConsumableItemTableData data3 = reward_info.itemTableData as ConsumableItemTableData;
                    if (data3 != null)
                    {
                        this.reward_info_ui_.SetCount((int) reward_info.count);
                    }
                    return;
                }
                // Gems, like equipment, show grade and rarity and no count.
                case ItemType.Gem:
                {
                    GemItemTableData data4 = reward_info.itemTableData as GemItemTableData;
                    if (data4 != null)
                    {
                        this.reward_info_ui_.SetGrade(data4.grade);
                        this.reward_info_ui_.SetRarity(data4.rarity);
                    }
                    return;
                }
                case ItemType.Other:
                {
                    OtherItemTableData data5 = reward_info.itemTableData as OtherItemTableData;
                    if (data5 != null)
                    {
                        this.reward_info_ui_.SetCount((int) reward_info.count);
                    }
                    return;
                }
            }
        }

        public void UnInit()
        {
        }
    }
}
