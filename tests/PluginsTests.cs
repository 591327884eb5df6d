using System;
using System.Collections.Generic;
using System.Reflection;
using Common;
using InGame;
using PathologicalGames;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

// The plug-in users of Common (ads, billing, sign-in) against the plug-in stand-ins.
[Collection("Engine")]
public class PluginsTests
{
	static void SetField(object target, string name, object value)
	{
		target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
	}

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
		manager.onSuccessOnce += () => ++successes;
		manager.onFailOnce += () => ++fails;
		manager.Show(ADType.All);
		EngineLoop.RunFrames(5);
		success = successes;
		fail = fails;
	}

	[Fact]
	public void AdvertisementManagerShowReportsTheFinishedAdColonyView()
	{
		EngineLoop.Reset();
		var ad = new GameObject("adcolony").AddComponent<AdColonyManager>();
		SetField(ad, "aos_data_", new AdColonyManager.AdColonyData { appID = "app", zoneID = "zone" });
		var manager = MakeAdvertisementManager(ad);
		EngineLoop.Frame();

		int success, fail;
		ShowAll(manager, out success, out fail);

		Assert.Equal(1, success);
		Assert.Equal(0, fail);
	}

	[Fact]
	public void AdvertisementManagerShowFallsBackToTheNextNetworkWhenOneFails()
	{
		EngineLoop.Reset();
		// AdColony without an app id fails at once; Unity Ads then shows.
		var adcolony = new GameObject("adcolony").AddComponent<AdColonyManager>();
		var unity_ads = new GameObject("unityads").AddComponent<UnityAdsManager>();
		SetField(unity_ads, "aos_data_", new UnityAdsManager.UnityAdsData { gameID = "game", placementID = "video" });
		var manager = MakeAdvertisementManager(adcolony, unity_ads);

		int success, fail;
		ShowAll(manager, out success, out fail);

		Assert.Equal(1, success);
		Assert.Equal(0, fail);
	}

	static IAPAgent MakeIAPAgent(string product_id)
	{
		EngineLoop.Reset();
		PlayerPrefs.DeleteAll();
		UnityPurchasing.ClearPayments();
		var agent = IAPAgent.instance;
		SetField(agent, "products_list_", new List<IAPAgent.Products> { new IAPAgent.Products { productID = product_id, AOSID = product_id + ".aos" } });
		agent.Init();
		return agent;
	}

	[Fact]
	public void PurchaseByProductIDAnswersUnpaid()
	{
		var agent = MakeIAPAgent("gem_100");
		string failure = null;
		bool paid = false;
		agent.onFailOnce += (description) => failure = description;
		agent.onSuccessOnce += (receipt) => paid = true;

		agent.PurchaseByProductID("gem_100");

		Assert.False(paid);
		Assert.Equal(PurchaseFailureReason.PaymentDeclined.ToString(), failure);
	}

	[Fact]
	public void PurchaseByProductIDThatTheTestPaidForAddsTheReceipt()
	{
		var agent = MakeIAPAgent("gem_500");
		IAPReceiptData receipt = null;
		agent.onSuccessOnce += (data) => receipt = data;

		UnityPurchasing.PayNextPurchase("gem_500");
		agent.PurchaseByProductID("gem_500");
		// The receipt is kept in PlayerPrefs: leave none behind for other tests.
		PlayerPrefs.DeleteAll();

		Assert.NotNull(receipt);
		Assert.Equal("gem_500", receipt.productID);
	}

	[Fact]
	public void SocialManagerLoginWithoutALocalPlayerStaysSignedOut()
	{
		EngineLoop.Reset();
		var before = Environment.GetEnvironmentVariable("GPGS_PLAYER_ID");
		Environment.SetEnvironmentVariable("GPGS_PLAYER_ID", null);
		try
		{
			var results = new List<bool>();
			SocialManager.instance.Init(results.Add);
			SocialManager.instance.Login(results.Add);

			Assert.Equal(new[] { false, false }, results);
			Assert.False(SocialManager.instance.isLogin);
		}
		finally
		{
			Environment.SetEnvironmentVariable("GPGS_PLAYER_ID", before);
		}
	}

	[Fact]
	public void EffectManagerReusesThePooledObjectOfAnEndedEffect()
	{
		EngineLoop.Reset();
		var prefab = new GameObject("hit");
		SetField(prefab.AddComponent<EffectObject>(), "root_ps_", prefab.AddComponent<ParticleSystem>());
		EngineLoop.MakePrefab(prefab);
		var assets = new GameObject("assets").AddComponent<EffectObjectAssetData>();
		typeof(GameAssetData<EffectObjectAssetData, GameObject>).GetField("data_list_", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(assets,
			new List<GameAssetData<EffectObjectAssetData, GameObject>.AssetData> { new GameAssetData<EffectObjectAssetData, GameObject>.AssetData { asset = prefab, path = "Effect/hit" } });
		assets.Init();
		var manager = new GameObject("effects").AddComponent<EffectManager>();
		SetField(manager, "spawn_pool_", new GameObject("pool").AddComponent<SpawnPool>());
		var parent = new GameObject("root").transform;

		var first = (EffectImpl)manager.CreateEffect(null, "Effect/hit", parent, Vector3.zero, Quaternion.identity, 1.0f);
		var first_object = first.effectObject;
		manager.DestroyEffect(first.uniqueID);
		manager.MoveFrame();
		Assert.False(first_object.gameObject.activeSelf);

		var second = (EffectImpl)manager.CreateEffect(null, "Effect/hit", parent, Vector3.zero, Quaternion.identity, 1.0f);
		Assert.Same(first_object, second.effectObject);
		Assert.True(second.effectObject.gameObject.activeInHierarchy);
	}
}
