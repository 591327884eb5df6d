/*
 * Displays one ability of the selected avatar, chosen by the serialized ability type. FillUI reads
 * the avatar's UI value for that ability, wraps the type and value in AbilityData, and lets its
 * formatters produce the name and value text. Init and Refresh both just redraw.
 */
namespace OutGame.UI
{
    using Common;
    using Common.UI;

    using UnityEngine;

    // Stats List Item.
    public class Avatar_InventoryStatusStatsListItemUI : Utility.MonoObject
    {
        [SerializeField]
        private UILabel name_label_ = null;
        [SerializeField]
        private UILabel stats_label_ = null;
        [SerializeField]
        private AbilityType ability_type_ = AbilityType.Unknown;

        #region unity function

        #endregion

        #region interface 

        public void Init()
        {
            this.FillUI();
        }
        public void UnInit()
        {
        }

        public void Refresh()
        {
            this.FillUI();
        }
        public void MoveFrame()
        {
        }

        private void FillUI()
        {
            var avatar_info = Common.AccountInfo<AvatarInfoManager>.instance.selectedAvatarInfo;
            // The selected avatar is looked up on every fill, so after the selection changes a
            // Refresh shows the new avatar's values.
            var ability_data = new AbilityData(this.ability_type_, avatar_info.GetUIAbilityValue(this.ability_type_));

            this.SetName(ability_data.ToAbilityTypeString());
            this.SetStatsText(ability_data.ToAbilityValueString());
        }
        private void SetName(string name)
        {
            this.name_label_.text = name;
        }
        private void SetStatsText(string stats_text)
        {
            this.stats_label_.text = stats_text;
        }

        #endregion
    }
}
