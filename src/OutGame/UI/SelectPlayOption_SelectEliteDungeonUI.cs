/*
 * Controls the elite dungeon page. It takes the account's elite dungeon group, starts the info
 * list, and keeps one selected EliteDungeonInfo shown in the status panel. SelectDungeonInfo is
 * the single place the selection changes; it refreshes the list so items can update their look,
 * and IsSelected tells them by dungeon ID whether they are the selected one.
 */
namespace OutGame.UI
{
    using UnityEngine;
    using Common;

    /// <summary>
    /// エリート選択UI
    /// </summary>
    public class SelectPlayOption_SelectEliteDungeonUI : SelectPlayOption_SelectDungeonListItemUI
    {
        [SerializeField]
        private SelectEliteDungeon_InfoListUI info_list_ui_ = null;

        [SerializeField]
        private SelectEliteDungeon_StatusUI status_ui_ = null;

        private EliteDungeonInfoGroup group_ = null;

        private EliteDungeonInfo selected_info_ = null;

        /// <summary>
        /// ダンジョンタイプ
        /// </summary>
        public override DungeonType dungeonType { get { return DungeonType.Elite; } }

        /// <summary>
        /// 初期化
        /// </summary>
        public override void Init()
        {
            // エリートダンジョン情報を取得
            group_ = AccountInfo<DungeonInfoManager>.instance.eliteDungeonInfoGroup;

            // The list is started before the first selection because SelectDungeonInfo refreshes
            // it.
            info_list_ui_.Init();

            // 選択するエリートダンジョンを入れておく
            int player_level = AccountInfo<AvatarInfoManager>.instance.selectedAvatarInfo.level;
            EliteDungeonInfo info = null;
            // Walks the group in order, stops at the first locked entry and keeps the last
            // unlocked one. If entries 0 and 1 are unlocked and entry 2 is locked, entry 1 is
            // chosen even when later entries are unlocked. If entry 0 is locked, none is chosen.
            for (int i = 0; i < group_.GetCountOfEliteDungeonInfo(); i++)
            {
                EliteDungeonInfo now_info = group_.GetEliteDungeonInfoByIndex(i);
                if (!now_info.IsUnlock(player_level))
                {
                    break;
                }

                info = now_info;
            }
            SelectDungeonInfo(info);
        }

        /// <summary>
        /// 解放
        /// </summary>
        public override void UnInit()
        {
            info_list_ui_.UnInit();
            group_ = null;
        }

        /// <summary>
        /// 再設定
        /// </summary>
        public override void Refresh()
        {
            info_list_ui_.Refresh();

            if (selected_info_ != null)
            {
                status_ui_.SetInfo(selected_info_);
            }
        }

        /// <summary>
        /// 動作
        /// </summary>
        public override void MoveFrame()
        {
            info_list_ui_.MoveFrame();
        }

        /// <summary>
        /// ダンジョン選択
        /// </summary>
        public void SelectDungeonInfo(EliteDungeonInfo info)
        {
            selected_info_ = info;

            // アイテムの状態を変更させる
            info_list_ui_.Refresh();

            // Hidden first so that a null selection leaves the status panel hidden.
            status_ui_.SetActive(false);

            if (selected_info_ != null)
            {
                status_ui_.SetActive(true);
                status_ui_.SetInfo(selected_info_);
            }
        }

        /// <summary>
        /// 選択中かどうか
        /// </summary>
        public bool IsSelected(EliteDungeonInfo info)
        {
            if (info == null || selected_info_ == null)
            {
                return false;
            }

            // Matching is by dungeon ID, not by reference, so a new info object for the same
            // dungeon still counts as selected.
            return info.dungeonID == selected_info_.dungeonID;
        }
    }
}
