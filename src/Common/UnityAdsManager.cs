/*
 * Shows Unity Ads placements through the shared Advertisement interface. Init sets the result
 * handler on a shared ShowOptions and starts the SDK with the platform's game ID. Show fails at
 * once when the data is empty, another ad is already showing, or the placement is not ready.
 * Otherwise the SDK result is reported back through the stored callback.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;

namespace Common
{
	public class UnityAdsManager : Advertisement<UnityAdsManager>
	{
		[System.Serializable]
		public struct UnityAdsData
		{
			public string gameID;
			public string placementID;
		}

		public override ADType adType { get { return ADType.UnityAds; } }

		/// <summary>
		/// Reports the SDK's own state, not whether Init ran on this object.
		/// </summary>
		public override bool isInited { get { return UnityEngine.Advertisements.Advertisement.isInitialized; } }

		public override bool isTestMode { get { return test_mode_; } }

		public UnityAdsData adData { get { return (RuntimePlatform.IPhonePlayer == Application.platform) ? ios_data_ : aos_data_; } }

		public bool isInvalidAdData { get { return string.IsNullOrEmpty(adData.gameID); } }

		public override void Init()
		{
			base.Init();

			if(isInvalidAdData)
			{
				return;
			}

			// The handler is set before the SDK starts, so every Show uses an options object that
			// already carries it.
			option.resultCallback = HandlerOnResult;
			UnityEngine.Advertisements.Advertisement.Initialize(adData.gameID, test_mode_);
		}

		public override void UnInit()
		{
			base.UnInit();

			option.resultCallback = null;
		}

		public override void Show(System.Action<bool> on_result)
		{
			on_result_ = on_result;

			if(isInvalidAdData)
			{
				ResultCallback(false);
				return;
			}

			if(UnityEngine.Advertisements.Advertisement.isShowing)
			{
				ResultCallback(false);
				return;
			}

			var ad_data = adData;
			if(false == UnityEngine.Advertisements.Advertisement.IsReady(ad_data.placementID))
			{
				ResultCallback(false);
				return;
			}

			UnityEngine.Advertisements.Advertisement.Show(adData.placementID, option);
		}

		private void ResultCallback(bool success)
		{
			if(null != on_result_)
			{
				on_result_(success);
				on_result_ = null;
			}
		}

		/// <summary>
		/// Both Finished and Skipped count as success; only Failed reports false.
		/// </summary>
		private void HandlerOnResult(ShowResult result)
		{
			ResultCallback(ShowResult.Failed != result);
		}

		[SerializeField]
		private bool test_mode_;

		[SerializeField]
		private UnityAdsData aos_data_ = new UnityAdsData();
		[SerializeField]
		private UnityAdsData ios_data_ = new UnityAdsData();

		private System.Action<bool> on_result_;

		private ShowOptions option = new ShowOptions();
	}
}
