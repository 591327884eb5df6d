/*
 * Fills the entry panel for one elite dungeon: the ticket count, a limit line, and a clear button
 * that is usable only once every clear grade type is achieved. SetInfo keeps the info so the two
 * click handlers can later forward its dungeon ID to the owning page's listener. Both handlers
 * therefore need SetInfo to have run first.
 */
namespace OutGame.UI
{
    using UnityEngine;
    using Common;
    using Utility;

    /// <summary>
    /// 入場情報UI
    /// </summary>
    public class SelectEliteDungeon_StatusEnterInfoUI : MonoObject
    {
        [SerializeField]
        private SelectPlayOptionPageUI owner_ = null;

        [SerializeField]
        private UILabel max_clear_type_label_ = null;

        [SerializeField]
        private UILabel enter_count_label_ = null;

        [SerializeField]
        private UIButton clear_button_ = null;

        [SerializeField]
        private UITable clear_button_table_ = null;

        [SerializeField]
        private Common.UI.PriceUI price_ui_ = null;

        private EliteDungeonInfo info_ = null;

        /// <summary>
        /// データ設定
        /// </summary>
        public void SetInfo(EliteDungeonInfo info)
        {
            info_ = info;

            SetEnterCount(info.totalTicketCount);
            SetMaxClearType(3);

            // All covers every grade type at once, so a partly cleared dungeon keeps the button
            // disabled and the price hidden.
            if (info_.IsAchieveByClearGradeType(EliteDungeonClearGradeType.All))
            {
                // The button's visual state and its isEnabled flag are set together so its look
                // matches whether clicks are accepted.
                clear_button_.SetState(UIButtonColor.State.Normal, true);
                clear_button_.isEnabled = true;
                price_ui_.SetActive(true);
                // The stored clear price type is converted to the price widget's own type before
                // the cost is shown.
                price_ui_.SetPrice(info.eliteDungeonData.clearPriceType.ToPriceType(), info.eliteDungeonData.clearPrice);
            }
            else
            {
                clear_button_.SetState(UIButtonColor.State.Disabled, true);
                clear_button_.isEnabled = false;
                price_ui_.SetActive(false);
            }

            // Runs after the price widget is shown or hidden so the table lays out its children
            // for the current set.
            clear_button_table_.Reposition();
        }

        /// <summary>
        /// 入場回数
        /// </summary>
        public void SetEnterCount(int enter_count)
        {
            // Produces the localized label text, a colon, then the count, for example "<label> :
            // 5".
            enter_count_label_.text = string.Format("{0} : {1}", StringTable.Get("KEY_SELECTPLAYOPTION_9"), enter_count);
        }

        /// <summary>
        /// 突破限界数
        /// </summary>
        public void SetMaxClearType(int max_clear_type_count)
        {
            max_clear_type_label_.text = StringTable.Format("KEY_SELECTPLAYOPTION_11", new object[] { max_clear_type_count });
        }

        /// <summary>
        /// クリアクリック
        /// </summary>
        public void OnClearClick()
        {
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
