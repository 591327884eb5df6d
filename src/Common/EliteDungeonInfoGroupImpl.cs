/*
 * Keeps the elite dungeons, one per elite table row, and runs their shared daily ticket refill. A
 * single deadline, restore_finish_time_, is checked in MoveFrame and after loading. Once it has
 * passed, every dungeon's free tickets are refilled and the deadline moves to the next midnight
 * UTC, so the refill happens once per day. Sweep-clear events raised by each dungeon are raised
 * again by the group with the group attached; the handlers are hooked up in Init and removed in
 * UnInit.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Common
{
	public class EliteDungeonInfoGroupImpl : DungeonInfoGroupImpl, EliteDungeonInfoGroup 
	{
		public override DungeonType dungeonType { get { return DungeonType.Elite; } }

		/// <summary>
		/// Starts at DateTime.MinValue, so before DefaultSetting or a load the deadline already
		/// counts as passed and the first MoveFrame refills the tickets.
		/// </summary>
		private DateTime restore_finish_time_ = DateTime.MinValue;
		public DateTime restoreFinishTime { get { return restore_finish_time_; } }

		public TimeSpan remainingRestoreTime { get { return (restore_finish_time_ - Net.ServerDateTime.UtcNow); } }

		/// <summary>
		/// True when the remaining time is zero or negative, measured against the server's UTC
		/// clock.
		/// </summary>
		public bool isExpireRestoreTime { get { return (TimeSpan.Zero >= remainingRestoreTime); } }

		public delegate void OnSweepClearDungeon (EliteDungeonInfoGroup info_group, EliteDungeonInfo info);
		public event OnSweepClearDungeon onSweepClearDungeon = null;

		public override void Init ()
		{
			// Creates one dungeon info per table row, then reads back the entry at index i, where
			// it expects the new entry to be, so it can subscribe the group's forwarding handler.
			for (int i=0; i<GameTable<DungeonTableDataManager>.instance.GetCountOfEliteDungeonTableData(); ++i) {
				EliteDungeonTableData elite_dungeon_table_data = GameTable<DungeonTableDataManager>.instance.GetEliteDungeonTableDataByIndex (i);

				CreateDungeonInfo ( elite_dungeon_table_data.dungeonID );

				EliteDungeonInfoImpl elite_dungeon_info = GetDungeonInfoByIndex(i) as EliteDungeonInfoImpl;

				if (elite_dungeon_info != null) {
					elite_dungeon_info.onSweepClearDungeon += OnSweepClearDungeonReceive;
				}
			}
		}

		public override void UnInit ()
		{
			// Unsubscribes from every listed dungeon, matching the subscriptions made in Init,
			// before base.UnInit runs.
			for (int i=0; i<GetCountOfEliteDungeonInfo(); ++i) {
				EliteDungeonInfoImpl elite_dungeon_info = GetEliteDungeonInfoByIndex(i) as EliteDungeonInfoImpl;

				if (elite_dungeon_info != null) {
					elite_dungeon_info.onSweepClearDungeon -= OnSweepClearDungeonReceive;
				}
			}

			base.UnInit ();
		}

		public override void MoveFrame ()
		{
			base.MoveFrame ();

			// Refills first, then moves the deadline forward. Moving the deadline makes
			// isExpireRestoreTime false again until the next day.
			if ( isExpireRestoreTime )
			{
				RestoreTicket();
				
				SettingRestoreFinishTime();
			}
		}

		public int GetCountOfEliteDungeonInfo() {
			return GetCountOfDungeonInfo ();
		}

		public EliteDungeonInfo GetEliteDungeonInfoByIndex (int index)
		{
			return GetDungeonInfoByIndex(index) as EliteDungeonInfo;
		}

		public EliteDungeonInfo GetEliteDungeonInfoByID (int dungeon_id)
		{
			return GetDungeonInfoByID (dungeon_id) as EliteDungeonInfo;
		}

		// 첫번째 던젼 정보
		public EliteDungeonInfo GetFirstDungeonInfo()
		{
			return GetEliteDungeonInfoByIndex (0);
		}

		public void RestoreTicket ()
		{
			for (int i = 0; i < GetCountOfEliteDungeonInfo (); ++i) {
				EliteDungeonInfoImpl elite_dungeon_info = GetEliteDungeonInfoByIndex(i) as EliteDungeonInfoImpl;
				if (elite_dungeon_info != null) {
					elite_dungeon_info.RestoreTicket();
				}
			}
		}

		/// <summary>
		/// Takes server UTC now, adds one day, then subtracts that moment's hours, minutes, seconds
		/// and milliseconds. For example, a time of 15:30:20.500 gives 00:00:00 of the following
		/// day.
		/// </summary>
		public void SettingRestoreFinishTime ()
		{
			restore_finish_time_ = Net.ServerDateTime.UtcNow;
			restore_finish_time_ = restore_finish_time_.AddDays(1f);
			restore_finish_time_ -= new System.TimeSpan (0, restore_finish_time_.Hour, restore_finish_time_.Minute, restore_finish_time_.Second, restore_finish_time_.Millisecond);
		}

		public override List<RewardInfo> ClearDungeonByID (int dungeon_id)
		{
			// After the base clear, the clear grade and ticket use are applied to the currently
			// selected dungeon, not to the entry found by dungeon_id.
			List<RewardInfo> reward_list = base.ClearDungeonByID (dungeon_id);

			(selectedDungeonInfo as EliteDungeonInfoImpl).CalcClearGrade ();
			(selectedDungeonInfo as EliteDungeonInfoImpl).ConsumeTicket ();

			return reward_list;
		}

		/// <summary>
		/// Returns an empty list for an unknown ID. Otherwise it returns what GainRewardByRewardID
		/// gives for the row's rewardID, with count 1 and the SendMailIfCantCreateItem option.
		/// </summary>
		public override List<RewardInfo> GetDungeonRewardListByDungeonID (int dungeon_id)
		{
			List<RewardInfo> reward_list = new List<RewardInfo> ();

			DungeonInfo dungeon_info = GetDungeonInfoByID (dungeon_id);
			if (dungeon_info != null) {
				reward_list.AddRange (AccountInfo<RewardInfoManager>.instance.GainRewardByRewardID (RewardType.EliteDungeonClear, dungeon_info.dungeonTableData.rewardID, 1, GainRewardOption.SendMailIfCantCreateItem));
			}

			return reward_list;
		}

		public override DungeonInfoImpl CreateDungeonInfoInstance ()
		{	
			return new EliteDungeonInfoImpl();
		}

		/// <summary>
		/// Passes the group as the first argument, so listeners on the group event can tell which
		/// group raised it.
		/// </summary>
		private void OnSweepClearDungeonReceive (EliteDungeonInfo info)
		{
			if (onSweepClearDungeon != null) {
				onSweepClearDungeon(this, info);
			}
		}

		public override LitJson.JsonData SaveToJsonData ()
		{
			LitJson.JsonData jdata = base.SaveToJsonData ();

			jdata ["restore_finish_time"] = restore_finish_time_.ToString();

			return jdata;
		}
		
		/// <summary>
		/// A failed base load returns false before any restore handling. A missing deadline key
		/// keeps the current value. A deadline that passed while the data was stored triggers the
		/// same refill as MoveFrame.
		/// </summary>
		public override bool LoadFromJsonData (LitJson.JsonData jdata)
		{
			bool ret = base.LoadFromJsonData (jdata);
			if (!ret) {
				return false;
			}

			if (jdata ["restore_finish_time"] != null) {
				restore_finish_time_ = DateTime.Parse ((string)jdata ["restore_finish_time"]);
			}

			if (isExpireRestoreTime)
			{
				RestoreTicket();
				
				SettingRestoreFinishTime();
			}

			return true;
		}

		/// <summary>
		/// Sets the next deadline and then refills, so every dungeon starts with its full free
		/// ticket count until the next midnight.
		/// </summary>
		public override void DefaultSetting ()
		{
			base.DefaultSetting ();
			
			SettingRestoreFinishTime ();

			RestoreTicket ();
		}
	}
}
