using System;
using System.Collections.Generic;
using LitJson;

namespace Common
{
	//====================================================
	// The quests of one quest-group row (start_quest_id..end_quest_id of the quest table).
	// A group without an unlock item is always unlocked; the others are unlocked by their item
	// (e.g. an annuity shop product) and lock again when their span ends. While unlocked, the
	// reported quest events add progress, and an expired span resets the progress.
	//====================================================
	public class QuestInfoGroupImpl : QuestInfoGroup
	{
		//====================================================
		//イベント
		//====================================================
		public event QuestInfoManagerImpl.OnLockQuestGroup		onLockQuestGroup;
		public event QuestInfoManagerImpl.OnUnlockQuestGroup	onUnlockQuestGroup;
		public event QuestInfoManagerImpl.OnCompleteQuest		onCompleteQuest;

		//====================================================
		//メンバ変数
		//====================================================
		int									group_id_			= 0;
		bool								is_unlock_			= false;
		DateTime							finish_time_		= DateTime.MinValue;
		QuestGroupTableData					table_data_			= null;

		List<QuestInfoImpl>					info_list_			= new List<QuestInfoImpl>();
		Dictionary<int,QuestInfoImpl>		info_dict_			= new Dictionary<int,QuestInfoImpl>();
		Dictionary<string,List<QuestInfoImpl>>	category_dict_	= new Dictionary<string,List<QuestInfoImpl>>();
		List<string>						category_list_		= new List<string>();

		//====================================================
		//Accessor
		//====================================================
		public int groupID
		{
			get { return group_id_; }
			set { group_id_ = value; }
		}

		public DateTime finishTime
		{
			get { return finish_time_; }
		}

		public TimeSpan remanigFinishTime
		{
			get { return finish_time_ - Net.ServerDateTime.UtcNow; }
		}

		public bool isExpiredFinishTime
		{
			get { return TimeSpan.Zero >= remanigFinishTime; }
		}

		public bool isCompleteAll
		{
			get { return info_list_.TrueForAll((v) => { return v.isComplete; }); }
		}

		public bool isAlwaysUnlock
		{
			get { return 0 == table_data_.unlockItemID; }
		}

		public bool isUnlock
		{
			get { return is_unlock_; }
		}

		public QuestGroupTableData questGroupTableData
		{
			get { return table_data_; }
		}

		//====================================================
		//初期化
		//====================================================
		public void Init()
		{
			table_data_ = GameTable<QuestGroupTableDataManager>.instance.GetQuestGroupTableDataByGroupID(group_id_);

			List<QuestTableData> tbl_list = GameTable<QuestTableDataManager>.instance.GetQuestTableDataListByRange(table_data_.startQuestID, table_data_.endQuestID);
			if(null == tbl_list)
			{
				return;
			}

			foreach(QuestTableData tbl_data in tbl_list)
			{
				QuestInfoImpl info = new QuestInfoImpl();
				info.questID = tbl_data.questID;
				info.questGroupID = group_id_;
				info.questTableData = tbl_data;

				info_list_.Add(info);
				info_dict_.Add(info.questID, info);

				List<QuestInfoImpl> category_list = null;
				if(false == category_dict_.TryGetValue(info.category, out category_list))
				{
					category_list = new List<QuestInfoImpl>();
					category_dict_.Add(info.category, category_list);
					category_list_.Add(info.category);
				}
				category_list.Add(info);
			}
		}

		public void UnInit()
		{
			info_list_.Clear();
			info_dict_.Clear();
			category_dict_.Clear();
			category_list_.Clear();

			is_unlock_ = false;
			finish_time_ = DateTime.MinValue;
		}

		public void MoveFrame()
		{
			CheckFinishTime();
		}

		// An unlocked group whose span is over starts again (always unlocked) or locks (unlocked
		// by an item).
		private void CheckFinishTime()
		{
			if(false == is_unlock_ || false == isExpiredFinishTime)
			{
				return;
			}

			ResetQuest();
			if(isAlwaysUnlock)
			{
				SettingFinishTime();
			}
			else
			{
				is_unlock_ = false;
				finish_time_ = DateTime.MinValue;
				if(null != onLockQuestGroup)
				{
					onLockQuestGroup(this);
				}
			}
		}

