using System;
using System.Collections;
using System.IO;
using Common;
using Common.UI;
using InGame;
using Start;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// A guest logged in on the server stand-in through the start's ServerConnect scene: the ground of
/// the session upkeep that runs in every scene.
/// </summary>
public abstract class LoggedInSession : IDisposable
{
	protected readonly Commands commands = new Commands(TextWriter.Null);
	private readonly TestServer server_;

	protected LoggedInSession()
	{
		// A NetworkAgent made by a scene's OnDestroy while the last test's Reset ran is outside the
		// engine's lists (it would get no OnApplicationPause): it goes, and the login makes a new one.
		if (false == Utility.MonoSingleton<NetworkAgent>.IsInvalid)
			UnityEngine.Object.DestroyImmediate(NetworkAgent.instance.gameObject);
		FillBlanks.log = TextWriter.Null;
		TestWorld.FreshProcess();

		server_ = new TestServer();
		LogIn();
	}

	/// <summary>Opens ServerConnect and lets its login finish ("touch to start" shown).</summary>
	protected void LogIn()
	{
		SceneManager.LoadScene("ServerConnect", LoadSceneMode.Single);
		Assert.True(TestWorld.RunUntil(TestWorld.LoggedIn), "login");
	}

	public virtual void Dispose()
	{
		EngineLoop.Reset();
		Net.ServerDateTime.dateTime = DateTime.UtcNow;
		server_.Dispose();
	}

	/// <summary>Every request the client sent has had its answer.</summary>
	protected static bool NoRequestPending()
	{
		return 0 == ((ICollection)Structure.Get(Net.ServerRequestManager.instance, "request_list_")).Count;
	}
}

/// <summary>The session upkeep of NetworkAgent: the pause, the resume, the server check, the save on quit.</summary>
[Collection("Engine")]
public class SessionUpkeepTests : LoggedInSession
{
	[Fact]
	public void ResumeUnderTenMinutes_ResurrectsTheSessionThatTheServerCheckThenKeeps()
	{
		Application.Pause(true);
		Assert.True(TestWorld.RunUntil(NoRequestPending), "the save on pause");

		Application.Pause(false);
		Assert.True(NetworkAgent.instance.waitTimeSync);
		Assert.True(WaitRequestUI.Instance.IsShow);
		Assert.True(TestWorld.RunUntil(() => false == NetworkAgent.instance.waitTimeSync), "the resurrect reply");
		Assert.False(WaitRequestUI.Instance.IsShow);

		// The check two minutes on finds the session alive.
		EngineLoop.RunSeconds(121f);
		Assert.True(TestWorld.RunUntil(NoRequestPending), "the server check");
		Assert.False(MessageBoxUI.instance.IsShow, commands.Show());
		Assert.True(NetworkAgent.instance.isConnected);
	}

	[Fact]
	public void ResumeAfterTenMinutes_SaysTheSessionExpiredAndGoesBackToCI()
	{
		Application.Pause(true);
		Assert.True(TestWorld.RunUntil(NoRequestPending), "the save on pause");

		// Eleven minutes in the background.
		Net.ServerDateTime.dateTime = DateTime.UtcNow.AddMinutes(11);
		Application.Pause(false);

		Assert.True(MessageBoxUI.instance.IsShow);
		Assert.Contains(StringTable.Get("KEY_SERVER_ERROR_FailedExpireSessionKey"), commands.Show());
		commands.Run("click MessageBoxUI OnOKClick");
		EngineLoop.Frame();
		Assert.Equal("CI", TestWorld.MainScene);
	}

	[Fact]
	public void Quit_SavesToTheServerAndTheNextLoginLoadsIt()
	{
		AccountInfoManager.instance.userName = "Upkeep";
		int user_id = AccountInfoManager.instance.userID;

		Application.Quit();
		Assert.True(TestWorld.RunUntil(NoRequestPending), "the save on quit");

		// The next start of the app: only the login ids are on the device.
		PlayerPrefs.DeleteKey(string.Format("save_data_{0}", user_id));
		EngineLoop.Reset();
		Scenes.RegisterAll();
		LogIn();

		Assert.Equal(user_id, AccountInfoManager.instance.userID);
		Assert.Equal("Upkeep", AccountInfoManager.instance.userName);
	}
}

/// <summary>
/// The notices that progress raises (avatar level up, battle power, quest complete) in OutGame,
/// through NoticeUIAgent: the level up and the quest at once, the battle power through its queue.
/// </summary>
[Collection("Engine")]
public class OutGameNoticeTests : IClassFixture<OutGameSceneFixture>
{
	private readonly Commands commands_;

