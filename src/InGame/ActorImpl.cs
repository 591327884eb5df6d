using UnityEngine;

namespace InGame {
	/// <summary>
	/// Base fighter logic shared by all actors: targeting, movement, damage, death, recovery and
	/// the events other systems listen to.
	/// </summary>
	public abstract class ActorImpl : Actor {
		// 유니크 아이디
		int unique_id_;
		// 생성 그룹 아이디
		int spawn_group_id_;
		// 생성 인덱스
		int spawn_index_;
		// 오브젝트
		ActorObject actor_object_;		
		// 타겟팅된 액터
		Actor target_actor_;
		// 마지막 공격한 액터
		Actor last_attack_actor_;
		// 마지막 데미지
		double last_damage_ = 0;
		// 전투 상태
		ActorConditionFlags condition_flags_;

		public abstract ActorType actorType { get; }
		public abstract string name { get; }
		public abstract GameObject controllerObject { get; }		

		public abstract int level { get; set; }

		public abstract double battlePower { get; }

		public delegate void OnReceiveStateEvent(Actor owner, ActorStateEventType event_type);
		public event OnReceiveStateEvent		onReceiveStateEvent		= null;

		public delegate void OnChangedAnimatorState(Actor owner, int name_hash);
		public event OnChangedAnimatorState		onChangedAnimatorState	= null;

		public event OnDamage					onDamage				= null;
		public event OnConsumeMp				onConsumeMp				= null;
		public event OnRecoveryHpRate			onRecoveryHpRate		= null;
		public event OnRecoveryMpRate			onRecoveryMpRate		= null;
		public event OnLived					onLived					= null;
		public event OnUnlived					onUnlived				= null;
		public event OnDestory					onDestroy				= null;

		public event OnTargeting				onTargeting				= null;
		public event OnTriggerEvent				onTriggerEvent			= null;

		ActorAbilityImpl ability_ = new ActorAbilityImpl();
		/// <summary>
		/// MinValue makes the first attack time check pass, since the elapsed time is then huge.
		/// </summary>
		System.DateTime last_attack_time_ = System.DateTime.MinValue;		
		/// <summary>
		/// 유니크 아이디
		/// </summary>
		public int uniqueID{ get{ return unique_id_; } set{ unique_id_ = value; }}
		/// <summary>
		/// 능력
		/// </summary>
		public ActorAbility ability{ get{ return ability_; }}
		/// <summary>
		/// 액터 오브젝트
		/// </summary>
		public ActorObject actorObject{ get{ return actor_object_; } set{ actor_object_ = value; }}
		/// <summary>
		/// 스폰 그룹 아이디
		/// </summary>
		public int spawnGroupID{ get{ return spawn_group_id_; } set{ spawn_group_id_ = value; }}
		/// <summary>
		/// 스폰 인덱스
		/// </summary>
		public int spawnIndex{ get{ return spawn_index_; } set{ spawn_index_ = value; }}
		/// <summary>
		/// 타겟팅 액터
		/// </summary>
		public Actor targetActor{ get{ return target_actor_; }}
		/// <summary>
		/// 타겟팅된 액터 거리
		/// </summary>
		public float targetActorDistance{ get { return (null != target_actor_) ? Vector3.Distance(position, target_actor_.position) : float.MaxValue; } }
		/// <summary>
		/// 직전 공격한 액터
		/// </summary>
		public Actor lastAttackActor{ get{ return last_attack_actor_; }}
		/// <summary>
		/// 직전 데미지
		/// </summary>
		public double lastDamage{ get{ return last_damage_; } }
		/// <summary>
		/// 직전 공격 시간
		/// </summary>
		public System.DateTime lastAttackTime{ get{ return last_attack_time_; }}
		/// <summary>
		/// 타겟팅이 되있는지
		/// </summary>		
		public bool isTargetedActor{ get{ return null != target_actor_; }}
		/// <summary>
		/// 타겟팅된 액터가 공격 가능한 거리인지
		/// </summary>
		public bool isAttackableTargetActor{ get{ return (null != target_actor_) && (ability_.attackRange >= targetActorDistance); } }
		/// <summary>
		/// 공격 가능한 시간인지
		/// </summary>
		public bool isAttackableTime { get { return System.TimeSpan.FromSeconds(ability_.attackSpeed) <= (Net.ServerDateTime.UtcNow - last_attack_time_); } }
		/// <summary>
		/// 이동 중인지 여부
		/// </summary>
		public bool isMoving{ get{ return actor_object_.isMoving; } }	
		/// <summary>
		/// 표시 여부
		/// </summary>
		public bool isShow{ get{ return actor_object_.isShow; } set{ actor_object_.isShow = value; } }
		/// <summary>
		/// 바라보는 방향 벡터
		/// </summary>
		public Vector3 forward { get { return actor_object_.forward; } }
		/// <summary>
		/// 타겟팅된 액터의 방향 벡터
		/// </summary>
		public Vector3 targetActorForward { 
			// With no target this falls back to the actor's own facing, so callers never get a
			// zero vector from a missing target.
			get { 
				return (null != target_actor_) ? Vector3.Normalize(target_actor_.position - position) : forward; 
			} 
		}
		/// <summary>
		/// 위치
		/// </summary>
		public Vector3 position{ 
			// Reads return zero or identity when no actor object is attached, but the setters
			// below dereference it and need it set.
			get { 
				return (null != actor_object_) ? actor_object_.position : Vector3.zero;
			} 
			set {
				actor_object_.position = value;
			}
		}
		/// <summary>
		/// 방향
		/// </summary>
		public Quaternion rotation {
			get {
				return (null != actor_object_) ? actor_object_.rotation : Quaternion.identity;
			}
			set {
				actor_object_.rotation = value;
			}
		}
		/// <summary>
		/// 액터의 중심 좌표
		/// </summary>
		public Vector3 centerPosition{ 
			get{ 
				// Centre is one unit and the head two units above the object's pivot, e.g. a pivot
				// at y 0 gives centre y 1 and head y 2.
				return (null != actor_object_) ? actor_object_.position + Vector3.up * 1f : Vector3.zero; 
			} 
		}
		/// <summary>
		/// 액터의 머리 좌표
		/// </summary>
		public Vector3 headPosition{ 
			get{ 
				return (null != actor_object_) ? actor_object_.position + Vector3.up * 2f : Vector3.zero;
			} 
		}

