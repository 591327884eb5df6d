/*
 * Shows the name of the stage selected in the current dungeon selection, rewriting the label every
 * frame while stage info is known.
 */
using UnityEngine;
using Common;

namespace InGame.UI
{
	public class Game_StageNoticeUI : MonoBehaviour
	{
		[SerializeField]
		private UILabel stage_name_label_;

		private StageInfo stage_info_;

		public void Init()
		{
			// 获取选中选择的副本信息
			var dungeon_info = Common.AccountInfo<DungeonInfoManager>.instance.GetSelectedDungeonInfoBySelectedType();
			// With no selected dungeon the stored stage stays null and the label is left
			// untouched.
			if (dungeon_info == null)
			{
				return;
			}

			// 获取当前关卡信息
			stage_info_ = dungeon_info.selectedStageInfo;
		}

		public void UnInit()
		{
			stage_info_ = null;
		}

		public void MoveFrame()
		{
			if (stage_info_ != null)
			{
				stage_name_label_.text = stage_info_.name;
			}
		}

		public void Refresh()
		{
		}
	}
}
