/*
 * Table row for one skill: type, slot, skillLevelDataID, cool time, animator state name, and
 * display text and icon.
 */
using UnityEngine;

namespace Common
{
    public interface SkillTableData
    {
        int skillID { get; }

        SkillType skillType { get; }
        int slotNumber { get; }

        int skillLevelDataID { get; }
        float coolTime { get; }
        string animatorStateName { get; }

        string name { get; }
        string description { get; }
        string iconPath { get; }
        Texture iconTexture { get; }
    }
}
