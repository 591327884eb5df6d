/*
 * Builds and tracks the daily dungeons as groups, one per DailyType, inside the general
 * dungeon-group base. Init creates a dungeon info for each daily dungeon table row and files it
 * under its day's group, which is stored in both a list and a dictionary. One group is selected at
 * a time, and a finish time set to the next midnight on the server clock marks when the day rolls
 * over. MoveFrame and LoadFromJsonData both check that time; once it has passed they select
 * today's group, restore every group, and set a new finish time. Save and load write and read each
 * group under its own key after the base data.
 */
using System.Collections.Generic;

namespace Common
{
    public class DailyDungeonInfoGroupImpl : DungeonInfoGroupImpl, DailyDungeonInfoGroup
    {
        /// <summary>
        /// Groups in the order their type first appears in the table; index lookups, Restore, Save
        /// and Load go through this list.
        /// </summary>
        private List<DailyDungeonInfoDailyGroupImpl> daily_info_list_ = new List<DailyDungeonInfoDailyGroupImpl>();

        /// <summary>
        /// Holds the same group objects as the list, keyed by type, so there is exactly one group
        /// per DailyType.
        /// </summary>
        private Dictionary<DailyType, DailyDungeonInfoDailyGroupImpl> daily_info_dict_ = new Dictionary<DailyType, DailyDungeonInfoDailyGroupImpl>();

        /// <summary>
        /// Null until a selection succeeds; selectedDailyType and SaveToJsonData read it without a
        /// null check, so a group must be selected before they run.
        /// </summary>
        private DailyDungeonInfoDailyGroupImpl selected_daily_group_;

        /// <summary>
        /// MinValue makes remainingFinishTime hugely negative, so the first expiry check after
        /// construction always triggers a rollover.
        /// </summary>
        private System.DateTime finish_time_ = System.DateTime.MinValue;

        public DailyDungeonInfoGroupImpl()
        {
        }

        public override DungeonType dungeonType
        {
            get{ return DungeonType.Daily; }
        }

        public DailyType selectedDailyType
        {
            get{ return selected_daily_group_.dailyType; }
        }

        public DailyDungeonInfoDailyGroup selectedDailyDungeonInfoDailyGroup
        {
            get{ return selected_daily_group_; }
        }

        public DailyDungeonInfo selectedDailyDungeonInfo
        {
            get
            {
                return selectedDungeonInfo as DailyDungeonInfo;
            }
        }

        public System.DateTime finishTime
        {
            get{ return finish_time_; }
        }

        public System.TimeSpan remainingFinishTime
        {
            // Negative once the finish time has passed.
            get{ return (finish_time_ - Net.ServerDateTime.UtcNow); }
        }

        // 이전 종료시간 이후 경과했나?
        public bool isExpireFinishTime
        {
            get
            {
                // Reaching the finish time exactly also counts as expired.
                return (System.TimeSpan.Zero >= remainingFinishTime);
            }
        }

        /// <summary>
        /// Rows whose created info is not a DailyDungeonInfoImpl are skipped by the as-cast.
        /// Example: rows typed Monday, Tuesday, Monday give a list of [Monday, Tuesday], with two
        /// dungeons in the Monday group.
        /// </summary>
        public override void Init()
        {
            for(int i = 0; i < GameTable<DungeonTableDataManager>.instance.GetCountOfDailyDungeonTableData(); i++)
            {
                DailyDungeonTableData table_data = GameTable<DungeonTableDataManager>.instance.GetDailyDungeonTableDataByIndex(i);
                DailyDungeonInfoImpl dungeon_info = CreateDungeonInfo(table_data.dungeonID) as DailyDungeonInfoImpl;
                if(dungeon_info != null)
                {
                    DailyDungeonInfoDailyGroupImpl daily_group = null;
                    if(daily_info_dict_.TryGetValue(dungeon_info.dailyType, out daily_group) == false)
                    {
                        // A group is created and initialised only on the first dungeon of its
                        // type, then shared by later dungeons of that type.
                        daily_group = new DailyDungeonInfoDailyGroupImpl();
                        daily_group.dailyType = dungeon_info.dailyType;
                        daily_group.Init();

                        daily_info_list_.Add(daily_group);
                        daily_info_dict_.Add(daily_group.dailyType, daily_group);
                    }

                    daily_group.AddDailyDungeonInfo(dungeon_info);
                }
            }
        }

