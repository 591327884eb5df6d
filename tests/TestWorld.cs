using System;
using System.Diagnostics;
using System.Net;
using System.Threading;
using Common;
using Start;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// What the scene tests start from: the process as a device starts it, the server stand-in, and the
/// frame loop run until a condition holds.
/// </summary>
public static class TestWorld
{
	/// <summary>A fresh engine and device: no objects, no saved prefs, the start's scenes registered.</summary>
	public static void FreshProcess()
	{
		EngineLoop.Reset();
		Host.SetUpProcess();
		PlayerPrefs.DeleteAll();
		Scenes.RegisterAll();
	}

	public static string MainScene
	{
		get { return SceneManager.sceneCount > 0 ? SceneManager.GetSceneAt(0).name : null; }
	}

	/// <summary>Frames go by (time advancing by the fixed step) until the condition holds; replies from
	/// the server arrive in real time meanwhile.</summary>
	public static bool RunUntil(Func<bool> condition, double real_seconds = 20)
	{
		var clock = Stopwatch.StartNew();
		while (false == condition())
		{
			if (clock.Elapsed.TotalSeconds > real_seconds)
				return false;
			EngineLoop.Frame();
			Thread.Sleep(2);
		}
		return true;
	}

	/// <summary>Frames go by until the condition holds, at most the given count (no real time passes).</summary>
	public static bool RunFramesUntil(Func<bool> condition, int frames)
	{
		for (int i = 0; i < frames; ++i)
		{
			if (condition())
				return true;
			EngineLoop.Frame();
		}
		return condition();
	}

	/// <summary>ServerConnect's login has finished: the account is loaded, the agent connected, "touch to start" shown.</summary>
	public static bool LoggedIn()
	{
		return SceneManager.sceneCount > 1 && false == Utility.MonoSingleton<AccountInfoManager>.IsInvalid
			&& AccountInfoManager.instance.userID > 0 && NetworkAgent.instance.isConnected
			&& ((GameObject)Structure.Get(Commands.Find("ServerConnectPageUI"), "touch_obj_")).activeSelf;
	}
}

/// <summary>The server stand-in running and the client pointed at it; Dispose stops it and gives the proxy back.</summary>
public sealed class TestServer : IDisposable
{
	private readonly IWebProxy old_proxy_ = WebRequest.DefaultWebProxy;

	public TestServer()
	{
		process = GameServerProcess.Launch();
		Host.PointClientAt(process.url);
	}

	public GameServerProcess process { get; private set; }

	public void Dispose()
	{
		process.Dispose();
		WebRequest.DefaultWebProxy = old_proxy_;
	}
}
