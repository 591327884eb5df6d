/*
 * Holds the game data for one monster. The monster ID picks a monster table row, and that row's
 * levelDataID together with the level picks a level row. Each lookup is cached and done again only
 * when its key no longer matches. Battle power and ability values add the base row and the level
 * row. Init builds the reward list: a coin reward, an experience reward and then the drop rewards
 * from the level row's reward ID. UnInit clears that list. monsterID and level should be set
 * before Init, because the rewards are read from the level row at that point.
 */
using System.Collections.Generic;
using Common;

namespace InGame
{
    /// <summary>
    /// モンスターアクター
    /// </summary>
    public class MonsterActorImpl : ActorImpl, MonsterActor
    {
        //-- field ----------------------------------------------------------------.
        private int monster_id_;

        private int level_;
        private double battle_power_;
        
        private List<RewardInfo> reward_info_list_ = new List<RewardInfo>();

        private MonsterTableData monster_data_;
        private MonsterLevelTableDataGroup monster_level_data_group_;
        private MonsterLevelTableData monster_level_data_;
        private MonsterLevelTableDataGroup monster_level_data_source_group_;

        //-- property -------------------------------------------------------------.
        #region Propety
        #region MonsterActor
        public int monsterID { get { return monster_id_; } set { monster_id_ = value; battle_power_ = 0.0; } }
        /// <summary>
        /// Resolved through monsterTableData, so it follows whatever monsterID is current.
        /// </summary>
        public MonsterType monsterType { get { return monsterTableData.monsterType; } }
        #endregion
        #region ActorHandler
        /// <summary>
        /// This and the next two overrides describe the actor to the shared actor code. The name
        /// and controller prefab come from the monster table row.
        /// </summary>
        public override ActorType actorType { get { return ActorType.Monster; } }
        public override string name { get { return monsterTableData.name; } }
        public override UnityEngine.GameObject controllerObject { get { return monsterTableData.actorControllerObject; } }

        public MonsterTableData monsterTableData
        {
            get
            {
                // The cached row is reused only while its monsterID equals the current ID.
                // Changing monsterID forces a fresh table lookup on the next read.
                if (null == monster_data_ || monster_id_ != monster_data_.monsterID)
                {
                    monster_data_ = GameTable<MonsterTableDataManager>.instance.GetMonsterTableDataByID(monster_id_);
                }

                return monster_data_;
            }
        }

        public MonsterLevelTableDataGroup monsterLevelDataGroup
        {
            get
            {
                // The group is keyed by the current monster row's levelDataID, so switching
                // monsters can switch the group too.
                if (null == monster_level_data_group_ || (monsterTableData.levelDataID != monster_level_data_group_.id))
                {
                    monster_level_data_group_ = GameTable<MonsterLevelTableDataManager>.instance.GetMonsterLevelTableDataGroupByID(monsterTableData.levelDataID);
                }

                return monster_level_data_group_;
            }
        }

        public MonsterLevelTableData monsterLevelData
        {
            get
            {
                // The row is reloaded when the level changes or when the group changes.
                if(null == monster_level_data_ || level_ != monster_level_data_.level || monsterLevelDataGroup != monster_level_data_source_group_)
                {
                    // Records which group the row came from, so a later group change is detected
                    // by reference comparison.
                    monster_level_data_source_group_ = monsterLevelDataGroup;
                    monster_level_data_ = monster_level_data_source_group_.GetMonsterLevelTableDataByLevel(level);
                }

                return monster_level_data_;
            }
        }

        #region level
        /// <summary>
        /// Setting the level resets the cached battle power, so the next read sums it again for the
        /// new level row.
        /// </summary>
        public override int level { get { return level_; } set { level_ = value; battle_power_ = 0.0; } }
        #endregion

