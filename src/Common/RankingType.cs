namespace Common
{
    public enum RankingType
    {
        Unknown = -1,       // 알 수 없는 타입

        /// <summary>
        /// Type1 is 0. No Max member follows Type3, which is 2.
        /// </summary>
        Type1,
        Type2,
        Type3
    }
}
