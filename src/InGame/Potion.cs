using UnityEngine;

using Common;

namespace InGame
{
    /// <summary>
    /// A potion slot of the player: stock, cooldown and use.
    /// </summary>
    public interface Potion
    {
        ConsumableItemType consumableType { get; }
        int count { get; }
        Texture iconTexture { get; }

        bool isActivate { get; }
        bool isCoolTime { get; }
        float leftCoolTime { get; }
        float leftCoolTimeRate { get; }

        void Execute();
    }
}
