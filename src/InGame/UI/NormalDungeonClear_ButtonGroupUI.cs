/*
 * Controls the button row of the normal dungeon clear popup. Init enables the next-dungeon button
 * only when a following dungeon exists and is unlocked. It also shows a badge if skills, smelting
 * or equipping have something available. MoveFrame then runs a countdown that triggers the popup's
 * next-dungeon action when it expires.
 */
namespace InGame.UI
{
    using Common;
    using UnityEngine;
    using Utility;

    public class NormalDungeonClear_ButtonGroupUI : MonoObject
    {
        [SerializeField]
        private NormalDungeonClearPopupUI popup_ui_;
        [SerializeField]
        private UISprite main_noti_sprite_;
        [SerializeField]
        private UIButton next_dungeon_button_;
        [SerializeField]
        private UILabel wait_time_label_;
        private float timer_;
        private float wait_time_ = 10f;

        /// <summary>
        /// Stops at the first check that returns true; unlike the infinity popup, elixir and quest
        /// state are not checked.
        /// </summary>
        private bool IsNotiable()
        {
            if (AccountInfo<SkillInfoManager>.instance.HasLevelUpable())
            {
                return true;
            }
            if (AccountInfo<ItemInfoManager>.instance.smelter.HasSmeltableInItemList())
            {
                return true;
            }
            if (AccountInfo<ItemInfoManager>.instance.equiper.HasEquipmentItemEquipable())
            {
                return true;
            }
            return false;
        }

        public void Init()
        {
            this.timer_ = 0f;
            this.next_dungeon_button_.isEnabled = false;
            NormalDungeonInfoGroup normalDungeonInfoGroup = AccountInfo<DungeonInfoManager>.instance.normalDungeonInfoGroup;
            if (normalDungeonInfoGroup != null)
            {
                NormalDungeonInfo nextNormalDungeonInfoBySelectedDungeon = normalDungeonInfoGroup.GetNextNormalDungeonInfoBySelectedDungeon();
                // The unlock test uses the focused actor's level; with no normal dungeon group or
                // no next dungeon, the button stays disabled.
                if ((nextNormalDungeonInfoBySelectedDungeon != null) && nextNormalDungeonInfoBySelectedDungeon.IsUnlock(ActorManager.instance.focusActor.level))
                {
                    this.next_dungeon_button_.isEnabled = true;
                }
            }
            this.main_noti_sprite_.SetActive(this.IsNotiable());
        }

        public void MoveFrame()
        {
            // The countdown runs only while the button is enabled, so without an unlocked next
            // dungeon it never advances automatically and the label is not updated.
            if (this.next_dungeon_button_.isEnabled)
            {
                this.timer_ += UnityEngine.Time.deltaTime;
                if (this.timer_ >= this.wait_time_)
                {
                    this.popup_ui_.OnNextDungeonClick();
                }
                // Same display rule as the infinity popup: with 10 seconds and timer_ at 4.6, the
                // label shows 6.
                this.wait_time_label_.text = StringTable.Format("KEY_NORMALDUNGEONCLEAR_5", new object[] { (int) Mathf.Max(0f, (this.wait_time_ - this.timer_) + 1f) });
            }
        }

        public void UnInit()
        {
        }
    }
}
