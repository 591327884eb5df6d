/*
 * Tracks one serial ad: whether its reward was taken, plus a wait timer measured against server
 * UTC time. SettingWaitFinishTime starts the timer from the table's wait time. MoveFrame, called
 * each frame, raises onExpiredWaitTime once when a running timer passes its finish time. Table
 * data is read by serialADID and cached until UnInit.
 */
using UnityEngine;
using System;

using LitJson;

namespace Common
{
	public class SerialADInfoImpl : SerialADInfo
	{
		//delegate ================
		public delegate void OnExpiredWaitTime (SerialADInfo info);
		//event ======================
		public event OnExpiredWaitTime onExpiredWaitTime;
		//acceser ================
		public int serialADID {
			get { return serial_ad_id_; }
			set { serial_ad_id_ = value; }
		}
		public string name {
			get {
				return serialADTableData.name;
			}
		}
		public bool isGainedReward {
			get { return gained_reward_; }
			set { gained_reward_ = value; }
		}
		public DateTime waitFinishTime {
			get { return wait_finish_time_; }
		}
		public TimeSpan remainingWaitTime {
			get {
				return wait_finish_time_ - Net.ServerDateTime.UtcNow;
			}
		}
		public float remainingWaitTimeRate {
			get {
				TimeSpan remaining_time = remainingWaitTime;
				// Fraction of the wait still left, clamped to 0..1: 30 s remaining of a 120 s wait
				// gives 0.25, and any time past the finish gives 0.
				return Mathf.Clamp01 ((float)(remaining_time.TotalSeconds / waitTime.TotalSeconds));
			}
		}
		public bool isExpiredWaitTime {
			// True when the finish time is now or already past; the initial DateTime.MinValue
			// counts as expired.
			get { return TimeSpan.Zero >= remainingWaitTime; }
		}
		public TimeSpan waitTime {
			get {
				return serialADTableData.waitTime;
			}
		}
		public SerialADTableData serialADTableData {
			get {
				if (serial_reward_table_data_ == null) {
					serial_reward_table_data_ = GameTable<SerialADTableDataManager>.instance.GetSerialADTableDataByID (serial_ad_id_);
				}
				return serial_reward_table_data_;
			}
		}
		//member function =================================
		public void Init ()
		{
		}

		public void UnInit ()
		{
			gained_reward_ = false;
			wait_finish_time_ = DateTime.MinValue;
			waiting_ = false;
			
			serial_reward_table_data_ = null;
		}
		public void MoveFrame ()
		{
			// The waiting flag makes the event fire once per started timer; without it, every
			// later frame would fire it again.
			if (waiting_ && isExpiredWaitTime) {
				if (onExpiredWaitTime != null) {
					onExpiredWaitTime (this);
				}
				waiting_ = false;
			}
		}
		public void SettingWaitFinishTime ()
		{
			// Uses the same server clock as remainingWaitTime, so the finish time and the
			// remaining time come from one time source.
			wait_finish_time_ = Net.ServerDateTime.UtcNow.Add (waitTime);
			waiting_ = true;
		}

		public JsonData SaveToJsonData ()
		{
			JsonData jdata = new JsonData ();
			
			jdata ["serial_ad_id"] = serial_ad_id_;
			jdata ["gained_reward"] = gained_reward_;
			// The finish time is written as text and parsed back with DateTime.Parse on load.
			jdata ["wait_finish_time"] = wait_finish_time_.ToString ();
			jdata ["waiting"] = waiting_;
			
			return jdata;
		}

		public bool LoadFromJsonData (JsonData jdata)
		{
			if (jdata == null) {
				return false;
			}

			// serial_ad_id is saved but not read back, so the ID must already be set before
			// loading.
			if (jdata ["gained_reward"] != null) {
				gained_reward_ = (bool)jdata ["gained_reward"];
			}
			
			if (jdata ["wait_finish_time"] != null) {
				wait_finish_time_ = DateTime.Parse ((string)jdata ["wait_finish_time"]);
			}
			if (jdata ["waiting"] != null) {
				waiting_ = (bool)jdata ["waiting"];
			}
			return true;
		}

		public void DefaultSetting ()
		{
			
		}
		//member value ====================
		private int serial_ad_id_;
		private bool gained_reward_;
		private DateTime wait_finish_time_ = DateTime.MinValue;
		private bool waiting_;
		
		SerialADTableData serial_reward_table_data_;
	}
}
