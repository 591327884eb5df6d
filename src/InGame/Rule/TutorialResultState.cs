/*
 * Closes out a finished tutorial. On enter it disables pause and records play time and lowest HP
 * rate. It then clears both the selected stage and the selected dungeon, marks the account as no
 * longer tutorial-eligible, and listens for the tutorial popup's close. Closing that popup
 * advances the stage and dungeon selection, picks the lobby page and hands control to the outer
 * FSM's Result state, flagged to exit.
 */
using System.Collections.Generic;
using Common;
using Common.UI;
using Utility;

namespace InGame.Rule
{
    public class TutorialResultState : State<TutorialResultState>
    {
        DungeonInfoGroup dungeon_info_group_;

        DungeonInfo dungeon_info_;

        StageInfo stage_info_;

        UI.TutorialPopupUI tutorial_popup_ui_;

        public override int Type { get { return (int)InGameRuleFSMType.TutorialResult; } }

        public override void StateActive()
        {
        }

        public override void StateEnter()
        {
            State<FSM.PlayState>.Instance.enablePause = false;

            dungeon_info_group_ = AccountInfo<DungeonInfoManager>.instance.GetDungeonInfoGroupBySelectedType();

            dungeon_info_ = dungeon_info_group_.selectedDungeonInfo;

            stage_info_ = dungeon_info_.selectedStageInfo;
          
            // The popup is fetched here rather than opened, and its handler is removed in
            // StateLeave.
            tutorial_popup_ui_ = PopupUIManager<UI.PopupUIType, UI.PopupUI>.Instance.GetPopupUIByType<UI.TutorialPopupUI>(UI.PopupUIType.Tutorial);
            tutorial_popup_ui_.onClose += OnClosePopup;

            PlayRecord play_record = new PlayRecord();
            play_record.playTime = PlayRecordSystem.instance.playTime;
            play_record.minHpRate = PlayRecordSystem.instance.minHpRate;
          
            // Both clears run without reading isClear.
            List<RewardInfo> reward_info_list = dungeon_info_.ClearStageBySelected(play_record);

            List<RewardInfo> rewardInfoList = dungeon_info_group_.ClearDungeonBySelected();

            AccountInfoManager.instance.isTutorialable = false;
        }

        public override void StateLeave()
        {
            if (null != tutorial_popup_ui_)
            {
                tutorial_popup_ui_.onClose -= OnClosePopup;
                tutorial_popup_ui_ = null;
            }

            dungeon_info_group_ = null;
            dungeon_info_ = null;
            stage_info_ = null;
        }

        public override void StateMoveFrame()
        {
        }

        /// <summary>
        /// Fades out, tears down actors and properties, grants pending monster rewards and returns
        /// to Ready.
        /// </summary>
        public void RestartGame()
        {
            FadeInOutUI.Instance.PlayFadeOut(0.5f, () => {

                DeactiveProperty();

                DestroyActorAll();

                MonsterRewardManager.instance.GainMonsterRewardImmediateAll();

                InGameRule.instance.SetNextState(InGameRuleFSMType.Ready);
            });
        }

        void DestroyActorAll()
        {
            ActorManager.instance.DestroyAll();
        }

        void DeactiveProperty()
        {
            PlayerActor player_actor = ActorManager.instance.focusActor;
            if (player_actor == null)
            {
                return;
            }

            player_actor.property.DeactivePropertyAll();
        }

        void OnClosePopup()
        {
            // The selection advances before the lobby page is chosen and the outer machine moves
            // to Result.
            dungeon_info_.SelectNextStageIfClearSelected();

            dungeon_info_group_.SelectNextDungeonIfClearSelected();

            MonoSingleton<OutGamePageNavigator>.instance.SetPageType(OutGamePageType.Lobby);

            State<FSM.ResultState>.Instance.isExitToOutGame = true;

            FSM.InGameFSM.instance.SetNextState(FSM.InGameFSMType.Result);
        }
    }
}
