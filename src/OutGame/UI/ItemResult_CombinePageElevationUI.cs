using UnityEngine;

namespace OutGame.UI
{
	/// <summary>
	/// 합성 승급 UI.
	/// </summary>
	public class ItemResult_CombinePageElevationUI : MonoBehaviour {
		//! UI.
		[SerializeField] private UISprite grade_sprite_;
		[SerializeField] private UILabel name_label_;

		// 등급 설정.
		public void SetGrade(int grade) {
			// Sprite names follow grade_N, e.g. grade 3 uses "grade_3".
			grade_sprite_.spriteName = string.Format("grade_{0}", grade);
		}

		// 장비 아이템 이름 설정.
		public void SetEquipmentItemName(string name) {
			// The item name fills the KEY_ITEMRESULT_11 template.
			name_label_.text = Common.StringTable.Format("KEY_ITEMRESULT_11", name);
		}
	}

} // namespace OutGame.UI
