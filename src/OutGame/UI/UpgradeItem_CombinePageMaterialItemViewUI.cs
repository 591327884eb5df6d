/*
 * Runs the material panel of the equipment combine page, which has three outcomes. If the table
 * marks the item as not combinable, the panel shows one notice. If the item is combinable but
 * below max level, it shows another notice. Otherwise it loads combine materials from the smelter
 * for the item's inventory type and removes the item itself and any item of a different grade. It
 * then sorts the list, shows the inventory name and count, and fills the scroll list, or blanks it
 * when nothing is left. The combinability check comes first, so an item that is both not
 * combinable and below max level shows the first notice.
 */
using System;
using System.Collections.Generic;
using Common;
using UnityEngine;
using Utility;

namespace OutGame.UI
{
    public class UpgradeItem_CombinePageMaterialItemViewUI : MonoObject
    {
        #region Editor
        [SerializeField]
        UpgradeItem_CombinePageMaterialItemViewInfoUI   info_ui_;
        [SerializeField]
        UpgradeItem_CombinePageMaterialItemViewListUI   list_ui_;
        [SerializeField]
        UpgradeItem_CombinePageMaterialItemViewNotifyUI notify_ui_;
        [SerializeField]
        GameObject                           enable_obj_;
        [SerializeField]
        GameObject                           unable_obj_;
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
            // Only clears the reference; the panel stays as drawn.
            info_ = null;
        }

        public void Refresh()
        {
            FillUI();
        }

        public void MoveFrame()
        {
        }

        public void RefreshMaterialView()
        {
            list_ui_.Refresh();
        }
        #endregion

        #region PrivateMethods
        void FillUI()
        {
            if(!info_.equipmentItemTableData.isCombinable)
            {
                enable_obj_.SetActive(false);
                unable_obj_.SetActive(true);
                notify_ui_.SetMessage(StringTable.Get("KEY_SMELTEQUIPMENTITEM_28"));
            }
            else if (!info_.isMaxLevel)
            {
                enable_obj_.SetActive(false);
                unable_obj_.SetActive(true);
                notify_ui_.SetMessage(StringTable.Get("KEY_SMELTEQUIPMENTITEM_33"));
                
            }
            else
            {
                enable_obj_.SetActive(true);
                unable_obj_.SetActive(false);
                List<ItemInfo> material_list = AccountInfo<ItemInfoManager>.instance.smelter.GetCombineMaterialItemInfoList(info_.itemInventoryType);
                // Removes the equipment being combined from its own candidate list.
                material_list.RemoveAll(v => v.uniqueID == info_.uniqueID);
                // Keeps only items of the same grade; for a grade 3 item, only other grade 3 items
                // remain.
                material_list.RemoveAll(v => v.grade != info_.grade);
                material_list.SortInventory();
                // The key comes from the upper-cased enum name of the inventory type.
                info_ui_.SetName(StringTable.Get(string.Format("KEY_INVENTORY_{0}", info_.itemInventoryType.ToString().ToUpper())));
                info_ui_.SetCount(material_list.Count);
                if (0 < material_list.Count)
                {
                    list_ui_.Init(material_list);
                }
                else
                {
                    // An empty filtered list shows the blank object instead of rows.
                    list_ui_.UnInit();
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
