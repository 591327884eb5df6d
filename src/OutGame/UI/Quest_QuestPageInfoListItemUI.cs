namespace OutGame.UI {
    /// <summary>
    /// One row of the quest info list. Init writes the quest's fixed text and rewards, then FillUI
    /// sets the state parts. Refresh redoes FillUI from the same QuestInfo, so changes in its flags
    /// show up. Clicking the gain button passes this row's quest to the owner page's listener.
    /// </summary>
    public class Quest_QuestPageInfoListItemUI : Utility.MonoObject {
        // ------------------------------------
        // member fields
        // ------------------------------------
        [UnityEngine.SerializeField] QuestPageUI                                 owner_            = null;

        [UnityEngine.SerializeField] UnityEngine.GameObject                      button_obj_       = null;
        [UnityEngine.SerializeField] UnityEngine.GameObject                      clear_obj_        = null;
        [UnityEngine.SerializeField] Quest_QuestPageInfoListItemInfoUI           info_ui_          = null;
        [UnityEngine.SerializeField] Quest_QuestPageInfoListItemProgressUI       progress_ui_      = null;
        [UnityEngine.SerializeField] Quest_QuestPageInfoListItemRewardListUI     reward_list_ui_   = null;

        // ------------------------------------
        // member fields
        // ------------------------------------
        Common.QuestInfo info_ = null;

        // ------------------------------------
        // method
        // ------------------------------------
        public void Init( Common.QuestInfo info ) {
            info_ = info;
            {
                info_ui_.SetName( info_.questTableData.name );

                info_ui_.SetDescription( info_.questTableData.description );

                reward_list_ui_.Init( info );

                FillUI();
            }
        }

        public void UnInit() {
            reward_list_ui_.UnInit();

            info_ = null;
        }

        public void Refresh() {
            FillUI();
        }

        public void MoveFrame() {
        }

        // ------------------------------------
        // method
        // ------------------------------------
        void FillUI() {
            // A row that was never initialized, or was released by UnInit, holds no quest, so
            // Refresh leaves it as it is.
            if( null == info_ ) { return; }

            // There are three states. A quest not yet gained and not complete shows progress only.
            // One not gained but complete also shows the gain button. A gained quest hides
            // progress and the button and shows the clear mark.
            if( ! info_.isGainedReward ) {
                progress_ui_.SetActive( true );
                progress_ui_.SetProgressCount( info_.achieveCount, info_.achieveMaxCount );
                progress_ui_.SetProgressRate( info_.achieveRate );

                button_obj_.SetActive( info_.isComplete );
                clear_obj_.SetActive( false );
            } else {
                progress_ui_.SetActive( false );

                button_obj_.SetActive( false );
                clear_obj_.SetActive( true );
            }
        }

        // ------------------------------------
        // method for UnityEngine
        // ------------------------------------
        public void OnGainRewardClick() {
            // The listener is set by QuestPageUI.Active and cleared by Deactive, so a click only
            // reaches it while the quest page is active.
            owner_.listener.OnGainReward( info_ );
        }
    }
}
