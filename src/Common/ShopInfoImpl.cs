/*
 * Represents one shop entry and its per-account purchase state, reading price, category and limits
 * from a shop table row cached by shopID. Two timers run on server UTC time: a wait before a free
 * or ad-priced entry can be taken again, and a restore time at which a daily, weekly or monthly
 * purchase limit resets. MoveFrame checks both each frame and raises onExpiredWaitBuyTime or
 * onRestorePurchase; a restore also clears the purchase count and schedules the next boundary.
 * Counts and timers round-trip through JSON, and loading applies any restore that fell due while
 * the state was saved.
 */
using System;
using UnityEngine;
using LitJson;



namespace Common
{
	public class ShopInfoImpl : ShopInfo
	{
		public delegate void OnExpiredWaitBuyTime (ShopInfo info);
		public delegate void OnRestorePurchase (ShopInfo info);
		//event ==========
		public event OnExpiredWaitBuyTime onExpiredWaitBuyTime;
		public event OnRestorePurchase onRestorePurchase;
		//accesser ==================
		public int shopID {
			get { return shop_id_; }
			set { shop_id_ = value; }
		}
		public ShopCategory category {
			get {
				return shopTableData.category;
			}
		}
		public string subCategory {
			get {
				return shopTableData.subCategory;
			}
		}
		public PriceType priceType {
			get {
				return shopTableData.priceType;
			}
		}
		public string price {
			get {
				// The table price is formatted as plain text, with no currency or grouping.
				return string.Format ("{0}", shopTableData.price);
			}
		}
		public int purchaseCount {
			get { return purchase_count_; }
			set { purchase_count_ = value; }
		}
		public int buyCount {
			get { return buy_count_; }
			set { buy_count_ = value; }
		}
		public int purchaseMaxCount {
			get {
				return shopTableData.limitedSaleCount;
			}
		}
		public virtual bool isBuyable {
			get {
				if (!shopTableData.isBuyable) {
					return false;
				}
				// Entries with no limit type are always buyable once the table allows it. Limited
				// entries stay buyable while the count is under the table maximum: 2 of 3 is
				// buyable, 3 of 3 is not.
				if (ShopLimitedSaleType.None == shopTableData.limitedSaleType) {
					return true;
				}
				return purchaseCount < purchaseMaxCount;
			}
		}
		public DateTime waitBuyFinishTime {
			get { return wait_buy_finish_time_; }
		}
		public TimeSpan remainingWaitBuyTime {
			get {
				return wait_buy_finish_time_ - Net.ServerDateTime.UtcNow;
			}
		}
		public bool isExpiredWaitBuyTime {
			get { return TimeSpan.Zero >= remainingWaitBuyTime; }
		}
		public DateTime restoreFinishTime {
			get { return restore_finish_time_; }
		}
		public TimeSpan remainingRestoreTime {
			get {
				return restore_finish_time_ - Net.ServerDateTime.UtcNow;
			}
		}
		public bool isExpiredRestoreTime {
			get { return TimeSpan.Zero >= remainingRestoreTime; }
		}
		public ShopTableData shopTableData {
			get {
				if (shop_table_data_ == null) {
					shop_table_data_ = GameTable<ShopTableDataManager>.instance.GetShopTableDataByID (shop_id_);
				}
				return shop_table_data_;
			}
		}
		//member function ======================================
		public virtual void Init ()
		{
		}
		public virtual void UnInit ()
		{
			// Resets the purchase count and both timers; the buy count, shop ID and cached table
			// row remain.
			purchase_count_ = 0;
			wait_buy_finish_time_ = DateTime.MinValue;
			restore_finish_time_ = DateTime.MinValue;
		}
		public virtual void MoveFrame ()
		{
			// waiting_buy_ limits the wait event to one firing per started wait.
			if (waiting_buy_ && isExpiredWaitBuyTime) {
				if (onExpiredWaitBuyTime != null) {
					onExpiredWaitBuyTime (this);
				}
				waiting_buy_ = false;
			}
			// Rescheduling right after the reset moves the time into the future, or to
			// DateTime.MaxValue for entries with no limit, so the reset happens once per boundary.
			// An unset MinValue time counts as expired on the first frame.
			if (isExpiredRestoreTime) {
				purchase_count_ = 0;
				SettingRestoreFinishTime ();
				if (onRestorePurchase != null) {
					onRestorePurchase (this);
				}
			}
		}
		public virtual bool HasGainable ()
		{
			// Gainable means a free or ad-priced entry whose wait has run out and whose table row
			// is showable.
			return (PriceType.AD == priceType || PriceType.Free == priceType) && isExpiredWaitBuyTime && shopTableData.isShowable;
		}
		public void SettingWaitFinishTime ()
		{
			if (!(PriceType.AD == priceType || PriceType.Free == priceType)) {
				return;
			}
			// For free and ad-priced entries the table price is the wait in seconds, so a price of
			// 300 gives a five-minute wait.
			wait_buy_finish_time_ = Net.ServerDateTime.UtcNow.AddSeconds (shopTableData.price);
			waiting_buy_ = true;
		}
		public void SettingRestoreFinishTime ()
		{
			switch (shopTableData.limitedSaleType) {
			case ShopLimitedSaleType.Daily:
				// Daily: one day ahead, then cut back to midnight, which is the start of the next
				// UTC day.
				restore_finish_time_ = Net.ServerDateTime.UtcNow.AddDays (1);
				restore_finish_time_ -= new TimeSpan (0,
				                                      restore_finish_time_.Hour,
				                                      restore_finish_time_.Minute,
				                                      restore_finish_time_.Second,
				                                      restore_finish_time_.Millisecond);
				break;
			case ShopLimitedSaleType.Weekly:
				restore_finish_time_ = Net.ServerDateTime.UtcNow.AddDays (7);
				// Weekly: seven days ahead, then back to the Monday at or before that day, at
				// midnight. Repeat maps Sunday (0) to 6 days back and Wednesday (3) to 2 days
				// back.
				restore_finish_time_ -= new TimeSpan (Mathf.RoundToInt (Mathf.Repeat ((int)restore_finish_time_.DayOfWeek - 1, 7)),
				                                      restore_finish_time_.Hour,
				                                      restore_finish_time_.Minute,
				                                      restore_finish_time_.Second,
				                                      restore_finish_time_.Millisecond);
				break;
			case ShopLimitedSaleType.Monthly:
				restore_finish_time_ = Net.ServerDateTime.UtcNow.AddMonths (1);
				// Monthly: one month ahead, then back to day 1 at midnight, so the 20th moves to
				// the 1st of the next month. AddMonths first clamps a day like the 31st to the
				// target month's last day.
				restore_finish_time_ -= new TimeSpan (restore_finish_time_.Day - 1,
				                                      restore_finish_time_.Hour,
				                                      restore_finish_time_.Minute,
				                                      restore_finish_time_.Second,
				                                      restore_finish_time_.Millisecond);
				break;
			default:
				// Any other limit type never restores.
				restore_finish_time_ = DateTime.MaxValue;
				break;
			}
		}
		public JsonData SaveToJsonData ()
		{
			JsonData jdata = new JsonData ();
			
			jdata ["shop_id"] = shop_id_;
			
			jdata ["purchase_count"] = purchase_count_;
			jdata ["buy_count"] = buy_count_;
			// Times are stored as text via ToString and read back with DateTime.Parse.
			jdata ["restore_finish_time"] = restore_finish_time_.ToString ();
			jdata ["wait_finish_time"] = wait_buy_finish_time_.ToString ();
			jdata ["waiting_buy"] = waiting_buy_;
			
			return jdata;
		}

