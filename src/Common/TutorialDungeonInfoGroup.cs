/*
 * Defines the tutorial dungeon entry and its group. On Init the group creates one
 * TutorialDungeonInfoImpl for each tutorial-dungeon table row. The entry and the group both report
 * DungeonType.Tutorial, and the group's reward list is always empty.
 */
using UnityEngine;
using System.Collections.Generic;
using Utility;
using Common;


// Include namespace
namespace Common
{
    // ==============================================================================
    /// <summary>튜토리얼 던전 정보 인터페이스 구현체</summary>
    public class TutorialDungeonInfoImpl : DungeonInfoImpl, TutorialDungeonInfo
    {
        // ------------------------------------------------------------------------------
        // public constructor
        public TutorialDungeonInfoImpl()
        {
        }

        // ==============================================================================
        // property
        // ------------------------------------------------------------------------------
        public override DungeonType dungeonType
        {
            get { return DungeonType.Tutorial; }
        }

        public TutorialDungeonTableData tutorialDungeonData
        {
            // Returns null when the entry's table row is not a TutorialDungeonTableData.
            get { return dungeonTableData as TutorialDungeonTableData; }
        }
    }

    // ==============================================================================
    /// <summary>튜토리얼 던전 그룹 정보 인터페이스 구현체</summary>
    public class TutorialDungeonInfoGroupImpl : DungeonInfoGroupImpl, TutorialDungeonInfoGroup
    {
        // -------------------------------------------------------------------
        // public constructor
        public TutorialDungeonInfoGroupImpl()
        {
        }

        // ==============================================================================
        // property
        // ------------------------------------------------------------------------------
        /// <summary><see cref="DungeonInfoGroup.dungeonType"/></summary>
        public override Common.DungeonType dungeonType
        {
            get { return DungeonType.Tutorial; }
        }

        // ==============================================================================
        // method
        // ------------------------------------------------------------------------------
        /// <summary><see cref="DungeonInfoGroup.Init()"/></summary>
        public override void Init()
        {
            // Base initialisation runs first, then one entry per tutorial table row is added in
            // index order.
            base.Init();

            for (int i = 0; i < GameTable<DungeonTableDataManager>.instance.GetCountOfTutorialDungeonTableData(); ++i)
            {
                TutorialDungeonTableData dungeon_table_data = GameTable<DungeonTableDataManager>.instance.GetTutorialDungeonTableDataByIndex(i);
                CreateDungeonInfo(dungeon_table_data.dungeonID);
            }
        }

        /// <summary><see cref="DungeonInfoGroup.GetDungeonRewardListByDungeonID(int)"/></summary>
        public override List<RewardInfo> GetDungeonRewardListByDungeonID(int dungeon_id)
        {
            // Always returns a new empty list for any dungeon ID, and no reward is granted.
            List<RewardInfo> reward_info_list = new List<RewardInfo>();
            return reward_info_list;
        }

        // ==============================================================================
        // method
        // ------------------------------------------------------------------------------
        /// <summary><see cref="DungeonInfoGroupImpl.CreateDungeonInfoInstance()"/></summary>
        public override DungeonInfoImpl CreateDungeonInfoInstance()
        {
            // Makes the base group create tutorial entries, whose type reports
            // DungeonType.Tutorial.
            return new TutorialDungeonInfoImpl();
        }
    }   // TutorialDungeonInfoGroupImpl
}
