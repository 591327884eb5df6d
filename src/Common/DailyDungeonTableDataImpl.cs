namespace Common
{
    #region Using
    #endregion

    /// <summary>
    /// 일간 던전 테이블 데이터 구현
    /// </summary>
    public class DailyDungeonTableDataImpl : DungeonTableDataImpl, DailyDungeonTableData
    {
        /// <summary>
        /// 일간 종류 변수
        /// </summary>
        private DailyType daily_type_ = DailyType.Unknown;

        /// <summary>
        /// 전투력 변수
        /// </summary>
        private double battle_power_;

        /// <summary>
        /// 보상 데이터 변수
        /// </summary>
        private RewardTableData reward_data_;

        /// <summary>
        /// 입장권 개수
        /// </summary>
        private int ticket_count_;

        /// <summary>
        /// 충전 개수
        /// </summary>
        private int current_charge_count_;

        /// <summary>
        /// 기타 충전 개수
        /// </summary>
        private int other_charge_count_;

        /// <summary>
        /// Backs currentChargeBasePrice.
        /// </summary>
        private int current_charge_base_price;

        /// <summary>
        /// Backs otherChargeBasePrice.
        /// </summary>
        private int other_charge_base_pricet_;

        /// <summary>
        /// 생성자
        /// </summary>
        public DailyDungeonTableDataImpl()
        {
        }

        /// <summary>
        /// 일간 던전 종류 프로퍼티
        /// </summary>
        public override DungeonType dungeonType
        {
            // Every row of this class reports Daily, whatever its data holds.
            get { return DungeonType.Daily; }
        }

        /// <summary>
        /// 일간 종류 프로퍼티
        /// </summary>
        public DailyType dailyType
        {
            get { return daily_type_; }
            set { daily_type_ = value; }
        }

        /// <summary>
        /// 전투력 프로퍼티
        /// </summary>
        public double battlePower
        {
            // Stored unchanged as a double, with no range check.
            get { return battle_power_; }
            set { battle_power_ = value; }
        }

        /// <summary>
        /// 입장권 개수 프로퍼티
        /// </summary>
        public int ticketCount
        {
            // Counts are stored as given, with no range check, so negative values are kept.
            get { return ticket_count_; }
            set { ticket_count_ = value; }
        }

        /// <summary>
        /// 충전 개수
        /// </summary>
        public int currentChargeCount
        {
            get { return current_charge_count_; }
            set { current_charge_count_ = value; }
        }

        /// <summary>
        /// 기타 충전 개수
        /// </summary>
        public int otherChargeCount
        {
            get { return other_charge_count_; }
            set { other_charge_count_ = value; }
        }

        /// <summary>
        /// 현재 획득 입장권 충전 에메랄드 기본 가격 프로퍼티
        /// </summary>
        public int currentChargeBasePrice 
        {
            // This class applies no adjustment to the stored base price.
            get { return current_charge_base_price; }
            set { current_charge_base_price = value; }
        }

        /// <summary>
        /// 다른 획득 입장권 충전 에메랄드 기본 가격 프로퍼티
        /// </summary>
        public int otherChargeBasePrice
        {
            get { return other_charge_base_pricet_; }
            set { other_charge_base_pricet_ = value; }
        }
    }

}
