/*
 * Declares a comparison contract that takes an IComparer, and an internal tuple interface with
 * only ToString.
 */
using System.Collections;

namespace Utility
{
	public interface IStructuralComparable
	{
		int CompareTo( object other , IComparer comparer );
	}

	internal interface ITuple
	{
		string ToString();
	}
}
