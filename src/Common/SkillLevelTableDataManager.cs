/*
 * Root of skill level tables, with groups found by position or id. Given an id, alone or with a
 * level, it tests or fetches the max level, returns the max-level row or the first row, and finds
 * a row by level or the one after it.
 */
namespace Common
{
    public interface SkillLevelTableDataManager
    {
        bool IsMaxLevel(int id, int level);
        int GetMaxLevel(int id);

        SkillLevelTableData GetMaxLevelTableData(int id);

        int GetCountOfSkillLevelTableDataGroup();
        SkillLevelTableDataGroup GetSkillLevelTableDataGroupByIndex(int index);
        SkillLevelTableDataGroup GetSkillLevelTableDataGroupByID(int id);

        SkillLevelTableData GetSkillLevelTableDataByIDAndLevel(int id, int level);
        SkillLevelTableData GetNextSkillLevelTableDataByIDAndLevel(int id, int level);

        SkillLevelTableData GetFirstSkillLevelTableDataByID(int id);
    }
}
