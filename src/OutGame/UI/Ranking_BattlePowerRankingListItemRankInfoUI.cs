namespace OutGame.UI {
    /// <summary>
    /// Fills one battle power ranking row with labels for rank, name and battle power.
    /// </summary>
    public class Ranking_BattlePowerRankingListItemRankInfoUI : Utility.MonoObject {
        [UnityEngine.SerializeField] UILabel ranking_label_;
        [UnityEngine.SerializeField] UILabel name_label_;
        [UnityEngine.SerializeField] UILabel battle_power_label_;
        // ------------------------------------
        // method
        // ------------------------------------
        public void SetRanking( int ranking ) {
            ranking_label_.text = string.Format( "{0:#,##0}", ranking );
        }
        public void SetName( string name ) {
            name_label_.text = name;
        }

        public void SetBattlePower( double battle_power ) {
            // The #,##0 format groups thousands with the current culture's separator and shows no
            // decimals. For example, 98765.4 shows as 98,765 in a culture that uses commas.
            battle_power_label_.text = string.Format( "{0:#,##0}", battle_power );
        }
    }
}
