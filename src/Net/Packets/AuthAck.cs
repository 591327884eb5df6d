/*
 * Reads the auth server's answer into the host and port of the game, ranking and log servers and
 * the server time, after Ack has read errorType. GuestAuthDevAck and UserAuthAck reuse this
 * reading through base.LoadFromJsonData.
 */
using LitJson;

namespace Net.Packets
{
	/// <summary>
	/// The auth server's answer: where the game, ranking and log servers are, and its time.
	/// </summary>
	public class AuthAck : Ack
	{
		public string gameServerHost { get; set; }
		public int gameServerPort { get; set; }
		public string rankingServerHost { get; set; }
		public int rankingServerPort { get; set; }
		public string logServerHost { get; set; }
		public int logServerPort { get; set; }
		public System.DateTime serverDateTime { get; set; }

		public override void LoadFromJsonData(JsonData jdata)
		{
			base.LoadFromJsonData(jdata);
			gameServerHost = ToText(jdata[PacketKey.GAME_SERVER_HOST]);
			gameServerPort = ToInt(jdata[PacketKey.GAME_SERVER_PORT]);
			rankingServerHost = ToText(jdata[PacketKey.RANKING_SERVER_HOST]);
			rankingServerPort = ToInt(jdata[PacketKey.RANKING_SERVER_PORT]);
			logServerHost = ToText(jdata[PacketKey.LOG_SERVER_HOST]);
			logServerPort = ToInt(jdata[PacketKey.LOG_SERVER_PORT]);
			// ToDateTime keeps the kind the string states, so a time ending in Z comes back with
			// DateTimeKind.Utc.
			serverDateTime = ToDateTime(jdata[PacketKey.SERVER_DATE_TIME]);
		}
	}
}
