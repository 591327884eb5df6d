/*
 * Drives one attendance-bonus list entry from an AttendanceInfo. Init stores the info, gives its
 * reward data to the reward slot, and then decides which of the three views are visible. Refresh
 * repeats only that visibility step, and MoveFrame updates the countdown label while that view is
 * active. After UnInit drops the info, Refresh and MoveFrame do nothing until Init runs again.
 */
namespace OutGame.UI
{
	using Common;
	using Utility;
	// ==============================================================.
	// 【定型文】.
	// ==============================================================.
	
	// ==============================================================.
	// Link Object.
	// ==============================================================.
	
	/// <summary>
	/// 出席ボーナス - リストアイテム.
	/// </summary>
	public class Attendance_ListItemUI : Utility.MonoObject
	{
		// ==============================================================.
		// Local Object.
		// ==============================================================.

		/// <summary>
		/// 対応する出席情報.
		/// </summary>
		private AttendanceInfo              info_                       = null;

	    // ==============================================================.
		// Link Object.
		// ==============================================================.
		// ==============================================================.
		// 【定型文】.
		// ==============================================================.

		/// <summary>
		/// 受け取り可能状態のビュー用.
		/// </summary>
		[UnityEngine.SerializeField]
		private UnityEngine.GameObject		clear_obj_                  = null;

		/// <summary>
		/// 出席ボーナス受け取り可能.
		/// </summary>
		[UnityEngine.SerializeField]
		private UnityEngine.GameObject		gainable_obj_               = null;

		/// <summary>
		/// 報酬内容表示用UI.
		/// </summary>
		[UnityEngine.SerializeField]
		private Slot_RewardUI               reward_ui_                  = null;
		/// <summary>
		/// 入手までの残り時間ビュー用.
		/// </summary>
		[UnityEngine.SerializeField]
		private Attendance_ListItemTimeUI	time_ui_                    = null;

		/// <summary>
		/// 指定した出席情報で初期化する.
		/// </summary>
		public void Init(AttendanceInfo info)
		{
			info_ = info;
			// The reward slot is filled only here and not in Refresh, so showing a different
			// reward needs a new Init.
			reward_ui_.SetRewardData(info_.rewardData);
			FillUI();
		}

		public void UnInit()
		{
			info_ = null;
		}

		public void Refresh()
		{
			FillUI();
		}

		public void MoveFrame()
		{
			if(null == info_)
			{
				return;
			}
			// 入手までの残り時間の表示状態を更新.
			if(time_ui_.activeSelf)
			{
				// The remaining time comes from the shared AttendanceInfoManager and not from
				// info_, so every row whose time view is active shows the same countdown.
				time_ui_.SetRemainTime(AccountInfo<AttendanceInfoManager>.instance.remainingWaitTime);
			}
		}

		/// <summary>
		/// パネル情報を更新する.
		/// </summary>
		private void FillUI()
		{
			if(null == info_)
			{
				return;
			}

			// A selected entry hides both marks and shows the countdown only while the manager's
			// wait time has not expired; for example, selected with time still left leaves only
			// the time view on.
			if(info_.isSelected)
			{
				clear_obj_.SetActive(false);
				gainable_obj_.SetActive(false);
				time_ui_.SetActive(!AccountInfo<AttendanceInfoManager>.instance.isExpriedWaitTime);
			}
			else
			{
				// For an unselected entry the countdown is hidden and at most one mark is on:
				// locked turns both off, unlocked and gained shows clear, unlocked and not gained
				// shows gainable.
				clear_obj_.SetActive(info_.isUnlock && info_.isGainedReward);
				gainable_obj_.SetActive(info_.isUnlock && !info_.isGainedReward);
				time_ui_.SetActive(false);
			}
		}
	}
}
