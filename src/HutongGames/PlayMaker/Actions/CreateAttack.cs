/*
 * Once delay has passed, creates an attack through the attack manager for the actor in
 * actorObject, then finishes. The attack is built from attackObjectPath, attackType, position,
 * rotation and lifeTime, and is parented to a named bone when attachBone is set. The created
 * attack is kept so that OnExit can destroy it by unique ID when destroyOnExit is set. OnExit also
 * clears the timer for the next entry.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions {

    [ActionCategory("EldeTec.Actor")]
    [Tooltip("공격박스를 생성한다.")]
    public class CreateAttack : FsmStateAction
    {
		[RequiredField]
		[UIHint(UIHint.Variable)]
		[ObjectType(typeof(InGame.ActorObject))]
		[Tooltip("ActorObject 변수")]
		public FsmObject actorObject;

		[RequiredField]
		[Tooltip("AttackObject 이름")]
		public FsmString attackObjectPath;

		[Tooltip("공격 타입")]
		public InGame.AttackType attackType;

		[Tooltip("공격 박스가 생성되기 전 딜레이")]
		public FsmFloat delay;

		[Tooltip("공격 박스가 생성될 위치")]
		public FsmVector3 position;

		[Tooltip("공격 박스를 회전 시킬 값")]
		public FsmVector3 rotation;

		[Tooltip("공격 박스가 존재하는 시간")]
		public FsmFloat lifeTime;
  
		[Tooltip("본에 붙인다.")]
		public bool attachBone;

		[Tooltip("붙일 본 이름")]
		public FsmString boneName;

		[Tooltip("스테이트가 빠져나갈때 제거")]
		public bool destroyOnExit;

		/// <summary>
		/// Holds the last created attack until OnExit, so the state can remove it on exit.
		/// </summary>
		private InGame.Attack attack_;

		private float timer_;

        public override void Reset()
        {
			actorObject = null;
			attackObjectPath = null;
			attackType = InGame.AttackType.Normal;
			delay = null;
			position = null;
			lifeTime = null;
        }
		
        public override void OnEnter()
        {
			// Delays of 0.001 seconds or less create the attack on entry; otherwise OnUpdate adds
			// up deltaTime until the delay is reached.
			if (0.001f >= delay.Value) {
				DoCreateAttack();
				Finish();
            }
        }

        public override void OnUpdate()
        {
			timer_ += Time.deltaTime;
			if (timer_ >= delay.Value) {
				DoCreateAttack();
				Finish();
            }
        }

		public override void OnExit()
		{
			if (null != attack_ && destroyOnExit) {
				InGame.AttackManager.instance.DestroyAttack(attack_.uniqueID);
			}
			attack_ = null;
			timer_ = 0.0f;
		}

		public void DoCreateAttack()
		{
            InGame.ActorObject	actor_object = actorObject.Value as InGame.ActorObject;
            if (null == actor_object) {
				LogError("null == actor_object");
				return;
            }

			InGame.Actor actor = actor_object.owner;
			if (null == actor) {
				LogError("null == actor");
				return;
			}

			// With attachBone off, parent stays null.
			Transform	parent = null;
			if (attachBone) {
				parent = actor.GetBoneTransform(boneName.Value);
			}

			// rotation is read as Euler angles in degrees, so (0, 90, 0) turns the attack a
			// quarter turn about the Y axis.
			attack_ = InGame.AttackManager.instance.CreateAttack(actor, attackObjectPath.Value, attackType, parent, position.Value, Quaternion.Euler(rotation.Value), lifeTime.Value);
			if (null == attack_) {
				Finish();
			}
		}
    }
}
