/*
 * Holds one dungeon's stages and its progress. Init reads the dungeon table row by dungeonID,
 * which must be set first, and creates a stage info for each stage table row between its start and
 * end stage IDs. The stages are kept in both a list and a dictionary keyed by stage ID. One stage
 * is selected at a time; clearing it copies a PlayRecord into that stage, raises onClearStage, and
 * grants the stage reward. Subclasses supply dungeonType, and the JSON save/load keeps stage
 * results, the clear flag and the selected stage.
 */
using System.Collections.Generic;

namespace Common
{
    /// <summary>
    /// Results of one stage run, copied into the stage by ClearStageBySelected.
    /// </summary>
    public class PlayRecord
    {
        public PlayRecord()
        {
        }

        public System.TimeSpan playTime { get; set; }

        public float minHpRate { get; set; }
    }

    public abstract class DungeonInfoImpl : DungeonInfo
    {
        public delegate void OnClearStage(DungeonInfo dungeon_info, StageInfo stage_info);
        /// <summary>
        /// Raised after the stage's clear flag, play time and minimum HP rate are updated, with
        /// this dungeon and that stage.
        /// </summary>
        public event OnClearStage onClearStage;

        private DungeonInfoGroup owner_;
        private int dungeon_id_;

        private List<StageInfoImpl> info_list_ = new List<StageInfoImpl>();
        private Dictionary<int, StageInfoImpl> info_dict_ = new Dictionary<int, StageInfoImpl>();

        /// <summary>
        /// Null until a select succeeds; selectedStageID, SelectNextStageIfClearSelected and
        /// SaveToJsonData read it without a null check.
        /// </summary>
        private StageInfoImpl selected_stage_info_;

        /// <summary>
        /// Dungeon-level clear flag set only through isClear, separate from the stage flags.
        /// </summary>
        private bool clear_;

        private DungeonTableData dungeon_data_;

        protected DungeonInfoImpl()
        {

        }

        public int dungeonID
        {
            get{ return dungeon_id_; }
            set{ dungeon_id_ = value; }
        }

        public abstract DungeonType dungeonType{ get; }

        public DungeonInfoGroup owner
        {
            get{ return owner_; }
            set{ owner_ = value; }
        }

        public StageInfo selectedStageInfo
        {
            get{ return selected_stage_info_; }
        }

        public int selectedStageID
        {
            get
            {
                return selectedStageInfo.stageID;
            }
        }

        // 던전 정보 테이블을 쓰려고 만든 프로퍼티
        public DungeonTableData dungeonTableData
        {
            get
            {
                // Cached on first use by dungeon_id_; UnInit drops the cache so a later read looks
                // up the current ID again.
                if(dungeon_data_ == null)
                {
                    dungeon_data_ = GameTable<DungeonTableDataManager>.instance.GetDungeonTableDataByID(dungeon_id_);
                }

                return dungeon_data_;
            }
        }

        public string name
        {
            get{ return dungeonTableData.name; }
        }

        public bool isClear
        {
            get{ return clear_; }
            set{ clear_ = value; }
        }

        protected List<StageInfoImpl> infoList
        {
            get { return info_list_; }
        }

        protected Dictionary<int, StageInfoImpl> infoDict
        {
            get { return info_dict_; }
        }

        public virtual void Init()
        {
            // Stage IDs from the table must be unique, because Dictionary.Add throws on a
            // duplicate key.
            List<StageTableData> data_list = GameTable<StageTableDataManager>.instance.GetStageTableDataListByRange(dungeonTableData.startStageID, dungeonTableData.endStageID);
            foreach(var iter in data_list)
            {
                StageInfoImpl info = new StageInfoImpl();
                info.stageID = iter.stageID;
                info.isClear = false;
                info.Init();

                info_list_.Add(info);
                info_dict_.Add(info.stageID, info);
            }
        }

        public virtual void UnInit()
        {
            // Tears down every stage and clears the lists, the selection and the cached table row.
            foreach(var iter in info_list_)
            {
                iter.UnInit();
            }

            info_list_.Clear();
            info_dict_.Clear();

            selected_stage_info_ = null;

            dungeon_data_ = null;
        }

        public int GetCountOfStageInfo()
        {
            return info_list_.Count;
        }

        public StageInfo GetStageInfoByIndex(int index)
        {
            // Indices at or past Count give null.
            if(index < info_list_.Count)
            {
                return info_list_[index];
            }

            return null;
        }

        public StageInfo GetStageInfoAtLast()
        {
            if(0 < info_list_.Count)
            {
                return info_list_[info_list_.Count - 1];
            }

            return null;
        }

        public StageInfo GetStageInfoByStageID(int id)
        {
            StageInfoImpl info = null;
            // Both paths return info, which TryGetValue leaves null when the ID is not in this
            // dungeon.
            if(info_dict_.TryGetValue(id, out info))
            {
                return info;
            }

            return info;
        }

        public bool SelectStageByID(int stage_id)
        {
            StageInfoImpl info = null;
            // An unknown ID leaves the current selection unchanged and returns false.
            if(info_dict_.TryGetValue(stage_id, out info) == true)
            {
                selected_stage_info_ = info;

                return true;
            }

            return false;
        }

