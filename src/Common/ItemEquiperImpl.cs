/*
 * Picks and checks equipment and gem placements for the item manager it is initialised with.
 * Equipment candidates come from the manager's equipment list, filtered by type, ordered by
 * SortBattlePower and paired with slot indexes. AutoEquipItemAll hands the pairs for every type to
 * an equipment slot. The Has and Is checks compare unequipped items against what a given slot, or
 * the selected avatar, already holds.
 */
using System;
using System.Collections.Generic;
using Utility;

namespace Common
{
    public class ItemEquiperImpl : ItemEquiper
    {
        private ItemInfoManagerImpl owner_;

        /// <summary>
        /// Must run before any other method, because each one goes through owner_.
        /// </summary>
        public void Init(ItemInfoManagerImpl owner)
        {
            owner_ = owner;
        }

        public void UnInit()
        {
            owner_ = null;
        }
        
        /// <summary>
        /// 장비 아이템을 전부 착용한다.
        /// </summary>
        public List<Pair<EquipmentItemInfo, int>> AutoEquipItemAll(int equip_slot_uid)
        {
            // The slot is looked up by UID and receives the same pair list that is returned, so
            // callers see exactly what was passed to EquipAll.
            var slot = owner_.GetEquipmentItemEquipSlotByUID(equip_slot_uid);

            var list = GetAutoEquipableInfoListAll();

            slot.EquipAll(list);

            return list;
        }

        /// <summary>
        /// 향상시킬 수 있는 장비 아이템을 가져온다.
        /// </summary>
        public List<Pair<EquipmentItemInfo, int>> GetAutoEquipableInfoList(EquipmentItemType type)
        {
            var list = owner_.GetItemInfoListByType<EquipmentItemInfo>(ItemType.Equipment);
            list.RemoveAll(v => v.equipmentItemType != type);

            list.SortBattlePower();

            var ret = new List<Pair<EquipmentItemInfo, int>>();
            // After sorting, the first GetCountOfSlot items are paired with slot indexes 0, 1 and
            // so on in order; fewer items than slots gives fewer pairs.
            for (int i = 0; i < ExtendMethod.GetCountOfSlot(type); i++)
            {
                if (i >= list.Count)
                    break;

                ret.Add(new Pair<EquipmentItemInfo, int>(list[i], i));
            }

            // Pairs already in place are dropped. Example: for a type with two slots and items A,
            // B, C in sorted order, the pairs are (A,0) and (B,1); if A is already equipped at
            // index 0, only (B,1) is returned.
            ret.RemoveAll(v => v.key.isEquiped == true && v.key.equipSlotIndex == v.value);

            return ret;
        }

        public List<Pair<EquipmentItemInfo, int>> GetAutoEquipableInfoListAll()
        {
            var ret = new List<Pair<EquipmentItemInfo, int>>();

            // Walks every type from Weapon up to Count, so the result is grouped by type in enum
            // order.
            for (var type = EquipmentItemType.Weapon; type < EquipmentItemType.Count; type++)
                ret.AddRange(GetAutoEquipableInfoList(type));

            return ret;
        }
                
        /// <summary>
        /// True when any slot of the item's type is empty or holds an item with lower battle power
        /// than info. Equal battle power does not count.
        /// </summary>
        public bool IsEquipmentItemEquipable(int equip_slot_uid, EquipmentItemInfo info)
        {
            var slot = owner_.GetEquipmentItemEquipSlotByUID(equip_slot_uid);
            for (int i = 0; i < info.equipmentItemType.GetCountOfSlot(); i++)
            {
                var compared_info = slot.GetEquipmentItemInfo(info.equipmentItemType, i);

                if (compared_info == null)
                    return true;

                if (compared_info.GetBattlePower() < info.GetBattlePower())
                    return true;
            }

            return false;
        }

        public bool HasEquipmentItemEquipable()
        {
            var list = owner_.GetItemInfoListByType<EquipmentItemInfo>(ItemType.Equipment);
            // Only unequipped items are compared, and only against the selected avatar's equipment
            // slot.
            list.RemoveAll(v => v.isEquiped == true);

            foreach (var info in list)
            {
                if (IsEquipmentItemEquipable(AccountInfo<AvatarInfoManager>.instance.selectedAvatarInfo.itemEquipSlotUID, info) == true)
                    return true;
            }
            return false;
        }

        public bool IsGemItemEquipable(int equipment_item_uid)
        {
            // Only an equipped item that has a gem slot can take gems.
            EquipmentItemInfo equipment_info = owner_.GetItemInfoByUniqueID<EquipmentItemInfo>(equipment_item_uid);
            if (equipment_info == null || equipment_info.isEquiped == false)
                return false;

            var equipment_slot = equipment_info.gemEquipSlot;
            if (equipment_slot == null)
                return false;

            var list = owner_.GetItemInfoListByType<GemItemInfo>(ItemType.Gem);
            list.RemoveAll(v => v.isEquiped == true);
            list.Sort((lhs, rhs) => -lhs.GetBattlePower().CompareTo(rhs.GetBattlePower()));

            for (var i = 0; i < equipment_info.gemEquipSlot.GetCountOfGemItemType(); i++)
            {
                // A closed index ends the check, so later indexes are not examined.
                if(equipment_info.gemEquipSlot.IsOpenable(i) == false)
                    return false;

                var info = list.Find(v => v.gemItemType == equipment_info.gemEquipSlot.GetGemItemTypeByIndex(i));

                if (info == null)
                    continue;

                // Returns true at the first open, empty index for which an unequipped gem of that
                // socket's type exists.
                if (equipment_info.gemEquipSlot.IsEquipableByIndex(i) == true)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// 보석을 착탈 가능한 장비가 있는지 확인한다.
        /// </summary>
        public bool HasGemItemEquipable()
        {
            // Checks every equipped item of the selected avatar, type by type and slot by slot,
            // and stops at the first one that could take a gem.
            var slot = AccountInfo<AvatarInfoManager>.instance.selectedAvatarInfo.itemEquipSlot;
            for (var equixpment_type = EquipmentItemType.Weapon; equixpment_type < EquipmentItemType.Count; equixpment_type++)
            {
                for (int i = 0; i < equixpment_type.GetCountOfSlot(); i++)
                {
                    var info = slot.GetEquipmentItemInfo(equixpment_type, i);

                    if (info == null)
                        continue;

                    if (IsGemItemEquipable(info.uniqueID) == true)
                        return true;
                }
            }

            return false;
        }

        private void SortBattlePower()
        {

        }
    }
}
