/*
 * Area-attack skill that is usable with an owner, learned, and with MP to spend, and needs no
 * target. Executing it runs the base step and then signals the owner's state machine.
 */
using Utility;

namespace InGame
{
    public class AreaAttackSkillImpl : SkillImpl, AreaAttackSkill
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

                return true;
            }
        }

        public override void Execute()
        {
            base.Execute();

            // The base step runs first, and an owner with the Die condition gets no state event.
            if (!owner.HasCondition(ActorConditionFlags.Die))
            {
                owner.SendStateEvent(ActorStateEventType.AREA_ATTACK);
            }
        }
     }
}
