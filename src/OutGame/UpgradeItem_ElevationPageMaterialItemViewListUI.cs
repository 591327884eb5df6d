/*
 * Shows material items in a recycled scroll list, five to a row, with each row drawn by one group
 * UI from a fixed pool. Init copies the list, sets the wrap content's lowest index and item
 * callback, then resets the scroll so the wrap content lays out its rows again. The callback maps
 * each pooled entry to a row and gives it that row's slice of materials. UnInit empties the list
 * and shows the blank object instead.
 */
using System.Collections.Generic;
using UnityEngine;
using Common;

namespace OutGame
{
	namespace UI
	{
		public class UpgradeItem_ElevationPageMaterialItemViewListUI : Utility.MonoObject
		{
			// *************************************************************************
			[SerializeField]
			private UIScrollView						   scroll_view_       = null;
			[SerializeField]
			private UIWrapContent						  wrap_content_      = null;
			[SerializeField]
			private List<UpgradeItem_ElevationPageMaterialItemViewGroupUI> group_ui_list_     = null;
			[SerializeField]
			private GameObject							 blank_obj_         = null;
			[SerializeField]
			private GameObject							 unblank_obj_       = null;
			[SerializeField]
			private bool								   auto_setting_      = false;
			
			private List<CombinableItemOverlapBinder>	  material_list_     = new List<CombinableItemOverlapBinder>();

			private int									 max_scroll_count_  = 0;
			/// <summary>
			/// Items per row. Both the row count and each row's slice are based on it.
			/// </summary>
			private int									 horizon_count_     = 5;
			// *************************************************************************
			// *************************************************************************
			public void Init( List<CombinableItemOverlapBinder> material_list )
			{
				material_list_.Clear();
				material_list_.AddRange( material_list );

				blank_obj_  .SetActive( false );
				unblank_obj_.SetActive( true );
				max_scroll_count_ = CalcMaxScrollCount();
				// Allowed indexes reach down to minus the last row index, and at least to -1. For
				// example, 12 materials give last row 2 and a minimum of -2.
				wrap_content_.minIndex = Mathf.Min( -1, -max_scroll_count_ );
				wrap_content_.onInitializeItem = OnInitializeItem;
				// This runs after the callback is assigned, because wrapping calls it for each
				// pooled entry.
				ResetPosition();
			}
			public void UnInit()
			{
				material_list_.Clear();
				blank_obj_  .SetActive( true );
				unblank_obj_.SetActive( false );
			}
			public void Refresh()
			{
				foreach( var ui in group_ui_list_ )
				{
					ui.Refresh();
				}
			}
			// *************************************************************************
			private void RefreshItem( int wrap_index, int real_index )
			{
				// スクロールに対して表示するコンテンツがないので非表示にする.
				int real_count = real_index*horizon_count_;
				if( real_count<material_list_.Count )
				{
					// Row 2 of 12 materials starts at item 10 and takes Min(5, 2) = 2 items. A row
					// whose start is past the list is emptied and hidden.
					int max_count = Mathf.Min( horizon_count_, material_list_.Count-real_count );
					group_ui_list_[wrap_index].SetActive( true );
					group_ui_list_[wrap_index].Init( material_list_.GetRange(real_count, max_count) );
				}
				else
				{
					group_ui_list_[wrap_index].UnInit();
					group_ui_list_[wrap_index].SetActive( false );
				}
			}
			private void OnInitializeItem( GameObject go, int wrap_index, int real_index )
			{
				// Entries up to the last row index take the negated real index as their row, and
				// later entries use their own pool index.
				if( wrap_index<=max_scroll_count_)
				{
					RefreshItem( wrap_index, -real_index );
				}
				else
				{
					RefreshItem( wrap_index, wrap_index );
				}
			}
			private int CalcMaxScrollCount()
			{
				// Index of the last row, so 0 or 1 material gives 0, 5 gives 0, and 6 gives 1.
				return Mathf.Max( 0, material_list_.Count-1 )/horizon_count_;
			}
			private void ResetPosition()
			{
				scroll_view_.DisableSpring();
				// With the spring off, the view moves by the negative of its local position, back
				// to the origin.
				scroll_view_.MoveRelative( -scroll_view_.transform.localPosition );
				wrap_content_.SortAlphabetically();
				wrap_content_.WrapContent();
			}
		}
	}
}
