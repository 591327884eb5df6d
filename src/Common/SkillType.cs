namespace Common
{
    public enum SkillType
    {
        Unknown = -1,		    // 알 수 없는 타입

        DashAttack,     // 대시 공격
        ComboAttack1,   // 콤보 공격 1타
        ComboAttack2,   // 콤보 공격 2타
        ComboAttack3,   // 콤보 공격 3타
        Dodge,          // 회피
        Defence,        // 방어
        CounterAttack,  // 가드 반격
        StrongAttack,   // 강공격
        AreaAttack,     // 범위 공격

        /// <summary>
        /// Max is 9: DashAttack (0) through AreaAttack (8).
        /// </summary>
        Max
    }
}
