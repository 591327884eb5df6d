/*
 * Dash-attack skill that needs a target at mid range. It is usable only when learned, with
 * spendable MP, and with the target distance between 4 and 7. It sends DASH_ATTACK to a living
 * owner.
 */
using Utility;

namespace InGame
{
    public class DashAttackSkillImpl : SkillImpl, DashAttackSkill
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

                if (owner.targetActor == null)
                {
                    return false;
                }

                if (!isConsumableMp)
                {
                    return false;
                }

                // Both bounds are inclusive: distances of exactly 4 or 7 pass, while 3.9 or 7.1
                // reject the skill.
                if (4f > owner.targetActorDistance ||
                    7f < owner.targetActorDistance)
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
                owner.SendStateEvent(ActorStateEventType.DASH_ATTACK);
            }
        }
    }
}
