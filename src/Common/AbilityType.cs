namespace Common
{
    /// <summary>
    /// The 39 abilities (0..38). Their names are the ability columns of the avatar, avatar level,
    /// monster and monster level tables and the values saved in JSON, so the names matter.
    /// The aliases come after the real names, so ToString gives the real name.
    /// </summary>
    public enum AbilityType
    {
        Unknown = -1,

        PhysicalPower,
        PhysicalPowerRate,
        PhysicalDefenceRate,
        PhysicalDefenceRateFactor,
        MagicalPower,
        MagicalPowerRate,
        MagicalDefenceRate,
        MagicalDefenceRateFactor,
        PenetrateRate,
        PenetrateRateFactor,
        PenetrateRateDefence,
        PenetrateRateDefenceFactor,
        CriticalChance,
        CriticalChanceFactor,
        CriticalChanceDefence,
        CriticalChanceDefenceFactor,
        CriticalPower,
        CriticalPowerRate,
        AccuracyChance,
        AccuracyChanceFactor,
        AccuracyChanceDefence,
        AccuracyChanceDefenceFactor,
        IgnoreDefenceDamage,
        IgnoreDefenceDamageRate,
        FixedDefence,
        FixedDefenceRate,
        MaxHp,
        MaxHpRate,
        MaxMp,
        MaxMpRate,
        ReverveHp,
        ReverveHpTime,
        ReverveMp,
        ReverveMpTime,
        AttackSpeed,
        AttackRange,
        MoveSpeed,
        DashSpeed,
        PerceptionRange,

        // 範囲の始まり
        STR = PhysicalPower,
        Level = PhysicalPower,

        // 範囲の終わり (= 39)
        Count = PerceptionRange + 1,
        Max = Count,
        AbilityType_Max = Count,
        Invalid = Count,
    }
}
