/*
 * Table row for one stage: scene name, player spawn group range, reward id, display text, monster
 * level, and zone entries as pairs of two ints.
 */
using System;

namespace Common
{
    public interface StageTableData
    {
        int stageID { get; }
        string sceneName { get; }

        int startPlayerSpawnGroupID { get; }
        int endPlayerSpawnGroupID { get; }

        int rewardID { get; }

        string name { get; }
        string description { get; }

        int monsterLevel { get; }

        int GetCountOfZoneData();
        Utility.Tuple<int, int> GetZoneDataByIndex(int index);
    }
}