	public OutGameNoticeTests(OutGameSceneFixture fixture)
	{
		commands_ = fixture.commands;
		OutGameFlow.Lobby(commands_);
	}

	[Fact]
	public void LevelUpBattlePowerAndQuestComplete_ShowTheirNotices()
	{
		AvatarInfo avatar = AccountInfo<AvatarInfoManager>.instance.selectedAvatarInfo;
		double battle_power = avatar.GetBattlePower();

		// What an experience reward and a gold reward do.
		Assert.True(avatar.ExpUp(1000));
		AccountInfo<CurrencyInfoManager>.instance.Supply(CurrencyType.Gold, 1000);
		EngineLoop.RunFrames(2);

		string screen = commands_.Show();
		Assert.Contains("notice: AvatarLevelUpNoticeUI", screen);
		Assert.Contains(string.Format("level_label: Lv.{0}", avatar.level), screen);
		Assert.Contains("notice: CompleteQuestNoticeUI", screen);
		Assert.Contains("description_label: " + AccountInfo<QuestInfoManager>.instance.GetQuestInfoByQuestID(3, 24).questTableData.description, screen);
		Assert.Contains("notice: BattlePowerNoticeUI", screen);
		Assert.Contains(string.Format("battle_power_label: {0:#,##0}", avatar.GetBattlePower()), screen);
		Assert.Contains(string.Format("variance_label: {0:#,##0}", avatar.GetBattlePower() - battle_power), screen);

		// Shown for a while, then gone; the queue is free again.
		EngineLoop.RunSeconds(OutGameScene.NoticeShowTime + 0.5f);
		Assert.DoesNotContain("notice:", commands_.Show());
	}
}

/// <summary>
/// A dungeon stage opened as the menus open it (the dungeon and stage selected, then the InGame
/// scene), and the ways the game ends a stage: the last monster killed and the finish reached, or
/// the player killed.
/// </summary>
public static class InGameRun
{
	public static InGame.UI.PopupUIManager Popups
	{
		get { return (InGame.UI.PopupUIManager)Common.UI.PopupUIManager<InGame.UI.PopupUIType, InGame.UI.PopupUI>.Instance; }
	}

	/// <summary>Frames go by until the condition holds, at most 600 (no real time passes).</summary>
	public static bool RunUntil(Func<bool> condition)
	{
		return TestWorld.RunFramesUntil(condition, 600);
	}

	/// <summary>A new account past the tutorial, on the device only (no server).</summary>
	public static void NewAccount()
	{
		FillBlanks.log = TextWriter.Null;
		TestWorld.FreshProcess();

		Utility.MonoSingleton<GameTableManager>.instance.Init();
		Utility.MonoSingleton<AccountInfoManager>.instance.Init();
		Utility.MonoSingleton<AccountInfoManager>.instance.DefaultSetting();
		AccountInfoManager.instance.isTutorialable = false;
		AccountInfoManager.instance.userName = "Tester";
	}

	/// <summary>Selects the dungeon and stage (its first if 0) and plays until the game page shows.</summary>
	public static void Play(DungeonType type, int dungeon_id, int stage_id = 0)
	{
		var dungeons = AccountInfo<DungeonInfoManager>.instance;
		Assert.True(dungeons.SelectDungeonType(type));
		Assert.True(dungeons.GetDungeonInfoGroupBySelectedType().SelectDungeonByID(dungeon_id));
		DungeonInfo dungeon = dungeons.GetSelectedDungeonInfoBySelectedType();
		Assert.True(0 == stage_id ? dungeon.SelectFirstStage() : dungeon.SelectStageByID(stage_id));

		SceneManager.LoadScene("InGame", LoadSceneMode.Single);
		Assert.True(RunUntil(Playing), "the stage starts");
	}

	public static bool Playing()
	{
		return null != InGameRule.instance && null != ActorManager.instance && null != ActorManager.instance.focusActor
			&& Common.UI.PageUIManager<InGame.UI.PageUIType, InGame.UI.PageUI>.instance.currPageUI is InGame.UI.GamePageUI;
	}

	/// <summary>Every monster killed (as the death state's KillActor does), then the player at the finish flag.</summary>
	public static void Clear()
	{
		KillAll(ActorType.Monster);
		Assert.True(RunUntil(() => false == ActorManager.instance.HasLiveActorByType(ActorType.Monster)), "the monsters die");
		Assert.True(FinishPoint.activeSelf, "the finish point shows");

		ActorManager.instance.focusActor.position = FinishPoint.transform.position;
		Assert.True(RunUntil(() => Popups.GetCountOfOpenedPopupUI() > 0), "a result popup");
	}

