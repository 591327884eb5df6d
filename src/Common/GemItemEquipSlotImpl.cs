/*
 * Manages the gem sockets of one equipment item. It tracks which gem sits at each socket index,
 * which indexes are open for the slot's grade, and which gem type each index takes, as read from
 * the slot table row for slotDataID. Equip and unequip calls update the positional list, write the
 * socket's uniqueID and index into each gem, mark the cached abilities dirty, and raise their own
 * event followed by onChangeBattlePower. The ability getters and GetBattlePower rebuild the cache
 * from every equipped gem's main and sub abilities when it is dirty. Init must run before
 * RemoveGem, RemoveAll or LoadFromJsonData, because these go through the owning item manager.
 */
using System;
using System.Collections.Generic;
using LitJson;
using Utility;
using UnityEngine;

namespace Common
{    
    public class GemItemEquipSlotImpl : GemItemEquipSlot
    {
        public delegate void OnEquipItem(GemItemEquipSlot slot, GemItemInfo info);
        public delegate void OnUnEquipItem(GemItemEquipSlot slot, GemItemInfo info);
        public delegate void OnUnEquipItemAll(GemItemEquipSlot slot);
        public delegate void OnChangeBattlePower(GemItemEquipSlot slot);

        public event OnEquipItem onEquipItem;
        public event OnUnEquipItem onUnEquipItem;
        public event OnUnEquipItemAll onUnEquipItemAll;
        public event OnChangeBattlePower onChangeBattlePower;

        private ItemInfoManagerImpl owner_;
        /// <summary>
        /// Indexed by socket index, with null for an empty socket. The list only grows as far as
        /// the highest index ever equipped.
        /// </summary>
        private List<GemItemInfo> equiped_item_info_list_ = new List<GemItemInfo>();
        private List<AbilityData> ability_data_list_ = new List<AbilityData>();
        private Dictionary<AbilityType, AbilityData> ability_data_dict_ = new Dictionary<AbilityType, AbilityData>();
        private int unique_id_;
        public int uniqueID { get { return unique_id_; } set { unique_id_ = value; } }
    
        private int slot_data_id_;
        public int slotDataID { get { return slot_data_id_; } set { slot_data_id_ = value; } }
    
        private int owner_item_uid_;
        public int ownerItemUID { get { return owner_item_uid_; } set { owner_item_uid_ = value; } }
    
        private int grade_;
        public int grade { get { return grade_; } set { grade_ = value; } }
    
        /// <summary>
        /// Looked up by slot_data_id_ on first access and cached after that.
        /// </summary>
        private ItemSlotTableData slot_table_data_;
        public ItemSlotTableData slotTableData
        {
            get 
            {
                if (slot_table_data_ == null)
                    slot_table_data_ = GameTable<ItemSlotTableDataManager>.instance.GetItemTableSlotDataByID(slot_data_id_);

                return slot_table_data_;
            }
        }

        /// <summary>
        /// Set by every change to the equipped list and cleared by RefreshAbilityList, so the
        /// ability cache is rebuilt lazily on the next read.
        /// </summary>
        private bool refreshable_;
    
        /// <summary>
        /// Subscribes to the account-wide battle power event. UnInit must be called to unsubscribe;
        /// otherwise the account instance keeps this slot referenced and keeps invoking it.
        /// </summary>
        public void Init(ItemInfoManagerImpl owner)
        {
            owner_ = owner;
            AccountInfo<ItemInfoManager>.instance.onChangeBattlePower += OnChangedBattlePowerReceive;
        }

        public void UnInit()
        {
            AccountInfo<ItemInfoManager>.instance.onChangeBattlePower -= OnChangedBattlePowerReceive;
            owner_ = null;
        }
    
        public int GetCountOfGemItemType()
        {
            return slotTableData.GetCountOfGemItemType();
        }

        public GemItemType GetGemItemTypeByIndex(int index)
        {
            return slotTableData.GetGemItemTypeByIndex(index);
        }

        public Texture GetSlotTexutreByIndex(int index)
        {
            return slotTableData.GetSlotTextureByGemItemType(GetGemItemTypeByIndex(index));
        }

        public Texture GetSlotTexutreByGemItemType(GemItemType type)
        {
            return slotTableData.GetSlotTextureByGemItemType(type);
        }

