using Common;
using UnityEngine;

namespace InGame.UI
{
    // 스테이지 클리어 팝업 보상 정보 리스트 아이템을 담당하는 클래스
    public class StageClearReward_RewardInfoListItemUI : Utility.MonoObject
    {
        // 보상 아이템 정보 UI
        [SerializeField]
        private ItemRewardInfoUI reward_info_ui_ = null;

        // 초기화
        public void Init(RewardInfo reward_info)
        {
            // 아이템 정보UI 모두 비활성화
            reward_info_ui_.HideAll();
            // 아이템 아이콘 텍스쳐 설정
            reward_info_ui_.SetIconTexture(reward_info.iconTexture);

            // The parts shown depend on the type. Equipment and gem show grade and rarity,
            // combinable shows grade and count, and consumable and other show count only. Types
            // not listed here keep only the icon.
            switch (reward_info.itemType)
            {
                case ItemType.Equipment:
                    EquipmentItemTableData equipment_item_table_data = reward_info.itemTableData as EquipmentItemTableData;
                    // If the table data is null or of another class, the slot shows only the icon,
                    // since HideAll ran first.
                    if(equipment_item_table_data != null)
                    {
                        // 아이템 정보 UI 등급 설정
                        reward_info_ui_.SetGrade(equipment_item_table_data.grade);
                        // 아이템 정보 UI 레어도 설정
                        reward_info_ui_.SetRarity(equipment_item_table_data.rarity);
                    }
                    break;
                // Combinable is the only type that shows both grade and count.
                case ItemType.Combinable:
                    CombinableItemTableData combinable_item_table_data = reward_info.itemTableData as CombinableItemTableData;
                    if(combinable_item_table_data != null)
                    {
                        // 아이템 정보 UI 등급 설정
                        reward_info_ui_.SetGrade(combinable_item_table_data.grade);
                        // 아이템 정보 UI 개수 설정
                        reward_info_ui_.SetCount((int)reward_info.count);
                    }
                    break;
                case ItemType.Consumable:
                    ConsumableItemTableData consumable_item_table_data = reward_info.itemTableData as ConsumableItemTableData;
                    if(consumable_item_table_data != null)
                    {
                        // 아이템 정보 UI 개수 설정
                        reward_info_ui_.SetCount((int)reward_info.count);
                    }
                    break;
                case ItemType.Gem:
                    GemItemTableData gem_item_table_data = reward_info.itemTableData as GemItemTableData;
                    if (gem_item_table_data != null)
                    {
                        // 아이템 정보 UI 등급 설정
                        reward_info_ui_.SetGrade(gem_item_table_data.grade);
                        // 아이템 정보 UI 레어도 설정
                        reward_info_ui_.SetRarity(gem_item_table_data.rarity);
                    }
                    break;
                case ItemType.Other:
                    OtherItemTableData other_item_table_data = reward_info.itemTableData as OtherItemTableData;
                    if (other_item_table_data != null)
                    {
                        // 아이템 정보 UI 개수 설정
                        reward_info_ui_.SetCount((int)reward_info.count);
                    }
                    break;
            }
        }

        // 초기화 해제
        public void UnInit()
        {
        }
    }
}