	/// <summary>The rule's finish point (the same object for the play and the tutorial rules).</summary>
	public static GameObject FinishPoint
	{
		get { return (GameObject)Structure.Get(InGame.Rule.PlayState.Instance, "finish_object_"); }
	}

	public static void KillAll(ActorType type)
	{
		for (int i = 0; i < ActorManager.instance.GetCountOfActor(); ++i)
		{
			Actor actor = ActorManager.instance.GetActorByIndex(i);
			if (actor.actorType == type)
				actor.Kill();
		}
	}

	public static InGame.UI.PopupUI Opened
	{
		get { return Popups.GetOpenedPopupUIByIndex(0); }
	}
}

/// <summary>A stage cleared with a next stage: the stage clear reward popup.</summary>
[Collection("Engine")]
public class StageClearResultTests : IDisposable
{
	private readonly Commands commands_ = new Commands(TextWriter.Null);

	public StageClearResultTests()
	{
		InGameRun.NewAccount();
		InGameRun.Play(DungeonType.Normal, 101, 1001);
		InGameRun.Clear();
	}

	public void Dispose()
	{
		EngineLoop.Reset();
	}

	[Fact]
	public void TheRewardPopupCountsDownThenTheNextStageLoads()
	{
		var dungeon = AccountInfo<DungeonInfoManager>.instance.normalDungeonInfoGroup.selectedDungeonInfo;
		Assert.IsType<InGame.UI.StageClearRewardPopupUI>(InGameRun.Opened);
		Assert.True(dungeon.GetStageInfoByStageID(1001).isClear);
		Actor first_player = ActorManager.instance.focusActor;

		string screen = commands_.Show();
		Assert.Contains("popup: StageClearRewardPopupUI", screen);
		Assert.Contains(StringTable.Format("KEY_STAGECLEAR_5", 5), screen);

		EngineLoop.RunSeconds(5.5f);
		Assert.True(InGameRun.RunUntil(InGameRun.Playing), "the next stage starts");
		Assert.Equal(1002, dungeon.selectedStageInfo.stageID);
		Assert.True(SceneManager.GetSceneByName("Map_02").isLoaded);
		Assert.NotSame(first_player, ActorManager.instance.focusActor);
		Assert.True(ActorManager.instance.HasLiveActorByType(ActorType.Monster));
	}

	[Fact]
	public void ItsInventoryButtonLeavesForTheOutGameInventory()
	{
		commands_.Run("click StageClearRewardPopupUI OnInventoryClick");
		Assert.True(InGameRun.RunUntil(() => "OutGame" == TestWorld.MainScene), "OutGame");

		Assert.Equal(OutGamePageType.Inventory, Utility.MonoSingleton<OutGamePageNavigator>.instance.pageType);
		Assert.Equal(1002, AccountInfo<DungeonInfoManager>.instance.normalDungeonInfoGroup.selectedDungeonInfo.selectedStageInfo.stageID);
	}
}

/// <summary>The last stage of a dungeon cleared: the dungeon kind's clear popup.</summary>
[Collection("Engine")]
public class DungeonClearResultTests : IDisposable
{
	private readonly Commands commands_ = new Commands(TextWriter.Null);

	public DungeonClearResultTests()
	{
		InGameRun.NewAccount();
	}

	public void Dispose()
	{
		EngineLoop.Reset();
	}

	[Fact]
	public void Normal_TheDungeonIsClearedTheNextUnlocksAndItsButtonGoesToTheDungeonPage()
	{
		var normal = AccountInfo<DungeonInfoManager>.instance.normalDungeonInfoGroup;
		var next = (NormalDungeonInfo)normal.GetDungeonInfoByID(102);
		int level = AccountInfo<AvatarInfoManager>.instance.selectedAvatarInfo.level;
		Assert.False(next.IsUnlock(level));

		InGameRun.Play(DungeonType.Normal, 101, 1002);
		InGameRun.Clear();

		Assert.IsType<InGame.UI.NormalDungeonClearPopupUI>(InGameRun.Opened);
		Assert.True(normal.GetDungeonInfoByID(101).isClear);
		Assert.True(next.IsUnlock(level));
		Assert.Contains(StringTable.Format("KEY_NORMALDUNGEONCLEAR_5", 10), commands_.Show());

		commands_.Run("click NormalDungeonClearPopupUI OnDungeonSelectClick");
		Assert.True(InGameRun.RunUntil(() => "OutGame" == TestWorld.MainScene), "OutGame");
		Assert.Equal(OutGamePageType.Dungeon, Utility.MonoSingleton<OutGamePageNavigator>.instance.pageType);
		Assert.Equal("Normal", Utility.MonoSingleton<OutGamePageNavigator>.instance.subType);
		Assert.Equal(102, normal.selectedDungeonInfo.dungeonID);
	}

