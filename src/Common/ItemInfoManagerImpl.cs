/*
 * Keeps the account's owned items, equipment slots, gem slots and stacking binders, and passes
 * events raised by those objects on to its own public events. Items, equipment slots and gem slots
 * all take their unique ids from one shared counter. CreateItemInfo sends a request to a per-type
 * creator: stackable combinable or consumable items go through a binder when one exists, other
 * stored types become one instance per unit, and "Other" items are never stored but turn into
 * currency, avatar experience or quest unlocks through other account managers. Init must run first
 * so the inventory, smelter and equiper get their back reference, and UnInit detaches every
 * handler before clearing the collections. SaveToJsonData and LoadFromJsonData write and rebuild
 * the counter, inventory, items and both slot kinds.
 */
using System.Collections.Generic;
using System;
using LitJson;

namespace Common
{
	/// <summary>
	/// Account-level item manager, registered under AccountType.Item, that owns every item and slot
	/// instance and is the single place that attaches and detaches their event handlers.
	/// </summary>
	public class ItemInfoManagerImpl : AccountInfo<ItemInfoManager>, ItemInfoManager
	{
		/// <summary>
		/// Signatures of the public events below; each one mirrors an event raised by an item, slot
		/// or binder and is forwarded unchanged by the matching Receive method.
		/// </summary>
		public delegate void OnChangeBattlePower(ItemInfo info);
		public delegate void OnChangeBattlePowerOfEquipmentEquipSlot(EquipmentItemEquipSlot equip_slot);
		public delegate void OnChangeBattlePowerOfGemEquipSlot(GemItemEquipSlot slot);
		public delegate void OnConsumeBinder(ItemOverlapBinder binder, int count);
		public delegate void OnCreateItem(List<ItemInfo> list);
		public delegate void OnCreateOtherItem(OtherItemTableData data, int count);
		public delegate void OnEquipItemAllOfEquipmentEquipSlot(EquipmentItemEquipSlot equip_slot, List<EquipmentItemInfo> info_list);
		public delegate void OnEquipItemOfEquipmentEquipSlot(EquipmentItemEquipSlot equip_slot, EquipmentItemInfo info);
		public delegate void OnEquipItemOfGemEquipSlot(GemItemEquipSlot slot, GemItemInfo info);
		public delegate void OnRemoveItem(ItemInfo info);
		public delegate void OnRemoveOfGemOfGemEquipSlot(GemItemEquipSlot slot);
		public delegate void OnSmelt(ItemInfo info);
		public delegate void OnSupplyBinder(ItemOverlapBinder binder, int count);
		public delegate void OnUnEquipItemAllOfEquipmentEquipSlot(EquipmentItemEquipSlot equip_slot, List<EquipmentItemInfo> info_list);
		public delegate void OnUnEquipItemAllOfGemEquipSlot(GemItemEquipSlot slot);
		public delegate void OnUnEquipItemOfEquipmentEquipSlot(EquipmentItemEquipSlot equip_slot, EquipmentItemInfo info);
		public delegate void OnUnEquipItemOfGemEquipSlot(GemItemEquipSlot slot, GemItemInfo info);

		/// <summary>
		/// Shared by items, equipment slots and gem slots; GenerateUID pre-increments it, so the
		/// first id issued is 1, and it is saved and restored so ids issued after a load continue
		/// from the saved value.
		/// </summary>
		private int id_count_ = 0;                                                  // 아이템 id 카운트

		/// <summary>
		/// Holds the same instances as info_dict_; the list keeps creation and load order for index
		/// access and saving. Every add or remove must touch both collections, as
		/// CreateItemInfoInstance, RemoveItemInfoInstance and LoadFromJsonData do.
		/// </summary>
		private List<ItemInfoImpl> info_list_ = new List<ItemInfoImpl>();       // 소지하고 있는 아이템 정보
		private Dictionary<int, ItemInfoImpl> info_dict_ = new Dictionary<int, ItemInfoImpl>(); // uid, 아이템 정보

		private ItemInventoryImpl item_inventory_   = new ItemInventoryImpl();      // 아이템 인벤토리
		private ItemSmelterImpl item_smelter_       = new ItemSmelterImpl();        // 아이템 제련기

		private ItemEquiperImpl item_equiper_ = new ItemEquiperImpl();              // / 장비 슬롯
		/// <summary>
		/// Keyed by the slot's own uniqueID, not by the id of any item it holds.
		/// </summary>
		private Dictionary<int, EquipmentItemEquipSlotImpl> equipment_item_equip_slot_ = new Dictionary<int, EquipmentItemEquipSlotImpl>(); // 장비 아이템 슬롯 uid, slot
		/// <summary>
		/// Keyed by the gem slot's uniqueID; each gem slot also records the uid of the item that
		/// owns it.
		/// </summary>
		private Dictionary<int, GemItemEquipSlotImpl> gem_item_equip_slot_ = new Dictionary<int, GemItemEquipSlotImpl>(); // 보석 아이템 슬롯 uid, slot

		/// <summary>
		/// Keyed by item table id, so there is at most one binder per item id; filled lazily by
		/// GetItemOverlapBinderImplByItemID and never saved.
		/// </summary>
		private Dictionary<int, ItemOverlapBinderImpl> item_binder_dict_ = new Dictionary<int, ItemOverlapBinderImpl>(); // 아이템 묶기

