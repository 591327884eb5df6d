/*
 * Previews what upgrading will do to the gem. At max level it shows the current level, exp and
 * abilities and hides the material area and level-up button. It shows the elevation button with
 * its table price only when the table marks the gem as elevationable. Below max level it asks the
 * gem for the level it would reach with the selected materials' exp. It shows that simulated level
 * and exp, the material count against the maximum, and the last chosen material. The before and
 * after ability comparison and the level-up price appear only when something is selected. All
 * selection data comes from the owner page's listener.
 */
using Common;
using Common.UI;
using UnityEngine;
using Utility;

namespace OutGame.UI
{
    public class UpgradeGem_UpgradeItemViewChangeResultUI : MonoObject
    {
        #region Editor
        [SerializeField]
        UpgradeGemPageUI                      owner_;
        [SerializeField]
        UpgradeGem_ChangeResultMaterialUI     material_ui_;
        [SerializeField]
        UpgradeGem_ChangeResultLevelUI        level_ui_;
        [SerializeField]
        UpgradeGem_ChangeResultAbilityInfoUI  ability_info_ui_;
        [SerializeField]
        UpgradeGem_ChangeResultLevelButtonUI  level_button_ui_;
        [SerializeField]
        UpgradeGem_ChangeResultElevationButtonUI elevation_button_ui_;
        #endregion

        GemItemInfo info_;

        #region PublicMethods
        public void Init(GemItemInfo info)
        {
            info_ = info;
            FillUI();
        }
        
        public void UnInit()
        {
            info_ = null;
        }

        public void Refresh()
        {
            FillUI();
        }

        public void MoveFrame()
        {
        }
        #endregion

        #region PrivateMethods
        void FillUI()
        {
            if (info_.isMaxLevel)
            {
                // Price values are read before the branch but used only when elevation is allowed.
                CurrencyType price_type = info_.gemItemTableData.elevationPriceType;
                int          price      = info_.gemItemTableData.elevationPrice;
                material_ui_.SetActive(false);
                // The level and exp come from the gem itself here, because no simulation is done
                // at max level.
                level_ui_.SetLevelText(info_.level, info_.maxLevel);
                level_ui_.SetExpText(info_.relativeExpRate);
                ability_info_ui_.SetInfo(info_);
                level_button_ui_.SetActive(false);
                if (info_.gemItemTableData.isElevationable)
                {
                    elevation_button_ui_.SetActive(true);
                    elevation_button_ui_.SetPrice(price_type, price);
                }
                else
                {
                    elevation_button_ui_.SetActive(false);
                }
            }
            else
            {
                // level up
                // for simulate
                GemItemInfo simuated_item_info = info_.GetNextLevelItem(owner_.listener.selectMaterialSystem.useMaterialExp);
                material_ui_.SetActive(true);
                material_ui_.SetCount(owner_.listener.selectMaterialSystem.GetCountOfItemInfo(), owner_.listener.selectMaterialSystem.maxSelectCount);
                // The material slot and its button hide when GetLastItemInfo returns null.
                material_ui_.SetMaterialInfo(owner_.listener.selectMaterialSystem.GetLastItemInfo());
                level_ui_.SetLevelText(simuated_item_info.level, simuated_item_info.maxLevel);
                level_ui_.SetExpText(simuated_item_info.relativeExpRate);
                elevation_button_ui_.SetActive(false);
                // With no selection, the abilities show only the current gem and the level-up
                // button stays hidden.
                if (owner_.listener.selectMaterialSystem.HasSelected())
                {
                    // The comparison passes both the current gem and the simulated gem.
                    ability_info_ui_.SetInfo(info_, simuated_item_info);
                    level_button_ui_.SetActive(true);
                    level_button_ui_.SetPrice(owner_.listener.selectMaterialSystem.materialPriceType, owner_.listener.selectMaterialSystem.materialPrice);
                }
                else
                {
                    ability_info_ui_.SetInfo(info_);
                    level_button_ui_.SetActive(false);
                }
            }
        }
        #endregion

        #region UnitySystemEvent
        #endregion

        #region EventListener
        #endregion
    }
}
