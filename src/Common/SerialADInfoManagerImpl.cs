/*
 * Manages one serial ad record per row of the serial ad table and tracks which one is selected.
 * Init builds the records and subscribes to each record's expiry event, which this manager
 * forwards through its own event; MoveFrame drives every record's timer. Selecting a record starts
 * its wait timer, and SelectNextSerialAD walks the table order, wrapping to the first ad after
 * resetting all records. State is saved per record plus the selected ID. Loading must follow Init,
 * because it only fills records that Init created.
 */
using System.Collections.Generic;
using LitJson;

namespace Common
{
	public class SerialADInfoManagerImpl : AccountInfo<SerialADInfoManager>, SerialADInfoManager
	{
		//delegate ==========
		public delegate void OnExpiredWaitTime (SerialADInfo info);
		//event ==========
		public event OnExpiredWaitTime onExpiredWaitTime;
		//accessor =======================
		public override AccountType accountType {
			get { return AccountType.SerialAD; }
		}
		public SerialADInfo selectedInfo {
			get { return selected_info_; }
		}

		//member function ================================
		public override void Init ()
		{
			// Null table rows are skipped, so the list can be shorter than the table.
			for (int i = 0; i < GameTable<SerialADTableDataManager>.instance.GetCountOfSerialADTableData (); ++i) {
				SerialADTableData table_data = GameTable<SerialADTableDataManager>.instance.GetSerialADTableDataByIndex (i);
				if (table_data == null) {
					continue;
				}
				SerialADInfoImpl info = new SerialADInfoImpl ();
				// Subscribing here and unsubscribing in UnInit keeps each record's expiry reported
				// through onExpiredWaitTime.
				info.onExpiredWaitTime += OnExpiredWaitTimeRecevie;
				info.serialADID = table_data.serialADID;
				info.Init ();
				info_list_.Add (info);
				info_dict_.Add (info.serialADID, info);
			}
		}
		public override void UnInit ()
		{
			foreach (SerialADInfoImpl cur in info_list_) {
				cur.UnInit ();
				cur.onExpiredWaitTime -= OnExpiredWaitTimeRecevie;
			}
			
			info_list_.Clear ();
			info_dict_.Clear ();
			selected_info_ = null;
		}
		public override void MoveFrame ()
		{
			foreach (SerialADInfoImpl cur in info_list_) {
				cur.MoveFrame ();
			}
		}
		public int GetCountOfSerialADInfo ()
		{
			return info_list_.Count;
		}
		public SerialADInfo GetSerialADInfoByIndex (int index)
		{
			if (index < info_list_.Count) {
				return info_list_ [index];
			}
			return null;
		}
		public SerialADInfo GetSerialADInfoByID (int serial_ad_id)
		{
			SerialADInfoImpl info = null;
			
			if (info_dict_.TryGetValue (serial_ad_id, out info)) {
				return info;
			}
			return null;
		}
		public List<RewardInfo> GetSerialADRewardListByID (int serial_ad_id)
		{
			List<RewardInfo> rewards = new List<RewardInfo>();
			SerialADInfoImpl info = null;
			
			if (info_dict_.TryGetValue (serial_ad_id, out info)) {
				
				// One draw from the ad's reward table entry, with mail as the fallback when the
				// items can't be created; an unknown ID returns an empty list and marks nothing.
				rewards.AddRange (AccountInfo<RewardInfoManager>.instance.GainRewardByRewardID (RewardType.SerialAD, info.serialADTableData.rewardID, 1, GainRewardOption.SendMailIfCantCreateItem));
				info.isGainedReward = true;
			}
			return rewards;		
		}
		public void SelectNextSerialAD ()
		{
			SerialADTableData next_sad_data = GameTable<SerialADTableDataManager>.instance.GetNextSerialADTableDataByID (selectedInfo.serialADID);
			if (next_sad_data == null) {
				// At the end of the table every record is reset, clearing reward flags and timers,
				// before the cycle starts again from the first ad.
				foreach (SerialADInfoImpl cur in info_list_) {
					cur.UnInit ();
					cur.Init ();
				}
				SelectFirstSerialAD ();
			} else {
				SelectSerialADInfoByID (next_sad_data.serialADID);
			}
		}
		public void SelectFirstSerialAD ()
		{
			// Takes index 0 of the list, which follows the table order used in Init; with no
			// records, nothing is selected.
			SerialADInfo info = GetSerialADInfoByIndex (0);
			if (info != null) {
				SelectSerialADInfoByID (info.serialADID);
			}
		}
		private void SelectSerialADInfoByID (int serial_ad_id)
		{
			SerialADInfoImpl info = null;
			
			if (!info_dict_.TryGetValue (serial_ad_id, out info)) {
				return;
			}

			selected_info_ = info;
			// Selecting always restarts the chosen ad's wait timer.
			selected_info_.SettingWaitFinishTime ();
		
		}
		private void OnExpiredWaitTimeRecevie (SerialADInfo info)
		{
			if (onExpiredWaitTime != null) {
				onExpiredWaitTime (info);
			}
		}

		public override JsonData SaveToJsonData ()
		{			            
			JsonData jdata = new JsonData ();

			foreach (SerialADInfoImpl cur in info_list_) {
				// Each record goes under a key built from its ID, such as serial_ad_id_5, which
				// LoadFromJsonData rebuilds the same way.
				jdata [string.Format("serial_ad_id_{0}",cur .serialADID)] = cur.SaveToJsonData ();
			}
			jdata ["seleted_id"] = selected_info_.serialADID;

			return jdata;
		}

		public override bool LoadFromJsonData (JsonData jdata)
		{
			if (jdata == null) {
				return false;
			}
			
			foreach (SerialADInfoImpl cur in info_list_) {
				string key = string.Format ("serial_ad_id_{0}", cur.serialADID);
				// A missing key or a failed load falls back to the record's DefaultSetting.
				bool result = jdata.ContainsKey(key) && cur.LoadFromJsonData (jdata [key]);
				if (result == false) {
					cur.DefaultSetting ();
				}
			}

			if (jdata ["seleted_id"] != null) {
				SerialADInfoImpl info = null;
			
				if (info_dict_.TryGetValue ((int)jdata ["seleted_id"], out info)) {
					// The saved selection is assigned directly rather than through
					// SelectSerialADInfoByID, so its saved timer is kept instead of restarted.
					selected_info_ = info;
				}
			}
			// Only when no saved selection resolves does the first ad get selected, which starts a
			// new timer.
			if (selected_info_ == null) {
				SelectFirstSerialAD ();
			}

			return true;
		}

		public override void DefaultSetting ()
		{
			foreach (SerialADInfoImpl cur in info_list_) {
				cur.DefaultSetting ();
			}
			SelectFirstSerialAD ();
		}
		//member value ========
		List<SerialADInfoImpl> info_list_ = new List<SerialADInfoImpl>();
		Dictionary<int,SerialADInfoImpl> info_dict_ = new Dictionary<int, SerialADInfoImpl>();
		
		SerialADInfoImpl selected_info_;
	}
}
