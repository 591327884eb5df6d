/*
 * Sends the client version and Game Center ID with the session fields, with nulls sent as empty
 * strings. The answer is a GameCenterAuthAck that carries the account.
 */
using LitJson;

namespace Net.Packets
{
	/// <summary>
	/// Game Center login (auth server).
	/// </summary>
	public class GameCenterAuthReq : Req
	{
		public string version { get; set; }
		public string gameCenterID { get; set; }

		public override string webPage { get { return PacketKey.PAGE_GAME_CENTER_AUTH; } }

		public override Ack CreateAckInstance() { return new GameCenterAuthAck(); }

		public override JsonData SaveToJsonData()
		{
			JsonData jdata = base.SaveToJsonData();
			jdata[PacketKey.VERSION] = ToJsonString(version);
			jdata[PacketKey.GAME_CENTER_ID] = ToJsonString(gameCenterID);
			return jdata;
		}
	}
}
