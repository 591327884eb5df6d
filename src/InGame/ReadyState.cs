/*
 * Prepares a round and hands control to Play. Global singletons are initialized only if they are
 * not yet, so entering again from Result skips them. Every in-game manager and system is
 * initialized on each entry, in a fixed order that ResultState.UnInitAll reverses. The state then
 * sets the background music, requests Play, and starts a fade out if FadeInOutUI reports isFadeIn.
 */
using UnityEngine;

using Utility;
using Common;
using Common.UI;

namespace InGame
{
    namespace FSM
    {
        public class ReadyState : State<ReadyState>
        {
            /// <summary>
            /// Sound name set in the inspector. If empty, the current background music is left
            /// unchanged.
            /// </summary>
            [SerializeField] private string bgm_name_ = string.Empty;

            //====================================================
            // State Override Methods
            //====================================================
            public override int Type { get { return (int)InGameFSMType.Ready; } }

            public override void StateActive()
            {
            }

            public override void StateEnter()
            {
                if(false == MonoSingleton<GameAssetDataManager>.instance.isInited)
                    MonoSingleton<GameAssetDataManager>.instance.Init();

                if(false == MonoSingleton<GameTableManager>.instance.isInited)
                    MonoSingleton<GameTableManager>.instance.Init();

                // DefaultSetting runs only with the first Init, not on later entries.
                if(false == MonoSingleton<AccountInfoManager>.instance.isInited)
                {
                    MonoSingleton<AccountInfoManager>.instance.Init();
                    MonoSingleton<AccountInfoManager>.instance.DefaultSetting();
                }

                if(false == MonoSingleton<NetworkAgent>.instance.isInited)
                {
                    MonoSingleton<NetworkAgent>.instance.Init();
                }

                if(false == MonoSingleton<AdvertisementManager>.instance.isInited)
                    MonoSingleton<AdvertisementManager>.instance.Init();

                if(false == MonoSingleton<IAPAgent>.instance.isInited)
                    MonoSingleton<IAPAgent>.instance.Init();

                // These run on every entry because ResultState uninitializes them before replaying
                // or leaving the scene.
                ActorManager.instance.Init();
                ActorControllerManager.instance.Init();
                CameraControllerManager.instance.Init();
                AttackManager.instance.Init();
                MonsterRewardManager.instance.Init();
                EffectManager.instance.Init();
                SkillSystem.instance.Init();
                ComboSystem.instance.Init();
                PotionSystem.instance.Init();
                PlayRecordSystem.instance.Init();
                ActorTargetingSystem.instance.Init();
                TutorialSystem.instance.Init();

                PlayBGM();
                // The transition is requested before the fade starts, and the fade callback does
                // nothing.
                InGameFSM.instance.SetNextState(InGameFSMType.Play);

                if(FadeInOutUI.Instance.isFadeIn == true)
                {
                    FadeInOutUI.Instance.PlayFadeOut(0f, ()=> {});
                }
            }

            public override void StateLeave()
            {
            }

            public override void StateMoveFrame()
            {
            }

            //====================================================
            // Local Methdos
            //====================================================
            private void PlayBGM()
            {
                if(true == string.IsNullOrEmpty(bgm_name_))
                    return;

                AudioClip audio = GameAssetData<SoundAssetData>.instance.GetSoundByName(bgm_name_);
                // A name with no matching clip also leaves the music unchanged.
                if(null == audio)
                    return;

                MonoSingleton<GameSound>.instance.bgmSoundClip = audio;
            }
        }

    } // namespace FSM

} // namespace InGame
