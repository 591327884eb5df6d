/*
 * Drives the out-game screens of a logged-in guest by running command lines such as "click
 * <object> <handler> <argument>" through the fixture's Commands object, stepping engine frames
 * after each one. It then checks the account managers (currency, quests, items, mail, rankings,
 * dungeons), which popups are open and the locally saved account string. It reads and writes
 * private fields through Structure.Get and Structure.Set. xUnit creates a new instance for every
 * test, so the constructor sends each test back to the lobby first. The account itself is shared,
 * so currency, tickets and quest state carry over from earlier tests in the class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using Common.UI;
using Net;
using OutGame;
using OutGame.FSM;
using OutGame.UI;
using Start;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

// The jobs of the quest, shop, mail, ranking and dungeon choice screens, in the OutGame scene that
// the start builds (one logged-in guest for the class), through the handlers their buttons call
// and the account managers.
[Collection("Engine")]
public class OutGameMenusTests : IClassFixture<OutGameSceneFixture>
{
	/// <summary>
	/// The one Commands object of the class fixture, shared by every test in the class.
	/// </summary>
	private readonly Commands commands_;

	public OutGameMenusTests(OutGameSceneFixture fixture)
	{
		commands_ = fixture.commands;
		// Runs before each test. Every test starts on the lobby page, whatever screen the previous
		// test ended on.
		OutGameFlow.BackToLobby(commands_);
	}

	/// <summary>
	/// Steps two frames after the command so the assertions that follow see the engine's updated
	/// state. Tests that need longer wait with RunFrames or RunUntil themselves.
	/// </summary>
	private void Run(string line)
	{
		commands_.Run(line);
		EngineLoop.RunFrames(2);
	}

	private static bool Open(PopupUIType type)
	{
		return OutGameFlow.Popups.IsOpenedPopupUIByType(type);
	}

	/// <summary>
	/// The local save of the current user under "save_data_" plus the user ID, so user 42 reads
	/// "save_data_42". It is empty when nothing is saved. A changed string before and after a click
	/// shows that the click saved.
	/// </summary>
	private static string SavedLocally
	{
		get { return PlayerPrefs.GetString("save_data_" + AccountInfoManager.instance.userID, string.Empty); }
	}

	/// <summary>The live components of a type whose objects are shown.</summary>
	private static List<T> Shown<T>() where T : Component
	{
		// activeInHierarchy also drops objects whose parent is inactive, so rows of a hidden page
		// are not counted.
		return UnityEngine.Object.FindObjectsOfType<T>().Where(v => v.gameObject.activeInHierarchy).ToList();
	}

	// ---- quests ----

	[Fact]
	public void Quest_GainingACompletedQuestsRewardShowsItAndSaves()
	{
		Run("click LobbyState OnChangeStateByFSMType Quest");
		// The test needs this quest to be complete on entry and its reward to be exactly 100
		// coins, as asserted below.
		QuestInfo login = AccountInfo<QuestInfoManager>.instance.GetQuestInfoByQuestID(1, 1);
		Assert.True(login.isComplete);
		int coin = OutGameFlow.Currency(CurrencyType.Coin);
		string saved = SavedLocally;

		// The completed quest sorts first; its row's button gains the reward.
		Run("click Quest_QuestPageInfoListItemUI OnGainRewardClick");

		Assert.True(login.isGainedReward);
		Assert.Equal(coin + 100, OutGameFlow.Currency(CurrencyType.Coin));
		Assert.True(Open(PopupUIType.RewardGainResult));
		// Comparing the whole save string shows that gaining the reward wrote a new local save.
		Assert.NotEqual(saved, SavedLocally);
	}

	[Fact]
	public void Quest_TheLevelTabShowsTheAchievementLevels()
	{
		Run("click LobbyState OnChangeStateByFSMType Quest");
		Run("click Quest_AvatarAchievementLevelTabUI OnSelectedGroupInfoClick");

		// activeSelf checks each page object itself: switching tabs deactivates one page and
		// activates the other.
		Assert.False(Commands.Find("Quest_QuestPageUI").gameObject.activeSelf);
		Assert.True(Commands.Find("Quest_AvatarAchievementLevelPageUI").gameObject.activeSelf);
		int levels = GameTable<AvatarAchievementLevelTableDataManager>.instance.GetCountOfAvatarAchievementLevelTableData();
		// The level page shows one row for each row of the achievement level table.
		Assert.Equal(levels, Shown<Quest_AvatarAchievementLevelPageLevelInfoListItemUI>().Count);
	}

	[Fact]
	public void Quest_AnEquipmentLevelUpCompletesItsQuestOnTheOpenPage()
	{
		Run("click LobbyState OnChangeStateByFSMType Quest");
		QuestInfo level_up = AccountInfo<QuestInfoManager>.instance.GetQuestInfoByQuestID(1, 3);
		Assert.False(level_up.isComplete);

		var items = AccountInfo<ItemInfoManager>.instance;
		// CreateItemInfo returns a list, and the first element is taken. The five materials below
		// are further copies of the same item.
		ItemInfo target = items.CreateItemInfo(1001, 1)[0];
		List<ItemInfo> materials = Enumerable.Range(0, 5).Select(i => items.CreateItemInfo(1001, 1)[0]).ToList();
		// Feeding the five materials must succeed and raise the target at least one level.
		Assert.True(items.smelter.ExpUpItem(target.uniqueID, materials));
		Assert.True(target.level > 1);

		// No frame runs between the level-up and these checks. Both the quest's completion and the
		// page's refresh happen inside the ExpUpItem call.
		Assert.True(level_up.isComplete);
		// The page refreshed on the quest's completion: its row now offers the reward.
		var row = Shown<Quest_QuestPageInfoListItemUI>().Single(v => level_up == Structure.Get(v, "info_"));
		Assert.True(((GameObject)Structure.Get(row, "button_obj_")).activeSelf);
	}

	// ---- shop ----

	private static Shop_ProductPageShopInfoListItemButtonUI ProductButton(int shop_id)
	{
		// Single throws unless exactly one shown button carries that shop ID.
		return Shown<Shop_ProductPageShopInfoListItemButtonUI>().Single(v => ((ShopInfo)Structure.Get(v, "info_")).shopID == shop_id);
	}

	/// <summary>The product's button, then the confirm popup's purchase button.</summary>
	private void Buy(int shop_id)
	{
		ProductButton(shop_id).OnPurchaseClick();
		// Two frames let the confirm popup open before it is checked.
		EngineLoop.RunFrames(2);
		Assert.True(Open(PopupUIType.PurchaseNotification));
		Run("click PurchaseNotificationPopupUI OnPurchaseClick");
	}

	private static bool Waiting
	{
		// Tests wait for this to be false before reading any result that depends on a server
		// answer, and assert it false to show that nothing is left pending.
		get { return WaitRequestUI.Instance.IsShow; }
	}

	[Fact]
	public void Shop_CategoryAndSubCategoryTabsSwitchTheProducts()
	{
		Run("click LobbyState OnChangeStateByFSMType Shop");
		// The results are sorted before comparing, because only which products are shown is
		// checked, not their order.
		Assert.Equal(new[] { 1, 2, 3 }, Shown<Shop_ProductPageShopInfoListItemButtonUI>().Select(v => ((ShopInfo)Structure.Get(v, "info_")).shopID).OrderBy(v => v));

		Run("click ShopState OnChangePageByCategory Package");
		// The page keeps its category in the private category_ field, compared here by enum name.
		Assert.Equal("Package", ((ShopCategory)Structure.Get(Shown<Shop_ProductPageUI>().Single(), "category_")).ToString());
		Assert.Equal(2, Shown<Shop_ProductPageTabListItemUI>().Count);
		Assert.Equal(8, ((ShopInfo)Structure.Get(Shown<Shop_ProductPageShopInfoListItemButtonUI>().Single(), "info_")).shopID);

		Run("click ShopState OnChangePageBySubCategory MATERIAL");
		Assert.Equal(new[] { 9, 10 }, Shown<Shop_ProductPageShopInfoListItemButtonUI>().Select(v => ((ShopInfo)Structure.Get(v, "info_")).shopID).OrderBy(v => v));
	}

	[Fact]
	public void Shop_BuyingWithRubiesPaysThemSavesToTheServerAndGrantsTheBox()
	{
		// Supplying 10 rubies first makes product 1 affordable whatever earlier tests spent. The
		// assertion below expects it to cost exactly 10.
		AccountInfo<CurrencyInfoManager>.instance.Supply(CurrencyType.RedCash, 10);
		Run("click LobbyState OnChangeStateByFSMType Shop");
		int ruby = OutGameFlow.Currency(CurrencyType.RedCash);
		int coin = OutGameFlow.Currency(CurrencyType.Coin);

		Buy(1);
		// RunUntil steps frames until the condition holds and reports whether it did.
		Assert.True(TestWorld.RunUntil(() => Open(PopupUIType.RewardGainResult)));

		Assert.Equal(ruby - 10, OutGameFlow.Currency(CurrencyType.RedCash));
		Assert.True(OutGameFlow.Currency(CurrencyType.Coin) > coin);
		Assert.False(Waiting);
	}

	[Fact]
	public void Shop_ACashProductIsUnpaid_NothingIsGranted()
	{
		Run("click LobbyState OnChangeStateByFSMType Shop");
		Run("click ShopState OnChangePageBySubCategory RedCash");
		int ruby = OutGameFlow.Currency(CurrencyType.RedCash);
		string failure = null;
		// The failure description arrives through this handler and is compared with the enum name
		// below.
		IAPAgent.instance.onFailOnce += description => failure = description;

		// No PayNextPurchase call precedes this purchase, and the test expects product 4 to fail
		// with PaymentDeclined. Nothing may be charged or granted.
		Buy(4);
		EngineLoop.RunFrames(5);

		Assert.Equal(PurchaseFailureReason.PaymentDeclined.ToString(), failure);
		Assert.False(Waiting);
		Assert.Equal(ruby, OutGameFlow.Currency(CurrencyType.RedCash));
		Assert.False(Open(PopupUIType.RewardGainResult));
	}

	[Fact]
	public void Shop_AnAdProductGrantsAfterTheWatchedAd()
	{
		Run("click LobbyState OnChangeStateByFSMType Shop");
		int coin = OutGameFlow.Currency(CurrencyType.Coin);

		Buy(2);
		// Product 2 first asks in a message box. OK leads on to the ad, and the grant follows it.
		Assert.True(MessageBoxUI.instance.IsShow);
		MessageBoxUI.instance.OnOKClick();
		Assert.True(TestWorld.RunUntil(() => Open(PopupUIType.RewardGainResult)));

		Assert.True(OutGameFlow.Currency(CurrencyType.Coin) > coin);
	}

	[Fact]
	public void Shop_APaidAnnuityUnlocksItsDailyReward()
	{
		Run("click LobbyState OnChangeStateByFSMType Shop");
		Run("click ShopState OnChangePageByCategory Annuity");
		// Quest group 4 is the annuity's reward group, locked until the annuity is paid.
		QuestInfoGroup annuity = AccountInfo<QuestInfoManager>.instance.GetQuestInfoGroupByGroupID(4);
		Assert.False(annuity.isUnlock);

		// The test's own payment: the billing stand-in pays this one purchase.
		UnityPurchasing.PayNextPurchase("annuity_monthly_pass");
		Run("click Shop_AnnuityPageShopInfoProductInfoUI OnPurchaseClick");
		Assert.True(Open(PopupUIType.PurchaseNotification));
		Run("click PurchaseNotificationPopupUI OnPurchaseClick");
		Assert.True(TestWorld.RunUntil(() => annuity.isUnlock && false == Waiting));
		// Paying the annuity grants nothing at once; its rewards come through the group's daily
		// quests.
		Assert.False(Open(PopupUIType.RewardGainResult));

		// The next day: the day's login completes the annuity's daily quest.
		QuestInfo daily = annuity.GetQuestInfoByIndex(0);
		// Setting the account's private daily finish time to now ends the current day. The two
		// frames let the new day's login complete the annuity's first daily quest.
		Structure.Set(AccountInfoManager.instance, "daily_finish_time_", ServerDateTime.UtcNow);
		EngineLoop.RunFrames(2);
		Assert.True(daily.isComplete);
		int ruby = OutGameFlow.Currency(CurrencyType.RedCash);
		Run("click Shop_AnnuityPageShopInfoQuestListItemUI OnGainReward");
		Assert.True(daily.isGainedReward);
		Assert.Equal(ruby + 10, OutGameFlow.Currency(CurrencyType.RedCash));
		Assert.True(Open(PopupUIType.RewardGainResult));
	}

	// ---- mail ----

	/// <summary>The server stand-in's admin page: a reward mail for the user's next download.</summary>
	private class SendMailRequest : ServerRequest
	{
		private readonly string json_;

		public SendMailRequest(int user_id, int item_id, int count)
		{
			// The doubled braces print as literal braces, so (7, 5002, 50) gives
			// {"user_id":7,"item_id":5002,"count":50}.
			json_ = string.Format("{{\"user_id\":{0},\"item_id\":{1},\"count\":{2}}}", user_id, item_id, count);
			// There is no packet and no callback: the body is built by CreateRequest below.
			Init(ServerRequestManager.instance.gameServerUrl, null, null);
		}

		protected override WWWRequest CreateRequest()
		{
			// The JSON is URL-escaped for the form body, while the sign key is computed over the
			// raw JSON text.
			return new WWWRequest(server_url_ + "/admin/send_mail", "json=" + Uri.EscapeDataString(json_) + "&sign_key=" + MakeSignKey(json_));
		}

		// The admin page's reply is no game Ack.
		protected override Net.Packets.Ack CreateAck(string text)
		{
			// Returning null skips parsing the reply as a game packet.
			return null;
		}
	}

	[Fact]
	public void Mail_EntryDownloadsAtMostEveryFiveMinutes_OneThenAllAreGained()
	{
		var request = new SendMailRequest(AccountInfoManager.instance.userID, 5002, 50);
		// The request is driven by calling FrameMove on each step until it is done, so the mail
		// exists on the server before the mail screen asks.
		Assert.True(TestWorld.RunUntil(() => { request.FrameMove(); return request.isDone; }));
		new SendMailRequest(AccountInfoManager.instance.userID, 5001, 500);
		var mails = AccountInfo<MailInfoManager>.instance;

		Run("click LobbyState OnChangeStateByFSMType Mail");
		// Entering the mail screen downloads the mails. The test waits for the request to finish
		// and for at least one mail to arrive.
		Assert.True(TestWorld.RunUntil(() => false == Waiting && mails.GetCountOfMailInfo() > 0));
		int count = mails.GetCountOfMailInfo();
		Run("click Mail_TabUI Set True");
		int ruby = OutGameFlow.Currency(CurrencyType.RedCash);
		string saved = SavedLocally;

		Run("click Mail_InfoUI OnGainClick");
		Assert.Equal(count - 1, mails.GetCountOfMailInfo());
		Assert.True(Open(PopupUIType.RewardGainResult));
		Assert.NotEqual(saved, SavedLocally);
		Run("click RewardGainResultPopupUI OnHideClick");

		// Gaining all must empty the list. The ruby check uses >= because the gained mails may add
		// rubies.
		Run("click Mail_GainAllUI OnGainAllClick");
		Assert.Equal(0, mails.GetCountOfMailInfo());
		Assert.True(Open(PopupUIType.RewardGainResult));
		Assert.True(OutGameFlow.Currency(CurrencyType.RedCash) >= ruby);

		// Within five minutes another entry asks the server nothing: a new mail waits there.
		request = new SendMailRequest(AccountInfoManager.instance.userID, 5001, 1);
		// This mail is on the server before the second entry below.
		Assert.True(TestWorld.RunUntil(() => { request.FrameMove(); return request.isDone; }));
		Run("click MailState OnBack");
		Run("click LobbyState OnChangeStateByFSMType Mail");
		// Right after re-entering within five minutes nothing is pending, so no download was
		// started.
		Assert.False(Waiting);
		// The condition is expected never to hold, so RunUntil's result is not asserted; the count
		// is checked afterwards instead.
		TestWorld.RunUntil(() => 0 < mails.GetCountOfMailInfo(), 1);
		Assert.Equal(0, mails.GetCountOfMailInfo());
	}

	// ---- ranking ----

	[Fact]
	public void Ranking_EachTabDownloadsOnceInFiveMinutes_ABetterScoreShowsInTheNextDownload()
	{
		Run("click LobbyState OnChangeStateByFSMType Ranking");
		Assert.True(TestWorld.RunUntil(() => false == Waiting));

		// The battle power tab: the updater sent this avatar's power at init; it is a row.
		var tab = (UIToggle)Commands.Find("RankingPageUI").transform.Find("Tab_Type2").GetComponent<UIToggle>();
		tab.Set(true);
		// Selecting the toggle downloads the battle power group. The wait ends once no request is
		// pending and the group has rows.
		Assert.True(TestWorld.RunUntil(() => false == Waiting && RankingManager.instance.GetRankingGroupByType(RankingType.Type2).GetCountOfRanking() > 0));
		var power_page = Shown<Ranking_TabPageUI>().Single(v => RankingType.Type2 == v.rankingType);
		// Passing false collects only active labels. One of them must show the user's name.
		var rows = ((UIWrapContent)Structure.Get(power_page, "wrap_content_")).GetComponentsInChildren<UILabel>(false);
		Assert.Contains(rows, v => AccountInfoManager.instance.userName == v.text);

		// Exp gained: the updater sends the level score; the level tab was downloaded on entry,
		// so it shows the new score only once five minutes have passed.
		var level = RankingManager.instance.GetRankingGroupByType(RankingType.Type1);
		int count = level.GetCountOfRanking();
		AccountInfo<AvatarInfoManager>.instance.selectedAvatarInfo.ExpUp(50);
		// Thirty frames give the updater time to send the new level score.
		EngineLoop.RunFrames(30);
		var state = RankingState.Instance;
		state.OnSelectRankingPageByRankingType(RankingType.Type1);
		Assert.False(Waiting);
		// The level tab was downloaded on entry less than five minutes ago, so selecting it again
		// sends nothing and its row count stays the same.
		Assert.Equal(count, level.GetCountOfRanking());

		((List<DateTime>)Structure.Get(state, "refresh_time_list_"))[(int)RankingType.Type1] = DateTime.MinValue;
		state.OnSelectRankingPageByRankingType(RankingType.Type1);
		Assert.True(TestWorld.RunUntil(() => false == Waiting && level.GetCountOfRanking() > count));
	}

	// ---- dungeon choice ----

	private void Mode(DungeonType type)
	{
		Run("click LobbyState OnChangeStateByFSMType SelectPlayOption");
		// The handler name is spelled as the state declares it. The dungeon type is passed by its
		// enum name.
		Run("click SelectPlayOptionState OnSelecPlayMode " + type);
	}

	[Theory]
	[InlineData(DungeonType.Normal, 101, 1001)]
	[InlineData(DungeonType.Daily, 0, 0)]
	[InlineData(DungeonType.Elite, 201, 2001)]
	[InlineData(DungeonType.Infinity, 401, 4001)]
	public void SelectDungeon_PlayLeavesToInGameWithTheDungeonAndItsFirstStage(DungeonType type, int dungeon_id, int stage_id)
	{
		if (DungeonType.Daily == type)
		{
			// Today's daily dungeon, with its free ticket.
			int day = ((int)ServerDateTime.UtcNow.DayOfWeek + 6) % 7;
			dungeon_id = 301 + day;
			stage_id = 3001 + day;
		}
		Mode(type);
		Assert.NotEmpty(Shown<SelectPlayOption_SelectDungeonListItemUI>().Where(v => v.dungeonType == type));

		SelectPlayOptionState.Instance.OnPlayDungeon(dungeon_id);

		var dungeons = AccountInfo<DungeonInfoManager>.instance;
		Assert.Equal(type, dungeons.selectedDungeonType);
		DungeonInfo selected = dungeons.GetDungeonInfoGroupBySelectedType().selectedDungeonInfo;
		Assert.Equal(dungeon_id, selected.dungeonTableData.dungeonID);
		Assert.Equal(stage_id, selected.selectedStageID);
		// Choosing a dungeon sets the leave state's target to InGame before the scene switch that
		// the next line waits for.
		Assert.Equal(SceneType.InGame, LeaveState.Instance.sceneType);
		Assert.True(TestWorld.RunUntil(() => "InGame" == TestWorld.MainScene));
	}

	[Fact]
	public void SelectDungeon_ADailyDungeonWithoutTicketsChargesOneAtItsPrice()
	{
		var group = AccountInfo<DungeonInfoManager>.instance.dailyDungeonInfoGroup;
		int day = ((int)ServerDateTime.UtcNow.DayOfWeek + 6) % 7;
		DailyDungeonInfoDailyGroup daily = group.GetDailyDungeonInfoDailyGroupByDungeonID(301 + day);
		// Uses up every ticket of today's daily dungeon, so playing it must offer to charge one.
		while (daily.IsConsumableTicket())
			((DailyDungeonInfoDailyGroupImpl)daily).ConsumeTicket();
		CurrencyType price_type = daily.GetChargePriceType();
		int price = daily.GetChargePrice();
		// Exactly one charge's price is supplied, so the check below sees that price taken once.
		AccountInfo<CurrencyInfoManager>.instance.Supply(price_type, price);
		int before = OutGameFlow.Currency(price_type);
		Mode(DungeonType.Daily);

		SelectPlayOptionState.Instance.OnPlayDungeon(301 + day);
		Assert.True(MessageBoxUI.instance.IsShow);
		// OK accepts the charge. The three frames let the payment and the leave to InGame begin.
		MessageBoxUI.instance.OnOKClick();
		EngineLoop.RunFrames(3);

		Assert.Equal(before - price, OutGameFlow.Currency(price_type));
		Assert.True(TestWorld.RunUntil(() => "InGame" == TestWorld.MainScene));
	}

	[Fact]
	public void SelectDungeon_EliteSweepClearPaysUsesATicketAndShowsTheClear()
	{
		EliteDungeonInfo elite = AccountInfo<DungeonInfoManager>.instance.eliteDungeonInfoGroup.GetEliteDungeonInfoByID(201);
		CurrencyType price_type = elite.eliteDungeonData.clearPriceType;
		// The clear price is supplied so the sweep can pay, however much of that currency earlier
		// tests left.
		AccountInfo<CurrencyInfoManager>.instance.Supply(price_type, elite.eliteDungeonData.clearPrice);
		int before = OutGameFlow.Currency(price_type);
		int tickets = elite.totalTicketCount;
		var rewards = AccountInfo<RewardInfoManager>.instance;
		int rewards_before = rewards.GetCountOfRewardInfo();
		Mode(DungeonType.Elite);

		Run("click SelectEliteDungeon_StatusEnterInfoUI OnClearClick");
		Assert.True(TestWorld.RunUntil(() => Open(PopupUIType.EliteDungeonClear), 5));

		// The sweep's rewards are elite clear rewards, as the elite clear's are.
		Assert.True(rewards_before < rewards.GetCountOfRewardInfo());
		// Every reward added since the count was taken must be an elite clear reward.
		for (int i = rewards_before; i < rewards.GetCountOfRewardInfo(); ++i)
			Assert.Equal(RewardType.EliteDungeonClear, rewards.GetRewardInfoByIndex(i).rewardType);

		Assert.Equal(tickets - 1, elite.totalTicketCount);
		Assert.Equal(before - elite.eliteDungeonData.clearPrice, OutGameFlow.Currency(price_type));
	}

	[Fact]
	public void SelectDungeon_AnEliteClearWaitingForATicketIsCancelledAndLeft_ALaterTicketSweepsNothing()
	{
		EliteDungeonInfo elite = AccountInfo<DungeonInfoManager>.instance.eliteDungeonInfoGroup.GetEliteDungeonInfoByID(201);
		// Uses up every ticket, so the clear below asks to buy one instead of sweeping.
		while (elite.IsConsumableTicket())
			elite.ConsumeTicket();
		CurrencyType price_type = elite.eliteDungeonData.clearPriceType;
		AccountInfo<CurrencyInfoManager>.instance.Supply(price_type, elite.eliteDungeonData.clearPrice);
		int before = OutGameFlow.Currency(price_type);
		Mode(DungeonType.Elite);

		// No ticket: the clear offers to buy one; the player declines and goes home.
		Run("click SelectEliteDungeon_StatusEnterInfoUI OnClearClick");
		Assert.True(MessageBoxUI.instance.IsShow);
		Run("click MessageBoxUI OnCancelClick");
		Run("click SelectPlayOptionState OnHome");
		Assert.IsType<LobbyPageUI>(OutGameFlow.CurrentPage);

		// A ticket charged after leaving must stay unused: the cancelled clear does not resume and
		// spend it or the price.
		elite.ChargeTicket();
		EngineLoop.RunFrames(5);

		Assert.Equal(1, elite.totalTicketCount);
		Assert.Equal(before, OutGameFlow.Currency(price_type));
	}

	[Fact]
	public void SelectDungeon_InfinitySweepClearUsesTheSweepAndShowsTheFloorsRewards()
	{
		var group = AccountInfo<DungeonInfoManager>.instance.infinityDungeonInfoGroup;
		((DungeonInfoImpl)group.GetInfinityDungeonInfoByID(401)).isClear = true;
		Assert.True(group.isSweepClearable);
		Mode(DungeonType.Infinity);
		List<RewardInfo> shown = null;
		// The handler receives the dungeon ID and the rewards that the sweep reports for display.
		SelectPlayOptionState.Instance.onSweepClear += (id, rewards) => shown = rewards;

		Run("click SelectInfinityDungeon_StatusEnterInfoUI OnClearClick");

		// The sweep uses up the group's sweep, so it is no longer sweepable.
		Assert.False(group.isSweepClearable);
		Assert.NotEmpty(shown);
		Assert.True(Commands.Find("SelectInfinityDungeon_ClearResultUI").gameObject.activeInHierarchy);
	}
}
