// The game's server stand-in: a plain local program in place of the game's auth, game, ranking
// and log servers, for running the client and its tests on this machine. It listens on 127.0.0.1
// (port: the first argument, else the GAME_SERVER_PORT environment variable, else 36941), checks
// each request's sign_key, and answers from what the request says, keeping accounts, save texts,
// sessions, mails, used coupons and rankings in memory while it runs. The auth answer names its own
// address for the game, ranking and log servers. The client reaches it through the http_proxy
// setting (README.md). Standard input takes "mail <user_id> <item_id> <count>" (queue a reward
// mail) and "quit".
using System;
using System.Net;
using System.Threading;

namespace GameServer
{
	public static class Program
	{
		public const int DEFAULT_PORT = 36941;

		public static int Main(string[] args)
		{
			int port = DEFAULT_PORT;
			string setting = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("GAME_SERVER_PORT");
			if (!string.IsNullOrEmpty(setting) && (!int.TryParse(setting, out port) || port < 0 || port > 65535))
			{
				Console.Error.WriteLine("usage: GameServer [port]");
				return 2;
			}

			var service = default(GameService);
			var server = new HttpServer(IPAddress.Loopback, port, (path, body) => service == null ? new HttpAnswer(503, string.Empty) : service.Handle(path, body));
			server.Start();
			service = new GameService("127.0.0.1", server.port);

			Console.WriteLine("GameServer listening on http://127.0.0.1:{0}/", server.port);

			var quit = new ManualResetEventSlim(false);
			Console.CancelKeyPress += (sender, e) => { e.Cancel = true; quit.Set(); };

			var input = new Thread(() =>
			{
				string line;
				while ((line = Console.ReadLine()) != null)
				{
					string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
					if (words.Length == 0)
						continue;
					if (words[0] == "quit")
						break;
					int user_id, item_id;
					long count;
					if (words[0] == "mail" && words.Length == 4 && int.TryParse(words[1], out user_id) && int.TryParse(words[2], out item_id) && long.TryParse(words[3], out count))
						Console.WriteLine("mail {0}", service.QueueMail(user_id, item_id, count));
					else
						Console.WriteLine("commands: mail <user_id> <item_id> <count> | quit");
				}
				// With no standard input (end of file), the server runs until it is stopped.
				if (line != null)
					quit.Set();
			});
			input.IsBackground = true;
			input.Start();

			quit.Wait();
			server.Stop();
			return 0;
		}
	}
}
