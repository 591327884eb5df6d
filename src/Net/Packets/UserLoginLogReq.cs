namespace Net.Packets
{
	/// <summary>
	/// Logs a login (log server).
	/// </summary>
	public class UserLoginLogReq : UserLogReq
	{
		public override string webPage { get { return PacketKey.PAGE_USER_LOGIN_LOG; } }

		public override Ack CreateAckInstance() { return new UserLoginLogAck(); }
	}
}
