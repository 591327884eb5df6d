namespace InGame
{
    /// <summary>
    /// Kind of a monster's drop. Coin, RedCash and ItemBox index RewardObject's render objects;
    /// Exp is granted at once and Unknown shows none.
    /// </summary>
    public enum RewardItemType
    {
        Unknown = -1,

        Coin,
        RedCash,
        ItemBox,
        Exp,
    }
}
