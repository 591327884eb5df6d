namespace Common
{
	/// <summary>
	/// One attendance table row: the day's ID, its name (a string table key) and its reward.
	/// </summary>
	public class AttendanceTableDataImpl : AttendanceTableData
	{
		private int attendance_id_ = 0;
		private string name_ = string.Empty;
		private RewardData reward_data_ = default(RewardData);

		public int attendanceID
		{
			get { return this.attendance_id_; }
			set { this.attendance_id_ = value; }
		}

		public string name
		{
			get { return StringTable.Get(this.name_); }
			set { this.name_ = value; }
		}

		public RewardData rewardData
		{
			get { return this.reward_data_; }
			set { this.reward_data_ = value; }
		}
	}
}
