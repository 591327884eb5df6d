/*
 * Groups the ability rows of the status panel in an NGUI table, and passes Init, UnInit, Refresh
 * and MoveFrame on to every row.
 */
namespace OutGame.UI
{
    using Common;

    using UnityEngine;

    using System.Collections.Generic;

    // 능력치 항목 리스트.
    public class Avatar_InventoryStatusStatsListUI : Utility.MonoObject
    {
        [SerializeField]
        private UITable table_ = null;

        [SerializeField]
        private List<Avatar_InventoryStatusStatsListItemUI> item_ui_list_;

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

            // Repositioned after all rows are filled, so the table lays them out with their new
            // text.
            this.table_.Reposition();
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

            // Laid out again because refreshed values can change the size of the labels.
            this.table_.Reposition();
        }
        public void MoveFrame()
        {
            foreach(var item in this.item_ui_list_)
            {
                item.MoveFrame();
            }
        }

        #endregion
    }
}
