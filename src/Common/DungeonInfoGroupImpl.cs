/*
 * Keeps the dungeons of one dungeon type, tracks which one is selected and which was last cleared,
 * and saves or restores that state as JSON. Subclasses supply the concrete dungeon object and the
 * reward lookup. Dungeons must be added with CreateDungeonInfo before LoadFromJsonData or
 * DefaultSetting, since both only walk the dungeons already held. Stage-clear events from each
 * dungeon are passed on through this group's own onClearStage event.
 */
using System;
using System.Collections.Generic;

namespace Common
{
    public abstract class DungeonInfoGroupImpl : DungeonInfoGroup
    {
        private DungeonInfoImpl selected_dungeon_info_ = null;
        private DungeonInfoImpl last_clear_dungeon_info_ = null;

        /// <summary>
        /// The list keeps creation order, which index lookup, saving and the last-cleared fallback
        /// in LoadFromJsonData depend on. The dictionary gives lookup by dungeon ID.
        /// CreateDungeonInfo and UnInit are the only places that change either collection.
        /// </summary>
        private List<DungeonInfoImpl>        info_list_ = new List<DungeonInfoImpl>();
        private Dictionary<int, DungeonInfoImpl> info_dict_ = new Dictionary<int, DungeonInfoImpl>();

        public abstract DungeonType dungeonType { get; }

        public abstract List<RewardInfo> GetDungeonRewardListByDungeonID(int dungeon_id);
        public abstract DungeonInfoImpl CreateDungeonInfoInstance();
        protected DungeonInfoGroupImpl() {}

        public delegate void OnClearDungeon(DungeonInfoGroup group_info, DungeonInfo dungeon_info);
        public event OnClearDungeon onClearDungeon = null;
        public delegate void OnClearStage(DungeonInfo dungeon_info, StageInfo stage_info);
        public event OnClearStage onClearStage = null;
        #region DungeonInfoGroup
        public virtual DungeonInfo selectedDungeonInfo { get { return selected_dungeon_info_; } }
        public virtual DungeonInfo lastClearDungeonInfo { get { return last_clear_dungeon_info_; } }
        /// <summary>
        /// The string table key comes from the type's upper-cased name, so a type whose ToString
        /// gives "Normal" looks up "KEY_DUNGEON_NORMAL".
        /// </summary>
        public virtual string name { get { return StringTable.Get(string.Format("KEY_DUNGEON_{0}", dungeonType.ToString().ToUpper())); } }
        public virtual string description { get { return string.Empty; } }
        
        public virtual void Init() {}
        public virtual void UnInit()
        {
            // Each dungeon is unsubscribed from the relay handler added in CreateDungeonInfo, so a
            // dungeon that is kept elsewhere no longer raises this group's onClearStage.
            foreach(var v in info_list_)
            {
                v.UnInit();
                v.onClearStage -= OnClearStageReceive;
            }
            info_list_.Clear();
            info_dict_.Clear();
            selected_dungeon_info_ = null;
            last_clear_dungeon_info_ = null;
        }

        public virtual void MoveFrame() {}

        public virtual int GetCountOfDungeonInfo()
        {
            return info_list_.Count;
        }

        public virtual DungeonInfo GetDungeonInfoByIndex(int index)
        {
            // An index at or past Count gives null rather than an exception.
            if (index < info_list_.Count)
                return info_list_[index];

            return null;
        }

        public virtual DungeonInfo GetDungeonInfoByID(int dungeon_id)
        {
            DungeonInfoImpl dungeon_info = null;
            info_dict_.TryGetValue(dungeon_id, out dungeon_info);

            return dungeon_info;
        }

        public virtual DungeonInfo GetNextDungeonInfoByID(int dungeon_id)
        {
            // Which dungeon comes next is decided by the dungeon table, not by list order. The
            // result is null if the table has no next entry or that ID was never added to this
            // group.
            var dungeon_data = GameTable<DungeonTableDataManager>.instance.GetNextDungeonTableDataByID(dungeon_id);
            if(dungeon_data != null)
                return GetDungeonInfoByID(dungeon_data.dungeonID);
            
            return null;
        }

        public virtual DungeonInfo GetNextDungeoninfoBySelected()
        {
            return GetNextDungeonInfoByID(selected_dungeon_info_.dungeonID);
        }

        public virtual bool SelectDungeonByID(int dungeon_id)
        {
            DungeonInfoImpl dungeon_info = null;
            if (info_dict_.TryGetValue(dungeon_id, out dungeon_info))
            { 
                selected_dungeon_info_ = dungeon_info;
                // Selecting a dungeon also resets its stage selection to the first stage, and that
                // includes selections made while loading.
                selected_dungeon_info_.SelectFirstStage();
                return true;
            }

            return false;
        }

        public virtual bool SelectFirstDungeon()
        {
            var first_dungeon_info = GetDungeonInfoByIndex(0);
            if (first_dungeon_info != null)
                return SelectDungeonByID(first_dungeon_info.dungeonID);

            return false;
        }

