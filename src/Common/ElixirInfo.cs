/*
 * Tracks the account's mysterious elixirs. Each ElixirInfoImpl holds an elixir's ID, level and
 * limit-break level, and reads its level caps, ability values and battle power from game tables.
 * ElixirInfoManagerImpl creates elixirs and slots, checks and applies level-ups and limit breaks,
 * and saves or loads everything as JSON. Elixirs and slots take their unique IDs from one counter
 * in the manager, and that counter is saved along with them. Slots raise level-up and battle-power
 * events that the manager passes on through its own events. Loading appends to the existing
 * collections.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;
using Utility;
using Common;


// Include namespace
namespace Common
{
    /// <summary>신비한 영약 정보</summary>
    public class ElixirInfoImpl : ElixirInfo
    {
        // ==============================================================================
        public delegate void OnLevelUp(ElixirInfo info, int prev_level);
        public delegate void OnChangeBattlePower(ElixirInfo info);

        // ==============================================================================
        private int unique_id_;
        private int elixir_id_;
        private int level_;
        private int limitbreak_level_;

        /// <summary>
        /// Cached table rows. levelTableData and limitbreakLevelTableData fetch their row again
        /// whenever the cached row's level no longer matches the current one. elixirTableData is
        /// looked up on first read and kept until UnInit clears it.
        /// </summary>
        private ElixirTableData elixir_table_data_;
        private ElixirLevelTableData level_table_data_;
        private ElixirLimitbreakLevelTableData limitbreak_level_table_data_;

        /// <summary>
        /// Scratch instance for GetNextLevelElixir. It is created on first use and overwritten on
        /// every later call, so an earlier preview changes when a new one is asked for.
        /// </summary>
        private ElixirInfoImpl copy_elixir_;

        // ------------------------------------------------------------------------------
        /// <summary><see cref="ElixirInfo.onLevelUp"/></summary>
        public event OnLevelUp onLevelUp;
        /// <summary><see cref="ElixirInfo.onChangeBattlePower"/></summary>
        public event OnChangeBattlePower onChangeBattlePower;

        // ==============================================================================
        // constructor
        // ------------------------------------------------------------------------------
        /// <summary> 생성자 </summary>
        public ElixirInfoImpl()
        {
        }

        // ==============================================================================
        // method
        // ------------------------------------------------------------------------------
        /// <summary> 초기화 </summary>
        public void Init()
        {
        }

        /// <summary> 종료 </summary>
        public void UnInit()
        {
            // Resets every field and drops the cached rows and the scratch copy. Event subscribers
            // stay attached.
            unique_id_ = 0;
            elixir_id_ = 0;
            level_ = 0;
            limitbreak_level_ = 0;

            elixir_table_data_ = null;
            level_table_data_ = null;
            limitbreak_level_table_data_ = null;

            copy_elixir_ = null;
        }

        // ------------------------------------------------------------------------------
        /// <summary><see cref="ElixirInfo.uniqueID"/></summary>
        public int uniqueID
        {
            get { return unique_id_; }
            set { unique_id_ = value; }
        }
        /// <summary><see cref="ElixirInfo.elixirID"/></summary>
        public int elixirID
        {
            get { return elixir_id_; }
            set { elixir_id_ = value; }
        }
        /// <summary><see cref="ElixirInfo.level"/></summary>
        public int level
        {
            get { return level_; }
            set { level_ = value; }
        }
        /// <summary><see cref="ElixirInfo.limitbreakLevel"/></summary>
        public int limitbreakLevel
        {
            get { return limitbreak_level_; }
            set { limitbreak_level_ = value; }
        }
        
        /// <summary><see cref="ElixirInfo.maxLevel"/></summary>
        public int maxLevel
        {
            // Without a limit-break row for the current limit-break level, the cap comes from the
            // elixir table. With such a row, the cap is that row's increaseMaxLevel; for example,
            // a base cap of 10 and a row with increaseMaxLevel 20 give 20.
            get { return limitbreakLevelTableData == null ? elixirTableData.maxLevel : limitbreakLevelTableData.increaseMaxLevel; }
        }
        /// <summary><see cref="ElixirInfo.prevMaxLevel"/></summary>
        public int prevMaxLevel
        {
            get
            {
                // The cap before the current limit break is the previous limit-break row's
                // increaseMaxLevel, or the base cap when there is no previous row. For example, it
                // is 10 when the first break raised the cap to 20. With no limit-break row at all
                // the result is 0, so the band starts at zero.
                if(limitbreakLevelTableData != null)
                {
                    var prev_level_table_data = GameTable<ElixirLimitbreakLevelTableDataManager>.instance.GetPrevLimitbreakLevelTableDataByLevel(limitbreakLevel);
                    return prev_level_table_data == null ? elixirTableData.maxLevel : prev_level_table_data.increaseMaxLevel;
                }

                return 0;
            }
        }
        /// <summary><see cref="ElixirInfo.relativeLevelRate"/></summary>
        public float relativeLevelRate
        {
            // Progress within the current cap band. With prevMaxLevel 10, maxLevel 20 and level 15
            // this is 1 - (20-15)/10 = 0.5. Without a limit break, level 4 of cap 10 gives 1 -
            // 6/10 = 0.4. Clamp01 gives 0 for a level below the band and 1 for a level above the
            // cap.
            get { return 1.0f - Mathf.Clamp01((float)(maxLevel - level) / (float)levelUpCount); }
        }
        /// <summary><see cref="ElixirInfo.levelUpCount"/></summary>
        public int levelUpCount
        {
            // Width of the current band. Without a limit break it equals maxLevel, because
            // prevMaxLevel is 0.
            get { return maxLevel - prevMaxLevel; }
        }
        /// <summary><see cref="ElixirInfo.isMaxLevel"/></summary>
        public bool isMaxLevel
        {
            // Uses <= so that a level stored above the cap still counts as maxed.
            get { return maxLevel <= level; }
        }

        /// <summary><see cref="ElixirInfo.elixirTableData"/></summary>
        public ElixirTableData elixirTableData
        {
            // The null-coalescing assignment runs the table lookup only while the cached row is
            // null.
            get { return elixir_table_data_ ?? (elixir_table_data_ = GameTable<ElixirTableDataManager>.instance.GetElixirTableDataByID(elixir_id_)); }
        }
        /// <summary><see cref="ElixirInfo.levelTableData"/></summary>
        public ElixirLevelTableData levelTableData
        {
            get
            {
                if (level_table_data_ == null || level_table_data_.level != level_)
                {
                    // Comparing the cached row's level against level_ means a change made through
                    // the level setter, LevelUp, Copy or loading picks up the matching row on the
                    // next read.
                    level_table_data_ = GameTable<ElixirLevelTableDataManager>.instance.GetElixirLevelTableDataByIDAndLevel(elixir_id_, level_);
                }
                return level_table_data_;
            }
        }
        /// <summary><see cref="ElixirInfo.limitbreakLevelTableData"/></summary>
        public ElixirLimitbreakLevelTableData limitbreakLevelTableData
        {
            get
            {
                if (limitbreak_level_table_data_ == null || limitbreak_level_table_data_.limitbreakLevel != limitbreak_level_)
                {
                    // Same revalidation as levelTableData, keyed on limitbreak_level_. The table
                    // may return null here, and maxLevel and prevMaxLevel treat null as "no limit
                    // break".
                    limitbreak_level_table_data_ = GameTable<ElixirLimitbreakLevelTableDataManager>.instance.GetLimitbreakLevelTableDataByLevel(limitbreak_level_);
                }
                return limitbreak_level_table_data_;
            }
        }
        // ------------------------------------------------------------------------------
        /// <summary><see cref="ElixirInfo.LevelUp()"/></summary>
        public void LevelUp()
        {
            // Reads the level before raising it so the change can be detected and passed to
            // onLevelUp.
            int prev_level = level;
            // Raises the level by one but never past maxLevel. At level 10 with cap 10 the level
            // stays 10, and the check below then suppresses both events.
            level_ = Mathf.Min(level_ + 1, maxLevel);

            // The events fire only when the level really changed, onLevelUp first and then
            // onChangeBattlePower.
            if (level != prev_level)
            {
                if (onLevelUp != null)
                    onLevelUp(this, prev_level);

                if (onChangeBattlePower != null)
                    onChangeBattlePower(this);
            }
        }

        /// <summary><see cref="ElixirInfo.GetNextLevelElixir()"/></summary>
        public ElixirInfo GetNextLevelElixir()
        {
            if(copy_elixir_ == null)
            {
                copy_elixir_ = new ElixirInfoImpl();
            }

            // Copy brings over the ID, level and limit-break level but no event subscribers, so
            // the LevelUp that follows notifies nobody listening to this elixir. At max level the
            // preview keeps the same level.
            copy_elixir_.Copy(this);
            copy_elixir_.LevelUp();
            return copy_elixir_;
        }
        
        /// <summary><see cref="ElixirInfo.GetCountOfAbilityData()"/></summary>
        public int GetCountOfAbilityData()
        {
            // Ability data always comes from the row for the current level, so it follows every
            // level change.
            return levelTableData.GetCountOfAbilityData();
        }
        /// <summary><see cref="ElixirInfo.GetAbilityDataByIndex()"/></summary>
        public AbilityData GetAbilityDataByIndex(int index)
        {
            return levelTableData.GetAbilityDataByIndex(index);
        }
        /// <summary> <see cref="ElixirInfo.GetAbilityValue()"/> </summary>
        public double GetAbilityValue(AbilityType ability_type)
        {
            return levelTableData.GetAbilityDataByAbilityType(ability_type);
        }
        /// <summary><see cref="ElixirInfo.GetBattlePower()"/></summary>
        public double GetBattlePower()
        {
            double battle_power = 0.0;
            // Sums the battle power of every ability type from STR up to but not including
            // AbilityType_Max. Each type uses this elixir's value for that type at its current
            // level.
            for (int it = (int)AbilityType.STR; it < (int)AbilityType.AbilityType_Max; ++it)
            {
                AbilityType ability_type = (AbilityType)it;
                AbilityData ability_data = new AbilityData(ability_type, GetAbilityValue(ability_type));
                battle_power += ability_data.GetBattlePower();
            }
            return battle_power;
        }

        // ==============================================================================
        /// <summary>신비한 영약 정보 복사</summary>
        private void Copy(ElixirInfoImpl elixir)
        {
            // The copy always gets unique ID 0. Its level and limit-break rows are checked against
            // the copied values by their getters.
            unique_id_ = 0;
            elixir_id_ = elixir.elixirID;
            level_ = elixir.level;
            limitbreak_level_ = elixir.limitbreak_level_;
        }

        // ==============================================================================
        // save & load
        // ------------------------------------------------------------------------------ 
        /// <summary> 저장처리 </summary>
        public JsonData SaveToJsonData()
        {
            JsonData jdata = new JsonData();

            // These key names must match the ones LoadFromJsonData reads.
            jdata["unique_id"] = unique_id_;
            jdata["id"] = elixir_id_;
            jdata["level"] = level_;
            jdata["limitbreak_level"] = limitbreak_level_;
            return jdata;
        }
        /// <summary> 불러오기 </summary>
        public bool LoadFromJsonData(JsonData jdata)
        {
            // Null input returns false. Otherwise each field is overwritten only when its key
            // holds a non-null value, so absent values keep what the object already had, and the
            // result is true.
            if (jdata == null)
                return false;

            if (jdata["unique_id"] != null)
            {
                unique_id_ = (int)jdata["unique_id"];
            }

            if (jdata["id"] != null)
            {
                elixir_id_ = (int)jdata["id"];
            }

            if (jdata["level"] != null)
            {
                level_ = (int)jdata["level"];
            }

            if (jdata["limitbreak_level"] != null)
            {
                limitbreak_level_ = (int)jdata["limitbreak_level"];
            }

            return true;
        }
    }

    // ==============================================================================
    /// <summary>신비한 영약 정보 관리자</summary>
    public class ElixirInfoManagerImpl : AccountInfo<ElixirInfoManager>, ElixirInfoManager
    {
        // ==============================================================================
        public delegate void OnElixirLevelUpInSlot(ElixirSlot slot, ElixirInfo info, int prev_level);
        public delegate void OnChangeElixirBattlePower(ElixirSlot slot);

        // ==============================================================================
        private int id_count_;

        /// <summary>
        /// info_list_ keeps creation and load order for access by index, and info_dict_ maps
        /// uniqueID to the same objects. Both are added to and cleared together.
        /// </summary>
        private List<ElixirInfoImpl> info_list_ = new List<ElixirInfoImpl>();
        private Dictionary<int, ElixirInfoImpl> info_dict_ = new Dictionary<int, ElixirInfoImpl>();
        /// <summary>
        /// Slots are keyed by their uniqueID. Saving walks this dictionary, so the saved slot order
        /// follows its enumeration.
        /// </summary>
        private Dictionary<int, ElixirSlotImpl> slot_dict_ = new Dictionary<int, ElixirSlotImpl>();

        // ------------------------------------------------------------------------------
        /// <summary><see cref="ElixirInfoManager.onElixirLevelUpInSlot"/></summary>
        public event OnElixirLevelUpInSlot onElixirLevelUpInSlot;
        /// <summary><see cref="ElixirInfoManager.onChangeElixirBattlePower"/></summary>
        public event OnChangeElixirBattlePower onChangeElixirBattlePower;
        // ==============================================================================
        // property
        // ------------------------------------------------------------------------------
        /// <summary><see cref="AccountInfo.accountType"/></summary>
        public override AccountType accountType
        {
            get { return AccountType.Elixir; }
        }

        // ==============================================================================
        // method
        // ------------------------------------------------------------------------------
        // <summary><see cref="AccountInfo.Init()"/></summary>
        public override void Init()
        {
        }

        // <summary><see cref="AccountInfo.UnInit()"/></summary>
        public override void UnInit()
        {
            // Each elixir and slot is shut down before the collections are cleared. Slots also
            // lose the manager's relay handlers, so a slot someone else still holds no longer
            // reaches this manager's events.
            foreach (var it in info_list_)
            {
                it.UnInit();
            }
            foreach (var it in slot_dict_)
            {
                it.Value.UnInit();
                it.Value.onElixirLevelUp -= OnElixirLevelUpReceive;
                it.Value.onChangeBattlePower -= OnChangeElixirBattlePowerReceive;
            }

            info_list_.Clear();
            info_dict_.Clear();
            slot_dict_.Clear();
        }

        // <summary><see cref="AccountInfo.MoveFrame()"/></summary>
        public override void MoveFrame()
        {
        }

        /// <summary><see cref="ElixirInfoManager.LevelUpElixir(int)"/></summary>
        public bool LevelUpElixir(int uid)
        {
            // The price is paid by the caller before this runs: only the level and the materials
            // are checked here (IsElixirLevelUpable would ask for the price a second time).
            var info = GetElixirInfoImplByUID(uid);
            // Refuses unknown UIDs, elixirs already at their cap, and cases where any material is
            // short.
            if (info == null || info.isMaxLevel || !IsConsumableLevelUpMaterial(uid))
                return false;

            // The row is captured before LevelUp because LevelUp changes the level, after which
            // levelTableData would return the next level's row. The materials charged are
            // therefore those listed for the level being left.
            var level_table_data = info.levelTableData;
            info.LevelUp();

            // 재료 아이템 소모
            for (int i = 0; i < level_table_data.GetCountOfMaterialItem(); ++i)
            {
                Utility.Tuple<int, int> material_item_data = level_table_data.GetMaterialItemDataByIndex(i);
                // Uses the untyped binder lookup and skips items that have no binder. Item2 of the
                // material tuple is the amount consumed.
                var item_overlap_binder = AccountInfo<ItemInfoManager>.instance.GetItemOverlapBinderByItemID(material_item_data.Item1);
                if (item_overlap_binder != null)
                {
                    item_overlap_binder.Consume(material_item_data.Item2);
                }
            }
            return true;
        }

        /// <summary><see cref="ElixirInfoManager.LimitbreakLevelUpElixirSlot(int)"/></summary>
        public bool LimitbreakLevelUpElixirSlot(int uid)
        {
            // Checks only the slot's own IsLimitbreakable and not the price.
            // IsElixirSlotLimitbreakable adds the currency check.
            var slot = GetElixirSlotImplByUID(uid);
            if (slot == null || !slot.IsLimitbreakable())
                return false;

            slot.LimitbreakLevelUp();
            return true;
        }

        /// <summary><see cref="ElixirInfoManager.IsConsumableLevelUpMaterial(int)"/></summary>
        public bool IsConsumableLevelUpMaterial(int uid)
        {
            var info = GetElixirInfoImplByUID(uid);
            if (info == null)
                return false;

            // Invalid item IDs are skipped, and an item with no combinable binder does not block.
            // Only a binder that cannot supply Item2 makes the result false, so an elixir with no
            // materials passes.
            for (int i = 0; i < info.levelTableData.GetCountOfMaterialItem(); ++i)
            {
                Utility.Tuple<int, int> material_item_data = info.levelTableData.GetMaterialItemDataByIndex(i);
                if (GameTable<ItemTableDataManager>.instance.IsInvalidItemID(material_item_data.Item1))
                {
                    continue;
                }

                var overlap_binder = AccountInfo<ItemInfoManager>.instance.GetItemOverlapBinderByItemID<CombinableItemOverlapBinder>(material_item_data.Item1);
                if (overlap_binder != null && !overlap_binder.IsConsumable(material_item_data.Item2))
                    return false;
            }

            return true;
        }

        /// <summary><see cref="ElixirInfoManager.IsElixirLevelUpable(int)"/></summary>
        public bool IsElixirLevelUpable(int uid)
        {
            var info = GetElixirInfoImplByUID(uid);
            if (info == null || info.isMaxLevel)
                return false;

            if (!IsConsumableLevelUpMaterial(uid))
                return false;

            // The price is the current level's priceType and price, so it is the cost of leaving
            // this level.
            if (!AccountInfo<CurrencyInfoManager>.instance.IsConsumable(info.levelTableData.priceType, info.levelTableData.price))
                return false;

            return true;
        }

        /// <summary><see cref="ElixirInfoManager.IsElixirSlotSmeltableAll(int)"/></summary>
        public bool IsElixirSlotSmeltableAll(int uid)
        {
            var slot = GetElixirSlotImplByUID(uid);
            if (slot == null)
                return false;

            // Returns true as soon as any elixir in the slot can level up. Only when none can does
            // it fall back to whether the slot can limit break.
            for (int i = 0; i < slot.GetCountOfElixirInfo(); ++i)
            {
                var info = slot.GetElixirInfoByIndex(i);
                if (IsElixirLevelUpable(info.uniqueID))
                    return true;
            }

            return IsElixirSlotLimitbreakable(uid);
        }

        /// <summary><see cref="ElixirInfoManager.IsElixirSlotLimitbreakable(int)"/></summary>
        public bool IsElixirSlotLimitbreakable(int uid)
        {
            var slot = GetElixirSlotImplByUID(uid);
            if (slot == null || !slot.IsLimitbreakable())
                return false;

            // The cost checked is that of the next limit-break level, taken from
            // nextLimitbreakLevelData.
            if (!AccountInfo<CurrencyInfoManager>.instance.IsConsumable(slot.nextLimitbreakLevelData.priceType, slot.nextLimitbreakLevelData.price))
                return false;

            return true;
        }

        /// <summary><see cref="ElixirInfoManager.GetCountOfElixirInfo()"/></summary>
        public int GetCountOfElixirInfo()
        {
            return info_list_.Count;
        }
        /// <summary><see cref="ElixirInfoManager.GetElixirInfoByIndex(int)"/></summary>
        public ElixirInfo GetElixirInfoByIndex(int index)
        {
            // An index at or past Count gives null instead of an element.
            return (index < info_list_.Count) ? info_list_[index] : null;
        }
        /// <summary><see cref="ElixirInfoManager.GetElixirInfoByUID(int)"/></summary>
        public ElixirInfo GetElixirInfoByUID(int uid)
        {
            return GetElixirInfoImplByUID(uid);
        }

        /// <summary> 구현체 조회 </summary>
        public ElixirInfoImpl GetElixirInfoImplByUID(int uid)
        {
            ElixirInfoImpl return_value = null;
            // TryGetValue gives null for an unknown UID, so callers only need a null check.
            if (info_dict_.TryGetValue(uid, out return_value))
            {
                return return_value;
            }
            else
            {
                return null;
            }
        }

        /// <summary><see cref="ElixirInfoManager.CreateElixirSlot()"/></summary>
        public ElixirSlot CreateElixirSlot()
        {
            var elixir_slot = new ElixirSlotImpl();
            // The slot draws from the same counter as elixirs, so a slot UID never equals an
            // elixir UID issued by the same counter.
            elixir_slot.uniqueID = GenerateUID();
            // The manager's relay handlers are attached before Init(this), and the slot is
            // registered in slot_dict_ only afterwards.
            elixir_slot.onElixirLevelUp += OnElixirLevelUpReceive;
            elixir_slot.onChangeBattlePower += OnChangeElixirBattlePowerReceive;
            elixir_slot.Init(this);

            slot_dict_.Add(elixir_slot.uniqueID, elixir_slot);
            return elixir_slot;
        }

        /// <summary><see cref="ElixirInfoManager.GetElixirSlotByUID(int)"/></summary>
        public ElixirSlot GetElixirSlotByUID(int uid)
        {
            return GetElixirSlotImplByUID(uid);
        }

        /// <summary> 구현체 조회 </summary>
        public ElixirSlotImpl GetElixirSlotImplByUID(int uid)
        {
            ElixirSlotImpl return_value = null;
            if (slot_dict_.TryGetValue(uid, out return_value))
            {
                return return_value;
            }
            else
            {
                return null;
            }
        }

        /// <summary> 신비한 영약 생성 </summary>
        public ElixirInfoImpl CreateElixirInfo(int id)
        {
            // An ID not in the elixir table returns null before GenerateUID runs, so no UID is
            // used up.
            if (GameTable<ElixirTableDataManager>.instance.IsInvalidElixirID(id))
                return null;

            var info = new ElixirInfoImpl();
            info.uniqueID = GenerateUID();
            info.elixirID = id;
            info.Init();

            info_list_.Add(info);
            // Dictionary.Add throws on a duplicate key. UIDs from GenerateUID stay fresh as long
            // as id_count_ is above every stored UID, which the saved counter provides.
            info_dict_.Add(info.uniqueID, info);

            return info;
        }

        /// <summary> 고유 ID 생성 처리 </summary>
        public int GenerateUID()
        {
            // Pre-increment, so a fresh counter issues 1 first and then 2. Saving and loading
            // id_count_ lets IDs issued after a load continue past the loaded ones.
            return ++id_count_;
        }

        // ------------------------------------------------------------------------------
        /// <summary> 신비한 영약 슬롯의 신비한 영약 레벨 올라갔을 때 처리 </summary>
        private void OnElixirLevelUpReceive(ElixirSlot slot, ElixirInfo info, int prev_level)
        {
            // Passes a slot's elixir level-up on to the manager's subscribers with the same
            // arguments, and does nothing when there are none.
            if (onElixirLevelUpInSlot != null)
                onElixirLevelUpInSlot(slot, info, prev_level);
        }
        /// <summary> 신비한 영약 슬롯 전투력 바꼈을 때 </summary>
        private void OnChangeElixirBattlePowerReceive(ElixirSlot slot)
        {
            if (onChangeElixirBattlePower != null)
                onChangeElixirBattlePower(slot);
        }

        // ==============================================================================
        // save & load
        // ------------------------------------------------------------------------------ 
        /// <summary> override : 저장처리 </summary>
        public override JsonData SaveToJsonData()
        {
            JsonData jdata = new JsonData();

            jdata["id_count"] = id_count_;

            // Both list keys are written as null first, so they exist even when there is nothing
            // to store. The loader treats null as "no entries".
            jdata["jinfo_list"] = null;
            // 신비한 영약(생성된 정보만 저장)
            if (0 < info_list_.Count)
            {
                JsonData jinfo_list = new JsonData();
                foreach (var it in info_list_)
                {
                    jinfo_list.Add(it.SaveToJsonData());
                }
                jdata["jinfo_list"] = jinfo_list;
            }
            // 신비한 영약 슬롯
            jdata["jslot_list"] = null;
            if (0 < slot_dict_.Count)
            {
                JsonData jslot_list = new JsonData();
                foreach (var it in slot_dict_)
                {
                    jslot_list.Add(it.Value.SaveToJsonData());
                }
                jdata["jslot_list"] = jslot_list;
            }

            return jdata;
        }
        /// <summary> override : 저장된 데이터 불러오기 </summary>
        public override bool LoadFromJsonData(JsonData jdata)
        {
            if (jdata == null)
                return false;

            // ID 카운트
            if (jdata["id_count"] != null)
            {
                // The counter is restored before any new UID can be issued, so later
                // CreateElixirInfo and CreateElixirSlot calls continue after the loaded IDs.
                id_count_ = (int)jdata["id_count"];
            }

            // 신비한 영약
            JsonData jinfo_list = jdata.ContainsKey("jinfo_list") ? jdata["jinfo_list"] : null;
            if (jinfo_list != null)
            {
                for (int i = 0; i < jinfo_list.Count; ++i)
                {
                    // Each elixir is built, initialised and filled from its JSON before it is
                    // registered. Its uniqueID comes from the saved data, not from GenerateUID.
                    var info = new ElixirInfoImpl();
                    info.Init();
                    info.LoadFromJsonData(jinfo_list[i]);

                    info_list_.Add(info);
                    // Add throws if a loaded uniqueID is already present, for example when loading
                    // into a manager that was not cleared with UnInit.
                    info_dict_.Add(info.uniqueID, info);
                }
            }

            // 신비한 영약 슬롯
            JsonData jslot_list = jdata.ContainsKey("jslot_list") ? jdata["jslot_list"] : null;
            if (jslot_list != null)
            {
                for (int i = 0; i < jslot_list.Count; ++i)
                {
                    var slot = new ElixirSlotImpl();
                    // Wiring matches CreateElixirSlot: relay handlers first, then Init(this), then
                    // the slot's own data. The UID is read from the save before the slot is keyed.
                    slot.onElixirLevelUp += OnElixirLevelUpReceive;
                    slot.onChangeBattlePower += OnChangeElixirBattlePowerReceive;
                    slot.Init(this);
                    slot.LoadFromJsonData(jslot_list[i]);

                    slot_dict_.Add(slot.uniqueID, slot);
                }
            }

            return true;
        }
    }
}
