/*
 * Builds the billing log body: Req's session fields, then UserLogReq's user fields, then the
 * purchase fields. Null strings are sent as empty ones.
 */
using LitJson;

namespace Net.Packets
{
	/// <summary>
	/// Logs an in-app purchase (log server).
	/// </summary>
	public class BillingLogReq : UserLogReq
	{
		public string billingType { get; set; }
		public int billingPay { get; set; }
		public string billingMarket { get; set; }
		public int billingCount { get; set; }
		public string receipt { get; set; }

		public override string webPage { get { return PacketKey.PAGE_BILLING_LOG; } }

		public override Ack CreateAckInstance() { return new BillingLogAck(); }

		public override JsonData SaveToJsonData()
		{
			// The base call adds sessionKey, userID and the UserLogReq user fields, and the keys
			// below go into that same object.
			JsonData jdata = base.SaveToJsonData();
			jdata[PacketKey.BILLING_TYPE] = ToJsonString(billingType);
			jdata[PacketKey.BILLING_PAY] = billingPay;
			jdata[PacketKey.BILLING_MARKET] = ToJsonString(billingMarket);
			jdata[PacketKey.BILLING_COUNT] = billingCount;
			jdata[PacketKey.RECEIPT] = ToJsonString(receipt);
			return jdata;
		}
	}
}