		//====================================================
		//クエスト情報
		//====================================================
		public int GetCountOfQuestInfo()
		{
			return info_list_.Count;
		}

		public QuestInfo GetQuestInfoByIndex(int index)
		{
			if(index < info_list_.Count)
			{
				return info_list_[index];
			}
			return null;
		}

		public QuestInfo GetQuestInfoByID(int quest_id)
		{
			QuestInfoImpl find_info = null;
			if(true == info_dict_.TryGetValue(quest_id, out find_info))
			{
				return find_info;
			}
			return null;
		}

		public List<string> GetCategoryList()
		{
			return new List<string>(category_list_);
		}

		public int GetCountOfCategoryQuestInfo(string category)
		{
			List<QuestInfoImpl> find_list = null;
			if(true == category_dict_.TryGetValue(category, out find_list))
			{
				return find_list.Count;
			}
			return 0;
		}

		public QuestInfo GetQuestInfoByCategoryAndIndex(string category, int index)
		{
			List<QuestInfoImpl> find_list = null;
			if(true == category_dict_.TryGetValue(category, out find_list) && index < find_list.Count)
			{
				return find_list[index];
			}
			return null;
		}

		public bool IsContainQuestInfoByQuestID(int quest_id)
		{
			return info_dict_.ContainsKey(quest_id);
		}

		public int GetCountOfComplete()
		{
			return info_list_.FindAll((v) => { return v.isComplete; }).Count;
		}

		public int GetCountOfCompleteByCategory(string category)
		{
			List<QuestInfoImpl> find_list = null;
			if(true == category_dict_.TryGetValue(category, out find_list))
			{
				return find_list.FindAll((v) => { return v.isComplete; }).Count;
			}
			return 0;
		}

		// Gives the rewards of a complete quest whose reward is not taken yet and marks it taken;
		// otherwise (unknown, incomplete, already taken, locked group) the list is empty.
		public List<RewardInfo> GetQuestRewardListByQuestID(int quest_id)
		{
			List<RewardInfo> result = new List<RewardInfo>();
			QuestInfoImpl info = null;
			if(false == is_unlock_ || false == info_dict_.TryGetValue(quest_id, out info))
			{
				return result;
			}
			if(false == info.isComplete || true == info.isGainedReward)
			{
				return result;
			}

			for(int i = 0; i < info.questTableData.GetCountOfRewardData(); ++i)
			{
				RewardInfo reward = AccountInfo<RewardInfoManager>.instance.GainRewardByRewardData(RewardType.Quest, info.questTableData.GetRewardDataByIndex(i), GainRewardOption.SendMailIfCantCreateItem);
				if(null != reward)
				{
					result.Add(reward);
				}
			}
			info.isGainedReward = true;

			// A quest that waits for this one (unlock_id) shows now.
			RefreshExposable();
			return result;
		}

		public bool HasGainable()
		{
			return is_unlock_ && info_list_.Exists((v) => { return v.isComplete && !v.isGainedReward; });
		}

		public bool HasGainableBySubCategory(string sub_category)
		{
			List<QuestInfoImpl> find_list = null;
			if(false == is_unlock_ || false == category_dict_.TryGetValue(sub_category, out find_list))
			{
				return false;
			}
			return find_list.Exists((v) => { return v.isComplete && !v.isGainedReward; });
		}

		//====================================================
		//クエスト進行
		//====================================================
		// Adds count to every exposed, unfinished quest of this kind whose condition the value
		// meets; a quest that reaches its count raises onCompleteQuest.
		public void AchieveQuest(QuestType quest_type, int condition_value, int count)
		{
			// A new day's events (the daily login comes before the account's MoveFrame) count for
			// the new span.
			CheckFinishTime();
			if(false == is_unlock_ || 0 >= count)
			{
				return;
			}

			foreach(QuestInfoImpl info in info_list_)
			{
				if(false == info.isExposable || true == info.isAchieved || false == info.IsMatch(quest_type, condition_value))
				{
					continue;
				}

				info.achieveCount += count;
				if(info.isAchieved && null != onCompleteQuest)
				{
					onCompleteQuest(this, info);
				}
			}
		}

