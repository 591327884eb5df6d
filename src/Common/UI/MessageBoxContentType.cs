namespace Common.UI
{
    public enum MessageBoxContentType
    {
        /// <summary>
        /// Normal is 0, the default for an unset MessageBoxContentType.
        /// </summary>
        Normal,		// 일반
        Price,      // 가격 포함된 것.
    }
}
