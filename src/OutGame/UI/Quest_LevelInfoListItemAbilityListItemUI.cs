namespace OutGame.UI {
    /// <summary>
    /// One row of an ability list: it writes an ability's type name and value, both formatted by
    /// the AbilityData itself, into two labels. data must not be null.
    /// </summary>
    public class Quest_LevelInfoListItemAbilityListItemUI : Utility.MonoObject {
        // ------------------------------------
        // member fields
        // ------------------------------------
        [UnityEngine.SerializeField] UILabel name_label_  = null;
        [UnityEngine.SerializeField] UILabel value_label_ = null;

        // ------------------------------------
        // method
        // ------------------------------------
        public void SetAbilityData( Common.AbilityData data ) {
            name_label_.text  = data.ToAbilityTypeString();
            value_label_.text = data.ToAbilityValueString();
        }
    }
}
