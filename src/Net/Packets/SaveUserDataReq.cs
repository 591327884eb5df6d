using LitJson;

namespace Net.Packets
{
	/// <summary>
	/// Stores the save text (game server), and removes the session key when asked.
	/// </summary>
	public class SaveUserDataReq : Req
	{
		public string userData { get; set; }
		public bool removeSessionKey { get; set; }

		public override string webPage { get { return PacketKey.PAGE_SAVE_USER_DATA; } }

		public override Ack CreateAckInstance() { return new SaveUserDataAck(); }

		public override JsonData SaveToJsonData()
		{
			JsonData jdata = base.SaveToJsonData();
			jdata[PacketKey.USER_DATA] = ToJsonString(userData);
			jdata[PacketKey.REMOVE_SESSION_KEY] = removeSessionKey;
			return jdata;
		}
	}
}
