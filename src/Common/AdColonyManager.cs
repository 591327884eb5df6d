/*
 * Shows AdColony interstitial ads through the shared Advertisement interface. Init subscribes to
 * the SDK events and configures the app and zone for the current platform. Show reports failure at
 * once until configuration completes. After that it plays a cached ad, or requests one and plays
 * it when the request callback arrives. Every outcome, whether closed, failed, or rejected early,
 * goes through ResultCallback, which calls the caller's delegate once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using AdColony;

namespace Common
{
	public class AdColonyManager : Advertisement<AdColonyManager>
	{
		[System.Serializable]
		public struct AdColonyData
		{
			public string appID;
			public string zoneID;
		}

		public override ADType adType { get { return ADType.AdColony; } }

		public override bool isInited { get { return is_inited_; } }

		public override bool isTestMode { get { return test_mode_; } }

		/// <summary>
		/// iPhone uses ios_data_; every other platform uses aos_data_.
		/// </summary>
		public AdColonyData adData { get { return (RuntimePlatform.IPhonePlayer == Application.platform) ? ios_data_ : aos_data_; } }

		public bool isInvalidAdData { get { return string.IsNullOrEmpty(adData.appID); } }
		public bool isRequestable { get { return is_requestable_; } }
		public bool isShowable { get { return (null != interstitial_); } }

		/// <summary>
		/// Marks the manager inited even when the app ID is empty. is_requestable_ stays false
		/// until HandlerOnConfigurationCompleted runs.
		/// </summary>
		public override void Init()
		{
			base.Init();
			is_inited_ = true;
			is_requestable_ = false;

			if(isInvalidAdData)
			{
				return;
			}

			Ads.OnConfigurationCompleted += HandlerOnConfigurationCompleted;
			Ads.OnRequestInterstitial += HandlerOnRequestInterstitial;
			Ads.OnRequestInterstitialFailed += HandlerOnRequestInterstitialFailed;
			Ads.OnRequestInterstitialFailedWithZone += HandlerOnRequestInterstitialFailedWithZone;
			Ads.OnOpened += HandlerOnOpened;
			Ads.OnClosed += HandlerOnClosed;
			Ads.OnExpiring += HandlerOnExpiring;

			var ad_data = adData;
			Ads.Configure(ad_data.appID, null, new string[]{ adData.zoneID });
		}

		public override void UnInit()
		{
			base.UnInit();
			is_inited_ = false;
			is_requestable_ = false;

			Ads.OnConfigurationCompleted -= HandlerOnConfigurationCompleted;
			Ads.OnRequestInterstitial -= HandlerOnRequestInterstitial;
			Ads.OnRequestInterstitialFailed -= HandlerOnRequestInterstitialFailed;
			Ads.OnRequestInterstitialFailedWithZone -= HandlerOnRequestInterstitialFailedWithZone;
			Ads.OnOpened -= HandlerOnOpened;
			Ads.OnClosed -= HandlerOnClosed;
			Ads.OnExpiring -= HandlerOnExpiring;

			interstitial_ = null;
		}

		/// <summary>
		/// Stores on_result before any check, so early failures still reach the caller.
		/// </summary>
		public override void Show(System.Action<bool> on_result)
		{
			on_result_ = on_result;

			if(isInvalidAdData)
			{
				ResultCallback(false);
				return;
			}

			if(false == isRequestable)
			{
				ResultCallback(false);
				return;
			}

			if(isShowable)
			{
				PlayAD();
			}
			else
			{
				RequestAD();
			}
		}

		private void RequestAD()
		{
			Ads.RequestInterstitialAd(adData.zoneID, null);
		}

		private void PlayAD()
		{
			if(null == interstitial_)
			{
				ResultCallback(false);
				return;
			}

			Ads.ShowAd(interstitial_);
		}

		/// <summary>
		/// Drops the interstitial so each ad is shown at most once; the next Show requests a fresh
		/// one. The delegate is cleared after one call.
		/// </summary>
		private void ResultCallback(bool success)
		{
			interstitial_ = null;

			if(null != on_result_)
			{
				on_result_(success);
				on_result_ = null;
			}
		}

		private void HandlerOnConfigurationCompleted(List<Zone> ad_list)
		{
			is_requestable_ = true;
		}

		private void HandlerOnRequestInterstitial(InterstitialAd ad)
		{
			interstitial_ = ad;

			PlayAD();
		}

		private void HandlerOnRequestInterstitialFailed()
		{
			ResultCallback(false);
		}

		private void HandlerOnRequestInterstitialFailedWithZone(string zone_id)
		{
			ResultCallback(false);
		}

		private void HandlerOnOpened(InterstitialAd ad)
		{

		}

		/// <summary>
		/// Only closing a shown ad counts as success.
		/// </summary>
		private void HandlerOnClosed(InterstitialAd ad)
		{
			ResultCallback(true);
		}

		private void HandlerOnExpiring(InterstitialAd ad)
		{

		}

		[SerializeField]
		private bool test_mode_;

		[SerializeField]
		private AdColonyData aos_data_ = new AdColonyData();
		[SerializeField]
		private AdColonyData ios_data_ = new AdColonyData();

		private InterstitialAd interstitial_;

		private bool is_inited_;
		private bool is_requestable_;

		private System.Action<bool> on_result_;
	}
}
