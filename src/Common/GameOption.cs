/*
 * Every accessor calls Load first, so the first read or write of any setting pulls all of them
 * from PlayerPrefs once. The field values below are only the defaults for keys that were never
 * saved. Each setter writes the value as text through SaveValue, which flushes at once, and then
 * hands it to the part that uses it.
 */
using UnityEngine;
using Utility;

namespace Common
{
	/// <summary>
	/// The player's settings, kept in PlayerPrefs (one string a setting, under "option_…"). They
	/// are read on first use; each setter saves the value and applies it at once (sound volumes,
	/// frame rate, string table language, remote push; the graphic quality is only kept, as
	/// nothing here renders).
	/// </summary>
	public class GameOption : MonoSingleton<GameOption>
	{
		/// <summary>
		/// Set once by Load and never cleared here, so the stored values are read only on the first
		/// access.
		/// </summary>
		private bool is_loaded_ = false;
		private bool bgm_sound_ = true;
		private bool fx_sound_ = true;
		private bool enable_push_ = true;
		private float bgm_sound_volume_ = 1f;
		private float fx_sound_volume_ = 1f;
		private FrameRateType frame_rate_ = FrameRateType.Frame_60;
		private GraphicQualityType graphic_quality_ = GraphicQualityType.Low;
		private LanguageType language_ = LanguageType.en_US;

		public bool bgmSound
		{
			get { this.Load(); return this.bgm_sound_; }
			// Load must run before the assignment; if the first Load ran later, it would overwrite
			// this new value with the stored one.
			set { this.Load(); this.bgm_sound_ = value; this.SaveValue("option_bgm_sound", value.ToString()); this.ApplySound(); }
		}

		public bool fxSound
		{
			get { this.Load(); return this.fx_sound_; }
			set { this.Load(); this.fx_sound_ = value; this.SaveValue("option_fx_sound", value.ToString()); this.ApplySound(); }
		}

		public bool enablePush
		{
			get { this.Load(); return this.enable_push_; }
			set
			{
				this.Load();
				this.enable_push_ = value;
				this.SaveValue("option_enable_push", value.ToString());
				// The push manager is told only when it exists and is initialised; otherwise only
				// the saved value changes.
				if(!IGAWorksManager.IsInvalid && IGAWorksManager.instance.isInited)
					IGAWorksManager.instance.SetEnableRemotePush(value);
			}
		}

		// 0..1
		public float bgmSoundVolume
		{
			get { this.Load(); return this.bgm_sound_volume_; }
			// The value is clamped before saving, so 1.5 is stored and applied as 1, and -0.2 as
			// 0.
			set { this.Load(); this.bgm_sound_volume_ = Mathf.Clamp01(value); this.SaveValue("option_bgm_sound_volume", this.bgm_sound_volume_.ToString()); this.ApplySound(); }
		}

		// 0..1
		public float fxSoundVolume
		{
			get { this.Load(); return this.fx_sound_volume_; }
			set { this.Load(); this.fx_sound_volume_ = Mathf.Clamp01(value); this.SaveValue("option_fx_sound_volume", this.fx_sound_volume_.ToString()); this.ApplySound(); }
		}

		public FrameRateType frameRate
		{
			get { this.Load(); return this.frame_rate_; }
			// ToFrameValue turns the enum into the frame count the engine takes; Load applies the
			// stored value the same way.
			set { this.Load(); this.frame_rate_ = value; this.SaveValue("option_frame_rate", value.ToString()); Application.targetFrameRate = value.ToFrameValue(); }
		}

		public GraphicQualityType graphicQuality
		{
			get { this.Load(); return this.graphic_quality_; }
			set { this.Load(); this.graphic_quality_ = value; this.SaveValue("option_graphic_quality", value.ToString()); }
		}

		// Takes full effect when the string tables are loaded again (the option page restarts from CI).
		public LanguageType language
		{
			get { this.Load(); return this.language_; }
			set
			{
				this.Load();
				this.language_ = value;
				this.SaveValue("option_language", value.ToString());
				// Before the string tables exist, only the saved value changes.
				if(null != GameTable<StringTableDataManager>.instance)
					GameTable<StringTableDataManager>.instance.SelectLanguage(value);
			}
		}

		private void Load()
		{
			if(this.is_loaded_)
				return;

			this.is_loaded_ = true;
			// A missing key falls back to the field's default written as text, for example "True"
			// for bgm_sound_, so the default is kept.
			this.bgm_sound_ = PlayerPrefs.GetString("option_bgm_sound", this.bgm_sound_.ToString()).ToBool();
			this.fx_sound_ = PlayerPrefs.GetString("option_fx_sound", this.fx_sound_.ToString()).ToBool();
			this.enable_push_ = PlayerPrefs.GetString("option_enable_push", this.enable_push_.ToString()).ToBool();
			// The volumes fall back to "1" and are clamped again, so a stored 2 is read as 1.
			this.bgm_sound_volume_ = Mathf.Clamp01(PlayerPrefs.GetString("option_bgm_sound_volume", "1").ToFloat());
			this.fx_sound_volume_ = Mathf.Clamp01(PlayerPrefs.GetString("option_fx_sound_volume", "1").ToFloat());
			this.frame_rate_ = PlayerPrefs.GetString("option_frame_rate", this.frame_rate_.ToString()).ToFrameRateType();
			this.graphic_quality_ = PlayerPrefs.GetString("option_graphic_quality", this.graphic_quality_.ToString()).ToGraphicQualityType();
			this.language_ = PlayerPrefs.GetString("option_language", this.language_.ToString()).ToLanguageType();

			// The frame rate is the only setting Load applies; sound, language and push are
			// applied only by their setters.
			Application.targetFrameRate = this.frame_rate_.ToFrameValue();
		}

		private void SaveValue(string key, string value)
		{
			PlayerPrefs.SetString(key, value);
			// PlayerPrefs.Save writes to disk on every change, not only at quit.
			PlayerPrefs.Save();
		}

		private void ApplySound()
		{
			// Sound is applied only while GameSound is valid; ApplyOption then reads all four
			// sound settings back through these getters.
			if(!GameSound.IsInvalid)
				GameSound.instance.ApplyOption();
		}
	}
}
