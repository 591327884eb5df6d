/*
 * Adds a settable equipped slot UID and an equipment type to Common.ItemInfo, and is declared
 * outside namespace Common.
 */
namespace Common
{ 
}

//--------------------------------------------//
public interface EquipmentItemInfo : Common.ItemInfo
{
    int equipedSlotUID { get; set; }
    Common.EquipmentItemType equipmentType { get; }
}
