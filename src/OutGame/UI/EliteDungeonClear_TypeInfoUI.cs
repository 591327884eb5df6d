/*
 * Sets each clear-type row from a bit flag. Row i checks and describes grade type 1 << i, so rows
 * 0, 1 and 2 map to flags 1, 2 and 4, and the row order must follow the flag order.
 */
using UnityEngine;
using System.Collections.Generic;

namespace OutGame.UI
{
	public class EliteDungeonClear_TypeInfoUI : Utility.MonoObject
	{
		[SerializeField]
		private List<EliteDungeonClear_TypeUI> type_ui_list_ = null;

		[SerializeField]
		private bool auto_setting_ = false;

		private Common.EliteDungeonInfo info_ = null;


		public void Init(Common.EliteDungeonInfo info)
		{
			info_ = info;

			for (int type_index=0; type_index < type_ui_list_.Count; type_index++) {
				Common.EliteDungeonClearGradeType grade_type = (Common.EliteDungeonClearGradeType)(1 << type_index);
				type_ui_list_ [type_index].SetClear( info.IsAchieveByClearGradeType (grade_type) );
				type_ui_list_ [type_index].SetDescription ( info.GetDescriptionByClearType (grade_type) );
			}
		}

		public void UnInit()
		{
			info_ = null;
		}
	}
}
