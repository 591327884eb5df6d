/*
 * Live state of one skill: its table row and current level row, learned and max-level flags, cool
 * time, slot, MP cost, unlock level and display data. GetNextSkillLevelData returns the following
 * level row, and GetAbilityValue gives a double per ability type.
 */
using UnityEngine;

namespace Common
{
    public interface SkillInfo
    {
        int skillID { get; }
        SkillType skillType { get; }

        SkillTableData skillTableData { get; }
        SkillLevelTableData skillLevelTableData { get; }

        int level { get; }
        bool isMaxLevel { get; }
        bool isLearned { get; }

        float coolTime { get; }
        int slotNumber { get; }

        int costMp { get; }
        int unlockLevel { get; }

        string name { get; }
        string description { get; }
        Texture iconTexture { get; }

        SkillLevelTableData GetNextSkillLevelData();
        double GetAbilityValue(AbilityType ability_type);
    }
}
