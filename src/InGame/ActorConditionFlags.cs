using System;

namespace InGame
{
    /// <summary>
    /// Battle conditions of an actor, one bit each; several can hold at once.
    /// </summary>
    [Flags]
    public enum ActorConditionFlags
    {
        None                = 0,
        Die                 = 1 << 0,
        Invincible          = 1 << 1,
        Defence             = 1 << 2,
        ComboAttackable1    = 1 << 3,
        ComboAttackable2    = 1 << 4,
        ComboAttackable3    = 1 << 5,
        CounterAttackable   = 1 << 6,
    }
}
