/*
 * Reads the focus actor held by ActorManager and stores its ActorObject. It sends trueEvent when a
 * focus actor exists and falseEvent when none does.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("GreenAction.Actor")]
	[Tooltip("Actor를 찾는다.")]
	public class GetFocusPlayerActor : FsmStateAction
	{
		[ActionSection("Result")]
		[Tooltip("검색 된 Actor")]
		[RequiredField]
		[UIHint(UIHint.Variable)]
		[ObjectType(typeof(InGame.ActorObject))]
        public FsmObject storeFocusActorObject;

        [ActionSection("Result Event")]
		[Tooltip("몬스터는 찾았을 경우")]
		public FsmEvent trueEvent;
		
		[Tooltip("몬스터는 못 찾았을 경우")]
		public FsmEvent falseEvent;

		public bool everyFrame;

		public override void Reset()
		{
            storeFocusActorObject = null;
			trueEvent = null;
			falseEvent = null;
			everyFrame=false;
		}

		public override void OnEnter()
		{
			DoFindActor();
			if(!everyFrame)
			{
				Finish();
			}
		}

		public override void OnUpdate()
		{
			DoFindActor();
		}

		private void DoFindActor()
		{
			// With everyFrame set this runs on each update and sends one of the two events every
			// frame. When no focus actor exists, the stored variable keeps its previous value.
			InGame.Actor focused_player_actor = InGame.ActorManager.instance.focusActor;
			if(focused_player_actor != null)
			{
                storeFocusActorObject.Value = focused_player_actor.actorObject as Object;
				if(trueEvent != null)
					Fsm.Event(FsmEventTarget.Self, trueEvent);
			}
			else
			{
				if(falseEvent != null)
					Fsm.Event(FsmEventTarget.Self, falseEvent);
			}
		}
	}
}
