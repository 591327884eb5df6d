/*
 * Mail page that drives a PlayMaker FSM for its open and close sequences and hosts the gain-all
 * bar, the mail-type tabs and their tab pages. Active stores the listener, refreshes the gain-all
 * count and each tab badge, and selects the Event tab. A tab page then registers itself through
 * SelectTabPage, so MoveFrame and Refresh reach only the current page. Deactive clears the current
 * page and the listener before the close sequence starts.
 */
using UnityEngine;
using System.Collections.Generic;
using Common;
using Common.UI;

namespace OutGame.UI
{
	public class MailPageUI : PageUI
	{
		[SerializeField] PlayMakerFSM fsm_ = null;
		[SerializeField] GameObject obj_ = null;
		[SerializeField] Mail_GainAllUI gain_all_ui_ = null;
		[SerializeField] List<Mail_TabUI> tab_ui_list_ = null;
		[SerializeField] List<Mail_TabPageUI> page_ui_list_ = null;
		[SerializeField] bool auto_setting_ = false;
		Mail_TabPageUI current_page_ui_ = null;
		MailPageEventListener listener_ = null;

		public override PageUIType Type
		{
			get { return PageUIType.Mail; }
		}

		public MailPageEventListener listener
		{
			get { return this.listener_; }
		}

		/*
		 * public methods.
		 * 
		 */
		public override void Init()
		{
			// Hands obj_ to the FSM's root_object variable, then hides it so the page starts
			// hidden.
			HutongGames.PlayMaker.FsmGameObject fsm_root_obj = fsm_.FsmVariables.GetFsmGameObject( "root_object" );
			fsm_root_obj.Value = obj_;
			obj_.SetActive( false );
		}

		public override void UnInit()
		{
		}

		public override void Active( Common.UI.PageEventListener listener )
		{
			fsm_.SendEvent( "OPEN_START_SEQ" );

			// Cast with as: a listener of another type leaves listener_ null, and child UIs read
			// it through the listener property.
			this.listener_ = listener as MailPageEventListener;

			this.RefreshGainAllUI();
			foreach ( Mail_TabUI tab_ui in tab_ui_list_ ) {
				tab_ui.RefreshNotification();

				if ( tab_ui.IsEqualMailType( MailType.Event ) ) {
					tab_ui.Set( true );
				}
			}
		}

		public override void Deactive()
		{
			this.current_page_ui_ = null;
			this.listener_ = null;

			fsm_.SendEvent( "CLOSE_START_SEQ" );
		}

		public override void MoveFrame()
		{
			if ( null != this.current_page_ui_ ) {
				this.current_page_ui_.OnUpdate();
			}
		}

		public override void Refresh()
		{
			this.RefreshGainAllUI();
			foreach ( Mail_TabUI tab_ui in tab_ui_list_ ) {
				tab_ui.RefreshNotification();
			}

			if ( null != this.current_page_ui_ ) {
				this.current_page_ui_.OnRefreshInfo();
			}
		}

		public void SelectTabPage( Mail_TabPageUI page_ui )
		{
			this.current_page_ui_ = page_ui;
		}
		/*
		 * private methods.
		 * 
		 */
		private void RefreshGainAllUI()
		{
			// The gain-all bar is shown only with at least one mail; the count is written only
			// while it is visible.
			gain_all_ui_.SetActive( AccountInfo<MailInfoManager>.instance.GetCountOfMailInfo() > 0 );
			if ( gain_all_ui_.activeSelf ) {
				gain_all_ui_.SetCount( AccountInfo<MailInfoManager>.instance.GetCountOfMailInfo() );
			}
		}
	}
}
