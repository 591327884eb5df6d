namespace Common.UI
{
    public enum PrintType
    {
        Unknown = -1,		// 알 수 없는 타입

        Other,
        Cash,
        Currency,   

        /// <summary>
        /// Max is 3, the count of Other, Cash and Currency.
        /// </summary>
        Max
    }
}
