/*
 * Holds the equipment worn in one equip slot: for each item type, a list of positions where null
 * marks an empty one, plus set groups keyed by set ability ID that add bonuses while their members
 * are worn. Every equip path goes through EquipItemByIndex, which evicts the occupant, stamps the
 * item with this slot's unique ID and position, and updates set groups; the public wrappers then
 * raise equip and battle-power events. Init subscribes to the account-wide item battle-power event
 * and UnInit removes that handler, so the two must be paired. Saving writes item unique IDs, and
 * loading re-equips each item at the position stored on the item itself.
 */
using System;
using System.Collections.Generic;
using LitJson;

namespace Common
{
	public class EquipmentItemEquipSlotImpl : EquipmentItemEquipSlot
	{
		public delegate void OnEquipItem(EquipmentItemEquipSlot equip_slot, EquipmentItemInfo info);
		public delegate void OnEquipItemAll(EquipmentItemEquipSlot equip_slot, List<EquipmentItemInfo> info_list);
		public delegate void OnUnEquipItem(EquipmentItemEquipSlot equip_slot, EquipmentItemInfo info);
		public delegate void OnUnEquipItemAll(EquipmentItemEquipSlot equip_slot, List<EquipmentItemInfo> info_list);
		public delegate void OnChangeBattlePower(EquipmentItemEquipSlot equip_slot);

		public event OnEquipItem onEquipItem = null;
		public event OnEquipItemAll onEquipItemAll = null;
		public event OnUnEquipItem onUnEquipItem = null;
		public event OnUnEquipItemAll onUnEquipItemAll = null;
		public event OnChangeBattlePower onChangeBattlePower = null;

		private ItemInfoManagerImpl owner_ = null;

		private int unique_id_ = 0;
		public int uniqueID
		{
			get { return unique_id_; }
			set { unique_id_ = value; }
		}

		/// <summary>
		/// Lists only grow; unequipping sets an entry to null, so positions keep their indexes.
		/// </summary>
		private Dictionary<EquipmentItemType, List<EquipmentItemInfo>> equiped_item_info_dict_ = new Dictionary<EquipmentItemType, List<EquipmentItemInfo>>();
		/// <summary>
		/// A group stays here only while it has a worn member, since RemoveSetItem drops it once it
		/// is empty.
		/// </summary>
		private Dictionary<int, EquipmentItemSetGroupImpl> set_item_group_ = new Dictionary<int, EquipmentItemSetGroupImpl>();

		public EquipmentItemEquipSlotImpl() {}

		public void Init(ItemInfoManagerImpl owner)
		{
			owner_ = owner;

			AccountInfo<ItemInfoManager>.instance.onChangeBattlePower += OnChangeBattlePowerOfEquipmentItemReceive;
		}

		public void UnInit()
		{
			set_item_group_.Clear();
			equiped_item_info_dict_.Clear();

			AccountInfo<ItemInfoManager>.instance.onChangeBattlePower -= OnChangeBattlePowerOfEquipmentItemReceive;
			owner_ = null;
		}


		public bool IsEquiped(EquipmentItemInfo item_info)
		{
			List<EquipmentItemInfo> item_list = null;
			// Matches by reference within the item's type list, whereas UnequipItem matches by
			// uniqueID.
			if(equiped_item_info_dict_.TryGetValue(item_info.equipmentItemType, out item_list) == false)
				return false;

			for(int i=0; i<item_list.Count; ++i)
			{
				if(item_list[i] == null)
					continue;

				if(item_list[i] == item_info)
					return true;
			}

			return false;
		}

		public bool IsEquipedSlotByIndex(EquipmentItemInfo item_info, int slot_index)
		{
			List<EquipmentItemInfo> item_list = null;
			if(equiped_item_info_dict_.TryGetValue(item_info.equipmentItemType, out item_list) == false)
				return false;

			// True only when this exact item object sits at that position; an index past the
			// list's end counts as not equipped.
			if(slot_index >= item_list.Count || item_info != item_list[slot_index])
				return false;

			return true;
		}

