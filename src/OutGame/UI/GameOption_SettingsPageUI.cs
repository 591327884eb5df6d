/*
 * Settings page of the option popup. It passes Init and UnInit on to its background music, sound
 * effect, frame rate and graphic quality sections, in that fixed order.
 */
using UnityEngine;
using Utility;

namespace OutGame.UI
{
	/// <summary>
	/// 게임 옵션 팝업 UI. (게임 설정)
	/// </summary>
	public class GameOption_SettingsPageUI : GameOption_PageUI {

		//! UI.
		[SerializeField] private GameOption_SettingPageBGMSoundUI bgm_sound_ui_;
		[SerializeField] private GameOption_SettingPageFXSoundUI fx_sound_ui_;
		[SerializeField] private GameOption_SettingPageFPSUI fps_ui_;
		[SerializeField] private GameOption_SettingPageGraphicQualityUI graphic_quality_ui_;

		/// <summary>
		/// 팝업 타입.
		/// </summary>
		public override GameOptionPopupType popupType {
			// The option popup shows this page when its current type equals this value.
			get { return GameOptionPopupType.Settings; }
		}

		//! 초기화.
		public override void Init() {
			bgm_sound_ui_.Init();
			fx_sound_ui_.Init();
			fps_ui_.Init();
			graphic_quality_ui_.Init();
		}

		//! 제거.
		public override void UnInit() {
			bgm_sound_ui_.UnInit();
			fx_sound_ui_.UnInit();
			fps_ui_.UnInit();
			graphic_quality_ui_.UnInit();
		}
	}

} // namespace OutGame.UI
