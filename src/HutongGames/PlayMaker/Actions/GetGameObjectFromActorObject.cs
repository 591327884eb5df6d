/*
 * Stores the GameObject that carries the ActorObject found in actorObject into a GameObject
 * variable and finishes at once.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("GreenAction.Actor")]
	[Tooltip("ActorObject에서 GameObject를 얻어낸다.")]
	public class GetGameObjectFromActorObject : FsmStateAction
	{
        [Tooltip("ActorObject 변수")]
        [RequiredField]
        [UIHint(UIHint.Variable)]
        [ObjectType(typeof(InGame.ActorObject))]
        public FsmObject actorObject;

		[ActionSection("Result")]
		[Tooltip("ActorObject에서 얻어낸 GameObject를 저장 할 변수")]
		[RequiredField]
		[UIHint(UIHint.Variable)]
		[ObjectType(typeof(GameObject))]
		public FsmGameObject storeGameObject;

		public override void Reset()
		{
			actorObject = null;
			storeGameObject=null;
		}

		public override void OnEnter()
		{
			DoGetGameObjectFromActorObject();
			Finish();
		}

		public void DoGetGameObjectFromActorObject()
		{
            // Only the component is needed here, so an ActorObject without an owner still yields
            // its GameObject. A missing component logs an error and leaves storeGameObject
            // unchanged.
            InGame.ActorObject actor_object = actorObject.Value as InGame.ActorObject;
            if (null == actor_object)
            {
                LogError("null == actor_object");
                return;
            }
			
			storeGameObject.Value = actor_object.gameObject;
		}
	}
}
