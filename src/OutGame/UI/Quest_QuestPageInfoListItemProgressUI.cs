namespace OutGame.UI {
    /// <summary>
    /// Shows a quest's progress in one row of the info list. The label reads "count/max", so 3 and
    /// 10 give "3/10", and the bar's value is set to the given rate unchanged.
    /// </summary>
    public class Quest_QuestPageInfoListItemProgressUI : Utility.MonoObject {
        // ------------------------------------
        // member fields
        // ------------------------------------
        [UnityEngine.SerializeField] UILabel       progress_label_ = null;
        [UnityEngine.SerializeField] UIProgressBar progress_bar_   = null;

        // ------------------------------------
        // method
        // ------------------------------------
        public void SetProgressCount( int count, int max_count ) {
            progress_label_.text = string.Format( "{0}/{1}", count, max_count );
        }

        public void SetProgressRate( float rate ) {
            progress_bar_.value = rate;
        }
    }
}
