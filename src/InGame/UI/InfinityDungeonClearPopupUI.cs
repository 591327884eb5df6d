/*
 * Drives the infinity dungeon clear popup. Active resets a countdown, shows the dungeon name and
 * total play time, lights a badge if any other menu has something to act on, splits the rewards
 * into two panels and starts "OPEN_SEQ". MoveFrame advances the countdown each frame and, when it
 * expires, takes the same path as the next-dungeon button. Each button stores a destination in
 * page_type_ before closing. OnFinishClose reads that value to choose between onNextDungeon and
 * onExitGame.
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

    public class InfinityDungeonClearPopupUI : PopupUI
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
        private UILabel clear_time_label_;
        [SerializeField]
        private UILabel wait_time_label_;
        [SerializeField]
        private UISprite main_noti_sprite_;
        [SerializeField]
        private InfinityDungeonClear_RewardInfoUI clear_reward_info_ui_;
        [SerializeField]
        private InfinityDungeonClear_RewardInfoUI first_reward_info_ui_;
        /// <summary>
        /// Seconds since Active, compared against wait_time_ for the automatic advance.
        /// </summary>
        private float timer_;
        private float wait_time_ = 10f;
        /// <summary>
        /// Unknown means "go to the next dungeon" in OnFinishClose; any other value is forwarded to
        /// onExitGame.
        /// </summary>
        private Common.OutGamePageType page_type_ = Common.OutGamePageType.Unknown;

        public override void Active(Utility.Params param)
        {
            this.timer_ = 0f;
            // Reads the infinity group directly rather than the selected type; the as-cast must
            // succeed or the next line throws.
            InfinityDungeonInfo selectedDungeonInfo = AccountInfo<DungeonInfoManager>.instance.infinityDungeonInfoGroup.selectedDungeonInfo as InfinityDungeonInfo;
            this.name_label_.text = selectedDungeonInfo.name;
            this.clear_time_label_.text = selectedDungeonInfo.GetTotalPlayTime().ToGameText();
            this.main_noti_sprite_.SetActive(this.IsMainNotiable());
            List<RewardInfo> list = (List<RewardInfo>) param["reward_info_list"];
            // Rewards with an empty identifyData go to the clear panel, and all others, including
            // a null identifyData, go to the first-reward panel, so each reward lands in exactly
            // one panel.
            this.clear_reward_info_ui_.Init(list.FindAll(v => v.identifyData == string.Empty));
            this.first_reward_info_ui_.Init(list.FindAll(v => v.identifyData != string.Empty));
            this.fsm_.SendEvent("OPEN_SEQ");
        }

        public override void Deactive()
        {
            this.fsm_.SendEvent("CLOSE_SEQ");
        }

        public override void Init()
        {
            FsmGameObject fsmGameObject = this.fsm_.FsmVariables.GetFsmGameObject("root_object");
            fsmGameObject.Value = this.root_object_;
            FsmGameObject obj3 = this.fsm_.FsmVariables.GetFsmGameObject("disable_object");
            obj3.Value = this.disable_obj_;
            this.root_object_.SetActive(false);
        }

        public bool IsElixirNotiable()
        {
            // With no selected avatar, the elixir check reports false.
            AvatarInfo selectedAvatarInfo = AccountInfo<AvatarInfoManager>.instance.selectedAvatarInfo;
            if (selectedAvatarInfo == null)
            {
                return false;
            }
            return AccountInfo<ElixirInfoManager>.instance.IsElixirSlotSmeltableAll(selectedAvatarInfo.elixirSlotUID);
        }

        public bool IsInvenNotiable()
        {
            return (AccountInfo<ItemInfoManager>.instance.smelter.HasSmeltableInItemList() || AccountInfo<ItemInfoManager>.instance.equiper.HasEquipmentItemEquipable());
        }

        public bool IsMainNotiable()
        {
            // The checks run left to right and stop at the first true: inventory, skill, elixir,
            // quest, then shop.
            return ((this.IsInvenNotiable() || this.IsSkillNotiable()) || (this.IsElixirNotiable() || this.IsQuestNotiable())) || this.IsShopNotiable();
        }

        public bool IsQuestNotiable()
        {
            return AccountInfo<QuestInfoManager>.instance.HasGainableOfAlwaysUnlockQuest();
        }

        public bool IsShopNotiable()
        {
            // This always returns false, so the shop never lights the main badge.
            return false;
        }

        public bool IsSkillNotiable()
        {
            return AccountInfo<SkillInfoManager>.instance.HasLevelUpable();
        }

        public void OnFinishClose()
        {
            this.clear_reward_info_ui_.UnInit();
            this.first_reward_info_ui_.UnInit();
            // page_type_ holds whatever the last button or the countdown set; Active does not
            // reset it.
            if (this.page_type_ == Common.OutGamePageType.Unknown)
            {
                if (this.onNextDungeon != null)
                {
                    this.onNextDungeon();
                }
            }
            else if (this.onExitGame != null)
            {
                this.onExitGame(this.page_type_);
            }
        }

        public void OnInfinityDungeonViewClick()
        {
            // The destination is stored before closing because OnFinishClose reads it to pick the
            // callback.
            this.page_type_ = Common.OutGamePageType.Dungeon;
            PopupUIManager<PopupUIType, PopupUI>.Instance.ClosePopupUI(PopupUIType.InfinityDungeonClear);
        }

        public void OnMainViewClick()
        {
            this.page_type_ = Common.OutGamePageType.Lobby;
            PopupUIManager<PopupUIType, PopupUI>.Instance.ClosePopupUI(PopupUIType.InfinityDungeonClear);
        }

        public void OnNextDungeonClick()
        {
            this.page_type_ = Common.OutGamePageType.Unknown;
            PopupUIManager<PopupUIType, PopupUI>.Instance.ClosePopupUI(PopupUIType.InfinityDungeonClear);
        }

        public override void MoveFrame()
        {
            this.timer_ += UnityEngine.Time.deltaTime;
            // timer_ is not reset here; it restarts only in Active.
            if (this.timer_ >= this.wait_time_)
            {
                this.OnNextDungeonClick();
            }
            // Shows the remaining time plus one, truncated, which for fractional remainders equals
            // rounding up: with wait_time_ 10 and timer_ 2.3 the label gets 8. The Max clamp keeps
            // the value from going below 0.
            this.wait_time_label_.text = StringTable.Format("KEY_INFINITYDUNGEONCLEAR_4", new object[] { (int) Mathf.Max(0f, (this.wait_time_ - this.timer_) + 1f) });
        }

        public override void Refresh()
        {
        }

        public override void UnInit()
        {
        }

        public InfinityDungeonClearPopupUI.OnExitGame onExitGame { get; set; }

        public InfinityDungeonClearPopupUI.OnNextDungeon onNextDungeon { get; set; }

        public override PopupUIType Type
        {
            get
            {
                return PopupUIType.InfinityDungeonClear;
            }
        }

        public delegate void OnExitGame(Common.OutGamePageType page_type);

        public delegate void OnNextDungeon();
    }
}