		public bool IsEquipedSlot(EquipmentItemType type, int slot_index)
		{
			List<EquipmentItemInfo> item_list = null;
			if(equiped_item_info_dict_.TryGetValue(type, out item_list) == false)
				return false;

			// A position past the list's end counts as empty, as does a null entry.
			if(slot_index >= item_list.Count || null == item_list[slot_index])
				return false;

			return true;
		}

		public bool EquipItem(EquipmentItemInfo item_info, int slot_index)
		{
			// Re-equipping into the position the item already holds returns false and raises no
			// events.
			if(IsEquipedSlotByIndex(item_info, slot_index))
				return false;

			// If the item is worn at another position, EquipItemByIndex unequips it first, so
			// onUnEquipItem and onChangeBattlePower fire before the events below.
			if(EquipItemByIndex(item_info, slot_index))
			{
				if(onEquipItem != null)
					onEquipItem(this, item_info);

				if(onChangeBattlePower != null)
					onChangeBattlePower(this);

				return true;
			}

			return false;
		}

		public bool AutoEquipItem(EquipmentItemInfo item_info)
		{
			if(item_info == null || true == IsEquiped(item_info))
				return false;

			bool ret = false;
			// Takes the first empty position: with three positions where 0 and 1 are filled, the
			// item goes to 2.
			for(int idx = 0; idx < ExtendMethod.GetCountOfSlot(item_info.equipmentItemType); ++idx)
			{
				if(false == IsEquipedSlot(item_info.equipmentItemType, idx))
				{
					ret = EquipItemByIndex(item_info, idx);
					break;
				}
			}

			// When every position is filled, the last one is replaced; with three positions that
			// is index 2, and its occupant is evicted without an unequip event.
			if(false == ret)
				ret = EquipItemByIndex(item_info, ExtendMethod.GetCountOfSlot(item_info.equipmentItemType) - 1);
			
			if(ret)
			{
				if(onEquipItem != null)
					onEquipItem(this, item_info);

				if(onChangeBattlePower != null)
					onChangeBattlePower(this);
			}

			return ret;
		}

		public bool EquipAll(List<Utility.Pair<EquipmentItemInfo, int>> item_info_list)
		{
			if(item_info_list == null)
				return false;

			List<EquipmentItemInfo> equiped_list = new List<EquipmentItemInfo>();
			foreach(var item_info in item_info_list)
			{
				// Pairs already in place are skipped; one combined equip event and one
				// battle-power event follow, and false means nothing was equipped.
				if(IsEquipedSlotByIndex(item_info.key, item_info.value))
					continue;

				if(EquipItemByIndex(item_info.key, item_info.value))
				{
					equiped_list.Add(item_info.key);
				}
			}

			if(0 >= equiped_list.Count)
				return false;

			if(onEquipItemAll != null)
				onEquipItemAll(this, equiped_list);

			if(onChangeBattlePower != null)
				onChangeBattlePower(this);

			return true;
		}

		public void UnequipItem(EquipmentItemInfo item_info)
		{
			if(item_info == null)
				return;

			List<EquipmentItemInfo> item_list = null;
			if(equiped_item_info_dict_.TryGetValue(item_info.equipmentItemType, out item_list) == false)
				return;

			if(item_info.isSetItem)
				RemoveSetItem(item_info);

			// Only the first entry with a matching uniqueID is cleared; the item's slot UID and
			// index are reset to 0 before the reference is dropped.
			for(int i=0; i<item_list.Count; ++i)
			{
				if(item_list[i] != null && item_list[i].uniqueID == item_info.uniqueID)
				{
					item_list[i].equipSlotUID = 0;
					item_list[i].equipSlotIndex = 0;

					item_list[i] = null;

					if(onUnEquipItem != null)
						onUnEquipItem(this, item_info);
					if(onChangeBattlePower != null)
						onChangeBattlePower(this);

					break;
				}
			}
		}

