/*
 * Scrolling list of elite dungeons. Init takes the elite group, sets the wrap content's index
 * range and callback, and resets the scroll. The wrap content then calls OnInitializeItem for each
 * slot: it negates the real index to find the dungeon, then fills or hides the item UI at that
 * slot. Refresh and MoveFrame are forwarded to every item UI. UnInit drops the group.
 */
using UnityEngine;
using System.Collections.Generic;

using Common;
using Utility;

namespace OutGame
{
namespace UI
{

public class SelectEliteDungeon_InfoListUI : MonoObject
{
	[UnityEngine.SerializeField]
	private UIScrollView scroll_view_;
	[UnityEngine.SerializeField]
	private UIWrapContent wrap_content_;
	[UnityEngine.SerializeField]
	private List<SelectEliteDungeon_InfoListItemUI> item_ui_list_;
	[UnityEngine.SerializeField]
	private bool auto_setting_;
	
	private EliteDungeonInfoGroup group_;
	
	private int max_scroll_count_;
	
	public void Init()
	{
		group_ = AccountInfo<DungeonInfoManager>.instance.eliteDungeonInfoGroup;

		// With 4 dungeons, max_scroll_count_ is 3 and minIndex is -3, so real indices 0 to -3 map
		// to dungeons 0 to 3. An empty group still gives minIndex -1.
		max_scroll_count_      = Mathf.Max( 0, group_.GetCountOfEliteDungeonInfo() - 1 );
		wrap_content_.minIndex = Mathf.Min( -1, -max_scroll_count_ );
		wrap_content_.onInitializeItem = OnInitializeItem;
		
		ResetPosition();
	}

	public void UnInit()
	{
		group_ = null;
	}

	public void Refresh()
	{
		foreach( var ui in item_ui_list_ )
		{
			ui.Refresh();
		}
	}

	public void MoveFrame()
	{
		foreach( var ui in item_ui_list_ )
		{
			ui.MoveFrame();
		}
	}
	
	/// <summary>
	/// wrap_index : 어떤 위치에서 그려진 ui인지
	/// real_index : 실제 배열(list)에서 어떤 순서의 정보인지
	/// </summary>
	private void OnInitializeItem(GameObject go, int wrap_index, int real_index)
	{
		int index = -real_index;
		
		// Slots past max_scroll_count_ are released and hidden, so they show nothing when there
		// are fewer dungeons than slots.
		if( wrap_index <= max_scroll_count_ )
		{
			item_ui_list_[wrap_index].SetActive(true);
			item_ui_list_[wrap_index].Init( group_.GetEliteDungeonInfoByIndex( index ) );
		}
		else
		{
			item_ui_list_[wrap_index].UnInit();
			item_ui_list_[wrap_index].SetActive(false);
		}
	}
	
	private void ResetPosition()
	{
		// Spring is disabled so the view jumps straight back to its origin, and then the wrap
		// content re-sorts and wraps its children.
		scroll_view_.DisableSpring();
		scroll_view_.MoveRelative( -scroll_view_.transform.localPosition );
		
		wrap_content_.SortAlphabetically();
		wrap_content_.WrapContent();
	}
}

}
}
