/*
 * Reads the new session key as a long after errorType, using Ack's number conversion.
 */
using LitJson;

namespace Net.Packets
{
	public class MakeSessionKeyAck : Ack
	{
		public long sessionKey { get; set; }

		public override void LoadFromJsonData(JsonData jdata)
		{
			base.LoadFromJsonData(jdata);
			sessionKey = ToLong(jdata[PacketKey.SESSION_KEY]);
		}
	}
}
