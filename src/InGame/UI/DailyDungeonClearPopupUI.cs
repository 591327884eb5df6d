/*
 * Shows the result popup after a daily dungeon is cleared. Active reads the selected dungeon from
 * DungeonInfoManager, writes its name, and passes the reward list from the params to the reward
 * panel. It then sends "OPEN_SEQ" to the PlayMaker FSM. Closing goes through PopupUIManager and
 * Deactive sends "CLOSE_SEQ". OnFinishClose releases the reward panel and hands control back
 * through onExitGame with the Dungeon page.
 */
namespace InGame.UI
{
    using Common;
    using Common.UI;
    using HutongGames.PlayMaker;
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using Utility;

    public class DailyDungeonClearPopupUI : PopupUI
    {
        [SerializeField]
        private GameObject root_object_;
        [SerializeField]
        private GameObject disable_obj_;
        [SerializeField]
        private PlayMakerFSM fsm_;
        [SerializeField]
        private UILabel name_label_;
        [SerializeField]
        private DailyDungeonClear_RewardInfoUI reward_info_ui_;

        public override void Active(Utility.Params param)
        {
            // The selected dungeon must be a DailyDungeonInfo; any other type makes the as-cast
            // yield null, and reading name then throws.
            DungeonInfo selectedDungeonInfo = AccountInfo<DungeonInfoManager>.instance.GetDungeonInfoGroupBySelectedType().selectedDungeonInfo;
            DailyDungeonInfo info2 = selectedDungeonInfo as DailyDungeonInfo;
            this.name_label_.text = info2.name;
            // The params entry "reward_info_list" is cast directly to List<RewardInfo>, so the
            // caller must store that exact type under this key.
            this.reward_info_ui_.Init((List<RewardInfo>) param["reward_info_list"]);
            this.fsm_.SendEvent("OPEN_SEQ");
        }

        public override void Deactive()
        {
            this.fsm_.SendEvent("CLOSE_SEQ");
        }

        public override void Init()
        {
            // Points the FSM's "root_object" and "disable_object" variables at these serialized
            // objects so its states act on them, then hides the root so nothing shows until
            // OPEN_SEQ runs; this must happen before Active.
            FsmGameObject fsmGameObject = this.fsm_.FsmVariables.GetFsmGameObject("root_object");
            fsmGameObject.Value = this.root_object_;
            FsmGameObject obj3 = this.fsm_.FsmVariables.GetFsmGameObject("disable_object");
            obj3.Value = this.disable_obj_;
            this.root_object_.SetActive(false);
        }

        public void OnExitGameClick()
        {
            PopupUIManager<PopupUIType, PopupUI>.Instance.ClosePopupUI(PopupUIType.DailyDungeonClear);
        }

        public void OnFinishClose()
        {
            this.reward_info_ui_.UnInit();
            // onExitGame is optional; with no subscriber, closing only tears down the reward
            // panel.
            if (this.onExitGame != null)
            {
                this.onExitGame(OutGamePageType.Dungeon);
            }
        }

        public override void MoveFrame()
        {
        }

        public override void Refresh()
        {
        }

        public override void UnInit()
        {
        }

        public DailyDungeonClearPopupUI.OnExitGame onExitGame { get; set; }

        public override PopupUIType Type
        {
            get
            {
                return PopupUIType.DailyDungeonClear;
            }
        }

        public delegate void OnExitGame(OutGamePageType page_type);
    }
}