	[Fact]
	public void Elite_ThePopupShowsTheGradeAndTheClearTypes()
	{
		InGameRun.Play(DungeonType.Elite, 201);
		InGameRun.Clear();

		Assert.IsType<InGame.UI.EliteDungeonClearPopupUI>(InGameRun.Opened);
		var elite = (EliteDungeonInfo)AccountInfo<DungeonInfoManager>.instance.eliteDungeonInfoGroup.selectedDungeonInfo;
		int grade = elite.GetClearGrade();
		Assert.True(grade >= 1);

		string screen = commands_.Show();
		Assert.Equal(grade, CountOf(screen, "mark_label: *"));
		Assert.Equal(3 - grade, CountOf(screen, "mark_label: -"));
		Assert.Contains(elite.GetDescriptionByClearType(EliteDungeonClearGradeType.PlayTime), screen);
	}

	[Fact]
	public void DailyAndInfinity_TheirPopupsListTheRewards()
	{
		InGameRun.Play(DungeonType.Daily, 301);
		InGameRun.Clear();
		Assert.IsType<InGame.UI.DailyDungeonClearPopupUI>(InGameRun.Opened);
		Assert.True(AccountInfo<DungeonInfoManager>.instance.dailyDungeonInfoGroup.selectedDungeonInfo.isClear);
		Assert.Contains(AccountInfo<DungeonInfoManager>.instance.dailyDungeonInfoGroup.selectedDungeonInfo.name, commands_.Show());
		Assert.True(Shown<InGame.UI.DailyDungeonClear_RewardUI>() > 0);

		InGameRun.Play(DungeonType.Infinity, 401);
		InGameRun.Clear();
		Assert.IsType<InGame.UI.InfinityDungeonClearPopupUI>(InGameRun.Opened);
		Assert.True(AccountInfo<DungeonInfoManager>.instance.infinityDungeonInfoGroup.selectedDungeonInfo.isClear);
		Assert.True(Shown<InGame.UI.InfinityDungeonClear_RewardUI>() > 0);
	}

	[Fact]
	public void Infinity_NextDungeonPlaysTheNextFloor()
	{
		var infinity = AccountInfo<DungeonInfoManager>.instance.infinityDungeonInfoGroup;
		InGameRun.Play(DungeonType.Infinity, 401);
		InGameRun.Clear();

		commands_.Run("click InfinityDungeonClearPopupUI OnNextDungeonClick");
		Assert.True(InGameRun.RunUntil(() => 402 == infinity.selectedDungeonInfo.dungeonID && InGameRun.Playing()), "the next floor starts");
		Assert.Equal(4002, infinity.selectedDungeonInfo.selectedStageID);
		Assert.True(SceneManager.GetSceneByName("Map_02").isLoaded);
		Assert.True(ActorManager.instance.HasLiveActorByType(ActorType.Monster));
	}

	/// <summary>The reward slots of the open popup that show a reward.</summary>
	static int Shown<T>() where T : Component
	{
		return InGameRun.Opened.GetComponentsInChildren<T>(false).Length;
	}

	static int CountOf(string text, string part)
	{
		return (text.Length - text.Replace(part, string.Empty).Length) / part.Length;
	}
}

/// <summary>The player killed: the stage fail popup, whose replay starts the stage again.</summary>
[Collection("Engine")]
public class StageFailResultTests : IDisposable
{
	private readonly Commands commands_ = new Commands(TextWriter.Null);

	public StageFailResultTests()
	{
		InGameRun.NewAccount();
		InGameRun.Play(DungeonType.Normal, 101, 1001);
	}

	public void Dispose()
	{
		EngineLoop.Reset();
	}

