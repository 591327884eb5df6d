/*
 * Shows one normal dungeon entry in the scrolling list. Init sets the group name, icon and dungeon
 * name once, then FillUI sets the lock state. Refresh only runs FillUI again, so a changed player
 * level updates the lock without rebuilding the text. OnEnterClick forwards the dungeon ID to the
 * owning page's listener and, like FillUI, needs Init to have stored an info first.
 */
namespace OutGame.UI
{
    using UnityEngine;
    using Common;
    using Utility;

    /// <summary>
    /// ダンジョンアイテムUI
    /// </summary>
    public class SelectNormalDungeon_ItemUI : MonoObject
    {
        [SerializeField]
        private SelectPlayOptionPageUI owner_ = null;

        [SerializeField]
        private UITexture icon_texture_ = null;

        [SerializeField]
        private UILabel dungeon_group_name_label_ = null;

        [SerializeField]
        private UILabel dungeon_name_label_ = null;

        [SerializeField]
        private SelectNormalDungeon_ItemLockUI lock_ui_ = null;

        private NormalDungeonInfo info_ = null;

        /// <summary>
        /// 初期化
        /// </summary>
        public void Init(string group_name, NormalDungeonInfo info)
        {
            info_ = info;

            dungeon_group_name_label_.text = group_name;
            icon_texture_.mainTexture = info_.dungeonTableData.iconTexture;
            dungeon_name_label_.text = info_.name;

            FillUI();
        }

        /// <summary>
        /// 解放
        /// </summary>
        public void UnInit()
        {
            info_ = null;
        }

        /// <summary>
        /// 再構築
        /// </summary>
        public void Refresh()
        {
            FillUI();
        }

        /// <summary>
        /// 動作
        /// </summary>
        public void MoveFrame()
        {
        }

        /// <summary>
        /// UI割り当て
        /// </summary>
        private void FillUI()
        {
            AvatarInfo avatar_info = AccountInfo<AvatarInfoManager>.instance.selectedAvatarInfo;

            // Unlock is judged against the selected avatar's level at the time of the call.
            lock_ui_.SetUnLockState(info_.IsUnlock(avatar_info.level));
            // The required level is set whether the item is locked or not; the lock UI decides
            // what is visible.
            lock_ui_.SetUnLockLevel(info_.unlockLevel);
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