		/// <summary>
		/// Every event is null-checked before it is raised, so having no subscribers is allowed.
		/// </summary>
		public event OnCreateItem onCreateItem;
		public event OnRemoveItem onRemoveItem;
		public event OnSupplyBinder onSupplyBinder;
		public event OnConsumeBinder onConsumeBinder;
		public event OnCreateOtherItem onCreateOtherItem;

		public event OnChangeBattlePower onChangeBattlePower;
		public event OnSmelt onSmelt;

		public event OnEquipItemOfEquipmentEquipSlot onEquipItemOfEquipmentEquipSlot;
		public event OnEquipItemAllOfEquipmentEquipSlot onEquipItemAllOfEquipmentEquipSlot;
		public event OnUnEquipItemOfEquipmentEquipSlot onUnEquipItemOfEquipmentEquipSlot;
		public event OnUnEquipItemAllOfEquipmentEquipSlot onUnEquipItemAllOfEquipmentEquipSlot;
		public event OnChangeBattlePowerOfEquipmentEquipSlot onChangeBattlePowerOfEquipmentEquipSlot;

		public event OnEquipItemOfGemEquipSlot onEquipItemOfGemEquipSlot;
		public event OnUnEquipItemOfGemEquipSlot onUnEquipItemOfGemEquipSlot;
		public event OnUnEquipItemAllOfGemEquipSlot onUnEquipItemAllOfGemEquipSlot;
		public event OnChangeBattlePowerOfGemEquipSlot onChangeBattlePowerOfGemEquipSlot;

		public override AccountType accountType
		{
			get { return AccountType.Item; }
		}
		public ItemInventory inventory { get { return item_inventory_; } }
		public ItemSmelter smelter { get { return item_smelter_; } }
		public ItemEquiper equiper { get { return item_equiper_; } }

		#region APIMethods

		/// <summary>
		/// Only hands this manager to the inventory, smelter and equiper; items and slots are
		/// created later or come from LoadFromJsonData.
		/// </summary>
		public override void Init()
		{
			item_inventory_.Init(this);
			item_smelter_.Init(this);
			item_equiper_.Init(this);
		}

		/// <summary>
		/// Tears down in a fixed order: items are uninitialised and their handlers removed, then
		/// equipment slots, gem slots and binders, and only then are the collections cleared.
		/// Clearing comes last because the dictionaries cannot be changed while foreach walks them.
		/// </summary>
		public override void UnInit()
		{
			for (int i = 0; i < info_list_.Count; ++i)
			{
				var info = info_list_[i];

				info.UnInit();

				// Only equipment and gem items had battle-power and smelt handlers attached in
				// CreateItemInfo<T>, so combinable and consumable items only need UnInit.
				if (info.itemType == ItemType.Equipment)
				{
					EquipmentItemInfoImpl equipment_info = (EquipmentItemInfoImpl)info;
					equipment_info.onChangeBattlePower -= OnChangeBattlePowerReceive;		// 전투력 변경 핸들러
					equipment_info.onSmelt -= OnSmeltReceive;								// 제련 핸들러
				}
				else if (info.itemType == ItemType.Gem)
				{
					GemItemInfoImpl gem_info = (GemItemInfoImpl)info;
					gem_info.onChangeBattlePower -= OnChangeBattlePowerReceive;             // 전투력 변경 핸들러
					gem_info.onSmelt -= OnSmeltReceive;                                     // 제련 핸들러
				}
			}
            foreach (var item in equipment_item_equip_slot_)
            {
                var equip_slot = item.Value;

                equip_slot.UnInit();

                equip_slot.onEquipItem -= OnEquipItemOfEquipmentEquipSlotReceive;
                equip_slot.onEquipItemAll -= OnEquipItemAllOfEquipmentEquipSlotReceive;
                equip_slot.onUnEquipItem -= OnUnEquipItemOfEquipmentEquipSlotReceive;
                equip_slot.onUnEquipItemAll -= OnUnEquipItemAllOfEquipmentEquipSlotReceive;
                equip_slot.onChangeBattlePower -= OnChangeBattlePowerOfEquipmentEquipSlotReceive;
            }

            foreach (var item in gem_item_equip_slot_)
            {
                var gem_slot = item.Value;

                gem_slot.UnInit();

                gem_slot.onEquipItem -= OnEquipItemOfGemEquipSlotReceive;
                gem_slot.onUnEquipItem -= OnUnEquipItemOfGemEquipSlotReceive;
                gem_slot.onUnEquipItemAll -= OnUnEquipItemAllOfGemEquipSlotReceive;
                gem_slot.onChangeBattlePower -= OnChangeBattlePowerOfGemEquipSlotReceive;
            }

            // Binders are the only objects holding OnSupplyReceive and OnConsumeReceive, attached
            // in CreateItemOverlapBinderInstance.
            foreach (var item in item_binder_dict_)
            {
                var item_binder = item.Value;

                item_binder.UnInit();

                item_binder.onConsume -= OnConsumeReceive;
                item_binder.onSupply -= OnSupplyReceive;
            }

			info_list_.Clear();
			info_dict_.Clear();

			// The sub-objects are uninitialised after the item and slot collections are emptied;
			// id_count_ is left as it is.
			item_inventory_.UnInit();
			item_smelter_.UnInit();
			item_equiper_.UnInit();

			equipment_item_equip_slot_.Clear();
			gem_item_equip_slot_.Clear();

			item_binder_dict_.Clear();
		}
		public override void MoveFrame()
		{
		}

