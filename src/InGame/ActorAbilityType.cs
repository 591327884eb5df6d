/*
 * Names each stat GetAbility can return, in the same order as ActorAbility's properties, with
 * AttackSpeed added between DashSpeed and AttackRange.
 */
namespace InGame
{
    /// <summary>
    /// The computed stats that ActorAbility.GetAbility answers.
    /// </summary>
    public enum ActorAbilityType
    {
        /// <summary>
        /// Hp is 0, so default(ActorAbilityType) asks for Hp.
        /// </summary>
        Hp,
        MaxHp,
        Mp,
        MaxMp,
        PhysicalPower,
        PhysicalDefenceRate,
        MagicalPower,
        MagicalDefenceRate,
        PenetrateRate,
        PenetrateRateDefence,
        CriticalChance,
        CriticalChanceDefence,
        CriticalPower,
        CriticalPowerRate,
        AccuracyChance,
        AccuracyChanceDefence,
        IgnoreDefenceDamage,
        IgnoreDefenceDamageRate,
        FixedDefence,
        FixedDefenceRate,
        MoveSpeed,
        DashSpeed,
        AttackSpeed,
        AttackRange,
        PerceptionRange,
    }
}
