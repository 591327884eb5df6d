/*
 * Offers auto-equip queries and actions for equipment. Each returns a list of Utility Pair values
 * that couple an EquipmentItemInfo with an int, and bool checks tell whether equipment or gems can
 * be equipped.
 */
using System.Collections.Generic;
using Utility;

namespace Common
{
    //--------------------------------------------//
    public interface ItemEquiper
    {
        List<Pair<EquipmentItemInfo, int>> AutoEquipItemAll(int equip_slot_uid);
        List<Pair<EquipmentItemInfo, int>> GetAutoEquipableInfoList(Common.EquipmentItemType type);
        List<Pair<EquipmentItemInfo, int>> GetAutoEquipableInfoListAll();

        bool IsEquipmentItemEquipable(int equip_slot_uid, EquipmentItemInfo info);
        bool HasEquipmentItemEquipable();
        
        bool IsGemItemEquipable(int equipment_item_uid);
        bool HasGemItemEquipable();
    }
}
