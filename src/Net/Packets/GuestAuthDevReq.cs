/*
 * Sends the version and guest ID with the session fields. Unlike GuestAuthReq, the answer is an
 * AuthAck with no account, guestID or geoip fields.
 */
using LitJson;

namespace Net.Packets
{
	/// <summary>
	/// Guest login of the development build (auth server).
	/// </summary>
	public class GuestAuthDevReq : Req
	{
		public string version { get; set; }
		public string guestID { get; set; }

		public override string webPage { get { return PacketKey.PAGE_GUEST_AUTH_DEV; } }

		public override Ack CreateAckInstance() { return new GuestAuthDevAck(); }

		public override JsonData SaveToJsonData()
		{
			JsonData jdata = base.SaveToJsonData();
			jdata[PacketKey.VERSION] = ToJsonString(version);
			jdata[PacketKey.GUEST_ID] = ToJsonString(guestID);
			return jdata;
		}
	}
}
