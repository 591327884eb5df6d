/*
 * Calls PlayHitFlash on an actor with stayTime and fadeTime after delay seconds, and then
 * finishes. It acts in OnEnter when delay is at most 0.001, and otherwise once OnUpdate's
 * accumulated frame time reaches delay. OnExit clears timer_ for the next entry.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using InGame;

namespace HutongGames.PlayMaker.Actions {
    [ActionCategory("EldeTec.Actor")]
    [Tooltip("Actor를 태우는 연출을 한다.")]
    public class PlayHitFlash : FsmStateAction {
        [RequiredField]
        [UIHint(UIHint.Variable)]
        [Tooltip("ActorObject 변수")]
        [ObjectType(typeof(InGame.ActorObject))]
        public FsmObject actorObject;

        [Tooltip("대기 시간.")]
        public FsmFloat delay;

        [Tooltip("유지 시간")]
        public FsmFloat stayTime;

        [Tooltip("fade 시간")]
        public FsmFloat fadeTime;

        /// <summary>
        /// Seconds counted by OnUpdate since entry. Compared with delay.Value on every update.
        /// </summary>
        private float timer_;

        public override void Reset() {
            actorObject = null;
            delay = null;
            stayTime = null;
        }

        public override void OnEnter()
        {
            if (0.001f >= delay.Value) {
                DoPlayHitFlash();
                Finish();
            }
        }

        public override void OnUpdate () 
        {
            timer_ += UnityEngine.Time.deltaTime;
            if (timer_ >= delay.Value) {
                DoPlayHitFlash();
                Finish();
            }
        }

        public override void OnExit () 
        {
            timer_ = 0.0f;
        }

        public void DoPlayHitFlash()
        {
            // A missing ActorObject or owner Actor logs an error and skips the flash. The caller
            // still calls Finish.
            InGame.ActorObject actor_object = actorObject.Value as InGame.ActorObject;
            if (null == actor_object) {
                LogError("null == actor_object");

                return;
            }

            InGame.Actor actor = actor_object.owner;
            if (null == actor) {
                LogError("null == actor");

                return;
            }

            // Both durations are passed as plain floats read at this moment.
            actor.PlayHitFlash(stayTime.Value, fadeTime.Value);
        }
    }
}
