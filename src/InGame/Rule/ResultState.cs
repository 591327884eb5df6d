/*
 * Ends a stage in the in-game rule state machine and routes the player onward through result
 * popups. On enter it disables pause. On failure it opens a popup offering restart or exit. On
 * success it records play time and lowest HP rate and clears the stage. It then either shows stage
 * rewards when a next stage exists, or clears the whole dungeon and opens the clear popup for its
 * type. The popup callbacks set up what follows: next stage reloads through Ready, next dungeon or
 * restart go through the outer FSM's Result state, and exit picks an out-game page. StateLeave
 * saves account data and resets the cached dungeon and flags.
 */
using System.Collections.Generic;
using Common;
using Common.UI;
using Utility;

namespace InGame.Rule
{
    public class ResultState : State<ResultState>
    {
        DungeonInfoGroup dungeon_info_group_;

        DungeonInfo dungeon_info_;

        StageInfo stage_info_;

        /// <summary>
        /// Record which clear branch ran, so OnExitGame knows whether to advance the selected stage
        /// or dungeon. Both reset in StateLeave.
        /// </summary>
        bool stage_cleared_ = false;
        bool dungeon_cleared_ = false;

        public override int Type { get { return (int)InGameRuleFSMType.Result; } }

        public override void StateActive()
        {
        }

        public override void StateEnter()
        {
            State<FSM.PlayState>.Instance.enablePause = false;

            // The group, its selected dungeon and that dungeon's selected stage are read in turn.
            // None is null-checked, so each must be present.
            dungeon_info_group_ = AccountInfo<DungeonInfoManager>.instance.GetDungeonInfoGroupBySelectedType();

            dungeon_info_ = dungeon_info_group_.selectedDungeonInfo;

            stage_info_ = dungeon_info_.selectedStageInfo;

            // A false isClear takes the fail branch, with no play record and no rewards.
            if (!InGameRule.instance.isClear)
            {
                UI.StageFailPopupUI failPopupUI = PopupUIManager<UI.PopupUIType, UI.PopupUI>.Instance.OpenPopupUI<UI.StageFailPopupUI>(UI.PopupUIType.StageFail, Params.empty);
                failPopupUI.onReplay = new UI.StageFailPopupUI.OnReplay(OnRestart);
                failPopupUI.onExitGame = new UI.StageFailPopupUI.OnExitGame(OnExitGame);
            }
            else
            {
                PlayRecord play_record = new PlayRecord();
                play_record.playTime = PlayRecordSystem.instance.playTime;
                play_record.minHpRate = PlayRecordSystem.instance.minHpRate;
          
                // The stage is cleared before the next-stage check, so that check runs on the
                // updated dungeon state.
                List<RewardInfo> reward_info_list = dungeon_info_.ClearStageBySelected(play_record);
                if (dungeon_info_.IsNextableStageInfoBySelected())
                {
                    // The result camera is switched only when a further stage follows.
                    ChangeStageCleareResultCamera();

                    stage_cleared_ = true;

                    UI.StageClearRewardPopupUI stageClearRewardUI = PopupUIManager<UI.PopupUIType, UI.PopupUI>.Instance.OpenPopupUI<UI.StageClearRewardPopupUI>(UI.PopupUIType.StageClearReward, new Params(new ParamsData[] { new ParamsData("reward_info_list", reward_info_list) }));
                    stageClearRewardUI.onExitGame = new UI.StageClearRewardPopupUI.OnExitGame(OnExitGame);
                    stageClearRewardUI.onNextStage = new UI.StageClearRewardPopupUI.OnNextStage(OnNextStage);
                }
                else
                {
                    // With no next stage, the whole dungeon is cleared through the group, and the
                    // popup receives the dungeon-clear rewards from that call.
                    List<RewardInfo> rewardInfoList = dungeon_info_group_.ClearDungeonBySelected();

                    dungeon_cleared_ = true;

                    // Normal and Infinity popups offer a next dungeon, Elite and Daily offer only
                    // exit, and any other type opens no popup.
                    switch (dungeon_info_.dungeonType)
                    {
                        case DungeonType.Normal:
                            {
                                UI.NormalDungeonClearPopupUI clearPopupUI = PopupUIManager<UI.PopupUIType, UI.PopupUI>.Instance.OpenPopupUI<UI.NormalDungeonClearPopupUI>(UI.PopupUIType.NormalDungeonClear, new Params(new ParamsData[] { new ParamsData("reward_info_list", rewardInfoList) }));
                                clearPopupUI.onNextDungeon = new UI.NormalDungeonClearPopupUI.OnNextDungeon(OnNextDungeon);
                                clearPopupUI.onExitGame = new UI.NormalDungeonClearPopupUI.OnExitGame(OnExitGame);
                            }
                            break;
                        case DungeonType.Elite:
                            {
                                UI.EliteDungeonClearPopupUI clearPopupUI = PopupUIManager<UI.PopupUIType, UI.PopupUI>.Instance.OpenPopupUI<UI.EliteDungeonClearPopupUI>(UI.PopupUIType.EliteDungeonClear, new Params(new ParamsData[] { new ParamsData("reward_info_list", rewardInfoList) }));
                                clearPopupUI.onExitGame = new UI.EliteDungeonClearPopupUI.OnExitGame(OnExitGame);
                            }
                            break;
                        case DungeonType.Daily:
                            {
                                UI.DailyDungeonClearPopupUI clearPopupUI = PopupUIManager<UI.PopupUIType, UI.PopupUI>.Instance.OpenPopupUI<UI.DailyDungeonClearPopupUI>(UI.PopupUIType.DailyDungeonClear, new Params(new ParamsData[] { new ParamsData("reward_info_list", rewardInfoList) }));
                                clearPopupUI.onExitGame = new UI.DailyDungeonClearPopupUI.OnExitGame(OnExitGame);
                            }
                            break;
                        case DungeonType.Infinity:
                            {
                                InfinityDungeonInfoGroup infinity_dungeon_module = dungeon_info_group_ as InfinityDungeonInfoGroup;

                                UI.InfinityDungeonClearPopupUI clearPopupUI = PopupUIManager<UI.PopupUIType, UI.PopupUI>.Instance.OpenPopupUI<UI.InfinityDungeonClearPopupUI>(UI.PopupUIType.InfinityDungeonClear, new Params(new ParamsData[] { new ParamsData("reward_info_list", rewardInfoList) }));
                                clearPopupUI.onNextDungeon = new UI.InfinityDungeonClearPopupUI.OnNextDungeon(OnNextDungeon);
                                clearPopupUI.onExitGame = new UI.InfinityDungeonClearPopupUI.OnExitGame(OnExitGame);
                            }
                            break;
                    }
                }
            }
        }

