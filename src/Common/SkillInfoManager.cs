/*
 * Owns the skill entries and levels a skill up by id. It reports whether one skill or any skill
 * can level up. onLevelUp's delegate comes from SkillInfoManagerImpl.
 */
namespace Common
{
    public interface SkillInfoManager
    {
        event SkillInfoManagerImpl.OnLevelUp onLevelUp;

        int GetCountOfSkill();
        SkillInfo GetSkillInfoByIndex(int index);
        SkillInfo GetSkillInfoByID(int skill_id);

        SkillInfo GetFirstSkillInfo();

        bool LevelUpSkillBySkillID(int skill_id);
        bool IsLevelUpable(SkillInfo info);
        bool HasLevelUpable();
    }
}
