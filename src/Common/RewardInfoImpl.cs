/*
 * Holds one granted reward: its unique ID, its item and count, and how it was delivered.
 * GainReward decides the delivery state by asking the item manager whether the items can be
 * created, then creates them or falls back to system mail. That state round-trips through JSON
 * with the other fields. Item details such as name and icon are read through a table row fetched
 * once by item ID.
 */
using UnityEngine;

using LitJson;

namespace Common
{
	public class RewardInfoImpl : RewardInfo
	{
		//property ============================
		public int uniqueID {
			get { return unique_id_; }
			set { unique_id_ = value; }
		}
		public RewardType rewardType {
			get { return reward_type_; }
			set { reward_type_ = value; }
		}
		public int itemID {
			get { return item_id_; }
			set { item_id_ = value; }
		}
		public long count {
			get { return count_; }
			set { count_ = value; }
		}
		public RewardGainType gainType {
			get { return gain_type_; }
		}
		public string identifyData {
			get { return identify_data_; }
			set { identify_data_ = value; }
		}
		public bool isGained {
			get {
				// Only Gained counts here; NotGained and SendToMail both read as false.
				return RewardGainType.Gained == gain_type_;
			}
		}
		public ItemTableData itemTableData {
			get {
				// The row is fetched on first use and kept, so changing itemID after a read keeps
				// returning the old row until UnInit clears it.
				if (item_table_data_ == null) {
					item_table_data_ = GameTable<ItemTableDataManager>.instance.GetItemTableDataByID(itemID);
				}
				return item_table_data_;
			}
		}
		public ItemType itemType {
			get {
				return itemTableData.itemType;
			}
		}
		public string name {
			get {
				return itemTableData.name;
			}
		}
		public string description {
			get {
				return itemTableData.description;
			}
		}
		public Texture iconTexture {
			get {
				return itemTableData.iconTexture;
			}
		}
		//member function ================================
		public void Init ()
		{
		}
		public void UnInit ()
		{
			// Resets the type, the delivery state and the cached row; the ID, item, count and
			// identify data are kept.
			reward_type_ = RewardType.Unknown;
			gain_type_ = RewardGainType.None;
			
			item_table_data_ = null;
		}
		public void GainReward (GainRewardOption option)
		{
			// A zero or negative count is marked Gained without touching the item manager, so
			// nothing is created or mailed.
			if (0 >= count) {
				gain_type_ = RewardGainType.Gained;
				return;
			}

			ItemInfoManager manager = AccountInfo<ItemInfoManager>.instance;
			
			// The capacity check runs before creation, so the state follows it: Gained when the
			// items are created, otherwise NotGained.
			if (manager.IsCreatableItem (itemID, count)) {
				// アイテムを生成することができる場合
				gain_type_ = RewardGainType.Gained;
				manager.CreateItemInfo (itemID, count);
			} else {
				// アイテムを生成することができない場合
				gain_type_ = RewardGainType.NotGained;
				// Only this option mails the reward, and SendMail then moves the state from
				// NotGained to SendToMail.
				if (GainRewardOption.SendMailIfCantCreateItem == option) {
					SendMail ();
				}
			}
		}
		public void SendMail ()
		{
			MailInfoManager infomanager = AccountInfo<MailInfoManager>.instance;
			// The mail carries only this reward's unique ID, not its item or count.
			infomanager.CreateMailInfo (MailType.System, unique_id_);
			gain_type_ = RewardGainType.SendToMail;
		}
		public JsonData SaveToJsonData ()
		{
			JsonData jdata = new JsonData ();
			
			jdata ["unique_id"] = unique_id_;
			// Enums are stored by name and parsed back with ToRewardType and ToRewardGainType; the
			// delivery state key is spelled gaine_type both when saving and when loading.
			jdata ["reward_type"] = reward_type_.ToString ();
			
			jdata ["reward_item_id"] = itemID;
			jdata ["reward_item_count"] = (long)count;
			
			jdata ["gaine_type"] = gain_type_.ToString ();
			
			jdata ["identify_data"] = identify_data_;
			
			return jdata;
		}

		public bool LoadFromJsonData (JsonData jdata)
		{
			if (null == jdata) {
				return false;
			}
			
			// Each key is optional; a missing key leaves its field as it was, so values set before
			// loading survive.
			if (jdata ["unique_id"] != null)
				unique_id_ = (int)jdata ["unique_id"];
			if (jdata ["reward_type"] != null)
				reward_type_ = ((string)jdata ["reward_type"]).ToRewardType ();
			if (jdata ["reward_item_id"] != null)
				item_id_ = (int)jdata ["reward_item_id"];
			if (jdata ["reward_item_count"] != null) {
				// LitJson reads small numbers back as int and larger ones as long, so both are
				// accepted; any other JSON type loads as count 0.
				if (jdata ["reward_item_count"].IsInt) {
					count_ = (int)jdata ["reward_item_count"];
				} else if (jdata ["reward_item_count"].IsLong) {
					count_ = (long)jdata ["reward_item_count"];
				} else {
					count_ = 0;
				}
			}
			if (jdata ["gaine_type"] != null)
				gain_type_ = ((string)jdata ["gaine_type"]).ToRewardGainType ();
			
			if (jdata ["identify_data"] != null)
				identify_data_ = (string)jdata ["identify_data"];
			
			return true;
		}
		public void DefailtSetting ()
		{
		}
		//member value ==============
		private int unique_id_;
		private RewardType reward_type_ = RewardType.Unknown;
		private int item_id_;
		private long count_;
		private RewardGainType gain_type_;
		private string identify_data_ = string.Empty;
		ItemTableData item_table_data_;
	}
}
