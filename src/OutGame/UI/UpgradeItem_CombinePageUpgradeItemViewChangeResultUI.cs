/*
 * Previews the result of combining the equipment. The panel stays hidden unless the item is
 * combinable and at max level. In that case it gets the next combine item from the equipment and
 * shows the panel. The material slot, the result name and grade, and the combine button appear
 * only when the selection system returns an item at index 0. The price comes from the current
 * item's table data.
 */
using Common;
using Common.UI;
using UnityEngine;
using Utility;

namespace OutGame.UI
{
    public class UpgradeItem_CombinePageUpgradeItemViewChangeResultUI : MonoObject
    {
        #region Editor
        [SerializeField]
        UpgradeItem_PageListItemCombinePageUI         owner_;
        [SerializeField]
        UpgradeItem_CombinePageChangeResultNotifyItemNameUI notify_item_name_ui_;
        [SerializeField]
        UpgradeItem_CombinePageChangeResultMaterialUI material_ui_;
        [SerializeField]
        UpgradeItem_CombinePageChangeResultButtonUI button_ui_;
        #endregion

        EquipmentItemInfo info_;

        #region PublicMethods
        public void Init(EquipmentItemInfo info)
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
            // The panel is hidden first, so any case that fails the condition below ends up
            // hidden.
            SetActive(false);
            if (info_.equipmentItemTableData.isCombinable && info_.isMaxLevel)
            {
                // The result is computed from the item alone, before any material is checked.
                EquipmentItemInfo simuated_item_info = info_.GetNextCombineItem();
                SetActive(true);
                // The sub-parts start hidden and are shown only when a material is selected.
                material_ui_.SetActive(false);
                notify_item_name_ui_.SetActive(false);
                button_ui_.SetActive(false);
                // Only the first selected material is shown, read at index 0.
                ItemInfo material_info = owner_.listener.materialInfoSystem.GetItemInfoByIndex(0);
                if (material_info != null)
                {
                    material_ui_.SetActive(true);
                    notify_item_name_ui_.SetActive(true);
                    button_ui_.SetActive(true);
                    material_ui_.SetMaterialInfo(material_info);
                    notify_item_name_ui_.SetGrade(simuated_item_info.grade);
                    notify_item_name_ui_.SetEquipmentName(simuated_item_info.equipmentName);
                    // The price and currency come from the current item's table, not from the
                    // predicted result.
                    button_ui_.SetPrice(info_.equipmentItemTableData.combinePriceType, info_.equipmentItemTableData.combinePrice);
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
