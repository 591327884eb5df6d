namespace Common
{
    /// <summary>
    /// Constants shared by the screens.
    /// </summary>
    public static class GameDefine
    {
        public static class ItemType
        {
            public const Common.ItemType EQUIPMENT = Common.ItemType.Equipment;
        }
    }
}
