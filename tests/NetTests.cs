using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Threading;
using Net;
using Net.Packets;
using UnityEngine;
using Xunit;

/// <summary>
/// Starts the game's server stand-in (stubs/GameServer) once, as a process on a free loopback
/// port, and points the client's web requests at it the way the start does with http_proxy.
/// </summary>
public class GameServerFixture : IDisposable
{
	public readonly int port;
	private readonly Process process_;
	private readonly string artifacts_;

	public GameServerFixture()
	{
		// GAME_SERVER_DLL names a built server (as for the start); else it is built here.
		string dll = Environment.GetEnvironmentVariable("GAME_SERVER_DLL");
		if (string.IsNullOrEmpty(dll) || !File.Exists(dll))
		{
			string root = FindRoot(SourceFile()) ?? FindRoot(AppContext.BaseDirectory) ?? FindRoot(Directory.GetCurrentDirectory());
			Assert.NotNull(root);

			artifacts_ = Path.Combine(Path.GetTempPath(), "net-tests-gameserver-" + Environment.ProcessId);
			Run(DotNet(), "build \"" + Path.Combine(root, "stubs", "GameServer", "GameServer.csproj") + "\" --artifacts-path \"" + artifacts_ + "\" -nologo -v q", 180000);
			dll = Path.Combine(artifacts_, "bin", "GameServer", "debug", "GameServer.dll");
		}

		var start = Prepare(DotNet(), "\"" + dll + "\" 0");
		start.RedirectStandardInput = true;
		process_ = Process.Start(start);
		// The server prints "GameServer listening on http://127.0.0.1:<port>/" once it listens.
		string line = string.Empty;
		while (!line.Contains("http://"))
		{
			var read = process_.StandardOutput.ReadLineAsync();
			Assert.True(read.Wait(30000) && read.Result != null, "the server did not start");
			line = read.Result;
		}
		port = int.Parse(line.Substring(line.LastIndexOf(':') + 1).TrimEnd('/'));
		process_.StandardOutput.BaseStream.CopyToAsync(Stream.Null);

		WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + port);
	}

	public void Dispose()
	{
		try
		{
			process_.Kill();
			process_.WaitForExit(10000);
			if (artifacts_ != null)
				Directory.Delete(artifacts_, true);
		}
		catch (Exception)
		{
		}
	}

	private static string SourceFile([System.Runtime.CompilerServices.CallerFilePath] string path = "")
	{
		return path;
	}

	private static string FindRoot(string path)
	{
		while (!string.IsNullOrEmpty(path) && !File.Exists(Path.Combine(path, "Game.csproj")))
			path = Path.GetDirectoryName(path);
		return string.IsNullOrEmpty(path) ? null : path;
	}

	private static string DotNet()
	{
		return Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet";
	}

	private static ProcessStartInfo Prepare(string file, string arguments)
	{
		var info = new ProcessStartInfo(file, arguments);
		info.UseShellExecute = false;
		info.RedirectStandardOutput = true;
		info.RedirectStandardError = true;
		// The test host runs under MSBuild's settings, which a nested build must not inherit.
		foreach (string name in new List<string>(EnvironmentKeys()))
		{
			if (name.StartsWith("MSBuild", StringComparison.OrdinalIgnoreCase) || name.StartsWith("VSTEST", StringComparison.OrdinalIgnoreCase))
				info.Environment.Remove(name);
		}
		return info;
	}

	private static IEnumerable<string> EnvironmentKeys()
	{
		foreach (System.Collections.DictionaryEntry entry in Environment.GetEnvironmentVariables())
			yield return (string)entry.Key;
	}

	private static void Run(string file, string arguments, int timeout)
	{
		using (Process process = Process.Start(Prepare(file, arguments)))
		{
			var output = process.StandardOutput.ReadToEndAsync();
			var error = process.StandardError.ReadToEndAsync();
			Assert.True(process.WaitForExit(timeout), "building the server timed out");
			Assert.True(process.ExitCode == 0, "building the server failed: " + output.Result + error.Result);
		}
	}
}

