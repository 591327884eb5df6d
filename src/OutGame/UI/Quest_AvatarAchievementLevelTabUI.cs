namespace OutGame.UI {
    /// <summary>
    /// Tab that stands for the avatar achievement level page in the quest tab strip. Its toggle is
    /// on exactly when the selected group is null, and FillUI always hides its notification mark.
    /// Clicking it asks the owner page to select a null group.
    /// </summary>
    public class Quest_AvatarAchievementLevelTabUI : Utility.MonoObject {
        // ------------------------------------
        // member fields
        // ------------------------------------
        [UnityEngine.SerializeField] QuestPageUI               owner_            = null;
        [UnityEngine.SerializeField] UnityEngine.GameObject    notification_obj_ = null;
        [UnityEngine.SerializeField] Common.UI.UIToggleObjects toggle_objects_   = null;

        // ------------------------------------
        // method
        // ------------------------------------
        public void Init() {
            // mono
            {
                // 情報を反映
                FillUI();
            }
        }

        public void UnInit() {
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
            notification_obj_.SetActive( false );
        }

        // ------------------------------------
        // method
        // ------------------------------------
        public void SelectTabByInfoGroup( Common.QuestInfoGroup group ) {
            toggle_objects_.Set( null == group );
        }

        // ------------------------------------
        // method for UnityEngine
        // ------------------------------------
        public void OnSelectedGroupInfoClick() {
            // Passing null rather than a group makes Quest_PageListUI.CheckSelectedPage show the
            // avatar achievement level page instead of a quest page.
            owner_.SelectQuestInfoGroup( null );
        }
    }
}
