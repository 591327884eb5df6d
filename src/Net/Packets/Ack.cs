using System;
using System.Globalization;
using LitJson;

namespace Net.Packets
{
	/// <summary>
	/// A server's answer. The server writes every key of an ack, errors included, because LitJson
	/// throws on a missing key.
	/// </summary>
	public class Ack
	{
		/// <summary>
		/// Lets callers write SaveUserDataAck.ErrorType.None.
		/// </summary>
		public static class ErrorType
		{
			public const ServerErrorType None = ServerErrorType.None;
		}

		public ServerErrorType errorType { get; set; }

		public virtual void LoadFromJsonData(JsonData jdata)
		{
			errorType = (ServerErrorType)ToInt(jdata[PacketKey.ERROR_TYPE]);
		}

		// LitJson keeps a number as int, long or double by how it was written, and its casts
		// only take the same kind.
		protected static int ToInt(JsonData jdata)
		{
			if (jdata.IsLong)
				return (int)(long)jdata;
			if (jdata.IsDouble)
				return (int)(double)jdata;
			return (int)jdata;
		}

		protected static long ToLong(JsonData jdata)
		{
			if (jdata.IsDouble)
				return (long)(double)jdata;
			return (long)jdata;
		}

		protected static double ToDouble(JsonData jdata)
		{
			if (jdata.IsInt)
				return (int)jdata;
			if (jdata.IsLong)
				return (long)jdata;
			return (double)jdata;
		}

		protected static string ToText(JsonData jdata)
		{
			return (jdata == null) ? string.Empty : (string)jdata;
		}

		/// <summary>
		/// The server writes times in the round-trip format ("o") of UTC.
		/// </summary>
		protected static DateTime ToDateTime(JsonData jdata)
		{
			return DateTime.Parse((string)jdata, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
		}
	}
}
