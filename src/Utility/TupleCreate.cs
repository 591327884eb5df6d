namespace Utility
{
	/// <summary>
	/// Makes a Tuple with the item types taken from the arguments.
	/// </summary>
	public static class Tuple
	{
		public static Tuple<T1, T2> Create<T1, T2>(T1 item1, T2 item2)
		{
			return new Tuple<T1, T2>(item1, item2);
		}
	}
}
