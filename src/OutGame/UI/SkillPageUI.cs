/*
 * Drives the skill page. Init hands obj_ to the PlayMaker FSM as its root_object variable and
 * hides it. Active sends the FSM open sequence, keeps the listener, sets up the skill list and
 * point sub-views, and selects the account's first skill. Deactive tears those sub-views down
 * before sending the close sequence. The chosen skill is kept in select_skill_info_, which Refresh
 * redraws and IsSelectedSkillInfo tests against.
 */
using UnityEngine;
using HutongGames.PlayMaker.Actions;

namespace OutGame.UI
{
    public class SkillPageUI : PageUI
    {
        [SerializeField]
        PlayMakerFSM fsm_;

        [SerializeField]
        GameObject obj_;

        [SerializeField]
        Skill_SkillInfoListUI info_list_ui_;

        [SerializeField]
        Skill_SkillPointUI point_ui_;

        [SerializeField]
        Skill_SkillStatusUI status_ui_;

        Common.SkillInfo select_skill_info_;

        public SkillPageEventListener listener { get { return listener_; } }
        SkillPageEventListener listener_;

        public override PageUIType Type { get { return PageUIType.Skill; } }

        public override void Init()
        {
            fsm_.FsmVariables.GetFsmGameObject("root_object").Value = obj_;
            obj_.SetActive(false);
        }

        public override void UnInit()
        {
        }
        
        public override void Active(Common.UI.PageEventListener listener)
        {
            fsm_.SendEvent("OPEN_START_SEQ");

            // The cast yields null when the page is opened with a listener of another
            // PageEventListener type.
            listener_ = listener as SkillPageEventListener;

            info_list_ui_.Init();
            point_ui_.Init();
            // The first skill is selected after the list is initialised, because SelectSkillInfo
            // refreshes that list.
            SelectSkillInfo(Common.AccountInfo<Common.SkillInfoManager>.instance.GetFirstSkillInfo());
        }
        
        public override void Deactive()
        {
            info_list_ui_.UnInit();
            point_ui_.UnInit();

            fsm_.SendEvent("CLOSE_START_SEQ");
        }
        
        public override void MoveFrame()
        {
            info_list_ui_.MoveFrame();
            point_ui_.MoveFrame();
        }

        public override void Refresh()
        {
            info_list_ui_.Refresh();
            point_ui_.Refresh();
            // The status panel is rebuilt from the stored selection rather than re-reading the
            // first skill.
            status_ui_.Init(select_skill_info_);
        }

        public void SelectSkillInfo(Common.SkillInfo info)
        {
            select_skill_info_ = info;
            info_list_ui_.Refresh();
            status_ui_.Init(info);
        }

        public bool IsSelectedSkillInfo(Common.SkillInfo info)
        {
            // Matching is by skillID, so a different SkillInfo object with the same ID counts as
            // selected. Before any selection this returns false.
            return select_skill_info_ != null && select_skill_info_.skillID == info.skillID;
        }
    }
}
