/*
 * Finds the ActorControllerObject on the owner-default GameObject, takes the target actor of that
 * controller's owner, stores the target's ActorObject and finishes at once.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("GreenAction.Actor")]
	[Tooltip("콘트롤러 오브젝트에서 Target한 ActorObject를 얻는다.")]
	public class GetActorObjectFromController : FsmStateAction
	{
		[Tooltip("콘트롤러 오브젝트")]
		[RequiredField]
		public FsmOwnerDefault gameObject;

		[ActionSection("Result")]
		[Tooltip("ActorObject를 저장 할 변수")]
		[RequiredField]
		[UIHint(UIHint.Variable)]
		[ObjectType(typeof(InGame.ActorObject))]
		public FsmObject storeActorObject;

		public override void Reset()
		{
			gameObject = null;
			storeActorObject=null;
		}

		public override void OnEnter()
		{
			DoGetActorObject();
			Finish();
		}

		private void DoGetActorObject()
		{
            // GetOwnerDefaultTarget yields either the FSM's own GameObject or the one specified in
            // gameObject.
            GameObject go = Fsm.GetOwnerDefaultTarget(gameObject);
			
			if(null != go)
			{
                InGame.ActorControllerObject ctrl = go.GetComponent<InGame.ActorControllerObject>();
				if(null != ctrl)
				{
                    InGame.Actor target_actor = ctrl.owner.targetActor;
                    // With no GameObject, no controller or no current target, storeActorObject
                    // keeps its previous value.
                    if (null != target_actor)
                    {
                        storeActorObject.Value = target_actor.actorObject as UnityEngine.Object;
                    }
				}
			}
		}
	}
}
