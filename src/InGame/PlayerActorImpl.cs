/*
 * Binds the player actor to an avatar record looked up by avatarUID. Init builds equipment part
 * models and gathers the equipment property data. InitLiveActor and UnInitLiveActor subscribe to
 * and unsubscribe from avatar level-up events. A level-up for this avatar is passed on through
 * onLevelUp after the abilities are reset. Ability values add the avatar's base value, the one
 * applied skill and the sum of the active property groups. Applying or removing a skill switches
 * the Skill and NonSkill property groups.
 */
using Common;

namespace InGame
{
    /// <summary>
    /// プレイヤーアクター
    /// </summary>
    public class PlayerActorImpl : ActorImpl, PlayerActor
    {
        //-- field ----------------------------------------------------------------.
        private int avatar_uid_;

        private AvatarInfo avatar_;
        private SkillInfo apply_skill_info_;

        private PlayerActorPropertyImpl property_ = new PlayerActorPropertyImpl();

        //-- property -------------------------------------------------------------.
        #region Propety
        #region PlayerActor
        public delegate void OnLevelUp(PlayerActor actor, int prev_level);
        /// <summary>
        /// Raised with this actor and the level it had before the level-up.
        /// </summary>
        public event OnLevelUp onLevelUp;
        public int avatarUID { get { return avatar_uid_; } set { avatar_uid_ = value; } }
        #endregion
        #region ActorHandler
        public override ActorType actorType { get { return ActorType.Player; } }
        /// <summary>
        /// Reads avatar_ directly rather than through avatarInfo, so it needs avatarInfo to have
        /// been read at least once before.
        /// </summary>
        public override string name { get { return avatar_.avatarTableData.name; } }
        public override UnityEngine.GameObject controllerObject { get { return avatarInfo.avatarTableData.actorControllerObject; } }
        public PlayerActorObject playerActorObject { get { return actorObject as PlayerActorObject; } }

        public AvatarInfo avatarInfo
        {
            get
            {
                // The cached avatar is reused only while its uniqueID matches avatarUID. Changing
                // avatarUID triggers a new lookup on the next read.
                if (null == avatar_ || avatar_.uniqueID != avatar_uid_)
                {
                    avatar_ = AccountInfo<AvatarInfoManager>.instance.GetAvatarInfoByUniqueID(avatar_uid_);
                }

                return avatar_;
            }
        }

        public PlayerActorProperty property { get { return property_; } }
        #region level
        /// <summary>
        /// The level always comes from the avatar, so assignments are ignored.
        /// </summary>
        public override int level { get { return avatarInfo.level; } set { } }
        #endregion

