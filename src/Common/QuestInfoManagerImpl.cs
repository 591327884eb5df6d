/*
 * Builds one quest group for each non-null row of the quest group table and keeps the groups in a
 * list, in table order, and in a dictionary keyed by group ID. Each group's lock, unlock and
 * completion events are passed on through this manager's own events. Quest progress, avatar
 * level-ups and per-frame ticks are sent to every group. Lookups return null for an unknown ID or
 * index. Init must run before anything else, and UnInit detaches all handlers and empties the
 * collections. Save and load use one JSON entry per group, matched by group ID.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

namespace Common
{
	//====================================================
	//外部参照用 AccountInfo
	//====================================================
	public class QuestInfoManagerImpl : AccountInfo<QuestInfoManager>, QuestInfoManager
	{
		public delegate void OnLockQuestGroup( QuestInfoGroup group );
		public delegate void OnUnlockQuestGroup( QuestInfoGroup group );
		public delegate void OnCompleteQuest( QuestInfoGroup group, QuestInfo info );

		//====================================================
		//イベント
		//====================================================
		public event OnLockQuestGroup		onLockQuestGroup;
		public event OnUnlockQuestGroup		onUnlockQuestGroup;
		public event OnCompleteQuest		onCompleteQuest;

		//====================================================
		//メンバ変数
		//====================================================
		List<QuestInfoGroupImpl>			group_list_			= new List<QuestInfoGroupImpl>();			// 複数所有する場合はアクセス頻度が高い方のキーで保持
		Dictionary<int,QuestInfoGroupImpl>	group_dict_			= new Dictionary<int,QuestInfoGroupImpl>();	// group_id をキー

		/// <summary>
		/// Holds the subset of groups flagged always-unlocked at Init, in table order. These are
		/// the same objects held in group_list_, not copies.
		/// </summary>
		List<QuestInfoGroupImpl>			always_unlock_group_list_ = new List<QuestInfoGroupImpl>();

		/// <summary>
		/// Started at the end of Init and stopped first in UnInit, so it only runs while the groups
		/// exist.
		/// </summary>
		QuestEventReceiverImpl			 	event_receiver_		= new QuestEventReceiverImpl();

		//====================================================
		//Accessor
		//====================================================
		public override AccountType accountType
		{
			get
			{
				return AccountType.Quest;
			}
		}

		//====================================================
		//仮想関数
		//====================================================
		public override void Init()
		{
			for(int i = 0; i < GameTable<QuestGroupTableDataManager>.instance.GetCountOfQuestGroupTableData(); i++)
			{
				QuestGroupTableData tbl_data = GameTable<QuestGroupTableDataManager>.instance.GetQuestGroupTableDataByIndex(i);
				if(tbl_data != null)
				{
					QuestInfoGroupImpl group = new QuestInfoGroupImpl();
					group.groupID = tbl_data.groupID;
					// The handlers are attached before group.Init(), so any event the group raises
					// while it initialises is already passed on to this manager's subscribers.
					group.onLockQuestGroup		+= OnLockQuestGroupReceive;
					group.onUnlockQuestGroup	+= OnUnlockQuestGroupReceive;
					group.onCompleteQuest		+= OnCompleteReceive;
					group.Init();

					if(group.isAlwaysUnlock)
					{
						always_unlock_group_list_.Add(group);
					}

					group_list_.Add(group);
					// Dictionary.Add throws ArgumentException if two table rows carry the same
					// groupID, so group IDs in the table must be unique.
					group_dict_.Add(group.groupID,group);
				}
			}


			// Subscribed only after every group has been built, so a level-up always reaches the
			// complete list.
			AccountInfo<AvatarInfoManager>.instance.onAvatarLevelUp	+= OnAvatarLevelUpReceive;
			event_receiver_.Init();
		}
		public override void UnInit()
		{
			// Detached before the groups are torn down, so no level-up arrives while the list is
			// being cleared.
			AccountInfo<AvatarInfoManager>.instance.onAvatarLevelUp -= OnAvatarLevelUpReceive;
			event_receiver_.UnInit();

			foreach(QuestInfoGroupImpl group in group_list_)
			{
				group.UnInit();

				group.onLockQuestGroup		-= OnLockQuestGroupReceive;
				group.onUnlockQuestGroup	-= OnUnlockQuestGroupReceive;
				group.onCompleteQuest		-= OnCompleteReceive;
			}
			always_unlock_group_list_.Clear();
			group_list_.Clear();
			group_dict_.Clear();

			onCompleteQuest = null;
		}
		public override void MoveFrame()
		{
			foreach(QuestInfoGroupImpl group in group_list_)
			{
				group.MoveFrame();
			}
		}
		public int GetCountOfGroupData()
		{
			return group_list_.Count;
		}
		public QuestInfoGroup GetQuestInfoGroupByIndex( int index )
		{
			// An index at or past the end gives null. A negative index reaches the List indexer,
			// which throws ArgumentOutOfRangeException.
			if(index < group_list_.Count)
			{
				return group_list_[index];
			}
			return null;
		}

		public QuestInfoGroup GetQuestInfoGroupByGroupID( int group_id )
		{
			QuestInfoGroupImpl find_info = null;
			if(true == group_dict_.TryGetValue(group_id,out find_info))
			{
				return find_info;
			}
			return null;
		}
		public QuestInfoGroup GetQuestInfoGroupByUnlockItemID( int item_id )
		{
			// List.Find returns the first group in table order whose unlock item matches, or null
			// when none matches.
			return group_list_.Find((v)=>{ return v.IsUnlockItemID(item_id); });
		}

		public int GetCountOfAlwaysUnlockQuestInfoGroup()
		{
			return always_unlock_group_list_.Count;
		}
		public QuestInfoGroup GetAlwaysUnlockQuestInfoGroupByIndex( int index )
		{
			if(index < always_unlock_group_list_.Count)
			{
				return always_unlock_group_list_[index];
			}
			return null;
		}

		public QuestInfo GetQuestInfoByQuestID( int quest_group_id, int quest_id )
		{
			QuestInfoGroupImpl find_info = null;
			if(true == group_dict_.TryGetValue(quest_group_id,out find_info))
			{
				return find_info.GetQuestInfoByID(quest_id);
			}
			return null;
		}

		// クエストグループ内に完了可能なクエストを所持しているか
		public bool HasGainable()
		{
			// Stops at the first group that reports a gainable quest. Returns false for an empty
			// list.
			foreach(QuestInfoGroupImpl group in group_list_)
			{
				if(true == group.HasGainable()){ return true; }
			}
			return false;
		}
		// 常時解放クエストグループ内に完了可能なクエストを所持しているか
		public bool HasGainableOfAlwaysUnlockQuest()
		{
			foreach(QuestInfoGroupImpl group in always_unlock_group_list_)
			{
				if(true == group.HasGainable()){ return true; }
			}
			return false;
		}

		// クエストクリア判定
		public void AchieveQuest( QuestType quest_type, int condition_value, int count )
		{
			// Every group receives the same progress, and each group decides which of its own
			// quests match quest_type and condition_value.
			foreach(QuestInfoGroupImpl group in group_list_)
			{
				group.AchieveQuest(quest_type,condition_value,count);
			}
		}

		// クエストグループ解放
		public bool UnlockQuestGroupByItemID( int item_id )
		{
			foreach(QuestInfoGroupImpl group in group_list_)
			{
				// Only the first matching group in table order is handled. The method returns true
				// even when that group was already unlocked, so true means "this item maps to a
				// group", not "an unlock happened". The finish time is set right after unlocking.
				if(true == group.IsUnlockItemID(item_id))
				{
					if(false == group.isUnlock)
					{
						group.UnlockQuestGroup();
						group.SettingFinishTime();
					}
					return true;
				}
			}
			return false;
		}

		// クエストグループ解放
		public bool UnlockQuestGroupByGroupID( int group_id )
		{
			QuestInfoGroupImpl find_group = null;
			// Same rule as the item path: true for any known group ID, and unlock plus finish time
			// only when the group is still locked.
			if(true == group_dict_.TryGetValue(group_id,out find_group))
			{
				if(false == find_group.isUnlock)
				{
					find_group.UnlockQuestGroup();
					find_group.SettingFinishTime();
				}
				return true;
			}
			return false;
		}


		// 報酬一覧取得
		public List<RewardInfo> GetQuestRewardListByQuestID( int quest_group_id, int quest_id )
		{
			// Always returns a new list, empty for an unknown group. The caller can change it
			// without touching the group's own reward list.
			List<RewardInfo> result = new List<RewardInfo>();
			QuestInfoGroupImpl find_info = null;
			if(true == group_dict_.TryGetValue(quest_group_id,out find_info))
			{
				result.AddRange(find_info.GetQuestRewardListByQuestID(quest_id));
			}
			return result;
		}

		//====================================================
		//イベントレシーバー
		//====================================================

		// クエストグループロックイベント
		private void OnLockQuestGroupReceive( QuestInfoGroup group )
		{
			// An event with no subscribers is null, so it is checked before it is invoked.
			if(null != onLockQuestGroup)
			{
				onLockQuestGroup(group);
			}
		}

		// クエストグループアンロックイベント
		private void OnUnlockQuestGroupReceive( QuestInfoGroup group )
		{
			if(null != onUnlockQuestGroup)
			{
				onUnlockQuestGroup(group);
			}
		}

		// クエスト完了イベント
		private void OnCompleteReceive( QuestInfoGroup group, QuestInfo info )
		{
			if(null != onCompleteQuest)
			{
				onCompleteQuest(group,info);
			}
		}

		// アバターレベルアップ
		private void OnAvatarLevelUpReceive( AvatarInfo info, int prev_level )
		{
			// Each level-up is passed to every group along with the previous level, so each group
			// can react to the levels crossed.
			foreach( QuestInfoGroupImpl group in group_list_ )
			{
				group.OnAvatarLevelUpReceive(info,prev_level);
			}
		}



		//====================================================
		//セーブ＆ロード
		//====================================================
		public override JsonData SaveToJsonData()
		{
			// Returns null when there are no groups, so nothing is saved. Otherwise it returns a
			// JSON array of {group_id, group_info} objects in table order.
			JsonData result = null;
			// クエストグループが一つでもあればセーブ
			if(0 < group_list_.Count)
			{
				result = new JsonData();
				foreach(QuestInfoGroupImpl group in group_list_)
				{
					JsonData data = new JsonData();
					data["group_id"]			= group.groupID;
					data["group_info"]			= group.SaveToJsonData();
					result.Add(data);
				}
			}
			return result;
		}

		public override bool LoadFromJsonData( JsonData jdata )
		{
			if(null == jdata)
			{
				return false;
			}

			for(int i = 0; i < jdata.Count; ++i)
			{
				JsonData data = jdata[i];

				// Entries without a group_id, or whose ID is not in the current table, are
				// skipped. Groups missing from the save keep their Init state. A group whose own
				// load fails falls back to DefaultSetting. The method returns true for any
				// non-null input.
				if(null != data["group_id"])
				{
					QuestInfoGroupImpl info = null;
					if(true == group_dict_.TryGetValue((int)data["group_id"],out info))
					{
						if(false == info.LoadFromJsonData(data["group_info"]))
						{
							info.DefaultSetting();
						}
					}
				}
			}
			return true;
		}

		public override void DefaultSetting()
		{
			foreach(QuestInfoGroupImpl group in group_list_)
			{
				group.DefaultSetting();
			}
		}
	}
}