		public void UnequipAll()
		{
			// Collects every cleared item so listeners get one combined event; nothing fires when
			// no position was filled.
			List<EquipmentItemInfo> unequiped_list = new List<EquipmentItemInfo>();

			foreach(var key_value in equiped_item_info_dict_)
			{
				List<EquipmentItemInfo> item_list = key_value.Value;

				for(int i=0; i<item_list.Count; ++i)
				{	
					if(item_list[i] != null)
					{
						if(item_list[i].isSetItem)
							RemoveSetItem(item_list[i]);

						item_list[i].equipSlotUID = 0;
						item_list[i].equipSlotIndex = 0;

						unequiped_list.Add(item_list[i]);

						item_list[i] = null;
					}
				}
			}

			if(0 >= unequiped_list.Count)
				return;

			if(onUnEquipItemAll != null)
				onUnEquipItemAll(this, unequiped_list);
			
			if(onChangeBattlePower != null)
				onChangeBattlePower(this);
		}

		public EquipmentItemInfo GetEquipmentItemInfo(EquipmentItemType type, int slot_index)
		{
			List<EquipmentItemInfo> item_list = null;

			// Returns null for an unknown type, an index past the list's end, or an empty
			// position.
			if(equiped_item_info_dict_.TryGetValue(type, out item_list) == false
				|| slot_index >= item_list.Count)
				return null;

			return item_list[slot_index];
		}

		public EquipmentItemSetGroup GetItemSetGroupBySetAbilityID(int set_ability_id)
		{
			EquipmentItemSetGroupImpl set_group = null;
			if (set_item_group_.TryGetValue(set_ability_id, out set_group))
				return set_group;

			return null;
		}

		public double GetAbilityValue(AbilityType ability_type)
		{
			double ability_value = 0;
			foreach(var key_value in equiped_item_info_dict_)
			{
				List<EquipmentItemInfo> item_list = key_value.Value;

				foreach (EquipmentItemInfo item_info in item_list)
				{
					if(item_info != null)
						ability_value += item_info.GetAbilityValue(ability_type);
				}
			}

			// Each active set group's bonus is added once, on top of the per-item values.
			double set_item_ability_value = 0.0;
			foreach (var set_item_key_value in set_item_group_)
			{
				set_item_ability_value += set_item_key_value.Value.GetAbilityDataByAbilityType(ability_type);
			}

			return ability_value + set_item_ability_value;
		}

		public double GetBattlePower()
		{
			double battle_power = 0;
			foreach(var key_value in equiped_item_info_dict_)
			{
				List<EquipmentItemInfo> item_list = key_value.Value;
				
				foreach (EquipmentItemInfo item_info in item_list)
				{
					if(item_info != null)
						battle_power += item_info.GetBattlePower();
				}
			}

			// Battle power splits the same way as GetAbilityValue: worn items plus every active
			// set group.
			double set_item_battle_power = 0.0;
			foreach (var set_item_key_value in set_item_group_)
			{
				set_item_battle_power += set_item_key_value.Value.GetBattlePower();
			}

			return battle_power + set_item_battle_power;
		}

		// - Private -
		private bool EquipItemByIndex(EquipmentItemInfo item_info, int slot_index)
		{
			if(item_info == null)
				return false;

			// Removing the item from its current position first keeps it in at most one position
			// within this slot; this also raises the unequip events.
			if(IsEquiped(item_info))
				UnequipItem(item_info);

			List<EquipmentItemInfo> item_list = null;
			if(equiped_item_info_dict_.TryGetValue(item_info.equipmentItemType, out item_list) == false)
			{
				item_list = new List<EquipmentItemInfo>();
				equiped_item_info_dict_.Add(item_info.equipmentItemType, item_list);
			}

			// Pads with nulls up to the target: an empty list with slot_index 2 becomes [null,
			// null, null] before placement.
			if(slot_index >= item_list.Count)
			{
				for(int i=item_list.Count; i<=slot_index; ++i)
					item_list.Add(null);
			}

			// The displaced occupant loses its set contribution and slot stamp, but no unequip
			// event is raised for it.
			if(item_list[slot_index] != null)
			{
				if(item_list[slot_index].isSetItem)
					RemoveSetItem(item_list[slot_index]);

				item_list[slot_index].equipSlotUID = 0;
				item_list[slot_index].equipSlotIndex = 0;
			}

			item_list[slot_index] = item_info;

			if(item_list[slot_index] != null)
			{
				// The item records this slot's unique ID and its position; LoadFromJsonData relies
				// on that stored position.
				item_list[slot_index].equipSlotUID = unique_id_;
				item_list[slot_index].equipSlotIndex = slot_index;
			}

			if(item_info.isSetItem)
				AddSetItem(item_info);

			return true;
		}

