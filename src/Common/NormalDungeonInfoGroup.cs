/*
 * Provides the normal-dungeon group and the per-stage record. On Init, NormalDungeonInfoGroupImpl
 * creates one dungeon entry for each normal-dungeon table row. It narrows the base group's lookups
 * to NormalDungeonInfo with `as` casts, finds the following dungeon through the table's ordering,
 * and grants a dungeon's clear reward when its reward list is requested. StageInfoImpl holds one
 * stage's clear flag, play time and lowest HP rate. It reads the name, spawn groups and monster
 * zones from a cached stage table row and saves or loads its progress as JSON.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;
using Utility;
using Common;

// Include namespace
namespace Common
{
    /// <summary>인터페이스를 구현</summary>
    public class NormalDungeonInfoGroupImpl : DungeonInfoGroupImpl, NormalDungeonInfoGroup
    {
        // -------------------------------------------------------------------
        // public constructor
        public NormalDungeonInfoGroupImpl()
        {
        }

        // ==============================================================================
        // property
        // ------------------------------------------------------------------------------
        /// <summary><see cref="DungeonInfoGroup.dungeonType"/></summary>
        public override Common.DungeonType dungeonType
        {
            get { return DungeonType.Normal; }
        }

        // ==============================================================================
        // method
        // ------------------------------------------------------------------------------
        /// <summary><see cref="DungeonInfoGroup.Init()"/></summary>
        public override void Init()
        {
            // Base initialisation runs first, then one entry is added per table row, in table
            // index order.
            base.Init();

            for (int i = 0; i < GameTable<DungeonTableDataManager>.instance.GetCountOfNormalDungeonTableData(); ++i)
            {
                NormalDungeonTableData dungeon_table_data = GameTable<DungeonTableDataManager>.instance.GetNormalDungeonTableDataByIndex(i);
                CreateDungeonInfo(dungeon_table_data.dungeonID);
            }
        }

        /// <summary><see cref="NormalDungeonInfoGroup.GetCountOfNormalDungeonInfo()"/></summary>
        public int GetCountOfNormalDungeonInfo()
        {
            return GetCountOfDungeonInfo();
        }

        /// <summary><see cref="NormalDungeonInfoGroup.GetNormalDungeonInfoByIndex(int)"/></summary>
        public NormalDungeonInfo GetNormalDungeonInfoByIndex(int index)
        {
            // The `as` cast yields null both for an out-of-range index and for an entry that is
            // not a NormalDungeonInfo.
            return GetDungeonInfoByIndex(index) as NormalDungeonInfo;
        }

        /// <summary><see cref="NormalDungeonInfoGroup.GetNormalDungeonInfoByID(int)"/></summary>
        public NormalDungeonInfo GetNormalDungeonInfoByID(int dungeon_id)
        {
            return GetDungeonInfoByID(dungeon_id) as NormalDungeonInfo;
        }

        /// <summary><see cref="NormalDungeonInfoGroup.GetNextNormalDungeonInfoByID(int)"/></summary>
        public NormalDungeonInfo GetNextNormalDungeonInfoByID(int dungeon_id)
        {
            // The next dungeon is decided by the dungeon table, not by this group's list. The
            // result is null when the table has no next row or when that row has no entry in this
            // group.
            var dungeon_data = GameTable<DungeonTableDataManager>.instance.GetNextDungeonTableDataByID(dungeon_id);
            if (dungeon_data != null)
            {
                return GetNormalDungeonInfoByID(dungeon_data.dungeonID);
            }

            return null;
        }

        /// <summary><see cref="NormalDungeonInfoGroup.GetNextNormalDungeonInfoBySelectedDungeon()"/></summary>
        public NormalDungeonInfo GetNextNormalDungeonInfoBySelectedDungeon()
        {
            // Reads selectedDungeonInfo.dungeonID directly, so a selection has to exist before
            // this is called.
            return GetNextNormalDungeonInfoByID(selectedDungeonInfo.dungeonID);
        }

        /// <summary><see cref="DungeonInfoGroup.GetDungeonRewardListByDungeonID(int)"/></summary>
        public override List<RewardInfo> GetDungeonRewardListByDungeonID(int dungeon_id)
        {
            List<RewardInfo> reward_info_list = new List<RewardInfo>();

            var dungeon_info = GetDungeonInfoByID(dungeon_id);
            if (dungeon_info != null)
            {
                // This does not only list the rewards: it calls GainRewardByRewardID once with a
                // count of 1, so the reward is granted every time an existing dungeon is passed
                // in. Items that cannot be created are sent by mail. An unknown dungeon ID yields
                // an empty list and grants nothing.
                reward_info_list.AddRange(AccountInfo<RewardInfoManager>.instance.GainRewardByRewardID(RewardType.NormalDungeonClear, dungeon_info.dungeonTableData.rewardID, 1, GainRewardOption.SendMailIfCantCreateItem));
            }

            return reward_info_list;
        }

        // ==============================================================================
        // method
        // ------------------------------------------------------------------------------
        /// <summary><see cref="DungeonInfoGroupImpl.CreateDungeonInfoInstance()"/></summary>
        public override DungeonInfoImpl CreateDungeonInfoInstance()
        {
            // Factory for this group's entries. Because the getters cast with `as`, the type
            // created here decides whether they find anything.
            return new NormalDungeonInfoImpl();
        }
    }	// NormalDungeonInfoGroupImpl

    /// <summary> 스테이지 정보 인터페이스 구현 클래스 </summary>
    public class StageInfoImpl : StageInfo
    {
        // ==============================================================================
        // variable
        // ------------------------------------------------------------------------------ 
        /// <summary>스테이지 테이블 데이터 아이디</summary>
        private int stage_id_;
        /// <summary> 클리어 여부 </summary>
        private bool clear_;
        /// <summary> 소모 시간 </summary>
        private TimeSpan play_time_ = TimeSpan.Zero;
        /// <summary> 체력 비율 </summary>
        private float min_hp_rate_;

        // ==============================================================================
        // variable
        // ------------------------------------------------------------------------------ 
        /// <summary>캐싱한 스테이지 데이터</summary>
        private StageTableData stage_table_data_;

        // ==============================================================================
        // constructor
        // ------------------------------------------------------------------------------ 
        /// <summary>생성자</summary>
        public StageInfoImpl()
        {
        }

        // ==============================================================================
        // property
        // ------------------------------------------------------------------------------ 
        /// <summary><see cref="StageInfo.stageID"/></summary>
        public int stageID
        {
            get { return stage_id_; }
            set { stage_id_ = value; }
        }
        /// <summary><see cref="StageInfo.stageData"/></summary>
        public StageTableData stageData
        {
            get
            {
                // The row is fetched again when there is no cache or when stageID has been changed
                // since it was cached.
                if (stage_table_data_ == null || stage_table_data_.stageID != stage_id_)
                {
                    stage_table_data_ = GameTable<StageTableDataManager>.instance.GetStageTableDataByID(stage_id_);
                }
                return stage_table_data_;
            }
        }
        /// <summary> <see cref="StageInfo.startPlayerSpawnGroupID"/> </summary>
        public int startPlayerSpawnGroupID
        {
            // The spawn groups and name are read from the cached row each time, so they follow any
            // change to stageID.
            get { return stageData.startPlayerSpawnGroupID; }
        }

        // StageInfo.endPlayerSpawnGroupID
        public int endPlayerSpawnGroupID
        {
            get { return stageData.endPlayerSpawnGroupID; }
        }

        // ------------------------------------------------------------------------------
        /// <summary><see cref="StageInfo.name"/></summary>
        public string name
        {
            get { return stageData.name; }
        }
        /// <summary><see cref="StageInfo.isClear"/></summary>
        public bool isClear
        {
            get { return clear_; }
            set { clear_ = value; }
        }

        // ------------------------------------------------------------------------------
        /// <summary><see cref="StageInfo.playTime"/></summary>
        public TimeSpan playTime
        {
            get { return play_time_; }
            set { play_time_ = value; }
        }
        /// <summary><see cref="StageInfo.minHpRate"/></summary>
        public float minHpRate
        {
            get { return min_hp_rate_; }
            set { min_hp_rate_ = value; }
        }

        // ==============================================================================
        // method
        // ------------------------------------------------------------------------------ 
        /// <summary> 초기화 </summary>
        public void Init()
        {
        }

        /// <summary> 종료처리 </summary>
        public void UnInit()
        {
        }

        // ------------------------------------------------------------------------------
        // 몬스터 레벨(스테이지 레벨), 구간별 몬스터 리스트
        public List<Utility.Tuple<int, List<int>>> GetMonsterDataList()
        {
            List<Utility.Tuple<int, List<int>>> return_value = new List<Utility.Tuple<int, List<int>>>();

            // Builds one entry per zone, in zone order, each pairing the stage's monsterLevel with
            // that zone's monster IDs.
            for (int i = 0; i < stageData.GetCountOfZoneData(); ++i)
            {
                // 구간 데이터 (몬스터 테이블 아이디, 랜덤 시드)
                Utility.Tuple<int, int> zone_data = stageData.GetZoneDataByIndex(i);
                // Item1 of the zone tuple selects the stage-monster row, and Item2 is the seed
                // passed to GetMonsterIDByRandom.
                StageMonsterTableData stage_monster_table_data = GameTable<StageMonsterTableDataManger>.instance.GetStageMonsterTableDataByID(zone_data.Item1);
                if (stage_monster_table_data != null)
                {
                    return_value.Add(new Utility.Tuple<int, List<int>>(stageData.monsterLevel, stage_monster_table_data.GetMonsterIDByRandom(zone_data.Item2, true)));
                }
                else
                {
                    // A zone whose monster row is missing still gets an entry with an empty list,
                    // so positions keep lining up with zones. For example, three zones with the
                    // second one missing give three entries, the middle one empty.
                    return_value.Add(new Utility.Tuple<int, List<int>>(stageData.monsterLevel, new List<int>()));
                }
            }

            return return_value;
        }

        // ==============================================================================
        // save & load
        // ------------------------------------------------------------------------------ 
        /// <summary> 저장 </summary>
        public JsonData SaveToJsonData()
        {
            JsonData jdata = new JsonData();

            jdata["stage_id"] = stage_id_;
            jdata["is_clear"] = clear_;
            // TimeSpan.ToString turns 90 seconds into "00:01:30", which TimeSpan.Parse reads back
            // on load. The HP rate is likewise stored as text.
            jdata["play_time"] = play_time_.ToString();
            jdata["min_hp_rate"] = min_hp_rate_.ToString();

            return jdata;
        }
        /// <summary> 불러오기 </summary>
        public bool LoadFromJsonData(JsonData jdata)
        {
            if (jdata == null)
            {
                return false;
            }

            // Only is_clear, play_time and min_hp_rate are read back; stageID keeps whatever value
            // it already had. Each value is applied only when its key is non-null.
            if (jdata["is_clear"] != null)
            {
                clear_ = (bool)jdata["is_clear"];
            }

            if (jdata["play_time"] != null)
            {
                play_time_ = TimeSpan.Parse((string)jdata["play_time"]);
            }

            if (jdata["min_hp_rate"] != null)
            {
                // The HP rate is stored as a string, so it is converted back through ToFloat.
                min_hp_rate_ = ((string)jdata["min_hp_rate"]).ToFloat();
            }

            return true;
        }

        /// <summary> 설정값 초기화 </summary>
        public void DefaultSetting()
        {
        }
    }
}
