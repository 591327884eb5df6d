using System.Collections;
using System.Collections.Generic;

namespace Utility
{
	/// <summary>
	/// Two values compared by value, so a Tuple can key a Dictionary. A stand-in for System.Tuple
	/// from the days before .NET 4.
	/// </summary>
	public class Tuple<T1, T2> : IStructuralComparable, ITuple
	{
		private T1 item1_;
		private T2 item2_;

		public T1 Item1
		{
			get { return item1_; }
		}

		public T2 Item2
		{
			get { return item2_; }
		}

		public Tuple()
		{
		}

		public Tuple(T1 item1, T2 item2)
		{
			item1_ = item1;
			item2_ = item2;
		}

		public override bool Equals(object obj)
		{
			Tuple<T1, T2> other = obj as Tuple<T1, T2>;
			if (null == other)
				return false;

			return EqualityComparer<T1>.Default.Equals(item1_, other.item1_)
				&& EqualityComparer<T2>.Default.Equals(item2_, other.item2_);
		}

		public override int GetHashCode()
		{
			int hash1 = EqualityComparer<T1>.Default.GetHashCode(item1_);
			int hash2 = EqualityComparer<T2>.Default.GetHashCode(item2_);

			return ((hash1 << 5) + hash1) ^ hash2;
		}

		/// <summary>
		/// Orders by Item1, then by Item2. Anything that is not a Tuple&lt;T1, T2&gt; sorts first.
		/// </summary>
		public int CompareTo(object other, IComparer comparer)
		{
			Tuple<T1, T2> tuple = other as Tuple<T1, T2>;
			if (null == tuple)
				return 1;

			int result = comparer.Compare(item1_, tuple.item1_);
			if (0 != result)
				return result;

			return comparer.Compare(item2_, tuple.item2_);
		}

		public override string ToString()
		{
			return string.Format("({0}, {1})", item1_, item2_);
		}
	}
}
