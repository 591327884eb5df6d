/*
 * All level rows under one id, with its max level and that level's row. Rows are found by position
 * or level, and the next row after a given level.
 */
namespace Common
{
    public interface SkillLevelTableDataGroup
    {
        int id { get; }
        int maxLevel { get; }

        SkillLevelTableData maxLevelTableData { get; }

        bool IsMaxLevel(int level);

        int GetCountOfSkillLevelTableData();

        SkillLevelTableData GetSkillLevelTableDataByIndex(int index);
        SkillLevelTableData GetSkillLevelTableDataByLevel(int level);
        SkillLevelTableData GetNextSkillLevelTableDataByLevel(int level);
    }
}
