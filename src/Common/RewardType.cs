namespace Common
{
    /// <summary>
    /// There is no Max member. Attendance is 0 and Monster, the last, is 12.
    /// </summary>
    public enum RewardType
    {
        Unknown = -1,       // 알 수 없는 타입

        Attendance,         // 출석 보상
        AvatarLevelUp,      // 캐릭터 레벨업
        StageClear,         // 스테이지 클리어
        NormalDungeonClear, // 일반 던전 클리어
        EliteDungeonClear,  // 이리트 던전 클리어
        DailyDungeonClear,  // 데일리 던전 클리어
        InfinityDungeonClear,   // 인피니티 던전 클리어

        /// <summary>
        /// Appending after Monster keeps existing values unchanged.
        /// </summary>
        UseCoupon,      // 쿠폰 사용
        Shop,           // 상점
        Quest,          // 퀘스트 완료
        SerialAD,       // 연속 광고
        Mail,           // 우편 수령
        Monster,        // 몬스터 드랍
    }
}
