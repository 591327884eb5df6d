namespace OutGame.UI {
    /// <summary>
    /// Common interface of the quest page's content panels. Quest_QuestPageUI keeps the active ones
    /// in a list and forwards group setup, teardown, refresh, per-frame updates and sub-category
    /// changes to each.
    /// </summary>
    public abstract class Quest_QuestPageContentUI : Utility.MonoObject {
        // ------------------------------------
        // method
        // ------------------------------------
        public abstract void Init( Common.QuestInfoGroup group, string category );
        public abstract void UnInit();
        public abstract void Refresh();
        public abstract void MoveFrame();

        public abstract void SelectSubCategory( string sub_category );
    }
}
