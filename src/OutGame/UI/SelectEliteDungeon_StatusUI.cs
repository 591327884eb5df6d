/*
 * Builds the elite dungeon status panel by passing one EliteDungeonInfo to its name, clear info,
 * battle power, description, reward and entry sub-panels. Only the battle power part needs data
 * from elsewhere: the currently selected avatar's own battle power.
 */
namespace OutGame.UI
{
    using UnityEngine;
    using Common;
    using Utility;

    /// <summary>
    /// ステータスUI
    /// </summary>
    public class SelectEliteDungeon_StatusUI : MonoObject
    {
        [SerializeField]
        private SelectEliteDungeon_StatusNameUI name_ui_ = null;

        [SerializeField]
        private SelectEliteDungeon_StatusClearInfoUI clear_info_ui_ = null;

        [SerializeField]
        private SelectEliteDungeon_StatusBattlePowerUI battle_power_ui_ = null;

        [SerializeField]
        private SelectEliteDungeon_StatusDescriptionUI description_ui_ = null;

        [SerializeField]
        private SelectEliteDungeon_StatusRewardUI reward_ui_ = null;

        [SerializeField]
        private SelectEliteDungeon_StatusEnterInfoUI enter_info_ui_ = null;

        /// <summary>
        /// データ設定
        /// </summary>
        public void SetInfo(EliteDungeonInfo info)
        {
            // The selected avatar is read on every call, so calling SetInfo again picks up a
            // changed avatar or power.
            AvatarInfo avatar_info = AccountInfo<AvatarInfoManager>.instance.selectedAvatarInfo;

            name_ui_.SetName(info.name);
            clear_info_ui_.SetInfo(info);
            // The dungeon's recommended power is passed first, then the player's own.
            battle_power_ui_.SetBattlePower(info.battlePower, avatar_info.GetBattlePower());
            description_ui_.SetDescription(info.eliteDungeonData.description);
            reward_ui_.SetInfo(info);
            enter_info_ui_.SetInfo(info);
        }
    }
}
