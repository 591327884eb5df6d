using UnityEngine;
using Utility;

namespace Common
{
	/// <summary>
	/// Plays the background music and the effect sounds (looked up by name in SoundAssetData)
	/// on two AudioSources of this object, with the GameOption switches and volumes.
	/// </summary>
	public class GameSound : MonoSingleton<GameSound>
	{
		private AudioSource bgm_source_ = null;
		private AudioSource fx_source_ = null;

		// Setting a clip starts it as a loop; null stops the music.
		public AudioClip bgmSoundClip
		{
			get { return this.bgmSource.clip; }
			set
			{
				if(this.bgmSource.clip == value && (null == value || this.bgmSource.isPlaying))
					return;

				this.bgmSource.Stop();
				this.bgmSource.clip = value;
				this.ApplyOption();
				if(null != value && GameOption.instance.bgmSound)
					this.bgmSource.Play();
			}
		}

		public void PlayFXSound(string name)
		{
			if(!GameOption.instance.fxSound || string.IsNullOrEmpty(name))
				return;

			AudioClip clip = GameAssetData<SoundAssetData>.instance.GetSoundByName(name);
			if(null != clip)
				this.fxSource.PlayOneShot(clip, GameOption.instance.fxSoundVolume);
		}

		public void StopFxSound()
		{
			this.fxSource.Stop();
		}

		// Takes the switches and volumes from GameOption: a switched-off music stops, a switched-on
		// one starts again.
		public void ApplyOption()
		{
			this.bgmSource.volume = GameOption.instance.bgmSoundVolume;
			this.fxSource.volume = GameOption.instance.fxSoundVolume;

			if(!GameOption.instance.bgmSound)
				this.bgmSource.Stop();
			else if(null != this.bgmSource.clip && !this.bgmSource.isPlaying)
				this.bgmSource.Play();

			if(!GameOption.instance.fxSound)
				this.fxSource.Stop();
		}

		private AudioSource bgmSource
		{
			get
			{
				if(null == this.bgm_source_)
				{
					this.bgm_source_ = this.gameObject.AddComponent<AudioSource>();
					this.bgm_source_.loop = true;
				}
				return this.bgm_source_;
			}
		}

		private AudioSource fxSource
		{
			get
			{
				if(null == this.fx_source_)
					this.fx_source_ = this.gameObject.AddComponent<AudioSource>();
				return this.fx_source_;
			}
		}
	}
}
