/*
 * Fills the infinity dungeon entry panel with a description holding the group's maximum sweep
 * count and two controls. The enter control shows only for an unlocked, uncleared floor; the clear
 * control shows when the group has a cleared floor and allows sweeping. The click handlers forward
 * the stored info's dungeon ID to the owning page's listener.
 */
namespace OutGame.UI
{
    using UnityEngine;
    using Common;
    using Utility;

    /// <summary>
    /// 入場情報UI
    /// </summary>
    public class SelectInfinityDungeon_StatusEnterInfoUI : MonoObject
    {
        [SerializeField]
        private SelectPlayOptionPageUI owner_ = null;

        [SerializeField]
        private UILabel description_label_ = null;

        [SerializeField]
        private GameObject clear_obj_ = null;

        [SerializeField]
        private GameObject enter_obj_ = null;

        private InfinityDungeonInfo info_ = null;

        /// <summary>
        /// データ設定
        /// </summary>
        public void SetInfo(InfinityDungeonInfo info)
        {
            info_ = info;

            InfinityDungeonInfoGroup group = AccountInfo<DungeonInfoManager>.instance.infinityDungeonInfoGroup;
            // With no group, none of the panel's text or controls are updated, though info_ is
            // still stored.
            if (group != null)
            {
                description_label_.text = StringTable.Format("KEY_SELECTPLAYOPTION_22", new object[] { group.maxSweepClearCount });

                enter_obj_.SetActive(!info.isClear && info.IsUnlock());
                // This depends only on group state, not on the given floor, so it shows the same
                // way for every floor.
                clear_obj_.SetActive(group.lastClearDungeonInfo != null && group.isSweepClearable);
            }
        }

        /// <summary>
        /// クリアクリック
        /// </summary>
        public void OnClearClick()
        {
            // Uses the info stored by the last SetInfo, so SetInfo must have run before any click.
            owner_.listener.OnClearDungeon(info_.dungeonID);
        }

        /// <summary>
        /// 入場クリック
        /// </summary>
        public void OnEnterClick()
        {
            owner_.listener.OnPlayDungeon(info_.dungeonID);
        }
    }
}
