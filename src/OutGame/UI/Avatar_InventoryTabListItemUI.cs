/*
 * Drives one inventory type's tab, which has an on look and an off look, each a TabItem with its
 * own name and count labels. FillUI counts the items of the serialized type and raises a
 * notification marker if any of them is an auto-equip candidate. It then writes the name and count
 * into whichever look is current. ChangeTab is the toggle callback: turning on switches to the on
 * look and tells the inventory view controller to select this type, while turning off only
 * switches the look.
 */
namespace OutGame.UI
{
    using Common;
    using Common.UI;

    using UnityEngine;

    using System.Collections.Generic;

    // Avatar Inventory Tab.
    public class Avatar_InventoryTabListItemUI : Utility.MonoObject
    {
        /// <summary>
        /// One visual state of the tab. SetActive does nothing when the object is missing.
        /// </summary>
        [System.Serializable]
        public class TabItem
        {
            [SerializeField]
            public UILabel name_label_ = null;
            [SerializeField]
            public UILabel count_label_ = null;

            [SerializeField]
            public GameObject obj_ = null;

            public void SetActive(bool active)
            {
                if(null != this.obj_)
                    this.obj_.SetActive(active);
            }
        }

        [SerializeField]
        private AvatarPageUI owner_ = null;
        [SerializeField]
        private Avatar_ViewControllerInventoryViewUI controller_ = null;

        [SerializeField]
        private TabItem on_item_ = null;
        [SerializeField]
        private TabItem off_item_ = null;

        [SerializeField]
        private GameObject norification_obj_ = null;



        private TabItem current_item_ = null;
        [SerializeField]
        private ItemInventoryType type_ = ItemInventoryType.Unknown;
        private List<ItemInfo> info_list_ = new List<ItemInfo>();

        #region unity function

        #endregion

        #region interface 

        public void Init()
        {
            // Sets current_item_ before FillUI, which writes into it, so a tab needs Init before
            // Refresh.
            this.ChangeTabItem(this.off_item_);

            this.FillUI();
        }
        public void UnInit()
        {
            this.info_list_.Clear();
            this.current_item_ = null;
        }

        public void Refresh()
        {
            this.FillUI();
        }
        public void MoveFrame()
        {
        }

        #endregion
        
        #region implementation

        private void FillUI()
        {
            this.info_list_.Clear();

            var list = AccountInfo<ItemInfoManager>.instance.inventory.GetItemInfoListByInventoryType(this.type_);
            if(null != list)
                this.info_list_.AddRange(list);

            this.norification_obj_.SetActive(false);
            // Stops at the first auto-equip item, since one is enough to show the marker.
            foreach(var info in this.info_list_)
            {
                if(owner_.IsAutoEquipInfo(info) == true)
                {
                    this.norification_obj_.SetActive(true);
                    break;
                }
            }
            
            this.SetTabItemInfo(this.current_item_);
        }

        private void ChangeTabItem(TabItem item)
        {
            // Both looks are hidden first, so only the chosen one stays visible.
            this.on_item_.SetActive(false);
            this.off_item_.SetActive(false);

            this.current_item_ = item;
            this.current_item_.SetActive(true);

            this.SetTabItemInfo(this.current_item_);
        }
        private void SetTabItemInfo(TabItem item)
        {
            // The key is built from the enum name in upper case, so a type named Abc reads
            // KEY_INVENTORY_ABC.
            item.name_label_.text = StringTable.Get(string.Format("KEY_INVENTORY_{0}", this.type_.ToString().ToUpper()));
            // Shows the count with group separators, for example 1234 as 1,234.
            item.count_label_.text  = string.Format("{0:#,##0}", this.info_list_.Count);
        }

        #endregion

        #region UI event

        public void ChangeTab()
        {
            // UIToggle.current is the toggle whose change event is being handled.
            if(UIToggle.current.value == true)
            {
                this.ChangeTabItem(this.on_item_);
                this.controller_.SelectInventoryType(this.type_);
            }
            else
            {
                this.ChangeTabItem(this.off_item_);
            }
        }

        #endregion
    }
}
