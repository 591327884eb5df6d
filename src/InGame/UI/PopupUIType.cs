namespace InGame.UI
{
    /// <summary>
    /// There is no Unknown entry, so an unset value means Tutorial.
    /// </summary>
    public enum PopupUIType
    {
        Tutorial,
        StageFail,
        StageClearReward,
        NormalDungeonClear,
        EliteDungeonClear,
        DailyDungeonClear,
        InfinityDungeonClear,
    }
}
