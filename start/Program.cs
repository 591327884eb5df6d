// The start: the Unity player's part and no more. It sets the invariant culture and UTC, runs the
// server stand-in (stubs/GameServer) on 127.0.0.1 and points the client's fixed server host at it
// through the http_proxy setting, registers one build function a scene (Scenes.cs), opens "CI" and
// runs the frame loop near real time, taking typed commands (Commands.cs) from standard input
// between frames. End of input quits.
//   GAME_SERVER=<url>   use a server stand-in already running at <url> instead of starting one
using System;
using System.Collections.Concurrent;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Start
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			Host.SetUpProcess();

			GameServerProcess server = null;
			string server_url = Environment.GetEnvironmentVariable("GAME_SERVER");
			if (string.IsNullOrEmpty(server_url))
			{
				server = GameServerProcess.Launch();
				server_url = server.url;
			}
			Host.PointClientAt(server_url);
			Console.WriteLine("server stand-in: {0}", server_url);

			try
			{
				Scenes.RegisterAll();
				SceneManager.LoadScene("CI", LoadSceneMode.Single);

				var commands = new Commands(Console.Out) { server = server };
				var lines = new BlockingCollection<string>();
				var reader = new Thread(() =>
				{
					string line;
					while (null != (line = Console.ReadLine()))
						lines.Add(line);
					lines.CompleteAdding();
				});
				reader.IsBackground = true;
				reader.Start();

				while (false == EngineLoop.quitRequested)
				{
					string line;
					if (lines.TryTake(out line))
					{
						if (false == commands.Run(line))
							break;
					}
					else if (lines.IsCompleted)
					{
						break;
					}
					else
					{
						Host.PacedFrame();
					}
				}
			}
			finally
			{
				server?.Dispose();
			}
			return 0;
		}
	}
}
