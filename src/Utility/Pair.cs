namespace Utility
{
	/// <summary>
	/// A key with its value. A value type, so a search that finds nothing gives a Pair whose key
	/// is the default.
	/// </summary>
	public struct Pair<A, B>
	{
		public A key;

		public B value;

		public Pair(A key, B value)
		{
			this.key = key;
			this.value = value;
		}
	}
}
