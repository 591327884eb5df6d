namespace Common
{
    /// <summary>
    /// There is no Unknown member, so LoginCount is 0 and Max is 17.
    /// </summary>
    public enum RecordType
    {
        LoginCount,	                // 로그인 횟수
        BillingCount,               // 결제 횟수
        AdViewCount,                // 광고 시청 횟수
        /// <summary>
        /// Held as an int like the counts. Its unit is not set here.
        /// </summary>
        DungeonPlayTime,            // 던전 플레이 시간

        NormalMonsterKillCount,     // 노멀 몬스터 처치 수
        EliteMonsterKillCount,      // 엘리트 몬스터 처치 수
        BossMonsterKillCount,       // 보스 몬스터 처치 수

        ItemEnhanceCount,           // 강화 시도 횟수
        ItemSuccessEnhanceCount,    // 강화 성공 횟수
        ItemFailureEnhanceCount,    // 강화 실패 횟수
        ItemElevationCount,         // 연마 시도 횟수

        /// <summary>
        /// The gain amounts (11 to 13) and the consumption amounts (14 to 16) are separate records.
        /// </summary>
        CoinAmount,                 // 코인 획득 양
        RedCashAmount,              // 레드캐쉬 획득 양
        BlueCashAmount,             // 블루캐쉬 획득 양

        CoinConsumption,            // 코인 소비 양
        RedCashConsumption,         // 레드캐쉬 소비 양
        BlueCashConsumption,        // 블루캐쉬 소비 양

        Max
    }
}
