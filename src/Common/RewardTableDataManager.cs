/*
 * Root of the reward tables. The static instance property returns
 * GameTable<RewardTableDataManager>.instance, so callers reach the manager through the interface
 * itself. Groups are found by position or reward id. Row lists picked at random or taken first, or
 * a single first row, are fetched by reward id.
 */
using System.Collections.Generic;

namespace Common
{
    public interface RewardTableDataManager
    {
        static RewardTableDataManager instance { get { return GameTable<RewardTableDataManager>.instance; } }
        int GetCountOfRewardTableDataGroup();
        RewardTableDataGroup GetRewardTableDataGroupByIndex(int index);
        RewardTableDataGroup GetRewardTableDataGroupByID(int reward_id);

        List<RewardTableData> GetRewardTableDataListByRandom(int reward_id);
        List<RewardTableData> GetFirstRewardTableDataListByID(int reward_id);

        RewardTableData GetFirstRewardTableDataByID(int reward_id);
    }
}
