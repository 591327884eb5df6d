using System;
using LitJson;

namespace Common
{
	//====================================================
	// One quest of a QuestInfoGroupImpl: its progress, whether it is shown and whether its reward
	// was taken. The group decides when progress is added and when the quest is exposed.
	//====================================================
	public class QuestInfoImpl : QuestInfo
	{
		private int				quest_id_			= 0;
		private int				quest_group_id_		= 0;
		private QuestTableData	quest_table_data_	= null;
		private int				achieve_count_		= 0;
		private bool			gained_reward_		= false;
		private bool			exposable_			= false;

		public int questID
		{
			get { return quest_id_; }
			set { quest_id_ = value; }
		}

		public int questGroupID
		{
			get { return quest_group_id_; }
			set { quest_group_id_ = value; }
		}

		public QuestTableData questTableData
		{
			get { return quest_table_data_; }
			set { quest_table_data_ = value; }
		}

		public QuestType questType
		{
			get { return quest_table_data_.questType; }
		}

		public string category
		{
			get { return quest_table_data_.category; }
		}

		// Progress so far; never above achieveMaxCount.
		public int achieveCount
		{
			get { return achieve_count_; }
			set { achieve_count_ = Math.Max(0, Math.Min(value, achieveMaxCount)); }
		}

		// The table's achieve_count; a row without one needs a single occurrence.
		public int achieveMaxCount
		{
			get { return Math.Max(1, quest_table_data_.achieveCount); }
		}

		public float achieveRate
		{
			get { return (float)achieve_count_ / (float)achieveMaxCount; }
		}

		// The count is reached.
		public bool isAchieved
		{
			get { return achieveMaxCount <= achieve_count_; }
		}

		// Shown to the player: its level and preceding quest conditions are met (set by the group).
		public bool isExposable
		{
			get { return exposable_; }
			set { exposable_ = value; }
		}

		// Reached while exposed: the reward can be taken (and stays complete after that).
		public bool isComplete
		{
			get { return isAchieved && exposable_; }
		}

		public bool isGainedReward
		{
			get { return gained_reward_; }
			set { gained_reward_ = value; }
		}

		// The quest is over once its reward is taken.
		public bool isExpire
		{
			get { return gained_reward_; }
		}

		// Exposed, and either not over yet or kept on show after it (show_after_complete).
		public bool isShowable
		{
			get { return exposable_ && (!isExpire || quest_table_data_.isShowAfterExpire); }
		}

		// Whether a reported event counts for this quest. A table condition of 0 takes any value;
		// the level and grade kinds ("N or above") take the condition or higher; the others (IDs)
		// take only the same value.
		public bool IsMatch(QuestType quest_type, int condition_value)
		{
			if(quest_type != questType)
			{
				return false;
			}

			int table_value = quest_table_data_.conditionValue;
			if(0 == table_value)
			{
				return true;
			}

			switch(quest_type)
			{
				case QuestType.KillLevelMonster:
				case QuestType.Combo:
				case QuestType.ClearLevelNormalDungeon:
				case QuestType.ClearLevelEliteDungeon:
				case QuestType.ClearLevelDailyDungeon:
				case QuestType.ClearLevelInfinityDungeon:
				case QuestType.GainGradeEquipmentItem:
				case QuestType.GainGradeCombinableItem:
				case QuestType.GainGradeGemItem:
				case QuestType.LevelUpAvatar:
				case QuestType.LevelUpSkill:
				case QuestType.UnlockSkill:
				case QuestType.LevelUpEquipmentItem:
				case QuestType.LevelUpGemItem:
				case QuestType.EnhanceEquipmentItem:
				case QuestType.EnhanceSuccessEquipmentItem:
				case QuestType.EnhancefailureEquipmentItem:
				case QuestType.ElevationEquipmentItem:
				case QuestType.ElevationGemItem:
				case QuestType.CombineEquipmentItem:
				case QuestType.LimitbreakEquipmentItem:
				case QuestType.PropertyUpEquipmentItem:
				case QuestType.PropertySuccessEquipmentItem:
				case QuestType.PropertyFailureEquipmentItem:
				case QuestType.UseMaterialEquipmentItem:
				case QuestType.UseMaterialGemItem:
					return table_value <= condition_value;
			}
			return table_value == condition_value;
		}

		public void DefaultSetting()
		{
			achieve_count_ = 0;
			gained_reward_ = false;
		}

		//====================================================
		//セーブ＆ロード
		//====================================================
		public JsonData SaveToJsonData()
		{
			JsonData jdata = new JsonData();
			jdata["quest_id"]		= quest_id_;
			jdata["achieve_count"]	= achieve_count_;
			jdata["gained_reward"]	= gained_reward_;
			return jdata;
		}

		public bool LoadFromJsonData(JsonData jdata)
		{
			if(null == jdata)
			{
				return false;
			}

			achieveCount	= (int)jdata["achieve_count"];
			gained_reward_	= (bool)jdata["gained_reward"];
			return true;
		}
	}
}
