namespace OutGame.UI {
    /// <summary>
    /// Fills a fixed set of ability row slots from one achievement level's table data. Slots are
    /// shown in order for as many abilities as the data holds and the rest are hidden. Abilities
    /// beyond the slot count are not shown.
    /// </summary>
    public class Quest_LevelInfoListItemAbilityListUI : Utility.MonoObject {
        // ------------------------------------
        // member fields
        // ------------------------------------
        [UnityEngine.SerializeField] UIGrid                                  grid_              = null;
        [UnityEngine.SerializeField] System.Collections.Generic.List< Quest_LevelInfoListItemAbilityListItemUI > item_ui_list_ = null;

        [UnityEngine.SerializeField] bool                                    auto_setting_      = false;

        // ------------------------------------
        // member fields
        // ------------------------------------
        Common.AvatarAchievementLevelTableData data_ = null;

        // ------------------------------------
        // method
        // ------------------------------------
        public void Init( Common.AvatarAchievementLevelTableData data ) {
            data_ = data;
            {
                // アイテム情報初期化
                for( int i=0; i<item_ui_list_.Count; ++ i ) {
                    // Each slot is hidden first so a slot filled by earlier data goes dark. For
                    // example, with 4 slots and 2 abilities, slots 0 and 1 are filled and slots 2
                    // and 3 stay hidden.
                    item_ui_list_[ i ].SetActive( false );
                    if( i < data_.GetCountOfAbilityData() ) {
                        item_ui_list_[ i ].SetActive( true );
                        item_ui_list_[ i ].SetAbilityData( data_.GetAbilityDataByIndex( i ) );
                    }
                }
            }
        }

        public void UnInit() {
            data_ = null;
        }
    }
}
