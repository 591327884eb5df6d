/*
 * Tracks the state of one attendance entry: its id, unlock, reward-gained and selected flags, with
 * the table row for the id looked up lazily. Only the unlock and reward flags are read back from
 * JSON.
 */
using UnityEngine;

using Common;

namespace Common
{
	public class AttendanceInfoImpl : AttendanceInfo
	{
		private int attendance_id_ = 0;
		private bool unlock_ = false;
		private bool gained_reward_ = false;
        private bool selected_ = false;

		private AttendanceTableData attendance_table_data_ = null;

		public int attendanceID { get { return this.attendance_id_; } set { this.attendance_id_ = value; } }
		public bool isUnlock { get { return this.unlock_; } set { this.unlock_ = value; } }
		public bool isGainedReward { get { return this.gained_reward_; } set { this.gained_reward_ = value; } }
        public bool isSelected { get { return this.selected_; } set { this.selected_ = value; } }

		public RewardData rewardData { get { return this.attendanceTableData.rewardData; } }

        public string name { get { return this.attendanceTableData.name; } }
        /// <summary>
        /// Looked up by attendanceID on first access and cached; UnInit drops the cache, so the
        /// next access looks the row up again.
        /// </summary>
        public AttendanceTableData attendanceTableData
        {
            get
            {
                if(this.attendance_table_data_ == null)
                    this.attendance_table_data_ = GameTable<AttendanceTableDataManager>.instance.GetAttendanceTableDataByID(attendanceID);

                return this.attendance_table_data_;
            }
        }

		public void Init()
		{
		}

		public void UnInit()
		{
			this.unlock_ = false;
			this.gained_reward_ = false;
            this.selected_ = false;
            this.attendance_table_data_ = null;
		}

		/// <summary>
		/// Writes the id together with the two flags; selected_ is not saved.
		/// </summary>
		public LitJson.JsonData SaveToJsonData()
		{
			LitJson.JsonData jdata = new LitJson.JsonData();

			jdata["attendance_id"] = this.attendance_id_;
			jdata["unlock"] = this.unlock_;
            jdata["gained_reward"] = this.gained_reward_;

			return jdata;
		}
		
		/// <summary>
		/// Reads only the two flags and keeps attendance_id_ as it was assigned. Returns false only
		/// for null input, and missing keys leave the flags unchanged.
		/// </summary>
		public bool LoadFromJsonData(LitJson.JsonData jdata)
		{
            if(jdata == null)
                return false;

            if(jdata["unlock"] != null)
                this.unlock_ = (bool)jdata["unlock"];

            if(jdata["gained_reward"] != null)
                this.gained_reward_ = (bool)jdata["gained_reward"];

			return true;
		}

		public void DefaultSetting ()
		{
		}
	}
}
