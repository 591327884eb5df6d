namespace Utility
{
	/// <summary>
	/// One named value of a Params.
	/// </summary>
	public class ParamsData
	{
		public string key { get; private set; }

		public object value { get; private set; }

		public ParamsData(string key, object value)
		{
			this.key = key;
			this.value = value;
		}
	}
}
