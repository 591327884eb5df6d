/*
 * Tracks an elite dungeon's clear grade, free and charged tickets and charge count on top of the
 * base dungeon state, and saves them to JSON and loads them back. CalcClearGrade turns play time
 * and the lowest stage HP rate into grade flags, which GetClearGrade counts and
 * GetDescriptionByClearType turns into text. ConsumeTicket, ChargeTicket and RestoreTicket move
 * the two ticket pools and the charge counter. SweepClear grants the clear reward and then raises
 * onSweepClearDungeon.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Common
{
	public class EliteDungeonInfoImpl : DungeonInfoImpl, EliteDungeonInfo
	{
		public override DungeonType dungeonType { get { return DungeonType.Elite; } }
		public EliteDungeonTableData eliteDungeonData { get { return this.dungeonTableData as EliteDungeonTableData; } }

		/// <summary>
		/// Bit flags that only gain bits during play; LoadFromJsonData can replace them.
		/// </summary>
		private EliteDungeonClearGradeType clear_grade_type_ = EliteDungeonClearGradeType.None;

		private int ticket_count_ = 0;
		public int ticketCount { get { return ticket_count_; } }

		private int charged_ticket_count_ = 0;
		public int chargedTicketCount { get { return charged_ticket_count_; } }

		public int totalTicketCount { get { return ticketCount + chargedTicketCount; } }
		
		private int charge_count_ = 0;
		public int chargeCount { get { return charge_count_; } }

		public int unlockLevel { get { return this.eliteDungeonData.unlockLevel; } }
		public double battlePower { get { return this.eliteDungeonData.battlePower; } }

		public delegate void OnSweepClearDungeon (EliteDungeonInfo info);
		public event OnSweepClearDungeon onSweepClearDungeon = null;

		public bool IsUnlock(int level)
		{
			return this.eliteDungeonData.IsUnlockLevel(level);
		}

		public bool IsSatisfy(double battle_power)
		{
			return battle_power >= battlePower;
		}

		public bool IsAchieveByClearGradeType(EliteDungeonClearGradeType type)
		{
			return clear_grade_type_.HasFlags (type);
		}

		public int GetClearGrade()
		{
			int count = 0;
			// Tests the flags 1, 2 and 4 one by one, so the result is 0 to 3; for example, flags 1
			// and 4 set gives 2.
			for (int i = 0; i < 3; ++i) {
				if (!IsAchieveByClearGradeType((EliteDungeonClearGradeType)(1 << i))) {
					continue;
				}

				++count;
			}

			return count;
		}

		public void CalcClearGrade()
		{
			// Clear is always added, because reaching this call counts as a clear.
			EliteDungeonClearGradeType new_clear_grade_type = EliteDungeonClearGradeType.Clear;

			if (this.eliteDungeonData.IsAchievePlayTime(GetTotalPlayTime())) {
				new_clear_grade_type |= EliteDungeonClearGradeType.PlayTime;
			}

			if (this.eliteDungeonData.IsAchiveMinHpRate(GetMinHpRateOfAllStage())) {
				new_clear_grade_type |= EliteDungeonClearGradeType.MinHpRate;
			}

			// OR-ed into the stored flags, so a weaker later run never removes a grade earned
			// before.
			clear_grade_type_ |= new_clear_grade_type;
		}

		public string GetDescriptionByClearType(EliteDungeonClearGradeType type)
		{
			// The string key is built from the enum name; types other than these three return an
			// empty string.
			switch (type) {
			case EliteDungeonClearGradeType.Clear:
				return StringTable.Get (string.Format ("KEY_CLEARGRADE_{0}", type));
			case EliteDungeonClearGradeType.PlayTime:
				return StringTable.Format (string.Format ("KEY_CLEARGRADE_{0}", type), this.eliteDungeonData.timeoutMinute);
			case EliteDungeonClearGradeType.MinHpRate:
				return StringTable.Format (string.Format ("KEY_CLEARGRADE_{0}", type), this.eliteDungeonData.percentHP);
			}

			return string.Empty;
		}

		public void ConsumeTicket()
		{
			// Free tickets are used before charged ones; with both at zero, the counts stay at
			// zero.
			if ( 0 < ticket_count_ ) {
				ticket_count_ = Mathf.Max(0, ticket_count_-1);
			} else {
				// 적어도 사용 가능한 티켓이 없는 경우 아래 로직은 에러로직이라고 볼 수 있음
				charged_ticket_count_ = Mathf.Max(0, charged_ticket_count_-1);
			}
		}

		public bool IsConsumableTicket()
		{
			return 0 < ticket_count_ || 0 < charged_ticket_count_;
		}

		public void ChargeTicket()
		{
			// 추가 티켓의 공급
			++charged_ticket_count_;

			// 추가 충전 횟수 기록
			++charge_count_;
		}

		/// <summary>
		/// Charged tickets are kept; only the free pool is reset to the table value and the charge
		/// count to zero.
		/// </summary>
		public void RestoreTicket()
		{
			// 무료 티켓으로 변경
			ticket_count_ = eliteDungeonData.freeTicketCount;

			// 충전 횟수 초기화
			charge_count_ = 0;
		}

		public List<RewardInfo> SweepClear()
		{
			List<RewardInfo> reward_list = new List<RewardInfo> ();

			// The reward is granted once; items that cannot be created are sent by mail.
			reward_list.AddRange( AccountInfo<RewardInfoManager>.instance.GainRewardByRewardID ( RewardType.EliteDungeonClear, dungeonTableData.rewardID, 1, GainRewardOption.SendMailIfCantCreateItem ) );

			if (onSweepClearDungeon != null) {
				onSweepClearDungeon(this);
			}

			return reward_list;
		}

		private float GetMinHpRateOfAllStage() {
			// With no stages this returns float.MaxValue, which the HP-rate check in
			// CalcClearGrade then receives.
			float min = float.MaxValue;
			
			foreach (StageInfoImpl stage_info in this.infoList) {
				if ( stage_info.minHpRate < min ) {
					min = stage_info.minHpRate;
				}
			}
			
			return min;
		}

		public override LitJson.JsonData SaveToJsonData ()
		{
			LitJson.JsonData jdata = base.SaveToJsonData();

			jdata ["clear_flag"] = (int)this.clear_grade_type_;
			jdata ["ticket_count"] = this.ticket_count_;
			jdata ["charged_ticket_count"] = this.charged_ticket_count_;
			jdata ["charge_count"] = this.charge_count_;

			return jdata;
		}

		public override bool LoadFromJsonData (LitJson.JsonData jdata)
		{
			// If the base load fails, none of the fields below are touched.
			bool ret = base.LoadFromJsonData (jdata);
			if (!ret) {
				return false;
			}

			// A missing key keeps the field's current value instead of resetting it.
			if (jdata ["clear_flag"] != null) {
				this.clear_grade_type_ = (EliteDungeonClearGradeType)(int)jdata["clear_flag"];
			}

			if (jdata ["ticket_count"] != null) {
				this.ticket_count_ = (int)jdata ["ticket_count"];
			}

			if (jdata ["charged_ticket_count"] != null) {
				this.charged_ticket_count_ = (int)jdata ["charged_ticket_count"];
			}

			if (jdata ["charge_count"] != null) {
				this.charge_count_ = (int)jdata ["charge_count"];
			}

			return true;
		}

		public override void DefaultSetting ()
		{
			base.DefaultSetting ();
		}
	}
}