	[Fact]
	public void ReplayDestroysTheActorsAndStartsTheStageAgain()
	{
		PlayerActor player = ActorManager.instance.focusActor;
		Actor monster = ActorManager.instance.GetActorByTypeAndIndex(ActorType.Monster, 0);
		player.Kill();
		Assert.True(InGameRun.RunUntil(() => InGameRun.Popups.GetCountOfOpenedPopupUI() > 0), "the fail popup");
		Assert.IsType<InGame.UI.StageFailPopupUI>(InGameRun.Opened);
		Assert.False(InGameRule.instance.isClear);
		Assert.Contains(StringTable.Format("KEY_STAGEFAIL_4", 5), commands_.Show());

		commands_.Run("click StageFailPopupUI OnReplayClick");
		Assert.True(InGameRun.RunUntil(() => null == player.actorObject && null == monster.actorObject), "the actors destroyed");
		Assert.True(InGameRun.RunUntil(InGameRun.Playing), "the stage again");
		Assert.NotSame(player, ActorManager.instance.focusActor);
		Assert.Equal(1001, AccountInfo<DungeonInfoManager>.instance.normalDungeonInfoGroup.selectedDungeonInfo.selectedStageID);
		Assert.False(AccountInfo<DungeonInfoManager>.instance.normalDungeonInfoGroup.selectedDungeonInfo.GetStageInfoByStageID(1001).isClear);
		Assert.True(ActorManager.instance.HasLiveActorByType(ActorType.Monster));
	}
}

/// <summary>A new account's first "touch to start": the tutorial dungeon, its pages, then OutGame.</summary>
[Collection("Engine")]
public class TutorialResultTests : LoggedInSession
{
	private static string OpenPage()
	{
		var popup = (InGame.UI.TutorialPopupUI)InGameRun.Popups.GetOpenedPopupUIByType(InGame.UI.PopupUIType.Tutorial);
		if (null == popup)
			return null;
		var page = ((System.Collections.Generic.List<GameObject>)Structure.Get(popup, "page_object_list_")).Find(p => p.activeInHierarchy);
		return null == page ? null : page.name;
	}

	[Fact]
	public void TheTutorialPlaysItsPagesAndItsEndGoesToOutGame()
	{
		commands.Run("click ServerConnectPageUI OnTouchScreenClick");
		foreach (string page in new[] { "Move", "Attack", "Skill", "Potion" })
		{
			Assert.True(InGameRun.RunUntil(() => page == OpenPage()), "the page " + page);
			Assert.Null(ActorManager.instance.focusActor.targetActor);
			commands.Run("click Tutorial_GuideUI OnSkipGuideSeqClick");
		}
		Assert.True(InGameRun.RunUntil(() => null != ActorManager.instance.focusActor.targetActor), "the fight starts");
		Assert.Equal(DungeonType.Tutorial, AccountInfo<DungeonInfoManager>.instance.selectedDungeonType);

		Actor first = null;
		for (int i = 0; null == first; ++i)
			if (ActorManager.instance.GetActorByIndex(i).actorType == ActorType.Monster)
				first = ActorManager.instance.GetActorByIndex(i);
		first.Kill();
		EngineLoop.RunFrames(5);
		Assert.False(InGameRun.FinishPoint.activeSelf, "no finish point while monsters live");

		InGameRun.Clear();
		Assert.Equal(InGameResults.FinishPage, OpenPage());
		Assert.True(AccountInfo<DungeonInfoManager>.instance.tutorialDungeonInfoGroup.selectedDungeonInfo.isClear);
		Assert.False(AccountInfoManager.instance.isTutorialable);

		commands.Run("click Tutorial_GuideUI OnSkipGuideSeqClick");
		Assert.True(InGameRun.RunUntil(() => "OutGame" == TestWorld.MainScene), "OutGame");
	}
}

/// <summary>In the stage: a drop that a full inventory cannot take shows the inventory-full notice.</summary>
[Collection("Engine")]
public class InGameNoticeTests : IDisposable
{
	public InGameNoticeTests()
	{
		InGameRun.NewAccount();
		InGameRun.Play(DungeonType.Normal, 101, 1001);
	}

	public void Dispose()
	{
		EngineLoop.Reset();
	}

	[Fact]
	public void ADropIntoAFullInventory_ShowsTheMaxInventoryNotice()
	{
		var items = AccountInfo<ItemInfoManager>.instance;
		while (false == items.inventory.isMaxCount)
			items.CreateItemInfo(1001, 1);
		bool failed = false;
		MonsterRewardManager.instance.onFailedGainItem += reward => failed = true;

		InGameRun.KillAll(ActorType.Monster);
		Assert.True(InGameRun.RunUntil(() => failed), "a drop not taken");
		EngineLoop.Frame();
		Assert.Contains("notice: MaxInventoryNoticeUI", new Commands(TextWriter.Null).Show());
	}
}
