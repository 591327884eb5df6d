/*
 * Exposes an actor's current HP and MP and its combat stats as read-only values. Each can also be
 * read by enum through GetAbility.
 */
namespace InGame
{
    /// <summary>
    /// The computed stats of an actor: current HP/MP and the combat values.
    /// </summary>
    public interface ActorAbility
    {
        int hp { get; }
        int maxHp { get; }
        float hpRate { get; }
        bool isMaxHp { get; }

        int mp { get; }
        int maxMp { get; }
        bool isMaxMp { get; }

        float physicalPower { get; }
        float physicalDefenceRate { get; }
        float magicalPower { get; }
        float magicalDefenceRate { get; }
        float penetrateRate { get; }
        float penetrateRateDefence { get; }
        float criticalChance { get; }
        float criticalChanceDefence { get; }
        float criticalPower { get; }
        float criticalPowerRate { get; }
        float accuracyChance { get; }
        float accuracyChanceDefence { get; }
        float ignoreDefenceDamage { get; }
        float ignoreDefenceDamageRate { get; }
        float fixedDefence { get; }
        float fixedDefenceRate { get; }
        float moveSpeed { get; }
        float dashSpeed { get; }
        float attackRange { get; }
        float perceptionRange { get; }

        int RecoveryHpRate(float rate);
        int RecoveryMpRate(float rate);
        /// <summary>
        /// Returns any stat named by ActorAbilityType as a double, so an int stat such as Hp
        /// widens. AttackSpeed is in the enum but has no property here.
        /// </summary>
        double GetAbility(ActorAbilityType ability_type);
    }
}
