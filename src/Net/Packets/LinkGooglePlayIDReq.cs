using LitJson;

namespace Net.Packets
{
	/// <summary>
	/// Links a Google Play ID to the account (game server).
	/// </summary>
	public class LinkGooglePlayIDReq : Req
	{
		public string googleID { get; set; }

		public override string webPage { get { return PacketKey.PAGE_LINK_GOOGLE_PLAY_ID; } }

		public override Ack CreateAckInstance() { return new LinkGooglePlayIDAck(); }

		public override JsonData SaveToJsonData()
		{
			JsonData jdata = base.SaveToJsonData();
			jdata[PacketKey.GOOGLE_ID] = ToJsonString(googleID);
			return jdata;
		}
	}
}
