namespace Common
{
    public enum OutGamePageType
    {
        Unknown = -1,		// 알 수 없는 타입

        Lobby,
        Inventory,
        Skill,
        Elixir,
        Quest,
        Shop,
        /// <summary>
        /// There is no Max member, so the page count is Dungeon (6) + 1 = 7.
        /// </summary>
        Dungeon,
    }
}
