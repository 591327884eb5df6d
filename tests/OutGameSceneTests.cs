/*
 * Drives the OutGame scene through its button handlers and checks what each screen and account
 * manager holds afterwards. A class fixture logs one guest in through ServerConnect and reaches
 * OutGame; OutGameFlow reads the scene's state machine and popup manager and brings every test
 * back to a lobby with no popup open. Each test class constructor calls Lobby, so tests start from
 * that lobby whatever the previous one left. The leave and language classes have fixtures of their
 * own because they end the session by moving to CI. All classes share the "Engine" collection, so
 * xUnit runs them one after another.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Common;
using Common.UI;
using OutGame;
using OutGame.FSM;
using OutGame.UI;
using Start;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// One logged-in guest on the server stand-in, in the OutGame scene that the start builds: shared
/// by the tests of a class (the login takes real time; the tests then use frames).
/// </summary>
public class OutGameSceneFixture : IDisposable
{
	/// <summary>
	/// Created after the world reset and disposed after the engine loop is reset, so no frame runs
	/// against a closed server.
	/// </summary>
	private readonly TestServer server_;

	/// <summary>
	/// Its writer is TextWriter.Null, so nothing is printed; tests read the screen through Show()
	/// instead.
	/// </summary>
	public readonly Commands commands = new Commands(TextWriter.Null);

	public OutGameSceneFixture()
	{
		// Runs first, before the server exists and before any scene loads.
		TestWorld.FreshProcess();
		server_ = new TestServer();

		// ServerConnect logs a new guest in; past the tutorial, the touch opens OutGame.
		SceneManager.LoadScene("ServerConnect", LoadSceneMode.Single);
		// The assertion message names the stage that did not arrive, so a failure tells login from
		// scene change.
		Assert.True(TestWorld.RunUntil(TestWorld.LoggedIn), "login");
		// Set after login has filled the account and before the touch, which is when the flag is
		// read.
		AccountInfoManager.instance.isTutorialable = false;
		commands.Run("click ServerConnectPageUI OnTouchScreenClick");
		// Waits for both the scene name and the state machine singleton, since the name can change
		// before the FSM exists.
		Assert.True(TestWorld.RunUntil(() => TestWorld.MainScene == "OutGame" && null != OutGameFSM.instance), "OutGame");
	}

	public void Dispose()
	{
		// Reset comes before the server is disposed, so frames stop before the connection goes
		// away.
		EngineLoop.Reset();
		server_.Dispose();
	}
}

public static class OutGameFlow
{
	public static Utility.State CurrentState
	{
		// Reads the private fields state_machine_ and curr_state_ by reflection; renaming either
		// breaks every lobby check.
		get { return (Utility.State)Structure.Get(Structure.Get(OutGameFSM.instance, "state_machine_"), "curr_state_"); }
	}

	public static PageUI CurrentPage
	{
		get { return Common.UI.PageUIManager<PageUIType, PageUI>.instance.currPageUI; }
	}

	public static PopupUIManager<PopupUIType, PopupUI> Popups
	{
		get { return PopupUIManager<PopupUIType, PopupUI>.Instance; }
	}

	/// <summary>The lobby with no popup open: names the avatar first if the scene asks for it.</summary>
	public static void Lobby(Commands commands)
	{
		// Loads only when another scene is current; otherwise the running OutGame is kept with its
		// state.
		if ("OutGame" != TestWorld.MainScene)
			SceneManager.LoadScene("OutGame", LoadSceneMode.Single);
		// The predicate runs on each step: while the singletons are missing it returns false; if
		// the name popup is open it types "Tester" and submits; it succeeds only once the state is
		// LobbyState.
		Assert.True(TestWorld.RunUntil(() =>
		{
			if (null == OutGameFSM.instance || null == Popups)
				return false;
			if (Popups.IsOpenedPopupUIByType(PopupUIType.InputAvatarName))
			{
				commands.Run("input InputAvatarNamePopupUI Tester");
				commands.Run("click InputAvatarNamePopupUI OnHideClick");
			}
			return CurrentState is LobbyState;
		}), "lobby");
		// Clears any message box and every popup so a test starts with nothing on top; the two
		// frames let the closing take effect.
		if (MessageBoxUI.instance.IsShow)
			MessageBoxUI.instance.End();
		Popups.ClosePopupUIAll();
		EngineLoop.RunFrames(2);
	}

	/// <summary>Each job starts from the lobby, whichever screen the previous one ended on.</summary>
	public static void BackToLobby(Commands commands)
	{
		// Forces the Lobby state only in a live OutGame that is elsewhere; any other case is left
		// to Lobby, which loads the scene.
		if (null != OutGameFSM.instance && "OutGame" == TestWorld.MainScene && false == CurrentState is LobbyState)
		{
			MessageBoxUI.instance.End();
			Popups.ClosePopupUIAll();
			OutGameFSM.instance.SetNextState(OutGameFSMType.Lobby);
		}
		Lobby(commands);
	}

	public static int Currency(CurrencyType type)
	{
		// Reads the value field of the account's currency record of that type.
		return AccountInfo<CurrencyInfoManager>.instance.GetCurrencyInfoOfType(type).value;
	}
}

// The jobs of the OutGame scene, from the start's registry, through the handlers its buttons call.
[Collection("Engine")]
public class OutGameSceneTests : IClassFixture<OutGameSceneFixture>
{
	private readonly Commands commands_;

	public OutGameSceneTests(OutGameSceneFixture fixture)
	{
		// xUnit builds a new instance for every test, so this constructor returns to the lobby
		// before each one.
		commands_ = fixture.commands;
		OutGameFlow.Lobby(commands_);
	}

	private static bool ToastShown
	{
		// The toast counts as shown while its private root object is active.
		get { return ((GameObject)Structure.Get(ToastPopupUI.instance, "root_object_")).activeSelf; }
	}

	[Fact]
	public void Ready_ANewAccountNamesTheAvatarThenTheLobbyShows()
	{
		// A new account has no name: the scene asks for one before the lobby.
		AccountInfoManager.instance.userName = string.Empty;
		// Reloading with an empty name makes the scene open the name popup instead of going to the
		// lobby.
		SceneManager.LoadScene("OutGame", LoadSceneMode.Single);
		Assert.True(TestWorld.RunUntil(() => null != OutGameFlow.Popups && OutGameFlow.Popups.IsOpenedPopupUIByType(PopupUIType.InputAvatarName)));
		var popup = (InputAvatarNamePopupUI)Commands.Find("InputAvatarNamePopupUI");
		var input = (UIInput)Structure.Get(popup, "name_input_");

		// Both an empty name and one with a leading space are refused: a toast with KEY_COMMON_10,
		// the popup stays open and the stored name remains empty.
		foreach (string bad in new[] { string.Empty, " Tester" })
		{
			input.value = bad;
			popup.OnHideClick();
			EngineLoop.RunFrames(2);
			Assert.True(ToastShown);
			Assert.Contains(StringTable.Get("KEY_COMMON_10"), commands_.Show());
			Assert.True(OutGameFlow.Popups.IsOpenedPopupUIByType(PopupUIType.InputAvatarName));
			Assert.Equal(string.Empty, AccountInfoManager.instance.userName);
			// Lets the toast of this round go away, so the next round's ToastShown check cannot
			// pass on the earlier one.
			EngineLoop.RunSeconds(2.5f);
		}

		// Twelve characters pass; the lobby follows only once the server has taken the save.
		commands_.Run("input InputAvatarNamePopupUI Tester123456");
		commands_.Run("click InputAvatarNamePopupUI OnHideClick");
		// Polled rather than stepped by frames, because the lobby comes only after the server
		// answers the save.
		Assert.True(TestWorld.RunUntil(() => OutGameFlow.CurrentState is LobbyState));
		Assert.Equal("Tester123456", AccountInfoManager.instance.userName);
		Assert.IsType<LobbyPageUI>(OutGameFlow.CurrentPage);
		Assert.False(OutGameFlow.Popups.IsOpenedPopupUIByType(PopupUIType.InputAvatarName));
	}

	[Fact]
	public void Lobby_EachMenuButtonChangesToItsScreen()
	{
		// Maps each menu component to the page type its OnMenuClick should bring up.
		var menus = new Dictionary<string, Type>
		{
			{ "Lobby_MainMenuGroupItemAvatarUI", typeof(AvatarPageUI) },
			{ "Lobby_MainMenuGroupItemElixirUI", typeof(ElixirPageUI) },
			{ "Lobby_MainMenuGroupItemQuestUI", typeof(QuestPageUI) },
			{ "Lobby_MainMenuGroupItemShopUI", typeof(ShopPageUI) },
			{ "Lobby_MainMenuGroupItemSkillUI", typeof(SkillPageUI) },
			{ "Lobby_PlayGameMenuGroupItemPlayOptionUI", typeof(SelectPlayOptionPageUI) },
			{ "Lobby_SubMenuGroupItemMailUI", typeof(MailPageUI) },
			{ "Lobby_SubMenuGroupItemRankingUI", typeof(RankingPageUI) },
		};
		foreach (var menu in menus)
		{
			commands_.Run("click " + menu.Key + " OnMenuClick");
			EngineLoop.RunFrames(3);
			Assert.IsType(menu.Value, OutGameFlow.CurrentPage);
			// The screen text names the current page as "page: " followed by the type name.
			Assert.Contains("page: " + menu.Value.Name, commands_.Show());

			// Returns to the lobby between menus so every click is made from the lobby page.
			commands_.Run("click LobbyState OnChangeStateByFSMType Lobby");
			EngineLoop.RunFrames(3);
			Assert.IsType<LobbyPageUI>(OutGameFlow.CurrentPage);
		}

		// Option and Attendance open popups rather than pages; after both clicks both popups are
		// open together.
		commands_.Run("click Lobby_SubMenuGroupItemOptionUI OnMenuClick");
		commands_.Run("click Lobby_SubMenuGroupItemAttendanceUI OnMenuClick");
		EngineLoop.RunFrames(2);
		Assert.True(OutGameFlow.Popups.IsOpenedPopupUIByType(PopupUIType.GameOption));
		Assert.True(OutGameFlow.Popups.IsOpenedPopupUIByType(PopupUIType.Attendance));
	}

	[Fact]
	public void Lobby_LastStageStartsThatStage()
	{
		bool in_game = false;
		// The callback for InGame sets the flag, which shows the test that the scene change was
		// reached.
		SceneRegistry.Register("InGame", () => in_game = true);
		var dungeons = AccountInfo<DungeonInfoManager>.instance;
		// Read before the click so the stage afterwards can be compared with the one shown as last
		// stage.
		int stage_id = dungeons.normalDungeonInfoGroup.selectedDungeonInfo.selectedStageInfo.stageID;

		commands_.Run("click Lobby_PlayGameMenuGroupItemLastStageUI OnMenuClick");
		Assert.True(TestWorld.RunUntil(() => in_game));

		Assert.Equal(DungeonType.Normal, dungeons.selectedDungeonType);
		Assert.Equal(stage_id, dungeons.GetSelectedDungeonInfoBySelectedType().selectedStageInfo.stageID);
	}

	[Fact]
	public void Lobby_QuitAsksForConfirmation()
	{
		// Escape in the lobby shows a confirmation with KEY_COMMON_1; cancelling closes it and no
		// quit is requested.
		UnityEngine.Input.PressKey(KeyCode.Escape);
		EngineLoop.RunFrames(2);
		Assert.True(MessageBoxUI.instance.IsShow);
		Assert.Contains(StringTable.Get("KEY_COMMON_1"), commands_.Show());

		commands_.Run("click MessageBoxUI OnCancelClick");
		EngineLoop.RunFrames(2);
		Assert.False(EngineLoop.quitRequested);
		Assert.False(MessageBoxUI.instance.IsShow);
	}

	[Fact]
	public void Options_AreKeptInGameOption()
	{
		var option = GameOption.instance;
		commands_.Run("click Lobby_SubMenuGroupItemOptionUI OnMenuClick");
		commands_.Run("click GameOptionPopupUI SelectPopupType Settings");
		commands_.Run("click GameOption_SettingPageBGMSoundUI OnBgmOffClick");
		commands_.Run("click GameOption_SettingPageFXSoundUI OnFxOffClick");
		commands_.Run("click GameOption_SettingPageGraphicQualityUI OnLowClick");
		var fps = (List<GameOption_SettingPageFPSItemUI>)Structure.Get(Commands.Find("GameOption_SettingPageFPSUI"), "item_ui_list_");
		// The FPS items are indexed by casting the frame rate value, so this relies on the list
		// following the enum order.
		fps[(int)FrameRateType.Frame_30].OnSelectFrameClick();
		var bgm = Commands.Find("GameOption_SettingPageBGMSoundUI");
		((UIProgressBar)Structure.Get(bgm, "volume_progress_bar_")).value = 0.25f;
		commands_.Run("click GameOption_SettingPageBGMSoundUI OnChangeVolumeValue");
		commands_.Run("click GameOptionPopupUI SelectPopupType PlayOption");
		commands_.Run("click GameOption_PlayOptionPageGameAlarmUI OnAlarmOffClick");

		Assert.False(option.bgmSound);
		Assert.False(option.fxSound);
		Assert.Equal(GraphicQualityType.Low, option.graphicQuality);
		Assert.Equal(FrameRateType.Frame_30, option.frameRate);
		Assert.Equal(0.25f, option.bgmSoundVolume);
		Assert.False(option.enablePush);

		// Only push and background music are turned back on; the other settings stay as this test
		// left them.
		commands_.Run("click GameOption_PlayOptionPageGameAlarmUI OnAlarmOnClick");
		commands_.Run("click GameOption_SettingPageBGMSoundUI OnBgmOnClick");
		Assert.True(option.enablePush);
		Assert.True(option.bgmSound);
	}

	[Fact]
	public void Options_ACouponIsSentToTheServerAndItsErrorShown()
	{
		commands_.Run("click Lobby_SubMenuGroupItemOptionUI OnMenuClick");
		commands_.Run("input GameOption_InfomationPageCouponUI abcd");
		// "abcd" is refused on the client at once with KEY_GAMEOPTION_2, with no wait; the longer
		// dashed code goes to the server.
		commands_.Run("click GameOption_InfomationPageCouponUI OnUseCouponClick");
		Assert.Contains(StringTable.Get("KEY_GAMEOPTION_2"), commands_.Show());
		MessageBoxUI.instance.End();

		commands_.Run("input GameOption_InfomationPageCouponUI abcd-efgh-ijkl-mnop");
		commands_.Run("click GameOption_InfomationPageCouponUI OnUseCouponClick");
		string error = StringTable.Get("KEY_SERVER_ERROR_NOT_FOUND_COUPONID");
		// The server does not know the coupon, and its error text appears once the answer arrives.
		Assert.True(TestWorld.RunUntil(() => commands_.Show().Contains(error)));
	}

	[Fact]
	public void Options_GoogleLinksWithTheSignInSetting()
	{
		commands_.Run("click Lobby_SubMenuGroupItemOptionUI OnMenuClick");
		commands_.Run("click GameOptionPopupUI SelectPopupType Account");
		string signed_in = StringTable.Get("KEY_GAMEOPTION_GOOGLE");

		// With no player id set, the sign-in fails: a message box shows and the social login stays
		// off.
		Environment.SetEnvironmentVariable("GPGS_PLAYER_ID", null);
		commands_.Run("click GameOption_AccountPageSocialLoginGooglePlayUI OnLoginClick");
		Assert.True(TestWorld.RunUntil(() => MessageBoxUI.instance.IsShow));
		Assert.False(SocialManager.instance.isLogin);
		MessageBoxUI.instance.End();

		Environment.SetEnvironmentVariable("GPGS_PLAYER_ID", "g-outscene");
		try
		{
			commands_.Run("click GameOption_AccountPageSocialLoginGooglePlayUI OnLoginClick");
			Assert.True(TestWorld.RunUntil(() => SocialManager.instance.isLogin && false == WaitRequestUI.Instance.IsShow));
			// Thirty more frames make sure no message box appears late after a successful sign-in.
			EngineLoop.RunFrames(30);
			Assert.False(MessageBoxUI.instance.IsShow);
			commands_.Run("click GameOption_AccountPageSocialLoginGooglePlayUI OnLogoutClick");
			Assert.True(TestWorld.RunUntil(() => false == SocialManager.instance.isLogin));
		}
		finally
		{
			// Cleared in finally so later tests never see a signed-in player id.
			Environment.SetEnvironmentVariable("GPGS_PLAYER_ID", null);
		}
	}

	[Fact]
	public void Attendance_TodaysRewardIsGainedOnce()
	{
		var attendance = AccountInfo<AttendanceInfoManager>.instance;
		// The fresh account from the fixture has today's attendance reward still to gain.
		Assert.True(attendance.HasGainable());
		commands_.Run("click Lobby_SubMenuGroupItemAttendanceUI OnMenuClick");
		EngineLoop.RunFrames(2);
		int before = OutGameFlow.Currency(CurrencyType.Coin);

		commands_.Run("click AttendancePopupUI OnGainRewardClick");
		EngineLoop.RunFrames(2);
		Assert.True(OutGameFlow.Popups.IsOpenedPopupUIByType(PopupUIType.RewardGainResult));
		int after = OutGameFlow.Currency(CurrencyType.Coin);
		Assert.True(after > before);
		Assert.False(attendance.HasGainable());

		// A second gain leaves the coin count where the first one put it.
		commands_.Run("click AttendancePopupUI OnGainRewardClick");
		EngineLoop.RunFrames(2);
		Assert.Equal(after, OutGameFlow.Currency(CurrencyType.Coin));
	}

	/// <summary>
	/// Linear search by serialADID; returns -1 when the ad is absent, which would make the list
	/// index below throw.
	/// </summary>
	private static int IndexOf(SerialADInfo info)
	{
		var serial_ads = AccountInfo<SerialADInfoManager>.instance;
		for (int i = 0; i < serial_ads.GetCountOfSerialADInfo(); ++i)
		{
			if (serial_ads.GetSerialADInfoByIndex(i).serialADID == info.serialADID)
				return i;
		}
		return -1;
	}

	[Fact]
	public void SerialAD_TheFinishedViewGivesItsRewardAndMovesOn()
	{
		var serial_ads = AccountInfo<SerialADInfoManager>.instance;
		SerialADInfo first = serial_ads.selectedInfo;
		// The wait of the first ad has gone by.
		Structure.Set(first, "wait_finish_time_", Net.ServerDateTime.UtcNow.AddSeconds(-1));
		commands_.Run("click Lobby_SerialADGroupItemUI OnMenuClick");
		EngineLoop.RunFrames(2);

		// Picks the row by the ad's index in the manager, which assumes the UI list follows the
		// manager's order.
		var info_ui = ((List<SerialAD_InfoUI>)Structure.Get(Commands.Find("SerialAD_InfoListUI"), "reward_ui_list_"))[IndexOf(first)];
		info_ui.OnGainRewardClick();
		// Confirms the message box that the gain click brings up.
		commands_.Run("click MessageBoxUI OnOKClick");
		Assert.True(TestWorld.RunUntil(() => OutGameFlow.Popups.IsOpenedPopupUIByType(PopupUIType.RewardGainResult)));

		Assert.True(first.isGainedReward);
		// After the reward the selection moves to another ad whose wait has not yet run out.
		Assert.NotEqual(first.serialADID, serial_ads.selectedInfo.serialADID);
		Assert.False(serial_ads.selectedInfo.isExpiredWaitTime);
	}

	[Fact]
	public void RankingUpdater_SendsAScoreWhenItImproves()
	{
		var avatar = AccountInfo<AvatarInfoManager>.instance.selectedAvatarInfo;
		var rankings = AccountInfo<RankingInfoManager>.instance;
		// The lobby's start sent the battle power; the server answered with a rank.
		Assert.True(TestWorld.RunUntil(() => null != rankings.GetRankingInfoByType(RankingType.Type2)));
		// Both sides are cast to int, so the rank score matches the battle power with its fraction
		// dropped.
		Assert.Equal((int)avatar.GetBattlePower(), (int)rankings.GetRankingInfoByType(RankingType.Type2).score);

		// The gained experience is sent as the Type1 score; once it is sent, the same value no
		// longer counts as an update.
		avatar.ExpUp(50);
		double exp = avatar.absoluteExp;
		Assert.True(TestWorld.RunUntil(() => null != rankings.GetRankingInfoByType(RankingType.Type1) && exp == rankings.GetRankingInfoByType(RankingType.Type1).score));
		Assert.False(RankingUpdater.instance.IsValidUpdateLevel(exp));
	}

	[Fact]
	public void NoticeUIAgent_ShowsQueuedNoticesOneAtATime()
	{
		var avatar = AccountInfo<AvatarInfoManager>.instance.selectedAvatarInfo;
		var battle_power = (GameObject)Structure.Get(BattlePowerNoticeUI.instance, "obj_");
		var ranking = (GameObject)Structure.Get(ChangeRankingNoticeUI.instance, "obj_");

		// A battle-power change and a ranking change, queued in the same frame.
		typeof(NoticeUIAgent).GetMethod("OnAvatarChangeBattlePower", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
			.Invoke(NoticeUIAgent.instance, new object[] { avatar, avatar.GetBattlePower() - 100 });
		// Two ranking updates in the same frame, queued behind the battle-power notice.
		AccountInfo<RankingInfoManager>.instance.UpdateRankingInfo(RankingType.Type3, 9, 1234);
		AccountInfo<RankingInfoManager>.instance.UpdateRankingInfo(RankingType.Type3, 7, 1240);
		EngineLoop.RunFrames(2);
		// Only the first queued notice is shown; the ranking notice follows when the battle-power
		// one hides.
		Assert.True(battle_power.activeSelf);
		Assert.False(ranking.activeSelf);

		Assert.True(TestWorld.RunUntil(() => ranking.activeSelf));
		Assert.False(battle_power.activeSelf);
		Assert.True(TestWorld.RunUntil(() => false == ranking.activeSelf));
	}

	[Fact]
	public void PushEventAgent_RegistersAFreeProductsPush()
	{
		var shop = AccountInfo<ShopInfoManager>.instance;
		// Shop id 3 is asserted to be free before its push is tried.
		ShopInfo free = shop.GetShopInfoByShopID(3);
		Assert.Equal(PriceType.Free, free.priceType);
		// The push table is keyed by shopID.
		var pushes = (System.Collections.IDictionary)Structure.Get(IGAWorksManager.instance, "push_event_dict_");

		GameOption.instance.enablePush = false;
		// With push disabled nothing is registered; the same call after enabling adds the entry.
		PushEventAgent.instance.RegistPushEventFromFreeType(free);
		Assert.False(pushes.Contains(free.shopID));

		GameOption.instance.enablePush = true;
		PushEventAgent.instance.RegistPushEventFromFreeType(free);
		Assert.True(pushes.Contains(free.shopID));
	}
}

// Leaving the OutGame scene to CI ends the session: a lobby of its own.
[Collection("Engine")]
public class OutGameSceneLeaveTests : IClassFixture<OutGameSceneFixture>
{
	private readonly Commands commands_;

	public OutGameSceneLeaveTests(OutGameSceneFixture fixture)
	{
		// This class gets its own fixture, so leaving to CI does not end the session the other
		// tests use.
		commands_ = fixture.commands;
		// CI is registered with an empty callback, so loading it only changes the scene name.
		SceneRegistry.Register("CI", () => { });
		OutGameFlow.Lobby(commands_);
	}

	[Fact]
	public void Leave_ToCISavesWithTheSessionRemoved()
	{
		Assert.True(NetworkAgent.instance.isConnected);
		// The target scene is set on the LeaveState singleton before the state machine moves to
		// it.
		Utility.State<LeaveState>.Instance.sceneType = SceneType.CI;
		OutGameFSM.instance.SetNextState(OutGameFSMType.Leave);
		Assert.True(TestWorld.RunUntil(() => "CI" == TestWorld.MainScene));

		// The save went with the session's removal: the same session is refused afterwards.
		Net.Packets.SaveUserDataAck probe = null;
		// A save sent with the same user after leaving is refused with FailedExpireSessionKey,
		// which shows the session was removed.
		Net.ServerRequestManager.instance.SendSaveUserDataReq(AccountInfoManager.instance.userID, string.Empty, false, ack => probe = ack);
		// The next scene's manager sends what the queue holds.
		Assert.True(TestWorld.RunUntil(() => { NetworkAgent.instance.MoveFrame(); return null != probe; }));
		Assert.Equal(Net.ServerErrorType.FailedExpireSessionKey, probe.errorType);
	}

}

// The language change leaves to CI too (and ends the session): a lobby of its own.
[Collection("Engine")]
public class OutGameSceneLanguageTests : IClassFixture<OutGameSceneFixture>
{
	private readonly Commands commands_;

	public OutGameSceneLanguageTests(OutGameSceneFixture fixture)
	{
		commands_ = fixture.commands;
		SceneRegistry.Register("CI", () => { });
		OutGameFlow.Lobby(commands_);
	}

	[Fact]
	public void Options_LanguageChangeGoesBackToCI()
	{
		commands_.Run("click Lobby_SubMenuGroupItemOptionUI OnMenuClick");
		commands_.Run("click GameOptionPopupUI SelectPopupType PlayOption");
		var items = (List<GameOption_PlayOptionPageLanguageItemUI>)Structure.Get(Commands.Find("GameOption_PlayOptionPageLanguageUI"), "item_ui_list_");
		Utility.LanguageType before = GameOption.instance.language;
		// Picks the first visible item whose private language differs from the current one.
		GameOption_PlayOptionPageLanguageItemUI other = items.Find(i => i.gameObject.activeSelf && (Utility.LanguageType)Structure.Get(i, "language_type_") != before);

		other.OnSelectLanguageClick();
		// Choosing another language asks for confirmation with KEY_GAMEOPTION_30 before leaving.
		Assert.Contains(StringTable.Get("KEY_GAMEOPTION_30"), commands_.Show());
		commands_.Run("click MessageBoxUI OnOKClick");
		Assert.True(TestWorld.RunUntil(() => "CI" == TestWorld.MainScene));
		Assert.NotEqual(before, GameOption.instance.language);
		// Restores the language so later fixtures start with the one this test found.
		GameOption.instance.language = before;
	}
}
