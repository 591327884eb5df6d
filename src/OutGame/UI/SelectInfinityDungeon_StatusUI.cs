/*
 * Fills the infinity dungeon status panel from one InfinityDungeonInfo, spreading it across the
 * name, battle power, two reward lists and the entry panel. The two reward lists share one type
 * and differ only in the reward ID passed: one shows first-clear rewards, the other regular
 * rewards.
 */
namespace OutGame.UI
{
    using UnityEngine;
    using Common;
    using Utility;

    /// <summary>
    /// 無限ダンジョン情報ステータスUI
    /// </summary>
    public class SelectInfinityDungeon_StatusUI : MonoObject
    {
        [SerializeField]
        private SelectInfinityDungeon_StatusNameUI name_ui_ = null;

        [SerializeField]
        private SelectInfinityDungeon_StatusBattlePowerUI battle_power_ui_ = null;

        [SerializeField]
        private SelectInfinityDungeon_StatusRewardListUI first_reward_list_ui_ = null;

        [SerializeField]
        private SelectInfinityDungeon_StatusRewardListUI reward_list_ui_ = null;

        [SerializeField]
        private SelectInfinityDungeon_StatusEnterInfoUI enter_ui_ = null;

        /// <summary>
        /// 情報設定
        /// </summary>
        public void SetInfo(InfinityDungeonInfo info)
        {
            AvatarInfo avatar_info = AccountInfo<AvatarInfoManager>.instance.selectedAvatarInfo;

            // The name is taken from the dungeon table data rather than from the info itself.
            name_ui_.SetName(info.dungeonTableData.name);
            // Compares the dungeon's power with the selected avatar's power, which is read on
            // every call.
            battle_power_ui_.SetBattlePower(info.battlePower, avatar_info.GetBattlePower());
            first_reward_list_ui_.SetRewardID(info.infinityDungeonData.firstClearRewardID);
            reward_list_ui_.SetRewardID(info.infinityDungeonData.rewardID);
            enter_ui_.SetInfo(info);
        }
    }
}
