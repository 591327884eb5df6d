/*
 * Tracks a daily attendance cycle as one entry per attendance table row, kept in table order, with
 * one entry selected as the day being waited on. When the server-time deadline passes, MoveFrame
 * unlocks the selected entry, moves the selection to the next entry and sets the deadline to the
 * next UTC midnight. GetAttendanceRewardList grants the rewards of unlocked, unclaimed entries and
 * restarts the cycle once the last entry is claimed. The selection, the deadline and each entry's
 * state round-trip through LitJson, and Init must fill the list before loading or defaults can
 * apply.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Common
{
	public class AttendanceInfoManagerImpl : AccountInfo<AttendanceInfoManager>, AttendanceInfoManager
	{
		private List<AttendanceInfoImpl> info_list_ = new List<AttendanceInfoImpl>();
		/// <summary>
		/// Keyed by attendance ID; Dictionary.Add throws if the table repeats an ID.
		/// </summary>
		private Dictionary<int,AttendanceInfoImpl> info_dict_ = new Dictionary<int, AttendanceInfoImpl>();
		
		private AttendanceInfoImpl	selected_info_ = null;
		private DateTime			wait_finish_time_ = DateTime.MinValue;
		
		/// <summary>
		/// Final entry of the cycle; claiming its reward restarts the whole cycle.
		/// </summary>
		private AttendanceInfoImpl	last_info_ = null;
		
		public delegate void OnAttendance();
		public event OnAttendance onAttendance = null;
		
		public override AccountType accountType
		{
			get { return AccountType.Attendance; }
		}
		
		public AttendanceInfo selectedInfo
		{
			get { return selected_info_; }
		}
		public DateTime waitFinishTime
		{
			get { return wait_finish_time_; }
		}
		public TimeSpan remainingWaitTime
		{
			get { return wait_finish_time_ - Net.ServerDateTime.UtcNow; }
		}
		public bool isExpriedWaitTime
		{
			// True once the deadline is reached or passed; a deadline of DateTime.MinValue makes
			// it true at once.
			get { return TimeSpan.Zero >= remainingWaitTime; }
		}
		public override void Init ()
		{
			for (int i = 0; i < GameTable<AttendanceTableDataManager>.instance.GetCountOfAttendanceTableData(); i++)
			{
				var data = GameTable<AttendanceTableDataManager>.instance.GetAttendanceTableDataByIndex(i);
				if (data == null)
					continue;
				
				AttendanceInfoImpl info = new AttendanceInfoImpl();
				info.attendanceID = data.attendanceID;
				info.Init();
				info_list_.Add(info);
				info_dict_.Add(info.attendanceID, info);
			}
			
			last_info_ = info_list_[info_list_.Count-1];
		}
		public override void UnInit ()
		{
			foreach (var info in info_list_)
			{
				info.UnInit();
			}
			
			info_list_.Clear();
			info_dict_.Clear();
			selected_info_ = null;
			last_info_ = null;
		}
		
		public override void MoveFrame ()
		{
			if (isExpriedWaitTime == false)
				return;
			
			
			// The selected entry is unlocked either way, but the deadline only moves when a later
			// entry exists, so on the last entry the deadline stays passed and onAttendance is
			// raised on each call.
			if (SelectNextAttendanceInfo())
				SettingWaitFinishTime();
			
			if (onAttendance != null)
				onAttendance();
			
		}
		
		public int GetCountOfAttendanceInfo ()
		{
			return info_list_.Count;
		}
		public AttendanceInfo GetAttendanceInfoByIndex (int index)
		{
			if (index >= info_list_.Count)
				return null;
			
			return info_list_[index];
		}
		
		public bool HasGainable ()
		{
			return info_list_.Exists((v) => {return (v.isUnlock && !v.isGainedReward);});
		}
		public List<RewardInfo> GetAttendanceRewardList ()
		{
			List<RewardInfo> list = new List<RewardInfo>();
			foreach (var info in info_list_)
			{
				// Unlocks run from the front of the list, so the first locked entry ends the scan.
				if (!info.isUnlock)
					break;
				
				if (info.isGainedReward)
					continue;
				
				list.Add(AccountInfo<RewardInfoManager>.instance.GainRewardByRewardData(RewardType.Attendance, info.rewardData, GainRewardOption.SendMailIfCantCreateItem));
				info.isGainedReward = true;
				
				// Claiming the last entry re-initialises every entry, selects the first one and
				// waits until the next UTC midnight.
				if (info.attendanceID == last_info_.attendanceID)
				{
					SettingAttendance();
					SettingWaitFinishTime();
				}
			}
			
			return list;
		}
		
		public bool SelectNextAttendanceInfo ()
		{
			// Requires selected_info_ to be set. On the last entry it is still unlocked, stays
			// selected, and false is returned.
			int index = info_list_.FindIndex((v) => {return v.attendanceID == selected_info_.attendanceID;}) + 1;
			selected_info_.isUnlock = true;
			if (index < info_list_.Count)
			{
				selected_info_.isSelected = false;
				selected_info_ = info_list_[index];
				selected_info_.isSelected = true;
				return true;
			}
			
			return false;
		}
		public void SettingAttendance ()
		{
			foreach (var info in info_list_)
			{
				info.UnInit();
				info.Init();
			}
			
			selected_info_ = info_list_[0];
			selected_info_.isSelected = true;
		}
		
		private void SettingWaitFinishTime ()
		{
			wait_finish_time_ = Net.ServerDateTime.UtcNow;
			wait_finish_time_ = wait_finish_time_.AddDays(1);
			// Rolls forward to the next UTC midnight: 14:30:15.250 plus one day, minus a time of
			// day of 14:30:15.250, gives 00:00:00.000 of the following day.
			wait_finish_time_ -= new TimeSpan(0, wait_finish_time_.Hour, wait_finish_time_.Minute, wait_finish_time_.Second, wait_finish_time_.Millisecond);
		}
		
		public override LitJson.JsonData SaveToJsonData ()
		{
			LitJson.JsonData jdata = new LitJson.JsonData();
			
			foreach (var info in info_list_)
			{
				jdata[string.Format("attendance_id_{0}", info.attendanceID)] = info.SaveToJsonData();				
			}
			
			jdata["selected_id"] = selected_info_.attendanceID;
			// Written with ToString and read back with DateTime.Parse, so both sides use the
			// current culture's format.
			jdata["wait_finish_time"] = wait_finish_time_.ToString();
			
			return jdata;
		}
		
		public override bool LoadFromJsonData (LitJson.JsonData jdata)
		{
			if (jdata == null)
				return false;
			
			foreach (var info in info_list_)
			{
				var idata_key = string.Format("attendance_id_{0}", info.attendanceID);
				// A missing key or a failed load puts that entry back to its defaults.
				if (jdata.ContainsKey(idata_key) == false || info.LoadFromJsonData(jdata[idata_key]) == false)
					info.DefaultSetting();
			}
			
			if (jdata["selected_id"] != null)
			{
				selected_info_ = info_list_.Find((v) => {return v.attendanceID == (int)jdata["selected_id"];});
				if (selected_info_ != null)
					selected_info_.isSelected = true;
			}
			
			if (jdata["wait_finish_time"] != null)
				wait_finish_time_ = DateTime.Parse((string)jdata["wait_finish_time"]);
			
			// No saved selection matched, so the cycle restarts and the deadline is forced to have
			// passed; the block below then unlocks the first entry and selects the second.
			if (selected_info_ == null)
			{
				SettingAttendance();
				wait_finish_time_ = DateTime.MinValue;
			}
		
			// Advances at most one entry, however many days have passed since the deadline.
			if (isExpriedWaitTime)
			{
				if (SelectNextAttendanceInfo())
					SettingWaitFinishTime();
			}
			
			return true;
		}
		
		/// <summary>
		/// Fresh state: first entry unlocked, second entry selected, deadline at the next UTC
		/// midnight.
		/// </summary>
		public override void DefaultSetting ()
		{
			foreach (var info in info_list_)
			{
				info.DefaultSetting();
			}
			
			SettingAttendance();
			SelectNextAttendanceInfo();
			SettingWaitFinishTime();
		}
	}
}
