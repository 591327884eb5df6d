namespace Net.Packets
{
	/// <summary>
	/// Makes the session key of userID (auth server).
	/// </summary>
	public class MakeSessionKeyReq : Req
	{
		public override string webPage { get { return PacketKey.PAGE_MAKE_SESSION_KEY; } }

		public override Ack CreateAckInstance() { return new MakeSessionKeyAck(); }
	}
}
