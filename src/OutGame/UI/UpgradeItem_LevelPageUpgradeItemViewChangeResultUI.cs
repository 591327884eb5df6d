/*
 * Previews a level-up from the materials currently selected in the owner's material system:
 * material slot and count, resulting level and exp bar, ability changes and the priced upgrade
 * button. Init and Refresh both redraw through FillUI, which needs info_ set.
 */
using UnityEngine;

namespace OutGame.UI {
    public class UpgradeItem_LevelPageUpgradeItemViewChangeResultUI : Utility.MonoObject {
        [SerializeField] UpgradeItem_PageListItemLevelPageUI owner_;
        [SerializeField] UpgradeItem_LevelPageChangeResultMaterialUI material_ui_;
        [SerializeField] UpgradeItem_LevelPageChangeResultLevelUI level_ui_;
        [SerializeField] UpgradeItem_LevelPageChangeResultAbilityInfoUI ability_info_ui_;
        [SerializeField] UpgradeItem_LevelPageChangeResultButtonUI button_ui_;
        Common.EquipmentItemInfo info_;
        /// <summary>
        /// change result ui를 초기화 한다.
        /// </summary>
        public void Init(Common.EquipmentItemInfo info) {
            info_ = info;
            FillUI();
        }
        /// <summary>
        /// change result ui를 초기화 해제한다.
        /// </summary>
        public void UnInit() {
            info_ = null;
        }
        /// <summary>
        /// change result ui를 갱신한다.
        /// </summary>
        public void Refresh() {
            FillUI();
        }

        /// <summary>
        /// change result ui의 프레임을 변경한다.
        /// </summary>
        public void MoveFrame() {

        }
        /// <summary>
        /// ui 정보를 채운다.
        /// </summary>
        void FillUI() {
            // next_info is the item as it would be after adding the selected materials' exp; the
            // level and exp rows show it in every case.
            var next_info = info_.GetNextLevelItem(owner_.listener.materialInfoSystem.useMaterialExp);
            int select_count = owner_.listener.materialInfoSystem.GetCountOfItemInfo();

            material_ui_.SetActive(false);
            // At max level the material row stays hidden.
            if (!info_.isMaxLevel) {
                material_ui_.SetActive(true);
                material_ui_.SetCount(select_count, owner_.listener.materialInfoSystem.maxSelectCount);
                // The slot shows the last selected material: with 3 selected it reads index 2, and
                // with none it passes null and shows an empty slot.
                material_ui_.SetMaterialInfo(0 >= select_count ? null : owner_.listener.materialInfoSystem.GetItemInfoByIndex(select_count - 1));
            }
            level_ui_.SetLevelText(next_info.level, next_info.maxLevel);
            level_ui_.SetExpText(next_info.relativeExpRate);

            // With nothing selected, abilities show current values only and the button is hidden;
            // otherwise abilities compare against next_info and the button shows the material
            // price.
            if (0 < select_count) {
                ability_info_ui_.SetInfo(info_, next_info);
                button_ui_.SetActive(true);
                button_ui_.SetPrice(owner_.listener.materialInfoSystem.materialPriceType, owner_.listener.materialInfoSystem.materialPrice);
            } else {
                ability_info_ui_.SetInfo(info_);
                button_ui_.SetActive(false);
            }
        }
    }
}
