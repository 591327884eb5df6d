/*
 * Runs the material panel of the gem upgrade page. For a max-level gem it shows the unable object
 * with a notice from the string table. Otherwise it loads the smelter's exp-up material list for
 * the gem's inventory type, removes the gem itself, and sorts the list. It then shows the
 * inventory name and count and fills the scroll list, or blanks the list when nothing is left.
 * Refresh rebuilds all of this, while RefreshMaterialView only updates the selection markers.
 */
using System;
using System.Collections.Generic;
using Common;
using UnityEngine;
using Utility;

namespace OutGame.UI
{
    public class UpgradeGem_MaterialItemViewUI : MonoObject
    {
        #region Editor
        [SerializeField]
        UpgradeGem_MaterialItemViewInfoUI       info_ui_;
        [SerializeField]
        UpgradeGem_MaterialItemViewListUI       list_ui_;
        [SerializeField]
        UpgradeGem_MaterialItemViewNotifyUI     notify_ui_;
        [SerializeField]
        GameObject                              enable_obj_;
        [SerializeField]
        GameObject                              unable_obj_;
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
            // Only clears the reference; the list and labels stay as drawn.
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
            if (info_.isMaxLevel)
            {
                enable_obj_.SetActive(false);
                unable_obj_.SetActive(true);
                notify_ui_.SetMessage(StringTable.Get("KEY_SMETLGEMITEM_5"));
            }
            else
            {
                enable_obj_.SetActive(true);
                unable_obj_.SetActive(false);
                List<ItemInfo> material_list = AccountInfo<ItemInfoManager>.instance.smelter.GetExpUpMaterialItemInfoList(info_.itemInventoryType);
                // Takes the gem being upgraded out of its own material list by unique ID.
                material_list.RemoveAll(v => v.uniqueID == info_.uniqueID);
                material_list.SortInventory();
                // The key comes from the upper-cased enum name; for example, a value named Gem
                // gives "KEY_INVENTORY_GEM".
                info_ui_.SetInventoryName(StringTable.Get(string.Format("KEY_INVENTORY_{0}", info_.itemInventoryType.ToString().ToUpper())));
                // The count is taken after filtering, so it excludes the gem itself.
                info_ui_.SetInventoryCount(material_list.Count);
                if (0 < material_list.Count)
                {
                    list_ui_.Init(material_list);
                }
                else
                {
                    // An empty list shows the blank object instead of rows.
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
