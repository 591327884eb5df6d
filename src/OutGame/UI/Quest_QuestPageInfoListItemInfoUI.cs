namespace OutGame.UI {
    /// <summary>
    /// Writes a quest's name and description strings, unchanged, into their two labels for one row
    /// of the quest info list.
    /// </summary>
    public class Quest_QuestPageInfoListItemInfoUI : Utility.MonoObject {
        // ------------------------------------
        // member fields
        // ------------------------------------
        [UnityEngine.SerializeField] UILabel name_label_        = null;
        [UnityEngine.SerializeField] UILabel description_label_ = null;

        // ------------------------------------
        // method
        // ------------------------------------
        public void SetName( string name ) {
            name_label_.text = name;
        }

        public void SetDescription( string description ) {
            description_label_.text = description;
        }
    }
}
