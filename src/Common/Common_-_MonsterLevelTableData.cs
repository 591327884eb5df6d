/*
 * Describes monster level rows and groups of them. Each row gives a level's reward ID, coin and
 * experience rewards and its ability data, and each group is keyed by ID with lookups by index or
 * level. The experience reward is a long while the coin reward is an int.
 */
namespace Common
{
    //--------------------------------------------//
    public interface MonsterLevelTableData
    {
        int id { get; }
        int level { get; }
        
        int rewardID { get; }
        int rewardCoin { get; }
        long rewardExp { get; }

        int GetCountOfAbilityData();
        AbilityData GetAbilityDataByIndex(int index);
        AbilityData GetAbilityDataByAbilityType(Common.AbilityType ability_type);
    }

    public interface MonsterLevelTableDataGroup
    {
        int id { get; }
        int maxLevel { get; }

        int GetCountOfMonsterLevelTableData();
        MonsterLevelTableData GetMonsterLevelTableDataByIndex(int index);
        MonsterLevelTableData GetMonsterLevelTableDataByLevel(int level);
    }
}