        #region battlePower
        public override double battlePower
        {
            get
            {
                // Zero means "not yet computed", so the sum is built on the first read and then
                // kept until the monster or level changes; a monster whose total really is zero is
                // summed again on every read.
                if (0.0f == battle_power_)
                {
                    // Walks every AbilityType from Level up to, but not including, Invalid. This
                    // depends on the enum's declaration order.
                    for (int i = (int)AbilityType.Level; i < (int)AbilityType.Invalid; ++i)
                    {
                        AbilityType abiltiy_type = (AbilityType)i;
                        AbilityData base_ability_data = monsterTableData.GetAbilityDataByAbilityType(abiltiy_type);
                        AbilityData level_ability_data = monsterLevelData.GetAbilityDataByAbilityType(abiltiy_type);

                        // Each ability type adds the battle power of both the base row and the
                        // level row. For example, 30 from the base and 12 from the level adds 42.
                        battle_power_ += base_ability_data.GetBattlePower();
                        battle_power_ += level_ability_data.GetBattlePower();
                    }
                }

                return battle_power_;
            }
        }
        #endregion
        #endregion
        #endregion

        #region function
        /// <summary>
        /// 初期化
        /// </summary>
        public override void Init()
        {
            base.Init();

            // 固定報酬：コイン
            ItemTableDataManager manager = GameTable<ItemTableDataManager>.instance;
            // The coin amount comes from the current level row. A null result from the reward
            // manager is skipped rather than added.
            RewardInfo coin_reward_info = AccountInfo<RewardInfoManager>.instance.CreateRewardInfoByRewarData(RewardType.Monster, new RewardData() {
                itemID = manager.GetOtherItemIDOfFirstByType(OtherItemType.Coin),
                count = this.monsterLevelData.rewardCoin,
            });
            if (null != coin_reward_info)
            {
                reward_info_list_.Add(coin_reward_info);
            }

            // 固定報酬：経験値
            RewardInfo exp_reward_info = AccountInfo<RewardInfoManager>.instance.CreateRewardInfoByRewarData(RewardType.Monster, new RewardData()
            {
                itemID = manager.GetOtherItemIDOfFirstByType(OtherItemType.Exp),
                count = this.monsterLevelData.rewardExp,
            });
            if (null != exp_reward_info)
            {
                reward_info_list_.Add(exp_reward_info);
            }

            // ドロップ報酬
            reward_info_list_.AddRange(AccountInfo<RewardInfoManager>.instance.CreateRewardInfoByRewardID(RewardType.Monster, this.monsterLevelData.rewardID, 1));
        }

        /// <summary>
        /// 終了
        /// </summary>
        public override void UnInit()
        {
            base.UnInit();

            // Init appends to this list without clearing it, so clearing it here keeps a later
            // Init from adding rewards twice.
            reward_info_list_.Clear();
            battle_power_ = 0.0;
        }

        /// <summary>
        /// 指定のステータス取得
        /// </summary>
        /// <param name="ability_type"></param>
        /// <returns></returns>
        public override double GetAbilityValue(AbilityType ability_type)
        {
            // Both rows are converted to double through AbilityData's explicit conversion and then
            // added. For example, a base of 100 and a level bonus of 20 give 120.
            double base_value = (double)monsterTableData.GetAbilityDataByAbilityType(ability_type);
            double level_value = (double)monsterLevelData.GetAbilityDataByAbilityType(ability_type);
            return base_value + level_value;
        }

        /// <summary>
        /// アクターの位置をスポーンポイントへ移動
        /// </summary>
        public override void SpawnToSpawnPoint()
        {
            // The spawn point is looked up in the monster spawn list by this actor's group ID and
            // index. If none is found, the current position and rotation are kept.
            MapSpawnPoint spawn_point = MapSpawnManager.instance.GetSpawnPointByIndex(ActorType.Monster, spawnGroupID, spawnIndex);
            if (null != spawn_point)
            {
                position = (UnityEngine.Vector3)spawn_point;
                rotation = (UnityEngine.Quaternion)spawn_point;
            }
        }
        #endregion

        #region RewardInfo
        /// <summary>
        /// 保有報酬情報数
        /// </summary>
        /// <returns></returns>
        public int GetCountOfRewardInfo()
        {
            return reward_info_list_.Count;
        }

        /// <summary>
        /// 保有報酬情報取得
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public RewardInfo GetRewardInfoByIndex(int index)
        {
            // An index at or past the end returns null instead of throwing.
            if (index < reward_info_list_.Count)
            {
                return reward_info_list_[index];
            }

            return null;
        }
        #endregion
    }
}
