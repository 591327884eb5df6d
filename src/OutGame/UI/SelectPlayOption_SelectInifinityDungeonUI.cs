/*
 * Controls the infinity dungeon page. Init subscribes to the sweep clear notice, starts the tower
 * list, and shows the status panel with the clear result hidden. The tower list calls
 * SelectDungeonInfo whenever its selection changes, which keeps the status panel in step. A sweep
 * clear opens the result panel through this object's FSM, and OnHideClearResultClick closes it.
 */
namespace OutGame.UI
{
    using UnityEngine;
    using System.Collections.Generic;
    using Common;
    using OutGame.FSM;
    using Utility;

    /// <summary>
    /// 無限選択UI
    /// </summary>
    public class SelectPlayOption_SelectInifinityDungeonUI : SelectPlayOption_SelectDungeonListItemUI
    {
        [SerializeField]
        private SelectInfinityDungeon_InfoListUI info_list_ui_ = null;

        [SerializeField]
        private SelectInfinityDungeon_StatusUI status_ui_ = null;

        [SerializeField]
        private SelectInfinityDungeon_ClearResultUI clear_result_ui_ = null;

        [SerializeField]
        private PlayMakerFSM fsm_ = null;

        private InfinityDungeonInfo selected_info_ = null;

        /// <summary>
        /// ダンジョンタイプ
        /// </summary>
        public override DungeonType dungeonType { get { return DungeonType.Infinity; } }

        /// <summary>
        /// 初期化
        /// </summary>
        public override void Init()
        {
            // Paired with the removal in UnInit; without that pairing, each Init would add another
            // handler and one sweep would open the result more than once.
            State<SelectPlayOptionState>.Instance.onSweepClear += OnSweepClearReceive;

            // The list's Init calls back into SelectDungeonInfo, so the status panel is filled
            // during this call.
            info_list_ui_.Init();

            status_ui_.SetActive(true);
            // The result panel starts hidden and is shown only by a sweep clear notice.
            clear_result_ui_.SetActive(false);
        }

        /// <summary>
        /// 解放
        /// </summary>
        public override void UnInit()
        {
            State<SelectPlayOptionState>.Instance.onSweepClear -= OnSweepClearReceive;

            info_list_ui_.UnInit();

            // Cleared so Refresh leaves the status panel alone until a new selection arrives.
            selected_info_ = null;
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
        public void SelectDungeonInfo(DungeonInfo info)
        {
            // Infos of other dungeon kinds become null here and leave the status panel as it was.
            selected_info_ = info as InfinityDungeonInfo;

            if (selected_info_ != null)
            {
                status_ui_.SetInfo(selected_info_);
            }
        }

        /// <summary>
        /// クリア結果を隠す
        /// </summary>
        public void OnHideClearResultClick()
        {
            clear_result_ui_.SetActive(false);
        }

        /// <summary>
        /// イベントスキップクリック
        /// </summary>
        public void OnSkipEventClick()
        {
            fsm_.SendEvent("OEPN_END_SEQ");
        }

        /// <summary>
        /// 一掃クリア通知
        /// </summary>
        private void OnSweepClearReceive(int dungeon_id, List<RewardInfo> reward_info_list)
        {
            clear_result_ui_.SetActive(true);
            // The result panel is shown before it is filled; SetResultInfo also starts the panel's
            // own opening sequence.
            clear_result_ui_.SetResultInfo(dungeon_id, reward_info_list);

            fsm_.SendEvent("OPEN_START_SEQ");
        }
    }
}
