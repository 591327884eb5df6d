/*
 * Copies one ability value of the actor behind actorObject into an int variable, a float variable
 * or both. It runs once, or on every update when everyFrame is set.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("GreenAction.Actor")]
	[Tooltip("Actor의 Ability 수치를 얻어온다.")]
	public class GetActorAbility : FsmStateAction
	{
        [Tooltip("ActorObject 변수")]
        [RequiredField]
        [UIHint(UIHint.Variable)]
        [ObjectType(typeof(InGame.ActorObject))]
        public FsmObject actorObject;

		[Tooltip("Actor 능력 타입")]
		public InGame.ActorAbilityType abilityType;

		[ActionSection("Result")]
		[Tooltip("Ability 값을 int형으로 받을 변수.")]
		public FsmInt storeIntValue;

		[Tooltip("Ability 값을 float형으로 받을 변수.")]
		public FsmFloat storeFloatValue;
		
		public bool everyFrame;

		public override void Reset()
		{
			actorObject = null;
			abilityType = InGame.ActorAbilityType.Hp;
			storeIntValue = null;
			storeFloatValue = null;
			everyFrame=false;
		}

		public override void OnEnter()
		{
			DoGetActorAbility();
			if(!everyFrame)
			{
				Finish();
			}
		}

		public override void OnUpdate()
		{
			DoGetActorAbility();
		}

		private void DoGetActorAbility()
		{
            // A missing ActorObject or owner logs an error and leaves both outputs unchanged for
            // this run.
            InGame.ActorObject actor_object = actorObject.Value as InGame.ActorObject;
            if(null == actor_object)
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
			
			// Both outputs read the same ability. If that value has a fraction, the int cast drops
			// it, so 12.7 stores 12 in the int variable and 12.7 in the float one.
			if(null != storeIntValue)
				storeIntValue.Value = (int)actor.ability.GetAbility(abilityType);
			if(null != storeFloatValue)
				storeFloatValue.Value = (float)actor.ability.GetAbility(abilityType);
		}
	}
}
