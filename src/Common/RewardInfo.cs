/*
 * One reward instance: its unique id, type, item and long count, and its gain state. identifyData
 * is its only settable member. Item data, name and icon describe what it grants.
 */
using UnityEngine;

namespace Common
{
    public interface RewardInfo
    {
        int uniqueID { get; }
        RewardType rewardType { get; }
        int itemID { get; }
        long count { get; }
        RewardGainType gainType { get; }

        string identifyData { get; set; }

        bool isGained { get; }

        ItemTableData itemTableData { get; }
        ItemType itemType { get; }
        string name { get; }
        string description { get; }
        Texture iconTexture { get; }
    }
}
