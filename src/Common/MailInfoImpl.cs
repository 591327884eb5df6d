/*
 * Holds one mail: its unique ID, its type and the UID of the reward it carries. These are saved to
 * and loaded from JSON, with the type written as its name string. The reward itself is fetched
 * lazily from the reward manager.
 */
using UnityEngine;
using LitJson;

namespace Common {
	public class MailInfoImpl : MailInfo {
		//============================================================
		public int uniqueID {
			get { return unique_id_; }
			set { unique_id_ = value; }
		}
		//------------------------------------------------------------
		public MailType mailType {
			get { return mail_type_; }
			set { mail_type_ = value; }
		}
		//------------------------------------------------------------
		public int rewardUID {
			get { return reward_uid_; }
			set { reward_uid_ = value; }
		}
		public RewardInfo rewardInfo {
			get {
				// Cached after the first successful lookup. A null result is not stored, so the
				// lookup repeats on every read until it finds a reward.
				if (reward_info_ == null) { reward_info_ = AccountInfo<RewardInfoManager>.instance.GetRewardInfoByUID(reward_uid_); }
				return reward_info_;
			}
		}
		public bool isGainableReward {
			// A reward is gainable only when it exists and the item manager reports that the
			// reward's item ID and count can be created.
			get { return rewardInfo != null && AccountInfo<ItemInfoManager>.instance.IsCreatableItem(rewardInfo.itemID, rewardInfo.count); }
		}
		//============================================================
		public MailInfoImpl() {
		}
		//============================================================
		public void Init() {
		}
		public void UnInit() {
		}
		//============================================================
		public JsonData SaveToJsonData() {
			JsonData res = new JsonData();
			res["unique_id"] = unique_id_;
			res["mail_type"] = mail_type_.ToString();
			res["reward_uid"] = reward_uid_;
			return res;
		}
		public bool LoadFromJsonData(JsonData jdata) {
			if (jdata == null) { return false; }
			// Each key is read only when its value is non-null, so absent fields keep their
			// current values.
			if (jdata["unique_id"] != null) { unique_id_ = (int)jdata["unique_id"]; }
			if (jdata["mail_type"] != null) { mail_type_ = ((string)jdata["mail_type"]).ToMailType(); }
			if (jdata["reward_uid"] != null) { reward_uid_ = (int)jdata["reward_uid"]; }
			return true;
		}
		//============================================================
		private int unique_id_;
		private int reward_uid_;
		private MailType mail_type_ = MailType.Unknown;
		private RewardInfo reward_info_;
		//============================================================
	}
}
