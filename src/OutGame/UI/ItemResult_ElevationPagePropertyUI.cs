using UnityEngine;

namespace OutGame.UI
{
	/// <summary>
	/// 속성 UI.
	/// </summary>
	public class ItemResult_ElevationPagePropertyUI : Utility.MonoObject {
		//! UI.
		[SerializeField] private UILabel description_label_;

		// 이름 설정.
		public void SetName(string name) {
			// The name is inserted into the KEY_ITEMRESULT_8 template.
			description_label_.text = Common.StringTable.Format("KEY_ITEMRESULT_8", name);
		}
	}

} // namespace OutGame.UI