[CollectionDefinition("GameServer")]
public class GameServerCollection : ICollectionFixture<GameServerFixture>
{
}

[Collection("GameServer")]
public class NetTests
{
	/// <summary>
	/// A manager of the test's own, so other tests' use of the shared singleton does not mix in.
	/// </summary>
	private static ServerRequestManager NewManager()
	{
		var manager = new GameObject("NetTests").AddComponent<ServerRequestManager>();
		manager.Init();
		return manager;
	}

	/// <summary>
	/// Polls the manager as the scene managers' Update does, until the callback runs.
	/// </summary>
	private static T Wait<T>(ServerRequestManager manager, Action<Action<T>> send) where T : Ack
	{
		T result = null;
		send(ack => result = ack);
		var clock = Stopwatch.StartNew();
		while (result == null && clock.Elapsed < TimeSpan.FromSeconds(30))
		{
			manager.MoveFrame();
			Thread.Sleep(5);
		}
		Assert.NotNull(result);
		return result;
	}

	private static int LoginGuest(ServerRequestManager manager, string guest_id)
	{
		GuestAuthAck auth = Wait<GuestAuthAck>(manager, cb => manager.SendGuestAuthReq(guest_id, "1.0", cb));
		Assert.Equal(ServerErrorType.None, auth.errorType);
		Wait<MakeSessionKeyAck>(manager, cb => manager.SendMakeSessionKey(auth.userID, cb));
		Assert.NotEqual(0L, manager.sessionKey);
		return auth.userID;
	}

	private static void Drive(ServerRequest request)
	{
		var clock = Stopwatch.StartNew();
		while (!request.isDone && clock.Elapsed < TimeSpan.FromSeconds(30))
		{
			request.FrameMove();
			Thread.Sleep(5);
		}
		Assert.True(request.isDone);
	}

	[Fact]
	public void SignedRequestIsAnswered()
	{
		var manager = NewManager();

		GuestAuthAck good = null;
		var good_request = new ServerRequest(manager.authServerUrl, new GuestAuthReq { guestID = "sign-test", version = "1.0" }, ack => good = ack as GuestAuthAck);
		Drive(good_request);
		Assert.Equal(ServerErrorType.None, good.errorType);
		Assert.NotEqual(0, good.userID);
	}

	/// <summary>
	/// A page the server does not answer is tried five times, then the callback gets
	/// FailedCommunication.
	/// </summary>
	[Fact]
	public void UnansweredRequestEndsInFailedCommunication()
	{
		var manager = NewManager();
		Ack result = null;
		var request = new ServerRequest(manager.authServerUrl, new MissingPageReq(), ack => result = ack);
		Drive(request);
		Assert.NotNull(result);
		Assert.Equal(ServerErrorType.FailedCommunication, result.errorType);
	}

	private class MissingPageReq : Req
	{
		public override string webPage { get { return "/auth/no_such_page"; } }
		public override Ack CreateAckInstance() { return new Ack(); }
	}

	private class Listener : Common.NetworkAgentEventListener
	{
		public readonly List<Common.NetworkAgent.StateType> states = new List<Common.NetworkAgent.StateType>();
		public bool success;
		public ServerErrorType error = ServerErrorType.None;

		public bool done { get { return success || error != ServerErrorType.None; } }

		public bool IsStayState(Common.NetworkAgent.StateType type) { return false; }
		public void OnChangedState(Common.NetworkAgent.StateType type) { states.Add(type); }
		public void OnSuccess() { success = true; }
		public bool OnFailed(Common.NetworkAgent.StateType type, ServerErrorType error_type) { error = error_type; return true; }
	}

	/// <summary>
	/// Moves the agent every frame, as the scene managers' Update does.
	/// </summary>
	private class Pump : MonoBehaviour
	{
		public void Update()
		{
			Common.NetworkAgent.instance.MoveFrame();
		}
	}

