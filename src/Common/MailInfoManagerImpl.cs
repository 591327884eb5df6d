/*
 * Keeps every mail of an account in three synchronized indexes: a list in creation or load order,
 * a dictionary by uniqueID, and per-type lists. CreateMailInfo, LoadFromJsonData and
 * RemoveMailInfoByUID each update all three, and any new path that adds or drops mail must do the
 * same. UIDs come from a counter that is saved along with the mails, so mail created after a load
 * does not reuse loaded IDs. Reward claiming goes through the reward manager and can delete the
 * claimed mail.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

namespace Common {
	public class MailInfoManagerImpl : AccountInfo<MailInfoManager>, MailInfoManager {
		//============================================================
		// delegate
		//============================================================
		public delegate void OnGainedMail(MailInfo info);
		public event OnGainedMail onGainedMail;
		//============================================================
		public override AccountType accountType {
			get { return AccountType.Mail; }
		}
		//============================================================
		public override void Init() {
		}
		public override void UnInit() {
			// Resets the UID counter to 0 along with the indexes, so the next mail gets UID 1
			// again.
			foreach (MailInfoImpl e in info_list_) { e.UnInit(); }
			id_count_ = 0;
			info_list_dict_.Clear();
			info_list_.Clear();
			info_dict_.Clear();
		}
		public override void MoveFrame() {
		}
		//============================================================
		public int GetCountOfMailInfo() {
			return info_list_.Count;
		}
		//------------------------------------------------------------
		public MailInfo GetMailInfoByIndex(int index) {
			if (index < info_list_.Count) { return info_list_[index]; }
			return null;
		}
		//------------------------------------------------------------
		public MailInfo GetMailInfoByUID(int uid) {
			MailInfoImpl res = null;
			if (info_dict_.TryGetValue(uid, out res)) { return res; }
			return null;
		}
		//------------------------------------------------------------
		public int GetCountOfMalInfoByMailType(MailType mail_type) {
			List<MailInfoImpl> ref_list = null;
			if (info_list_dict_.TryGetValue(mail_type, out ref_list)) { return ref_list.Count; }
			return 0;
		}
		//------------------------------------------------------------
		public MailInfo GetMailInfoByMailTypeAndIndex(MailType mail_type, int index) {
			List<MailInfoImpl> ref_list = null;
			if (!info_list_dict_.TryGetValue(mail_type, out ref_list)) { return null; }
			// Unknown types and out-of-range indexes both return null.
			if(index < ref_list.Count) { return ref_list[index]; }
			return null;
		}
		//------------------------------------------------------------
		public bool HasMailInfo() {
			return 0 < GetCountOfMailInfo();
		}
		//------------------------------------------------------------
		public bool HasMailInfoByMailType(MailType mail_type) {
			return 0 < GetCountOfMalInfoByMailType(mail_type);
		}
		//============================================================
		public MailInfo CreateMailInfo(MailType mail_type, int reward_uid) {
			MailInfoImpl res = new MailInfoImpl();
			res.uniqueID = GenerateUID();
			res.mailType = mail_type;
			res.rewardUID = reward_uid;
			res.Init();     // 객체 생성할 때 Init 한번만 불러줌. 다른 곳에서 안 불러주게.

			info_list_.Add(res);
			// Dictionary.Add throws on a duplicate UID, so id_count_ must stay above every UID in
			// use.
			info_dict_.Add(res.uniqueID, res);
			List<MailInfoImpl> ref_list = null;
			// The per-type list is created the first time a mail type is used.
			if (!info_list_dict_.TryGetValue(res.mailType, out ref_list)) { 
				ref_list = new List<MailInfoImpl>(); 
				info_list_dict_.Add(res.mailType, ref_list);
			}
			ref_list.Add(res);
			// Subscribers are told only after the mail is in all three indexes, so they can look
			// it up by UID or by type.
			if (onGainedMail != null) { onGainedMail(res); }
			return res;
		}
		//------------------------------------------------------------
		public List<RewardInfo> GetMailRewardByMailUID(int uid, MailGainRewardOption option) {
			// Holds at most one reward; an unknown UID gives an empty list and removes nothing.
			List<RewardInfo> res = new List<RewardInfo>();
			MailInfoImpl mail_info = null;
			if (info_dict_.TryGetValue(uid, out mail_info)) {
				res.Add(AccountInfo<RewardInfoManager>.instance.GainRewardByRewardUID(mail_info.rewardUID, GainRewardOption.NoSendMailIfCantCreateItem));
				// 보상을 모두 받았으니 비어있는 메일됨. 받은 보상 메일 삭제
				if (option == MailGainRewardOption.UseRewardMailAllGain) {
					// With any other option the mail stays even after its reward is claimed.
					RemoveMailInfoByUID(uid);
				}
			}
			return res;
		}
		//------------------------------------------------------------
		public List<RewardInfo> GetMailRewardOfGainableAll(MailGainRewardOption option) {
			List<RewardInfo> reward_info_list = new List<RewardInfo>();
			List<MailInfo> mail_info_list = new List<MailInfo>();
			foreach (MailInfoImpl e in info_list_) {
				// Mails whose reward cannot be created now are skipped and kept.
				if (!e.isGainableReward) { continue; }
				reward_info_list.Add(AccountInfo<RewardInfoManager>.instance.GainRewardByRewardUID(e.rewardUID, GainRewardOption.NoSendMailIfCantCreateItem));
				// Claimed mails are collected and removed after the loop, because removing from
				// info_list_ inside its foreach would break the enumeration.
				mail_info_list.Add(e);
			}
			// 보상을 모두 받았으니 비어있는 메일됨. 받은 보상 메일 삭제
			if (option == MailGainRewardOption.UseRewardMailAllGain) {
				foreach (MailInfo e in mail_info_list) {
					RemoveMailInfoByUID(e.uniqueID);
				}
			}
			return reward_info_list;
		}
        //============================================================
        public bool RemoveMailInfoByUID(int uid) {
			MailInfoImpl mail_info;
			if (info_dict_.TryGetValue(uid, out mail_info)) {
				// Emptied type lists stay in info_list_dict_, so per-type counts drop to 0 while
				// the key remains.
				info_list_dict_[mail_info.mailType].Remove(mail_info);
				info_list_.Remove(mail_info);
				info_dict_.Remove(uid);
                return true;
            }
            return false;
        }
        //============================================================
        private int GenerateUID() {
			// Increments before returning, so the first UID after a reset is 1 and each later call
			// gives the next integer.
			return id_count_ += 1;
		}
        //============================================================
		private int id_count_;
		private List<MailInfoImpl> info_list_ = new List<MailInfoImpl>();
		private Dictionary<int, MailInfoImpl> info_dict_ = new Dictionary<int, MailInfoImpl>();
		private Dictionary<MailType, List<MailInfoImpl>> info_list_dict_ = new Dictionary<MailType, List<MailInfoImpl>>();
		//============================================================
		public override JsonData SaveToJsonData() {
			JsonData res = new JsonData();
			res["id_count"] = id_count_;
			// An empty mailbox writes info_list as null.
			res["info_list"] = null;
			if (0 < info_list_.Count) {
				JsonData info_json_list = new JsonData();
				foreach (MailInfoImpl e in info_list_) {
					info_json_list.Add(e.SaveToJsonData());
				}
				res["info_list"] = info_json_list;
			}
			return res;
		}
		public override bool LoadFromJsonData(JsonData jdata) {
			if (jdata == null) { return false; }
			if (jdata["id_count"] != null) { id_count_ = (int)jdata["id_count"]; }
			// info_list is saved as null for an empty mailbox, so a missing or null value loads no
			// mails.
			JsonData info_json_list = jdata.ContainsKey("info_list") ? jdata["info_list"] : null;
			if (info_json_list != null) {
				// Mails are appended to the current indexes without clearing them, so loading
				// expects an empty manager, such as one after UnInit. A repeated UID makes
				// info_dict_.Add throw.
				for (int i = 0; i < info_json_list.Count; ++i) {
					MailInfoImpl mail_info = new MailInfoImpl();
					// Init runs once per object before its fields are loaded, matching the order
					// in CreateMailInfo.
					mail_info.Init();
					mail_info.LoadFromJsonData(info_json_list[i]);
					info_list_.Add(mail_info);
					info_dict_.Add(mail_info.uniqueID, mail_info);
					List<MailInfoImpl> ref_list = null;
					if (!info_list_dict_.TryGetValue(mail_info.mailType, out ref_list)) {
						ref_list = new List<MailInfoImpl>();
						info_list_dict_.Add(mail_info.mailType, ref_list);
					}
					ref_list.Add(mail_info);
				}
			}
			return true;
		}
		//============================================================
	}
}
