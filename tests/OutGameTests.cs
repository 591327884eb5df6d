using System.Reflection;
using Common;
using Common.UI;
using OutGame;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class OutGameTests
{
	static void SetField(object target, string name, object value)
	{
		target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
	}

	// Coins are paid first, then the skill points fall short and the player takes the offer to go
	// to the shop: the coins come back, and onFail reports the shortage under the name the
	// smelt, skill and shop screens test before they open the shop.
	[Fact]
	public void ConsumeShortageRefundsAndOffersShop()
	{
		EngineLoop.Reset();
		Utility.MonoSingleton<GameTableManager>.instance.Init();

		CurrencyInfoManagerImpl currency = new CurrencyInfoManagerImpl();
		currency.InitInstance();
		currency.Init();
		currency.Supply(CurrencyType.Coin, 100);

		GameObject box_object = new GameObject("MessageBox");
		box_object.SetActive(false);
		MessageBoxUI box = box_object.AddComponent<MessageBoxUI>();
		SetField(box, "fsm_", box_object.AddComponent<PlayMakerFSM>());
		SetField(box, "root_object_", new GameObject("root"));
		box_object.SetActive(true);

		CurrencyConsumeAgent agent = new GameObject("CurrencyConsumeAgent").AddComponent<CurrencyConsumeAgent>();
		agent.Init();

		CurrencyType failed_type = CurrencyType.Unknown;
		ConsumeFailType fail_type = ConsumeFailType.Cancel;
		bool succeeded = false;
		agent.onSuccess += () => { succeeded = true; };
		agent.onFail += (CurrencyType c, ConsumeFailType f) => { failed_type = c; fail_type = f; };

		agent.AddPriceData(CurrencyType.Coin, 60);
		agent.AddPriceData(CurrencyType.SkillPoint, 5);
		agent.Consume();
		EngineLoop.RunFrames(3);
		Assert.Equal(40, currency.Value(CurrencyType.Coin));

		box.OnOKClick();

		Assert.False(succeeded);
		Assert.Equal(100, currency.Value(CurrencyType.Coin));
		Assert.Equal(CurrencyType.SkillPoint, failed_type);
		Assert.Equal(ConsumeFailType.LackOfCurrency, fail_type);
	}
}
