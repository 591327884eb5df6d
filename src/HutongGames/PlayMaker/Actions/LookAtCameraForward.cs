/*
 * Turns an actor to face the main camera's forward direction at the given speed, starting the turn
 * on entry and finishing at once.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("GreenAction.Actor")]
	[Tooltip("카메라 전방을 바라본다.")]
	public class LookAtCameraForward : FsmStateAction
	{
        [Tooltip("ActorObject 변수")]
        [RequiredField]
        [UIHint(UIHint.Variable)]
        [ObjectType(typeof(InGame.ActorObject))]
        public FsmObject actorObject;

		[Tooltip("Actor가 바라볼 때의 속도")]
		public FsmFloat speed;

		public override void Reset()
		{
			actorObject = null;
			speed=null;
		}

		public override void OnEnter()
		{
			DoLookAtTarget();
			Finish();
		}

		public void DoLookAtTarget()
		{
            InGame.ActorObject actor_object = actorObject.Value as InGame.ActorObject;
            if (null == actor_object)
            {
                LogError("null == actor_object");
                return;
            }
            InGame.Actor actor = actor_object.owner;
            if (actor == null)
            {
                LogError("null == actor");
                return;
            }
			// Camera.main is the first enabled camera tagged MainCamera. The actor faces the way
			// the camera points, not toward the camera itself.
			Transform cam_t = Camera.main.transform;
			actor.LookDir(cam_t.forward, speed.Value);
		}
	}
}
