/*
 * Starts path-finding movement of an actor toward its target and finishes at once. The Actor is
 * kept in actor_ so that OnExit can call StopMove on it and clear it when the FSM leaves the
 * state.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using InGame;

namespace HutongGames.PlayMaker.Actions {

    [Tooltip("Actor를 목표 위치로 길을 찾아 이동 시킵니다.")]
    [ActionCategory("EldeTec.Actor")]
    public class MoveToTarget : FsmStateAction {
        [RequiredField]
        [UIHint(UIHint.Variable)]
        [Tooltip("ActorObject 변수")]
        [ObjectType(typeof(InGame.ActorObject))]
        public FsmObject actorObject;

        /// <summary>
        /// Set by DoMoveToTarget and cleared by OnExit. OnExit stops movement only when this field
        /// is non-null.
        /// </summary>
        private InGame.Actor actor_;

        public override void Reset() {
            actorObject = null;
        }

        public override void OnEnter()
        {
            DoMoveToTarget();
            Finish();
        }

        public override void OnUpdate () 
        {
        }

        public override void OnExit () 
        {
            if (null != actor_) {
                actor_.StopMove();
                actor_ = null;
            }
        }

        private void DoMoveToTarget()
        {
            InGame.ActorObject actor_object = actorObject.Value as InGame.ActorObject;
            if (null == actor_object) {
                LogError("null == actor_object");

                return;
            }

            // Stored before the null check so that OnExit stops the same actor that was told to
            // move. When the ActorObject is missing, actor_ keeps the null left by the last
            // OnExit.
            actor_ = actor_object.owner;
            if (null == actor_) {
                LogError("null == actor");

                return;
            }

            actor_.MoveToTarget();
        }
    }
}
