using UnityEngine;

namespace OutGame.UI
{
	/// <summary>
	/// 보조능력치 합성 정보 텍스트 UI.
	/// </summary>
	public class ItemResult_CombinePageSubAbilityInfoTextUI : Utility.MonoObject {
		//! UI.
		[SerializeField] private UILabel name_label_;
		[SerializeField] private UILabel curr_ability_label_;

		// 이름 설정.
		public void SetName(string name) {
			// Receives text already produced by ToAbilityTypeString.
			name_label_.text = name;
		}

		// 현재 능력치 설정.
		public void SetCurrAbilityText(string ability) {
			curr_ability_label_.text = string.Format("{0:#,##0}", ability);
		}
	}

} // namespace OutGame.UI
