/*
 * Sends couponID with the session fields. A null couponID goes out as an empty string, so the key
 * is always present.
 */
using LitJson;

namespace Net.Packets
{
	/// <summary>
	/// Uses a coupon (game server).
	/// </summary>
	public class CouponRewardReq : Req
	{
		public string couponID { get; set; }

		public override string webPage { get { return PacketKey.PAGE_COUPON_REWARD; } }

		public override Ack CreateAckInstance() { return new CouponRewardAck(); }

		public override JsonData SaveToJsonData()
		{
			JsonData jdata = base.SaveToJsonData();
			jdata[PacketKey.COUPON_ID] = ToJsonString(couponID);
			return jdata;
		}
	}
}
