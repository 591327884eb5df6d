using System.Collections.Generic;
using UnityEngine;

namespace InGame
{
	/*
	 * @brief 스킬 인터페이스
	 */
	public interface Skill
	{
		int skillID						{ get; set; }				// 스킬 ID
		int skillLevel					{ get; }					// 스킬 레벨
		bool isTutorialMode				{ get; }					// 튜토리얼 모드 확인
		Common.SkillInfo skillInfo		{ get; }					// 스킬 정보
		Common.SkillTableData skillTableData { get; }				// 스킬 테이블 정보
		Common.SkillLevelTableData skillLevelTableData { get; }		// 스킬 레벨 테이블 정보
		Common.SkillType skillType		{ get; }					// 스킬 타입
		bool isLearned					{ get; }					// 스킬 습득 여부
		bool isConsumableMp				{ get; }					// 소비 마나 가능 여부
		bool isActivate					{ get; }					// 스킬 사용 가능 여부
		int	slotNumber					{ get; }					// 스킬 슬롯 번호
		bool isCoolTime					{ get; }					// 쿨타임 여부
		float leftCoolTime				{ get; }					// 쿨타임 시간
		float leftCoolTimeRate			{ get; }					// 쿨타임 비율(0.0 ~ 1.0)
		Texture iconTexture				{ get; }					// 스킬 아이콘
		PlayerActor owner				{ get; }					// 스킬 소유자

		void Init(PlayerActor owner);								// 초기화
		void UnInit();												// 해제
		void Execute();												// 실행
	}

	/*
	 * @brief 스킬 구현 추상 클래스
	 */
	public abstract class SkillImpl : Skill
	{
		public delegate void OnExecute(Skill skill);
		public event OnExecute onExecute;

		private PlayerActor owner_;										
		private int skill_id_;						// 스킬 ID
		private float cooltime_timer_;				// 쿨타임 체크 시간
		private bool apply_skill_;					// 스킬 적용 여부
		private bool tutorial_mode_;				// 튜토리얼 모드 확인
		private Common.SkillInfo skill_info_;		// 스킬 정보
		private Common.SkillTableData skill_table_data_;		// 스킬 테이블 정보
		private Common.SkillLevelTableData skill_level_table_data_;		// 스킬 레벨 테이블 정보

		// 스킬 사용 가능 여부
		public abstract bool isActivate
		{
			get;
		}

		public PlayerActor owner
		{
			get { return owner_; }
		}
		// 스킬 ID
		public int skillID
		{
			get { return skill_id_; }
			set { skill_id_ = value; }
		}
		// 스킬 레벨
		public int skillLevel
		{
			// Tutorial mode ignores the account's stored level and always reports 25, so a skill
			// the account never learned still counts as learned there.
			get { return (isTutorialMode == false) ? skillInfo.level : 25; }
		}
		// 튜토리얼 모드 확인
		public bool isTutorialMode
		{
			get { return tutorial_mode_; }
			set { tutorial_mode_ = value; }
		}
		// 스킬 정보
		public Common.SkillInfo skillInfo
		{
			get 
			{
				// Looked up once on first access and kept, so later changes to the account's skill
				// info are not picked up by this instance.
				if (skill_info_ == null)
				{
					skill_info_ = Common.AccountInfo<Common.SkillInfoManager>.instance.GetSkillInfoByID(skill_id_);
				}

				return skill_info_;
			}
		}
		// 스킬 테이블 정보
		public Common.SkillTableData skillTableData
		{
			get
			{
				if (skill_table_data_ == null)
				{
					skill_table_data_ = Common.GameTable<Common.SkillTableDataManager>.instance.GetSkillTableDataByID(skill_id_);
				}

				return skill_table_data_;
			}
		}
		// 스킬 레벨 테이블 정보
		public Common.SkillLevelTableData skillLevelTableData
		{
			get
			{
				if (skill_level_table_data_ == null)
				{
					// Cached with the level in force on first access; turning tutorial mode on
					// after this leaves the old level's row (cost, etc.) in place.
					skill_level_table_data_ = Common.GameTable<Common.SkillLevelTableDataManager>.instance.GetSkillLevelTableDataByIDAndLevel( skillTableData.skillLevelDataID, skillLevel);
				}

				return skill_level_table_data_;
			}
		}
		// 스킬 타입
		public Common.SkillType skillType
		{
			get { return skillTableData.skillType; }
		}
		// 스킬 습득 여부
		public bool isLearned
		{
			get { return (skillLevel > 0) ? true : false; }
		}
		// 소비 마나 가능 여부
		public bool isConsumableMp
		{
			get { return owner_.IsConsumableMp(skillLevelTableData.costMp); }
		}
		// 스킬 슬롯 번호
		public int slotNumber
		{
			get { return skillTableData.slotNumber; }
		}
		// 쿨타임 여부
		public bool isCoolTime
		{ 
			// The timer counts up from zero after use; once it reaches the table cool time the
			// skill is ready. Example: coolTime 3, timer 1.2 gives isCoolTime true and
			// leftCoolTime 1.8.
			get { return (cooltime_timer_ < skillTableData.coolTime) ? true : false; } 
		}
		// 쿨타임 시간
		public float leftCoolTime
		{
			get { return Mathf.Max(0.0f, skillTableData.coolTime - cooltime_timer_); }
		}
		// 쿨타임 비율(0.0 ~ 1.0)
		public float leftCoolTimeRate
		{
			// Goes from 1 right after use down to 0 when ready. Example: timer 1.2 of coolTime 3
			// gives 1 - 0.4 = 0.6.
			get { return 1 - Mathf.Min(1, (cooltime_timer_ / skillTableData.coolTime)); }
		}
		//스킬 아이콘
		public Texture iconTexture
		{
			get { return skillTableData.iconTexture; }
		}