        #region battlePower
        public override double battlePower
        {
            get
            {
                return avatarInfo.GetBattlePower();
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

            // Parts are built before the properties. Both read the equipment slots from
            // avatarInfo.
            CreatePartsModel();
            CreateProperty();
        }

        /// <summary>
        /// ゲームプレイ時の初期化
        /// </summary>
        public override void InitLiveActor()
        {
            base.InitLiveActor();

            // 情報が変更された時の通知を受け取る
            AccountInfo<AvatarInfoManager>.instance.onAvatarLevelUp += OnLevelUpAvatar;
        }

        /// <summary>
        /// ゲームプレイ時の終了
        /// </summary>
        public override void UnInitLiveActor()
        {
            // Unsubscribing here mirrors the subscription in InitLiveActor. Without it, this actor
            // would keep receiving level-ups after play ends.
            base.UnInitLiveActor();

            // 情報が変更された時の通知の受け取りを解除する
            AccountInfo<AvatarInfoManager>.instance.onAvatarLevelUp -= OnLevelUpAvatar;
        }

        /// <summary>
        /// 装備アイテムパーツモデル生成
        /// </summary>
        public void CreatePartsModel()
        {
            EquipmentItemEquipSlot itemEquipSlot = avatarInfo.itemEquipSlot;
            // Only slot 0 of each equipment type, from Sub up to Invalid, gets a part model, and
            // whatever that slot holds is passed on as it is.
            for (int partsTypeIndex = (int)EquipmentItemType.Sub; partsTypeIndex < (int)EquipmentItemType.Invalid; ++partsTypeIndex)
            {
                playerActorObject.EquipItem(itemEquipSlot.GetEquipmentItemInfo((EquipmentItemType)partsTypeIndex, 0));
            }
        }

        /// <summary>
        /// プロパティーの生成
        /// </summary>
        public void CreateProperty()
        {
            EquipmentItemEquipSlot itemEquipSlot = avatarInfo.itemEquipSlot;
            for (int eIndex = (int)EquipmentItemType.Sub; eIndex < (int)EquipmentItemType.Invalid; ++eIndex)
            {
                // idからインスタンスを生成してListに格納する
                EquipmentItemType equipItemType = (EquipmentItemType)eIndex;
                // Unlike CreatePartsModel, this walks every slot of each type. Only items that
                // have a property add one.
                for(int sIndex = 0; sIndex < equipItemType.GetCountOfSlot(); ++sIndex)
                {
                    EquipmentItemInfo info = itemEquipSlot.GetEquipmentItemInfo(equipItemType, sIndex);
                    if (null != info && info.hasProperty)
                    {
                        // The property data is stored under its own activation type. It
                        // contributes to ability values only while that type is active.
                        property_.CreateProperty(info.propertyLevelTableData);
                    }
                }
            }
        }

        /// <summary>
        /// 指定のステータス取得
        /// </summary>
        /// <param name="ability_type"></param>
        /// <returns></returns>
        public override double GetAbilityValue(AbilityType ability_type)
        {
            double skill = 0.0f;
            double prop = 0.0f;

            // スキルによる追加ステータス値(スキル 加算)
            if (null != apply_skill_info_)
            {
                // Only one skill is held at a time, so this is that single skill's contribution.
                skill = apply_skill_info_.GetAbilityValue(ability_type);
            }

            // プロパティー(装備 加算)
            prop = property_.GetAbilityValue(ability_type);

            // The three sources are added. For example, an avatar value of 50, a skill bonus of 10
            // and a property total of 5 give 65.
            return avatarInfo.GetAbilityValue(ability_type) + skill + prop;
        }

        /// <summary>
        /// アクターの位置をスポーンポイントへ移動
        /// </summary>
        public override void SpawnToSpawnPoint()
        {
            MapSpawnPoint spawn_point = MapSpawnManager.instance.GetSpawnPointByIndex(ActorType.Player, spawnGroupID, spawnIndex);
            if (null != spawn_point)
            {
                position = (UnityEngine.Vector3)spawn_point;
                rotation = (UnityEngine.Quaternion)spawn_point;
            }
        }
        #endregion

        #region スキル
        /// <summary>
        /// スキル効果を適用
        /// </summary>
        /// <param name="info"></param>
        public void ApplySkillAbility(SkillInfo info)
        {
            // A new skill replaces any earlier one. Skill-conditioned properties are turned on and
            // NonSkill ones are turned off.
            apply_skill_info_ = info;

            // パッシブスキルによるアビリティ変化 ： 有効化
            property_.ActiveProperty(PropertyActiveType.Skill);
            property_.DeactiveProperty(PropertyActiveType.NonSkill);
        }

        /// <summary>
        /// スキル効果解除
        /// </summary>
        /// <param name="info"></param>
        public void UnapplySkillAbility(SkillInfo info)
        {
            // The skill is removed only when its ID matches the applied one, so removing a skill
            // that has already been replaced does nothing.
            if(null != apply_skill_info_ && apply_skill_info_.skillID == info.skillID)
            {
                apply_skill_info_ = null;

                // パッシブスキルによるアビリティ変化 ： 無効化
                property_.DeactiveProperty(PropertyActiveType.Skill);
                property_.ActiveProperty(PropertyActiveType.NonSkill);
            }
        }
        #endregion

        //-- private --------------------------------------------------------------.
        private void OnLevelUpAvatar(AvatarInfo info, int prev_level)
        {
            // The comparison uses the cached avatar_, so level-ups of other avatars are ignored.
            // The abilities are reset before subscribers are notified.
            if (avatar_.uniqueID == info.uniqueID)
            {
                ResetAbility();

                if(null != onLevelUp)
                {
                    onLevelUp(this, prev_level);
                }
            }
        }
    }
}
