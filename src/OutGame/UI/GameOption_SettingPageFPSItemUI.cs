using System.Collections.Generic;
using UnityEngine;

namespace OutGame.UI
{
	/// <summary>
	/// FPS 아이템 UI.
	/// </summary>
	public class GameOption_SettingPageFPSItemUI : Common.UI.UIToggleObjects {

		//! UI.
		[SerializeField] private List<UILabel> frame_rate_label_list_;

		//! 프래임 레이트 타입.
		private Common.FrameRateType target_frame_rate_ = Common.FrameRateType.Frame_60;

		//! 초기화.
		public void Init(Common.FrameRateType target_frame_rate) {
			target_frame_rate_ = target_frame_rate;

			//! 문자열 설정.
			foreach (var frame_rate_label in frame_rate_label_list_) {
				// Every label gets the same text, e.g. a frame value of 30 shows "30 FPS".
				frame_rate_label.text = string.Format("{0} FPS", target_frame_rate_.ToFrameValue());
			}
			RefreshToggle();
		}

		//! 제거.
		public void UnInit() {
			target_frame_rate_ = Common.FrameRateType.Frame_60;
		}

		/// <summary>
		/// 토글 새로고침.
		/// </summary>
		public void RefreshToggle() {
			// Lit only when this item's rate equals the stored frame rate.
			Set(target_frame_rate_ == Utility.MonoSingleton<Common.GameOption>.instance.frameRate);
		}

		/// <summary>
		/// FPS 선택 클릭.
		/// </summary>
		public void OnSelectFrameClick() {
			// Only stores the rate. The toggles are redrawn by the FPS UI's OnRefreshClick.
			Utility.MonoSingleton<Common.GameOption>.instance.frameRate = target_frame_rate_;
		}
	}
	
} // namespace OutGame.UI
