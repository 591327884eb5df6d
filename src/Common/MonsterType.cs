namespace Common
{
    public enum MonsterType
    {
        /// <summary>
        /// Unknown is -1, outside the 0 to Max range of real types.
        /// </summary>
        Unknown = -1,       // 알 수 없는 타입

        Normal,             // 일반 몬스터
        Elite,              // 엘리트 몬스터
        Boss,               // 보스 몬스터

        /// <summary>
        /// Max is 3, the count of Normal (0), Elite (1) and Boss (2).
        /// </summary>
        Max
    }
}
