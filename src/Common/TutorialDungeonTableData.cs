namespace Common
{
    /// <summary>
    /// avatarExp is a double, while avatarID stays an int.
    /// </summary>
    public interface TutorialDungeonTableData : DungeonTableData
    {
        // 획득할 아바타 번호
        int avatarID { get; }

        // 획득할 아바타 경험치
        double avatarExp { get; }
    }
}
