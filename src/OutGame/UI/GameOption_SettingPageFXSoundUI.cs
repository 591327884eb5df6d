/*
 * Sound effect controls tied to the shared game option's effect flag and effect volume. The on and
 * off toggle objects reflect the flag, and a progress bar with a percentage label reflects the
 * volume. Init loads the stored volume into the bar first and then redraws both parts. Each
 * callback writes one setting back and redraws only its own part.
 */
using UnityEngine;
using Utility;

namespace OutGame.UI
{
	/// <summary>
	/// 효과음 UI.
	/// </summary>
	public class GameOption_SettingPageFXSoundUI : MonoObject {

		//! UI.
		[SerializeField] private UILabel volume_label_;
		[SerializeField] private UIProgressBar volume_progress_bar_;
		[SerializeField] private Common.UI.UIToggleObjects on_toggle_objects_;
		[SerializeField] private Common.UI.UIToggleObjects off_toggle_objects_;

		//! 초기화.
		public void Init() {
			volume_progress_bar_.value = Utility.MonoSingleton<Common.GameOption>.instance.fxSoundVolume;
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
			on_toggle_objects_.Set(Utility.MonoSingleton<Common.GameOption>.instance.fxSound);
			off_toggle_objects_.Set(!Utility.MonoSingleton<Common.GameOption>.instance.fxSound);
		}

		private void RefreshVolumeText() {
			volume_label_.text = string.Format("{0}", (int)(Utility.MonoSingleton<Common.GameOption>.instance.fxSoundVolume * 100f));
		}

		/// <summary>
		/// 효과음 ON 클릭.
		/// </summary>
		public void OnFxOnClick() {
			Utility.MonoSingleton<Common.GameOption>.instance.fxSound = true;
			RefreshToggle();
		}

		/// <summary>
		/// 효과음 OFF 클릭.
		/// </summary>
		public void OnFxOffClick() {
			Utility.MonoSingleton<Common.GameOption>.instance.fxSound = false;
			RefreshToggle();
		}

		/// <summary>
		/// 볼륨값 변경.
		/// </summary>
		public void OnChangeVolumeValue() {
			// The slider value is stored unchanged, and the label shows it cut down to a whole
			// percent, so 0.999 reads as 99.
			Utility.MonoSingleton<Common.GameOption>.instance.fxSoundVolume = volume_progress_bar_.value;
			RefreshVolumeText();
		}
	}

} // namespace OutGame.UI
