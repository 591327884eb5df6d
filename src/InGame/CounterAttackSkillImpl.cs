/*
 * Counter-attack skill. It is usable only while the owner carries the CounterAttackable condition
 * and the skill is learned with MP to spend, and no target is required. Executing it sends
 * COUNTER_ATTACK to a living owner.
 */
using Utility;

namespace InGame
{
    public class CounterAttackSkillImpl : SkillImpl, CounterAttackSkill
    {
        public override bool isActivate
        {
            get
            {
                if (owner == null)
                {
                    return false;
                }

                if (!isLearned)
                {
                    return false;
                }

                if (!isConsumableMp)
                {
                    return false;
                }

                // All four checks must pass for true, so their order does not change the result.
                if (!owner.HasCondition(ActorConditionFlags.CounterAttackable))
                {
                    return false;
                }

                return true;
            }
        }
       
        public override void Execute()
        {
            base.Execute();

            if (!owner.HasCondition(ActorConditionFlags.Die))
            {
                owner.SendStateEvent(ActorStateEventType.COUNTER_ATTACK);
            }
        }
    }
}
