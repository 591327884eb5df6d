/*
 * Shows an elite dungeon's clear progress in two rows of inspector-assigned widgets. One row
 * lights one slot per clear grade reached. The other shows, for each clear grade type, whether it
 * is achieved and its description, all read from the info given to SetInfo.
 */
namespace OutGame.UI
{
    using UnityEngine;
    using System.Collections.Generic;
    using Common;
    using Utility;

    /// <summary>
    /// クリア情報UI
    /// </summary>
    public class SelectEliteDungeon_StatusClearInfoUI : MonoObject
    {
        [SerializeField]
        private List<SelectEliteDungeon_StatusClearInfoClearUI> clear_ui_list_ = null;

        [SerializeField]
        private List<SelectEliteDungeon_StatusClearInfoTypeUI> type_ui_list_ = null;

        [SerializeField]
        private bool auto_setting_ = false;

        /// <summary>
        /// データ設定
        /// </summary>
        public void SetInfo(EliteDungeonInfo info)
        {
            int clear_count = info.GetClearGrade();

            for (int i = 0; i < clear_ui_list_.Count; i++)
            {
                // With a clear grade of 2 and three slots, slots 0 and 1 are lit and slot 2 is
                // not; a grade of 0 lights none.
                clear_ui_list_[i].SetClear((i < clear_count));
            }

            for (int i = 0; i < type_ui_list_.Count; i++)
            {
                // Slot i maps to the single-bit grade type 1 << i: slots 0, 1 and 2 query types 1,
                // 2 and 4, so the list order must follow the enum's bit order.
                EliteDungeonClearGradeType type = (EliteDungeonClearGradeType)(1 << i);

                type_ui_list_[i].SetClear(info.IsAchieveByClearGradeType(type));
                type_ui_list_[i].SetDescription(info.GetDescriptionByClearType(type));
            }
        }
    }
}
