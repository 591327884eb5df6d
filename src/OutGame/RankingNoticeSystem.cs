/*
 * Keeps one pending ranking change for ChangeRankingNoticeUI. While the notice is showing, new
 * data replaces what it displays at once, and the UI's hide event clears both the data and the
 * showing flag, so isEmpty becomes true again.
 */
using UnityEngine;
using Common;

namespace OutGame
{
	public class RankingNoticeSystem : NoticeSystem
	{
		#region variables

		private RankingInfo info_ = null;

		private bool is_showing_ = false;

		#endregion

		public bool isShowing { get { return is_showing_; } }
		public bool isEmpty { get { return null == info_; } }

		public void SetNoticeData( RankingInfo info )
		{
			info_ = info;
			
			if( is_showing_ )
				OutGame.UI.ChangeRankingNoticeUI.instance.Show( info_ );
		}
		
		public void ShowUI()
		{
			is_showing_ = true;
			
			OutGame.UI.ChangeRankingNoticeUI.instance.onHide += OnHideReceive;
			OutGame.UI.ChangeRankingNoticeUI.instance.Show( info_ );
		}
		
		private void OnHideReceive()
		{
			info_ = null;
			is_showing_ = false;
		}
	}
}
