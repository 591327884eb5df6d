using Common;

namespace InGame
{
    /// <summary>
    /// The stat bonuses of the player's equipment properties, switched on by activation type.
    /// </summary>
    public interface PlayerActorProperty
    {
        void ActiveProperty(PropertyActiveType type);
        void DeactivePropertyAll();
    }
}