		/// <summary>
		/// 초기화
		/// </summary>
		public virtual void Init() {
			// Starts hidden; the actor only becomes visible once InitLiveActor runs.
			actor_object_.isShow = false;
			actor_object_.Init(this);
			// Ability values are pulled from the subclass through GetAbilityValue, so Init must
			// run before any ability lookup.
			ability_.onGetAbiltyValue = GetAbilityValue;
		}
		/// <summary>
		/// 해제화
		/// </summary>
		public virtual void UnInit() {
			// Listeners are told of destruction before the object and ability are torn down, so
			// they can still read them.
			if (null != onDestroy)
				onDestroy(this);

			actor_object_.UnInit();

			ability_.UnInit();
		}
		/// <summary>
		/// 액터 생성 초기화
		/// </summary>
		public virtual void InitLiveActor() {
			// Abilities are reset before spawning and showing, so onLived listeners see full,
			// fresh values.
			ability_.Init();

			SpawnToSpawnPoint();

			actor_object_.isShow = true;
			actor_object_.EnableController(true);

			if(null != onLived)
				onLived(this);
		}
		/// <summary>
		/// 액터 제거 해제
		/// </summary>
		public virtual void UnInitLiveActor() {
			actor_object_.EnableController(false);

			// Clearing references stops a dead or removed actor from keeping other actors
			// reachable through target or attacker links.
			target_actor_ = null;
			last_attack_actor_ = null;

			if (null != onUnlived)
				onUnlived(this);
		}
		/// <summary>
		/// 초당 프레임 루프
		/// </summary>
		public virtual void MoveFrame() {
			actor_object_.MoveFrame();
			
			// While dead, ability ticking stops, so no further regeneration happens.
			if(!HasCondition(ActorConditionFlags.Die))
				ability_.MoveFrame();
		}
		/// <summary>
		/// 능력치 갱신
		/// </summary>
		public void ResetAbility() {
			ability_.ResetAbility();
		}
		/// <summary>
		/// Mp 소모 가능한지 여부
		/// </summary>
		/// <param name="mp"></param>
		/// <returns></returns>
		public bool IsConsumableMp(int mp) { return ability_.mp >= mp; }
		/// <summary>
		/// 마나 소모
		/// </summary>
		/// <param name="mp"></param>
		public void ConsumeMp(int mp) {
			// Clamped at zero; consuming more than is left empties MP instead of going negative,
			// and the event still reports the requested amount.
			ability_.mp = Mathf.Max(0, ability_.mp - mp);

			if(null != onConsumeMp)
				onConsumeMp(this, mp);
		}
		// 조건 체크 /////////////////////////////////////////////////////////////////////////////////////////////////////////
		public bool HasCondition(ActorConditionFlags condition) { return condition_flags_.HasFlags(condition); }
		public void ActiveCondition(ActorConditionFlags condition) { condition_flags_ |= condition; }
		public void DeactiveCondition(ActorConditionFlags condition) { condition_flags_ &= ~condition; }
		// 상태 
		public void ChangeTargetActor(Actor target) {
			// Setting the same target again raises no onTargeting event.
			if (target_actor_ != target) {
				target_actor_ = target;

				if (null != target_actor_) {
					// The object follows the target's transform, so the target must have an actor
					// object attached.
					actor_object_.target = target_actor_.actorObject.transform;
				}
				else {
					actor_object_.target = null;
				}

				if (null != onTargeting)
					onTargeting(this, target_actor_);
			}
		}
		/// <summary>
		/// 이름으로 본 특정 본 오브젝트 트랜스폼을 얻어낸다.
		/// </summary>
		/// <param name="bone_name"></param>
		/// <returns></returns>
		public Transform GetBoneTransform(string bone_name) {
			return actor_object_.GetBoneTransform(bone_name);
		}
		/// <summary> 
		/// 상태 변경
		/// </summary>
		/// <param name="event_type"></param>
		public void SendStateEvent(ActorStateEventType event_type) {
			actor_object_.SetTrigger(event_type);

			if (null != onReceiveStateEvent)
				onReceiveStateEvent(this, event_type);
		}


