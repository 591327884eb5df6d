/*
 * Runs the Play state of the in-game FSM and listens to the game page's events. Entering
 * initializes the rule and subscribes to rule-stage, reward, quest and avatar events; leaving
 * removes those handlers and uninitializes the rule. Each frame ticks the rule and then each
 * in-game system in a fixed order. Escape opens a pause dialog that freezes time until a choice is
 * made. Touch, skill and potion requests from the page are checked here before they reach the
 * camera, targeting, skills or potions.
 */
using UnityEngine;

using Common;
using Common.UI;
using Net;
using Utility;

using InGame.UI;

namespace InGame
{
    namespace FSM
    {
        public class PlayState : State<PlayState>, GamePageEventListener
        {
            private ThirdPersonCameraController camera_controller_         = null;
            /// <summary>
            /// InGameManager sets this false while a server error dialog is up, and OnPause then
            /// does nothing.
            /// </summary>
            private bool                        enable_pause_              = true;

            public bool enablePause
            {
                get
                {
                    return enable_pause_;
                }
                set
                {
                    enable_pause_ = value;
                }
            }

            //====================================================
            // State Override Methods
            //====================================================
            public override int Type { get { return (int)InGameFSMType.Play; } }

            public override void StateActive()
            {
            }

            public override void StateEnter()
            {
                InGameRule.instance.Init();
                InGameRule.instance.onChangedStage += OnChangedRuleState;

                // Cached for touch scrolling and cleared on leave; OnTouchEvent checks it for
                // null.
                camera_controller_ = CameraControllerManager.instance.GetThirdPersonCameraController();

                MonsterRewardManager.instance.onFailedGainItem += OnFailedGainItem;

                AccountInfo<QuestInfoManager>.instance.onCompleteQuest      += OnCompleteQuest;
                AccountInfo<AvatarInfoManager>.instance.onAvatarLevelUp     += OnAvatarLevelUp;
                AccountInfo<AvatarInfoManager>.instance.onAvatarChangeBattlePower += OnAvatarChangeBattlePower;
            }

            public override void StateLeave()
            {
                camera_controller_ = null;

                AccountInfo<QuestInfoManager>.instance.onCompleteQuest      -= OnCompleteQuest;

                AccountInfo<AvatarInfoManager>.instance.onAvatarLevelUp     -= OnAvatarLevelUp;
                AccountInfo<AvatarInfoManager>.instance.onAvatarChangeBattlePower -= OnAvatarChangeBattlePower;

                MonsterRewardManager.instance.onFailedGainItem -= OnFailedGainItem;

                InGameRule.instance.onChangedStage -= OnChangedRuleState;
                InGameRule.instance.UnInit();
            }

            public override void StateMoveFrame()
            {
                // The rule ticks before the systems, which run in the same order ReadyState
                // initializes them.
                InGameRule.instance.MoveFrame();

                ActorManager.instance.MoveFrame();
                ActorControllerManager.instance.MoveFrame();
                CameraControllerManager.instance.MoveFrame();
                AttackManager.instance.MoveFrame();
                MonsterRewardManager.instance.MoveFrame();
                EffectManager.instance.MoveFrame();
                SkillSystem.instance.MoveFrame();
                ComboSystem.instance.MoveFrame();
                PotionSystem.instance.MoveFrame();
                PlayRecordSystem.instance.MoveFrame();
                ActorTargetingSystem.instance.MoveFrame();
                TutorialSystem.instance.MoveFrame();

                if(Input.GetKeyDown(KeyCode.Escape)) OnPause();
            }

            //====================================================
            // Local EventListener
            //====================================================
            public void OnChangedRuleState(InGameRuleFSMType type)
            {
                // Play and TutorialPlay show the game page with this state as its listener. Result
                // and None hide the page. Any other stage leaves the page as it is.
                if(type == InGameRuleFSMType.Play
                || type == InGameRuleFSMType.TutorialPlay)
                {
                    PageUIManager<PageUIType, PageUI>.instance.ShowPage(PageUIType.Game, (PageEventListener)this);
                }
                else if(type == InGameRuleFSMType.Result
                || type == InGameRuleFSMType.None)
                {
                    PageUIManager<PageUIType, PageUI>.instance.HidePage();
                }
            }

