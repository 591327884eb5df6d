/*
 * Reads the login reply's user data text after the base Ack fields.
 */
using LitJson;

namespace Net.Packets
{
	public class AccountLoginAck : Ack
	{
		public string userData { get; set; }

		public override void LoadFromJsonData(JsonData jdata)
		{
			base.LoadFromJsonData(jdata);
			userData = ToText(jdata[PacketKey.USER_DATA]);
		}
	}
}
