/*
 * Describes gem slot layouts. Each row, found by index or ID through the manager, lists its
 * allowed gem types with a slot texture for each, and tells whether a slot index opens at a given
 * grade.
 */
using UnityEngine;

namespace Common
{
    //--------------------------------------------//
    public interface ItemSlotTableData
    {
        int id { get; }

        bool IsOpenable(int slot_index, int grade);

        int GetCountOfGemItemType();
        Common.GemItemType GetGemItemTypeByIndex(int index);

        Texture GetSlotTextureByGemItemType(Common.GemItemType type);
    }

    public interface ItemSlotTableDataManager
    {
        int GetCountOfItemSlotTableData();
        ItemSlotTableData GetItemTableSlotDataByIndex(int index);
        ItemSlotTableData GetItemTableSlotDataByID(int id);
    }
}