		public int GetCountOfItemInfo()
		{
			return info_list_.Count;
		}
		/// <summary>
		/// Only the upper bound is tested: an index equal to or past Count gives null.
		/// </summary>
		public ItemInfo GetItemInfoByIndex(int index)
		{
			if (index < info_list_.Count)
				return info_list_[index];
			return null;
		}
		public ItemInfo GetItemInfoByUniqueID(int unique_id)
		{
			ItemInfoImpl info = null;
			if (info_dict_.TryGetValue(unique_id, out info))
				return info;

			return null;
		}
		/// <summary>
		/// Gives null both when the uid is unknown and when the stored instance is not a T.
		/// </summary>
		public T GetItemInfoByUniqueID<T>(int unique_id) where T : class
		{
			return GetItemInfoByUniqueID(unique_id) as T;
		}
		/// <summary>
		/// Same lookup as GetItemInfoByUniqueID but returns the concrete type, which internal code
		/// needs in order to call Init, UnInit or count setters.
		/// </summary>
		public ItemInfoImpl GetItemInfoImplByUniqueID(int unique_id)
		{
			ItemInfoImpl info = null;
			if (info_dict_.TryGetValue(unique_id, out info))
				return info;

			return null;
		}
		/// <summary>
		/// ConvertAll with "as" keeps the list length, so a match that is not a T becomes a null
		/// entry rather than being dropped; for example, two Gem items requested as
		/// EquipmentItemInfo give a list of two nulls.
		/// </summary>
		public List<T> GetItemInfoListByType<T>(ItemType type) where T : class
		{
			return info_list_.FindAll(v => v.itemType == type)
				.ConvertAll<T>(v => v as T);
		}
		/// <summary>
		/// Also used when a binder is first built, to seed it with every instance that already
		/// exists for that item id.
		/// </summary>
		public List<T> GetItemInfoListByID<T>(int item_id) where T : class
		{
			return info_list_.FindAll(v => v.itemID == item_id)
				.ConvertAll<T>(v => v as T);
		}
		/// <summary>
		/// A new slot takes its uid from the shared counter and has all five relay handlers
		/// attached before Init(this), then is registered by that uid.
		/// </summary>
		public EquipmentItemEquipSlot CreateEquipmentItemEquipSlot()
		{
			var slot = new EquipmentItemEquipSlotImpl();
			slot.uniqueID = GenerateUID();
			slot.onEquipItem += OnEquipItemOfEquipmentEquipSlotReceive;
			slot.onEquipItemAll += OnEquipItemAllOfEquipmentEquipSlotReceive;
			slot.onUnEquipItem += OnUnEquipItemOfEquipmentEquipSlotReceive;
			slot.onUnEquipItemAll += OnUnEquipItemAllOfEquipmentEquipSlotReceive;
			slot.onChangeBattlePower += OnChangeBattlePowerOfEquipmentEquipSlotReceive;
			slot.Init(this);

			equipment_item_equip_slot_.Add(slot.uniqueID, slot);

			return slot;
		}
		/// <summary>
		/// UnequipAll and UnInit run while the relay handlers are still attached, so any events
		/// they raise still reach this manager's subscribers. The result comes from
		/// Dictionary.Remove, so an unknown uid gives false.
		/// </summary>
		public bool RemoveEquipmetItemEquipSlot(int unique_id)
		{
			EquipmentItemEquipSlotImpl slot = null;
			if (equipment_item_equip_slot_.TryGetValue(unique_id, out slot))
			{
				slot.UnequipAll();
				slot.UnInit();

				slot.onEquipItem -= OnEquipItemOfEquipmentEquipSlotReceive;
				slot.onEquipItemAll -= OnEquipItemAllOfEquipmentEquipSlotReceive;
				slot.onUnEquipItem -= OnUnEquipItemOfEquipmentEquipSlotReceive;
				slot.onUnEquipItemAll -= OnUnEquipItemAllOfEquipmentEquipSlotReceive;
				slot.onChangeBattlePower -= OnChangeBattlePowerOfEquipmentEquipSlotReceive;
			}

			return equipment_item_equip_slot_.Remove(unique_id);
		}
		/// <summary>
		/// Stores the owning item's uid and the slot data id before Init(this), so both are set
		/// when the slot initialises.
		/// </summary>
		public GemItemEquipSlot CreateGemItemEquipSlot(int item_uid, int slot_data_id)
		{
			var slot = new GemItemEquipSlotImpl();
			slot.uniqueID = GenerateUID();
			slot.ownerItemUID = item_uid;
			slot.slotDataID = slot_data_id;
			slot.onEquipItem += OnEquipItemOfGemEquipSlotReceive;
			slot.onUnEquipItem += OnUnEquipItemOfGemEquipSlotReceive;
			slot.onUnEquipItemAll += OnUnEquipItemAllOfGemEquipSlotReceive;
            slot.onChangeBattlePower += OnChangeBattlePowerOfGemEquipSlotReceive;
			slot.Init(this);

			gem_item_equip_slot_.Add(slot.uniqueID, slot);

			return slot;
		}
		/// <summary>
		/// Also called from RemoveItemInfoByUID with an equipment item's gemEquipSlotUID; an uid
		/// with no slot simply returns false.
		/// </summary>
		public bool RemoveGemItemEquipSlot(int unique_id)
		{
			GemItemEquipSlotImpl slot = null;
			if (gem_item_equip_slot_.TryGetValue(unique_id, out slot))
			{
				slot.RemoveAll();
				slot.UnInit();

				slot.onEquipItem -= OnEquipItemOfGemEquipSlotReceive;
				slot.onUnEquipItem -= OnUnEquipItemOfGemEquipSlotReceive;
				slot.onUnEquipItemAll -= OnUnEquipItemAllOfGemEquipSlotReceive;
				slot.onChangeBattlePower -= OnChangeBattlePowerOfGemEquipSlotReceive;
			}

			return gem_item_equip_slot_.Remove(unique_id);
		}
		public EquipmentItemEquipSlot GetEquipmentItemEquipSlotByUID(int unique_id)
		{
			EquipmentItemEquipSlotImpl slot = null;
			if (equipment_item_equip_slot_.TryGetValue(unique_id, out slot))
				return slot;
			return null;
		}
		public GemItemEquipSlot GetGemItemEquipSlotByUID(int unique_id)
		{
			GemItemEquipSlotImpl slot = null;
			if (gem_item_equip_slot_.TryGetValue(unique_id, out slot))
				return slot;
			return null;
		}

