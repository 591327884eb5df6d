/*
 * Lists the elite dungeon's clear conditions, one slot per condition, and greys out those not
 * achieved.
 */
namespace InGame.UI
{
    using System.Collections.Generic;
    using UnityEngine;
    using Utility;

    public class EliteDungeonClear_TypeInfoUI : MonoObject
    {
        [SerializeField]
        private List<EliteDungeonClear_TypeUI> type_ui_list_;
        [SerializeField]
        private bool auto_setting_;
        private Common.EliteDungeonInfo info_;

        public void Init(Common.EliteDungeonInfo info)
        {
            this.info_ = info;
            for (int i = 0; i < this.type_ui_list_.Count; i++)
            {
                // Slot i maps to the flag value 1 << i, so slots 0, 1 and 2 query values 1, 2 and
                // 4; the slot order in the list must follow this bit order.
                Common.EliteDungeonClearGradeType type = (Common.EliteDungeonClearGradeType) (1 << i);
                this.type_ui_list_[i].SetClear(info.IsAchieveByClearGradeType(type));
                this.type_ui_list_[i].SetDescription(info.GetDescriptionByClearType(type));
            }
        }

        public void UnInit()
        {
            this.info_ = null;
        }
    }
}
