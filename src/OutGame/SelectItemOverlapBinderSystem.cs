using UnityEngine;

using Common;

namespace OutGame
{
	/// <summary>
	/// Selection of stacked items by item ID (SelectItemOverlapBinderSystemImpl).
	/// </summary>
	public interface SelectItemOverlapBinderSystem : SelectItemSystem
	{
		bool	IsSelectedByItemID	( int item_id );
		bool	SelectByItemID		( int item_id );
		bool	DeselectByItemID	( int item_id );
		void	DeselectAll			( bool do_callback = true );

		T		GetItemOverlapBinderByIndex<T>( int index ) where T : class, ItemOverlapBinder;
	}
}
