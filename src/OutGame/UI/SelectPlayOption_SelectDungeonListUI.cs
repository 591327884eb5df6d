/*
 * Shows only the dungeon list whose dungeon type matches the current SelectPlayOptionState, and
 * forwards the page lifecycle (Init, UnInit, Refresh, MoveFrame) to that list alone. If no list
 * matches, Refresh, MoveFrame and UnInit do nothing. IsValidDepth reports that this page level
 * applies whenever a dungeon type other than Unknown is chosen.
 */
namespace OutGame.UI
{
    using UnityEngine;
    using System.Collections.Generic;
    using Common;
    using Utility;
    using OutGame.FSM;

    /// <summary>
    /// ダンジョン選択リスト
    /// </summary>
    public class SelectPlayOption_SelectDungeonListUI : SelectPlayOption_SelectPlayOptionListUI
    {
        [SerializeField]
        private List<SelectPlayOption_SelectDungeonListItemUI> item_ui_list_ = null;

        [SerializeField]
        private bool auto_setting_ = false;

        private SelectPlayOption_SelectDungeonListItemUI selected_dungeon_ui_ = null;

        /// <summary>
        /// 初期化
        /// </summary>
        public override void Init()
        {
            // 見た目設定
            foreach (SelectPlayOption_SelectDungeonListItemUI item_ui in item_ui_list_)
            {
                // Each list is activated or deactivated in one pass, so the lists for other types
                // are hidden.
                item_ui.SetActive(State<SelectPlayOptionState>.Instance.dungeonType == item_ui.dungeonType);

                if (item_ui.activeSelf)
                {
                    // If more than one list matches the type, the last one in inspector order
                    // becomes the selected one.
                    selected_dungeon_ui_ = item_ui;
                }
            }

            // 有効なら初期化
            if (null != selected_dungeon_ui_)
            {
                selected_dungeon_ui_.Init();
            }
        }

        /// <summary>
        /// 解放
        /// </summary>
        public override void UnInit()
        {
            if (null != selected_dungeon_ui_)
            {
                selected_dungeon_ui_.UnInit();
            }

            // Cleared so the next Init starts without a selected list.
            selected_dungeon_ui_ = null;
        }

        /// <summary>
        /// 再設定
        /// </summary>
        public override void Refresh()
        {
            if (null != selected_dungeon_ui_)
            {
                selected_dungeon_ui_.Refresh();
            }
        }

        /// <summary>
        /// 動作
        /// </summary>
        public override void MoveFrame()
        {
            if (null != selected_dungeon_ui_)
            {
                selected_dungeon_ui_.MoveFrame();
            }
        }

        /// <summary>
        /// 有効な深さ
        /// </summary>
        public override bool IsValidDepth()
        {
            return DungeonType.Unknown != State<SelectPlayOptionState>.Instance.dungeonType;
        }
    }
}
