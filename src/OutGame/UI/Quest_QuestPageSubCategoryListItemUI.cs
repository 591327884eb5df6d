namespace OutGame.UI {
    /// <summary>
    /// One sub-category tab of a quest group. Init labels it from the string table and FillUI shows
    /// its notification mark when the group has a gainable reward in that sub-category. Clicking
    /// the tab asks the owning quest page to select its sub-category, and that page forwards the
    /// choice to all active content panels.
    /// </summary>
    public class Quest_QuestPageSubCategoryListItemUI : Utility.MonoObject {
        // ------------------------------------
        // member fields
        // ------------------------------------
        [UnityEngine.SerializeField] Quest_QuestPageUI owner_ = null;

        // ------------------------------------
        // member fields
        // ------------------------------------
        [UnityEngine.SerializeField] UnityEngine.GameObject    notification_obj_        = null;
        [UnityEngine.SerializeField] System.Collections.Generic.List< UILabel > sub_category_name_label_list_ = null;
        [UnityEngine.SerializeField] Common.UI.UIToggleObjects toggle_objects_          = null;

        // ------------------------------------
        // member fields
        // ------------------------------------
        Common.QuestInfoGroup group_        = null;
        string                sub_category_ = string.Empty;

        // ------------------------------------
        // method
        // ------------------------------------
        public void Init( Common.QuestInfoGroup group, string sub_category ) {
            group_        = group;
            sub_category_ = sub_category;

            // ★sub_category_から名称を作る（暫定仕様：キー名変更できないように）
            {
                foreach( var v in sub_category_name_label_list_ ) {
                    // The key is KEY_QUEST_CATEGORY_ followed by the sub-category itself, so
                    // sub-category X looks up KEY_QUEST_CATEGORY_X. Each sub-category needs a
                    // matching string-table entry.
                    string n = Common.StringTable.Get( string.Format( "KEY_QUEST_CATEGORY_{0}", sub_category_ ) );

                    v.text = v.text = n;
                }
            }

            // 情報を反映
            FillUI();
        }

        public void UnInit() {
            group_        = null;
            sub_category_ = string.Empty;
        }

        public void Refresh() {
            // 情報を反映
            FillUI();
        }

        public void MoveFrame() {
        }

        // ------------------------------------
        // method
        // ------------------------------------
        public void SelectTabBySubCategory( string sub_category ) {
            // The toggle is on only for the tab whose sub-category string equals the selection.
            toggle_objects_.Set( sub_category_ == sub_category );
        }

        // ------------------------------------
        // method
        // ------------------------------------
        void FillUI() {
            // Guards Refresh on a tab that was never initialized or has been released.
            if( null == group_ ) { return; }
            notification_obj_.SetActive( group_.HasGainableBySubCategory( sub_category_ ) );
        }

        // ------------------------------------
        // method for UnityEngine
        // ------------------------------------
        public void OnSelectSubCategoryClick() {
            owner_.SelectSubCategory( sub_category_ );
        }
    }
}
