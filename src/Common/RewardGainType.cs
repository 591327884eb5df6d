namespace Common
{
    public enum RewardGainType
    {
        /// <summary>
        /// None is 0, the default. Gained and NotGained are separate later values.
        /// </summary>
        None = 0,       // 보상 획득

        Gained,         // 보상을 획득한 상태
        NotGained,      // 보상을 획득하지 않은 상태
        SendToMail,     // 메일로 보냄
    }
}
