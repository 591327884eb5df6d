namespace Common
{
    public enum OtherItemType
    {
        Unknown = -1,

        Coin,                   // 코인
        RedCash,                // 레드캐쉬
        BlueCash,               // 블루캐쉬
        Exp,                    // 아바타 경험치
        SkillPoint,             // 스킬 포인트
        AchievementExp,         // 업적 포인트
        Quest,                  // 퀘스트 아이템

        /// <summary>
        /// Max is 7, the count of kinds from Coin (0) to Quest (6).
        /// </summary>
        Max
    }
}
