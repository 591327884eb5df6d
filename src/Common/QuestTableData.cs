/*
 * Holds each quest row as an object and loads rows into a table manager. The manager's ParseItem
 * runs once per XML row: it reads the attributes, gathers up to four reward columns, fills a
 * QuestTableDataImpl and adds it to both a list and a dictionary. The list keeps load order, so
 * lookups by index and by ID range follow it, and the dictionary serves lookups by quest ID. Text
 * properties store string-table keys and resolve them through StringTable on every read. The icon
 * texture loads lazily on first read.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using System.Linq;

namespace Common
{
	/// <summary>
	/// クエストテーブルデータ
	/// </summary>
	public class QuestTableDataImpl : QuestTableData
	{
	    /// <summary>
        /// クエストID
        /// </summary>
		private int quest_id_ = 0;

	    /// <summary>
        /// クエストID
        /// </summary>
		public int questID {
			get { return quest_id_; }
			set { quest_id_ = value; }
		}

        /// <summary>
        /// カテゴリー
        /// </summary>
		private string category_ = string.Empty;

        /// <summary>
        /// カテゴリー
        /// </summary>
		public string category {
			// Each read passes the stored key to StringTable, so the value follows the current
			// table and is never cached here; the setter stores null as an empty key.
			get { return StringTable.Get(category_); }
			set { category_ = (value != null) ? value : string.Empty; }
		}

        /// <summary>
        /// クエストタイプ
        /// </summary>
		private QuestType quest_type_ = QuestType.Unknown;

        /// <summary>
        /// クエストタイプ
        /// </summary>
		public QuestType questType {
			get { return quest_type_; }
			set { quest_type_ = value; }
		}


        /// <summary>
        /// 達成回数
        /// </summary>
		private int achieve_count_ = 0;

        /// <summary>
        /// 達成回数
        /// </summary>
		public int achieveCount {
			get { return achieve_count_; }
			set { achieve_count_ = value; }
		}

        /// <summary>
        /// 条件値
        /// </summary>
		private int condition_value_ = 0;

        /// <summary>
        /// 条件値
        /// </summary>
		public int conditionValue {
			get { return condition_value_; }
			set { condition_value_ = value; }
		}

        /// <summary>
        /// 出現するレベル
        /// </summary>
		private int exposable_level_ = 0;

        /// <summary>
        /// 出現するレベル
        /// </summary>
		public int exposableLevel {
			get { return exposable_level_; }
			set { exposable_level_ = value; }
		}

		/// <summary>
        /// 出現するクエストID
        /// </summary>
		private int exposable_id_ = 0;

        /// <summary>
        /// 出現するクエストID
        /// </summary>
		public int exposableID {
			get { return exposable_id_; }
			set { exposable_id_ = value; }
		}

        /// <summary>
        /// 期限到来（条件値到達）後もクエスト予告を表示するかどうか
        /// </summary>
		private bool show_after_expire_ = false;

        /// <summary>
        /// 期限到来（条件値到達）後もクエスト予告を表示するかどうか
        /// </summary>
		public bool isShowAfterExpire {
			get { return show_after_expire_; }
			set { show_after_expire_ = value; }
		}

        /// <summary>
        /// クエスト名
        /// </summary>
		private string name_ = string.Empty;

        /// <summary>
        /// クエスト名
        /// </summary>
		public string name {
			get { return StringTable.Get(name_); }
			set { name_ = (value != null) ? value : string.Empty; }
		}

        /// <summary>
        /// クエストの説明
        /// </summary>
        private string description_ = string.Empty;

        /// <summary>
        /// クエストの説明
        /// </summary>
        public string description {
            get
            {
                // When more than one achievement is required, the achievement count fills the
                // text; otherwise the condition value does. For example, achieveCount 3 formats
                // with 3, while achieveCount 1 or 0 with conditionValue 500 formats with 500.
                if (1 < achieve_count_)
                {
                    return StringTable.Format(description_, achieve_count_);
                }
                return StringTable.Format(description_, condition_value_);
            }
            // Null is stored as an empty template so the getter always has a string to format.
            set { description_ = (value != null) ? value : string.Empty; }
        }
        
        /// <summary>
        /// アイコンのパス
        /// </summary>
        private string icon_path_ = string.Empty;
        
        /// <summary>
        /// アイコンのパス
        /// </summary>
        public string iconPath
        {
            get { return icon_path_; }
            set { icon_path_ = value; }
        }

        /// <summary>
        /// アイコンのテクスチャ
        /// </summary>
        private Texture icon_texture_ = null;

        /// <summary>
        /// アイコンのテクスチャ
        /// </summary>
        public Texture iconTexture
        {
            get
            {
                // Texture derives from UnityEngine.Object, so this check is also true once a
                // loaded texture has been destroyed, and the lookup then runs again. If the lookup
                // returns null, it repeats on each read.
                if (null == icon_texture_)
                {
                    icon_texture_ = GameIconAssetData.instance.GetGameIconByPath(icon_path_);   // アニメーションを継続させるために、Instantiateは行わない
                }
                return icon_texture_;
            }
        }

        /// <summary>
        /// ギフトボックス情報リスト
        /// </summary>
        private List<RewardData> reward_data_list_ = new List<RewardData>();

        /// <summary>
        /// クエストギフトボックス情報数を取得
        /// </summary>
        public int GetCountOfRewardData()
        {
            return reward_data_list_.Count;
        }

        /// <summary>
        /// 指定したインデックスのクエストギフトボックス情報を取得
        /// </summary>
        public RewardData GetRewardDataByIndex(int index)
        {
            // Only the upper bound is checked; an index past the end yields default(RewardData)
            // rather than an exception.
            if (index < reward_data_list_.Count)
            {
                return reward_data_list_[index];
            }
            return default(RewardData);
        }

        /// <summary>
        /// ギフトボックス情報リストを設定
        /// </summary>
        public void SetRewardItemList( List<RewardData> list )
        {
            // The incoming elements are copied into the existing list, so later changes to the
            // caller's list do not reach this quest.
            reward_data_list_.Clear();
            reward_data_list_.AddRange( list );
        }
    }

    /// <summary>
    /// クエストテーブルデータ管理クラス
    /// </summary>
    public class QuestTableDataManagerImpl : GameTable<QuestTableDataManager>, QuestTableDataManager
    {
        /// <summary>
        /// Number of numbered reward column pairs read per row, reward_item_id1/reward_count1
        /// through reward_item_id4/reward_count4.
        /// </summary>
        private readonly int REWARD_MAX_COUNT = 4;

        /// <summary>
        /// データリスト
        /// </summary>
        private List<QuestTableDataImpl> data_list_ = new List<QuestTableDataImpl>();

        /// <summary>
        /// データディクショナリー
        /// </summary>
        private Dictionary<int, QuestTableDataImpl> data_dict_ = new Dictionary<int, QuestTableDataImpl>();

        /// <summary>
        /// MasterDataリスト
        /// </summary>
        public override GameTableType[] types
        {
            // Declares which master table this manager parses; a new array is created on every
            // read.
            get { return new[] { GameTableType.Quest }; }
        }

        /// <summary>
        /// クエスト数を取得
        /// </summary>
        public int GetCountOfQuestTableData()
        {
            return data_list_.Count;
        }

        /// <summary>
        /// インデックスを指定してQuestTableDataを取得
        /// </summary>
        public QuestTableData GetQuestTableDataByIndex(int index)
        {
            // An index at or past the count returns null instead of throwing.
            if (index < data_list_.Count)
            {
                return data_list_[index];
            }
            return null;
        }

        /// <summary>
        /// クエストIDを指定してQuestTableDataを取得
        /// </summary>
        public QuestTableData GetQuestTableDataByID(int quest_id)
        {
            QuestTableDataImpl info = null;
            if (data_dict_.TryGetValue(quest_id, out info))
            {
                return info;
            }
            return null;
        }

        /// <summary>
        /// クエストIDの範囲を指定してQuestTableDataリストを取得
        /// </summary>
        public List<QuestTableData> GetQuestTableDataListByRange(int start_quset_id, int end_quest_id)
        {
            // Both bounds are matched by quest ID, but the slice is taken by load order, so the
            // result holds every row loaded between the two, whatever their IDs.
            var start_index = data_list_.FindIndex((v) => (v.questID == start_quset_id));
            var end_index = data_list_.FindIndex((v) => (v.questID == end_quest_id));
            // If either ID is absent, null is returned rather than an empty list.
            if ((-1 != start_index) && (-1 != end_index))
            {
                // The count is inclusive: start at index 2 and end at index 5 gives 5 - 2 + 1 = 4
                // entries. Equal IDs give one entry; an end loaded before the start makes the
                // count negative, and GetRange then throws.
                return data_list_.GetRange(start_index, (end_index - start_index + 1)).ConvertAll<QuestTableData>((v) => v);
            }
            return null;
        }

        /// <summary>
        /// 指定したクエストIDが存在チェック
        /// </summary>
        public bool IsInvalidQuestID(int quest_id)
        {
            // True means the ID is absent from the table, so callers treat true as the failure
            // case.
            return data_dict_.ContainsKey(quest_id) ? false : true;
        }

        /// <summary>
        /// XMLのパース
        /// </summary>
        public override void ParseItem(int index, XmlReader reader)
        {
            string quest_id_str = reader.GetAttribute("quest_id");
            string quest_category_str = reader.GetAttribute("quest_category");
            string quest_name_str = reader.GetAttribute("name");
            string description_str = reader.GetAttribute("description");
            string quest_type_str = reader.GetAttribute("quest_type");
            string achieve_count_str = reader.GetAttribute("achieve_count");
            string condition_value_str = reader.GetAttribute("condition_value");
            string unlock_level_str = reader.GetAttribute("unlock_level");
            string unlock_id_str = reader.GetAttribute("unlock_id");
            string show_after_complete_str = reader.GetAttribute("show_after_complete");
            List<RewardData> reward_data_list = new List<RewardData>();
            for(int i=0; i<REWARD_MAX_COUNT; i++)
            {
                var iter = i + 1;   // CSVのカラム名は1から指定されているので、合わせる
                var id_str = reader.GetAttribute(string.Format("reward_item_id{0}", iter));
                var count_str = reader.GetAttribute(string.Format("reward_count{0}", iter));
                // A reward slot whose item ID converts to 0 is skipped, so the list keeps only
                // filled slots in column order and can be empty.
                if (0 != id_str.ToInt())
                {
                    reward_data_list.Add(new RewardData(id_str.ToInt(), count_str.ToInt()));
                }
            }

            var data = new QuestTableDataImpl();
            data.questID = quest_id_str.ToInt();
            data.category = quest_category_str;
            data.name = quest_name_str;
            data.description = description_str;
            data.questType = quest_type_str.ToQuestType();
            data.achieveCount = achieve_count_str.ToInt();
            data.conditionValue = condition_value_str.ToInt();
            data.exposableLevel = unlock_level_str.ToInt();
            data.exposableID = unlock_id_str.ToInt();
            data.isShowAfterExpire = show_after_complete_str.ToBool();
            data.SetRewardItemList(reward_data_list);

            data_list_.Add(data);
            // Dictionary.Add throws on a quest ID already loaded, and the row has already been
            // appended to the list at that point.
            data_dict_.Add(data.questID, data);
        }

        
    }

}
