namespace OutGame.UI {
    /// <summary>
    /// Content panel that shows one tab per sub-category of a quest group and keeps the tab for the
    /// selected sub-category toggled on. Init fills the fixed tab slots from the group's category
    /// list in order, hides the slots beyond it, and then applies the starting selection. Later
    /// selections only move the toggles.
    /// </summary>
    public class Quest_QuestPageSubCategoryListUI : Quest_QuestPageContentUI {
        // ------------------------------------
        // member fields
        // ------------------------------------
        [UnityEngine.SerializeField] System.Collections.Generic.List< Quest_QuestPageSubCategoryListItemUI > item_ui_list_ = null;
        [UnityEngine.SerializeField] bool                                                       auto_setting_ = false;

        // ------------------------------------
        // member fields
        // ------------------------------------
        Common.QuestInfoGroup group_        = null;
        string                sub_category_ = string.Empty;

        // ------------------------------------
        // method for Quest_QuestPageContentUI
        // ------------------------------------
        public override void Init( Common.QuestInfoGroup group, string sub_category ) {
            group_        = group;
            sub_category_ = sub_category;

            // リストを初期化
            {
                System.Collections.Generic.List< string > categories = group_.GetCategoryList();

                // Categories beyond the slot count get no tab. For example, with 3 slots and 2
                // categories, slots 0 and 1 are initialized and slot 2 stays hidden.
                for( int i=0; i<item_ui_list_.Count; ++ i ) {
                    item_ui_list_[ i ].SetActive( false );
                    if( i < categories.Count ) {
                        item_ui_list_[ i ].SetActive( true );
                        item_ui_list_[ i ].Init( group_, categories[ i ] );
                    }
                }
            }

            SelectSubCategory( sub_category_ );
        }

        public override void UnInit() {
            // Releases every slot, including hidden ones that were never initialized; for those,
            // UnInit only clears fields.
            foreach( var v in item_ui_list_ ) {
                v.UnInit();
            }

            group_        = null;
            sub_category_ = string.Empty;
        }

        public override void Refresh() {
            // Refresh on an unused slot does nothing, because its FillUI returns on a null group.
            foreach( var v in item_ui_list_ ) {
                v.Refresh();
            }
        }

        public override void MoveFrame() {
            foreach( var v in item_ui_list_ ) {
                v.MoveFrame();
            }
        }

        public override void SelectSubCategory( string sub_category ) {
            sub_category_ = sub_category;

            // リストを初期化
            foreach( var v in item_ui_list_ ) {
                v.SelectTabBySubCategory( sub_category_ );
            }
        }
    }
}