		/*
		 * @brief 초기화
		 */
		public virtual void Init(PlayerActor owner)
		{
			owner_ = owner;
			// Starting the timer at the full cool time makes a newly initialised skill ready at
			// once instead of waiting out a cool time.
			cooltime_timer_ = skillTableData.coolTime;

			// Every skill listens to all actors' state changes; the handler filters by owner.
			ActorManager.instance.onChangedAnimatorState += OnChangedAnimatorState;
		}

		/*
		 * @brief 해제
		 */
		public virtual void UnInit()
		{
			// Must pair with the subscription in Init, or re-initialising would register the
			// handler twice and apply effects twice.
			ActorManager.instance.onChangedAnimatorState -= OnChangedAnimatorState;
			owner_ = null;
		}

		/*
		 * @brief 스킬 계산
		 */
		public virtual void MoveFrame()
		{
			// The timer stops at the cool time, so it does not grow without bound while the skill
			// sits ready.
			if (isCoolTime == true)
			{
				cooltime_timer_ += Time.deltaTime;
			}
		}

		/*
		 * @brief 실행
		 */
		public virtual void Execute()
		{
			if (onExecute != null)
			{
				onExecute(this);
			}
		}

		/*
		 * @brief 액터의 State 변경 시
		 */
		public void OnChangedAnimatorState(Actor actor, int name_hash)
		{
			if (owner_ == null || owner_ != actor)
			{
				return;
			}

			// Any of the base state or its _Begin, _Stay or _End variants counts as the skill
			// playing, so a multi-part animation is treated as one use.
			if (Animator.StringToHash(skillInfo.skillTableData.animatorStateName) == name_hash ||
				Animator.StringToHash(string.Format("{0}_Begin", skillInfo.skillTableData.animatorStateName)) == name_hash ||
				Animator.StringToHash(string.Format("{0}_Stay", skillInfo.skillTableData.animatorStateName)) == name_hash ||
				Animator.StringToHash(string.Format("{0}_End", skillInfo.skillTableData.animatorStateName)) == name_hash)
			{
				// The flag makes cost, cool time and ability apply once per playthrough, even
				// though every sub-state change of the same skill lands here again.
				if (apply_skill_ == false)
				{
					cooltime_timer_ = 0.0f;
					owner.ConsumeMp(skillLevelTableData.costMp);
					owner.ApplySkillAbility(skillInfo);
					apply_skill_ = true;
				}
			}
			else
			{
				// Any other state ends the use: the flag resets for the next use and the ability
				// is removed. This runs on every non-matching state change of the owner.
				apply_skill_ = false;
				owner.UnapplySkillAbility(skillInfo);
			}
		}
	}

	/*
	* @brief 스킬 슬롯 인터페이스
	*/
	public interface SkillSlot
	{
		int	slotNumber				{ get; }					// 스킬 슬롯 번호
		Skill activedSkill			{ get; }					// 실행 중인 스킬
		SkillSlotImpl.OnChangedActiveSkill onChangedActiveSkill { get; set; }	// 실행 중인 스킬 변경 이벤트

