using UnityEngine;

namespace OutGame.UI
{
	/// <summary>
	/// 승급 UI.
	/// </summary>
	public class ItemResult_ElevationPageElevationUI : Utility.MonoObject {
		//! UI.
		[SerializeField] private UISprite prev_grade_sprite_;
		[SerializeField] private UISprite curr_grade_sprite_;

		// 이전 등급 설정.
		public void SetPrevGrade(int grade) {
			// Both sprites use grade_N names, e.g. grade 4 gives "grade_4".
			prev_grade_sprite_.spriteName = string.Format("grade_{0}", grade);
		}

		// 현재 등급 설정.
		public void SetCurrGrade(int grade) {
			curr_grade_sprite_.spriteName = string.Format("grade_{0}", grade);
		}
	}

} // namespace OutGame.UI
