/*
 * Rows sharing one reward id and group id, read by position, picked at random, or taken first.
 */
namespace Common
{
    public interface RewardTableDataSubGroup
    {
        int rewardID { get; }
        int groupID { get; }

        int GetCountOfRewardTableData();
        RewardTableData GetRewardTableDataByIndex(int index);
        RewardTableData GetRewardTableDataByRandom();
        RewardTableData GetFirstRewardData();
    }
}
