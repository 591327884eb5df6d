using UnityEngine;

using Common;

namespace OutGame
{
	/// <summary>
	/// This keeps an int value per item info. SetSelectedItem stores it and GetSelectedItemValue
	/// reads it back.
	/// </summary>
	public interface SelectItemOverlapBinderSystem : SelectItemSystem
	{
		void	ClearSelectedItem();
		void	SetSelectedItem( DefaultItemInfo item_info , int value );
		int		GetSelectedItemValue( DefaultItemInfo item_info );
	}
}
