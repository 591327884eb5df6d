using LitJson;
using Common;

namespace Net.Packets
{
	/// <summary>
	/// A login's answer: the account the login id belongs to. blockTime is empty unless the user
	/// is blocked.
	/// </summary>
	public class UserAuthAck : AuthAck
	{
		public string blockTime { get; set; }
		public string guestID { get; set; }
		public int userID { get; set; }
		public GeoIPData geoip { get; set; }

		public override void LoadFromJsonData(JsonData jdata)
		{
			base.LoadFromJsonData(jdata);
			blockTime = ToText(jdata[PacketKey.BLOCK_TIME]);
			guestID = ToText(jdata[PacketKey.GUEST_ID]);
			userID = ToInt(jdata[PacketKey.USER_ID]);

			GeoIPData geo_ip = new GeoIPData();
			geo_ip.LoadFromJsonData(jdata[PacketKey.GEOIP]);
			geoip = geo_ip;
		}
	}
}
