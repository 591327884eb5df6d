/*
 * Forwards Init, UnInit, Refresh and MoveFrame to each tab item in the list. In the editor, while
 * not playing, ticking auto_setting_ rebuilds the list from every child tab, inactive ones
 * included, the next time gizmos draw. It then clears the flag so the rebuild happens once.
 */
using UnityEngine;
using System.Collections.Generic;

using Common;
using Utility;

namespace OutGame
{
namespace UI
{

public class SelectDailyDungeon_TabListUI : MonoObject
{
	[UnityEngine.SerializeField]
	private List<SelectDailyDungeon_TabListItemUI> item_ui_list_;
	[UnityEngine.SerializeField]
	private bool auto_setting_;
	
	public void Init()
	{
		foreach( var item_ui in item_ui_list_ )
		{
			item_ui.Init();
		}
	}
	
	public void UnInit()
	{
		foreach( var item_ui in item_ui_list_ )
		{
			item_ui.UnInit();
		}
	}
	
	public void Refresh()
	{
		foreach( var item_ui in item_ui_list_ )
		{
			item_ui.Refresh();
		}
	}
	
	public void MoveFrame()
	{
		foreach( var item_ui in item_ui_list_ )
		{
			item_ui.MoveFrame();
		}
	}
	
	private void OnDrawGizmos()
	{
		if( Application.isPlaying ){ return; }
		
		if( auto_setting_ )
		{
			item_ui_list_.Clear();
			
			item_ui_list_.AddRange( transform.GetComponentsInChildren<SelectDailyDungeon_TabListItemUI>( true ) );
			
			auto_setting_ = false;
		}
	}
}

}
}