        /// <summary>
        /// Whether an index is open depends on the slot's current grade_, as decided by the table
        /// row.
        /// </summary>
        public bool IsOpenable(int index)
        {
            return slotTableData.IsOpenable(index, grade_);
        }

        /// <summary>
        /// Scans indexes in order and stops at the first one that is not open for grade_, so
        /// indexes after a closed one are never considered. Returns true at the first open, empty
        /// index, whatever its gem type.
        /// </summary>
        public bool IsEquipable()
        {
            for (int i = 0; i < slotTableData.GetCountOfGemItemType(); i++)
            {
                if (IsOpenable(i) == false)
                    return false;

                if (IsEquipableByIndex(i) == true)
                    return true;
            }

            return false;
        }

        public bool IsEquipableByIndex(int index)
        {
            // An index past the end of the list counts as empty. Neither openness nor gem type is
            // checked here.
            if (index >= equiped_item_info_list_.Count || null == equiped_item_info_list_[index])
                return true;
            return false;
        }

        public bool IsEquipableByType(GemItemType gem_item_type)
        {
            return 0 <= GetEquipableIndexByType(gem_item_type);
        }

        public bool IsEquiped(GemItemInfo item_info)
        {
            // Compares by uniqueID, so a different object with the same uniqueID counts as
            // equipped.
            return item_info == null ? false : null != equiped_item_info_list_.Find(v => v != null && v.uniqueID == item_info.uniqueID);
        }

        /// <summary>
        /// Returns the first open, empty index whose socket type matches, or -1 if there is none.
        /// Example: with types [Red, Blue, Red], a gem at index 0 and every index open, asking for
        /// Red skips 0 as full and 1 as Blue, and returns 2.
        /// </summary>
        public int GetEquipableIndexByType(GemItemType gem_item_type)
        {
            for (int i = 0; i < slotTableData.GetCountOfGemItemType(); i++)
            {
                if(IsOpenable(i) == false)
                    break;

                var slot_gem_item_type = slotTableData.GetGemItemTypeByIndex(i);
                if (slot_gem_item_type != gem_item_type)
                    continue;

                if (IsEquipableByIndex(i) == true)
                    return i;
            }

            return -1;
        }

        public bool EquipItem(GemItemInfo item_info)
        {
            if (item_info == null)
                return false;

            int index = GetEquipableIndexByType(item_info.gemItemTableData.gemItemType);

            if (0 > index)
                return false;

            return EquipItemByIndex(item_info, index);
        }

        /// <summary>
        /// Grows the list with nulls up to the index, so equipping at 3 on a one-entry list adds
        /// entries 1, 2 and 3. A gem already held at any index of this slot is rejected. The index
        /// is not checked against openness or socket type.
        /// </summary>
        public bool EquipItemByIndex(GemItemInfo item_info, int index)
        {
            if(item_info == null)
                return false;

            if (IsEquiped(item_info) == true)
                return false;

            if (index >= equiped_item_info_list_.Count)
            {
                for (int i = equiped_item_info_list_.Count; i <= index; i++)
                    equiped_item_info_list_.Add(null);
            }

            // A gem displaced from this index gets its slot fields reset to 0, but no unequip
            // event is raised for it.
            if(equiped_item_info_list_[index] != null)
            {           
                equiped_item_info_list_[index].equipedSlotUID = 0;
                equiped_item_info_list_[index].equipedSlotIndex = 0;
            }

            equiped_item_info_list_[index] = item_info;

            if (equiped_item_info_list_[index] != null)
            {
                equiped_item_info_list_[index].equipedSlotUID = unique_id_;
                equiped_item_info_list_[index].equipedSlotIndex = index;
            }

            refreshable_ = true;

            // Listeners see onEquipItem before onChangeBattlePower, and both run after the list
            // and the gem's slot fields are updated.
            if (onEquipItem != null)
                onEquipItem(this, item_info);

            if (onChangeBattlePower != null)
                onChangeBattlePower(this);

            return true;
        }

