/*
 * Keeps the infinity dungeons, one per infinity table row, and a once-per-day sweep allowance. The
 * allowance, sweep_clear_count_, is refilled to maxSweepClearCount (1) whenever the shared
 * deadline passes, which is checked in MoveFrame and after loading. The deadline then moves to the
 * next midnight UTC. SweepClearAll pays out the rewards for the run of cleared dungeons from the
 * start; spending the allowance is a separate ConsumeSweepClear call. The reward list for a clear
 * also includes a tagged first-clear reward while the dungeon is not yet marked cleared.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Common
{
	public class InfinityDungeonInfoGroupImpl : DungeonInfoGroupImpl, InfinityDungeonInfoGroup
	{
		public override DungeonType dungeonType { get { return DungeonType.Infinity; } }

		private int sweep_clear_count_ = 0;
		public int sweepClearCount { get {return sweep_clear_count_; } }

		public int maxSweepClearCount { get { return 1; } }

		public bool isSweepClearable { get {return 0<sweep_clear_count_; } }

		/// <summary>
		/// Starts at DateTime.MinValue, so the first MoveFrame before any load or default setup
		/// refills the sweep allowance.
		/// </summary>
		private DateTime restore_finish_time_ = DateTime.MinValue;
		public DateTime restoreFinishTime { get { return restore_finish_time_; } }
		
		public TimeSpan remainingRestoreTime { get { return (restore_finish_time_ - Net.ServerDateTime.UtcNow); } }
		
		public bool isExpireRestoreTime { get { return (TimeSpan.Zero >= remainingRestoreTime); } }

		public delegate void OnSweepClearDungeon (InfinityDungeonInfoGroup info_group);
		public event OnSweepClearDungeon onSweepClearDungeon = null;

		public override void Init ()
		{
			// Runs the base setup first, then creates one entry per table row, in row order.
			base.Init ();

			// 데이블 만큼 생성
			for (int i=0; i<GameTable<DungeonTableDataManager>.instance.GetCountOfInfinityDungeonTableData(); ++i) {
				InfinityDungeonTableData infinity_dungeon_table_data = GameTable<DungeonTableDataManager>.instance.GetInfinityDungeonTableDataByIndex (i);
				CreateDungeonInfo ( infinity_dungeon_table_data.dungeonID );
			}
		}
		
		public override void UnInit ()
		{
			base.UnInit ();
		}

		public override void MoveFrame ()
		{
			base.MoveFrame ();

			if ( isExpireRestoreTime )
			{
				sweep_clear_count_ = maxSweepClearCount;
				
				SettingRestoreFinishTime();
			}
		}

		public int GetCountOfInfinityDungeonInfo() {
			return GetCountOfDungeonInfo ();
		}

		public InfinityDungeonInfo GetInfinityDungeonInfoByIndex (int index)
		{
			return GetDungeonInfoByIndex(index) as InfinityDungeonInfo;
		}
		
		public InfinityDungeonInfo GetInfinityDungeonInfoByID (int dungeon_id)
		{
			return GetDungeonInfoByID (dungeon_id) as InfinityDungeonInfo;
		}

		/// <summary>
		/// Clamped at zero, so a call on an empty allowance changes nothing. SweepClearAll does not
		/// call this itself.
		/// </summary>
		public void ConsumeSweepClear()
		{
			sweep_clear_count_ = Mathf.Max (0, sweep_clear_count_-1);
		}

		/// <summary>
		/// Walks the dungeons in index order and stops at the first uncleared one, granting each
		/// cleared dungeon's regular reward but not its first-clear reward. For example, with
		/// indices 0 and 1 cleared and 2 not, the rewards for 0 and 1 are returned. The event fires
		/// even when nothing was granted.
		/// </summary>
		public List<RewardInfo> SweepClearAll()
		{
			List<RewardInfo> reward_list = new List<RewardInfo> ();

			for (int i = 0; i < GetCountOfDungeonInfo (); ++i) {
				DungeonInfo dungeon_info = GetDungeonInfoByIndex(i);
				if ( dungeon_info.isClear == false ) {
					break;
				}

				reward_list.AddRange( AccountInfo<RewardInfoManager>.instance.GainRewardByRewardID ( RewardType.InfinityDungeonClear, dungeon_info.dungeonTableData.rewardID, 1, GainRewardOption.SendMailIfCantCreateItem ) );
			}
			
			if (onSweepClearDungeon != null) {
				onSweepClearDungeon(this);
			}
			
			return reward_list;
		}

		/// <summary>
		/// Linear search in index order that skips null entries. Returns -1 when no entry has the
		/// ID.
		/// </summary>
		public int GetIndexByDungeonID(int dungeon_id)
		{
			for (int i=0; i<GetCountOfDungeonInfo(); ++i) {
				DungeonInfo d = GetDungeonInfoByIndex(i);
				if (d == null) {
					continue;
				}
				
				if (d.dungeonID != dungeon_id) {
					continue;
				}
				
				return i;
			}
			
			return -1;
		}

		public int GetIndexBySelectedInfo ()
		{
			return GetIndexByDungeonID (selectedDungeonInfo.dungeonID);
		}

		/// <summary>
		/// isClear is read at call time, so the first-clear reward is included only while the
		/// dungeon is not yet marked cleared. The tag loop runs before the regular reward is
		/// appended, so only first-clear items get "first_reward". An unknown ID returns an empty
		/// list.
		/// </summary>
		public override List<RewardInfo> GetDungeonRewardListByDungeonID (int dungeon_id)
		{
			List<RewardInfo> reward_list = new List<RewardInfo> ();
			
			DungeonInfo dungeon_info = GetDungeonInfoByID (dungeon_id);
			if (dungeon_info != null) {
				if ( dungeon_info.isClear == false ) {
					InfinityDungeonInfo infinity_dungeon_info = GetInfinityDungeonInfoByID(dungeon_id);
					reward_list.AddRange (AccountInfo<RewardInfoManager>.instance.GainRewardByRewardID (RewardType.InfinityDungeonClear, infinity_dungeon_info.infinityDungeonData.firstClearRewardID, 1, GainRewardOption.SendMailIfCantCreateItem));
					foreach(RewardInfo reward_info in reward_list) {
						reward_info.identifyData = "first_reward";
					}
				}
				reward_list.AddRange (AccountInfo<RewardInfoManager>.instance.GainRewardByRewardID (RewardType.InfinityDungeonClear, dungeon_info.dungeonTableData.rewardID, 1, GainRewardOption.SendMailIfCantCreateItem));
			}
			
			return reward_list;
		}

		/// <summary>
		/// Adds a day to server UTC now, then removes that moment's hours, minutes, seconds and
		/// milliseconds. For example, 23:59:00.000 gives 00:00:00 of the next day.
		/// </summary>
		public void SettingRestoreFinishTime ()
		{
			restore_finish_time_ = Net.ServerDateTime.UtcNow;
			restore_finish_time_ = restore_finish_time_.AddDays(1f);
			restore_finish_time_ -= new System.TimeSpan (0, restore_finish_time_.Hour, restore_finish_time_.Minute, restore_finish_time_.Second, restore_finish_time_.Millisecond);
		}

		public override DungeonInfoImpl CreateDungeonInfoInstance ()
		{
			return new InfinityDungeonInfoImpl ();
		}

		public override LitJson.JsonData SaveToJsonData ()
		{
			LitJson.JsonData jdata = base.SaveToJsonData ();

			jdata ["sweep_clear_count"] = sweep_clear_count_;
			jdata ["restore_finish_time"] = restore_finish_time_.ToString();

			return jdata;
		}
		
		/// <summary>
		/// A failed base load returns false before the sweep fields are read. Missing keys keep
		/// their current values. A deadline that passed while the data was stored refills the
		/// allowance and sets a new deadline.
		/// </summary>
		public override bool LoadFromJsonData (LitJson.JsonData jdata)
		{
			bool ret = base.LoadFromJsonData (jdata);
			if (!ret) {
				return false;
			}

			if (jdata ["sweep_clear_count"] != null) {
				sweep_clear_count_ = (int)jdata ["sweep_clear_count"];
			}

			if (jdata ["restore_finish_time"] != null) {
				restore_finish_time_ = DateTime.Parse ((string)jdata ["restore_finish_time"]);
			}

			if (isExpireRestoreTime)
			{
				sweep_clear_count_ = maxSweepClearCount;
				
				SettingRestoreFinishTime();
			}

			return true;
		}
		
		/// <summary>
		/// Starts with a full allowance and a deadline at the next midnight.
		/// </summary>
		public override void DefaultSetting ()
		{
			base.DefaultSetting ();
			
			sweep_clear_count_ = maxSweepClearCount;

			SettingRestoreFinishTime ();
		}
	}
}
