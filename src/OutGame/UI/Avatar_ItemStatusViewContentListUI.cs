/*
 * Drives every item-detail section inside one scrolling table. Init passes the same ItemInfo to
 * each section in list order and then lays out the table once. UnInit forwards to every section.
 */
using System.Collections.Generic;
using UnityEngine;
using Common;

namespace OutGame.UI
{
    public class Avatar_ItemStatusViewContentListUI : Utility.MonoObject
    {
        [SerializeField]
        UIScrollView scroll_view_;
        [SerializeField]
        UITable table_;
        [SerializeField]
        bool auto_setting_;
        [SerializeField]
        List<Avatar_ItemStatusViewContentItemUI> content_view_list_ = new List<Avatar_ItemStatusViewContentItemUI>();

        public void Init(ItemInfo info)
        {
            foreach (Avatar_ItemStatusViewContentItemUI item_ui in content_view_list_)
            {
                item_ui.Init(info);
            }
            // Sections toggle their own visibility during Init, so the relayout runs after all of
            // them. That way hidden sections leave no gaps and the scroll view returns to its
            // start.
            ResetPosition();
        }

        public void UnInit()
        {
            foreach (Avatar_ItemStatusViewContentItemUI item_ui in content_view_list_)
            {
                item_ui.UnInit();
            }
        }

        void ResetPosition()
        {
            table_.Reposition();
            scroll_view_.ResetPosition();
        }
    }
}
