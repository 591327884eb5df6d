// Stands in for the AdColony SDK (namespace AdColony): no ad is shown. Configure completes on the next
// frame with the zones given; a requested interstitial arrives on the next frame; ShowAd opens and
// closes it (the view finished) on the next frame, through the Ads events.
using System;
using System.Collections.Generic;
using UnityEngine.Advertisements;

namespace AdColony
{
	public class Zone
	{
		public string Identifier;
	}

	public class AdOptions
	{
	}

	public class AppOptions
	{
	}

	public class InterstitialAd
	{
		public string ZoneId;
	}

	public static class Ads
	{
		private static readonly List<Zone> zones_ = new List<Zone>();

		public static event Action<List<Zone>> OnConfigurationCompleted;
		public static event Action<InterstitialAd> OnRequestInterstitial;
		public static event Action OnRequestInterstitialFailed;
		public static event Action<string> OnRequestInterstitialFailedWithZone;
		public static event Action<InterstitialAd> OnOpened;
		public static event Action<InterstitialAd> OnClosed;
		public static event Action<InterstitialAd> OnExpiring;

		public static void Configure(string appId, AppOptions appOptions, params string[] zoneIds)
		{
			zones_.Clear();
			foreach (var zone_id in zoneIds)
			{
				if (!string.IsNullOrEmpty(zone_id))
				{
					zones_.Add(new Zone { Identifier = zone_id });
				}
			}
			var zones = new List<Zone>(zones_);
			AdPlayer.Later(() => {
				if (null != OnConfigurationCompleted)
				{
					OnConfigurationCompleted(zones);
				}
			});
		}

		public static void RequestInterstitialAd(string zoneId, AdOptions adOptions)
		{
			bool known = zones_.Exists((z) => z.Identifier == zoneId);
			AdPlayer.Later(() => {
				if (known)
				{
					if (null != OnRequestInterstitial)
					{
						OnRequestInterstitial(new InterstitialAd { ZoneId = zoneId });
					}
					return;
				}
				if (null != OnRequestInterstitialFailed)
				{
					OnRequestInterstitialFailed();
				}
				if (null != OnRequestInterstitialFailedWithZone)
				{
					OnRequestInterstitialFailedWithZone(zoneId);
				}
			});
		}

		public static void ShowAd(InterstitialAd ad)
		{
			AdPlayer.Later(() => {
				if (null != OnOpened)
				{
					OnOpened(ad);
				}
				if (null != OnClosed)
				{
					OnClosed(ad);
				}
			});
		}
	}
}
