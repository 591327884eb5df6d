/*
 * Gives an actor a Transform as its target through SetTargetTM, once on entry, and then finishes.
 * The ActorObject, its owner Actor and the Transform are checked in that order. The first one that
 * is missing logs an error, and the actor is left unchanged.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using InGame;

namespace HutongGames.PlayMaker.Actions {

    [ActionCategory("EldeTec.Actor")]
    [Tooltip("Actor에 TargetTM을 지정한다.")]
    public class SetTargetTM : FsmStateAction {
        [RequiredField]
        [UIHint(UIHint.Variable)]
        [Tooltip("ActorObject 변수")]
        [ObjectType(typeof(InGame.ActorObject))]
        public FsmObject actorObject;

        [UIHint(UIHint.Variable)]
        [Tooltip("Target TM 변수")]
        [ObjectType(typeof(Transform))]
        public FsmObject targetTM;

        public override void Reset() {
            actorObject = null;
            targetTM = null;
        }

        public override void OnEnter()
        {
            DoSetTargetPosition();

            Finish();
        }

        public override void OnUpdate () 
        {
        }

        public void DoSetTargetPosition()
        {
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

            // The editor restricts this FsmObject to Transform, and the as cast yields null for
            // any other object. A null result is handled as missing.
            Transform target_tm = targetTM.Value as Transform;
            if (null == target_tm) {
                LogError("null == target_tm");
                return;
            }

            actor.SetTargetTM(target_tm);
        }

    }
}
