/*
 * Reads the server time from a session key resurrection answer after errorType, parsing it as a
 * round-trip time.
 */
using LitJson;

namespace Net.Packets
{
	public class ResurrectSessionKeyAck : Ack
	{
		public System.DateTime serverDateTime { get; set; }

		public override void LoadFromJsonData(JsonData jdata)
		{
			base.LoadFromJsonData(jdata);
			serverDateTime = ToDateTime(jdata[PacketKey.SERVER_DATE_TIME]);
		}
	}
}
