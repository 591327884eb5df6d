/*
 * All subgroups under one reward id, reachable by position or group id. The two list methods
 * return rows picked at random or taken first.
 */
using System.Collections.Generic;

namespace Common
{
    public interface RewardTableDataGroup
    {
        int rewardID { get; }

        int GetCountOfRewardDataSubGroup();
        RewardTableDataSubGroup GetRewardTableDataSubGroupByIndex(int index);
        RewardTableDataSubGroup GetRewardTableDataSubGroupByGroupID(int group_id);

        List<RewardTableData> GetRewardTableDataListByRandom();
        List<RewardTableData> GetFirstRewardTableDataList();
    }
}