	private static void Frames(Func<bool> until)
	{
		var clock = Stopwatch.StartNew();
		while (!until() && clock.Elapsed < TimeSpan.FromSeconds(60))
		{
			EngineLoop.Frame();
			Thread.Sleep(2);
		}
	}

	/// <summary>
	/// A start of the game on a device that has logged in before as guest_id.
	/// </summary>
	private static Listener Run(string guest_id)
	{
		Quit();
		Common.AccountInfoManager.instance.Init();
		Common.NetworkAgent.instance.Init();
		Common.AccountInfoManager.instance.guestID = guest_id;

		var listener = new Listener();
		Common.NetworkAgent.instance.AutoLogin(listener);
		Frames(() => listener.done);
		Assert.True(listener.success, "login failed: " + listener.error + " after " + string.Join(",", listener.states));
		return listener;
	}

	private static void Quit()
	{
		if (Common.NetworkAgent.instance.isInited)
			Common.NetworkAgent.instance.UnInit();
		if (Common.AccountInfoManager.instance.isInited)
			Common.AccountInfoManager.instance.UnInit();
	}

	[Fact]
	public void GuestKeepsItsAccountAndAWrongSessionKeyDisconnects()
	{
		if (!Common.GameTableManager.instance.isInited)
			Common.GameTableManager.instance.Init();
		var pump = new GameObject("NetTests.Pump").AddComponent<Pump>();
		string guest_id = "net-test-" + Guid.NewGuid().ToString("N");

		try
		{
			Listener first = Run(guest_id);
			Assert.Equal(new[] {
				Common.NetworkAgent.StateType.SocialInit, Common.NetworkAgent.StateType.SocialAuth,
				Common.NetworkAgent.StateType.ConnectAuth_Android, Common.NetworkAgent.StateType.ConnectAuth_Guest,
				Common.NetworkAgent.StateType.MakeSessionKey, Common.NetworkAgent.StateType.AccountLogin,
				Common.NetworkAgent.StateType.DownloadRewardData, Common.NetworkAgent.StateType.DisposeReceiptData,
				Common.NetworkAgent.StateType.SaveUserData }, first.states);
			Assert.True(Common.NetworkAgent.instance.isConnected);
			int user_id = Common.AccountInfoManager.instance.userID;
			Assert.NotEqual(0, user_id);

			// Saved on the server with the session key removed, as on quitting; the local copy is
			// dropped so that the next run can only get the account from the server.
			Common.AccountInfoManager.instance.userName = "net-test";
			SaveUserDataAck saved = null;
			Common.NetworkAgent.instance.SendSaveUserDataReq(true, ack => saved = ack);
			Frames(() => saved != null);
			Assert.Equal(ServerErrorType.None, saved.errorType);
			Quit();
			PlayerPrefs.DeleteKey("save_data_" + user_id);

			Run(guest_id);
			Assert.Equal(user_id, Common.AccountInfoManager.instance.userID);
			Assert.Equal("net-test", Common.AccountInfoManager.instance.userName);

			// The same guest logs in on another device, so this run's session key is now wrong.
			Assert.Equal(user_id, LoginGuest(NewManager(), guest_id));

			ServerErrorType server_error = ServerErrorType.None;
			Common.NetworkAgent.instance.onServerError += error_type => server_error = error_type;
			SaveUserDataAck stale = null;
			Common.NetworkAgent.instance.SendSaveUserDataReq(false, ack => stale = ack);
			Frames(() => stale != null);
			Assert.Equal(ServerErrorType.FailedDifferenceSessionKey, stale.errorType);
			Assert.Equal(ServerErrorType.FailedDifferenceSessionKey, server_error);
			Assert.False(Common.NetworkAgent.instance.isConnected);
		}
		finally
		{
			Quit();
			UnityEngine.Object.Destroy(pump.gameObject);
		}
	}
}
