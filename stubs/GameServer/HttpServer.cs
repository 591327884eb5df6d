// Part of the game's server stand-in: a plain HTTP/1.1 server on a loopback address. It is a
// TcpListener rather than System.Net.HttpListener because the client reaches it through a proxy
// setting: requests then name the client's own host in an absolute URI, and HttpListener answers
// 404 to a host its prefixes do not name, while a "+" prefix would listen on every address.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace GameServer
{
	/// <summary>
	/// Reads one request a connection (request line, headers, body by Content-Length or chunked),
	/// hands path and body to the handler and writes its answer with Connection: close.
	/// </summary>
	public class HttpServer
	{
		private readonly TcpListener listener_;
		private readonly Func<string, string, HttpAnswer> handler_;
		private readonly CancellationTokenSource stop_ = new CancellationTokenSource();

		public HttpServer(IPAddress address, int port, Func<string, string, HttpAnswer> handler)
		{
			listener_ = new TcpListener(address, port);
			handler_ = handler;
		}

		public int port
		{
			get { return ((IPEndPoint)listener_.LocalEndpoint).Port; }
		}

		public void Start()
		{
			listener_.Start();
			Task.Run(AcceptLoop);
		}

		public void Stop()
		{
			stop_.Cancel();
			listener_.Stop();
		}

		private async Task AcceptLoop()
		{
			while (!stop_.IsCancellationRequested)
			{
				TcpClient client;
				try
				{
					client = await listener_.AcceptTcpClientAsync(stop_.Token);
				}
				catch (Exception)
				{
					return;
				}
				_ = Task.Run(() => Serve(client));
			}
		}

		private void Serve(TcpClient client)
		{
			using (client)
			{
				try
				{
					client.ReceiveTimeout = 10000;
					NetworkStream stream = client.GetStream();

					string request_line = ReadLine(stream);
					if (string.IsNullOrEmpty(request_line))
						return;

					var headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
					string line;
					while (!string.IsNullOrEmpty(line = ReadLine(stream)))
					{
						int colon = line.IndexOf(':');
						if (colon > 0)
							headers[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
					}

					string expect;
					if (headers.TryGetValue("Expect", out expect) && expect.Equals("100-continue", StringComparison.OrdinalIgnoreCase))
						Write(stream, Encoding.ASCII.GetBytes("HTTP/1.1 100 Continue\r\n\r\n"));

					byte[] body = ReadBody(stream, headers);

					string[] parts = request_line.Split(' ');
					string target = parts.Length > 1 ? parts[1] : "/";
					HttpAnswer answer = handler_(PathOf(target), Encoding.UTF8.GetString(body));

					byte[] content = Encoding.UTF8.GetBytes(answer.body ?? string.Empty);
					string head = string.Format("HTTP/1.1 {0} {1}\r\nContent-Type: application/json; charset=utf-8\r\nContent-Length: {2}\r\nConnection: close\r\n\r\n",
						answer.status, answer.status == 200 ? "OK" : "Error", content.Length);
					Write(stream, Encoding.ASCII.GetBytes(head));
					Write(stream, content);
				}
				catch (Exception)
				{
				}
			}
		}

		/// <summary>
		/// A proxied request names an absolute URI ("http://host:port/page"); the page is its path
		/// whatever the host.
		/// </summary>
		public static string PathOf(string target)
		{
			Uri uri;
			if (target.StartsWith("http://", StringComparison.OrdinalIgnoreCase) && Uri.TryCreate(target, UriKind.Absolute, out uri))
				target = uri.AbsolutePath;
			int query = target.IndexOf('?');
			return query >= 0 ? target.Substring(0, query) : target;
		}

		private static byte[] ReadBody(Stream stream, Dictionary<string, string> headers)
		{
			string value;
			if (headers.TryGetValue("Transfer-Encoding", out value) && value.IndexOf("chunked", StringComparison.OrdinalIgnoreCase) >= 0)
			{
				var body = new MemoryStream();
				while (true)
				{
					string size_line = ReadLine(stream);
					int semicolon = size_line.IndexOf(';');
					int size = Convert.ToInt32((semicolon >= 0 ? size_line.Substring(0, semicolon) : size_line).Trim(), 16);
					if (size == 0)
					{
						while (!string.IsNullOrEmpty(ReadLine(stream))) { }
						return body.ToArray();
					}
					byte[] chunk = ReadExactly(stream, size);
					body.Write(chunk, 0, chunk.Length);
					ReadLine(stream);
				}
			}
			if (headers.TryGetValue("Content-Length", out value))
				return ReadExactly(stream, int.Parse(value));
			return new byte[0];
		}

		private static byte[] ReadExactly(Stream stream, int count)
		{
			byte[] buffer = new byte[count];
			int read = 0;
			while (read < count)
			{
				int n = stream.Read(buffer, read, count - read);
				if (n <= 0)
					throw new EndOfStreamException();
				read += n;
			}
			return buffer;
		}

		private static string ReadLine(Stream stream)
		{
			var bytes = new List<byte>();
			while (true)
			{
				int b = stream.ReadByte();
				if (b < 0)
					break;
				if (b == '\n')
					break;
				bytes.Add((byte)b);
			}
			if (bytes.Count > 0 && bytes[bytes.Count - 1] == '\r')
				bytes.RemoveAt(bytes.Count - 1);
			return Encoding.ASCII.GetString(bytes.ToArray());
		}

		private static void Write(Stream stream, byte[] bytes)
		{
			stream.Write(bytes, 0, bytes.Length);
			stream.Flush();
		}
	}

	public struct HttpAnswer
	{
		public int status;
		public string body;

		public HttpAnswer(int status, string body)
		{
			this.status = status;
			this.body = body;
		}
	}
}
