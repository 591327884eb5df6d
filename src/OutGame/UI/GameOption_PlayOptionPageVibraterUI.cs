using UnityEngine;

namespace OutGame.UI
{
	/// <summary>
	/// 진동 UI.
	/// </summary>
	public class GameOption_PlayOptionPageVibraterUI : Utility.MonoObject {

		//! UI.
		[SerializeField] private Common.UI.UIToggleObjects on_toggle_objects_;
		[SerializeField] private Common.UI.UIToggleObjects off_toggle_objects_;
		private bool test_ = true;

		//! 초기화.
		public void Init() {

		}

		//! 제거.
		public void UnInit() {
			test_ = true;
		}

		/// <summary>
		/// 토글을 새로고침합니다.
		/// </summary>
		private void RefreshToggle() {
			// The on and off objects always get opposite states, so only one of them is lit.
			on_toggle_objects_.Set(test_);
			off_toggle_objects_.Set(!test_);
		}

		/// <summary>
		/// 진동 ON 클릭.
		/// </summary>
		public void OnVibraterOnClick() {
			test_ = true;
			RefreshToggle();
		}

		/// <summary>
		/// 진동 OFF 클릭.
		/// </summary>
		public void OnVibraterOffClick() {
			test_ = false;
			RefreshToggle();
		}
		
	}

} // namespace OutGame.UI
