/*
 * Tab page for one mail type. It lists that type's mails in an NGUI UIWrapContent, reusing a fixed
 * set of Mail_InfoUI rows. ShowPage registers the page with the owner and rebuilds the list, and
 * OnRefreshInfo rebuilds it again.
 */
using UnityEngine;
using System.Collections.Generic;
using Common;
using Common.UI;

namespace OutGame.UI
{
	public class Mail_TabPageUI : UITabPage
	{
		[SerializeField] MailPageUI owner_ = null;
		[SerializeField] UIScrollView scroll_view_ = null;
		[SerializeField] UIWrapContent wrap_content_ = null;
		[SerializeField] List<Mail_InfoUI> info_ui_list_ = null;
		[SerializeField] bool auto_setting_ = false;
		/// <summary>
		/// Highest mail index for this type: the count minus one, never below zero.
		/// </summary>
		int max_scroll_count_ = 0;
		[SerializeField] MailType mail_type_ = MailType.Unknown;

		public override void ShowPage()
		{
			owner_.SelectTabPage( this );

			SettingScrollList();
		}

		public override void HidePage()
		{
		}

		public override void OnRefreshInfo()
		{
			SettingScrollList();
		}

		public override void OnUpdate()
		{
		}

		/*
		 * private methods.
		 * 
		 */
		private void SettingScrollList()
		{
			// With 5 mails this is 4, and with 0 mails it is 0, which the next check then hides.
			max_scroll_count_ = Mathf.Max( 0, AccountInfo<MailInfoManager>.instance.GetCountOfMalInfoByMailType( mail_type_ ) - 1 );
			if ( AccountInfo<MailInfoManager>.instance.GetCountOfMalInfoByMailType( mail_type_ ) <= 0 ) {
				// なにもないのでスクロールビューを表示しない.
				scroll_view_.gameObject.SetActive( false );
				return;
			}
			scroll_view_.gameObject.SetActive( true );
			// Wrap indices run from 0 downward, and OnInitializeItem negates real_index to get the
			// mail index. minIndex is -max_scroll_count_ but at most -1: 5 mails give -4, 1 mail
			// gives -1.
			wrap_content_.minIndex = Mathf.Min( -1, -max_scroll_count_ );
			// The handler is set before ResetPosition, because WrapContent calls it for each
			// visible row.
			wrap_content_.onInitializeItem = this.OnInitializeItem;
			this.ResetPosition();
		}

		private void OnInitializeItem( GameObject go, int wrap_index, int real_index )
		{ 
			int index = -real_index;
			if ( wrap_index <= max_scroll_count_ ) {	// 実際のindexが存在しているなら表示.
				info_ui_list_[wrap_index].SetActive( true );
				info_ui_list_[wrap_index].Init( AccountInfo<MailInfoManager>.instance.GetMailInfoByMailTypeAndIndex( mail_type_, index ) );

			} else {	// その他は非表示.
				info_ui_list_[wrap_index].UnInit();
				info_ui_list_[wrap_index].SetActive( false );
			}
		}

		private void ResetPosition()
		{
			// Spring is stopped and the view is moved back to its origin before rewrapping, so a
			// rebuilt list starts at the first mail.
			scroll_view_.DisableSpring();
			scroll_view_.MoveRelative( -scroll_view_.transform.localPosition );
			wrap_content_.SortAlphabetically();
			wrap_content_.WrapContent();
		}
	}
}
