namespace OutGame.UI {
    /// <summary>
    /// Fills a fixed set of reward slots from a quest's table data, showing one slot per reward in
    /// order and hiding the rest. Rewards beyond the slot count are not shown.
    /// </summary>
    public class Quest_QuestPageInfoListItemRewardListUI : Utility.MonoObject {
        // ------------------------------------
        // member fields
        // ------------------------------------
        [UnityEngine.SerializeField] UIGrid                         grid_            = null;
        [UnityEngine.SerializeField] System.Collections.Generic.List< Slot_RewardUI > reward_ui_list_ = null;
        [UnityEngine.SerializeField] bool                           auto_setting_    = false;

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
                // アイテム情報初期化
                for( int i=0; i<reward_ui_list_.Count; ++ i ) {
                    // Each slot is hidden first so a slot filled for a previous quest goes dark
                    // when this quest has fewer rewards.
                    reward_ui_list_[ i ].SetActive( false );
                    if( i < info_.questTableData.GetCountOfRewardData() ) {
                        reward_ui_list_[ i ].SetActive( true );
                        reward_ui_list_[ i ].SetRewardData( info_.questTableData.GetRewardDataByIndex( i ) );
                    }
                }

                // The grid is repositioned after the show and hide pass so its layout reflects
                // which slots are now active.
                grid_.Reposition();
            }
        }

        public void UnInit() {
            info_ = null;
        }
    }
}
