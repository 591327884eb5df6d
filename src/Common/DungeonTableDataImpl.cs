namespace Common
{
    #region Using

    using UnityEngine;
    
    #endregion

    /// <summary>
    /// 던전 테이블 데이터 구현
    /// </summary>
    public abstract class DungeonTableDataImpl : DungeonTableData
    {
        /// <summary>
        /// 던전 ID 변수
        /// </summary>
        private int dungeon_id_;
                
        /// <summary>
        /// 던전 레벨 변수
        /// </summary>
        private int dungeon_level_;

        /// <summary>
        /// 시작 스테이지 ID 변수
        /// </summary>
        private int start_stage_id_;

        /// <summary>
        /// 끝 스테이지 ID 변수
        /// </summary>
        private int end_stage_id_;

        /// <summary>
        /// 보상 ID 변수
        /// </summary>
        private int reward_id_;

        /// <summary>
        /// 이름 변수
        /// </summary>
        private string name_ = string.Empty;

        /// <summary>
        /// 설명 변수
        /// </summary>
        private string description_ = string.Empty;

        /// <summary>
        /// 아이콘 경로 변수
        /// </summary>
        private string icon_path_ = string.Empty;

        /// <summary>
        /// 아이콘 텍스쳐 변수
        /// </summary>
        private Texture icon_texture_ = null;

        /// <summary>
        /// 생성자
        /// </summary>
        protected DungeonTableDataImpl()
        {
        }

        /// <summary>
        /// 던전 종류 프로퍼티
        /// </summary>
        public abstract DungeonType dungeonType
        {
            // Each subclass fixes its own dungeon kind; DailyDungeonTableDataImpl returns Daily.
            get;
        }

        /// <summary>
        /// 던전 ID 프로퍼티
        /// </summary>
        public int dungeonID
        {
            get { return dungeon_id_; }
            // IDs, levels and stage bounds are stored as given, with no range or order check.
            set { dungeon_id_ = value; }
        }

        /// <summary>
        /// 던전 레벨 프로퍼티
        /// </summary>
        public int dungeonLevel
        {
            get { return dungeon_level_; }
            set { dungeon_level_ = value; }
        }

        /// <summary>
        /// 시작 스테이지 ID 프로퍼티
        /// </summary>
        public int startStageID
        {
            get { return start_stage_id_; }
            set { start_stage_id_ = value; }
        }

        /// <summary>
        /// 끝 스테이지 ID 프로퍼티
        /// </summary>
        public int endStageID
        {
            get { return end_stage_id_; }
            set { end_stage_id_ = value; }
        }

        /// <summary>
        /// 보상 ID 프로퍼티
        /// </summary>
        public int rewardID
        {
            get { return reward_id_; }
            set { reward_id_ = value; }
        }

        /// <summary>
        /// 이름 프로퍼티
        /// </summary>
        public string name
        {
            // The stored text is a StringTable key, looked up again on each read. A null value is
            // stored as empty.
            get { return StringTable.Get(name_); }
            set { name_ = (value != null) ? value : string.Empty; }
        }

        /// <summary>
        /// 설명 프로퍼티
        /// </summary>
        public string description
        {
            // Same key lookup as name.
            get { return StringTable.Get(description_); }
            set { description_ = (value != null) ? value : string.Empty; }
        }

        /// <summary>
        /// 아이콘 경로 프로퍼티
        /// </summary>
        public string iconPath
        {
            get { return icon_path_; }
            // A null value is stored as empty, which iconTexture treats as having no icon.
            set { icon_path_ = (value != null) ? value : string.Empty; }
        }

        /// <summary>
        /// 아이콘 객체 프로퍼티
        /// </summary>
        public Texture iconTexture
        {
            get
            {
                // Unity's == reports a destroyed texture as null, so it is loaded again from the
                // path.
                if (null == icon_texture_) {
                    // Without a path the lookup is skipped, and null is returned on every read.
                    if (!string.IsNullOrEmpty(icon_path_)) {
                        // A null result is not cached, so the lookup is tried again on the next
                        // read.
                        icon_texture_ = GameAssetData<GameIconAssetData>.instance.GetGameIconByPath(icon_path_);
                    }
                }
                return icon_texture_;
            }
        }        
    }

}