		public bool LoadFromJsonData (JsonData jdata)
		{
			if (jdata == null) {
				return false;
			}
			
			if (jdata ["shop_id"] != null) {
				shop_id_ = (int)jdata ["shop_id"];
			}
			
			if (jdata ["purchase_count"] != null) {
				purchase_count_ = (int)jdata ["purchase_count"];
			}
			if (jdata ["buy_count"] != null) {
				buy_count_ = (int)jdata ["buy_count"];
			}
			if (jdata ["restore_finish_time"] != null) {
				restore_finish_time_ = DateTime.Parse ((string)jdata ["restore_finish_time"]);
			}
			if (jdata ["wait_finish_time"] != null) {
				wait_buy_finish_time_ = DateTime.Parse ((string)jdata ["wait_finish_time"]);
			}
			if (jdata ["waiting_buy"] != null) {
				waiting_buy_ = (bool)jdata ["waiting_buy"];
			}
			// A restore that fell due while the state was saved resets the count at once and
			// schedules the next boundary, without raising onRestorePurchase.
			if (isExpiredRestoreTime) {
				purchase_count_ = 0;
				SettingRestoreFinishTime ();
			}
			
			return true;
		}

		public void DefaultSetting ()
		{
			// A fresh entry only needs its first restore boundary; the counts and the wait timer
			// keep their defaults.
			SettingRestoreFinishTime ();
		}
		//member value ===================

		private int shop_id_;
		
		private int purchase_count_;
		private int buy_count_;
		private DateTime restore_finish_time_ = DateTime.MinValue;
		DateTime wait_buy_finish_time_ = DateTime.MinValue;
		private bool waiting_buy_;
		
		ShopTableData shop_table_data_;
	}
}
