namespace OutGame.UI {
    /// <summary>
    /// Switches the quest screen's body between a quest page and the avatar achievement level page,
    /// based on the selected quest info group. A group shows the quest page for that group, and
    /// null shows the avatar page. current_page_ui_ remembers which page is live, so Refresh and
    /// MoveFrame reach only that page. Both do nothing until Init or CheckSelectedPage has picked a
    /// page.
    /// </summary>
    public class Quest_PageListUI : Utility.MonoObject {
        // ------------------------------------
        // member fields
        // ------------------------------------
        [UnityEngine.SerializeField] Quest_QuestPageUI                  quest_page_ui_                  = null;
        [UnityEngine.SerializeField] Quest_AvatarAchievementLevelPageUI avatar_achievement_level_page_ui_ = null;

        // ------------------------------------
        // member fields
        // ------------------------------------
        Common.UI.UITabPage current_page_ui_ = null;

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
                // ページを切り替え
                CheckSelectedPage( group_ );
            }
        }

        public void UnInit() {
            // 落とすだけ
            quest_page_ui_.UnInit();
            avatar_achievement_level_page_ui_.UnInit();

            current_page_ui_ = null;
            group_           = null;
        }

        public void Refresh() {
            // 更新
            if( null != current_page_ui_ ) { current_page_ui_.OnRefreshInfo(); }
        }

        public void MoveFrame() {
            // 更新
            if( null != current_page_ui_ ) { current_page_ui_.OnUpdate(); }
        }

        public void CheckSelectedPage( Common.QuestInfoGroup group ) {
            group_ = group;

            if( null != group_ ) {
                // The page being left is uninitialized before it is hidden. The page being shown
                // is activated before its Init runs.
                avatar_achievement_level_page_ui_.UnInit();
                avatar_achievement_level_page_ui_.SetActive( false );

                quest_page_ui_.SetActive( true );
                quest_page_ui_.Init( group_ );

                current_page_ui_ = quest_page_ui_;
            } else {
                quest_page_ui_.UnInit();
                quest_page_ui_.SetActive( false );

                avatar_achievement_level_page_ui_.SetActive( true );
                avatar_achievement_level_page_ui_.Init();

                current_page_ui_ = avatar_achievement_level_page_ui_;
            }
        }
    }
}