		public bool IsUnlockItemID(int item_id)
		{
			return (0 != item_id) && (table_data_.unlockItemID == item_id);
		}

		// Unlocks the group with fresh progress.
		public void UnlockQuestGroup()
		{
			ResetQuest();
			is_unlock_ = true;
			if(null != onUnlockQuestGroup)
			{
				onUnlockQuestGroup(this);
			}
		}

		// The span starts at today's 00:00 (UTC): Daily ends after span_value days (at least one,
		// i.e. the next midnight), Weekly after span_value weeks, Monthly after span_value months.
		// A group without a span never ends.
		public void SettingFinishTime()
		{
			DateTime today = Net.ServerDateTime.UtcNow.Date;
			int span_value = Math.Max(1, table_data_.spanValue);
			switch(table_data_.spanType)
			{
				case QuestSpanType.Daily:	finish_time_ = today.AddDays(span_value);		break;
				case QuestSpanType.Weekly:	finish_time_ = today.AddDays(7 * span_value);	break;
				case QuestSpanType.Monthly:	finish_time_ = today.AddMonths(span_value);	break;
				default:					finish_time_ = DateTime.MaxValue;				break;
			}
		}

		public void OnAvatarLevelUpReceive(AvatarInfo info, int prev_level)
		{
			RefreshExposable();
		}

		// A quest shows once the selected avatar has its unlock_level and the quest named by its
		// unlock_id (if any) has given its reward.
		private void RefreshExposable()
		{
			int level = 0;
			if(false == AccountInfo<AvatarInfoManager>.IsInvalid && null != AccountInfo<AvatarInfoManager>.instance.selectedAvatarInfo)
			{
				level = AccountInfo<AvatarInfoManager>.instance.selectedAvatarInfo.level;
			}

			foreach(QuestInfoImpl info in info_list_)
			{
				QuestInfoImpl prev_info = null;
				bool prev_done = (0 == info.questTableData.exposableID)
					|| (info_dict_.TryGetValue(info.questTableData.exposableID, out prev_info) && prev_info.isGainedReward);
				info.isExposable = (info.questTableData.exposableLevel <= level) && prev_done;
			}
		}

		private void ResetQuest()
		{
			foreach(QuestInfoImpl info in info_list_)
			{
				info.DefaultSetting();
			}
			RefreshExposable();
		}

		//====================================================
		//セーブ＆ロード
		//====================================================
		public JsonData SaveToJsonData()
		{
			JsonData jdata = new JsonData();
			jdata["is_unlock"]		= is_unlock_;
			jdata["finish_time"]	= finish_time_.ToString();

			JsonData quest_list = new JsonData();
			quest_list.SetJsonType(JsonType.Object);
			foreach(QuestInfoImpl info in info_list_)
			{
				quest_list[string.Format("quest_id_{0}", info.questID)] = info.SaveToJsonData();
			}
			jdata["quest_list"]		= quest_list;
			return jdata;
		}

		public bool LoadFromJsonData(JsonData jdata)
		{
			if(null == jdata)
			{
				return false;
			}

			is_unlock_ = isAlwaysUnlock || (bool)jdata["is_unlock"];
			finish_time_ = DateTime.Parse((string)jdata["finish_time"]);

			JsonData quest_list = jdata["quest_list"];
			foreach(QuestInfoImpl info in info_list_)
			{
				// A quest added to the table after the save starts from its defaults.
				string key = string.Format("quest_id_{0}", info.questID);
				if(false == quest_list.ContainsKey(key) || false == info.LoadFromJsonData(quest_list[key]))
				{
					info.DefaultSetting();
				}
			}

			if(is_unlock_ && DateTime.MinValue == finish_time_)
			{
				SettingFinishTime();
			}
			RefreshExposable();
			return true;
		}

		public void DefaultSetting()
		{
			is_unlock_ = isAlwaysUnlock;
			finish_time_ = DateTime.MinValue;
			ResetQuest();
			if(is_unlock_)
			{
				SettingFinishTime();
			}
		}
	}
}
