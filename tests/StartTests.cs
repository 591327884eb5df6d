/*
 * Drives the start scenes through the engine loop and checks what a player sees and ends up with.
 * The constructor gives each test a fresh process, and Dispose resets the engine loop and stops
 * any TestServer the test launched. The ServerConnect tests go through OpenServerConnectAndLogIn,
 * which launches the server, loads the scene and waits in WaitForLogin until the state label
 * empties and the touch object shows. They then type and click through Commands as a player would,
 * and read the outcome from AccountInfoManager, TestWorld.MainScene and the shown pages.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Common;
using Common.UI;
using Start;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The jobs of the CI and ServerConnect scenes, run from the start's scene registry against the
// server stand-in, with the typed commands a player would give.
[Collection("Engine")]
public class StartTests : IDisposable
{
	/// <summary>
	/// Whatever Commands writes to its writer is dropped; the tests read results from Show's return
	/// value and Find instead.
	/// </summary>
	private readonly Commands commands_ = new Commands(TextWriter.Null);
	/// <summary>
	/// Set only by OpenServerConnectAndLogIn, so it stays null in tests that never open
	/// ServerConnect; that is why Dispose uses the null-conditional call.
	/// </summary>
	private TestServer server_;

	public StartTests()
	{
		// xUnit builds a new instance per test, so every test starts with an empty engine, no
		// saved prefs and the start's scenes registered.
		TestWorld.FreshProcess();
	}

	public void Dispose()
	{
		// The engine world is torn down first, then the server is stopped, but only if this test
		// launched one.
		EngineLoop.Reset();
		server_?.Dispose();
	}

	private static ServerConnect.UI.ServerConnectPageUI Page
	{
		// Looked up by name on every read, so it always gives the page object of the scene loaded
		// at that moment.
		get { return (ServerConnect.UI.ServerConnectPageUI)Commands.Find("ServerConnectPageUI"); }
	}

	private static bool TouchShown
	{
		// Reads the page's private touch_obj_ field; its activeSelf is whether the touch prompt is
		// shown.
		get { return ((GameObject)Structure.Get(Page, "touch_obj_")).activeSelf; }
	}

	private static UILabel StateLabel
	{
		get { return (UILabel)Structure.Get(Page, "server_state_label_"); }
	}

	/// <summary>Runs until the login that gives another user id than before has finished (the page
	/// clears its message on success); returns the messages the page showed on the way.</summary>
	private static List<string> WaitForLogin(int previous_user)
	{
		var messages = new List<string>();
		Assert.True(TestWorld.RunUntil(() =>
		{
			// Until ServerConnect has added its second scene and the AccountInfoManager singleton
			// exists, there is no page or account to read, so frames keep running.
			if (SceneManager.sceneCount < 2 || Utility.MonoSingleton<AccountInfoManager>.IsInvalid)
				return false;
			string text = StateLabel.text;
			// Each distinct non-empty label text is recorded once, in first-seen order, so the
			// caller gets the steps the page went through.
			if (text.Length > 0 && false == messages.Contains(text))
				messages.Add(text);
			// All three must hold at once: a user id other than previous_user, an empty label and
			// the touch object shown.
			return AccountInfoManager.instance.userID != previous_user && 0 == text.Length && TouchShown;
		}), "the login did not finish: " + string.Join(" | ", messages));
		return messages;
	}

	/// <summary>Opens ServerConnect with the server stand-in running, and lets the login that the
	/// code starts on entry finish.</summary>
	private List<string> OpenServerConnectAndLogIn()
	{
		// The server is launched and the client pointed at it before the scene loads, because the
		// scene starts its login on entry.
		server_ = new TestServer();

		SceneManager.LoadScene("ServerConnect", LoadSceneMode.Single);
		// Passing 0 means any user id other than 0 ends the wait.
		return WaitForLogin(0);
	}

	[Fact]
	public void CI_ShowsTheLogoPageThenChangesToServerConnect()
	{
		bool server_connect_opened = false;
		// ServerConnect is registered with a callback that only sets a flag, so the scene change
		// can be seen without launching a server.
		SceneRegistry.Register("ServerConnect", () => server_connect_opened = true);

		SceneManager.LoadScene("CI", LoadSceneMode.Single);
		EngineLoop.RunFrames(3);

		Assert.Contains("page: CIPageUI", commands_.Show());
		Assert.True(Commands.Find("CIPageUI").gameObject.activeSelf);

		// Still on the logo page at 2.5 s and in ServerConnect by 3.5 s, so the change falls
		// between those times, after the three opening frames.
		EngineLoop.RunSeconds(2.5f);
		Assert.False(server_connect_opened);

		EngineLoop.RunSeconds(1.0f);
		Assert.True(server_connect_opened);
		Assert.Equal("ServerConnect", TestWorld.MainScene);
	}

	[Fact]
	public void ServerConnect_ShowsTheStepsAndLogsInANewGuest()
	{
		List<string> messages = OpenServerConnectAndLogIn();

		// Both connection steps must have shown on the state label on the way to the login.
		Assert.Contains(StringTable.Get("KEY_CONNECT_SERVER_ConnectAuth_Guest"), messages);
		Assert.Contains(StringTable.Get("KEY_CONNECT_SERVER_AccountLogin"), messages);
		Assert.True(AccountInfoManager.instance.userID > 0);
		Assert.NotEqual(string.Empty, AccountInfoManager.instance.guestID);
		Assert.True(NetworkAgent.instance.isConnected);
	}

	[Fact]
	public void GuestLoginBox_LogsInTheTypedIdAndAnEmptyOneAsANewGuest()
	{
		OpenServerConnectAndLogIn();
		int first_user = AccountInfoManager.instance.userID;

		// Types the id into the page's box and calls OnLoginClick; WaitForLogin(first_user) then
		// waits for a user id other than the first one.
		commands_.Run("input ServerConnectPageUI tester01");
		commands_.Run("click ServerConnectPageUI OnLoginClick");
		WaitForLogin(first_user);
		Assert.Equal("tester01", AccountInfoManager.instance.guestID);
		int typed_user = AccountInfoManager.instance.userID;

		// With no text after the page name an empty id is typed, which the test expects to give a
		// new guest with a generated id.
		commands_.Run("input ServerConnectPageUI");
		commands_.Run("click ServerConnectPageUI OnLoginClick");
		WaitForLogin(typed_user);
		Assert.NotEqual(string.Empty, AccountInfoManager.instance.guestID);
		Assert.NotEqual("tester01", AccountInfoManager.instance.guestID);
	}

	[Fact]
	public void TouchToStart_TakesANewAccountToTheTutorialDungeon()
	{
		OpenServerConnectAndLogIn();
		// A fresh account is expected to be tutorialable, and one frame after the touch the game
		// is in InGame with the Tutorial dungeon selected.
		Assert.True(AccountInfoManager.instance.isTutorialable);

		commands_.Run("click ServerConnectPageUI OnTouchScreenClick");
		EngineLoop.Frame();

		Assert.Equal("InGame", TestWorld.MainScene);
		Assert.Equal(DungeonType.Tutorial, DungeonInfoManager.instance.selectedDungeonType);
	}

	[Fact]
	public void TouchToStart_TakesAnAccountThatHasPlayedToOutGame()
	{
		OpenServerConnectAndLogIn();
		// What the tutorial's result does for the account.
		AccountInfoManager.instance.isTutorialable = false;

		// With the flag cleared, the same touch leads to OutGame instead of InGame.
		commands_.Run("click ServerConnectPageUI OnTouchScreenClick");
		EngineLoop.Frame();

		Assert.Equal("OutGame", TestWorld.MainScene);
	}

	[Fact]
	public void Input_KeepsTheTypedSpacesThroughToTheAvatarNameCheck()
	{
		OpenServerConnectAndLogIn();
		commands_.Run("click ServerConnectPageUI OnTouchScreenClick");
		// Past the tutorial as a player gets past it: pause, OK to "Skip the tutorial?".
		Assert.True(TestWorld.RunUntil(() => commands_.Show().Contains("page: GamePageUI")));
		// Pausing and pressing OK on the message box skips the tutorial, which opens the avatar
		// name popup.
		commands_.Run("click GamePageUI OnPauseClick");
		commands_.Run("click MessageBoxUI OnOKClick");
		Assert.True(TestWorld.RunUntil(() => commands_.Show().Contains("popup: InputAvatarNamePopupUI")));

		// The trailing space is kept in the typed name and userName stays empty; the same name
		// without the space is accepted as "Hero".
		commands_.Run("input InputAvatarNamePopupUI Hero ");
		commands_.Run("click InputAvatarNamePopupUI OnHideClick");
		Assert.Equal(string.Empty, AccountInfoManager.instance.userName);

		commands_.Run("input InputAvatarNamePopupUI Hero");
		commands_.Run("click InputAvatarNamePopupUI OnHideClick");
		Assert.Equal("Hero", AccountInfoManager.instance.userName);
	}

	[Fact]
	public void ServerStoppedMidRun_EndsInTheMessageBoxAndBackToCI()
	{
		OpenServerConnectAndLogIn();
		// The server process stops while the client is still logged in.
		server_.process.Stop();

		// The agent checks the server every two minutes.
		EngineLoop.RunSeconds(118f);
		Assert.True(TestWorld.RunUntil(() => MessageBoxUI.instance.IsShow, 30));
		Assert.Contains(StringTable.Get("KEY_SERVER_ERROR_FailedCommunication"), commands_.Show());
		// The failure message shows over ServerConnect; only the OK click moves the game to CI,
		// one frame later.
		Assert.Equal("ServerConnect", TestWorld.MainScene);

		commands_.Run("click MessageBoxUI OnOKClick");
		EngineLoop.Frame();

		Assert.Equal("CI", TestWorld.MainScene);
	}
}
