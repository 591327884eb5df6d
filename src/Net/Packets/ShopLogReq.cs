/*
 * Builds the shop log body from Req's session fields and UserLogReq's user fields, then adds
 * shopID as a number.
 */
using LitJson;

namespace Net.Packets
{
	/// <summary>
	/// Logs a shop purchase (log server).
	/// </summary>
	public class ShopLogReq : UserLogReq
	{
		public int shopID { get; set; }

		public override string webPage { get { return PacketKey.PAGE_SHOP_LOG; } }

		public override Ack CreateAckInstance() { return new ShopLogAck(); }

		public override JsonData SaveToJsonData()
		{
			JsonData jdata = base.SaveToJsonData();
			jdata[PacketKey.SHOP_ID] = shopID;
			return jdata;
		}
	}
}
