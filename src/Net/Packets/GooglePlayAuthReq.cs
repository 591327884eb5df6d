/*
 * Sends the client version and Google Play ID with the session fields, with nulls sent as empty
 * strings. The answer is a GooglePlayAuthAck that carries the account.
 */
using LitJson;

namespace Net.Packets
{
	/// <summary>
	/// Google Play login (auth server).
	/// </summary>
	public class GooglePlayAuthReq : Req
	{
		public string version { get; set; }
		public string googleID { get; set; }

		public override string webPage { get { return PacketKey.PAGE_GOOGLE_PLAY_AUTH; } }

		public override Ack CreateAckInstance() { return new GooglePlayAuthAck(); }

		public override JsonData SaveToJsonData()
		{
			JsonData jdata = base.SaveToJsonData();
			jdata[PacketKey.VERSION] = ToJsonString(version);
			jdata[PacketKey.GOOGLE_ID] = ToJsonString(googleID);
			return jdata;
		}
	}
}
