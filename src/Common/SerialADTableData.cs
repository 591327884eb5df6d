/*
 * Holds serial ad rows and loads them into a manager that keeps them in load order and by ID.
 * ParseItem builds one entry per XML row, turning the delay attribute from seconds into a TimeSpan
 * and recording the reward table ID. While loading, the manager tracks the entry with the highest
 * serial ad ID as the last one and moves the isLast flag onto it, so the flag is only final after
 * all rows are parsed. Stepping to the next entry follows list order, not ID order.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Common
{
    /// <summary>
    /// 連動広告テーブルデータ
    /// </summary>
    public class SerialADTableDataImpl : SerialADTableData
    {
        /// <summary>
        /// 連動広告ID
        /// </summary>
        private int serial_ad_id_ = 0;

        /// <summary>
        /// 連動広告ID
        /// </summary>
        public int serialADID
        {
            get { return this.serial_ad_id_; }
            set { this.serial_ad_id_ = value; }
        }

        /// <summary>
        /// 連動までの待ち時間
        /// </summary>
        private TimeSpan wait_time_ = TimeSpan.Zero;

        /// <summary>
        /// 連動までの待ち時間
        /// </summary>
        public TimeSpan waitTime
        {
            get { return this.wait_time_; }
            set { this.wait_time_ = value; }
        }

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
        /// 最後かどうか
        /// </summary>
        private bool is_last_ = false;

        /// <summary>
        /// 最後かどうか
        /// </summary>
        public bool isLast
        {
            get { return this.is_last_; }
            set { this.is_last_ = value; }
        }

        /// <summary>
        /// 連動広告名
        /// </summary>
        private string name_ = string.Empty;

        /// <summary>
        /// 連動広告名
        /// </summary>
        public string name
        {
            get { return StringTable.Get(this.name_); }
            set { this.name_ = value; }
        }

        /// <summary>
        /// 連動広告の説明
        /// </summary>
        private string description_ = string.Empty;

        /// <summary>
        /// 連動広告の説明
        /// </summary>
        public string description
        {
            get { return StringTable.Get(this.description_); }
            set { this.description_ = value; }
        }

        /// <summary>
        /// 連動広告のアイコンのパス
        /// </summary>
        private string icon_path_ = string.Empty;

        /// <summary>
        /// 連動広告のアイコンのパス
        /// </summary>
        public string iconPath
        {
            get { return this.icon_path_; }
            set { this.icon_path_ = value; }
        }

    }

    /// <summary>
    /// 連動広告テーブルデータ管理クラス
    /// </summary>
    public class SerialADTableDataManagerImpl : GameTable<SerialADTableDataManager>, SerialADTableDataManager
    {
        /// <summary>
        /// データリスト
        /// </summary>
        private List<SerialADTableDataImpl> data_list_ = new List<SerialADTableDataImpl>();

        /// <summary>
        /// データディクショナリー
        /// </summary>
        private Dictionary<int, SerialADTableDataImpl> data_dict_ = new Dictionary<int, SerialADTableDataImpl>();

        /// <summary>
        /// MasterDataリスト
        /// </summary>
        public override GameTableType[] types
        {
            get { return new[] { GameTableType.SerialAD }; }
        }

        /// <summary>
        /// 最後の報酬
        /// </summary>
        private SerialADTableDataImpl last_data_ = null;

        /// <summary>
        /// 最後の報酬情報を取得
        /// </summary>
        public SerialADTableData lastData
        {
            get { return this.last_data_; }
        }

        /// <summary>
        /// 最後の報酬IDかどうか
        /// </summary>
        public bool IsLastDataID(int reward_id)
        {
            // Compares the given value with the serial ad ID of the highest-ID entry, and is false
            // before any row is loaded.
            return (null != last_data_) && (reward_id == last_data_.serialADID);
        }

        /// <summary>
        /// 連動広告数を取得
        /// </summary>
        public int GetCountOfSerialADTableData()
        {
            return data_list_.Count;
        }

        /// <summary>
        /// インデックスを指定してSerialADTableDataを取得
        /// </summary>
        public SerialADTableData GetSerialADTableDataByIndex(int index)
        {
            if (index < data_list_.Count)
            {
                return data_list_[index];
            }
            return null;
        }

        /// <summary>
        /// 連動広告IDを指定してを取得
        /// </summary>
        public SerialADTableData GetSerialADTableDataByID(int id)
        {
            SerialADTableDataImpl info = null;
            if (data_dict_.TryGetValue(id, out info))
            {
                return info;
            }
            return null;
        }

        /// <summary>
        /// 連動広告IDを指定して次の連動広告を取得
        /// </summary>
        public SerialADTableData GetNextSerialADTableDataByID(int id)
        {
            // An unknown ID gives index -1, so the check below returns the first entry whenever
            // the list is not empty.
            var index = data_list_.FindIndex((v) => (v.serialADID == id));
            // The next entry is the one loaded after the match; the last loaded entry has no
            // successor and gives null.
            if (index + 1 < data_list_.Count)
            {
                return data_list_[index + 1];
            }
            return null;
        }

        /// <summary>
        /// 連動広告の先頭を取得
        /// </summary>
        public SerialADTableData GetFirstSerialADTableData()
        {
            // Returns the first entry by load order, or null when the table is empty.
            return GetSerialADTableDataByIndex(0);
        }

        /// <summary>
        /// 指定した連動広告IDが存在チェック
        /// </summary>
        public bool IsInvalidSerialADID(int reward_id)
        {
            // True means the ID is not in the table, so callers treat true as the failure case.
            return data_dict_.ContainsKey(reward_id) ? false : true;
        }

        /// <summary>
        /// XMLのパース
        /// </summary>
        public override void ParseItem(int index, XmlReader reader)
        {
            var serial_ad_id_str = reader.GetAttribute("serial_ad_id");
            var wait_time_str = reader.GetAttribute("delay_time");
            var reward_ad_str = reader.GetAttribute("reward_table_id");
            var name_str = reader.GetAttribute("name");
            var description_str = reader.GetAttribute("description");
            var icon_path_str = reader.GetAttribute("icon_path");
            
            var data = new SerialADTableDataImpl();
            data.serialADID = serial_ad_id_str.ToInt();
            // The delay attribute is read as whole seconds: 90 becomes a wait of 1 minute 30
            // seconds.
            data.waitTime = TimeSpan.FromSeconds(wait_time_str.ToInt());
            data.rewardID = reward_ad_str.ToInt();
            data.name = name_str;
            data.description = description_str;
            data.iconPath = icon_path_str;

            data_list_.Add(data);
            // Dictionary.Add throws on a serial ad ID already loaded, after the row has already
            // been appended to the list.
            data_dict_.Add(data.serialADID, data);
            // Keeps the highest ID seen so far as last. Loading IDs 1, 3 and 2 in that order: 1
            // becomes last, then 3 replaces it, and 2 leaves 3 in place because it is lower.
            if( null == last_data_ || last_data_.serialADID < data.serialADID)
            {
                if( null != last_data_ )
                {
                    // Clears the flag on the previous holder so only one entry reports isLast at a
                    // time.
                    last_data_.isLast = false;
                }
                last_data_ = data;
                if (null != last_data_)
                {
                    last_data_.isLast = true;
                }
            }
        }
    }
}