		/// <summary>
		/// May create and cache a binder as a side effect; gives null for item ids that cannot
		/// stack.
		/// </summary>
		public ItemOverlapBinder GetItemOverlapBinderByItemID(int item_id)
		{
			return GetItemOverlapBinderImplByItemID(item_id);
		}
		public T GetItemOverlapBinderByItemID<T>(int item_id) where T : class
		{
			return GetItemOverlapBinderImplByItemID(item_id) as T;
		}

		public bool LevelUpInventory()
		{
			return item_inventory_.LevelUp();
		}

		/// <summary>
		/// Item ids the inventory does not track are always creatable; for the others the inventory
		/// decides whether that many more fit.
		/// </summary>
		public bool IsCreatableItem(int item_id, long count)
		{
			if (!item_inventory_.IsInventoryItem(item_id))
				return true;

			return item_inventory_.IsAddable(item_id, (int)count);
		}

		/// <summary>
		/// Returns null for an item id the table marks invalid. Otherwise it returns the created or
		/// supplied instances; an Other item returns an empty list because its effect is applied
		/// directly. Example: 3 units of a consumable that has a binder go through
		/// binder.Supply(3), and whatever it returns is put into the inventory if the inventory
		/// tracks that id.
		/// </summary>
		public List<ItemInfo> CreateItemInfo(int item_id, long count)
		{
			if (GameTable<ItemTableDataManager>.instance.IsInvalidItemID(item_id))
				return null;

			var data = GameTable<ItemTableDataManager>.instance.GetItemTableDataByID(item_id);
			List<ItemInfoImpl> info_list = new List<ItemInfoImpl>();

			switch (data.itemType)
			{
				case ItemType.Equipment:
					info_list.AddRange(CreateEquipmentItemInfo(item_id, (int)count).ConvertAll<ItemInfoImpl>(v => v));
					break;
				case ItemType.Combinable:
					info_list.AddRange(CreateCombinableItemInfo(item_id, (int)count).ConvertAll<ItemInfoImpl>(v => v));
					break;
				case ItemType.Consumable:
					info_list.AddRange(CreateConsumableItemInfo(item_id, (int)count).ConvertAll<ItemInfoImpl>(v => v));
					break;
				case ItemType.Gem:
					info_list.AddRange(CreateGemItemInfo(item_id, (int)count).ConvertAll<ItemInfoImpl>(v => v));
					break;
				case ItemType.Other:
					// Other items produce no instance; the full long count is passed on, and
					// CreateOtherItemInfo raises its own onCreateOtherItem event.
					CreateOtherItemInfo(item_id, count);
					break;
			}

			// Only item ids the inventory tracks are placed in it; the rest remain registered in
			// info_list_ and info_dict_ only.
			foreach(var item_info in info_list)
			{
				if (item_inventory_.IsInventoryItem(item_info.itemID))
					item_inventory_.AddItemInfo(item_info);
			}

            var item_info_list = info_list.ConvertAll<ItemInfo>(v => v);
            // Raised even when the list is empty, as it is for an Other item.
            if (onCreateItem != null)
                onCreateItem(item_info_list);

            return item_info_list;
		}
		/// <summary>
		/// Detaches the item from everything that refers to it, in order: inventory, binder, the
		/// gem slot of an equipment item, then raises onRemoveItem, and only then drops the
		/// instance. Handlers of onRemoveItem therefore still find the item by uid. Gives false for
		/// an unknown uid.
		/// </summary>
		public bool RemoveItemInfoByUID(int item_uid)
		{
			ItemInfoImpl item_info = null;
			if (info_dict_.TryGetValue(item_uid, out item_info))
			{
				// 인벤토리에서 아이템 정보 제거
				item_inventory_.RemoveItemInfo(item_info);

				// 아이템 묶기 체크
				var item_binder = GetItemOverlapBinderImplByItemID(item_info.itemID);
				// The binder lookup may create a binder here, seeding it with current instances
				// including this one, which is then removed from it at once.
				if (item_binder != null)
				{
					// 묶음 정보에 해당 아이템 정보 제거 체크
					item_binder.RemoveItemInfo(item_uid);
				}

				// 장비 아이템 정보 슬롯에 관련 정보 슬롯 제거
				if (item_info.itemType == ItemType.Equipment)
				{
					// An equipment item's gem slot is owned by that item and is removed with it,
					// which also runs the slot's RemoveAll.
					EquipmentItemInfoImpl equip_info = item_info as EquipmentItemInfoImpl;
					if(equip_info != null)
					{
						// 보석 슬롯 제거
						RemoveGemItemEquipSlot(equip_info.gemEquipSlotUID);
					}
				}

                if (onRemoveItem != null)
                    onRemoveItem(item_info);

                return RemoveItemInfoInstance(item_uid);
			}

			return false;
		}

