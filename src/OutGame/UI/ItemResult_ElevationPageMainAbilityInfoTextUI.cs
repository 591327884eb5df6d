using UnityEngine;

namespace OutGame.UI
{
	/// <summary>
	/// 주능력치 정보 텍스트 UI.
	/// </summary>
	public class ItemResult_ElevationPageMainAbilityInfoTextUI : Utility.MonoObject {
		//! UI.
		[SerializeField] private UILabel name_label_;
		[SerializeField] private UILabel prev_ability_label_;
		[SerializeField] private UILabel curr_ability_label_;
		[SerializeField] private UILabel varience_label_;
		[SerializeField] private GameObject new_obj_;

		// 이름 설정.
		public void SetName(string name) {
			name_label_.text = name;
		}

		// 이전 능력치 설정.
		public void SetPrevAbilityText(string ability) {
			prev_ability_label_.text = string.Format("{0:#,##0}", ability);
		}

		// 현재 능력치 설정.
		public void SetCurrAbilityText(string ability) {
			curr_ability_label_.text = string.Format("{0:#,##0}", ability);
		}

		// 차이 문자열 활성화 설정.
		public void SetActiveVarienceText(bool active) {
			varience_label_.SetActive(active);
		}

		// 차이 문자열 설정.
		public void SetVarienceText(bool more, string varience) {
			// Non-negative values get a leading plus, e.g. 5 gives "+5" and 0 gives "+0". Negative
			// values get no added prefix.
			varience_label_.text = more ? string.Format("+{0}", varience) : string.Format("{0}", varience);
		}

		// 증감 색상 설정.
		public void SetVarienceColor(bool more) {
			// Green for a gain or no change, red for a loss.
			varience_label_.color = more ? Color.green : Color.red;
		}

		// 신규 능력치 활성화 설정.
		public void SetActiveNewAbility(bool active) {
			new_obj_.SetActive(active);
		}
	}
	
} // namespace OutGame.UI
