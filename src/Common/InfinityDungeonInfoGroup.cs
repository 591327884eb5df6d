/*
 * Groups infinity dungeon entries, found by index or ID, with a sweep-clear count and a restore
 * timer. The timer is exposed as a finish DateTime, a remaining TimeSpan and an expiry flag.
 * ConsumeSweepClear returns nothing, while SweepClearAll returns a reward list. The event's
 * delegate type lives in InfinityDungeonInfoGroupImpl.
 */
using System;
using System.Collections.Generic;

namespace Common
{
    //--------------------------------------------//
    public interface InfinityDungeonInfoGroup : DungeonInfoGroup
    {
        event InfinityDungeonInfoGroupImpl.OnSweepClearDungeon onSweepClearDungeon;

        int sweepClearCount { get; }
        int maxSweepClearCount { get; }
        bool isSweepClearable { get; }
        
        DateTime restoreFinishTime { get; }
        TimeSpan remainingRestoreTime { get; }
        bool isExpireRestoreTime { get; }

        int GetCountOfInfinityDungeonInfo();
        InfinityDungeonInfo GetInfinityDungeonInfoByIndex(int index);
        InfinityDungeonInfo GetInfinityDungeonInfoByID(int id);

        void ConsumeSweepClear();
        List<RewardInfo> SweepClearAll();

        int GetIndexByDungeonID(int dungeon_id);
        int GetIndexBySelectedInfo();
    }
}
