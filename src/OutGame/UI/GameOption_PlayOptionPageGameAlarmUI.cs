using UnityEngine;
using Utility;

namespace OutGame.UI
{
	/// <summary>
	/// 게임 알림 UI.
	/// </summary>
	public class GameOption_PlayOptionPageGameAlarmUI : MonoObject {

		//! UI.
		[SerializeField] private Common.UI.UIToggleObjects on_toggle_objects_;
		[SerializeField] private Common.UI.UIToggleObjects off_toggle_objects_;

		//! 초기화.
		public void Init() {
			RefreshToggle();
		}

		//! 제거.
		public void UnInit() {
			
		}

		/// <summary>
		/// 토글을 새로고침합니다.
		/// </summary>
		private void RefreshToggle() {
			// The on and off objects always get opposite states, so exactly one shows the stored
			// push setting.
			on_toggle_objects_.Set(Utility.MonoSingleton<Common.GameOption>.instance.enablePush);
			off_toggle_objects_.Set(!Utility.MonoSingleton<Common.GameOption>.instance.enablePush);
		}

		/// <summary>
		/// 게임 알림 ON 클릭.
		/// </summary>
		public void OnAlarmOnClick() {
			// The setting is written first, then the toggles are redrawn from it rather than from
			// the click.
			Utility.MonoSingleton<Common.GameOption>.instance.enablePush = true;
			RefreshToggle();
		}

		/// <summary>
		/// 게임 알림 OFF 클릭.
		/// </summary>
		public void OnAlarmOffClick() {
			Utility.MonoSingleton<Common.GameOption>.instance.enablePush = false;
			RefreshToggle();
		}
	}

} // namespace OutGame.UI
