namespace Common
{
    public enum ShopLimitedSaleType
    {
        Unknown = -1,   // 알 수 없는 타입

        /// <summary>
        /// None is 0, which differs from Unknown (-1). Account is 4.
        /// </summary>
        None,       // 한정 판매 X
        Daily,      // 일일
        Weekly,     // 주간
        Monthly,    // 월간
        Account,    // 계정
        NoLimited = None,
    }
}
