/*
 * Binds a fixed, inspector-assigned set of rows to the entries held by AttendanceInfoManager,
 * matching row i to entry i. Init must run first. Refresh and MoveFrame forward to every row, and
 * UnInit clears every row's info so that later forwarded calls return early.
 */
namespace OutGame.UI
{
	using System.Collections.Generic;
	using Common;
	using Utility;
	// ==============================================================.
	// 【定型文】.
	// ==============================================================.

	// ==============================================================.
	// Link Object.
	// ==============================================================.
	
	/// <summary>
	/// 出席ボーナス - リスト一覧.
	/// </summary>
	public class Attendance_ListUI : Utility.MonoObject
	{
	    // ==============================================================.
		// Variable.
		// ==============================================================.

		/// <summary>
		/// 自動設定を有効にするフラグ.
		/// </summary>
		[UnityEngine.SerializeField]
		private bool								auto_setting_		= false;

	    // ==============================================================.
		// Link Object.
		// ==============================================================.

		/// <summary>
		/// 出席ボーナスリストUIのアイテム.
		/// </summary>
		[UnityEngine.SerializeField]
		private List<Attendance_ListItemUI>	    item_ui_list_       = null;
		// ==============================================================.
		// 【定型文】.
		// ==============================================================.

		// ==============================================================.
		// function.
		// ==============================================================.

		/// <summary>
		/// 初期化.
		/// </summary>
		public void     Init()
		{
			// 報酬アイテムに出席情報を割り当てる.
			for(int i = 0; i < item_ui_list_.Count; i++)
			{
				// Every row is hidden first, and only rows whose index is below the entry count
				// are shown again; for example, 10 rows and 7 entries leaves rows 7 to 9 hidden.
				item_ui_list_[i].SetActive(false);

				 if(i < AccountInfo<AttendanceInfoManager>.instance.GetCountOfAttendanceInfo())
				 {
					item_ui_list_[i].SetActive(true);
					// Only rows that are shown are given info here, and Init fills the reward slot
					// and the visibility of that row at once.
					item_ui_list_[i].Init(AccountInfo<AttendanceInfoManager>.instance.GetAttendanceInfoByIndex(i));
				}
			}
		}

		/// <summary>
		/// 終了.
		/// </summary>
		public void     UnInit()
		{
			// Hidden rows are included as well; UnInit only clears each row's info and does not
			// hide any row.
			foreach(Attendance_ListItemUI wUI in item_ui_list_)
			{
				wUI.UnInit();
			}
		}

		/// <summary>
		/// データのみのリフレッシュ.
		/// </summary>
		public void     Refresh() 
		{
			foreach(Attendance_ListItemUI wUI in item_ui_list_)
			{
				wUI.Refresh();
			}
		}

		/// <summary>
		/// フレームごとに呼ばれる.
		/// </summary>
		public void     MoveFrame() 
		{
			// Also reaches hidden rows; a row skips its work only when it holds no info.
			foreach(Attendance_ListItemUI wUI in item_ui_list_)
			{
				wUI.MoveFrame();
			}
		}
	}
}