        public override void StateLeave()
        {
            // Account data is saved on every leave, whichever branch or callback ended the state.
            AccountInfoManager.instance.SaveToLocal();

            dungeon_info_group_ = null;
            dungeon_info_ = null;

            stage_cleared_ = false;
            dungeon_cleared_ = false;
        }

        public override void StateMoveFrame()
        {
        }

        /// <summary>
        /// Fades out over 0.5 seconds, then tears down the run and re-enters Ready in this same
        /// rule machine, which loads the selected stage again.
        /// </summary>
        public void ReplayGame()
        {
            FadeInOutUI.Instance.PlayFadeOut(0.5f, () => {

                DeactiveProperty();

                DestroyActorAll();

                // Remaining monster rewards are granted before the next Ready pass.
                MonsterRewardManager.instance.GainMonsterRewardImmediateAll();

                InGameRule.instance.SetNextState(InGameRuleFSMType.Ready);
            });
        }

        /// <summary>
        /// Same teardown as ReplayGame but without a fade. It hands control to the outer
        /// InGameFSM's Result state instead of Ready.
        /// </summary>
        public void RestartGame()
        {
            DeactiveProperty();

            DestroyActorAll();

            MonsterRewardManager.instance.GainMonsterRewardImmediateAll();

            FSM.InGameFSM.instance.SetNextState(FSM.InGameFSMType.Result);
        }

        void DestroyActorAll()
        {
            ActorManager.instance.DestroyAll();
        }

        void DeactiveProperty()
        {
            // Without a focus actor there is nothing to deactivate.
            PlayerActor player_actor = ActorManager.instance.focusActor;
            if (player_actor == null)
            {
                return;
            }

            player_actor.property.DeactivePropertyAll();
        }

        /// <summary>
        /// Aims the stage-clear camera at the Player spawn point of the stage's end group. It
        /// switches to that camera even when the controller or spawn point was missing and no
        /// target was set.
        /// </summary>
        void ChangeStageCleareResultCamera()
        {
            StageClearResultCameraController controller = CameraControllerManager.instance.GetStageClearResultCameraController();
            if (controller != null)
            {
                MapSpawnPoint spawn_point = MapSpawnManager.instance.GetSpawnPointByIndex(ActorType.Player, dungeon_info_.selectedStageInfo.endPlayerSpawnGroupID, (int)ActorSpawnPointIndex.Player);
                if (null != spawn_point)
                {
                    controller.targetPosition = (UnityEngine.Vector3)spawn_point;
                    controller.targetRotation = (UnityEngine.Quaternion)spawn_point;
                }
            }

            CameraControllerManager.instance.ChangeCameraControllerByType(CameraControllerType.StageClearResult);
        }

        /// <summary>
        /// The next stage is selected before ReplayGame, so the Ready state loads that stage.
        /// </summary>
        void OnNextStage()
        {
            dungeon_info_.SelectNextStageBySelected();

            ReplayGame();
        }

        /// <summary>
        /// Stops silently when no next dungeon can be selected or none is then selected. Otherwise
        /// it starts the new dungeon from its first stage.
        /// </summary>
        void OnNextDungeon()
        {
            if (!dungeon_info_group_.SelectNextDungeonBySelected())
            {
                return;
            }

            DungeonInfo dungeon_info = dungeon_info_group_.selectedDungeonInfo;
            if (dungeon_info == null)
            {
                return;
            }

            dungeon_info.SelectFirstStage();

            // Set before RestartGame moves the outer machine to Result, so the flag is in place
            // when that state runs.
            State<FSM.ResultState>.Instance.isRestartGame = true;

            RestartGame();
        }

        void OnRestart()
        {
            RestartGame();
        }

        /// <summary>
        /// Advances the selection only past a cleared stage or dungeon. After a failure both flags
        /// are false and nothing moves.
        /// </summary>
        void OnExitGame(OutGamePageType page_type)
        {
            if (stage_cleared_)
            {
                dungeon_info_.SelectNextStageIfClearSelected();
            }

            if (dungeon_cleared_)
            {
                dungeon_info_group_.SelectNextDungeonIfClearSelected();
            }

            MonoSingleton<OutGamePageNavigator>.instance.SetPageType(page_type);

            // For a non-tutorial dungeon opened on the Dungeon page, the dungeon type's enum name
            // becomes the sub type; for example, Elite gives "Elite".
            if (dungeon_info_.dungeonType != DungeonType.Tutorial && page_type == OutGamePageType.Dungeon)
            {
                MonoSingleton<OutGamePageNavigator>.instance.SetPageSubType(dungeon_info_.dungeonType.ToString());
            }

            State<FSM.ResultState>.Instance.isExitToOutGame = true;

            FSM.InGameFSM.instance.SetNextState(FSM.InGameFSMType.Result);
        }
    }
}
