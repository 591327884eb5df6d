namespace OutGame.UI {
    /// <summary>
    /// One tab in the quest tab strip, bound to a quest group. It labels itself with the group's
    /// name and shows a notification mark when the group has any gainable reward. Its toggle is on
    /// when the selected group has the same groupID, and a click asks the owner page to select its
    /// group.
    /// </summary>
    public class Quest_QuestTabUI : Utility.MonoObject {
        // ------------------------------------
        // member fields
        // ------------------------------------
        [UnityEngine.SerializeField] QuestPageUI               owner_             = null;
        [UnityEngine.SerializeField] UnityEngine.GameObject    notification_obj_  = null;
        [UnityEngine.SerializeField] System.Collections.Generic.List< UILabel > category_name_label_list_ = null;
        [UnityEngine.SerializeField] Common.UI.UIToggleObjects toggle_objects_    = null;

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
                // カテゴリ名を変更
                foreach( var v in category_name_label_list_ ) {
                    v.text = group_.questGroupTableData.name;
                }

                // 情報を反映
                FillUI();
            }
        }

        public void UnInit() {
            group_ = null;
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
        void FillUI() {
            // Guards Refresh on a hidden tab that never got a group.
            if( null == group_ ) { return; }
            {
                notification_obj_.SetActive( group_.HasGainable() );
            }
        }

        // ------------------------------------
        // method
        // ------------------------------------
        public void SelectTabByInfoGroup( Common.QuestInfoGroup group ) {
            // A tab that was never initialized keeps its toggle as it is. Otherwise a null
            // selection, which stands for the avatar achievement level tab, turns this tab off.
            // Groups are matched by groupID, not by reference.
            if( null == group_ ) { return; }
            toggle_objects_.Set( null != group && group.groupID == group_.groupID );
        }

        // ------------------------------------
        // method for UnityEngine
        // ------------------------------------
        public void OnSelectedGroupInfoClick() {
            owner_.SelectQuestInfoGroup( group_ );
        }
    }
}
