/*
 * Lights the clear marks for a dungeon's clear grade: mark i is on when i is below the grade, so
 * grade 2 with three marks turns on the first two and leaves the third off.
 */
using UnityEngine;
using System.Collections.Generic;

namespace OutGame.UI
{
	public class EliteDungeonClear_ClearInfoUI : Utility.MonoObject
	{
		[SerializeField]
		private List<EliteDungeonClear_ClearUI> clear_ui_list_ = null;

		[SerializeField]
		private bool auto_setting_ = false;


		private Common.EliteDungeonInfo info_ = null;


		public void Init(Common.EliteDungeonInfo info)
		{
			info_ = info;
			int grade_int = info.GetClearGrade ();
			for (int clear_ui_index=0; clear_ui_index < clear_ui_list_.Count; clear_ui_index++) {
				clear_ui_list_ [clear_ui_index].SetClear (clear_ui_index < grade_int);
			}
		}

		public void UnInit()
		{
			info_ = null;
		}
	}
}
