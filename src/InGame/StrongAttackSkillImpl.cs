/*
 * Strong attack skill: usable once it has an owner, is learned and the owner can pay its MP cost;
 * executing it sends a strong-attack state event to the owner.
 */
using UnityEngine;

namespace InGame
{
	/*
 * @brief 스킬 인터페이스
 */
	public interface StrongAttackSkill : Skill
	{

	}
	public class StrongAttackSkillImpl : SkillImpl, StrongAttackSkill
	{
		public override bool isActivate
		{
			get
			{
				if (owner == null)
				{
					return false;
				}

				if (isLearned == false)
				{
					return false;
				}

				return isConsumableMp;
			}
		}

		public override void Execute()
		{
			base.Execute();

			// A dead owner still fires the execute event but gets no state event.
			if (owner.HasCondition(ActorConditionFlags.Die) == false)
			{
				owner.SendStateEvent(ActorStateEventType.STRONG_ATTACK);
			}
		}
	}
}
