/*
 * Defense skill gated only by an owner, learned state and spendable MP. Execution runs the base
 * skill step and then sends the DEFENCE state event unless the owner has died.
 */
using Utility;

namespace InGame
{
    public class DefenseSkillImpl : SkillImpl, DefenseSkill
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

                // No target is checked, so it can be used with nothing targeted.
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

            if (!owner.HasCondition(ActorConditionFlags.Die))
            {
                owner.SendStateEvent(ActorStateEventType.DEFENCE);
            }
        }
    }
}
