/*
 * Keeps the account's avatar records, each under a unique id from an incrementing counter, in both
 * an insertion-ordered list and an id-keyed dictionary, and tracks one selected avatar. Every
 * record created or loaded here has its four notifications wired to private relay methods that
 * re-raise them through the manager's own events, so listeners subscribe once to the manager
 * instead of to each avatar. UnInit and RemoveAvatarInfo unhook those relays again. When
 * ExpUpByUID causes a level-up, a skill-point reward is granted. State is saved and restored as
 * JSON, and DefaultSetting selects the first avatar, creating one from the first avatar table row
 * when none exist.
 */
using System.Collections.Generic;

namespace Common
{
    public class AvatarInfoManagerImpl : AccountInfo<AvatarInfoManager>, AvatarInfoManager
    {
        #region property

        public override AccountType accountType
        {
            get { return AccountType.Avatar; }
        }

        public AvatarInfo selectedAvatarInfo
        {
            get { return selected_avatar_info_; }
        }

        /// <summary>
        /// Last id handed out. GenerateID pre-increments it, so after a reset to 0 the first id is
        /// 1. It is saved and loaded, so new ids keep counting on from the restored value.
        /// </summary>
        int id_count_;
        /// <summary>
        /// Current selection: null until SelectAvatarInfo succeeds, and reset to null by UnInit.
        /// </summary>
        AvatarInfoImpl selected_avatar_info_;
        /// <summary>
        /// Kept alongside info_dict_: each add and remove in this class updates both collections,
        /// so the list gives order and index access and the dictionary gives lookup by uniqueID.
        /// </summary>
        List<AvatarInfoImpl> info_list_ = new List<AvatarInfoImpl>();
        Dictionary<int, AvatarInfoImpl> info_dict_ = new Dictionary<int, AvatarInfoImpl>();

        #endregion

        #region event

        public delegate void OnAvatarGainExp(AvatarInfo info, double exp);
        public delegate void OnAvatarLevelUp(AvatarInfo info, int prev_level);
        public delegate void OnAvatarAchievementLevelUp(AvatarInfo info, int prev_level);
        public delegate void OnAvatarChangeBattlePower(AvatarInfo info, double prev_battle_power);

        /// <summary>
        /// Backing delegates for the public events below; null while nobody is subscribed, which is
        /// why each relay method checks before invoking.
        /// </summary>
        OnAvatarGainExp gain_exp_event_;
        OnAvatarLevelUp level_up_event_;
        OnAvatarAchievementLevelUp achievement_level_up_event_;
        OnAvatarChangeBattlePower change_battle_power_event_;

        /// <summary>
        /// Lock-free subscribe: read the field, build a combined delegate, and install it with
        /// CompareExchange only if the field still holds the value just read. If another thread
        /// changed it in between, CompareExchange returns that newer value, the loop condition sees
        /// the mismatch and retries the combine against it.
        /// </summary>
        public event OnAvatarGainExp onAvatarGainExp
        {
            add
            {
                OnAvatarGainExp prev_event;
                OnAvatarGainExp cur_event = gain_exp_event_;
                do
                {
                    prev_event = cur_event;

                    OnAvatarGainExp new_event = (OnAvatarGainExp)System.Delegate.Combine(prev_event, value);
                    cur_event = System.Threading.Interlocked.CompareExchange(ref gain_exp_event_, new_event, prev_event);
                }
                while (cur_event != prev_event);
            }

            // Same retry loop with Delegate.Remove; removing the last handler leaves the field
            // null, and removing a handler that is not present leaves the list unchanged.
            remove
            {
                OnAvatarGainExp prev_event;
                OnAvatarGainExp cur_event = gain_exp_event_;
                do
                {
                    prev_event = cur_event;

                    OnAvatarGainExp new_event = (OnAvatarGainExp)System.Delegate.Remove(prev_event, value);
                    cur_event = System.Threading.Interlocked.CompareExchange(ref gain_exp_event_, new_event, prev_event);
                }
                while (cur_event != prev_event);
            }
        }

