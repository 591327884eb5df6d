namespace OutGame.UI {
    /// <summary>
    /// Header panel that shows how many quests in a group, or in the selected sub-category, are
    /// complete. It shows this as a label and as a row of equal-width segments, plus the group's
    /// reset countdown when the group has a span type. Segments are reused from item_ui_list_ and
    /// cloned from src_item_ui_ on demand, so the list only grows. MoveFrame updates the countdown
    /// each frame until the finish time has expired.
    /// </summary>
    public class Quest_QuestPageProgressListUI : Quest_QuestPageContentUI {
        // ------------------------------------
        // member fields
        // ------------------------------------
        [UnityEngine.SerializeField] UILabel                                  progress_label_            = null;
        [UnityEngine.SerializeField] UIGrid                                   grid_                      = null;
        [UnityEngine.SerializeField] Quest_QuestPageNotifyResetTimeUI         notify_reset_time_ui_      = null;
        [UnityEngine.SerializeField] Quest_QuestPageProgressListItemUI        src_item_ui_               = null;
        [UnityEngine.SerializeField] System.Collections.Generic.List< Quest_QuestPageProgressListItemUI > item_ui_list_ = null;
        [UnityEngine.SerializeField] bool                                     auto_setting_              = false;

        // ------------------------------------
        // member fields
        // ------------------------------------
        string sub_category_ = string.Empty;

        // ------------------------------------
        // member fields
        // ------------------------------------
        Common.QuestInfoGroup group_ = null;

        // ------------------------------------
        // member fields
        [UnityEngine.SerializeField] int      total_width_           = 700;
        [UnityEngine.SerializeField] int      interval_width_        = 5;

        // ------------------------------------
        // method for Quest_QuestPageContentUI
        // ------------------------------------
        public override void Init( Common.QuestInfoGroup group, string sub_category ) {
            // セットアップ
            group_        = group;
            sub_category_ = sub_category;

            {
                notify_reset_time_ui_.SetActive( Common.QuestSpanType.None != group_.questGroupTableData.spanType );
            }

            // 情報を反映
            FillUI();
        }

        public override void UnInit() {
            group_ = null;
        }

        public override void Refresh() {
            // 情報を反映
            FillUI();
        }

        public override void MoveFrame() {
            {
                if( ! group_.isExpiredFinishTime ) {
                    notify_reset_time_ui_.SetRemainingTime( group_.remanigFinishTime );
                }
            }
        }

        public override void SelectSubCategory( string sub_category ) {
            // A repeated selection of the same sub-category is ignored here, since the counts
            // would not change.
            if( sub_category == sub_category_ ) { return; }
            sub_category_ = sub_category;

            // 情報を反映
            FillUI();
        }

        // ------------------------------------
        // method
        // ------------------------------------
        void FillUI() {
            // Groups whose table data does not ask for progress leave the label and segments
            // untouched.
            if( ! group_.questGroupTableData.isShowPrgoress ) { return; }

            if( string.IsNullOrEmpty( sub_category_ ) ) {
                SetProgressCount( group_.GetCountOfQuestInfo(), group_.GetCountOfComplete() );
            } else {
                SetProgressCount( group_.GetCountOfCategoryQuestInfo( sub_category_ ), group_.GetCountOfCompleteByCategory( sub_category_ ) );
            }
        }

        void SetProgressCount( int total_count, int complete_count ) {
            // The label is the group name and the KEY_QUEST_4 text, then complete over total in
            // parentheses. FillUI passes the total first and the complete count second.
            progress_label_.text = string.Format( "{0} ({1}/{2})", string.Format( "{0} {1}", group_.questGroupTableData.name, Common.StringTable.Get( "KEY_QUEST_4" ) ), complete_count, total_count );

            HideAllItemUI();
            {
                // Splits total_width_ among the segments after subtracting the gaps, using integer
                // division. With the defaults 700 and 5 and 4 quests, (700 - 15) / 4 = 171, giving
                // a cell width of 176. With 0 quests the width is 700 and no segment is shown.
                int width = ( total_width_ - interval_width_ * UnityEngine.Mathf.Max( 0, total_count - 1 ) ) / UnityEngine.Mathf.Max( 1, total_count );

                for( int i=0; i<total_count; ++ i ) {
                    Quest_QuestPageProgressListItemUI item_ui = GetItemUI( i );
                    item_ui.SetActive( true );
                    item_ui.SetActiveObj( ( i < complete_count ) );
                    // Segments before complete_count are in the completed state, and only the last
                    // of them is highlighted. For example, 3 of 5 complete turns on segments 0 to
                    // 2 and highlights 2; 0 complete highlights none.
                    item_ui.SetActiveHighlighObj( ( i + 1 ) == complete_count );
                    item_ui.SetWidth( width );
                }

                grid_.cellWidth = width + interval_width_;
                grid_.Reposition();
            }
        }

        void HideAllItemUI() {
            foreach( var v in item_ui_list_ ) {
                v.SetActive( false );
            }
        }

        Quest_QuestPageProgressListItemUI GetItemUI( int index ) {
            // Reuses an existing segment when the index is in range. Otherwise it clones
            // src_item_ui_, parents the clone under the grid without keeping world position, and
            // appends it, so indices must be requested in increasing order, as SetProgressCount
            // does.
            if( index < item_ui_list_.Count ) { return item_ui_list_[ index ]; }
            {
                var v = UnityEngine.GameObject.Instantiate( src_item_ui_ ) as Quest_QuestPageProgressListItemUI;
                {
                    string n = string.Format( "{0}.ItemUI", item_ui_list_.Count );
                    if( 0 < item_ui_list_.Count ) {
                        // The first clone is named "0.ItemUI". Later clones take the last item's
                        // name plus the new count, so a fourth item after one named X becomes "X
                        // 4".
                        n = string.Format( "{0} {1}", item_ui_list_[ item_ui_list_.Count - 1 ].name, item_ui_list_.Count + 1 );
                    }
                    v.gameObject.name = n; // 整理のためにつけている
                }
                v.transform.SetParent( grid_.transform, false );

                item_ui_list_.Add( v );
                return v;
            }
        }
    }
}
