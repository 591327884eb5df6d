using UnityEngine;
using Utility;

namespace OutGame.UI
{
	/// <summary>
	/// 게임 옵션 팝업 UI. (게임 플레이 설정)
	/// </summary>
	public class GameOption_PlayOptionPageUI : GameOption_PageUI {

		//! UI.
		[SerializeField] private GameOption_PlayOptionPageGameAlarmUI game_alarm_ui_;
		[SerializeField] private GameOption_PlayOptionPageVibraterUI vibrater_ui_;
		[SerializeField] private GameOption_PlayOptionPageLanguageUI language_ui_;

		/// <summary>
		/// 팝업 타입.
		/// </summary>
		public override GameOptionPopupType popupType {
			get { return GameOptionPopupType.PlayOption; }
		}

		//! 초기화.
		public override void Init() {
			// Each section is initialised in turn. UnInit calls the same three in the same order.
			game_alarm_ui_.Init();
			vibrater_ui_.Init();
			language_ui_.Init();
		}

		//! 제거.
		public override void UnInit() {
			game_alarm_ui_.UnInit();
			vibrater_ui_.UnInit();
			language_ui_.UnInit();
		}


	}

} // namespace OutGame.UI
