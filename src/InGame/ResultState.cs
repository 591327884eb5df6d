/*
 * Ends a round. On entry the exit flags are checked in order: CI, then OutGame, then restart. The
 * first one set uninitializes every in-game system and loads that scene. With none set, the screen
 * fades out over 0.5 seconds, then the systems are uninitialized, unused assets unloaded, the page
 * hidden and the FSM sent back to Ready for another round in the same scene.
 */
using UnityEngine;

using Utility;
using Common.UI;
using Common;

using InGame.UI;

namespace InGame
{
    namespace FSM
    {
        public class ResultState : State<ResultState>
        {
            /// <summary>
            /// InGameManager sets this after a server error that is not critical.
            /// </summary>
            private bool exit_to_ci_    = false;
            /// <summary>
            /// Set by the PauseUI exits and the tutorial OK path in PlayState.
            /// </summary>
            private bool exit_to_outgame_   = false;
            private bool restart_game_   = false;

            public bool isExitToCI
            {
                get
                {
                    return exit_to_ci_;
                }
                set
                {
                    exit_to_ci_ = value;
                }
            }

            public bool isExitToOutGame
            {
                get
                {
                    return exit_to_outgame_;
                }
                set
                {
                    exit_to_outgame_ = value;
                }
            }

            public bool isRestartGame
            {
                get
                {
                    return restart_game_;
                }
                set
                {
                    restart_game_ = value;
                }
            }

            //====================================================
            // State Override Methods
            //====================================================
            public override int Type { get { return (int)InGameFSMType.Result; } }

            public override void StateActive()
            {
            }

            public override void StateEnter()
            {
                if(exit_to_ci_)
                {
                    UnInitAll();
                    MonoSingleton<SceneManager>.instance.ChangeMainScene("CI", false);
                    return;
                }
                else if(exit_to_outgame_)
                {
                    UnInitAll();
                    MonoSingleton<SceneManager>.instance.ChangeMainScene("OutGame", true);
                    return;
                }
                else if(restart_game_)
                {
                    UnInitAll();
                    MonoSingleton<SceneManager>.instance.ChangeMainScene("InGame", true);
                    return;
                }

                // Teardown runs in the fade's completion callback, not right away.
                FadeInOutUI.Instance.PlayFadeOut(0.5f, ()=> {
                    UnInitAll();

                    // Unloading comes after UnInitAll, so assets the systems released can be
                    // freed.
                    Resources.UnloadUnusedAssets();

                    PageUIManager<PageUIType, PageUI>.instance.HidePage();

                    // Ready initializes again the systems just torn down.
                    InGameFSM.instance.SetNextState(InGameFSMType.Ready);
                });
            }

            public override void StateLeave()
            {
            }

            public override void StateMoveFrame()
            {
            }

            /// <summary>
            /// Reverses ReadyState's initialization order, ending with ActorManager. The BGM clip
            /// is cleared so the next Ready can set its own.
            /// </summary>
            public void UnInitAll()
            {
                TutorialSystem.instance.UnInit();
                ActorTargetingSystem.instance.UnInit();
                PlayRecordSystem.instance.UnInit();
                PotionSystem.instance.UnInit();
                ComboSystem.instance.UnInit();
                SkillSystem.instance.UnInit();
                EffectManager.instance.UnInit();
                MonsterRewardManager.instance.UnInit();
                AttackManager.instance.UnInit();
                CameraControllerManager.instance.UnInit();
                ActorControllerManager.instance.UnInit();
                ActorManager.instance.UnInit();

                MonoSingleton<GameSound>.instance.bgmSoundClip = null;
            }

        }
    } // namespace FSM

} // namespace InGame
