/*
 * One level row of a skill: level, max flag, MP cost, and an unlock level checked against an
 * avatar level. Price entries pair a CurrencyType with an int, and ability data is read by
 * position or type.
 */
using System;

namespace Common
{
    public interface SkillLevelTableData
    {
        int id { get; }
        int level { get; }
        bool isMaxLevel { get; }

        int costMp { get; }
        int unlockLevel { get; }

        bool IsUnLock(int avatar_level);

        int GetCountOfPriceData();
        Utility.Tuple<CurrencyType, int> GetPriceDataByIndex(int index);

        int GetCountOfAbilityData();
        AbilityData GetAbilityDataByIndex(int index);
        AbilityData GetAbilityDataByAbilityType(AbilityType type);
    }
}
