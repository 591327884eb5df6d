/*
 * Describes a set of gem slots tied to an owning item and a slot table ID. It reports per-index
 * openability, allowed gem types and textures, equips and removes gems by index or type, and
 * totals their abilities and battle power.
 */
using UnityEngine;

namespace Common
{
    //--------------------------------------------//
    public interface GemItemEquipSlot
    {
        int uniqueID { get; }
        int slotDataID { get; }
        int ownerItemUID { get; }

        /// <summary>
        /// Unlike slotDataID and ownerItemUID, grade has a setter, so the slot's grade can change
        /// through this interface while its table link and owner cannot.
        /// </summary>
        int grade { get; set; }

        int GetCountOfGemItemType();
        Common.GemItemType GetGemItemTypeByIndex(int index);
        Texture GetSlotTexutreByIndex(int index);
        Texture GetSlotTexutreByGemItemType(Common.GemItemType type);

        bool IsOpenable(int index);

        bool IsEquipable();
        bool IsEquipableByIndex(int index);
        bool IsEquipableByType(Common.GemItemType gem_item_type);
        
        bool IsEquiped(GemItemInfo item_info);
        int GetEquipableIndexByType(Common.GemItemType gem_item_type);
        
        bool EquipItem(GemItemInfo item_info);
        bool EquipItemByIndex(GemItemInfo item_info, int index);
        
        void UnequipItem(GemItemInfo item_info);
        void UnequipAll();

        void RemoveGem(GemItemInfo item_info);
        void RemoveAll();

        GemItemInfo GetGemItemInfoByIndex(int index);

        int GetCountOfAbilityData();
        AbilityData GetAbilityDataByIndex(int index);
        AbilityData GetAbilityDataByAbilitytype(Common.AbilityType ability_type);

        double GetBattlePower();
    }
}
