/*
 * Shows one ability's name and value for the currently selected avatar, with the ability picked by
 * the serialized ability_type_. Init and Refresh both rebuild the labels by reading the avatar
 * afresh from AvatarInfoManager, so the row keeps no avatar state; UnInit and MoveFrame do
 * nothing.
 */
using UnityEngine;

using Common;
using Utility;

namespace OutGame.UI {
	public class Elixir_BarStatusStatsListItemUI : Utility.MonoObject {
		[SerializeField] UILabel name_label_ = null;
		[SerializeField] UILabel stats_label_ = null;

		[SerializeField]
		AbilityType ability_type_ = AbilityType.Unknown;

		public void Init() {
			FillUI();
		}

		public void UnInit() {

		}

		public void Refresh() {
			FillUI();
		}

		public void MoveFrame() {

		}

		void FillUI() {
			var info = AccountInfo<AvatarInfoManager>.instance.selectedAvatarInfo;
			var data = new AbilityData(ability_type_, info.GetUIAbilityValue(ability_type_));

			SetName(data.ToAbilityTypeString());
			SetStatsText(data.ToAbilityValueString());
		}

		void SetName(string name) {
			name_label_.text = name;
		}

		void SetStatsText(string stats_text) {
			stats_label_.text = stats_text;
		}
	}
}
