namespace Common
{
    #region Using

    using System.Collections.Generic;
    using System.Linq;
    using System.Xml;

    #endregion

    /// <summary>
    /// Avatar 캐릭터 레벨 테이블 데이터 관리자 구현
    /// </summary>
    public class AvatarLevelTableDataManagerImpl : GameTable<AvatarLevelTableDataManager>, AvatarLevelTableDataManager
    {
        /// <summary>
        /// 캐릭터 레벨 최대 값 테이블 데이터 구현
        /// </summary>
        private AvatarLevelTableDataImpl max_level_table_data_;
        

        /// <summary>
        /// 캐릭터 레벨 테이블 데이터 리스트
        /// </summary>
        private List<AvatarLevelTableDataImpl> data_list_ = new List<AvatarLevelTableDataImpl>();

        /// <summary>
        /// 캐릭터 레벨 테이블 데이터 딕션 너리
        /// </summary>
        private Dictionary<int, AvatarLevelTableDataImpl> data_dict_ = new Dictionary<int, AvatarLevelTableDataImpl>();

        /// <summary>
        /// 생성자
        /// </summary>
        public AvatarLevelTableDataManagerImpl()
        {
        }

        /// <summary>
        /// 게임 테이블 종류 리스트 프로퍼티
        /// </summary>
        public override GameTableType[] types
        {
            // A new array is built on every read, so a caller changing it does not affect this
            // table.
            get { return new GameTableType[] {GameTableType.AvatarLevel}; }
        }

        /// <summary>
        /// 최대 레벨 프로퍼티
        /// </summary>
        public int maxLevel
        {
            // Reads the row with the highest level ParseItem has seen, not the last row parsed.
            get { return max_level_table_data_.level; }
        }

        /// <summary>
        /// 캐릭터 레벨 최대 값 테이블 데이터 프로퍼티
        /// </summary>
        public AvatarLevelTableData maxLevelTableData
        {
            get { return max_level_table_data_; }
        }

        /// <summary>
        /// 최대 레벨인지 체크
        /// </summary>
        public bool IsMaxLevel(int level)
        {            
            // Any level past the top of the table also counts as maximum.
            return level >= max_level_table_data_.level;
        }

        /// <summary>
        /// 경험치로 최대 레벨인지 체크
        /// </summary>
        public bool IsMaxLevelByExp(double exp)
        {
            // Experience at or beyond the top row's absoluteMaxExp counts as maximum.
            return exp >= max_level_table_data_.absoluteMaxExp;
        }

        /// <summary>
        /// 캐릭터 레벨 테이블 데이터 개수 얻기
        /// </summary>
        public int GetCountOfAvatarLevelTableData()
        {
            return data_list_.Count;
        }

        /// <summary>
        /// 캐릭터 레벨 테이블 데이터 얻기
        /// </summary>
        public AvatarLevelTableData GetAvatarLevelTableDataByIndex(int index)
        {
            if (index >= 0 && index < data_list_.Count) {
                return data_list_[index];
            }
            return null;
        }

        /// <summary>
        /// 캐릭터 레벨 테이블 데이터 얻기
        /// </summary>
        public AvatarLevelTableData GetAvatarLevelTableDataByLevel(int level)
        {
            AvatarLevelTableDataImpl value = null;
            if (data_dict_.TryGetValue(level, out value)) {
                return value;
            }

            // Levels above the table fall back to the top row. Levels below it, or missing between
            // rows, give null.
            if (IsMaxLevel(level)) {
                return max_level_table_data_;
            }

            return null;
        }

        /// <summary>
        /// 한 레벨 이전 캐릭터 레벨 테이블 데이터 얻기
        /// </summary>
        public AvatarLevelTableData GetPrevAvatarLevelTableDataByLevel(int level)
        {
            // FindIndex gives -1 for an unknown level, so that case reaches index -2. The first
            // row reaches -1. Both end as null.
            var index = data_list_.FindIndex(v => v.level == level);
            return GetAvatarLevelTableDataByIndex(index - 1);
        }

        /// <summary>
        /// 캐릭터 레벨 테이블 데이터 얻기
        /// </summary>
        public AvatarLevelTableData GetAvatarLevelTableDataByExp(double absolute_exp)
        {
            // The first row in list order whose range holds the value wins.
            AvatarLevelTableDataImpl value = data_list_.Find(v => v.ContainExp(absolute_exp));
            
            if (value != null) {
                return value;
            }

            if (IsMaxLevelByExp(absolute_exp)) {
                return max_level_table_data_;
            }

            return null;
        }

        /// <summary>
        /// 이전 레벨 최대 경험치 얻기
        /// </summary>
        public double GetAbsoluteMaxExpOfPrevLevel(int level)
        {
            var value = (AvatarLevelTableDataImpl)null;
            if (data_dict_.TryGetValue(level - 1, out value)) {
                return value.absoluteMaxExp;
            }

            // With no row for level - 1, such as the lowest level, the range starts at zero.
            return 0.0d;
        }

        /// <summary>
        /// 아이템 파싱
        /// </summary>
        public override void ParseItem(int index, XmlReader reader)
        {
            var attr_level_text = reader.GetAttribute("level");
            var attr_reward_skill_point_text = reader.GetAttribute("reward_skill_point");
            var absolute_max_exp_text = reader.GetAttribute("absolute_max_exp");

            var list = new List<AbilityData>();
            // One attribute is read for each AbilityType value from 0 to 38, named by the enum
            // member's name.
            for (int i = 0; i < 39; ++i) {
                var value_text = reader.GetAttribute(((AbilityType)i).ToString());
                list.Add(new AbilityData((AbilityType)i, value_text.ToDouble()));
            }

            var data = new AvatarLevelTableDataImpl();
            data.level = attr_level_text.ToInt();
            data.rewardSkillPoint = attr_reward_skill_point_text.ToInt();            
            // Rows must arrive in ascending level order, because the lower bound comes from the
            // row one level down, which must already be stored. Example: if level 1 ends at 100,
            // level 2 starts at 100. If level 2 came first, it would start at 0.
            data.absoluteMinExp = GetAbsoluteMaxExpOfPrevLevel(data.level);
            data.absoluteMaxExp = absolute_max_exp_text.ToDouble();
            data.SetAbilityDataList(list);
            
            // Dictionary.Add throws on a repeated level, so each level may appear only once.
            data_dict_.Add(data.level, data);
            data_list_.Add(data);

            // Only the top row carries isMaxLevel. The former holder is cleared when a higher
            // level arrives.
            if (max_level_table_data_ == null || max_level_table_data_.level < data.level) {
                if (max_level_table_data_ != null) {
                    max_level_table_data_.isMaxLevel = false;
                }

                max_level_table_data_ = data;

                if (max_level_table_data_ != null) {
                    max_level_table_data_.isMaxLevel = true;
                }
            }
        }
    }

}
