namespace Common
{
    public enum QuestSpanType
    {
        Unknown = -1,        // 알 수 없는 타입

        /// <summary>
        /// None (0) means no period. Unknown (-1) means an unrecognized value.
        /// </summary>
        None,       // 주기 없음
        Daily,      // 매일
        Weekly,     // 매주
        Monthly,    // 매달
    }
}
