namespace Net.Packets
{
	/// <summary>
	/// Checks the server state and time (game server).
	/// </summary>
	public class CheckServerStateReq : Req
	{
		public override string webPage { get { return PacketKey.PAGE_CHECK_SERVER_STATE; } }

		public override Ack CreateAckInstance() { return new CheckServerStateAck(); }
	}
}
