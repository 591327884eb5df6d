/*
 * Shows the elite dungeon clear popup. Active takes the selected dungeon as an EliteDungeonInfo
 * and fills the name label, the clear grade markers, the per-type clear conditions and the reward
 * panel. It then sends "OPEN_SEQ" to the PlayMaker FSM. Init must run before Active so the FSM has
 * its root and disable objects. On close, OnFinishClose releases all three panels and reports the
 * Dungeon page through onExitGame.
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

    public class EliteDungeonClearPopupUI : PopupUI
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
        private EliteDungeonClear_ClearInfoUI clear_info_ui_;
        [SerializeField]
        private EliteDungeonClear_TypeInfoUI type_info_ui_;
        [SerializeField]
        private EliteDungeonClear_RewardInfoUI reward_info_ui_;

        public override void Active(Utility.Params param)
        {
            DungeonInfo selectedDungeonInfo = AccountInfo<DungeonInfoManager>.instance.GetDungeonInfoGroupBySelectedType().selectedDungeonInfo;
            // A non-elite selected dungeon makes this null, and the next line throws.
            EliteDungeonInfo info2 = selectedDungeonInfo as EliteDungeonInfo;
            this.name_label_.text = info2.name;
            this.clear_info_ui_.Init(info2);
            this.type_info_ui_.Init(info2);
            // The list passed here is the instance held in params, and the elite reward panel
            // removes and reorders entries in it.
            this.reward_info_ui_.Init((List<RewardInfo>) param["reward_info_list"]);
            this.fsm_.SendEvent("OPEN_SEQ");
        }

        public override void Deactive()
        {
            this.fsm_.SendEvent("CLOSE_SEQ");
        }

        public override void Init()
        {
            // Same wiring as the other clear popups: the FSM variables point at these objects, and
            // the root starts hidden.
            FsmGameObject fsmGameObject = this.fsm_.FsmVariables.GetFsmGameObject("root_object");
            fsmGameObject.Value = this.root_object_;
            FsmGameObject obj3 = this.fsm_.FsmVariables.GetFsmGameObject("disable_object");
            obj3.Value = this.disable_obj_;
            this.root_object_.SetActive(false);
        }

        public void OnExitGameClick()
        {
            PopupUIManager<PopupUIType, PopupUI>.Instance.ClosePopupUI(PopupUIType.EliteDungeonClear);
        }

        public void OnFinishClose()
        {
            // All three panels are released before the callback so a later Active starts from an
            // empty state; the reward panel keeps appending to its list until its UnInit clears
            // it.
            this.clear_info_ui_.UnInit();
            this.type_info_ui_.UnInit();
            this.reward_info_ui_.UnInit();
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

        public EliteDungeonClearPopupUI.OnExitGame onExitGame { get; set; }

        public override PopupUIType Type
        {
            get
            {
                return PopupUIType.EliteDungeonClear;
            }
        }

        public delegate void OnExitGame(OutGamePageType page_type);
    }
}
