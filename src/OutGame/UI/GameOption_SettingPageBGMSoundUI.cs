/*
 * Background music controls tied to the shared game option: a pair of on and off toggle objects,
 * and a progress bar with a percentage label for the volume. Init copies the saved volume into the
 * bar before redrawing, so the bar starts at the stored value. Each button or slider callback
 * writes its value back to the game option and redraws only the part it changed.
 */
using UnityEngine;
using Utility;


namespace OutGame.UI
{
	/// <summary>
	/// 배경음 UI.
	/// </summary>
	public class GameOption_SettingPageBGMSoundUI : MonoObject {

		//! UI.
		[SerializeField] private UILabel volume_label_;
		[SerializeField] private UIProgressBar volume_progress_bar_;
		[SerializeField] private Common.UI.UIToggleObjects on_toggle_objects_;
		[SerializeField] private Common.UI.UIToggleObjects off_toggle_objects_;

		//! 초기화.
		public void Init() {
			volume_progress_bar_.value = Utility.MonoSingleton<Common.GameOption>.instance.bgmSoundVolume;
			RefreshToggle();
			RefreshVolumeText();
		}

		//! 제거.
		public void UnInit() {
			
		}

		/// <summary>
		/// 토글을 새로고침합니다.
		/// </summary>
		private void RefreshToggle() {
			on_toggle_objects_.Set(Utility.MonoSingleton<Common.GameOption>.instance.bgmSound);
			off_toggle_objects_.Set(!Utility.MonoSingleton<Common.GameOption>.instance.bgmSound);
		}

		private void RefreshVolumeText() {
			// The volume is shown as a truncated percentage: 0.456 times 100 gives 45.6, and the
			// cast to int makes it 45.
			volume_label_.text = string.Format("{0}", (int)(Utility.MonoSingleton<Common.GameOption>.instance.bgmSoundVolume * 100f));
		}

		/// <summary>
		/// 배경음 ON 클릭.
		/// </summary>
		public void OnBgmOnClick() {
			Utility.MonoSingleton<Common.GameOption>.instance.bgmSound = true;
			RefreshToggle();
		}

		/// <summary>
		/// 배경음 OFF 클릭.
		/// </summary>
		public void OnBgmOffClick() {
			Utility.MonoSingleton<Common.GameOption>.instance.bgmSound = false;
			RefreshToggle();
		}

		/// <summary>
		/// 볼륨값 변경.
		/// </summary>
		public void OnChangeVolumeValue() {
			Utility.MonoSingleton<Common.GameOption>.instance.bgmSoundVolume = volume_progress_bar_.value;
			RefreshVolumeText();
		}

		
	}

} // namespace OutGame.UI