        /// <summary>
        /// Clears only the first matching index and raises events only when a gem was found. The
        /// gem stays in the owning manager.
        /// </summary>
        public void UnequipItem(GemItemInfo item_info)
        {
            if (item_info == null)
                return;

            for (int i = 0; i < equiped_item_info_list_.Count; i++)
            {
                if (equiped_item_info_list_[i] != null && equiped_item_info_list_[i].uniqueID == item_info.uniqueID)
                {                    
                    equiped_item_info_list_[i].equipedSlotUID = 0;
                    equiped_item_info_list_[i].equipedSlotIndex = 0;
                    equiped_item_info_list_[i] = null;

                    refreshable_ = true;

                    if (onUnEquipItem != null)
                        onUnEquipItem(this, item_info);

                    if (onChangeBattlePower != null)
                        onChangeBattlePower(this);

                    break;
                }
            }
        }

        /// <summary>
        /// Raises both events even when nothing was equipped, and nulls the entries without
        /// shrinking the list.
        /// </summary>
        public void UnequipAll()
        {
            for (int i = 0; i < equiped_item_info_list_.Count; i++)
            {
                if (equiped_item_info_list_[i] != null)
                {
                    equiped_item_info_list_[i].equipedSlotUID = 0;
                    equiped_item_info_list_[i].equipedSlotIndex = 0;
                    equiped_item_info_list_[i] = null;
                }
            }

            refreshable_ = true;

            if (onUnEquipItemAll != null)
                onUnEquipItemAll(this);

            if (onChangeBattlePower != null)
                onChangeBattlePower(this);
        }
    
        /// <summary>
        /// Unlike UnequipItem, this also deletes the gem from the owning manager through
        /// RemoveItemInfoByUID before the events are raised.
        /// </summary>
        public void RemoveGem(GemItemInfo item_info)
        {
            if (item_info == null)
                return;

            for (int i = 0; i < equiped_item_info_list_.Count; i++)
            {
                if (equiped_item_info_list_[i] != null && equiped_item_info_list_[i].uniqueID == item_info.uniqueID)
                {
                    equiped_item_info_list_[i] = null;
                    item_info.equipedSlotUID = 0;
                    item_info.equipedSlotIndex = 0;
                    owner_.RemoveItemInfoByUID(item_info.uniqueID);

                    refreshable_ = true;

                    if (onUnEquipItem != null)
                        onUnEquipItem(this, item_info);

                    if (onChangeBattlePower != null)
                        onChangeBattlePower(this);

                    break;
                }
            }
        }

        /// <summary>
        /// Deletes each equipped gem from the owning manager as it is cleared, then raises the
        /// all-removed event and the battle power event once each.
        /// </summary>
        public void RemoveAll()
        {
            for (int i = 0; i < equiped_item_info_list_.Count; i++)
            {
                var info = equiped_item_info_list_[i];
                if (info != null)
                {
                    equiped_item_info_list_[i] = null;
                    info.equipedSlotUID = 0;
                    info.equipedSlotIndex = 0;
                    owner_.RemoveItemInfoByUID(info.uniqueID);
                }
            }

            refreshable_ = true;

            if (onUnEquipItemAll != null)
                onUnEquipItemAll(this);

            if (onChangeBattlePower != null)
                onChangeBattlePower(this);
        }
        
        public GemItemInfo GetGemItemInfoByIndex(int index)
        {
            if(index < equiped_item_info_list_.Count)
                return equiped_item_info_list_[index];

            return null;
        }

        public int GetCountOfAbilityData()
        {
            if (refreshable_)
                RefreshAbilityList();

            return ability_data_list_.Count;
        }

        public AbilityData GetAbilityDataByIndex(int index)
        {
            if (refreshable_)
                RefreshAbilityList();

            if (index < ability_data_list_.Count)
                return ability_data_list_[index];

            return AbilityData.Empty;
        }

        public AbilityData GetAbilityDataByAbilitytype(AbilityType ability_type)
        {
            if (refreshable_)
                RefreshAbilityList();

            AbilityData ret = AbilityData.Empty;
            if (ability_data_dict_.TryGetValue(ability_type, out ret) == true)
                return ret;

            return AbilityData.Empty;
        }

        /// <summary>
        /// Sums over the per-type dictionary, which holds one entry per ability type.
        /// </summary>
        public double GetBattlePower()
        {
            if (refreshable_)
                RefreshAbilityList();

            double ret = 0;
            foreach (var ability_data in ability_data_dict_.Values)
            {
                ret += ability_data.GetBattlePower();
            }
            return ret;
        }

