/*
 * Holds the inventory tabs in enum order and passes Init, UnInit, Refresh and MoveFrame on to
 * each. SelectTab picks a tab by the integer value of the inventory type and switches its toggle
 * on with notification.
 */
namespace OutGame.UI
{
    using Common;
    using Common.UI;

    using UnityEngine;

    using System.Collections.Generic;

    // 인벤토리 탭 컬렉션.
    public class Avatar_InventoryTabListUI : Utility.MonoObject
    {
        [SerializeField]
        private List<Avatar_InventoryTabListItemUI> item_ui_list_;

        [SerializeField]
        private bool auto_setting_ = false;

        #region unity function

        #endregion

        #region interface 

        public void Init()
        {
            foreach(var item in this.item_ui_list_)
            {
                item.Init();
            }
        }
        public void UnInit()
        {
            foreach(var item in this.item_ui_list_)
            {
                item.UnInit();
            }
        }

        public void Refresh()
        {
            foreach(var item in this.item_ui_list_)
            {
                item.Refresh();
            }
        }

        public void MoveFrame()
        {
            foreach(var item in this.item_ui_list_)
            {
                item.MoveFrame();
            }
        }

        public void SelectTab(ItemInventoryType type)
        {
            var tab_index = (int)type;
            if(tab_index < this.item_ui_list_.Count)
            {
                var tab_toggle = this.item_ui_list_[tab_index].GetComponent<UIToggle>();

                if(null != tab_toggle)
                {
                    // Setting a toggle that is already on to on changes nothing and fires no
                    // event, so it is switched off first. Turning it back on then runs the tab's
                    // ChangeTab and selects the type again.
                    if(tab_toggle.value == true)
                        tab_toggle.Set(false, true);

                    tab_toggle.Set(true, true);
                }
            }
        }

        #endregion
    }
}
