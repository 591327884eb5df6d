/*
 * Describes one skill for the account. Only its ID and current level are stored and saved; every
 * other property is read from the skill table and the skill level table. Both table rows are
 * cached and fetched again whenever the ID or level no longer matches the cached row, so changes
 * made through the setters or LevelUp need no explicit refresh. A level of 0 means not learned,
 * and level-dependent values fall back to 0 whenever no level row exists.
 */
using UnityEngine;

namespace Common {
    public class SkillInfoImpl : SkillInfo {
        private int skill_id_;
        private int level_;

        private SkillTableData skill_table_data_;
        private SkillLevelTableData skill_level_table_data_;

        public int skillID { 
            get { return skill_id_; }
            set { skill_id_ = value; }
        }

        public SkillType skillType {
            get { return skillTableData.skillType; }
        }

        /// <summary>
        /// Fetches the row again when nothing is cached or the cached row's skillID differs from
        /// skill_id_. skillType, coolTime, name and similar properties read through this getter
        /// without a null check, so they need an ID that exists in the table.
        /// </summary>
        public SkillTableData skillTableData {
            get {
                if(skill_table_data_ == null || skill_table_data_.skillID != skill_id_) {
                    skill_table_data_ = GameTable<SkillTableDataManager>.instance.GetSkillTableDataByID(skill_id_);
                }

                return skill_table_data_;
            }
        }

        /// <summary>
        /// The cache is checked against both the skill's level-data ID and level_. After LevelUp
        /// from 2 to 3, the level check fails and the row for level 3 is fetched.
        /// </summary>
        public SkillLevelTableData skillLevelTableData {
            get {
                if(skill_level_table_data_ == null
                   || skill_level_table_data_.id != skillTableData.skillLevelDataID
                   || skill_level_table_data_.level != level_) {
                    skill_level_table_data_ = GameTable<SkillLevelTableDataManager>.instance.GetSkillLevelTableDataByIDAndLevel(skillTableData.skillLevelDataID, level_);
                }
                return skill_level_table_data_;
            }
        }

        public int level { 
            get { return level_; }
            set { level_ = value; }
        }

        public int maxLevel {
            get { return GameTable<SkillLevelTableDataManager>.instance.GetMaxLevel(skillTableData.skillLevelDataID); }
        }

        public bool isMaxLevel {
            get { return skillLevelTableData != null && skillLevelTableData.isMaxLevel; }
        }

        /// <summary>
        /// Any level of 0 or below counts as not learned.
        /// </summary>
        public bool isLearned {
            get { return 0 < level_; }
        }

        public float coolTime {
            get { return skillTableData.coolTime; }
        }

        public int slotNumber {
            get { return skillTableData.slotNumber; }
        }

        public int costMp {
            get {
                return skillLevelTableData == null 
                    ? 0 : skillLevelTableData.costMp;
            }
        }

        public int unlockLevel {
            get {
                return skillLevelTableData == null
                    ? 0 : skillLevelTableData.unlockLevel;
            }
        }

        public string name {
            get { return skillTableData.name; }
        }

        public string description {
            get { return skillTableData.description; }
        }

        public Texture iconTexture {
            get { return skillTableData.iconTexture; }
        }

        public void Init() {
        }

        /// <summary>
        /// Resets the level and drops both cached rows; skill_id_ is kept.
        /// </summary>
        public void UnInit()
        {
            level_ = 0;
            skill_table_data_ = null;
            skill_level_table_data_ = null;
        }

        /// <summary>
        /// Caps the level at the table's maximum; for example, level 5 with a maximum of 5 stays at
        /// 5.
        /// </summary>
        public void LevelUp() {
            level_ = Mathf.Min(level_ + 1, maxLevel);
        }

        /// <summary>
        /// When there is no row for the current level, such as for an unlearned skill, returns the
        /// skill's first level row. Otherwise asks for the row after the current row's id and
        /// level.
        /// </summary>
        public SkillLevelTableData GetNextSkillLevelData() {
            if(skillLevelTableData == null) {
                return GameTable<SkillLevelTableDataManager>.instance.GetFirstSkillLevelTableDataByID(skillTableData.skillLevelDataID);
            }

            return GameTable<SkillLevelTableDataManager>.instance.GetNextSkillLevelTableDataByIDAndLevel(skillLevelTableData.id, skillLevelTableData.level);
        }

        public double GetAbilityValue(AbilityType ability_type) {
            return skillLevelTableData == null
                ? 0d
                : (double)skillLevelTableData.GetAbilityDataByAbilityType(ability_type);
        }

        #region Save & Load & Default Setting

        public LitJson.JsonData SaveToJsonData() {
            var jdata = new LitJson.JsonData();

            jdata["skill_id"] = skill_id_;
            jdata["level"] = level_;

            return jdata;
        }

        /// <summary>
        /// Restores only the level; skill_id_ comes from the table at Init. A missing level key
        /// leaves the current level unchanged and still returns true.
        /// </summary>
        public bool LoadFromJsonData(LitJson.JsonData jdata) {
            if(jdata == null) {
                return false;
            }

            if(jdata["level"] != null) {
                level_ = (int)jdata["level"];
            }

            return true;
        }

        /// <summary>
        /// Does nothing, so the level left by Init or an earlier load stays as it is.
        /// </summary>
        public void DefaultSetting() {
        }
        #endregion
    }
}
