namespace OutGame.UI {
    /// <summary>
    /// Quest page for one quest group, built from up to three content panels stacked in a UITable:
    /// sub-category tabs, a progress header and the quest list. Init picks the first category as
    /// the default sub-category, activates only the panels that apply, and initializes them with
    /// the group and that sub-category. Every later call, including SelectSubCategory from a
    /// sub-category tab, is fanned out to the same active panels.
    /// </summary>
    public class Quest_QuestPageUI : Common.UI.UITabPage {
        // ------------------------------------
        // member fields
        // ------------------------------------
        [UnityEngine.SerializeField] UITable                       table_                   = null;
        [UnityEngine.SerializeField] Quest_QuestPageSubCategoryListUI sub_category_list_ui_ = null;
        [UnityEngine.SerializeField] Quest_QuestPageProgressListUI progress_list_ui_        = null;
        [UnityEngine.SerializeField] Quest_QuestPageInfoListUI     info_list_ui_            = null;

        // ------------------------------------
        // member fields
        // ------------------------------------
        System.Collections.Generic.List< Quest_QuestPageContentUI > active_content_ui_list_ = new System.Collections.Generic.List< Quest_QuestPageContentUI >();
        string                 selected_sub_category_ = string.Empty;

        // ------------------------------------
        // member fields
        // ------------------------------------
        Common.QuestInfoGroup  group_                 = null;

        // ------------------------------------
        // method
        // ------------------------------------
        public void Init( Common.QuestInfoGroup group ) {
            group_ = group;
            {
                ResetDefaultSubCategory();

                {
                    active_content_ui_list_.Clear();

                    // The sub-category tabs appear only when the group has at least one category,
                    // because ResetDefaultSubCategory leaves the selection empty otherwise. An
                    // empty selection makes the other panels use the whole group.
                    sub_category_list_ui_.SetActive( ( ! string.IsNullOrEmpty( selected_sub_category_ ) ) );
                    if( sub_category_list_ui_.activeSelf ) { active_content_ui_list_.Add( sub_category_list_ui_ ); }

                    progress_list_ui_.SetActive( group_.questGroupTableData.isShowPrgoress );
                    if( progress_list_ui_.activeSelf ) { active_content_ui_list_.Add( progress_list_ui_ ); }

                    info_list_ui_.SetActive( true );
                    active_content_ui_list_.Add( info_list_ui_ );

                    foreach( var v in active_content_ui_list_ ) {
                        v.Init( group_, selected_sub_category_ );
                    }

                    // The table is repositioned after all panels are set up, so it lays out only
                    // the panels that ended up active.
                    table_.Reposition();
                }
            }
        }

        public override void UnInit() {
            // Only the panels that were active are released. The list is then cleared so a later
            // Init starts from nothing.
            foreach( var v in active_content_ui_list_ ) {
                v.UnInit();
            }
            active_content_ui_list_.Clear();
            selected_sub_category_ = string.Empty;

            group_ = null;
        }

        public override void OnRefreshInfo() {
            foreach( var v in active_content_ui_list_ ) {
                v.Refresh();
            }
        }

        public override void OnUpdate() {
            foreach( var v in active_content_ui_list_ ) {
                v.MoveFrame();
            }
        }

        public void SelectSubCategory( string sub_category ) {
            selected_sub_category_ = sub_category;

            foreach( var v in active_content_ui_list_ ) {
                v.SelectSubCategory( selected_sub_category_ );
            }
        }

        private void ResetDefaultSubCategory() {
            selected_sub_category_ = string.Empty;
            var categories = group_.GetCategoryList();
            if( 0 < categories.Count ) { selected_sub_category_ = categories[ 0 ]; }
        }
    }
}
