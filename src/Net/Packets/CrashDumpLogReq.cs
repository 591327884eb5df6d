/*
 * Builds the crash dump log body: Req's session fields, then UserLogReq's user fields, then the
 * build version and the log's type, text and stack trace.
 */
using LitJson;

namespace Net.Packets
{
	/// <summary>
	/// Logs an error message (log server).
	/// </summary>
	public class CrashDumpLogReq : UserLogReq
	{
		public string version { get; set; }
		public string logType { get; set; }
		public string logString { get; set; }
		public string stackTrace { get; set; }

		public override string webPage { get { return PacketKey.PAGE_CRASH_DUMP_LOG; } }

		public override Ack CreateAckInstance() { return new CrashDumpLogAck(); }

		public override JsonData SaveToJsonData()
		{
			JsonData jdata = base.SaveToJsonData();
			jdata[PacketKey.VERSION] = ToJsonString(version);
			jdata[PacketKey.LOG_TYPE] = ToJsonString(logType);
			// A null log text or stack trace is sent as an empty string, not left out.
			jdata[PacketKey.LOG_STRING] = ToJsonString(logString);
			jdata[PacketKey.STACK_TRACE] = ToJsonString(stackTrace);
			return jdata;
		}
	}
}
