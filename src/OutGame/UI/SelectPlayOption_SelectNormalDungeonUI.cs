/*
 * Controls the normal dungeon page as a recycled scrolling list. Init takes the account's normal
 * dungeon group, sets the group name, sizes the wrap content, hooks OnInitializeItem and then
 * resets the scroll position. NGUI's wrap content reuses a fixed set of item widgets and asks
 * OnInitializeItem to fill each one for a real index. Refresh and MoveFrame are passed to every
 * item in the inspector list.
 */
namespace OutGame.UI
{
    using UnityEngine;
    using System.Collections.Generic;
    using Common;

    /// <summary>
    /// 一般選択UI
    /// </summary>
    public class SelectPlayOption_SelectNormalDungeonUI : SelectPlayOption_SelectDungeonListItemUI
    {
        [SerializeField]
        private UIScrollView scroll_view_ = null;

        [SerializeField]
        private UIWrapContent wrap_content_ = null;

        [SerializeField]
        private UILabel dungeon_group_name_label_ = null;

        [SerializeField]
        private List<SelectNormalDungeon_ItemUI> item_ui_list_ = null;

        [SerializeField]
        private bool auto_setting_ = false;

        private NormalDungeonInfoGroup group_ = null;

        /// <summary>
        /// ダンジョンタイプ
        /// </summary>
        public override DungeonType dungeonType { get { return DungeonType.Normal; } }

        /// <summary>
        /// 初期化
        /// </summary>
        public override void Init()
        {
            group_ = AccountInfo<DungeonInfoManager>.instance.normalDungeonInfoGroup;

            dungeon_group_name_label_.text = group_.name;

            // ラップコンテントの還元数を設定
            wrap_content_.maxIndex = Mathf.Max(1, group_.GetCountOfNormalDungeonInfo() - 1);

            // 初期化処理
            wrap_content_.onInitializeItem = OnInitializeItem;

            // Runs after onInitializeItem is assigned above, since laying out the wrap content
            // fills items through that callback.
            ResetPosition();
        }

        /// <summary>
        /// 解放
        /// </summary>
        public override void UnInit()
        {
            group_ = null;
        }

        /// <summary>
        /// 再設定
        /// </summary>
        public override void Refresh()
        {
            foreach (SelectNormalDungeon_ItemUI item_ui in item_ui_list_)
            {
                item_ui.Refresh();
            }
        }

        /// <summary>
        /// 動作
        /// </summary>
        public override void MoveFrame()
        {
            foreach (SelectNormalDungeon_ItemUI item_ui in item_ui_list_)
            {
                item_ui.MoveFrame();
            }
        }

        /// <summary>
        /// スクロールビューアイテム初期化処理
        /// </summary>
        private void OnInitializeItem(GameObject go, int wrap_index, int real_index)
        {
            // Pool slots that have no matching item component in the list are ignored.
            if (wrap_index >= item_ui_list_.Count)
            {
                return;
            }

            // Real indexes run up to maxIndex, which Init sets to max(1, count-1). With 5 dungeons
            // that is 4. With 1 or 0 dungeons, index 1 still arrives and takes the else branch.
            if (real_index < group_.GetCountOfNormalDungeonInfo())
            {
                item_ui_list_[wrap_index].SetActive(true);
                item_ui_list_[wrap_index].Init(group_.name, group_.GetNormalDungeonInfoByIndex(real_index));
            }
            else
            {
                // Indexes past the dungeon count release and hide their item.
                item_ui_list_[wrap_index].UnInit();
                item_ui_list_[wrap_index].SetActive(false);
            }
        }

        /// <summary>
        /// ポジション再調整
        /// </summary>
        private void ResetPosition()
        {
            scroll_view_.DisableSpring();
            // Returns the content to its origin after stopping any spring motion.
            scroll_view_.MoveRelative(-scroll_view_.transform.localPosition);
            // Orders the children by name, then wraps them into place for the current position.
            wrap_content_.SortAlphabetically();
            wrap_content_.WrapContent();
        }
    }
}
