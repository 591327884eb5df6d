/*
 * Calls PlayDissolve on an actor, passing the time value, and then finishes. It acts on entry when
 * delay is at most 0.001, or otherwise once OnUpdate's accumulated frame time reaches delay.
 * OnExit clears timer_ so that each entry waits the full delay.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using InGame;

namespace HutongGames.PlayMaker.Actions {
    [ActionCategory("EldeTec.Actor")]
    [Tooltip("Actor를 태우는 연출을 한다.")]
    public class PlayDissolveActor : FsmStateAction {
        [RequiredField]
        [UIHint(UIHint.Variable)]
        [Tooltip("ActorObject 변수")]
        [ObjectType(typeof(InGame.ActorObject))]
        public FsmObject actorObject;

        [Tooltip("대기 시간.")]
        public FsmFloat delay;

        [Tooltip("태우는 시간.")]
        public FsmFloat time;

        /// <summary>
        /// Seconds counted by OnUpdate. For example, with delay 0.5 at 60 frames per second the
        /// effect starts on about the 30th update.
        /// </summary>
        private float timer_;

        public override void Reset() {
            actorObject = null;
            delay = null;
            time = null;
        }

        public override void OnEnter()
        {
            if (0.001f >= delay.Value) {
                DoPlayDissolveActor();
                Finish();
            }
        }

        public override void OnUpdate () 
        {
            timer_ += UnityEngine.Time.deltaTime;
            if (timer_ >= delay.Value) {
                DoPlayDissolveActor();
                Finish();
            }
        }

        public override void OnExit () 
        {
            timer_ = 0.0f;
        }

        public void DoPlayDissolveActor()
        {
            // Both the ActorObject variable and its owner Actor must exist. Otherwise an error is
            // logged and nothing plays, but OnEnter or OnUpdate still finishes the action.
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

            actor.PlayDissolve(time.Value);
        }
    }
}
