/*
 * Adds the user's name, state and currency counts to Req's session fields for every log request.
 * Each subclass gets these through base.SaveToJsonData and then adds its own keys to the returned
 * object.
 */
using LitJson;

namespace Net.Packets
{
	/// <summary>
	/// The user fields that every log request carries after its own ones.
	/// </summary>
	public abstract class UserLogReq : Req
	{
		public string userName { get; set; }
		public bool firstLogin { get; set; }
		public int userLevel { get; set; }
		public int userCoin { get; set; }
		public int userRedCash { get; set; }
		public int userBlueCash { get; set; }
		public string country { get; set; }
		public string platform { get; set; }

		public override JsonData SaveToJsonData()
		{
			// Req's sessionKey and userID are written first.
			JsonData jdata = base.SaveToJsonData();
			jdata[PacketKey.USER_NAME] = ToJsonString(userName);
			// firstLogin goes out as a JSON boolean and the counts as numbers; only the three
			// strings go through ToJsonString.
			jdata[PacketKey.FIRST_LOGIN] = firstLogin;
			jdata[PacketKey.USER_LEVEL] = userLevel;
			jdata[PacketKey.USER_COIN] = userCoin;
			jdata[PacketKey.USER_RED_CASH] = userRedCash;
			jdata[PacketKey.USER_BLUE_CASH] = userBlueCash;
			jdata[PacketKey.COUNTRY] = ToJsonString(country);
			jdata[PacketKey.PLATFORM] = ToJsonString(platform);
			return jdata;
		}
	}
}
