/*
 * Models daily dungeons and the shared ticket pool of a group of them. DailyDungeonInfoImpl takes
 * its daily type and battle-power requirement from its table data, read as DailyDungeonTableData.
 * DailyDungeonInfoDailyGroupImpl collects dungeons through AddDailyDungeonInfo. It takes the
 * ticket limit, charge limits and charge prices from the first dungeon's table data, and the
 * selected flag chooses between the "current" and "other" table values. Free tickets are spent
 * before charged ones. Each charge adds a charged ticket and raises the next charge's price.
 * Restore refills free tickets and resets the charge counter but keeps charged tickets.
 */
using LitJson;
using System.Collections.Generic;
using UnityEngine;

namespace Common
{
    public class DailyDungeonInfoImpl : DungeonInfoImpl, DailyDungeonInfo //일일 던전
    {
        public DailyDungeonInfoImpl()
        {
        }

        public override DungeonType dungeonType
        {
            get { return DungeonType.Daily; }
        }
        public DailyType dailyType
        {
            get { return dailyDungeonTableData.dailyType; }
        }
        public DailyDungeonTableData dailyDungeonTableData
        {
            // The "as" cast yields null when the table data is of another type. dailyType and
            // battlePower dereference this result without a check.
            get { return dungeonTableData as DailyDungeonTableData; }
        }
        public double battlePower //전투력
        {
            get { return dailyDungeonTableData.battlePower; }
        }
        public bool IsSatisfy(double battle_power)
        {
            // The check is inclusive: a requirement of 1000 is met by a battle power of exactly
            // 1000.
            return battle_power >= battlePower;
        }
    }

    //일일 던전 그룹
    public class DailyDungeonInfoDailyGroupImpl : DailyDungeonInfoDailyGroup
    {
        DailyType daily_type_ = DailyType.Unknown; 
        bool selected_ = false;
        /// <summary>
        /// Free tickets are refilled by Restore. Charged tickets are bought through ChargeTicket
        /// and survive Restore.
        /// </summary>
        int ticket_count_ = 0;     //티켓 수
        int charged_ticket_count_ = 0;
        /// <summary>
        /// Counts charges since the last Restore. It drives both the price and the remaining charge
        /// count.
        /// </summary>
        int charge_count_ = 0;

        /// <summary>
        /// Insertion order matters: element 0 supplies the table data for every group-wide limit
        /// and price.
        /// </summary>
        List<DailyDungeonInfoImpl> info_list_ = new List<DailyDungeonInfoImpl>();
        /// <summary>
        /// Keyed by dungeonID. Dictionary.Add throws if the same id is added twice.
        /// </summary>
        Dictionary<int, DailyDungeonInfoImpl> info_dict_ = new Dictionary<int, DailyDungeonInfoImpl>();

