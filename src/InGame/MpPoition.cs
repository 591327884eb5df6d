namespace InGame
{
    /// <summary>
    /// Mana potion.
    /// </summary>
    public interface MpPoition : Potion
    {
    }
}
