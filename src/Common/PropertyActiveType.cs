namespace Common
{
    public enum PropertyActiveType
    {
        Unknown = -1,       // 알 수 없는 타입

        Always,             // 언제나 발동
        NormalDungeon,      // 일반 던전에서 발동
        EliteDungeon,       // 이리트 던전에서 발동
        DailyDungeon,       // 데일리 던전에서 발동
        InfinityDungeon,    // 인피니티 던전에서 발동
        /// <summary>
        /// NonSkill and Skill describe the skill-use state, not a dungeon kind like the entries
        /// above.
        /// </summary>
        NonSkill,           // 스킬 사용중에는 발동 X
        Skill,              // 스킬 사용중에도 발동

        Max
    }
}