		int GetCountOfSkill();									// 슬롯에 종속된 스킬 개수
		Skill GetSkillByIndex(int index);						// 슬롯에 종속된 스킬
	}

	/*
	 * @brief 스킬 슬롯 구현 클래스
	 */
	public class SkillSlotImpl : SkillSlot
	{
		public delegate void OnChangedActiveSkill(Skill skill);
		public OnChangedActiveSkill onChangedActiveSkill { get; set; }

		private int slot_number_;
		private SkillImpl actived_skill_;
		private List<SkillImpl> skill_list_ = new List<SkillImpl>();

		/*
		 * @brief 스킬 슬롯 번호
		 */
		public int slotNumber
		{
			get { return slot_number_; }
			set { slot_number_ = value; }
		}

		/*
		 * @brief 실행 중인 스킬
		 */
		public Skill activedSkill
		{
			get { return actived_skill_; }
		}

		/*
		 * @brief 초기화
		 */
		public void Init()
		{

		}

		/*
		 * @brief 해제
		 */
		public void UnInit()
		{
			skill_list_.Clear();
			actived_skill_ = null;
		}

		/*
		 * @brief 스킬 계산
		 */
		public void MoveFrame()
		{
			SkillImpl new_actived_skill = null;

			foreach (SkillImpl skill in skill_list_)
			{
				skill.MoveFrame();

				// When several skills in the slot are usable, the last one in list order wins.
				if (skill.isActivate == true)
				{
					new_actived_skill = skill;
				}
			}

			// Relies on AddSkill having set actived_skill_; the first skill added becomes active
			// until another one qualifies.
			if (new_actived_skill != null && actived_skill_.skillID != new_actived_skill.skillID)
			{
				actived_skill_ = new_actived_skill;

				if (onChangedActiveSkill != null)
				{
					onChangedActiveSkill(actived_skill_);
				}
			}
		}

		/*
		 * @brief 슬롯에 종속된 스킬 개수
		 */
		public int GetCountOfSkill()
		{
			return skill_list_.Count;
		}

		/*
		 * @brief 슬롯에 종속된 스킬
		 */
		public Skill GetSkillByIndex(int index)
		{
			// Only the upper bound is checked; a negative index is passed straight to the list.
			if (index < skill_list_.Count)
			{
				return skill_list_[index];
			}

			return null;
		}

		/*
		 * @brief 스킬을 추가함
		 */
		public void AddSkill(SkillImpl skill)
		{
			skill_list_.Add (skill);

			// Seeds the slot with its first skill so MoveFrame always has an active skill to
			// compare against.
			if (actived_skill_ == null)
			{
				actived_skill_ = skill;
			}
		}
	}

	/*
	 * @brief 스킬 시스템
	 */
	public class SkillSystem : MonoBehaviour
	{
		public static SkillSystem instance;
		public delegate void OnExecuteSkill(Skill skill);
		public event OnExecuteSkill onExecuteSkill;

		private List<SkillImpl> skill_list_ = new List<SkillImpl>();
		private Dictionary<int, SkillImpl> skill_dict_ = new Dictionary<int, SkillImpl>();
		private Dictionary<int, SkillSlotImpl> skill_slot_dict_ = new Dictionary<int, SkillSlotImpl>();

		/*
		 * @brief 초기화
		 */
		public void Init()
		{
			int count = Common.AccountInfo<Common.SkillInfoManager>.instance.GetCountOfSkill();
			for (int i = 0; i < count; ++i)
			{
				Common.SkillInfo skill_info = Common.AccountInfo<Common.SkillInfoManager>.instance.GetSkillInfoByIndex(i);

				// Returns null for a skill type not handled in CreateSkillBySkillType, which the
				// next line would then dereference.
				SkillImpl skill = CreateSkillBySkillType(skill_info.skillType);
				skill.skillID = skill_info.skillID;
				skill.onExecute += OnExecuteSkillReceive;

				// Reading slotNumber here uses skillTableData, so skillID must be set first.
				SkillSlotImpl slot = GetSkillSlotImplBySlotNumber(skill.slotNumber);
				slot.AddSkill(skill);

				// Dictionary.Add throws on a duplicate skill ID, so the account's skill list must
				// hold each ID once.
				skill_dict_.Add(skill.skillID, skill);
				skill_list_.Add(skill);
			}
		}

