using LitJson;

namespace Net.Packets
{
	/// <summary>
	/// A request to one of the servers. ServerRequest posts SaveToJsonData() to the server url
	/// joined with webPage, and reads the answer into CreateAckInstance().
	/// </summary>
	public abstract class Req
	{
		public long sessionKey { get; set; }
		public int userID { get; set; }

		/// <summary>
		/// Appended to the server url with no separator, so it starts with "/".
		/// </summary>
		public abstract string webPage { get; }

		/// <summary>
		/// Never null: the failure path sets errorType on it without a check.
		/// </summary>
		public abstract Ack CreateAckInstance();

		/// <summary>
		/// Every key is written, strings as "" when null, so the server finds every key it reads.
		/// </summary>
		public virtual JsonData SaveToJsonData()
		{
			JsonData jdata = new JsonData();
			jdata[PacketKey.SESSION_KEY] = sessionKey;
			jdata[PacketKey.USER_ID] = userID;
			return jdata;
		}

		protected static JsonData ToJsonString(string value)
		{
			return new JsonData(value ?? string.Empty);
		}
	}
}