            public void OnPause()
            {
                if(false == enable_pause_)
                    return;

                // Already frozen by an open pause dialog or confirm box.
                if(Time.timeScale == 0.0f)
                    return;

                // The previous scale is saved so every resume path restores it instead of forcing
                // 1.
                float backup_scale = Time.timeScale;
                Time.timeScale = 0.0f;

                // Tutorial mode shows an OK/Cancel box instead of the pause menu. OK leaves for
                // the lobby and Cancel resumes.
                if(InGameRule.instance.isTutorialMode)
                {
                    MessageBoxUI.instance.Show(StringTable.Get("KEY_TUTORIAL_20"), MessageBoxType.Ok_Cancel, "default");
                    MessageBoxUI.instance.onOKOnce += () =>
                    {
                        // Time is restored before the transition, so the Result state and scene
                        // change run at the saved speed.
                        Time.timeScale = backup_scale;

                        MonoSingleton<AccountInfoManager>.instance.isTutorialable = false;
                        MonoSingleton<OutGamePageNavigator>.instance.SetPageType(OutGamePageType.Lobby);
                        // With isExitToOutGame set, ResultState uninitializes the systems and
                        // loads the OutGame scene instead of replaying.
                        ResultState.Instance.isExitToOutGame = true;
                        InGameFSM.instance.SetNextState(InGameFSMType.Result);
                    };
                    MessageBoxUI.instance.onCancelOnce += () =>
                    {
                        Time.timeScale = backup_scale;
                    };
                }
                else
                {
                    PauseUI.instance.Show();
                    // The PauseUI callbacks are assigned with =, so each pause replaces the
                    // previous handlers instead of adding to them.
                    PauseUI.instance.onInventory = () =>
                    {
                        Time.timeScale = backup_scale;

                        // Same exit as the lobby path, but with the Inventory page type.
                        MonoSingleton<OutGamePageNavigator>.instance.SetPageType(OutGamePageType.Inventory);
                        ResultState.Instance.isExitToOutGame = true;
                        InGameFSM.instance.SetNextState(InGameFSMType.Result);
                    };
                    PauseUI.instance.onMainView = () =>
                    {
                        Time.timeScale = backup_scale;

                        MonoSingleton<OutGamePageNavigator>.instance.SetPageType(OutGamePageType.Lobby);
                        ResultState.Instance.isExitToOutGame = true;
                        InGameFSM.instance.SetNextState(InGameFSMType.Result);
                    };
                    // Only resumes at the saved time scale.
                    PauseUI.instance.onTryGame = () =>
                    {
                        Time.timeScale = backup_scale;
                    };
                }
            }

            public void OnTouchEvent(TouchEventType type, bool touched)
            {
                switch (type)
                {
                    case TouchEventType.Scroll:
                        // Scroll touches move the camera only if a controller was found on enter.
                        // Targeting touches go to the targeting system.
                        if (null != camera_controller_)
                            camera_controller_.TouchEvent(touched);
                        break;

                    case TouchEventType.Targeting:
                        ActorTargetingSystem.instance.TouchEvent(touched);
                        break;
                }
            }

            public void OnExecuteSkill(Skill skill)
            {
                // Checks run in order: learned, cooldown, activatable, enough MP. The first
                // failure drops the request with no feedback.
                if (false == skill.isLearned)
                    return;

                if (skill.isCoolTime)
                    return;

                if (false == skill.isActivate)
                    return;

                if(false == skill.isConsumableMp)
                    return;

                skill.Execute();
            }

            public void OnExecutePotion(Potion potion)
            {
                // Cooldown is checked first. isActivate then covers a missing owner, an empty
                // stack and a full HP or MP bar, depending on the potion.
                if (potion.isCoolTime)
                    return;

                if(false == potion.isActivate)
                    return;

                potion.Execute();
            }

            private void OnFailedGainItem(MonsterReward reward)
            {
                // A failed item pickup raises the full-inventory notice.
                MaxInventoryNoticeUI.instance.Notify();
            }

            private void OnCompleteQuest(QuestInfoGroup group, QuestInfo info)
            {
                // Quest, level-up and battle-power notices are all suppressed in tutorial mode.
                if(InGameRule.instance.isTutorialMode)
                    return;

                CompleteQuestNoticeUI.instance.Show(info);
            }

            private void OnAvatarLevelUp(AvatarInfo info, int prev_level)
            {
                if(InGameRule.instance.isTutorialMode)
                    return;

                AvatarLevelUpNoticeUI.instance.Show(info.level);
            }

            private void OnAvatarChangeBattlePower(AvatarInfo info, double prev_battle_power)
            {
                if(InGameRule.instance.isTutorialMode)
                    return;

                // The notice gets the old value from the event and the current value from the
                // avatar.
                BattlePowerNoticeUI.instance.Show(prev_battle_power, info.GetBattlePower());
            }
        }
    } // namespace FSM
} // namespace InGame
