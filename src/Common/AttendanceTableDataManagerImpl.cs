/*
 * Builds the attendance table from XML rows, one ParseItem call per row, storing each entry both
 * in a list that keeps row order and in a dictionary keyed by attendance id. Callers read entries
 * by position or by id, and get null when the index is at or past the count or the id was never
 * parsed.
 */
namespace Common
{
	using System.Xml;
	using System.Collections.Generic;

	public class AttendanceTableDataManagerImpl : GameTable<AttendanceTableDataManager>, AttendanceTableDataManager
	{
		private List<AttendanceTableDataImpl> data_list_ = new List<AttendanceTableDataImpl>();

		private Dictionary<int, AttendanceTableDataImpl> data_dict_ = new Dictionary<int, AttendanceTableDataImpl>();

		public override GameTableType[] types
		{
			get
			{
				return new GameTableType[] 
				{
					GameTableType.Attendance,
				};
			}
		}

		public int GetCountOfAttendanceTableData()
		{
			return this.data_list_.Count;
		}

		public AttendanceTableData GetAttendanceTableDataByIndex(int index)
		{
			if (index < this.data_list_.Count)
			{
				return this.data_list_[index];
			}
			return null;
		}

		public AttendanceTableData GetAttendanceTableDataByID(int id)
		{
			AttendanceTableDataImpl data = null;
			if (this.data_dict_.TryGetValue(id, out data))
			{
				return data;
			}
			return null;
		}

		public bool IsInvalidAttendanceID(int id)
		{
			return !this.data_dict_.ContainsKey(id);
		}

		public override void ParseItem(int index, XmlReader reader)
		{
			var attendance_id_str = reader.GetAttribute("attendance_id");
			var name_str = reader.GetAttribute("name");
			var reward_item_id_str = reader.GetAttribute("reward_item_id");
			var reward_count_str = reader.GetAttribute("reward_count");

			var new_data = new AttendanceTableDataImpl();
			new_data.attendanceID = attendance_id_str.ToInt();
			new_data.name = name_str;
			new_data.rewardData = new RewardData(reward_item_id_str.ToInt(), reward_count_str.ToInt());

			// Dictionary.Add throws on a repeated attendance_id, and because it runs before the
			// list insert, a duplicate row never reaches the list.
			this.data_dict_.Add(new_data.attendanceID, new_data);
			this.data_list_.Add(new_data);
		}
	}
}
