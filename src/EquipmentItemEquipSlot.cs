//--------------------------------------------//
public interface EquipmentItemEquipSlot
{
    int uniqueID { get; }
    int ownerItemUID { get; }

    /// <summary>
    /// grade is the only settable member, so the slot's ID and owner stay fixed through this
    /// interface.
    /// </summary>
    int grade { get; set; }
    int maxSlotCount { get; }

    bool IsEquipable();
    bool IsEmptyableSlot();
    bool IsEquipedSlot(int slot_index);
    /// <summary>
    /// Returns an int slot index, the same kind of index that IsEquipedSlot and
    /// GetEquipmentItemInfoByIndex take.
    /// </summary>
    int GetEmptySlotIndex();

    bool IsEquipableType(EquipmentItemInfo info, int index);
    bool IsEquiped(EquipmentItemInfo info);
    int GetEquipedItemSlotIndex(EquipmentItemInfo info);

    bool EquipItem(EquipmentItemInfo info);

    void UnequipItem(EquipmentItemInfo info);
    void UnequipAll();
    EquipmentItemInfo GetEquipmentItemInfoByIndex(int index);

    int GetCountOfAbilityData();
    AbilityData GetAbilityDataByIndex(int index);
    AbilityData GetAbilityDataByAbilitytype(Common.AbilityType ability_type);

    double GetBattlePower();
}