        public override void UnInit()
        {
            base.UnInit();

            // The base is torn down first, then every group; the selection is dropped so it cannot
            // point at a cleared group.
            foreach(var iter in daily_info_list_)
            {
                iter.UnInit();
            }

            daily_info_list_.Clear();
            daily_info_dict_.Clear();
            selected_daily_group_ = null;
        }

        public override void MoveFrame()
        {
            base.MoveFrame();

            // Steps run in this order: pick today's group, reset the counts, then move the finish
            // time forward so the rollover fires once per day and not on every frame.
            if(isExpireFinishTime == true)
            {
                SelectDailyInfoDailyGroupByCurrentDaily();
                Restore();
                SettingFinishTime();
            }
        }

        public int GetCountOfDailyDungeonInfo()
        {
            return GetCountOfDungeonInfo();
        }

        public DailyDungeonInfo GetDailyDungeonInfoByIndex(int index)
        {
            // Returns null when the ID or index is unknown or the info is not a daily one.
            return GetDungeonInfoByIndex(index) as DailyDungeonInfo;
        }

        public DailyDungeonInfo GetDailyDungeonInfoByID(int dungeon_id)
        {
            return GetDungeonInfoByID(dungeon_id) as DailyDungeonInfo;
        }

        public int GetCountOfDailyDungeonInfoDailyGroup()
        {
            return daily_info_list_.Count;
        }

        public DailyDungeonInfoDailyGroup GetDailyDungeonInfoDailyGroupByIndex(int index)
        {
            // Indices at or past Count give null.
            if(index < daily_info_list_.Count)
            {
                return daily_info_list_[index];
            }

            return null;
        }

        public DailyDungeonInfoDailyGroup GetDailyDungeonInfoDailyGroupByDailyType(DailyType daily_type)
        {
            DailyDungeonInfoDailyGroupImpl daily_group = null;
            if(daily_info_dict_.TryGetValue(daily_type, out daily_group) == true)
            {
                return daily_group;
            }

            return null;
        }

        public DailyDungeonInfoDailyGroup GetDailyDungeonInfoDailyGroupByDungeonID(int dungeon_id)
        {
            // Maps a dungeon ID to its group in two steps: find the dungeon, then look up its
            // dailyType.
            DailyDungeonInfo dungeon_info = GetDailyDungeonInfoByID(dungeon_id);
            if(dungeon_info != null)
            {
                return GetDailyDungeonInfoDailyGroupByDailyType(dungeon_info.dailyType);
            }

            return null;
        }

        public void SelectDailyInfoDailyGroupByDailyType(DailyType daily_type)
        {
            // Reselecting the current type returns early and leaves its selected flag set.
            if(selected_daily_group_ != null)
            {
                if(selected_daily_group_.dailyType == daily_type)
                {
                    return;   
                }

                selected_daily_group_.selected = false;
            }

            DailyDungeonInfoDailyGroupImpl daily_group = null;
            // If the type has no group, selected_daily_group_ keeps the old group, and the flag
            // cleared above is set again below. An unknown type therefore leaves the previous
            // selection in place.
            if(daily_info_dict_.TryGetValue(daily_type, out daily_group) == true)
            {
                selected_daily_group_ = daily_group;
            }

            if(selected_daily_group_ != null)
            {
                selected_daily_group_.selected = true;
            }
        }

        public void SelectDailyInfoDailyGroupByCurrentDaily()
        {
            // DayOfWeek.ToString gives the English day name, such as "Monday", which ToDailyType
            // turns into a DailyType.
            string day_of_week = Net.ServerDateTime.UtcNow.DayOfWeek.ToString();
            SelectDailyInfoDailyGroupByDailyType(day_of_week.ToDailyType());
        }

        public void ConsumeTicket(DailyType daily_type)
        {
            DailyDungeonInfoDailyGroupImpl daily_group = null;
            // Types with no group are ignored.
            if(daily_info_dict_.TryGetValue(daily_type, out daily_group) == true)
            {
                daily_group.ConsumeTicket();
            }
        }

        public void ChargeTicket(DailyType daily_type)
        {
            DailyDungeonInfoDailyGroupImpl daily_group = null;
            if(daily_info_dict_.TryGetValue(daily_type, out daily_group) == true)
            {
                daily_group.ChargeTicket();
            }
        }

        // 기본 수량으로 설정
        public void Restore()
        {
            foreach(var iter in daily_info_list_)
            {
                iter.Restore();
            }
        }