		private void AddSetItem(EquipmentItemInfo item_info)
		{
			EquipmentItemSetGroupImpl set_group = null;
			// A group is created with its first member and keyed by setAbilityID.
			if(set_item_group_.TryGetValue(item_info.setAbilityID, out set_group) == false)
			{
				set_group = new EquipmentItemSetGroupImpl();
				set_group.id = item_info.setAbilityID;

				set_item_group_.Add(set_group.id, set_group);
			}

			set_group.AddItem(item_info);
		}

		// - Private -
		private void RemoveSetItem(EquipmentItemInfo item_info)
		{
			EquipmentItemSetGroupImpl set_group = null;
			if(set_item_group_.TryGetValue(item_info.setAbilityID, out set_group))
				set_group.RemoveItem(item_info);

			// Empty groups are dropped so they add nothing to ability or battle-power totals.
			if(set_group != null && set_group.GetCountOfEquipmentItem() == 0)
				set_item_group_.Remove(set_group.id);
		}

		/// <summary>
		/// The account-wide event fires for any item; it is re-raised only when an item with the
		/// same uniqueID is worn in its type list here.
		/// </summary>
		private void OnChangeBattlePowerOfEquipmentItemReceive(ItemInfo info)
		{
			EquipmentItemInfo item_info = info as EquipmentItemInfo;
			if(item_info == null) 
				return;

			List<EquipmentItemInfo> item_list = null;
			if(!equiped_item_info_dict_.TryGetValue(item_info.equipmentItemType, out item_list))
				return;

			bool contains = item_list.Exists((EquipmentItemInfo v) => { return v != null && v.uniqueID == item_info.uniqueID; });
			
			if(contains && onChangeBattlePower != null)
				onChangeBattlePower(this);
		}

		// - JSon -
		public JsonData SaveToJsonData()
		{
			JsonData jdata = new JsonData();

			jdata["unique_id"] = unique_id_;

			jdata["item_list"] = null;
			if(0 < equiped_item_info_dict_.Count)
			{
				JsonData jinfo_ids = new JsonData();
				foreach(var key_value in equiped_item_info_dict_)
				{
					if(0 < key_value.Value.Count)
					{						
						// Entries from all types are flattened into one list, with -1 for an empty
						// position; list order is not used on load.
						foreach(var v in key_value.Value)
							jinfo_ids.Add(v == null ? -1 : v.uniqueID );
					}
				}

				// If no entries were written, item_list stays null.
				if(0 < jinfo_ids.Count)
					jdata["item_list"] = jinfo_ids;
			}

			return jdata;
		}

		public bool LoadFromJsonData(JsonData jdata)
		{
			if(null == jdata)
				return false;

			// The slot's unique ID is read before re-equipping, so items are stamped with the
			// loaded value.
			if(jdata["unique_id"] != null)
				unique_id_ = (int)jdata["unique_id"];

			var jinfo_ids = jdata.ContainsKey("item_list") ? jdata["item_list"] : null;
			if(null != jinfo_ids)
			{
				for(int i = 0; i < jinfo_ids.Count; ++i)
				{					
					// Each resolved item returns to its own stored equipSlotIndex, so items must
					// already be in the owner with their positions set; unresolved IDs are
					// skipped, and no equip events are raised.
					var get_obj = owner_.GetItemInfoByUniqueID<EquipmentItemInfo>((int)jinfo_ids[i]);
					if(null != get_obj)
						EquipItemByIndex(get_obj, get_obj.equipSlotIndex);
				}
			}

			return true;
		}
	}
}
