/*
 * Checks the ad and sign-in code in Common. AdvertisementManager gets its network list through
 * reflection, and a failed show must hand over to the next network with a single success callback.
 * SocialManager, with the GPGS_PLAYER_ID environment variable cleared, must report false from both
 * Init and Login and stay signed out.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Common;
using UnityEngine;
using Xunit;

// The plug-in users of Common (ads, sign-in) against the plug-in stand-ins.
[Collection("Engine")]
public class PluginsTests
{
	static void SetField(object target, string name, object value)
	{
		target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
	}

	/// <summary>
	/// Replaces the manager's private ad list with the given networks in the given order, then
	/// initializes it.
	/// </summary>
	static AdvertisementManager MakeAdvertisementManager(params Common.Advertisement[] ads)
	{
		var manager = AdvertisementManager.instance;
		SetField(manager, "ad_list_", new List<Common.Advertisement>(ads));
		manager.Init();
		return manager;
	}

	/// <summary>Shows an ad of any kind and counts the manager's once-callbacks over the next frames.</summary>
	static void ShowAll(AdvertisementManager manager, out int success, out int fail)
	{
		int successes = 0, fails = 0;
		// The once-callbacks are counted over five frames, so one success and no fail show that a
		// single network answered.
		manager.onSuccessOnce += () => ++successes;
		manager.onFailOnce += () => ++fails;
		manager.Show(ADType.All);
		EngineLoop.RunFrames(5);
		success = successes;
		fail = fails;
	}

	[Fact]
	public void AdvertisementManagerShowFallsBackToTheNextNetworkWhenOneFails()
	{
		EngineLoop.Reset();
		// AdColony without an app id fails at once; Unity Ads then shows.
		var adcolony = new GameObject("adcolony").AddComponent<AdColonyManager>();
		var unity_ads = new GameObject("unityads").AddComponent<UnityAdsManager>();
		// The Unity Ads manager gets a game and placement id, so it can show.
		SetField(unity_ads, "aos_data_", new UnityAdsManager.UnityAdsData { gameID = "game", placementID = "video" });
		var manager = MakeAdvertisementManager(adcolony, unity_ads);

		int success, fail;
		ShowAll(manager, out success, out fail);

		Assert.Equal(1, success);
		Assert.Equal(0, fail);
	}

	[Fact]
	public void SocialManagerLoginWithoutALocalPlayerStaysSignedOut()
	{
		EngineLoop.Reset();
		// Keeps the previous value so the finally block restores it for other tests.
		var before = Environment.GetEnvironmentVariable("GPGS_PLAYER_ID");
		Environment.SetEnvironmentVariable("GPGS_PLAYER_ID", null);
		try
		{
			var results = new List<bool>();
			SocialManager.instance.Init(results.Add);
			SocialManager.instance.Login(results.Add);

			// Init and Login each report false, in that order.
			Assert.Equal(new[] { false, false }, results);
			Assert.False(SocialManager.instance.isLogin);
		}
		finally
		{
			Environment.SetEnvironmentVariable("GPGS_PLAYER_ID", before);
		}
	}
}