        /// <summary>
        /// Entries that are null are skipped, and entries whose uid is not registered make
        /// RemoveItemInfoByUID return false without any other effect.
        /// </summary>
        public void RemoveItemInfoByItemList(List<ItemInfo> info_list)
        {
            List<ItemInfo>.Enumerator enumerator = info_list.GetEnumerator();
            while(enumerator.MoveNext() != false)
            {
                var info = enumerator.Current;
                if (info == null)
                    continue;

                RemoveItemInfoByUID(info.uniqueID);
            }
        }

		/// <summary>
		/// Equipment never stacks, so each unit becomes its own instance with its own uid and its
		/// own GenerateSubAbility(null) call. A null instance is skipped, and a count of zero or
		/// less gives an empty list.
		/// </summary>
		public List<EquipmentItemInfoImpl> CreateEquipmentItemInfo(int item_id, int count)
		{
			List<EquipmentItemInfoImpl> info_list = new List<EquipmentItemInfoImpl>();

			for(int num = 0; num < count; ++num)
			{
				var item_info = CreateItemInfoInstance<EquipmentItemInfoImpl>(item_id);
				if(item_info != null)
				{
					item_info.GenerateSubAbility(null);
					info_list.Add(item_info);
				}
			}

			return info_list;
		}
		/// <summary>
		/// With a binder, Supply(count) decides which instances receive the units and returns them,
		/// cast with "as" so entries of another type become null. Without one, each unit gets a new
		/// instance whose count is raised by one, so 3 units give 3 instances.
		/// </summary>
		public List<CombinableItemInfoImpl> CreateCombinableItemInfo(int item_id, int count)
		{
			List<CombinableItemInfoImpl> info_list = new List<CombinableItemInfoImpl>();

			var item_binder = GetItemOverlapBinderImplByItemID(item_id);
			if(item_binder != null)
			{
				info_list.AddRange(item_binder.Supply(count).ConvertAll(v => v as CombinableItemInfoImpl));
			}
			else
			{
				for(int num = 0; num < count; ++num)
				{
					var item_info = CreateItemInfoInstance<CombinableItemInfoImpl>(item_id);
					item_info.count += 1;
					info_list.Add(item_info);
				}
			}

			return info_list;
		}
		/// <summary>
		/// Same two paths as CreateCombinableItemInfo, but for consumables and with the consumable
		/// binder type.
		/// </summary>
		public List<ConsumableItemInfoImpl> CreateConsumableItemInfo(int item_id, int count)
		{
			List<ConsumableItemInfoImpl> info_list = new List<ConsumableItemInfoImpl>();

			var item_binder = GetItemOverlapBinderImplByItemID(item_id);
			if (item_binder != null)
			{
				info_list.AddRange(item_binder.Supply(count).ConvertAll(v => v as ConsumableItemInfoImpl));
			}
			else
			{
				for (int num = 0; num < count; ++num)
				{
					var item_info = CreateItemInfoInstance<ConsumableItemInfoImpl>(item_id);
					item_info.count += 1;
					info_list.Add(item_info);
				}
			}

			return info_list;
		}
		public List<GemItemInfoImpl> CreateGemItemInfo(int item_id, int count)
		{
			// 보석은 개별적으로 관리하기때문에 한번에 하나의 item만 받을 수 있음
			List<GemItemInfoImpl> info_list = new List<GemItemInfoImpl>();
			// Each unit gets its own instance; units whose instance could not be created are
			// skipped.
			for (int num = 0; num < count; ++num)
			{
				var item_info = CreateItemInfoInstance<GemItemInfoImpl>(item_id);
				if (item_info != null)
				{
					info_list.Add(item_info);
				}
			}

			return info_list;
		}
		/// <summary>
		/// Returns false only when the table has no OtherItemTableData for the id. Any
		/// otherItemType not listed in the switch has no effect but still raises onCreateOtherItem
		/// and returns true.
		/// </summary>
		public bool CreateOtherItemInfo(int item_id, long count)
		{
			OtherItemTableData data = GameTable<ItemTableDataManager>.instance.GetItemTableDataByID<OtherItemTableData>(item_id);
			if (data == null)
				return false;

			switch(data.otherItemType)
			{
				case OtherItemType.BlueCash:
					AccountInfo<CurrencyInfoManager>.instance.Supply(CurrencyType.BlueCash, (int)count);
					break;
				case OtherItemType.Coin:
					AccountInfo<CurrencyInfoManager>.instance.Supply(CurrencyType.Coin, (int)count);
					break;
				case OtherItemType.RedCash:
					AccountInfo<CurrencyInfoManager>.instance.Supply(CurrencyType.RedCash, (int)count);
					break;
				case OtherItemType.SkillPoint:
					AccountInfo<CurrencyInfoManager>.instance.Supply(CurrencyType.SkillPoint, (int)count);
					break;
				case OtherItemType.Exp:
					// Exp takes the full long count, while currencies and achievement experience
					// receive it cast to int.
					AccountInfo<AvatarInfoManager>.instance.ExpUpSelectedAvatar(count);
					break;
                case OtherItemType.AchievementExp:
                    AccountInfo<AvatarInfoManager>.instance.AchievementExpUpSelectedAvatar((int)count);
                    break;
				case OtherItemType.Quest:
					// Quest unlocking uses only the item id; count is ignored.
					AccountInfo<QuestInfoManager>.instance.UnlockQuestGroupByItemID(data.itemID);
					break;
			}

			if (onCreateOtherItem != null)
				onCreateOtherItem(data, (int)count);

			return true;
		}

