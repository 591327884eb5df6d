/*
 * Looks up skill rows by position or id and checks an id with IsInvalidSkillID.
 */
namespace Common
{
    public interface SkillTableDataManager
    {
        int GetCountOfSkillTableData();
        SkillTableData GetSkillTableDataByIndex(int index);
        SkillTableData GetSkillTableDataByID(int skill_id);

        bool IsInvalidSkillID(int skill_id);
    }
}
