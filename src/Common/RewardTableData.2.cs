/*
 * One row of a reward table: its reward and group ids, reward data, an int probability ratio and
 * an isNone flag.
 */
namespace Common
{
    public interface RewardTableData
    {
        bool isNone { get; }

        int rewardID { get; }
        int groupID { get; }
        RewardData rewardData { get; }
        int probRatio { get; }

        string description { get; }
    }
}
