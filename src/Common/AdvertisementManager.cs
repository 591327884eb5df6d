/*
 * Tries the configured ad providers in turn until one succeeds, and raises success or failure
 * events. Persistent handlers fire on every outcome; the "Once" handlers are cleared after either
 * outcome.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Utility;

namespace Common
{
	public class AdvertisementManager : MonoSingleton<AdvertisementManager>
	{
		public delegate void OnSuccess();
		public delegate void OnFail();

		public event OnSuccess onSuccessOnce;
		public event OnSuccess onSuccess;

		public event OnFail onFailOnce;
		public event OnFail onFail;

		public bool isInited { get { return is_inited_; } }

		public void Init()
		{
			foreach(var ad in ad_list_)
			{
				ad.Init();
			}

			is_inited_ = true;
		}

		public void UnInit()
		{
			showable_list_.Clear();

			foreach(var ad in ad_list_)
			{
				ad.UnInit();
			}

			is_inited_ = false;
		}

		/// <summary>
		/// Stops any attempt still running, so only the latest request proceeds.
		/// </summary>
		public void Show(ADType ad_type)
		{
			StopAllCoroutines();
			StartCoroutine(TryShowAD(ad_type));
		}

		/// <summary>
		/// Filters providers whose adType matches the ad_type flags, optionally shuffles them, then
		/// waits on each provider's callback in turn. SuccessCallback stops this coroutine;
		/// FailCallback runs after every provider has been tried, and at once if none match.
		/// </summary>
		private IEnumerator TryShowAD(ADType ad_type)
		{
			showable_list_.Clear();
			showable_list_.AddRange(ad_list_.FindAll((v) => {return ad_type.HasFlags(v.adType);}));

			if(shuffle_mode_)
			{
				showable_list_.Shuffle();
			}

			foreach(var v in showable_list_)
			{
				var wait = true;

				v.Show((success) => {
					wait = false;

					if(success)
					{
						SuccessCallback();
					}
				});

				while(wait)
				{
					yield return null;
				}
			}

			FailCallback();
		}

		/// <summary>
		/// The persistent handler fires before the one-shot handler.
		/// </summary>
		private void SuccessCallback()
		{
			StopAllCoroutines();

			if(null != onSuccess)
			{
				onSuccess();
			}
			if(null != onSuccessOnce)
			{
				onSuccessOnce();
			}

			onSuccessOnce = null;
			onFailOnce = null;
		}

		private void FailCallback()
		{
			StopAllCoroutines();

			if(null != onFail)
			{
				onFail();
			}
			if(null != onFailOnce)
			{
				onFailOnce();
			}

			onSuccessOnce = null;
			onFailOnce = null;
		}

		public override void ResetSingleton()
		{
			UnInit();
		}

		[SerializeField]
		private bool shuffle_mode_;
		[SerializeField]
		private bool auto_setting_;

		[SerializeField]
		private List<Advertisement> ad_list_;

		private List<Advertisement> showable_list_ = new List<Advertisement>();

		private bool is_inited_;
	}
}