        /// <summary>
        /// Gems are merged in index order, with each gem's main abilities before its sub abilities;
        /// this fixes the order of ability_data_list_.
        /// </summary>
        private void RefreshAbilityList()
        {
            ability_data_list_.Clear();
            ability_data_dict_.Clear();

            foreach(var info in equiped_item_info_list_)
            {
                if (info == null)
                    continue;

                for (int i = 0; i < info.GetCountOfMainAbilityData(); i++)
                    AddAbilityData(info.GetMainAbilityDataByIndex(i));

                for (int i = 0; i < info.GetCountOfSubAbilityData(); i++)
                    AddAbilityData(info.GetSubAbilityDataByIndex(i));
            }

            refreshable_ = false;
        }

        /// <summary>
        /// Keeps one entry per ability type in both the dictionary and the list, adding values with
        /// the + operator when a type repeats. Example: Attack 5 followed by Attack 3 leaves a
        /// single Attack entry equal to Attack 5 + Attack 3 in each, at the list position where
        /// Attack first appeared.
        /// </summary>
        private void AddAbilityData(AbilityData data)
        {
            if (ability_data_dict_.ContainsKey(data.abilityType) == true)
            {
                ability_data_dict_[data.abilityType] += data;

                int index = ability_data_list_.FindIndex(v => v.abilityType == data.abilityType);
                ability_data_list_[index] += data;
            }
            else
            {
                ability_data_dict_.Add(data.abilityType, data);
                ability_data_list_.Add(data);                
            }
        }

        /// <summary>
        /// Relays the account-wide event as this slot's own onChangeBattlePower, but only for a gem
        /// equipped here; other items are ignored.
        /// </summary>
        private void OnChangedBattlePowerReceive(ItemInfo info)
        {
            GemItemInfo gem_info = info as GemItemInfo;
            if (gem_info == null)
                return;

            if (IsEquiped(gem_info) == true && onChangeBattlePower != null)
                onChangeBattlePower(this);
        }

        /// <summary>
        /// Takes the other slot's entries as they are. uniqueID, slotDataID and grade are not
        /// copied, and the gems' equipedSlotUID and equipedSlotIndex are left unchanged.
        /// </summary>
        public void Copy(GemItemEquipSlotImpl equip_slot)
        {
            equiped_item_info_list_.Clear();
            equiped_item_info_list_.AddRange(equip_slot.equiped_item_info_list_);
            refreshable_ = true;
        }

        /// <summary>
        /// Stores gems by uniqueID, with -1 for an empty index, so positions survive a save. Grade
        /// and ownerItemUID are not written, and an empty list is saved as null.
        /// </summary>
        public JsonData SaveToJsonData()
        {
            JsonData jdata = new JsonData();

            jdata["unique_id"] = unique_id_;
            jdata["slot_data_id"] = slot_data_id_;

            jdata["equiped_item_info_list"] = null;
            if (0 < equiped_item_info_list_.Count)
            {
                var list_jdata = new JsonData();
                foreach (var item in equiped_item_info_list_)
                    list_jdata.Add(item == null ? -1 : item.uniqueID);

                jdata["equiped_item_info_list"] = list_jdata;
            }

            return jdata;
        }

        public bool LoadFromJsonData(JsonData jdata)
        {
            if (jdata == null)
                return false;

            if (jdata["unique_id"] != null)
                unique_id_ = (int)jdata["unique_id"];

            if (jdata["slot_data_id"] != null)
                slot_data_id_ = (int)jdata["slot_data_id"];

            // Each stored uniqueID is looked up in the owning manager and equipped at its saved
            // index, which raises the equip events and sets the gem's slot fields. IDs the manager
            // does not resolve are skipped, and that index stays empty.
            var list_jdata = jdata.ContainsKey("equiped_item_info_list") ? jdata["equiped_item_info_list"] : null;
            if (list_jdata != null)
            {
                for (int i = 0; i < list_jdata.Count; i++)
                {
                    var item_info = owner_.GetItemInfoByUniqueID<GemItemInfo>((int)list_jdata[i]);
                    if (item_info != null)
                    {
                        EquipItemByIndex(item_info, i);
                    }
                }
            }

            return true;
        }
    }
}
