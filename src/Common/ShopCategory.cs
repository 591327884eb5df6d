namespace Common
{
    public enum ShopCategory
    {
        Unknown = -1,       // 알 수 없는 타입

        Box,        // 상자
        Package,    // 패키지
        Annuity,    // 무료 보상

        /// <summary>
        /// Max is 3, the count of Box, Package and Annuity.
        /// </summary>
        Max
    }
}