		public void ChangeState(string state_name) {
			actor_object_.CrossFade(state_name);
		}



		public bool IsActiveState(string state_name){
			return actor_object_.IsActiveState(state_name);
		}

		/// <summary> 
		/// 타겟팅된 위치를 바라본다.
		/// </summary>
		/// <param name="target"></param>
		public void LookTarget(Vector3 target, float speed) {
			actor_object_.LookTarget(target, speed);
		}
		/// <summary>
		/// 방향을 바라본다.
		/// </summary>
		/// <param name="dir"></param>
		public void LookDir(Vector3 dir, float speed) {
			actor_object_.LookDir(dir, speed);
		}
		/// <summary>
		/// 타겟팅된 액터가 없을시 입력받은 타겟팅 대상을 타겟에 설정
		/// </summary>
		/// <param name="target_tm"></param>		
		public void SetTargetTM(Transform target_tm) {			
			// A direct transform target is only applied when no actor is targeted; an actor target
			// always wins.
			if (null == target_actor_) {
				actor_object_.target = target_tm;
			}			
		}
		/// <summary>
		/// 타겟팅된 위치로 실제 이동 시킨다-
		/// </summary>
		public void MoveToTarget() {
			if(!HasCondition(ActorConditionFlags.Die))
				actor_object_.Move();
		}
		/// <summary>
		/// 이동 정지
		/// </summary>
		public void StopMove() {
			actor_object_.StopMove();
		}
		/// <summary>
		/// 일정 시간 대시
		/// </summary>
		public void DashToTargetActor() {
			if(!HasCondition(ActorConditionFlags.Die))
				actor_object_.Dash();
		}
		/// <summary>
		/// 대시 중지
		/// </summary>
		public void StopDash() {
			actor_object_.StopDash();
		}
		/// <summary>
		/// 피격
		/// </summary>
		/// <param name="attacker"></param>
		/// <param name="damage_type"></param>
		/// <param name="damage"></param>
		public void Damage(Actor attacker, AttackType attack_type, ActorDamageType damage_type, double damage) {
			// The damage is truncated to int before subtracting and HP is clamped at zero, e.g. hp
			// 10 and damage 12.7 gives hp 0.
			ability_.hp = Mathf.Max(0, ability_.hp - (int)damage);

			last_damage_ = damage;
			last_attack_actor_ = attacker;

			// Reaching zero only triggers the death animation; the Die condition is set separately
			// by Kill.
			if (0 < ability_.hp) {
				if(attack_type == AttackType.Strong)
					actor_object_.SetTrigger(ActorStateEventType.STRONG_DAMAGE);
				else
					actor_object_.SetTrigger(ActorStateEventType.DAMAGE);
			}
			else {
				// die				
				actor_object_.SetTrigger(ActorStateEventType.DIE);
			}
			
			// Raised after HP and animation are updated, with the untruncated damage value.
			if (null != onDamage)
				onDamage(this, damage_type, damage);
		}
		/// <summary>
		/// 사망
		/// </summary>
		public void Kill() {
			// Marking Die first makes MoveFrame, MoveToTarget and DashToTargetActor ignore the
			// actor from here on.
			ActiveCondition(ActorConditionFlags.Die);
			ChangeTargetActor(null);
		}
		/// <summary>
		/// HP 지정 비율 회복
		/// </summary>
		/// <param name="rate"></param>
		/// <returns></returns>
		public int RecoveryHpRate(float rate) {
			// The ability decides the actual amount restored, which may be less than the rate
			// implies; listeners get that amount.
			int recovery = ability.RecoveryHpRate(rate);

			if (null != onRecoveryHpRate)
				onRecoveryHpRate(this, recovery);

			return recovery;
		}
		/// <summary>
		/// MP 지정 비율 회복
		/// </summary>
		/// <param name="rate"></param>
		/// <returns></returns>
		public int RecoveryMpRate(float rate) {
			int recovery = ability.RecoveryMpRate(rate);

			if (null != onRecoveryMpRate)
				onRecoveryMpRate(this, recovery);

			return recovery;
		}
		/// <summary>
		/// 직전 공격시간 기록
		/// </summary>
		public void RecordLastAttackTime() {
			// Server time is used here and in isAttackableTime, so both sides of the cooldown
			// compare the same clock.
			last_attack_time_ = Net.ServerDateTime.UtcNow;
		}
		/// <summary>
		/// 히트 플래쉬 재생
		/// </summary>
		/// <param name="stay_time"></param>
		/// <param name="fade_time"></param>
		public void PlayHitFlash(float stay_time, float fade_time) {
			actor_object_.PlayHitFlash(stay_time, fade_time);
		}
		/// <summary>
		/// 소멸 효과 재생
		/// </summary>
		/// <param name="time"></param>
		public void PlayDissolve(float time) {
			actor_object_.PlayDissolve(time);
		}
		/// <summary>
		/// 에니메이터 상태가 변경됨
		/// </summary>
		/// <param name="state_hash"></param>
		public void ChangedAnimatorState(int state_hash) {			
			if(null != onChangedAnimatorState)
				onChangedAnimatorState(this, state_hash);
		}
		/// <summary>
		/// 트리거 이벤트
		/// </summary>
		/// <param name="collider"></param>
		public void TriggerEvent(Collider collider) {
			if (null != onTriggerEvent)
				onTriggerEvent(this, collider);
		}
		/// <summary>
		/// 다른 액터가 사망한 메시지를 받음
		/// </summary>
		/// <param name="actor"></param>
		public void OnUnlivedActor(Actor actor) {
			// Drops references to an actor that left play, going through ChangeTargetActor so
			// onTargeting fires with null.
			if (null != target_actor_ && target_actor_ == actor) {
				ChangeTargetActor(null);
			}

			if (null != last_attack_actor_ && last_attack_actor_ == actor) {
				last_attack_actor_ = null;
			}
		}
		/// <summary>
		/// 스폰 위치로 이동
		/// </summary>
		public abstract void SpawnToSpawnPoint();
		/// <summary>
		/// 능력치 값
		/// </summary>
		/// <param name="ability_type"></param>
		/// <returns></returns>
		public abstract double GetAbilityValue(Common.AbilityType ability_type);

		public delegate void OnDamage(Actor owner, ActorDamageType damage_type, double damage);
		public delegate void OnConsumeMp(Actor owner, int value);
		public delegate void OnRecoveryHpRate(Actor owner, int value);
		public delegate void OnRecoveryMpRate(Actor owner, int value);
		public delegate void OnLived(Actor owner);
		public delegate void OnUnlived(Actor onwer);
		public delegate void OnDestory(Actor owner);
		public delegate void OnTargeting(Actor owner, Actor target);
		public delegate void OnTriggerEvent(Actor onwer, Collider collider);
	}
}
