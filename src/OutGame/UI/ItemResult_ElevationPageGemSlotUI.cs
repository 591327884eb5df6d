using UnityEngine;

namespace OutGame.UI
{
	/// <summary>
	/// 보석 슬롯 UI.
	/// </summary>
	public class ItemResult_ElevationPageGemSlotUI : Utility.MonoObject {
		//! UI.
		[SerializeField] private UILabel description_label_;

		// 설명 문자열 설정.
		public void SetDescription(int add_count) {
			// Hidden for a zero or negative count, but the text is written either way.
			description_label_.SetActive(0 < add_count);
			description_label_.text = Common.StringTable.Format("KEY_ITEMRESULT_9", add_count);
		}
	}

} // namespace OutGame.UI
