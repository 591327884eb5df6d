/*
 * Fills the sweep clear result panel from a dungeon ID and a reward list, then starts its opening
 * sequence.
 */
namespace OutGame.UI
{
    using UnityEngine;
    using System.Collections.Generic;
    using Common;
    using Utility;

    /// <summary>
    /// クリア結果UI
    /// </summary>
    public class SelectInfinityDungeon_ClearResultUI : MonoObject
    {
        [SerializeField]
        private SelectInfinityDungeon_ClearResultNameUI name_ui_ = null;

        [SerializeField]
        private SelectInfinityDungeon_ClearResultRewardListUI reward_list_ui_ = null;

        [SerializeField]
        private PlayMakerFSM fsm_ = null;

        /// <summary>
        /// 結果情報設定
        /// </summary>
        public void SetResultInfo(int dungeon_id, List<RewardInfo> reward_info_list)
        {
            // The dungeon name comes from the dungeon table, looked up by ID, not from the
            // player's dungeon info.
            DungeonTableData dungeon_table_data = GameTable<DungeonTableDataManager>.instance.GetDungeonTableDataByID(dungeon_id);

            name_ui_.SetName(dungeon_table_data.name);
            reward_list_ui_.SetRewardList(reward_info_list);

            // Sent after both sub-panels are filled so the opening sequence plays over the final
            // content.
            fsm_.SendEvent("OPEN_START_SEQ");
        }
    }
}
