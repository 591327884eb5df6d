/*
 * Plays a named sound effect through the game sound singleton after a delay. It can pick the name
 * at random from a string array and can repeat. The name is fixed once in OnEnter. The first play
 * waits delay seconds, and each later play waits loopDelay, because delay_ is switched after every
 * play. Without isLoop the action finishes after the first play, and OnExit can stop FX sounds.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using InGame;

namespace HutongGames.PlayMaker.Actions {
    [ActionCategory("EldeTec.Actor")]
    [Tooltip("게임 효과음을 실행 시킵니다.")]
    public class PlayGameFXSound : FsmStateAction {
        [RequiredField]
        [Tooltip("효과 사운드 키")]
        public FsmString soundKey;

        [Tooltip("효과 사운드 딜레이")]
        public FsmFloat delay;

        [Tooltip("랜덤 플레이 플래그")]
        public FsmBool isRandomPlay;

        [UIHint(UIHint.Variable)]
        [Tooltip("랜덤 플레이 리스트")]
        [VariableType(VariableType.String)]
        public FsmArray soundNameArray;

        [Tooltip("루프 플레이 플래그")]
        public FsmBool isLoop;

        [Tooltip("루프 플레이 딜레이")]
        public FsmFloat loopDelay;

        [Tooltip("스테이트 종료시 스탑플래그")]
        public FsmBool isExit;

        private float timer_;

        /// <summary>
        /// The wait before the next play. It starts as delay and then becomes loopDelay; with delay
        /// 1 and loopDelay 2, plays happen at about 1, 3 and 5 seconds.
        /// </summary>
        private float delay_;

        private string sound_name_ = string.Empty;

        public override void Reset() {
            soundKey = null;
            delay = null;
            isRandomPlay = null;
            loopDelay = null;
            isExit = null;
        }

        public override void OnEnter()
        {
            if (true == isRandomPlay.Value) {
                sound_name_ = GetSoundNameByRandom();
            }
            else {
                sound_name_ = soundKey.Value;
            }

            delay_ = delay.Value;

            if (0.001f >= delay_) {
                Common.GameSound.instance.PlayFXSound(sound_name_);

                delay_ = loopDelay.Value;

                if (false == isLoop.Value) {
                    Finish();
                }
            }
        }

        public override void OnUpdate () 
        {
            timer_ += UnityEngine.Time.deltaTime;
            if (timer_ >= delay_) {
                Common.GameSound.instance.PlayFXSound(sound_name_);

                delay_ = loopDelay.Value;

                // Restarting the count after each play means loopDelay is measured between plays,
                // not from entry.
                timer_ = 0.0f;

                if (false == isLoop.Value) {
                    Finish();
                }
            }

        }

        public override void OnExit () 
        {
            // StopFxSound takes no sound name, so it is not limited to the sound started here.
            if (true == isExit.Value) {
                Common.GameSound.instance.StopFxSound();
            }

            timer_ = 0.0f;

            sound_name_ = string.Empty;
        }

        public string GetSoundNameByRandom()
        {
            // An empty array, or one that does not hold strings, gives an empty name, and that
            // name is passed to PlayFXSound as it is.
            if (0 >= soundNameArray.Length) {
                return string.Empty;
            }
            
            if (soundNameArray.TypeConstraint != VariableType.String) {
                return string.Empty;
            }

            // Random.Range with int arguments excludes its upper bound, so the index runs from 0
            // to Length - 1.
            return soundNameArray.stringValues[UnityEngine.Random.Range(0, soundNameArray.Length)];
        }
    }
}
