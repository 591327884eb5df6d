/*
 * Starts the actor in actorObject dashing toward its target on entry and finishes at once. It
 * keeps the actor so that OnExit can stop its movement when the state is left.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions {
	[ActionCategory("EldeTec.Actor")]
	[Tooltip("Actor를 목표 캐릭터로 Dash 시킵니다.")]
	public class DashToTarget : FsmStateAction
	{
		[RequiredField]
		[UIHint(UIHint.Variable)]
		[ObjectType(typeof(InGame.ActorObject))]
		[Tooltip("ActorObject 변수")]
		public FsmObject actorObject;

		/// <summary>
		/// Kept after Finish, because OnExit needs it to call StopMove.
		/// </summary>
		private InGame.Actor actor_;

		public override void Reset()
		{
			actorObject = null;
		}

		public override void OnEnter()
		{
			DoDashToTarget();
			Finish();
		}

		public override void OnUpdate()
		{
		}

		public override void OnExit()
		{
			// StopMove runs only if an owner was found on entry; the reference is then cleared.
			if (null != actor_)	{
				actor_.StopMove();
				actor_ = null;
			}
		}

		private void DoDashToTarget()
		{
            InGame.ActorObject	actor_object = actorObject.Value as InGame.ActorObject;
            if (null == actor_object) {
				LogError("null == actor_object");
				return;
            }

			actor_ = actor_object.owner;
			if (null == actor_) {
				LogError("null == actor");
				return;
			}

			actor_.DashToTargetActor();
		}
	}
}
