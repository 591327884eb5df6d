namespace OutGame.UI {
    /// <summary>
    /// Builds the quest tab strip: the avatar achievement level tab plus one tab per
    /// always-unlocked quest group from the account-wide quest manager. It moves the selected
    /// toggle when the group selection changes. Refresh and MoveFrame forward to every tab, hidden
    /// ones included.
    /// </summary>
    public class Quest_TabListUI : Utility.MonoObject {
        // ------------------------------------
        // member fields
        // ------------------------------------
        [UnityEngine.SerializeField] UIGrid                          grid_                         = null;
        [UnityEngine.SerializeField] Quest_AvatarAchievementLevelTabUI avatar_achievement_level_tab_ui_ = null;

        [UnityEngine.SerializeField] System.Collections.Generic.List< Quest_QuestTabUI > tab_ui_list_ = null;
        [UnityEngine.SerializeField] bool                            auto_setting_                 = false;

        // ------------------------------------
        // member fields
        // ------------------------------------
        Common.QuestInfoGroup group_ = null;

        // ------------------------------------
        // method
        // ------------------------------------
        public void Init( Common.QuestInfoGroup group ) {
            group_ = group;
            {
                avatar_achievement_level_tab_ui_.Init();

                // アイテム情報初期化
                for( int i=0; i<tab_ui_list_.Count; ++ i ) {
                    tab_ui_list_[ i ].SetActive( false );
                    // Tabs are filled in order, one per always-unlocked group, and the rest are
                    // hidden. Groups beyond the tab slot count get no tab.
                    if( i < Common.AccountInfo< Common.QuestInfoManager >.instance.GetCountOfAlwaysUnlockQuestInfoGroup() ) {
                        tab_ui_list_[ i ].SetActive( true );
                        tab_ui_list_[ i ].Init( Common.AccountInfo< Common.QuestInfoManager >.instance.GetAlwaysUnlockQuestInfoGroupByIndex( i ) );
                    }
                }

                // The grid is repositioned before selecting, so the layout reflects the shown
                // tabs; selecting afterwards only sets toggles.
                grid_.Reposition();

                // 選択初期化
                CheckSelectedTab( group_ );
            }
        }

        public void UnInit() {
            // 落とすだけ
            avatar_achievement_level_tab_ui_.UnInit();
            foreach( var v in tab_ui_list_ ) {
                v.UnInit();
            }

            group_ = null;
        }

        public void Refresh() {
            avatar_achievement_level_tab_ui_.Refresh();
            foreach( var v in tab_ui_list_ ) {
                v.Refresh();
            }
        }

        public void MoveFrame() {
            avatar_achievement_level_tab_ui_.MoveFrame();
            foreach( var v in tab_ui_list_ ) {
                v.MoveFrame();
            }
        }

        public void CheckSelectedTab( Common.QuestInfoGroup group ) {
            group_ = group;
            {
                // Each tab decides for itself: the avatar tab is on for a null group, and each
                // quest tab is on when the groupID matches. When the selected group has a shown
                // tab, exactly one tab ends up on.
                avatar_achievement_level_tab_ui_.SelectTabByInfoGroup( group );
                foreach( var v in tab_ui_list_ ) {
                    v.SelectTabByInfoGroup( group );
                }
            }
        }
    }
}
