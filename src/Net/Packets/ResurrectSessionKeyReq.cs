namespace Net.Packets
{
	/// <summary>
	/// Brings back an expired session key (game server).
	/// </summary>
	public class ResurrectSessionKeyReq : Req
	{
		public override string webPage { get { return PacketKey.PAGE_RESURRECT_SESSION_KEY; } }

		public override Ack CreateAckInstance() { return new ResurrectSessionKeyAck(); }
	}
}