		#endregion

		/// <summary>
		/// Returns the cached binder when there is one. Otherwise it tries to create one and, on
		/// success, seeds it with every existing instance of that item id before caching it. Null
		/// results are not cached, so for ids that cannot stack the table lookup repeats on every
		/// call.
		/// </summary>
		public ItemOverlapBinderImpl GetItemOverlapBinderImplByItemID(int item_id)
		{
			ItemOverlapBinderImpl item_binder = null;
			if (item_binder_dict_.TryGetValue(item_id, out item_binder) == false)
			{
				// 없으면 바인더 새로 생성
				item_binder = CreateItemOverlapBinderInstance<ItemOverlapBinderImpl>(item_id);
				if (item_binder != null)
				{
					// 동일 포함 아이템 정보 추가
					item_binder.AddItemInfo(GetItemInfoListByID<ItemInfoImpl>(item_id));
					// Keyed by item_binder.itemID, which CreateItemOverlapBinderInstance sets to
					// the requested item_id.
					item_binder_dict_.Add(item_binder.itemID, item_binder);
				}
			}

			return item_binder;
		}

		#region InternalMethods

		/// <summary>
		/// Builds the concrete instance, gives it a fresh uid and its item id, runs Init, then
		/// registers it in both collections. The instance stays registered even if the final "as T"
		/// cast gives null, and an id with no instance type (such as an Other item) registers
		/// nothing and gives null.
		/// </summary>
		public T CreateItemInfoInstance<T>(int item_id) where T : class
		{
			var item_info = CreateItemInfo<ItemInfoImpl>(item_id);
			if (item_info != null)
			{
				item_info.uniqueID = GenerateUID();
				item_info.itemID = item_id;
				item_info.Init();

				info_list_.Add(item_info);
				info_dict_.Add(item_info.uniqueID, item_info);
			}

			return item_info as T;
		}
		/// <summary>
		/// Only uninitialises the instance, detaches its handlers and unregisters it; inventory,
		/// binder and gem-slot cleanup belong to RemoveItemInfoByUID, which calls this last.
		/// </summary>
		public bool RemoveItemInfoInstance(int item_uid)
		{
			ItemInfoImpl item_info = null;
			if (info_dict_.TryGetValue(item_uid, out item_info))
			{
				// 초기화
				item_info.UnInit();

				// 핸들러 해제
				if (item_info.itemType == ItemType.Equipment)
				{
					// The direct cast relies on CreateItemInfo<T> having built an
					// EquipmentItemInfoImpl for every Equipment item type, and likewise a
					// GemItemInfoImpl for Gem below.
					EquipmentItemInfoImpl equip_info = (EquipmentItemInfoImpl)item_info;
					equip_info.onChangeBattlePower -= OnChangeBattlePowerReceive;		// 전투력 변경 핸들러
					equip_info.onSmelt -= OnSmeltReceive;								// 제련 핸들러
				}
				else if (item_info.itemType == ItemType.Gem)
				{
					GemItemInfoImpl gem_info = (GemItemInfoImpl)item_info;
					gem_info.onChangeBattlePower -= OnChangeBattlePowerReceive;         // 전투력 변경 핸들러
					gem_info.onSmelt -= OnSmeltReceive;                                     // 제련 핸들러
				}

				info_list_.Remove(item_info);
				info_dict_.Remove(item_uid);

				return true;
			}

			return false;
		}

		/// <summary>
		/// Gives null when the table has no entry or marks the item as not overlapable. Among the
		/// listed types only Combinable and Consumable get a binder, which has its item id and both
		/// relay handlers set before Init(this).
		/// </summary>
		public T CreateItemOverlapBinderInstance<T>(int item_id) where T : class
		{
			var item_data = GameTable<ItemTableDataManager>.instance.GetItemTableDataByID(item_id);
			if (item_data == null || item_data.isOverlapable == false)
				return null;

			ItemOverlapBinderImpl item_binder = null;
			switch (item_data.itemType)
			{
				case ItemType.Equipment:
					// 장비는 중첩 할 수 없음
					item_binder = null;
					break;
				case ItemType.Combinable:
					item_binder = new CombinableItemOverlapBinderImpl();
					break;
				case ItemType.Consumable:
					item_binder = new ConsumableItemOverlapBinderImpl();
					break;
				case ItemType.Gem:
					item_binder = null;
					break;
				case ItemType.Other:
					item_binder = null;
					break;
			}

			if (item_binder != null)
			{
				item_binder.itemID = item_id;
				item_binder.onSupply += OnSupplyReceive;
				item_binder.onConsume += OnConsumeReceive;
				item_binder.Init(this);
			}

			return item_binder as T;
		}

