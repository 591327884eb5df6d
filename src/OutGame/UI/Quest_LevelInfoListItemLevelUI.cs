namespace OutGame.UI {
    /// <summary>
    /// Shows a level as its number followed directly by the string-table text for KEY_QUEST_3, with
    /// no separator. For example, level 12 gives "12" and then that text.
    /// </summary>
    public class Quest_LevelInfoListItemLevelUI : Utility.MonoObject {
        // ------------------------------------
        // member fields
        // ------------------------------------
        [UnityEngine.SerializeField] UILabel level_label_ = null;

        // ------------------------------------
        // method
        // ------------------------------------
        public void SetLevel( int level ) {
            level_label_.text = string.Format( "{0}{1}", level, Common.StringTable.Get( "KEY_QUEST_3" ) );
        }
    }
}