        /// <summary>
        /// Same compare-and-swap subscribe/unsubscribe pattern as onAvatarGainExp, on
        /// level_up_event_.
        /// </summary>
        public event OnAvatarLevelUp onAvatarLevelUp
        {
            add
            {
                OnAvatarLevelUp prev_event;
                OnAvatarLevelUp cur_event = level_up_event_;
                do
                {
                    prev_event = cur_event;

                    OnAvatarLevelUp new_event = (OnAvatarLevelUp)System.Delegate.Combine(prev_event, value);
                    cur_event = System.Threading.Interlocked.CompareExchange(ref level_up_event_, new_event, prev_event);
                }
                while (cur_event != prev_event);
            }

            remove
            {
                OnAvatarLevelUp prev_event;
                OnAvatarLevelUp cur_event = level_up_event_;
                do
                {
                    prev_event = cur_event;

                    OnAvatarLevelUp new_event = (OnAvatarLevelUp)System.Delegate.Remove(prev_event, value);
                    cur_event = System.Threading.Interlocked.CompareExchange(ref level_up_event_, new_event, prev_event);
                }
                while (cur_event != prev_event);
            }
        }

        /// <summary>
        /// Same compare-and-swap pattern, on achievement_level_up_event_.
        /// </summary>
        public event OnAvatarAchievementLevelUp onAvatarAchievementLevelUp
        {
            add
            {
                OnAvatarAchievementLevelUp prev_event;
                OnAvatarAchievementLevelUp cur_event = achievement_level_up_event_;
                do
                {
                    prev_event = cur_event;

                    OnAvatarAchievementLevelUp new_event = (OnAvatarAchievementLevelUp)System.Delegate.Combine(prev_event, value);
                    cur_event = System.Threading.Interlocked.CompareExchange(ref achievement_level_up_event_, new_event, prev_event);
                }
                while (cur_event != prev_event);
            }

            remove
            {
                OnAvatarAchievementLevelUp prev_event;
                OnAvatarAchievementLevelUp cur_event = achievement_level_up_event_;
                do
                {
                    prev_event = cur_event;

                    OnAvatarAchievementLevelUp new_event = (OnAvatarAchievementLevelUp)System.Delegate.Remove(prev_event, value);
                    cur_event = System.Threading.Interlocked.CompareExchange(ref achievement_level_up_event_, new_event, prev_event);
                }
                while (cur_event != prev_event);
            }
        }

        /// <summary>
        /// Same compare-and-swap pattern, on change_battle_power_event_.
        /// </summary>
        public event OnAvatarChangeBattlePower onAvatarChangeBattlePower
        {
            add
            {
                OnAvatarChangeBattlePower prev_event;
                OnAvatarChangeBattlePower cur_event = change_battle_power_event_;
                do
                {
                    prev_event = cur_event;

                    OnAvatarChangeBattlePower new_event = (OnAvatarChangeBattlePower)System.Delegate.Combine(prev_event, value);
                    cur_event = System.Threading.Interlocked.CompareExchange(ref change_battle_power_event_, new_event, prev_event);
                }
                while (cur_event != prev_event);
            }

            remove
            {
                OnAvatarChangeBattlePower prev_event;
                OnAvatarChangeBattlePower cur_event = change_battle_power_event_;
                do
                {
                    prev_event = cur_event;

                    OnAvatarChangeBattlePower new_event = (OnAvatarChangeBattlePower)System.Delegate.Remove(prev_event, value);
                    cur_event = System.Threading.Interlocked.CompareExchange(ref change_battle_power_event_, new_event, prev_event);
                }
                while (cur_event != prev_event);
            }
        }

        #endregion

        public override void Init()
        {
        }

        /// <summary>
        /// Each record is uninitialised and its relays unhooked before the collections are cleared.
        /// Resetting id_count_ makes the next created avatar get uniqueID 1 again.
        /// </summary>
        public override void UnInit()
        {
            id_count_ = 0;

            foreach (var info in info_list_)
            {
                info.UnInit();
                info.onGainExp -= OnAvatarGainExpReceive;
                info.onLevelUp -= OnAvatarLevelUpReceive;
                info.onAchievementLevelUp -= OnAvatarAchievementLevelUpReceive;
                info.onChangeBattlePower -= OnAvatarChangeBattlePowerReceive;
            }

            info_list_.Clear();
            info_dict_.Clear();

            selected_avatar_info_ = null;
        }

        public override void MoveFrame()
        {
        }

        /// <summary>
        /// For an unknown id this returns false and leaves the current selection untouched.
        /// </summary>
        public bool SelectAvatarInfo(int unique_id)
        {
            AvatarInfoImpl info = null;

            if (info_dict_.TryGetValue(unique_id, out info) == true)
            {
                selected_avatar_info_ = info;
                return true;
            }

            return false;
        }

