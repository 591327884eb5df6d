/*
 * Once delay has passed, creates an effect through the effect manager for the actor in
 * actorObject, then finishes. The path, position, Euler rotation and lifeTime are passed through,
 * and the effect is parented to a named bone when attachBone is set. The created effect is kept so
 * that OnExit can destroy it by unique ID when destroyOnExit is set. OnExit also resets the timer.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions {

    [ActionCategory("EldeTec.Actor")]
    [Tooltip("Effect를 생성한다.")]
    public class CreateEffect : FsmStateAction
    {
		[RequiredField]
		[UIHint(UIHint.Variable)]
		[ObjectType(typeof(InGame.ActorObject))]
		[Tooltip("ActorObject 변수")]
		public FsmObject actorObject;

		[RequiredField]
		[Tooltip("AttackObject 이름")]
		public FsmString effectObjectPath;

		[Tooltip("생성되기 전 대기시간")]
		public FsmFloat delay;

		[Tooltip("생성할 위치")]
		public FsmVector3 position;

		[Tooltip("회전 시킬 값")]
		public FsmVector3 rotation;

		[Tooltip("지속 시간 (0 이하는 이팩트가 끝날 때)")]
		public FsmFloat lifeTime;
  
		[Tooltip("본에 붙인다.")]
		public bool attachBone;

		[Tooltip("붙일 본 이름")]
		public FsmString boneName;

		[Tooltip("스테이트가 빠져나갈때 제거")]
		public bool destroyOnExit;

		private InGame.Effect		effect_;
		private float				timer_;

        public override void Reset()
        {
			actorObject = null;
			effectObjectPath = null;
			delay = null;
			position = null;
			lifeTime = null;
        }
		
        public override void OnEnter()
        {
			// A delay of 0.001 seconds or less creates the effect on entry; a delay of 0.5 waits
			// until the deltaTime added in OnUpdate reaches at least 0.5.
			if (0.001f >= delay.Value) {
				DoCreateEffect();
				Finish();
            }
        }

        public override void OnUpdate()
        {
			timer_ += Time.deltaTime;
			if (timer_ >= delay.Value) {
				DoCreateEffect();
				Finish();
            }
        }

		public override void OnExit()
		{
			// Without destroyOnExit, the effect is left in place when the state exits.
			if (null != effect_ && destroyOnExit) {
				InGame.EffectManager.instance.DestroyEffect(effect_.uniqueID);
			}
			effect_ = null;
			timer_ = 0.0f;
		}

		public void DoCreateEffect()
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

			// lifeTime is passed on unchanged; this action does not itself interpret values of 0
			// or below.
			effect_ = InGame.EffectManager.instance.CreateEffect(actor, effectObjectPath.Value, parent, position.Value, Quaternion.Euler(rotation.Value), lifeTime.Value);
			if (null == effect_) {
				Finish();
			}
		}
    }
}
