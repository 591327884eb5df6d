namespace Common
{
    /// <summary>
    /// The 39 abilities (0..38). Their names are the ability columns of the avatar, avatar level,
    /// monster and monster level tables and the values saved in JSON, so the names matter.
    /// The range starts alias Unknown, not a real value: a second name on a real value could
    /// take its place in ToString, and the names are read as table columns.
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
        STR = Unknown,
        Level = Unknown,

        // 範囲の終わり (= 39)
        Count = PerceptionRange + 1,
        Max = Count,
        AbilityType_Max = Count,
        Invalid = Count,
    }
}
