/*
 * Scrolling list of each avatar achievement level. Init hides all rows and fills one row per table
 * entry, cloning more rows when the table outgrows the list. It then lays out the grid, scrolls
 * back to the origin and centres the row for the avatar's current level. Refresh and MoveFrame
 * pass to each row, and UnInit clears each row and the avatar.
 */
using UnityEngine;
using System.Collections.Generic;
using Common;
using Common.UI;
using Utility;

namespace OutGame.UI
{
	public class Quest_AvatarAchievementLevelPageLevelInfoListUI : MonoObject
	{
		[SerializeField] UIScrollView scroll_view_ = null;
		[SerializeField] UIGrid grid_ = null;
		[SerializeField] List<Quest_AvatarAchievementLevelPageLevelInfoListItemUI> item_ui_list_ = null;
		AvatarInfo info_ = null;
		/*
		 * public methods.
		 * 
		 */
		public void Init( AvatarInfo info )
		{
			info_ = info;

			// Hiding first keeps rows beyond the table count hidden when the list holds more rows
			// than entries.
			this.HideAllItemUI();
			for ( int i = 0 ; i < GameTable<AvatarAchievementLevelTableDataManager>.instance.GetCountOfAvatarAchievementLevelTableData() ; ++i ) {
				Quest_AvatarAchievementLevelPageLevelInfoListItemUI item_ui = this.GetItemUIByIndex( i );

				item_ui.SetActive( true );
				item_ui.Init( info_, GameTable<AvatarAchievementLevelTableDataManager>.instance.GetAvatarAchievementLevelTableDataByIndex( i ) );
			}
			// Reposition must come before centring, because CenterOnChild reads the row's
			// position.
			grid_.Reposition();
			scroll_view_.MoveRelative( -scroll_view_.transform.localPosition );
			this.CenterOnChild( GameTable<AvatarAchievementLevelTableDataManager>.instance.GetIndexByAvatarAchievementLevel( info_.achievementLevel ) );
		}

		public void UnInit()
		{
			foreach ( Quest_AvatarAchievementLevelPageLevelInfoListItemUI item_ui in item_ui_list_ ) {
				item_ui.UnInit();
			}

			info_ = null;
		}

		public void Refresh()
		{
			foreach ( Quest_AvatarAchievementLevelPageLevelInfoListItemUI item_ui in item_ui_list_ ) {
				item_ui.Refresh();
			}
		}

		public void MoveFrame()
		{
			foreach ( Quest_AvatarAchievementLevelPageLevelInfoListItemUI item_ui in item_ui_list_ ) {
				item_ui.MoveFrame();
			}
		}
		/*
		 * private methods.
		 * 
		 */
		private void CenterOnChild( int index )
		{
			// A negative index leaves the list at its origin.
			if ( index < 0 ) {
				return;
			}
			if ( index < GameTable<AvatarAchievementLevelTableDataManager>.instance.GetCountOfAvatarAchievementLevelTableData() ) {
				Vector3[] corners = scroll_view_.panel.worldCorners;
				// The panel centre is the midpoint of the bottom-left and top-right world corners.
				// Moving by centre minus row, both in scroll-view local space, puts the row in the
				// middle, and RestrictWithinBounds pulls back any overshoot past the content.
				Vector3 panel_center = ( corners[2] + corners[0] ) * 0.5f;
				Vector3 local_position = scroll_view_.transform.InverseTransformPoint( item_ui_list_[index].position );
				Vector3 target_local_position = scroll_view_.transform.InverseTransformPoint( panel_center );
				scroll_view_.MoveRelative( target_local_position - local_position );
				scroll_view_.RestrictWithinBounds( true );
			}
		}

		private Quest_AvatarAchievementLevelPageLevelInfoListItemUI GetItemUIByIndex( int index )
		{
			if ( index < item_ui_list_.Count ) {
				return item_ui_list_[index];
			}
			// Row 0 is the template, so the list must hold at least one row. Each clone takes its
			// index in its name, for example "Row (5)", is parented to the grid keeping its local
			// transform, and is appended so later Init calls reuse it.
			Quest_AvatarAchievementLevelPageLevelInfoListItemUI src = item_ui_list_[0];
			Quest_AvatarAchievementLevelPageLevelInfoListItemUI dest = GameObject.Instantiate( src ) as Quest_AvatarAchievementLevelPageLevelInfoListItemUI;
			dest.name = string.Format( "{0} ({1})", dest.name, index );
			dest.transform.SetParent( grid_.transform, false );
			item_ui_list_.Add( dest );
			return dest;
		}
		
		private void HideAllItemUI()
		{
			foreach ( Quest_AvatarAchievementLevelPageLevelInfoListItemUI item_ui in item_ui_list_ ) {
				item_ui.SetActive( false );
			}
		}
	}
}