        public int GetCountOfAvatarInfo()
        {
            return info_list_.Count;
        }

        /// <summary>
        /// Indexes follow info_list_ insertion order, which shifts down by one for later entries
        /// whenever RemoveAvatarInfo removes an earlier record.
        /// </summary>
        public AvatarInfo GetAvatarInfoByIndex(int index)
        {
            if (index < info_list_.Count)
                return info_list_[index];

            return null;
        }

        public AvatarInfo GetAvatarInfoByUniqueID(int unique_id)
        {
            AvatarInfoImpl info = null;

            if (info_dict_.TryGetValue(unique_id, out info) == true)
            {
                return info;
            }

            return null;
        }

        /// <summary>
        /// A reward is produced only when the avatar exists and ExpUp reports a level-up. The
        /// amount is rewardSkillPoint from prevLevelTableData, paid as the first skill-point item
        /// type; the reward manager mails it if the item cannot be created. Otherwise the result is
        /// null.
        /// </summary>
        public RewardInfo ExpUpByUID(int unique_id, double exp)
        {
            RewardInfo reward_info = null;

            AvatarInfoImpl info = null;

            if (info_dict_.TryGetValue(unique_id, out info) == true)
            {
                if (info.ExpUp(exp) == true)
                {
                    var reward_data = new RewardData(GameTable<ItemTableDataManager>.instance.GetOtherItemIDOfFirstByType(OtherItemType.SkillPoint), info.prevLevelTableData.rewardSkillPoint);
                    reward_info = AccountInfo<RewardInfoManager>.instance.GainRewardByRewardData(RewardType.AvatarLevelUp, reward_data, GainRewardOption.SendMailIfCantCreateItem);
                }
            }

            return reward_info;
        }

        /// <summary>
        /// Depends on a selected avatar. At max level it returns null without passing experience
        /// on; otherwise it defers to ExpUpByUID with the selected uniqueID.
        /// </summary>
        public RewardInfo ExpUpSelectedAvatar(double exp)
        {
            if (selectedAvatarInfo.isMaxLevel == true)
                return null;

            return ExpUpByUID(selectedAvatarInfo.uniqueID, exp);
        }

        /// <summary>
        /// Returns false only at max achievement level; any other call applies the experience and
        /// returns true.
        /// </summary>
        public bool AchievementExpUpSelectedAvatar(int exp)
        {
            if (selectedAvatarInfo.isMaxAchievementLevel == true)
                return false;

            selectedAvatarInfo.AchievementExpUp(exp);
            return true;
        }

        public AvatarInfo GetAvatarInfoOfFirst()
        {
            if (0 < info_list_.Count)
                return info_list_[0];

            return null;
        }

        /// <summary>
        /// Relays are attached before Init, so anything the record raises from Init onward reaches
        /// the manager's events. Example: with id_count_ at 3 the new record gets uniqueID 4 and is
        /// appended at the end of the list.
        /// </summary>
        public AvatarInfo CreateAvatarInfo(int avatar_id)
        {
            AvatarInfoImpl info = new AvatarInfoImpl();
            info.onGainExp += OnAvatarGainExpReceive;
            info.onLevelUp += OnAvatarLevelUpReceive;
            info.onAchievementLevelUp += OnAvatarAchievementLevelUpReceive;
            info.onChangeBattlePower += OnAvatarChangeBattlePowerReceive;

            info.uniqueID = GenerateID();
            info.avatarID = avatar_id;

            info.Init();

            info_dict_.Add(info.uniqueID, info);
            info_list_.Add(info);

            return info;
        }

        /// <summary>
        /// Unknown ids are ignored. A known record is uninitialised, unhooked and dropped from both
        /// collections, and if it was the selection, the first remaining avatar is selected.
        /// </summary>
        public void RemoveAvatarInfo(int unique_id)
        {
            AvatarInfoImpl info = null;

            if (info_dict_.TryGetValue(unique_id, out info) == true)
            {
                info.UnInit();
                info.onGainExp -= OnAvatarGainExpReceive;
                info.onLevelUp -= OnAvatarLevelUpReceive;
                info.onAchievementLevelUp -= OnAvatarAchievementLevelUpReceive;
                info.onChangeBattlePower -= OnAvatarChangeBattlePowerReceive;

                info_list_.Remove(info);
                info_dict_.Remove(unique_id);

                if (selected_avatar_info_ != null && selected_avatar_info_.uniqueID == unique_id)
                {
                    var first_avatar_info = GetAvatarInfoOfFirst();
                    if (first_avatar_info != null)
                        SelectAvatarInfo(first_avatar_info.uniqueID);
                }
            }
        }

