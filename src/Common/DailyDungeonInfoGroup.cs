/*
 * Daily dungeon group: dungeons split into weekday subgroups with one selected weekday, a finish
 * deadline with its remaining time and expiry flag, and lookups by index, ID or weekday.
 */
using System;

namespace Common
{
	public interface DailyDungeonInfoGroup : DungeonInfoGroup {
		DailyType selectedDailyType {get;}
		DailyDungeonInfoDailyGroup selectedDailyDungeonInfoDailyGroup {get;}

		DateTime finishTime {get;}
		TimeSpan remainingFinishTime {get;}
		bool isExpireFinishTime {get;}

		int GetCountOfDailyDungeonInfo();
		DailyDungeonInfo GetDailyDungeonInfoByIndex(int index);
		DailyDungeonInfo GetDailyDungeonInfoByID(int id);

		int GetCountOfDailyDungeonInfoDailyGroup();
		DailyDungeonInfoDailyGroup GetDailyDungeonInfoDailyGroupByIndex(int index);
		DailyDungeonInfoDailyGroup GetDailyDungeonInfoDailyGroupByDailyType(DailyType daily_type);
		DailyDungeonInfoDailyGroup GetDailyDungeonInfoDailyGroupByDungeonID(int dungeon_id);

		/// <summary>
		/// Tickets are consumed and charged per weekday, not per dungeon, since both calls take
		/// only a DailyType.
		/// </summary>
		void ConsumeTicket(DailyType daily_type);
		void ChargeTicket(DailyType daily_type);
	}
}