		/*
		 * @brief 해제
		 */
		public void UnInit()
		{
			// Slots are cleared before skills are uninitialised; both only drop references, so the
			// order has no effect on events.
			foreach (KeyValuePair<int, SkillSlotImpl> pair in skill_slot_dict_)
			{
				pair.Value.UnInit();
			}

			foreach (SkillImpl skill in skill_list_)
			{
				skill.onExecute -= OnExecuteSkillReceive;
				skill.UnInit();
			}

			skill_list_.Clear();
			skill_dict_.Clear();
			skill_slot_dict_.Clear();
		}

		/*
		 * @brief 스킬 계산
		 */
		public void MoveFrame()
		{
			foreach (KeyValuePair<int, SkillSlotImpl> pair in skill_slot_dict_)
			{
				pair.Value.MoveFrame();
			}
		}

		/*
		 * @brief 스킬의 Owner Actor 설정
		 */
		public void SetOwnerActor(PlayerActor actor)
		{
			if (actor == null)
			{
				return;
			}

			foreach (SkillImpl skill in skill_list_)
			{
				// UnInit first removes the handler from any previous owner so a skill is
				// subscribed only once after switching owners.
				skill.UnInit();
				skill.Init(actor);
			}
		}

		/*
		 * @brief 등록된 스킬의 개수
		 */
		public int GetCountOfSkill()
		{
			return skill_list_.Count;
		}

		/*
		 * @brief 인덱스로 스킬을 찾음
		 */
		public Skill GetSkillByIndex(int index)
		{
			if (index < skill_list_.Count)
			{
				return skill_list_[index];
			}

			return null;
		}

		/*
		 * @brief ID로 스킬을 찾음
		 */
		public Skill GetSkillByID(int id)
		{
			SkillImpl skill = null;
			if (skill_dict_.TryGetValue(id, out skill) == true)
			{
				return skill;
			}

			return null;
		}

		/*
		 * @brief 스킬 타입으로 스킬을 찾음
		 */
		public Skill GetSkillBySkillType(Common.SkillType skill_type)
		{
			return skill_list_.Find(v => v.skillType == skill_type);
		}

		/*
		 * @brief 슬롯 번호로 스킬 슬롯을 찾음
		 */
		public SkillSlot GetSkillSlotBySlotNumber(int slot_number)
		{
			SkillSlotImpl slot = null;
			if (skill_slot_dict_.TryGetValue(slot_number, out slot) == true)
			{
				return slot;
			}

			return null;
		}


		public void SettingTutorialMode()
		{
			foreach (SkillImpl skill in skill_list_)
			{
				// Set before a skill's level table row is first read, since that row is cached
				// with the level in force.
				skill.isTutorialMode = true;
			}
		}

		/*
		 * @brief 스킬 실행 이밴트를 받음
		 */
		private void OnExecuteSkillReceive(Skill skill)
		{
			if (onExecuteSkill != null)
			{
				onExecuteSkill(skill);
			}
		}

		/*
		 * @brief 스킬 타입에 따른 스킬 타입 생성
		 */
		private SkillImpl CreateSkillBySkillType(Common.SkillType type)
		{
			switch (type)
			{
			case Common.SkillType.DashAttack: return new DashAttackSkillImpl();
			case Common.SkillType.ComboAttack1: return new ComboAttack1SkillImpl();
			case Common.SkillType.ComboAttack2: return new ComboAttack2SkillImpl();
			case Common.SkillType.ComboAttack3: return new ComboAttack3SkillImpl();
			case Common.SkillType.Dodge:		return new DodgeSkillImpl();
			case Common.SkillType.Defence:		return new DefenseSkillImpl();
			case Common.SkillType.CounterAttack:return new CounterAttackSkillImpl();
			case Common.SkillType.StrongAttack: return new StrongAttackSkillImpl();
			case Common.SkillType.AreaAttack: return new AreaAttackSkillImpl();
			}

			return null;
		}

		private SkillSlotImpl GetSkillSlotImplBySlotNumber(int slot_number)
		{
			SkillSlotImpl slot = null;
			if (skill_slot_dict_.TryGetValue(slot_number, out slot) == false)
			{
				slot = new SkillSlotImpl();
				slot.slotNumber = slot_number;
				// Slots are made lazily, one per distinct slot number met while loading skills.
				slot.Init();

				skill_slot_dict_.Add(slot.slotNumber, slot);
			}

			return slot;
		}

		private void Awake()
		{
			// The last SkillSystem to wake replaces any earlier instance.
			instance = this;
		}
	}
}
