namespace OutGame.UI {
    /// <summary>
    /// One segment of the progress row built by Quest_QuestPageProgressListUI. SetActiveObj
    /// switches its toggle objects by the completed flag, and SetActiveHighlighObj shows the mark
    /// for the latest completed segment. SetWidth gives every listed widget the same width so the
    /// segment matches the computed cell.
    /// </summary>
    public class Quest_QuestPageProgressListItemUI : Utility.MonoObject {
        // ------------------------------------
        // member fields
        // ------------------------------------
        [UnityEngine.SerializeField] Common.UI.UIToggleObjects                toggle_objects_ = null;
        [UnityEngine.SerializeField] System.Collections.Generic.List< UIWidget > widget_list_   = null;

        [UnityEngine.SerializeField] UnityEngine.GameObject                   highlight_obj_  = null;
        [UnityEngine.SerializeField] bool                                     auto_setting_   = false;

        // ------------------------------------
        // method
        // ------------------------------------
        public void SetActiveObj( bool active ) {
            toggle_objects_.Set( active );
        }

        public void SetActiveHighlighObj( bool active ) {
            highlight_obj_.SetActive( active );
        }

        public void SetWidth( int width ) {
            foreach( var v in widget_list_ ) {
                v.width = width;
            }
        }
    }
}
