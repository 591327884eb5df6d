/*
 * Keeps the offset between this device's clock and the last server time stamp, so callers can read
 * a server-aligned current time in UTC or local time.
 */
using UnityEngine;
using System;

namespace Net
{
	public static class ServerDateTime
	{
		private static DateTime date_time_ = DateTime.UtcNow;
		private static TimeSpan cs_span_ = TimeSpan.Zero;

		public static DateTime dateTime
		{
			get { return ServerDateTime.date_time_; }
			set
			{
				ServerDateTime.date_time_ = value;
				// Local UTC minus server UTC; for example, local 12:00:10 against server 12:00:00
				// gives +10 s, which UtcNow and Now subtract.
				ServerDateTime.cs_span_ = DateTime.UtcNow - dateTime.ToUniversalTime();
			}
		}

		public static TimeSpan csSpan
		{
			get { return ServerDateTime.cs_span_; }
		}

		public static DateTime UtcNow
		{
			get
			{
				return DateTime.UtcNow.AddSeconds(-1 * ServerDateTime.cs_span_.TotalSeconds);
			}
		}

		public static DateTime Now
		{
			get
			{
				return DateTime.Now.AddSeconds(-1 * ServerDateTime.cs_span_.TotalSeconds);
			}
		}
	}
}
