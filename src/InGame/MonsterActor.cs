using Common;

namespace InGame
{
    /// <summary>
    /// A monster of the stage, with the rewards it drops.
    /// </summary>
    public interface MonsterActor : Actor
    {
        int monsterID { get; set; }
        MonsterType monsterType { get; }

        int GetCountOfRewardInfo();
        RewardInfo GetRewardInfoByIndex(int index);
    }
}
