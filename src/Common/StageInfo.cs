/*
 * Live state of one stage: its table row, player spawn group range, clear flag, play time and
 * minHpRate. Monster data comes as pairs of an int and an int list.
 */
using System;
using System.Collections.Generic;

namespace Common
{
    public interface StageInfo
    {
        int stageID { get; }

        StageTableData stageData { get; }
        int startPlayerSpawnGroupID { get; }
        int endPlayerSpawnGroupID { get; }

        string name { get; }
        bool isClear { get; }
        TimeSpan playTime { get; }
        float minHpRate { get; }

        List<Utility.Tuple<int, List<int>>> GetMonsterDataList();
    }
}
