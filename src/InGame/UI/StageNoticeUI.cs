using UnityEngine;

using Common;
using Utility;

namespace InGame.UI
{
	/// <summary>
	/// Banner with the selected stage's name, shown while the stage loads.
	/// </summary>
	public class StageNoticeUI : MonoObject
	{
		public static StageNoticeUI instance;

		[SerializeField] private GameObject obj_;

		[SerializeField] private UILabel stage_name_label_;

		private void Awake()
		{
			instance = this;

			this.obj_.SetActive(false);
		}

		public void Show()
		{
			var dungeon_info = AccountInfo<DungeonInfoManager>.instance.GetSelectedDungeonInfoBySelectedType();
			// With no selected dungeon the label keeps its text.
			if (dungeon_info != null && dungeon_info.selectedStageInfo != null)
			{
				this.stage_name_label_.text = dungeon_info.selectedStageInfo.name;
			}

			this.obj_.SetActive(true);
		}

		public void Hide()
		{
			this.obj_.SetActive(false);
		}
	}
}
