/*
 * A single skill slot marker. Init sets the skill icon and turns on the highlight, while UnInit
 * only hides the highlight and leaves the last icon in place.
 */
namespace OutGame.UI
{
    public class Skill_SkillStatusSkillSlotUI : Utility.MonoObject
    {
        [UnityEngine.SerializeField]
        UITexture icon_texture_;

        [UnityEngine.SerializeField]
        UnityEngine.GameObject highlight_obj_;

        public void Init(UnityEngine.Texture skill_icon)
        {
            icon_texture_.mainTexture = skill_icon;
            highlight_obj_.SetActive(true);
        }

        public void UnInit()
        {
            highlight_obj_.SetActive(false);
        }
    }
}