        // 일일 던전 타입
        public DailyType dailyType
        {
            get { return daily_type_; }
            set { daily_type_ = value; }
        }
        // 선택되었는가?
        public bool selected
        {
            get { return selected_; }
            set { selected_ = value; }
        }
        //티켓 수
        public int ticketCount
        {
            get { return ticket_count_; }
            set { ticket_count_ = value; }
        }
        public int chargedTicketCount
        {
            get { return charged_ticket_count_; }
        }
        public int totalTicketCount
        {
            // For example, 2 free tickets and 1 charged ticket give a total of 3.
            get { return ticketCount + chargedTicketCount; }
        }
        public int maxTicketCount
        {
            get
            {
                // An empty group has no table data, so the maximum is 0.
                if (null != firstDailyDungeonTableData)
                {
                    // 선택된 것이면 최대값을 준다, 아니면 0이다
                    return selected_ ? firstDailyDungeonTableData.ticketCount : 0;
                }
                return 0;
            }
        }
        //충전 횟수
        public int chargeCount
        {
            get { return charge_count_; }
        }
        public int remainChargeCount
        {
            get
            {
                // For example, a maximum of 3 with 1 charge made gives 2 remaining.
                return maxChargeCount - charge_count_;
            }
        }
        public int maxChargeCount
        {
            get
            {
                if (null != firstDailyDungeonTableData)
                {
                    // Toggling selected switches both the charge limit and, through
                    // GetChargePrice, the base price.
                    return (selected_) ?
                            firstDailyDungeonTableData.currentChargeCount :
                            firstDailyDungeonTableData.otherChargeCount;
                }
                return 0;
            }
        }
        // 첫번째 일일 던전 정보
        public DailyDungeonInfo firstDailyDungeonInfo
        {
            get
            {
                // The element itself is also checked, so a null first entry reads as "no first
                // dungeon".
                if (0 < info_list_.Count && null != info_list_[0])
                {
                    return info_list_[0];
                }
                return null;
            }
        }
        // 첫번째 일일 던전 테이블 데이터
        public DailyDungeonTableData firstDailyDungeonTableData
        {
            get
            {
                var info = firstDailyDungeonInfo;
                return (null == info) ? null : info.dailyDungeonTableData;
            }
        }
        public void Init()
        {
        }
        public void UnInit()
        {
            // The daily type and the dungeon list are left as they are; only the counters and the
            // selection reset.
            selected_ = false;
            ticket_count_ = 0;
            charged_ticket_count_ = 0;
            charge_count_ = 0;
        }
        public int GetCountOfDailyDungeonInfo() //정보 갯수를 알아냄
        {
            return info_list_.Count;
        }
        public DailyDungeonInfo GetDailyDungeonInfoByIndex(int index) //인덱스를 받아 던전의 정보를 반환
        {
            // Indices at or past the end return null.
            if (index < info_list_.Count)
            {
                return info_list_[index];
            }
            return null;
        }
        public DailyDungeonInfo GetDailyDungeonInfoByID(int dungeon_id) //던전의 아이디로 던전의 정보를 반환
        {
            DailyDungeonInfoImpl info = null;
            if (info_dict_.TryGetValue(dungeon_id, out info))
            {
                return info;
            }
            return null;
        }
        public bool IsConsumableTicket()
        {
            // Either pool is enough; ConsumeTicket then chooses which one to draw from.
            return (0 < ticket_count_ || 0 < charged_ticket_count_);
        }
        public bool IsChargable()
        {
            // Compares against the selected-dependent limit, so the result can change when
            // selected is toggled.
            return (maxChargeCount > charge_count_);
        }
        public CurrencyType GetChargePriceType()
        {
            return CurrencyType.RedCash;
        }
        public int GetChargePrice()
        {
            if (selected_)
            {
                // The price grows linearly with each charge. For example, a base of 100 after 2
                // charges makes the third charge cost 300.
                return (firstDailyDungeonTableData.currentChargeBasePrice * (charge_count_ + 1));
            }
            else
            {
                return (firstDailyDungeonTableData.otherChargeBasePrice * (charge_count_ + 1));
            }
        }
        public void ConsumeTicket() //티켓 소모
        {
            // Free tickets are used up first; charged tickets are touched only when no free ticket
            // is left.
            if (0 < ticket_count_)
            {
                ticket_count_ = Mathf.Max(0, ticket_count_ - 1);
            }
            else
            {
                charged_ticket_count_ = Mathf.Max(0, charged_ticket_count_ - 1);
            }
        }
        public void ChargeTicket() //티켓 충전
        {
            // One charge buys exactly one charged ticket and counts toward the charge limit and
            // price.
            charge_count_++;
            charged_ticket_count_++;
        }
        public void Restore() //초기화
        {
            // Refills to maxTicketCount, which is 0 while the group is not selected.
            // charged_ticket_count_ is left unchanged.
            ticket_count_ = maxTicketCount;
            charge_count_ = 0;
        }
        public void AddDailyDungeonInfo(DailyDungeonInfoImpl info) //일일 던전의 정보를 추가
        {
            info_list_.Add(info);
            info_dict_.Add(info.dungeonID, info);
        }
        public JsonData SaveToJsonData() //json 데이터 저장
        {
            // Only the three counters are saved. selected and the daily type are not part of the
            // save.
            JsonData jdata = new JsonData();
            jdata["ticket_count"] = ticket_count_;
            jdata["charged_ticket_count"] = charged_ticket_count_;
            jdata["charge_count"] = charge_count_;
            return jdata;
        }
        public bool LoadFromJsonData(JsonData jdata) //json 데이터에서 로드
        {
            if (null == jdata)
            { return false; }

            // Each counter is read only when present, otherwise the current value stays. The
            // method returns true for any non-null input.
            if (null != jdata["ticket_count"])
            { ticket_count_ = (int)jdata["ticket_count"]; }
            if (null != jdata["charged_ticket_count"])
            { charged_ticket_count_ = (int)jdata["charged_ticket_count"]; }
            if (null != jdata["charge_count"])
            { charge_count_ = (int)jdata["charge_count"]; }
            return true;
        }
        public void DefaultSetting() //초기화 
        {
            // Delegates to Restore, so the refilled ticket count depends on selected at the time
            // of the call.
            Restore();
        }
    }
}
