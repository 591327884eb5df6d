/*
 * Builds a three-level reward table from XML rows: a manager keyed by reward ID, groups keyed by
 * group ID inside each reward, and entries keyed by item ID inside each group. Each call to the
 * manager's ParseItem turns one row into an entry, creates the reward and group containers the
 * first time their IDs appear, and hands the entry down. Within a group a repeated item ID is
 * merged into the first entry by adding counts, and the group keeps a running sum of probability
 * ratios. Callers either draw one weighted random entry per group or take the first non-empty
 * entry per group, in group load order.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Common
{
    /// <summary>
    /// 報酬テーブルデータ
    /// </summary>
    public class RewardTableDataImpl : RewardTableData
    {
        /// <summary>
        /// 報酬ID
        /// </summary>
        private int reward_id_ = 0;

        /// <summary>
        /// 報酬ID
        /// </summary>
        public int rewardID
        {
            get { return this.reward_id_; }
            set { this.reward_id_ = value; }
        }

        /// <summary>
        /// グループID
        /// </summary>
        private int group_id_ = 0;

        /// <summary>
        /// グループID
        /// </summary>
        public int groupID
        {
            get { return this.group_id_; }
            set { this.group_id_ = value; }
        }

        /// <summary>
        /// 報酬情報
        /// </summary>
        private RewardData reward_data_ = default(RewardData);

        /// <summary>
        /// 報酬情報
        /// </summary>
        public RewardData rewardData
        {
            get { return this.reward_data_; }
            set { this.reward_data_ = value; }
        }

        /// <summary>
        /// 確率比
        /// </summary>
        private int prob_ratio_ = 0;

        /// <summary>
        /// 確率比
        /// </summary>
        public int probRatio
        {
            get { return this.prob_ratio_; }
            set { this.prob_ratio_ = value; }
        }

        /// <summary>
        /// 報酬情報の説明
        /// </summary>
        private string description_ = string.Empty;

        /// <summary>
        /// 報酬情報の説明
        /// </summary>
        public string description
        {
            get { return StringTable.Get(this.description_); }
            set { this.description_ = (value != null) ? value : string.Empty; }
        }
        
        /// <summary>
        /// 報酬情報の中身が空かどうか
        /// </summary>
        public bool isNone {
            // An item ID of 0 marks a row that grants nothing; both retrieval paths use this to
            // leave such rows out.
            get { return 0 == reward_data_.itemID; }
        }
    }

    /// <summary>
    /// 報酬テーブルデータ(親)
    /// </summary>
    public class RewardTableDataGroupImpl : RewardTableDataGroup
    {
        /// <summary>
        /// 報酬ID
        /// </summary>
        private int reward_id_ = 0;

        /// <summary>
        /// 報酬ID
        /// </summary>
        public int rewardID
        {
            set { this.reward_id_ = value; }
            get { return this.reward_id_; }
        }
        
        /// <summary>
        /// RewardTableDataSubGroupリスト
        /// </summary>
        private List<RewardTableDataSubGroupImpl> sub_group_list_ = new List<RewardTableDataSubGroupImpl>();

        /// <summary>
        /// RewardTableDataSubGroupディクショナリー
        /// </summary>
        private Dictionary<int, RewardTableDataSubGroupImpl> sub_group_dict_ = new Dictionary<int, RewardTableDataSubGroupImpl>();
        
        /// <summary>
        /// 子の数を取得
        /// </summary>
        public int GetCountOfRewardDataSubGroup()
        {
            return sub_group_list_.Count;
        }

        /// <summary>
        /// 指定したインデックスのRewardTableDataSubGroupを取得
        /// </summary>
        public RewardTableDataSubGroup GetRewardTableDataSubGroupByIndex( int index )
        {
            // Only the upper bound is checked; an index past the end gives null.
            if( index < sub_group_list_.Count )
            {
                return sub_group_list_[index];
            }
            return null;
        }

        /// <summary>
        /// 指定したグループIDのRewardTableDataSubGroupを取得
        /// </summary>
        public RewardTableDataSubGroup GetRewardTableDataSubGroupByGroupID( int group_id )
        {
            RewardTableDataSubGroupImpl info = null;
            if (sub_group_dict_.TryGetValue(group_id, out info))
            {
                return info;
            }
            return null;
        }

        /// <summary>
        /// 報酬テーブルデータリスト取得
        /// </summary>
        public List<RewardTableData> GetRewardTableDataListByRandom()
        {
            // One weighted draw is made per group in load order, so a reward with three groups
            // yields at most three entries.
            var table_data_list = new List<RewardTableData>();
            foreach (var sub_group_data in sub_group_list_)
            {
                var data = sub_group_data.GetRewardTableDataByRandom();
                // A draw that lands on an empty row, or finds no entry, is dropped, so the list
                // can be shorter than the group count or empty.
                if (null != data && !data.isNone)
                {
                    table_data_list.Add(data);
                }
            }

            return table_data_list;
        }

        /// <summary>
        /// 報酬テーブルデータリスト取得
        /// </summary>
        public List<RewardTableData> GetFirstRewardTableDataList()
        {
            var table_data_list = new List<RewardTableData>();
            foreach (var sub_group_data in sub_group_list_)
            {
                // Each group contributes its first non-empty entry, so the result keeps group
                // order and skips groups that hold only empty rows.
                var data = sub_group_data.GetFirstRewardData();
                if (null != data)
                {
                    table_data_list.Add(data);
                }
            }

            return table_data_list;
        }


        /// <summary>
        /// 報酬テーブルデータの追加
        /// </summary>
        public void AddRewardTableData( RewardTableDataImpl reward_table_data )
        {
            RewardTableDataSubGroupImpl sub_group = null;
            // The first row with a new group ID creates the group and fixes its reward ID and
            // position; later rows with that group ID reuse it.
            if ( !sub_group_dict_.TryGetValue( reward_table_data.groupID, out sub_group ) )
            {
                sub_group = new RewardTableDataSubGroupImpl();
                sub_group.rewardID = reward_table_data.rewardID;
                sub_group.groupID = reward_table_data.groupID;
                sub_group_dict_.Add( sub_group.groupID, sub_group );
                sub_group_list_.Add( sub_group );
            }
            // The group handles merging of repeated item IDs and adds the ratio to its total.
            sub_group.AddRewardTableData( reward_table_data );
        }

        /// <summary>
        /// グループIDの取得
        /// </summary>
        public int GenerateID()
        {
            // Returns one more than the current number of groups, for example 4 when three exist;
            // nothing is registered by this call.
            return sub_group_list_.Count + 1;
        }
    }
    
    /// <summary>
    /// 報酬テーブルデータ(子)
    /// </summary>
    public class RewardTableDataSubGroupImpl : RewardTableDataSubGroup
    {
        /// <summary>
        /// 報酬ID
        /// </summary>
        private int reward_id_ = 0;

        /// <summary>
        /// 報酬ID
        /// </summary>
        public int rewardID
        {
            set { this.reward_id_ = value; }
            get { return this.reward_id_; }
        }
        
        /// <summary>
        /// グループID
        /// </summary>
        private int group_id_ = 0;

        /// <summary>
        /// グループID
        /// </summary>
        public int groupID
        {
            set { this.group_id_ = value; }
            get { return this.group_id_; }
        }
        
        /// <summary>
        /// RewardTableDataリスト
        /// </summary>
        private List<RewardTableDataImpl> data_list_ = new List<RewardTableDataImpl>();

        /// <summary>
        /// RewardTableDataディクショナリー
        /// </summary>
        private Dictionary<int, RewardTableDataImpl> data_dict_ = new Dictionary<int, RewardTableDataImpl>();

        /// <summary>
        /// 確率比の合計
        /// </summary>
        private int total_prob_ = 0;
        
        /// <summary>
        /// RewardTableDataの数を取得
        /// </summary>
        public int GetCountOfRewardTableData()
        {
            return data_list_.Count;
        }

        /// <summary>
        /// 指定したインデックスのRewardTableDataを取得
        /// </summary>
        public RewardTableData GetRewardTableDataByIndex( int index )
        {
            if( index < data_list_.Count )
            {
                return data_list_[index];
            }
            return null;
        }

        /// <summary>
        /// 指定したアイテムIDの報酬情報を取得
        /// </summary>
        public RewardTableData GetRewardInfoByItemID( int item_id )
        {
            RewardTableDataImpl info = null;
            if ( data_dict_.TryGetValue( item_id, out info ) )
            {
                return info;
            }
            return null;
        }

        /// <summary>
        /// 報酬テーブルデータリスト取得
        /// </summary>
        public RewardTableData GetRewardTableDataByRandom()
        {
            RewardTableData table_data = null;
            // Random.Range with int arguments excludes the upper bound, so the draw is in 0 to
            // total_prob_ - 1.
            var rand_value = UnityEngine.Random.Range( 0, total_prob_ );
            foreach( var sub_group_data in data_list_ )
            {
                // Walks the entries, subtracting each ratio until one exceeds what is left. With
                // ratios 10, 30 and 60 (total 100) and a draw of 25: 10 is not above 25, leaving
                // 15; 30 is above 15, so the second entry is chosen. An entry with a ratio of 0
                // can never be picked.
                if( sub_group_data.probRatio > rand_value )
                {
                    table_data = sub_group_data;
                    break;
                }
                rand_value -= sub_group_data.probRatio;
            }

            return table_data;
        }

        /// <summary>
        /// 報酬情報を取得
        /// </summary>
        public RewardTableData GetFirstRewardData()
        {
            // Scans in load order and returns the first entry whose item ID is not 0, or null when
            // every entry is empty or there are none.
            for (int i = 0; i < data_list_.Count; ++i)
            {
                var data = data_list_[i];
                if (!data.isNone)
                {
                    return data;
                }
            }
            return null;
        }

        /// <summary>
        /// 報酬テーブルデータの追加
        /// </summary>
        public void AddRewardTableData( RewardTableDataImpl reward_table_data )
        {
            RewardTableDataImpl data = null;
            // Entries are keyed by item ID, so two rows naming the same item in one group become a
            // single entry.
            if ( !data_dict_.TryGetValue( reward_table_data.rewardData.itemID, out data ) )
            {
                data = reward_table_data;
                // Only the first row for an item adds its ratio to the total, which keeps the
                // total equal to the sum over data_list_ used by the weighted draw.
                total_prob_ += data.probRatio;

                data_dict_.Add( data.rewardData.itemID, data );
                data_list_.Add( data );
            }
            else
            {
                // A repeated item adds its count to the stored one and keeps the first row's ratio
                // and description: counts 2 and 3 become one entry with count 5.
                data.rewardData = new RewardData( reward_table_data.rewardData.itemID, reward_table_data.rewardData.count + data.rewardData.count );
            }
        }
    }

    /// <summary>
    /// 報酬テーブルデータ管理クラス
    /// </summary>
    public class RewardTableDataManagerImpl : GameTable<RewardTableDataManager>, RewardTableDataManager
    {
        /// <summary>
        /// グループリスト
        /// </summary>
        private List<RewardTableDataGroupImpl> group_list_ = new List<RewardTableDataGroupImpl>();

        /// <summary>
        /// グループディクショナリー
        /// </summary>
        private Dictionary<int, RewardTableDataGroupImpl> group_dict_ = new Dictionary<int, RewardTableDataGroupImpl>();

        /// <summary>
        /// MasterDataリスト
        /// </summary>
        public override GameTableType[] types
        {
            get { return new[] { GameTableType.Reward }; }
        }

        /// <summary>
        /// 親の数を取得
        /// </summary>
        public int GetCountOfRewardTableDataGroup()
        {
            return group_list_.Count;
        }

        /// <summary>
        /// 指定したインデックスのRewardTableDataGroupを取得
        /// </summary>
        public RewardTableDataGroup GetRewardTableDataGroupByIndex( int index )
        {
            if( index < group_list_.Count )
            {
                return group_list_[index];
            }
            return null;
        }

        /// <summary>
        /// 指定したIDのRewardTableDataGroupを取得
        /// </summary>
        public RewardTableDataGroup GetRewardTableDataGroupByID( int reward_id )
        {
            RewardTableDataGroupImpl info = null;
            if (group_dict_.TryGetValue(reward_id, out info))
            {
                return info;
            }
            return null;
        }

        /// <summary>
        /// IDを指定して報酬テーブルデータリスト取得
        /// </summary>
        public List<RewardTableData> GetRewardTableDataListByRandom( int reward_id )
        {
            RewardTableDataGroupImpl group = null;
            if ( group_dict_.TryGetValue( reward_id, out group ) )
            {
                return group.GetRewardTableDataListByRandom();
            }
            return null;
        }

        /// <summary>
        /// IDを指定して報酬情報を取得
        /// </summary>
        public RewardTableData GetFirstRewardTableDataByID(int reward_id)
        {
            // Gives the first group's first non-empty entry, or null when the reward ID is unknown
            // or no group has a non-empty entry.
            var list = GetFirstRewardTableDataListByID(reward_id);
            if( null != list  && 0 < list.Count )
            {
                return list[0];
            }
            return null;
        }

        /// <summary>
        /// IDを指定して報酬情報リストを取得
        /// </summary>
        public List<RewardTableData> GetFirstRewardTableDataListByID(int reward_id)
        {
            var group = GetRewardTableDataGroupByID(reward_id);
            if( null != group )
            {
                return group.GetFirstRewardTableDataList();
            }
            // An unknown reward ID gives null, while a known ID whose groups are all empty gives
            // an empty list.
            return null;
        }

        /// <summary>
        /// XMLのパース
        /// </summary>
        public override void ParseItem( int index, XmlReader reader )
        {
            // Each row carries the full path of reward ID, group ID and item, so rows of one
            // reward or group need not be adjacent in the file.
            var reward_id_str  = reader.GetAttribute("reward_id");
            var group_id_str = reader.GetAttribute("group_id");
            var item_id_str = reader.GetAttribute("item_id");
            var item_count_str = reader.GetAttribute("count");
            var prob_ratio_str = reader.GetAttribute("prob_ratio");

            RewardTableDataImpl data = new RewardTableDataImpl();
            data.rewardID = reward_id_str.ToInt();
            data.groupID = group_id_str.ToInt();
            data.rewardData = new RewardData(item_id_str.ToInt(), item_count_str.ToInt());
            data.probRatio = prob_ratio_str.ToInt();

            RewardTableDataGroupImpl group = null;
            // The first row with a new reward ID creates its container, fixing the order used by
            // index lookups.
            if ( !group_dict_.TryGetValue( data.rewardID, out group ) )
            {
                group = new RewardTableDataGroupImpl();
                group.rewardID = data.rewardID;
                group_dict_.Add( group.rewardID, group );
                group_list_.Add( group );
            }

            // The entry is passed down to be filed under its group ID within this reward.
            group.AddRewardTableData(data);
        }
        
    }
}
