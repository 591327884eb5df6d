using System;
using System.Diagnostics;
using System.Globalization;
using System.Net;
using System.Threading;
using UnityEngine;

namespace Start
{
	/// <summary>
	/// The process settings a device gives the player, and the frame loop paced near real time (the
	/// client's requests are answered on other threads while the frames go by).
	/// </summary>
	public static class Host
	{
		static readonly Stopwatch clock_ = Stopwatch.StartNew();
		static double next_frame_ms_ = 0;

		/// <summary>Invariant culture and UTC for the whole process.</summary>
		public static void SetUpProcess()
		{
			CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
			CultureInfo.DefaultThreadCurrentUICulture = CultureInfo.InvariantCulture;
			CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
			CultureInfo.CurrentUICulture = CultureInfo.InvariantCulture;

			Environment.SetEnvironmentVariable("TZ", "UTC");
			TimeZoneInfo.ClearCachedData();
		}

		/// <summary>
		/// Sends every request of the client through the server stand-in: the code's fixed server host
		/// is left as it is, and the proxy (the server stand-in on 127.0.0.1) answers for it.
		/// </summary>
		public static void PointClientAt(string server_url)
		{
			Environment.SetEnvironmentVariable("http_proxy", server_url);
			Environment.SetEnvironmentVariable("HTTP_PROXY", server_url);
			Environment.SetEnvironmentVariable("no_proxy", null);
			Environment.SetEnvironmentVariable("NO_PROXY", null);

			// The default proxy is read once per process; set it too, in case a request was made before.
			WebRequest.DefaultWebProxy = new WebProxy(server_url, false);
		}

		/// <summary>One frame, then a sleep up to the frame's share of real time.</summary>
		public static void PacedFrame()
		{
			double now = clock_.Elapsed.TotalMilliseconds;
			if (next_frame_ms_ < now - 250)
				next_frame_ms_ = now;

			EngineLoop.Frame();

			next_frame_ms_ += EngineLoop.frameStep * 1000.0;
			double wait = next_frame_ms_ - clock_.Elapsed.TotalMilliseconds;
			Thread.Sleep(wait > 1 ? (int)wait : 1);
		}

		public static void RunFrames(int count)
		{
			for (int i = 0; i < count && false == EngineLoop.quitRequested; ++i)
				PacedFrame();
		}

		public static void RunSeconds(float seconds)
		{
			RunFrames(Mathf.CeilToInt(seconds / EngineLoop.frameStep));
		}
	}
}
