/*
 * Runs the scrolling tower list for the infinity dungeon. Init shows one item per dungeon in the
 * shared group, highlights the selected one, scrolls to it and registers two scroll bar handlers.
 * The is_event_ flag decides which handler acts. Outside an event, scrolling moves the selection
 * and tells the owner; during an event started by OnStartEventSequance, scrolling instead plays
 * open and close sequences on the items it passes. UnInit must run before a later Init, since it
 * resets state and removes the handlers each Init adds.
 */
namespace OutGame.UI
{
    using UnityEngine;
    using System.Collections.Generic;
    using Common;
    using Utility;
    using HutongGames.PlayMaker;

    /// <summary>
    /// 塔情報
    /// </summary>
    [System.Serializable]
    public class TowerInfo
    {
        public int              startDepth = 0;
        public bool             reserve = false;
        public List<Texture>    textureList;
    }

    /// <summary>
    /// 無限ダンジョン情報リストUI
    /// </summary>
    public class SelectInfinityDungeon_InfoListUI : MonoObject
    {
        [SerializeField]
        private SelectPlayOption_SelectInifinityDungeonUI owner_ = null;

        [SerializeField]
        private UIScrollView scroll_view_ = null;

        [SerializeField]
        private UIScrollBar scroll_bar_ = null;

        [SerializeField]
        private UIGrid grid_ = null;

        [SerializeField]
        private List<SelectInfinityDungeon_InfoListItemUI> item_ui_list_ = null;

        [SerializeField]
        private TowerInfo   tower_info_ = null;

        [SerializeField]
        private PlayMakerFSM fsm_ = null;

        [SerializeField]
        private bool auto_setting_ = false;

        private InfinityDungeonInfoGroup group_ = null;

        /// <summary>
        /// True between OnStartEventSequance and OnEndEvnetSequance, and routes scroll changes to
        /// OnEventScrollReceive.
        /// </summary>
        private bool is_event_ = false;

        /// <summary>
        /// Index of the highlighted item in item_ui_list_, or -1 when not initialized. Item indexes
        /// match the group's dungeon indexes.
        /// </summary>
        private int select_index_ = -1;


        /// <summary>
        /// 初期化
        /// </summary>
        public void Init()
        {
            group_ = AccountInfo<DungeonInfoManager>.instance.infinityDungeonInfoGroup;
            select_index_ = group_.GetIndexBySelectedInfo();
            // The owner's status panel is filled from the group's selected info before the items
            // are built.
            owner_.SelectDungeonInfo(group_.selectedDungeonInfo);

            for (int i = 0; i < item_ui_list_.Count; i++)
            {
                // いったん非表示
                item_ui_list_[i].SetActive(false);

                // Items beyond the group's dungeon count stay hidden, so the list must hold at
                // least as many items as the group has dungeons for every dungeon to appear.
                if (i < group_.GetCountOfInfinityDungeonInfo())
                {
                    item_ui_list_[i].SetActive(true);
                    item_ui_list_[i].Init(group_.GetInfinityDungeonInfoByIndex(i));
                    // Highlights only the item whose index matches the group's selected index.
                    item_ui_list_[i].SetSelect(i == select_index_);
                }
            }

            // 位置調整
            ResetPosition();
        }

        /// <summary>
        /// 終了
        /// </summary>
        public void UnInit()
        {
            group_ = null;

            select_index_ = -1;
            is_event_ = false;

            // 終了処理
            foreach (SelectInfinityDungeon_InfoListItemUI item in item_ui_list_)
            {
                // Only items that Init activated are released and hidden.
                if (item.activeSelf)
                {
                    item.UnInit();
                    item.SetActive(false);
                }
            }

            // Removes both handlers that ResetPosition added, so the next Init does not register
            // them a second time.
            scroll_bar_.onChange.Clear();
        }

        /// <summary>
        /// データ更新
        /// </summary>
        public void Refresh()
        {
        }

        /// <summary>
        /// 動作
        /// </summary>
        public void MoveFrame()
        {
        }

