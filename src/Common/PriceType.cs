namespace Common
{
    public enum PriceType
    {
        Unknown = -1,	    // 알 수 없는 타입

        Coin,               // 코인으로 지불
        Cash,               // 캐시로 지불
        RedCash,            // 레드캐시로 지불
        BlueCash,           // 블루캐시로 지불
        SkillPoint,         // 스킬포인트로 지불
        AD,                 // 광고를 지불
        /// <summary>
        /// There is no Max member. Free is the last value, 6.
        /// </summary>
        Free,	            // 지불 할 필요 없음.
    }
}
