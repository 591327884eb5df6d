/*
 * Represents one item ID's stack spread across several ItemInfo objects, with total and left
 * overlap counts. Supply returns a list of ItemInfo for a count and Consume reports success as a
 * bool, while IsConsumable and GetCountOfCreateItemWhenAddition take a count for checking
 * beforehand.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Common
{
    //--------------------------------------------//
    public interface ItemOverlapBinder
    {
        int itemID { get; }
        int count { get; }

        int totalOverlapCount { get; }
        int leftOverlapCount { get; }

        Common.ItemType itemType { get; }
        Texture iconTexture { get; }

        int GetCountOfItemInfo();
        ItemInfo GetItemInfoInfoByIndex(int index);

        int GetCountOfCreateItemWhenAddition(int count);
        bool IsConsumable(int count);
        List<ItemInfo> Supply(int count);
        bool Consume(int count);
    }
}