        /// <summary>
        /// イベント開始時にイベント用の値に変化させる
        /// </summary>
        public void OnStartEventSequance()
        {
            // Set first so that any scroll change during the event goes to OnEventScrollReceive.
            is_event_ = true;

            select_index_ = group_.GetIndexBySelectedInfo();
            // The selection is read again from the group so the event starts from the currently
            // selected dungeon.
            owner_.SelectDungeonInfo(group_.GetDungeonInfoByIndex(select_index_));

            FsmFloat start_value = fsm_.FsmVariables.GetFsmFloat("start_value");
            // These FSM variables give the scroll range for the event. It starts at 1.0 and ends
            // at the selected item's position, computed as in ResetPosition: with index 3 of 10
            // dungeons, end_value is 1 - 4/10 = 0.6.
            start_value.Value = 1.0f;

            FsmFloat end_value = fsm_.FsmVariables.GetFsmFloat("end_value");
            end_value.Value = 1.0f - Mathf.Clamp01((float)(select_index_ + 1) / group_.GetCountOfDungeonInfo());
        }

        /// <summary>
        /// イベント終了
        /// </summary>
        public void OnEndEvnetSequance()
        {
            is_event_ = false;
        }

        /// <summary>
        /// 位置設定
        /// </summary>
        private void ResetPosition()
        {
            grid_.Reposition();
            scroll_view_.DisableSpring();
            // Moving by the negative of the view's local position returns the content to its
            // origin; the spring is disabled first so nothing pulls it elsewhere.
            scroll_view_.MoveRelative(-scroll_view_.transform.localPosition);
            // A scroll value of 1.0 is the first item, and lower values move down the list. With
            // 10 dungeons, index 0 gives 0.9 and index 9 gives 0.0, and the clamp keeps the value
            // within 0 to 1.
            scroll_bar_.value = 1.0f - Mathf.Clamp01((float)(select_index_ + 1) / group_.GetCountOfDungeonInfo());

            // Both handlers are registered together, and each checks is_event_ and returns at once
            // when it is not its turn.
            scroll_bar_.onChange.Add(new EventDelegate(OnScrollReceive));
            scroll_bar_.onChange.Add(new EventDelegate(OnEventScrollReceive));
        }

        /// <summary>
        /// 移動通知受け取り
        /// </summary>
        public void OnScrollReceive()
        {
            if (is_event_)
            {
                return;
            }

            // Maps the scroll value back to an index: with 10 dungeons, a value of 0.6 gives
            // Lerp(0, 9, 0.4) = 3.6, which truncates to 3. Mathf.Lerp clamps its fraction, so the
            // result stays within 0 to count-1.
            int select_index = (int)Mathf.Lerp(0.0f, group_.GetCountOfInfinityDungeonInfo() - 1, 1.0f - scroll_bar_.value);

            // Small scrolls within the same item's range change nothing and do not call the owner.
            if (select_index == select_index_)
            {
                return;
            }

            // The old index must name an item in the list, as set by Init.
            item_ui_list_[select_index_].SetSelect(false);
            item_ui_list_[select_index].SetSelect(true);
            select_index_ = select_index;

            // Tells the owner so its status panel follows the highlighted item.
            owner_.SelectDungeonInfo(item_ui_list_[select_index_].dungeonInfo);
        }

        /// <summary>
        /// 移動通知受け取り
        /// </summary>
        public void OnEventScrollReceive()
        {
            if (!is_event_)
            {
                return;
            }

            int select_index = (int)Mathf.Lerp(0.0f, group_.GetCountOfInfinityDungeonInfo() - 1, 1.0f - scroll_bar_.value);

            if (select_index == select_index_)
            {
                return;
            }

            // During the event only the items' FSM sequences change; the highlight and the owner
            // are left alone.
            item_ui_list_[select_index_].SendEvent("OPEN_END_SEQ");
            item_ui_list_[select_index].SendEvent("OPEN_START_SEQ");
            select_index_ = select_index;
        }
    }
}