        public virtual bool SelectNextDungeonByID(int dungeon_id)
        {
            // Returns false when the table has no next dungeon or the next ID is not in this
            // group. In both cases the current selection is left unchanged.
            var dungeon_data = GameTable<DungeonTableDataManager>.instance.GetNextDungeonTableDataByID(dungeon_id);
            if(dungeon_data != null)
                return SelectDungeonByID(dungeon_data.dungeonID);
            return false;
        }

        public virtual bool SelectNextDungeonBySelected()
        {
            return SelectNextDungeonByID(selected_dungeon_info_.dungeonID);
        }

        public virtual bool SelectNextDungeonIfClearSelected()
        {
            if(selected_dungeon_info_.isClear == false) return false;
            return SelectNextDungeonBySelected();
        }


        public virtual List<RewardInfo> ClearDungeonByID(int dungeon_id)
        {
            // Rewards are looked up before the ID is checked, so an ID that is not in this group
            // still returns its rewards but marks nothing as cleared.
            var rewards = GetDungeonRewardListByDungeonID(dungeon_id);
            
            DungeonInfoImpl dungeon_info = null;
            if (info_dict_.TryGetValue(dungeon_id, out dungeon_info))
            {
                // The clear flag and last-cleared dungeon are set before the event fires, so
                // handlers already see the updated state.
                dungeon_info.isClear = true;
                last_clear_dungeon_info_ = dungeon_info;
                        
                if (onClearDungeon != null)
                    onClearDungeon(this, dungeon_info);
            }

            return rewards;
        }

        public virtual List<RewardInfo> ClearDungeonBySelected()
        {
            return ClearDungeonByID(selected_dungeon_info_.dungeonID);
        }
        #endregion

        public DungeonInfoImpl CreateDungeonInfo(int dungeon_id)
        {
            var dungeon_info = CreateDungeonInfoInstance();
            dungeon_info.owner = this;
            dungeon_info.dungeonID = dungeon_id;
            // Subscribing here lets OnClearStageReceive pass this dungeon's stage clears on to
            // listeners of the group.
            dungeon_info.onClearStage += OnClearStageReceive;
            dungeon_info.Init();

            info_list_.Add(dungeon_info);
            // Dictionary.Add throws ArgumentException for an ID that is already held.
            info_dict_.Add(dungeon_info.dungeonID, dungeon_info);

            return dungeon_info;
        }

        void OnClearStageReceive(DungeonInfo dungeon_info, StageInfo stage_info)
        {
            if (onClearStage != null)
                onClearStage(dungeon_info, stage_info);
        }

        #region save/Load
        public virtual LitJson.JsonData SaveToJsonData()
        {
            var jdata = new LitJson.JsonData();
            foreach(var v in info_list_)
            {
                // Each dungeon is stored under a key made from its ID, for example "dungeon_id_3".
                // LoadFromJsonData builds the same keys, so the two formats must match.
                jdata[string.Format("dungeon_id_{0}", v.dungeonID)] = v.SaveToJsonData();
            }

            jdata["selected_dungeon_id"] = selected_dungeon_info_.dungeonID;
            
            if(last_clear_dungeon_info_ != null)
                jdata["last_clear_dungeon_id"] = last_clear_dungeon_info_.dungeonID;
            else jdata["last_clear_dungeon_id"] = null;

            return jdata;
        }

        public virtual bool LoadFromJsonData(LitJson.JsonData jdata)
        {
            if (jdata == null)
                return false;

            foreach(var v in info_list_)
            {
                var tmp = string.Format("dungeon_id_{0}", v.dungeonID);
                // A dungeon whose key is missing, or whose own load returns false, falls back to
                // its default state, so one bad entry does not stop the rest from loading.
                if(jdata.ContainsKey(tmp) == false || v.LoadFromJsonData(jdata[tmp]) == false)
                    v.DefaultSetting();
            }

            if(jdata["selected_dungeon_id"] != null)
                SelectDungeonByID((int)jdata["selected_dungeon_id"]);

            if(jdata.ContainsKey("last_clear_dungeon_id") && jdata["last_clear_dungeon_id"] != null)
                last_clear_dungeon_info_ = GetDungeonInfoByID((int)jdata["last_clear_dungeon_id"]) as DungeonInfoImpl;

            // If there was no saved selection, or its ID is not in this group, the first dungeon
            // is selected instead.
            if(selected_dungeon_info_ == null)
                SelectFirstDungeon();

            if(last_clear_dungeon_info_ == null)
            {
                // With no saved last-cleared dungeon, this takes the last dungeon in the leading
                // run of cleared ones. Clear flags of true, true, false, true give the second
                // dungeon. If the first dungeon is not cleared, the field stays null.
                foreach(var v in info_list_)
                {
                    if(v.isClear == false) break;
                    last_clear_dungeon_info_ = v;
                }
            }

            return true;
        }

        public virtual void DefaultSetting()
        {
            foreach (var v in info_list_)
            {
                v.DefaultSetting();
            }

            // Selection happens after every dungeon is reset, so the first dungeon's stage
            // selection starts from its default state.
            SelectFirstDungeon();
        }
        #endregion
    }
}
