/*
 * Lights the first N clear markers, where N is the dungeon's clear grade.
 */
namespace InGame.UI
{
    using System.Collections.Generic;
    using UnityEngine;
    using Utility;

    public class EliteDungeonClear_ClearInfoUI : MonoObject
    {
        [SerializeField]
        private List<EliteDungeonClear_ClearUI> clear_ui_list_;
        [SerializeField]
        private bool auto_setting_;
        private Common.EliteDungeonInfo info_;

        public void Init(Common.EliteDungeonInfo info)
        {
            this.info_ = info;
            int clearGrade = info.GetClearGrade();
            for (int i = 0; i < this.clear_ui_list_.Count; i++)
            {
                // With a grade of 2 and three markers, markers 0 and 1 are on and marker 2 is off;
                // grade 0 turns all of them off, and a grade above the marker count turns all of
                // them on.
                this.clear_ui_list_[i].SetClear(i < clearGrade);
            }
        }

        public void UnInit()
        {
            this.info_ = null;
        }
    }
}
