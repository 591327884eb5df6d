/*
 * Holds one SkillInfoImpl for each skill table row, indexed both by table order and by skill ID.
 * Levels change only through LevelUpSkillBySkillID, which raises onLevelUp with the previous
 * level. IsLevelUpable combines the skill's level state, the selected avatar's level and the
 * currency manager to decide whether the next level can be bought. Saving writes one child per
 * skill under skill_id_ followed by the ID, and loading falls back to DefaultSetting for each
 * skill separately.
 */
using System.Collections.Generic;

namespace Common {
    public class SkillInfoManagerImpl : AccountInfo<SkillInfoManager>, SkillInfoManager {
        public delegate void OnLevelUp(SkillInfo info, int prev_level);
        public event OnLevelUp onLevelUp = null;

        private List<SkillInfoImpl> info_list_ = new List<SkillInfoImpl>();
        private Dictionary<int, SkillInfoImpl> info_dict_ = new Dictionary<int, SkillInfoImpl>();

        public override AccountType accountType {
            get { return AccountType.Skill; }
        }

        /// <summary>
        /// Null rows are skipped. A repeated skill ID makes info_dict_.Add throw, so UnInit must
        /// run before another Init.
        /// </summary>
        public override void Init() {
            for(int i = 0; i < GameTable<SkillTableDataManager>.instance.GetCountOfSkillTableData(); ++i) {
                var skill_data = GameTable<SkillTableDataManager>.instance.GetSkillTableDataByIndex(i);
                if(skill_data == null) {
                    continue;
                }

                var skill_info = new SkillInfoImpl();
                skill_info.skillID = skill_data.skillID;
                skill_info.Init();

                info_dict_.Add(skill_info.skillID, skill_info);
                info_list_.Add(skill_info);
            }
        }

        public override void UnInit() {
            foreach(var info in info_list_) {
                info.UnInit();
            }

            info_list_.Clear();
            info_dict_.Clear();
        }

        /// <summary>
        /// Skills have no per-frame work.
        /// </summary>
        public override void MoveFrame() {
        }

        public int GetCountOfSkill() {
            return info_list_.Count;
        }

        public SkillInfo GetSkillInfoByIndex(int index) {
            if(index < info_list_.Count) {
                return info_list_[index];
            }

            return null;
        }

        public SkillInfo GetSkillInfoByID(int skill_id) {
            SkillInfoImpl skill_info = null;
            if(info_dict_.TryGetValue(skill_id, out skill_info)) {
                return skill_info;
            }

            return null;
        }

        public SkillInfo GetFirstSkillInfo() {
            return GetSkillInfoByIndex(0);
        }

        /// <summary>
        /// Rejects IDs the table marks as invalid and IDs with no entry. Otherwise it raises
        /// onLevelUp and returns true, even when LevelUp left the level unchanged at the maximum.
        /// </summary>
        public bool LevelUpSkillBySkillID(int skill_id) {
            if(GameTable<SkillTableDataManager>.instance.IsInvalidSkillID(skill_id)) {
                return false;
            }

            SkillInfoImpl skill_info = null;
            if(!info_dict_.TryGetValue(skill_id, out skill_info)) {
                return false;
            }

            var prev_level = skill_info.level;
            skill_info.LevelUp();

            if(onLevelUp != null) {
                onLevelUp(skill_info, prev_level);
            }

            return true;
        }

        /// <summary>
        /// A learned skill at max level is rejected at once. An unlearned skill continues, because
        /// GetNextSkillLevelData then returns the first level row. Next, the row's unlock check
        /// runs against the selected avatar's level.
        /// </summary>
        public bool IsLevelUpable(SkillInfo info) {
            if(info.isLearned && info.isMaxLevel) {
                return false;
            }

            var level_data = info.GetNextSkillLevelData();
            if(!level_data.IsUnLock(AccountInfo<AvatarInfoManager>.instance.selectedAvatarInfo.level)) {
                return false;
            }

            // Fails on the first price pair (Item1, Item2) that the currency manager reports as
            // not consumable. A row with no price pairs passes this step.
            for(int i = 0; i < level_data.GetCountOfPriceData(); ++i) {
                var price_data = level_data.GetPriceDataByIndex(i);

                if(!AccountInfo<CurrencyInfoManager>.instance.IsConsumable(price_data.Item1, price_data.Item2)) {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Stops at the first skill that can level up.
        /// </summary>
        public bool HasLevelUpable() {
            foreach(var info in info_list_) {
                if(IsLevelUpable(info)) {
                    return true;
                }
            }

            return false;
        }

        #region Save & Load & Default Setting

        /// <summary>
        /// Returns null when there are no skills. Skill 12, for example, is stored under
        /// skill_id_12.
        /// </summary>
        public override LitJson.JsonData SaveToJsonData() {
            LitJson.JsonData jdata = null;

            if(0 < info_list_.Count) {
                jdata = new LitJson.JsonData();
                foreach(var info in info_list_) {
                    jdata[string.Format("skill_id_{0}", info.skillID)] = info.SaveToJsonData();
                }
            }

            return jdata;
        }

        /// <summary>
        /// A skill that is missing from the JSON, or whose load fails, gets DefaultSetting on its
        /// own. Null input returns false.
        /// </summary>
        public override bool LoadFromJsonData(LitJson.JsonData jdata) {
            if(jdata == null) {
                return false;
            }
        
            foreach(var info in info_list_) {
                var skill_id_str = string.Format("skill_id_{0}", info.skillID);
                if(!jdata.ContainsKey(skill_id_str) || !info.LoadFromJsonData(jdata[skill_id_str])) {
                    info.DefaultSetting();
                }
            }
        
            return true;
        }

        /// <summary>
        /// Per-skill defaults change nothing. Skills 4, 10 and 20 are then levelled once each, and
        /// each successful call raises onLevelUp. An ID that is invalid or has no entry just
        /// returns false.
        /// </summary>
        public override void DefaultSetting() {
            foreach(var info in info_list_) {
                info.DefaultSetting();
            }

            LevelUpSkillBySkillID(4);
            LevelUpSkillBySkillID(10);
            LevelUpSkillBySkillID(20);
        }
        #endregion
    }
}
