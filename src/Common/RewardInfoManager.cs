/*
 * Creates and tracks reward instances, reachable by position or unique id. The Create methods
 * build RewardInfo from a RewardData, or a list from a reward id and count. The Gain methods take
 * the same inputs plus a GainRewardOption, or gain an existing instance by unique id.
 * SendMailByRewardUID addresses an existing instance by unique id.
 */
using System.Collections.Generic;

namespace Common
{
    public interface RewardInfoManager
    {
        int GetCountOfRewardInfo();
        RewardInfo GetRewardInfoByIndex(int index);
        RewardInfo GetRewardInfoByUID(int reward_uid);

        RewardInfo CreateRewardInfoByRewarData(RewardType reward_type, RewardData data);
        List<RewardInfo> CreateRewardInfoByRewardID(RewardType reward_type, int reward_id, int count);

        RewardInfo GainRewardByRewardData(RewardType reward_type, RewardData data, GainRewardOption option);
        List<RewardInfo> GainRewardByRewardID(RewardType reward_type, int reward_id, int count, GainRewardOption option);

        RewardInfo GainRewardByRewardUID(int reward_uid, GainRewardOption option);

        RewardInfo SendMailByRewardUID(int reward_uid);
    }
}