        public bool SelectNextStage(int stage_id)
        {
            // Uses the table's next stage. Example: with end stage 110, the next stage of 110 is
            // not in this dungeon, so SelectStageByID fails and the method returns false.
            var stage_data = GameTable<StageTableDataManager>.instance.GetNextStageTableDataByStageID(stage_id);
            if(stage_data == null)
            {
                return false;
            }

            return SelectStageByID(stage_data.stageID);
        }

        public bool SelectNextStageBySelected()
        {
            return SelectNextStage(selectedStageID);
        }

        public bool SelectNextStageIfClearSelected()
        {
            // Advances only when the selected stage is already cleared.
            if(selected_stage_info_.isClear == true)
            {
                return SelectNextStageBySelected();
            }

            return false;
        }

        public bool SelectFirstStage()
        {
            return SelectStageByID(dungeonTableData.startStageID);
        }

        public bool IsNextableStageInfo(int stage_id)
        {
            StageTableData stage_data = GameTable<StageTableDataManager>.instance.GetNextStageTableDataByStageID(stage_id);
            if(stage_data == null)
            {
                return false;
            }

            // Checks the next ID against the table's start/end range rather than the stage
            // dictionary.
            return !IsInvalidStageID(stage_data.stageID);
        } 

        public bool IsNextableStageInfoBySelected()
        {
            return IsNextableStageInfo(selectedStageID);
        }

        public virtual List<RewardInfo> ClearStageBySelected(PlayRecord record)
        {
            StageInfoImpl info;
            // The stage is marked cleared and the event raised before rewards are granted, so
            // handlers see the updated stage.
            if(info_dict_.TryGetValue(selectedStageID, out info))
            {
                info.isClear = true;
                info.playTime = record.playTime;
                info.minHpRate = record.minHpRate;

                if(onClearStage != null)
                {
                    onClearStage(this, info);
                }
            }

            return GetStageRewardListByStageID(selectedStageID);
        }

        public List<RewardInfo> GetStageRewardListByStageID(int stage_id)
        {
            List<RewardInfo> reward_list = new List<RewardInfo>();

            StageInfoImpl info;
            if(info_dict_.TryGetValue(stage_id, out info))
            {
                // Grants the stage reward once; unlike the daily dungeon clear, items that cannot
                // be created are not mailed.
                reward_list.AddRange(AccountInfo<RewardInfoManager>.instance.GainRewardByRewardID(RewardType.StageClear, info.stageData.rewardID, 1, GainRewardOption.NoSendMailIfCantCreateItem));
            }

            return reward_list;
        }

        /// <summary>
        /// 해당 던전의 모든 스테이지 플레이 타임을 합한 도전 시간을 리턴
        /// </summary>
        public System.TimeSpan GetTotalPlayTime()
        {
            var total_time = new System.TimeSpan();
            foreach(var iter in info_list_)
            {
                // Uncleared stages add whatever playTime they currently hold.
                total_time += iter.playTime;
            }

            return total_time;
        }

        // 유효하지 않은 스테이지 ID 인가?
        protected virtual bool IsInvalidStageID(int stage_id)
        {
            // Example: with start 101 and end 110, IDs 100 and 111 are invalid, while 101 and 110
            // are valid.
            return( dungeonTableData.startStageID > stage_id || stage_id > dungeonTableData.endStageID );
        }

        public virtual LitJson.JsonData SaveToJsonData()
        {
            LitJson.JsonData jroot = new LitJson.JsonData();
            // Only cleared stages are written; the others are null and on load fall back to
            // DefaultSetting.
            foreach(StageInfoImpl iter in info_list_)
            {
                if(iter.isClear == true)
                {
                    jroot[string.Format("stage_id_{0}", iter.stageID)] = iter.SaveToJsonData();
                }
                else jroot[string.Format("stage_id_{0}", iter.stageID)] = null;
            }
            jroot["dungeon_id"] = this.dungeon_id_;
            jroot["clear"] = this.clear_;
            // Requires a selected stage.
            jroot["selected_stage_id"] = selected_stage_info_.stageID;

            return jroot;
        }

        public virtual bool LoadFromJsonData(LitJson.JsonData jdata)
        {
            // Json 데이터 없다는 말은 한번도 플레이 한 적이 없다는 말.
            if(jdata == null)
            {
                return false;
            }

            foreach(StageInfoImpl iter in info_list_)
            {
                var key = string.Format("stage_id_{0}", iter.stageID);
                if(jdata.ContainsKey(key) == false || iter.LoadFromJsonData(jdata[key]) == false)
                {
                    // A stage whose key is missing, or whose data fails to load, gets its defaults
                    // without failing the dungeon load.
                    iter.DefaultSetting();
                }
            }

            if(jdata["clear"] != null)
            {
                clear_ = (bool)jdata["clear"];
            }

            if(jdata["selected_stage_id"] != null)
            {
                // A saved ID outside this dungeon leaves the selection unchanged; if nothing is
                // selected after that, the first stage is used.
                SelectStageByID((int)jdata["selected_stage_id"]);
            }

            if(selected_stage_info_ == null)
            {
                SelectStageByID(dungeonTableData.startStageID);
            }

            return true;
        }

        /// <summary>
        /// Resets every stage, then selects the dungeon's start stage.
        /// </summary>
        public virtual void DefaultSetting()
        {
            foreach(StageInfoImpl iter in info_list_)
            {
                iter.DefaultSetting();
            }

            SelectStageByID(dungeonTableData.startStageID);
        }
    }
}
