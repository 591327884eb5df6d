/*
 * Fills the skill status panel from one SkillInfo. The name and description go straight into
 * labels, and the level, slot-list and requirement sub-views each receive the same info.
 */
namespace OutGame.UI
{
    public class Skill_SkillStatusUI : Utility.MonoObject
    {
        [UnityEngine.SerializeField]
        UILabel name_label_;

        [UnityEngine.SerializeField]
        UILabel description_label_;

        [UnityEngine.SerializeField]
        Skill_SkillStatusLevelInfoUI level_info_ui_;

        [UnityEngine.SerializeField]
        Skill_SkillStatusSkillSlotListUI slot_list_ui;

        [UnityEngine.SerializeField]
        Skill_SkillStatusRequireViewUI require_view_ui_;

        /// <summary>
        /// 更新.
        /// </summary>
        /// <param name="info">情報.</param>
        public void Init(Common.SkillInfo info)
        {
            // Although named Init, this runs on every skill selection and every page refresh, so
            // it overwrites all fields each time.
            name_label_.text = info.name;
            description_label_.text = info.description;
            level_info_ui_.Init(info);
            slot_list_ui.Init(info);
            require_view_ui_.Init(info);
        }
    }
}
