using LitJson;

namespace Net.Packets
{
	/// <summary>
	/// Guest login (auth server). An empty guestID asks for a new guest account.
	/// </summary>
	public class GuestAuthReq : Req
	{
		public string version { get; set; }
		public string guestID { get; set; }

		public override string webPage { get { return PacketKey.PAGE_GUEST_AUTH; } }

		public override Ack CreateAckInstance() { return new GuestAuthAck(); }

		public override JsonData SaveToJsonData()
		{
			JsonData jdata = base.SaveToJsonData();
			jdata[PacketKey.VERSION] = ToJsonString(version);
			jdata[PacketKey.GUEST_ID] = ToJsonString(guestID);
			return jdata;
		}
	}
}
