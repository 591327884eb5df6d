using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Start
{
	/// <summary>
	/// The server stand-in (stubs/GameServer) run as its own process beside the game, on a free
	/// port of 127.0.0.1. Its GameServer.dll is the one Start.csproj built (GAME_SERVER_DLL names
	/// another).
	/// </summary>
	public class GameServerProcess : IDisposable
	{
		private Process process_;

		public string url { get; private set; }

		public bool isRunning { get { return null != process_ && false == process_.HasExited; } }

		public static string DllPath()
		{
			string path = Environment.GetEnvironmentVariable("GAME_SERVER_DLL");
			if (string.IsNullOrEmpty(path))
			{
				path = typeof(GameServerProcess).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>()
					.Where(a => a.Key == "GameServer").Select(a => a.Value).FirstOrDefault();
			}
			return path;
		}

		/// <summary>Starts the server on a free port and waits for it to say where it listens.</summary>
		public static GameServerProcess Launch()
		{
			string dll = DllPath();
			if (string.IsNullOrEmpty(dll) || false == File.Exists(dll))
				throw new FileNotFoundException("the server stand-in is not built (GameServer.dll)", dll);

			var info = new ProcessStartInfo(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet")
			{
				RedirectStandardInput = true,
				RedirectStandardOutput = true,
				UseShellExecute = false,
			};
			info.ArgumentList.Add("exec");
			info.ArgumentList.Add(dll);
			info.ArgumentList.Add("0");

			var server = new GameServerProcess();
			server.process_ = Process.Start(info);

			// "GameServer listening on http://127.0.0.1:<port>/"
			string line;
			while (null != (line = server.process_.StandardOutput.ReadLine()))
			{
				int at = line.IndexOf("http://", StringComparison.Ordinal);
				if (at >= 0)
				{
					server.url = line.Substring(at).TrimEnd('/');
					break;
				}
			}
			if (null == server.url)
			{
				server.Dispose();
				throw new InvalidOperationException("the server stand-in did not start");
			}

			// Its later output (answers to its own commands) is not needed, only drained.
			var output = server.process_.StandardOutput;
			var drain = new System.Threading.Thread(() => { try { while (null != output.ReadLine()) { } } catch (Exception) { } });
			drain.IsBackground = true;
			drain.Start();

			// The server goes with this process, however it ends.
			AppDomain.CurrentDomain.ProcessExit += (sender, e) => server.Dispose();
			return server;
		}

		/// <summary>Stops the server (the game then finds it gone).</summary>
		public void Stop()
		{
			if (false == isRunning)
				return;

			try
			{
				process_.StandardInput.WriteLine("quit");
				process_.StandardInput.Flush();
				if (false == process_.WaitForExit(3000))
					process_.Kill();
				process_.WaitForExit();
			}
			catch (Exception)
			{
				// Already gone.
			}
		}

		public void Dispose()
		{
			Stop();
			process_?.Dispose();
			process_ = null;
		}
	}
}