        // 종료시간 설정
        public void SettingFinishTime()
        {
            // Example: a current time of 15:42:10.500 becomes 15:42:10.500 on the next day, and
            // subtracting that time of day leaves 00:00:00.000 on the next day.
            finish_time_ = Net.ServerDateTime.UtcNow;
            // 다음날로 설정
            finish_time_ = finish_time_.AddDays(1);
            // 시, 분, 초 00 으로 설정
            finish_time_ -= new System.TimeSpan(0, finish_time_.Hour, finish_time_.Minute, finish_time_.Second, finish_time_.Millisecond);
        }

        public override List<RewardInfo> ClearDungeonByID(int dungeon_id)
        {
            // The ticket is charged to the daily type of the selected dungeon, not to the
            // dungeon_id passed in, so the selected dungeon must be a daily one.
            List<RewardInfo> reward_list = base.ClearDungeonByID(dungeon_id);
            // 던전 클리어 했으니 남은 카드 수 차감
            ConsumeTicket(selectedDailyDungeonInfo.dailyType);

            return reward_list;
        }

        public override List<RewardInfo> GetDungeonRewardListByDungeonID(int dungeon_id)
        {
            List<RewardInfo> reward_list = new List<RewardInfo>();

            DungeonInfo dungeon_info = GetDungeonInfoByID(dungeon_id);
            if(dungeon_info != null)
            {
                // Grants the dungeon's table reward once; items that cannot be created are sent by
                // mail.
                reward_list.AddRange(AccountInfo<RewardInfoManager>.instance.GainRewardByRewardID(RewardType.DailyDungeonClear, dungeon_info.dungeonTableData.rewardID, 1, GainRewardOption.SendMailIfCantCreateItem));
            }

            return reward_list;
        }

        public override DungeonInfoImpl CreateDungeonInfoInstance()
        {
            return new DailyDungeonInfoImpl();
        }

        public override LitJson.JsonData SaveToJsonData()
        {
            LitJson.JsonData root_jdata = base.SaveToJsonData();
            foreach(var iter in daily_info_list_)
            {
                // One entry per group, keyed "daily_type_" plus the type, matching the keys read
                // in LoadFromJsonData.
                root_jdata[string.Format("daily_type_{0}", iter.dailyType)] = iter.SaveToJsonData();
            }

            // Written with DateTime.ToString and read back with DateTime.Parse when loading.
            root_jdata["finish_time"] = finish_time_.ToString();
            root_jdata["select_daily_type"] = selected_daily_group_.dailyType.ToString();

            return root_jdata;
        }

        public override bool LoadFromJsonData(LitJson.JsonData jdata)
        {
            // If the base load fails, the method returns false before any group data is touched.
            bool result = base.LoadFromJsonData(jdata);
            if(result == false)
            {
                return false;
            }

            foreach(var iter in daily_info_list_)
            {
                var daily_type_key = string.Format("daily_type_{0}", iter.dailyType);

                // A group whose key is missing, or whose data fails to load, falls back to its
                // defaults on its own without failing the whole load.
                if(jdata.ContainsKey(daily_type_key) == false || iter.LoadFromJsonData(jdata[daily_type_key]) == false)
                {
                    iter.DefaultSetting();
                }
            }

            if(jdata["finish_time"] != null)
            {
                finish_time_ = System.DateTime.Parse((string)jdata["finish_time"]);
            }

            if(jdata["select_daily_type"] != null)
            {
                SelectDailyInfoDailyGroupByDailyType(((string)(jdata["select_daily_type"])).ToDailyType());
            }

            // 저장된 finish_time_이랑 비교
            if(isExpireFinishTime == true)
            {
                // The expiry check runs after the saved counts are loaded, so a save from an
                // earlier day has its counts restored and today's group selected. Without a saved
                // finish time, finish_time_ keeps its current value, which is MinValue on a fresh
                // object, and the rollover runs.
                SelectDailyInfoDailyGroupByCurrentDaily();
                Restore();
                SettingFinishTime();
            }

            return true;
        }

        /// <summary>
        /// Selects today's group, defaults every group, and starts a new day period from now.
        /// </summary>
        public override void DefaultSetting()
        {
            base.DefaultSetting();

            SelectDailyInfoDailyGroupByCurrentDaily();

            foreach(var iter in daily_info_list_)
            {
                iter.DefaultSetting();
            }

            SettingFinishTime();
        }
    }
}