		/// <summary>
		/// Only chooses and constructs the concrete class from the table's itemType; it does not
		/// assign a uid or register anything. Equipment and gem instances are the only ones wired
		/// to the battle-power and smelt relays, and an Other type leaves the result null.
		/// </summary>
		private T CreateItemInfo<T>(int item_id) where T : class
		{
			var item_data = GameTable<ItemTableDataManager>.instance.GetItemTableDataByID(item_id);
			if (item_data == null)
				return null;

			ItemInfoImpl item_info = null;
			switch (item_data.itemType)
			{
				case ItemType.Equipment:
					EquipmentItemInfoImpl equip_item_info = new EquipmentItemInfoImpl();
					equip_item_info.onChangeBattlePower += OnChangeBattlePowerReceive;	// 전투력 변경 핸들러
					equip_item_info.onSmelt += OnSmeltReceive;							// 제련 핸들러
					item_info = equip_item_info;
					break;
				case ItemType.Combinable:
					item_info = new CombinableItemInfoImpl();
					break;
				case ItemType.Consumable:
					item_info = new ConsumableItemInfoImpl();
					break;
				case ItemType.Gem:
					GemItemInfoImpl gem_item_info = new GemItemInfoImpl();
					gem_item_info.onChangeBattlePower += OnChangeBattlePowerReceive;	// 전투력 변경 핸들러
					gem_item_info.onSmelt += OnSmeltReceive;                            // 제련 핸들러
					item_info = gem_item_info;
					break;
			}

			return item_info as T;
		}

		/// <summary>
		/// Each Receive method forwards its arguments unchanged to the public event of the same
		/// meaning, doing nothing when it has no subscribers.
		/// </summary>
		private void OnSupplyReceive(ItemOverlapBinder binder, int value)
		{
			if (onSupplyBinder != null)
				onSupplyBinder(binder, value);
		}
		private void OnConsumeReceive(ItemOverlapBinder binder, int value)
		{
			if (onConsumeBinder != null)
				onConsumeBinder(binder, value);
		}

		public void OnChangeBattlePowerReceive(ItemInfo info)
		{
			if (onChangeBattlePower != null)
				onChangeBattlePower(info);
		}
		public void OnSmeltReceive(ItemInfo info)
		{
			if (onSmelt != null)
				onSmelt(info);
		}

		/// <summary>
		/// Relays for equipment and gem slot events, attached in CreateEquipmentItemEquipSlot,
		/// CreateGemItemEquipSlot and LoadFromJsonData.
		/// </summary>
		void OnEquipItemOfEquipmentEquipSlotReceive(EquipmentItemEquipSlot equip_slot, EquipmentItemInfo info)
		{
			if (onEquipItemOfEquipmentEquipSlot != null)
				onEquipItemOfEquipmentEquipSlot(equip_slot, info);
		}
		void OnEquipItemAllOfEquipmentEquipSlotReceive(EquipmentItemEquipSlot equip_slot, List<EquipmentItemInfo> info_list)
		{
			if (onEquipItemAllOfEquipmentEquipSlot != null)
				onEquipItemAllOfEquipmentEquipSlot(equip_slot, info_list);
		}
		void OnUnEquipItemOfEquipmentEquipSlotReceive(EquipmentItemEquipSlot equip_slot, EquipmentItemInfo info)
		{
			if (onUnEquipItemOfEquipmentEquipSlot != null)
				onUnEquipItemOfEquipmentEquipSlot(equip_slot, info);
		}
		void OnUnEquipItemAllOfEquipmentEquipSlotReceive(EquipmentItemEquipSlot equip_slot, List<EquipmentItemInfo> info_list)
		{
			if (onUnEquipItemAllOfEquipmentEquipSlot != null)
				onUnEquipItemAllOfEquipmentEquipSlot(equip_slot, info_list);
		}
		void OnChangeBattlePowerOfEquipmentEquipSlotReceive(EquipmentItemEquipSlot equip_slot)
		{
			if (onChangeBattlePowerOfEquipmentEquipSlot != null)
				onChangeBattlePowerOfEquipmentEquipSlot(equip_slot);
		}

		void OnEquipItemOfGemEquipSlotReceive(GemItemEquipSlot slot, GemItemInfo info)
		{
			if (onEquipItemOfGemEquipSlot != null)
				onEquipItemOfGemEquipSlot(slot, info);
		}
		void OnUnEquipItemOfGemEquipSlotReceive(GemItemEquipSlot slot, GemItemInfo info)
		{
			if (onUnEquipItemOfGemEquipSlot != null)
				onUnEquipItemOfGemEquipSlot(slot, info);
		}
		void OnUnEquipItemAllOfGemEquipSlotReceive(GemItemEquipSlot slot)
		{
			if (onUnEquipItemAllOfGemEquipSlot != null)
				onUnEquipItemAllOfGemEquipSlot(slot);
		}
		void OnChangeBattlePowerOfGemEquipSlotReceive(GemItemEquipSlot slot)
		{
			if (onChangeBattlePowerOfGemEquipSlot != null)
				onChangeBattlePowerOfGemEquipSlot(slot);
		}

		#endregion

		/// <summary>
		/// Pre-increment over one shared counter: creating an item, then an equipment slot, then a
		/// gem slot from a counter of 0 gives them 1, 2 and 3, so these kinds never receive the
		/// same value from this method.
		/// </summary>
		public int GenerateUID()
		{
			return ++id_count_;
		}
		#region Save & Load

