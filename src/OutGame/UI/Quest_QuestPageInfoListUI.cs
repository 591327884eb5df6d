namespace OutGame.UI {
    /// <summary>
    /// Scrolling list of the quests in one group, optionally narrowed to a sub-category. Each
    /// FillUI rebuilds info_list_ from the group, drops quests that are not showable and sorts the
    /// rest. It then resets a UIWrapContent, whose recycled rows are filled through
    /// OnInitializeItem. item_ui_list_ holds the row objects by wrap index, and non-positive real
    /// indices stand for positions in info_list_.
    /// </summary>
    public class Quest_QuestPageInfoListUI : Quest_QuestPageContentUI {
        // ------------------------------------
        // member fields
        // ------------------------------------
        [UnityEngine.SerializeField] UIScrollView scroll_view_ = null;
        [UnityEngine.SerializeField] UIWrapContent wrap_content_ = null;
        [UnityEngine.SerializeField] System.Collections.Generic.List< Quest_QuestPageInfoListItemUI > item_ui_list_ = null;
        [UnityEngine.SerializeField] bool auto_setting_ = false;

        // ------------------------------------
        // member fields
        // ------------------------------------
        string sub_category_                                  = string.Empty;
        System.Collections.Generic.List< Common.QuestInfo > info_list_ = new System.Collections.Generic.List< Common.QuestInfo >();

        // ------------------------------------
        // member fields
        // ------------------------------------
        Common.QuestInfoGroup group_                = null;

        // ------------------------------------
        // member fields
        // ------------------------------------
        int                   max_scroll_count_     = 0;

        // ------------------------------------
        // method for Quest_QuestPageContentUI
        // ------------------------------------
        public override void Init( Common.QuestInfoGroup group, string sub_category ) {
            // セットアップ
            group_        = group;
            sub_category_ = sub_category;

            // 情報を取得
            RefreshInfoList();

            // 情報を反映
            FillUI();
        }

        public override void UnInit() {
            sub_category_ = string.Empty;
            group_ = null;
        }

        public override void Refresh() {
            // 情報を反映
            FillUI();
        }

        public override void MoveFrame() {
            foreach( var v in item_ui_list_ ) {
                v.MoveFrame();
            }
        }

        public override void SelectSubCategory( string sub_category ) {
            sub_category_ = sub_category;

            // 情報を反映
            FillUI();
        }

        // ------------------------------------
        // method
        // ------------------------------------
        void FillUI() {
            // 情報を取得
            RefreshInfoList();

            // 情報を反映
            max_scroll_count_ = UnityEngine.Mathf.Max( 0, info_list_.Count - 1 );
            // max_scroll_count_ is the last array index, and minIndex is its negation, capped at
            // -1. For example, 5 quests give 4 and -4, while 0 or 1 quests give 0 and -1.
            wrap_content_.minIndex = UnityEngine.Mathf.Min( -1, -max_scroll_count_ );
            wrap_content_.onInitializeItem = OnInitializeItem;

            // スクロールをリセット
            ResetPosition();
        }

        void OnInitializeItem( UnityEngine.GameObject go, int wrap_index, int real_index ) {
            // Real index 0 is the first quest and -1 the second. A row is filled only when its
            // wrap index is within max_scroll_count_ and the mapped index lies inside info_list_;
            // otherwise it is released and hidden. With 1 quest, real index -1 maps to array index
            // 1, so that row is hidden.
            int real_index_to_array_index = ( -real_index );
            if( wrap_index <= max_scroll_count_ && real_index_to_array_index < info_list_.Count ) {
                item_ui_list_[ wrap_index ].SetActive( true );
                item_ui_list_[ wrap_index ].Init( info_list_[ real_index_to_array_index ] );
            } else {
                item_ui_list_[ wrap_index ].UnInit();
                item_ui_list_[ wrap_index ].SetActive( false );
            }
        }

        void ResetPosition() {
            scroll_view_.DisableSpring();
            // Moves the scroll view back by its current local position, with the spring disabled
            // so the jump is immediate. The rows are then sorted by name and wrapped again for the
            // new list.
            scroll_view_.MoveRelative( ( - scroll_view_.transform.localPosition ) );
            wrap_content_.SortAlphabetically();
            wrap_content_.WrapContent();
        }

        void RefreshInfoList() {
            info_list_.Clear();
            {
                if( string.IsNullOrEmpty( sub_category_ ) ) {
                    for( int i=0; i<group_.GetCountOfQuestInfo(); ++ i ) {
                        info_list_.Add( group_.GetQuestInfoByIndex( i ) );
                    }
                } else {
                    for( int i=0; i<group_.GetCountOfCategoryQuestInfo( sub_category_ ); ++ i ) {
                        info_list_.Add( group_.GetQuestInfoByCategoryAndIndex( sub_category_, i ) );
                    }
                }

                // 表示する情報だけに調整
                info_list_.RemoveAll( ( v ) => {
                    return ! v.isShowable; // NOTE: 受け取っていないもの（グループによって制御）
                });

                // ソート
                info_list_.Sort( ( lhs, rhs ) => {
                    int result;

                    result = lhs.isGainedReward.CompareTo( rhs.isGainedReward );
                    if( 0 != result ) { return         result; }

                    result = lhs.isComplete.CompareTo( rhs.isComplete );
                    if( 0 != result ) { return -1 * result; }

                    return lhs.questID.CompareTo( rhs.questID );
                });
            }
        }
    }
}
