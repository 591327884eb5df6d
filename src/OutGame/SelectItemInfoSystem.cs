/*
 * Declares selection of item infos by unique ID, capped by maxSelectCount. It adds select,
 * deselect and indexed lookup members to the price and probability values inherited from
 * SelectItemSystem.
 */
using System.Collections.Generic;
using Common;

namespace OutGame
{
	/// <summary>
	/// Selection of items by unique ID (SelectItemInfoSystemImpl).
	/// </summary>
	public interface SelectItemInfoSystem : SelectItemSystem
	{
		int			maxSelectCount		{ get; }

		bool		IsSelectedByUID		( int uid );
		bool		SelectByUID			( int uid );
		bool		DeselectByUID		( int uid );
		void		DeselectAll			( bool do_callback = true );
		bool		HasSelected			();

		int			GetCountOfItemInfo	();
		ItemInfo	GetItemInfoByIndex	( int index );
		/// <summary>
		/// T must be a reference type that implements ItemInfo, so a caller can ask for a narrower
		/// item info type directly.
		/// </summary>
		T			GetItemInfoByIndex<T>( int index ) where T : class, ItemInfo;
		ItemInfo	GetLastItemInfo		();
		List<ItemInfo>	GetItemInfoList	();
	}
}
