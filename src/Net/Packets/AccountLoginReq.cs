namespace Net.Packets
{
	/// <summary>
	/// Account login: answers the stored save text (game server).
	/// </summary>
	public class AccountLoginReq : Req
	{
		public override string webPage { get { return PacketKey.PAGE_ACCOUNT_LOGIN; } }

		public override Ack CreateAckInstance() { return new AccountLoginAck(); }
	}
}
