/*
 * Displays one tower floor in the infinity dungeon list: its name, a selection highlight, and a
 * tower texture tinted by one of four state objects. Init stores the info and the shared infinity
 * dungeon group, and Refresh applies the state again after progress changes. After each
 * ApplySetting, exactly one of the four setting objects is active. SendEvent lets the list drive
 * this item's own FSM sequences.
 */
namespace OutGame.UI
{
    using UnityEngine;
    using Common;
    using Utility;
    using HutongGames.PlayMaker;

    /// <summary>
    /// 無限ダンジョン情報アイテムUI
    /// </summary>
    public class SelectInfinityDungeon_InfoListItemUI : MonoObject
    {
        [SerializeField]
        private SelectPlayOption_SelectInifinityDungeonUI owner_ = null;

        [SerializeField]
        private UILabel name_label_ = null;

        [SerializeField]
        private UIWidget select_widget_ = null;

        [SerializeField]
        private UITexture tower_texture_ = null;

        [SerializeField]
        private SelectInfinityDungeon_InfoListItemSettingUI default_ui_ = null;

        [SerializeField]
        private SelectInfinityDungeon_InfoListItemSettingUI cleared_ui_ = null;

        [SerializeField]
        private SelectInfinityDungeon_InfoListItemSettingUI not_clear_ui_ = null;

        [SerializeField]
        private SelectInfinityDungeon_InfoListItemSettingUI sweep_cleared_ui_ = null;

        [SerializeField]
        private PlayMakerFSM fsm_ = null;

        private InfinityDungeonInfo info_ = null;

        private InfinityDungeonInfoGroup group_ = null;

        /// <summary>
        /// Exposed so the list can pass this item's info to the owner when the item becomes
        /// selected.
        /// </summary>
        public InfinityDungeonInfo dungeonInfo { get { return info_; } }

        /// <summary>
        /// 初期化
        /// </summary>
        public void Init(InfinityDungeonInfo info)
        {
            info_ = info;
            group_ = AccountInfo<DungeonInfoManager>.instance.infinityDungeonInfoGroup;

            name_label_.text = info_.name;

            ApplySetting();
        }

        /// <summary>
        /// 終了
        /// </summary>
        public void UnInit()
        {
            // After UnInit, ApplySetting falls back to the default look because info_ is null.
            info_ = null;
        }

        /// <summary>
        /// データ更新
        /// </summary>
        public void Refresh()
        {
            ApplySetting();
        }

        /// <summary>
        /// 選択状態にするかどうか
        /// </summary>
        public void SetSelect(bool selected)
        {
            select_widget_.SetActive(selected);
        }

        /// <summary>
        /// イベント送信
        /// </summary>
        public void SendEvent(string event_name)
        {
            fsm_.SendEvent(event_name);
        }

        /// <summary>
        /// 見た目設定
        /// </summary>
        private void ApplySetting()
        {
            // All four are hidden first so that the chosen one ends up as the only active setting.
            HideSettingAll();

            SelectInfinityDungeon_InfoListItemSettingUI setting_ui = default_ui_;

            if (info_ != null)
            {
                // Unlocked and cleared picks cleared_ui_ when the group reports isSweepClearable
                // and sweep_cleared_ui_ otherwise. Locked picks not_clear_ui_. Unlocked but not
                // cleared, or no info at all, keeps default_ui_.
                if (info_.IsUnlock() && info_.isClear)
                {
                    setting_ui = group_.isSweepClearable ? cleared_ui_ : sweep_cleared_ui_;
                }
                else if (!info_.IsUnlock())
                {
                    setting_ui = not_clear_ui_;
                }
            }

            setting_ui.SetActive(true);
            // The chosen setting's color is applied to the tower texture, so the tint matches the
            // active state object.
            setting_ui.Apply(tower_texture_);
        }

        /// <summary>
        /// 全設定のUI非表示
        /// </summary>
        private void HideSettingAll()
        {
            default_ui_.SetActive(false);
            cleared_ui_.SetActive(false);
            not_clear_ui_.SetActive(false);
            sweep_cleared_ui_.SetActive(false);
        }
    }
}
