/*
 * Creates, registers and persists the account's reward records. Each record made through
 * CreateRewardInfoImplByRewarData takes the next ID from a counter and is stored twice: in a list
 * for index order and in a dictionary for lookup by unique ID. The gain methods either create
 * records and deliver them at once, or deliver records that are already registered, found by UID.
 * The methods that take a reward ID draw random rows from the reward table once per requested
 * count. Only mailed records are saved, together with the counter.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

using LitJson;

namespace Common
{
	public class RewardInfoManagerImpl : AccountInfo<RewardInfoManager>, RewardInfoManager
	{
		//accesser =======================
		public override AccountType accountType {
			get { return AccountType.Reward; }
		}

		//member function ================================
		public override void Init ()
		{
		}
		public override void UnInit ()
		{
			
			// Records are reset before the containers are cleared; the ID counter is not reset
			// here.
			foreach (RewardInfoImpl cur in info_list_) {
				cur.UnInit ();
			}
			info_list_.Clear ();
			info_dict_.Clear ();
		}
		public int GetCountOfRewardInfo ()
		{
			return info_list_.Count;
		}
		public RewardInfo GetRewardInfoByIndex (int index)
		{
			// An index at or past the end returns null.
			if (index < info_list_.Count) {
				return info_list_ [index];
			}
			return null;
		}
		public RewardInfo GetRewardInfoByUID (int reward_uid)
		{
			RewardInfoImpl info = null;

			if (info_dict_.TryGetValue (reward_uid, out info)) {
				return info;
			}
			return null;
		}
		public RewardInfo CreateRewardInfoByRewarData (RewardType reward_type, RewardData data)
		{
			return CreateRewardInfoImplByRewarData (reward_type, data);
		}

		public System.Collections.Generic.List<RewardInfo> CreateRewardInfoByRewardID (RewardType reward_type, int reward_id,int count)
		{            
			List<RewardInfo> rewardInfos = new List<RewardInfo>();

			// Each pass draws a fresh random row list, so count is the number of draws, not of
			// rewards: count 3 with two rows per draw gives up to six records. A null draw ends
			// all remaining passes and keeps what was already made.
			for (int i = 0; i < count; i++)
			{
				List<RewardTableData> datas = GameTable<RewardTableDataManager>.instance.GetRewardTableDataListByRandom(reward_id);
				if (null == datas) {
					break;
				}

				foreach (RewardTableData cur in datas)
				{
					RewardInfoImpl info = CreateRewardInfoImplByRewarData (reward_type, cur.rewardData);
					// Rows rejected by CreateRewardInfoImplByRewarData, because of an invalid item
					// or a non-positive count, are skipped.
					if (null != info) {
						rewardInfos.Add (info);
					}
				}
			}

			return rewardInfos;
		}

		public RewardInfo GainRewardByRewardData (RewardType reward_type, RewardData data,GainRewardOption option)
		{            
			RewardInfoImpl info = CreateRewardInfoImplByRewarData (reward_type, data);
			if (null != info) {
				info.GainReward (option);
				return info;
			}
			return null;
		}

		public List<RewardInfo> GainRewardByRewardID (RewardType reward_type, int reward_id,int count, GainRewardOption option)
		{            
			List<RewardInfo> rewardInfos = new List<RewardInfo>();
			
			// Same draw loop as CreateRewardInfoByRewardID, but each record is delivered with the
			// given option right after it is registered.
			for (int i = 0; i < count; i++)
			{
				List<RewardTableData> datas = GameTable<RewardTableDataManager>.instance.GetRewardTableDataListByRandom(reward_id);
				if (null == datas) {
					break;
				}
				
				foreach (RewardTableData cur in datas)
				{
					RewardInfoImpl info = CreateRewardInfoImplByRewarData (reward_type, cur.rewardData);
					if (null == info) {
						continue;
					}
					info.GainReward (option);
					rewardInfos.Add (info);
					
				}
			}
			
			return rewardInfos;
		}
		public RewardInfo GainRewardByRewardUID (int reward_uid, GainRewardOption option)
		{
			RewardInfoImpl info = null;
		
			// Delivers an existing record again; an unknown UID returns null and changes nothing.
			if (info_dict_.TryGetValue (reward_uid, out info)) {
				info.GainReward (option);
				return info;
			}

			return null;
		}
		public RewardInfo SendMailByRewardUID (int reward_uid)
		{
			RewardInfoImpl info = null;
			
			if (info_dict_.TryGetValue (reward_uid, out info)) {
				info.SendMail ();
				return info;
			}
			return null;
		}

		public RewardInfoImpl CreateRewardInfoImplByRewarData (RewardType reward_type, RewardData data)
		{
			// Both checks run before GenerateID, so rejected data returns null without using up an
			// ID or registering anything.
			if (GameTable<ItemTableDataManager>.instance.IsInvalidItemID (data.itemID)) {
				return null;
			}
			if (0 >= data.count) {
				return null;
			}
		
			RewardInfoImpl info = new RewardInfoImpl ();
			// Pre-increment makes the first ID 1; after IDs 1 and 2 are issued, the next record
			// gets 3.
			info.uniqueID = GenerateID ();
			info.rewardType = reward_type;
			info.itemID = data.itemID;
			info.count = data.count;
			info.Init ();
			
			info_list_.Add (info);
			// Dictionary.Add throws on a duplicate key, so the counter must stay above every
			// registered ID.
			info_dict_.Add (info.uniqueID, info);
			
			return info;
		}
		private int GenerateID ()
		{
			return ++id_count_;
		}

		public override JsonData SaveToJsonData ()
		{            
			JsonData jdata = new JsonData ();
			
			// The counter is saved even when no records are, so IDs issued after a load keep
			// rising past the saved ones.
			jdata ["id_count"] = id_count_;
			jdata ["info_list"] = null;
			
			if (0 < info_list_.Count) {
				JsonData jdataInfoList = new JsonData ();
				foreach (RewardInfoImpl cur in info_list_) {
					// Only records waiting in mail are kept; gained and not-gained records are
					// dropped from the save.
					if (cur.gainType == RewardGainType.SendToMail) {
						jdataInfoList.Add (cur.SaveToJsonData ());
					}
				}

				// With no reward mailed the key stays null, and the loader loads nothing.
				if (jdataInfoList.IsArray && 0 < jdataInfoList.Count) {
					jdata ["info_list"] = jdataInfoList;
				}
			}
			
			return jdata;		
		}

		public override bool LoadFromJsonData (JsonData jdata)
		{
			if (null == jdata) {
				return false;
			}
			
			if (jdata ["id_count"] != null) {
				id_count_ = (int)jdata ["id_count"];
			}
			
			JsonData jdataInfoList = jdata.ContainsKey("info_list") ? jdata ["info_list"] : null;
			if (null != jdataInfoList) {
				
				// Loaded records are appended to whatever is already registered; a UID already
				// present makes Dictionary.Add throw, so loading expects an empty manager.
				for (int i = 0; i < jdataInfoList.Count; i++) {
					RewardInfoImpl info = new RewardInfoImpl ();
					info.Init ();
					// The record's own loader restores its ID, item, count and delivery state; a
					// null entry leaves the new record at its defaults.
					info.LoadFromJsonData (jdataInfoList [i]);
					
					info_list_.Add (info);
					info_dict_.Add (info.uniqueID, info);
				}
			}
			return true;
		}

		public override void DefaultSetting ()
		{
		}
		//member value ================
		private int id_count_;
		private List<RewardInfoImpl> info_list_ = new List<RewardInfoImpl>();
		private Dictionary<int,RewardInfoImpl> info_dict_ = new Dictionary<int, RewardInfoImpl>();
	}
}
