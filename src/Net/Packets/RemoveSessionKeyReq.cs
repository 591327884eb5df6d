namespace Net.Packets
{
	/// <summary>
	/// Removes the session key in use (game server).
	/// </summary>
	public class RemoveSessionKeyReq : Req
	{
		public override string webPage { get { return PacketKey.PAGE_REMOVE_SESSION_KEY; } }

		public override Ack CreateAckInstance() { return new RemoveSessionKeyAck(); }
	}
}
