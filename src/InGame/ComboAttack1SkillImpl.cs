/*
 * First combo follow-up skill. It is usable only while the owner sits in its "Attack1" state with
 * ComboAttackable1 set, has an attackable target and can spend the MP. Executing it sends
 * COMBO_ATTACK1 to a living owner.
 */
using Utility;

namespace InGame
{
    public class ComboAttack1SkillImpl : SkillImpl, ComboAttack1Skill
    {
        public override bool isActivate
        {
            get
            {
                // The owner null test comes first because every later check reads owner. The
                // costlier state lookup by name is left for last.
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

                if (!owner.isAttackableTargetActor) 
                {
                    return false; 
                }

                if (!owner.HasCondition(ActorConditionFlags.ComboAttackable1))
                {
                    return false;
                }

                if (!isConsumableMp)
                {
                    return false;
                }

                return owner.IsActiveState("Attack1");
            }
        }
       
        public override void Execute()
        {
            base.Execute();

            if (!owner.HasCondition(ActorConditionFlags.Die))
            {
                owner.SendStateEvent(ActorStateEventType.COMBO_ATTACK1);
            }
        }  
    }
}
