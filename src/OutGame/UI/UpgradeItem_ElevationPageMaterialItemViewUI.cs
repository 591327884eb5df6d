/*
 * Decides whether the elevation material list or a notice is shown for an item. The item must be
 * elevationable and at max level before any materials are offered. In that case it fetches
 * material binders matching the item's elevation material type from the smelter, sorts them, and
 * binds them to the list. Init must come before Refresh, because FillUI reads info_.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Common;

namespace OutGame.UI
{
    public class UpgradeItem_ElevationPageMaterialItemViewUI : Utility.MonoObject
    {
        [SerializeField]
        private UpgradeItem_ElevationPageMaterialItemViewListUI list_ui_;

        [SerializeField]
        private UpgradeItem_ElevationPageMaterialItemViewNotifyUI notify_ui_;

        [SerializeField]
        private GameObject enable_obj_;

        [SerializeField]
        private GameObject unable_obj_;

        /// <summary>
        /// Set by Init and cleared by UnInit; FillUI dereferences it without a null check.
        /// </summary>
        private EquipmentItemInfo info_;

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

        /// <summary>
        /// Refreshes the existing rows' selection state without fetching the material list again.
        /// </summary>
        public void RefreshMaterialView()
        {
            list_ui_.Refresh();
        }

        private void FillUI()
        {
            // The elevationable check comes first, so a non-elevationable item shows that notice
            // even when it is also below max level.
            if(false == info_.equipmentItemTableData.isElevationable)
            {
                enable_obj_.SetActive(false);
                unable_obj_.SetActive(true);
                notify_ui_.SetMessage(StringTable.Get("KEY_SMELTEQUIPMENTITEM_28"));
            }
            else if (false == info_.isMaxLevel)
            {
                enable_obj_.SetActive(false);
                unable_obj_.SetActive(true);
                notify_ui_.SetMessage(StringTable.Get("KEY_SMELTEQUIPMENTITEM_27"));
            }
            else
            {
                enable_obj_.SetActive(true);
                unable_obj_.SetActive(false);

                List<CombinableItemOverlapBinder> list = AccountInfo<ItemInfoManager>.instance.smelter.GetElevationMaterialItemInfoList(info_.equipmentItemTableData.elevationMaterialType);

                // The list is sorted before binding, so row order follows the inventory sort.
                list.SortInventory();

                // An empty result calls UnInit on the list instead of Init.
                if (0 < list.Count)
                {
                    list_ui_.Init(list);
                }
                else
                {
                    list_ui_.UnInit();
                }
            }
        }
    }
}