		/// <summary>
		/// Each item is written as an item_id and its own item_info data, so that loading can pick
		/// the concrete class before the item reads its data. Empty collections are written as
		/// null, and binders are not saved because they are rebuilt on demand.
		/// </summary>
		public override JsonData SaveToJsonData()
		{
			JsonData root_jdata = new JsonData();
			root_jdata["id_count"] = id_count_;

			root_jdata["item_inventory"] = item_inventory_.SaveToJsonData();

			if (0 < info_list_.Count)
			{
				JsonData item_list_root_jdata = new JsonData();
				foreach (var item_info in info_list_)
				{
					JsonData item_jdata = new JsonData();
					item_jdata["item_id"] = item_info.itemID;
					item_jdata["item_info"] = item_info.SaveToJsonData();

					item_list_root_jdata.Add(item_jdata);
				}
				root_jdata["info_list"] = item_list_root_jdata;
			}
			else root_jdata["info_list"] = null;

			if (0 < equipment_item_equip_slot_.Count)
			{
				JsonData equip_slot_root_jdata = new JsonData();
				foreach (var slot in equipment_item_equip_slot_)
				{
					equip_slot_root_jdata.Add(slot.Value.SaveToJsonData());
				}

				root_jdata["equip_slot_list"] = equip_slot_root_jdata;
			}
			else root_jdata["equip_slot_list"] = null;

			if(0 < gem_item_equip_slot_.Count)
			{
				JsonData gem_slot_root_jdata = new JsonData();
				foreach(var slot in gem_item_equip_slot_)
				{
					gem_slot_root_jdata.Add(slot.Value.SaveToJsonData());
				}

				root_jdata["gem_slot_list"] = gem_slot_root_jdata;
			}
			else root_jdata["gem_slot_list"] = null;

			return root_jdata;
		}
		/// <summary>
		/// Rebuilds in order: counter, inventory, items, equipment slots, gem slots. Instances go
		/// into the collections with Dictionary.Add, so a uid already present throws
		/// ArgumentException. Loaded items are passed to the inventory without the IsInventoryItem
		/// test that CreateItemInfo applies.
		/// </summary>
		public override bool LoadFromJsonData(JsonData jdata)
		{
			if (jdata == null)
				return false;

			if (jdata["id_count"] != null)
				id_count_ = (int)jdata["id_count"];

			item_inventory_.LoadFromJsonData(jdata["item_inventory"]);

			if (jdata.ContainsKey("info_list") && jdata["info_list"] != null)
			{
				for (int num = 0; num < jdata["info_list"].Count; ++num)
				{
					if (jdata["info_list"][num] == null)
						continue;

					// The saved item_id chooses the concrete class; entries whose id the table
					// does not know are skipped.
					var item_info = CreateItemInfo<ItemInfoImpl>((int)jdata["info_list"][num]["item_id"]);
					if (item_info == null)
						continue;

					// GenerateUID is not called here, so the key used below is whatever uniqueID
					// the item holds after loading its own data.
					item_info.Init();
					item_info.LoadFromJsonData(jdata["info_list"][num]["item_info"]);

					info_dict_.Add(item_info.uniqueID, item_info);
					info_list_.Add(item_info);
					item_inventory_.AddItemInfo(item_info);
				}
			}

			if (jdata.ContainsKey("equip_slot_list") && jdata["equip_slot_list"] != null)
			{
				for (int num = 0; num < jdata["equip_slot_list"].Count; ++num)
				{
					if (jdata["equip_slot_list"][num] == null)
						continue;

					// Wired the same way as in CreateEquipmentItemEquipSlot, but the uid is the
					// one read by LoadFromJsonData instead of a newly generated one.
					var equip_slot = new EquipmentItemEquipSlotImpl();
					equip_slot.onEquipItem += OnEquipItemOfEquipmentEquipSlotReceive;
					equip_slot.onEquipItemAll += OnEquipItemAllOfEquipmentEquipSlotReceive;
					equip_slot.onUnEquipItem += OnUnEquipItemOfEquipmentEquipSlotReceive;
					equip_slot.onUnEquipItemAll += OnUnEquipItemAllOfEquipmentEquipSlotReceive;
					equip_slot.onChangeBattlePower += OnChangeBattlePowerOfEquipmentEquipSlotReceive;
					equip_slot.Init(this);
					equip_slot.LoadFromJsonData(jdata["equip_slot_list"][num]);

					equipment_item_equip_slot_.Add(equip_slot.uniqueID, equip_slot);
				}
			}

			if(jdata.ContainsKey("gem_slot_list") && jdata["gem_slot_list"] != null)
			{
				for(int num = 0; num < jdata["gem_slot_list"].Count; ++num)
				{
					if (jdata["gem_slot_list"][num] == null)
						continue;

					// Wired like CreateGemItemEquipSlot; owner item uid, slot data id and uid come
					// from the saved data and not from arguments.
					var gem_slot = new GemItemEquipSlotImpl();
					gem_slot.onEquipItem += OnEquipItemOfGemEquipSlotReceive;
					gem_slot.onUnEquipItem += OnUnEquipItemOfGemEquipSlotReceive;
					gem_slot.onUnEquipItemAll += OnUnEquipItemAllOfGemEquipSlotReceive;
                    gem_slot.onChangeBattlePower += OnChangeBattlePowerOfGemEquipSlotReceive;
					gem_slot.Init(this);
					gem_slot.LoadFromJsonData(jdata["gem_slot_list"][num]);

					gem_item_equip_slot_.Add(gem_slot.uniqueID, gem_slot);
				}
			}

			return true;
		}

		#endregion
	}
}
