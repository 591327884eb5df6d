namespace OutGame.UI {
    /// <summary>
    /// Shows the time left until a quest group resets, turning the TimeSpan into display text with
    /// the ToGameText extension.
    /// </summary>
    public class Quest_QuestPageNotifyResetTimeUI : Utility.MonoObject {
        // ------------------------------------
        // member fields
        // ------------------------------------
        [UnityEngine.SerializeField] UILabel time_label_ = null;

        // ------------------------------------
        // method
        // ------------------------------------
        public void SetRemainingTime( System.TimeSpan span ) {
            time_label_.text = span.ToGameText();
        }
    }
}