        /// <summary>
        /// Pre-increment: a counter of 0 yields 1 and stores 1.
        /// </summary>
        private int GenerateID()
        {
            return ++id_count_;
        }

        /// <summary>
        /// Relays forward the record's arguments unchanged to the manager-level subscribers, if
        /// any.
        /// </summary>
        private void OnAvatarGainExpReceive(AvatarInfo info, double exp)
        {
            if (gain_exp_event_ != null)
                gain_exp_event_(info, exp);
        }

        private void OnAvatarLevelUpReceive(AvatarInfo info, int prev_level)
        {
            if (level_up_event_ != null)
                level_up_event_(info, prev_level);
        }

        private void OnAvatarAchievementLevelUpReceive(AvatarInfo info, int prev_level)
        {
            if (achievement_level_up_event_ != null)
                achievement_level_up_event_(info, prev_level);
        }

        private void OnAvatarChangeBattlePowerReceive(AvatarInfo info, double prev_battle_power)
        {
            if (change_battle_power_event_ != null)
                change_battle_power_event_(info, prev_battle_power);
        }

        /// <summary>
        /// Builds an avatar from row 0 of the avatar table; returns null when that row does not
        /// exist.
        /// </summary>
        private AvatarInfo CreateAvatarInfoOfFirstID()
        {
            var data = GameTable<AvatarTableDataManager>.instance.GetAvatarTableDataByIndex(0);
            if (data != null)
                return CreateAvatarInfo(data.avatarID);

            return null;
        }

        #region parsing

        /// <summary>
        /// id_count is always written, info_list only when there is at least one record, and the
        /// selection is stored by uniqueID rather than by position.
        /// </summary>
        public override LitJson.JsonData SaveToJsonData()
        {
            LitJson.JsonData data = new LitJson.JsonData();
            data["id_count"] = id_count_;

            if (0 < info_list_.Count)
            {
                var info_array = new LitJson.JsonData();
                foreach (var info in info_list_)
                {
                    info_array.Add(info.SaveToJsonData());
                }
                data["info_list"] = info_array;
            }

            data["selected_avatar_uid"] = selected_avatar_info_.uniqueID;

            return data;
        }

        /// <summary>
        /// Returns false only for null input. Each entry gets a fresh record with relays attached
        /// and Init run before LoadFromJsonData fills it. It is then indexed under the uniqueID it
        /// loaded, not a newly generated one.
        /// </summary>
        public override bool LoadFromJsonData(LitJson.JsonData jdata)
        {
            if (jdata == null)
                return false;

            if (jdata["id_count"] != null)
                id_count_ = (int)jdata["id_count"];

            var info_array = jdata["info_list"];
            if (info_array != null)
            {
                for (int i = 0; i < info_array.Count; ++i)
                {
                    var info = new AvatarInfoImpl();
                    info.onGainExp += OnAvatarGainExpReceive;
                    info.onLevelUp += OnAvatarLevelUpReceive;
                    info.onAchievementLevelUp += OnAvatarAchievementLevelUpReceive;
                    info.onChangeBattlePower += OnAvatarChangeBattlePowerReceive;

                    info.Init();
                    info.LoadFromJsonData(info_array[i]);

                    info_dict_.Add(info.uniqueID, info);
                    info_list_.Add(info);
                }
            }

            // Restores the selection through SelectAvatarInfo, so a uid not among the loaded
            // records leaves the selection as it was.
            if (jdata["selected_avatar_uid"] != null)
                SelectAvatarInfo((int)jdata["selected_avatar_uid"]);

            return true;
        }

        /// <summary>
        /// Prefers the first existing avatar; only when the list is empty is one created from the
        /// first avatar table row.
        /// </summary>
        public override void DefaultSetting()
        {
            var info = GetAvatarInfoOfFirst();
            if (info == null)
                info = CreateAvatarInfoOfFirstID();
            SelectAvatarInfo(info.uniqueID);
        }
        #endregion
    }
}
