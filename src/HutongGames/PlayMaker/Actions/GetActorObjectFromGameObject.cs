/*
 * Stores the ActorObject component of the owner-default GameObject in an FSM variable and finishes
 * at once.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("GreenAction.Actor")]
	[Tooltip("GameObject에서 ActorObject를 얻는다.")]
	public class GetActorObjectFromGameObject : FsmStateAction
	{
		[Tooltip("게임 오브젝트")]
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
            GameObject go = Fsm.GetOwnerDefaultTarget(gameObject);
			
			if(null != go)
			{
                // If the GameObject has no ActorObject, the variable is overwritten with null. A
                // missing GameObject leaves the variable unchanged.
                storeActorObject.Value = go.GetComponent<InGame.ActorObject>() as Object;
			}
		}
	}
}
