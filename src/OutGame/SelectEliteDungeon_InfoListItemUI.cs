/*
 * One row of the elite dungeon scroll list. Init stores the info and fills the row; Refresh
 * refills it from the same info. UnInit clears the info, after which filling does nothing. Filling
 * shows the name and unlock level, the lock state against the selected avatar's level, the owner's
 * selection marker, and one mark per clear grade.
 */
using UnityEngine;
using System.Collections.Generic;

using Utility;
using Common;

namespace OutGame
{
namespace UI
{
public class SelectEliteDungeon_InfoListItemUI : MonoObject
{	
	[UnityEngine.SerializeField]
	private SelectPlayOption_SelectEliteDungeonUI owner_;
	[UnityEngine.SerializeField]
	private UILabel name_label_;
	[UnityEngine.SerializeField]
	private UILabel unlock_level_label_;
	[UnityEngine.SerializeField]
	private GameObject close_obj_;
	[UnityEngine.SerializeField]
	private GameObject select_obj_;
	[UnityEngine.SerializeField]
	private System.Collections.Generic.List<SelectEliteDungeon_InfoListItemClearUI> clear_ui_list_;
	[UnityEngine.SerializeField]
	private bool auto_setting_;
	
	private EliteDungeonInfo info_;
	
	private bool is_set_default_color_;
	private Color default_color_ = Color.white;
	
	public void Init(EliteDungeonInfo info)
	{
		info_ = info;

		FillUI();
	}

	public void UnInit()
	{
		info_ = null;
	}

	public void Refresh()
	{
		FillUI();
	}

	public void MoveFrame()
	{
	}
	
	public void SetName(string name)
	{
		name_label_.text = name;
	}
	
	public void SetUnLockLevel(int unlock_level)
	{
		// The caption is followed by "Lv." and the level with separators, so 1500 shows as
		// "Lv.1,500".
		unlock_level_label_.text = string.Format( "{0} {1}", StringTable.Get( "KEY_SELECTPLAYOPTION_8" ),
		                                          string.Format( "Lv.{0:#,##0}", unlock_level ) );
	}
	
	public void SetUnLockLevelColor(bool is_unlock)
	{
		// The label's color before the first call is saved once as the default. Unlocked rows get
		// that color back, and locked rows turn red.
		InitDefaultColor();
		
		unlock_level_label_.color = is_unlock ? default_color_ : Color.red;
	}
	
	public void SetCloseObj(bool is_unlock)
	{
		close_obj_.SetActive( !is_unlock );
	}

	public void SetSelectObj(bool is_selcted)
	{
		select_obj_.SetActive( is_selcted );
	}
	
	private void FillUI()
	{
		if( null == info_ ){ return; }

		AvatarInfo avatar_info = AccountInfo<AvatarInfoManager>.instance.selectedAvatarInfo;

		SetName( info_.name );
		SetUnLockLevel( info_.unlockLevel );
		SetUnLockLevelColor( info_.IsUnlock( avatar_info.level ) );
		// The close overlay is shown while the avatar's level has not unlocked the dungeon; clicks
		// read this overlay to refuse selection.
		SetCloseObj( info_.IsUnlock( avatar_info.level ) );
		SetSelectObj( owner_.IsSelected( info_ ) );

		int clear_grade = info_.GetClearGrade();

		// The first clear_grade marks are on, so grade 2 with 3 marks gives on, on, off. A grade
		// of 0 or less turns all marks off.
		for( int i = 0; i < clear_ui_list_.Count; i++ )
		{
			clear_ui_list_[i].SetClear( ( i < clear_grade ) );
		}
	}
	
	private void InitDefaultColor()
	{
		if( !is_set_default_color_ )
		{
			default_color_ = unlock_level_label_.color;
			is_set_default_color_ = true;
		}
	}
	
	public void OnSelectClick()
	{
		// Clicks are ignored while the close overlay is active, which means the dungeon was locked
		// as of the last fill.
		if( close_obj_.activeSelf ){ return; }
		
		owner_.SelectDungeonInfo( info_ );
	}
}

}
}
