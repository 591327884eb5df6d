/*
 * Tab button for one mail type. Its badge shows while that type has mail, and Set forces the
 * toggle on.
 */
using UnityEngine;
using Common;
using Common.UI;
using Utility;

namespace OutGame.UI
{
	public class Mail_TabUI : MonoObject
	{
		[SerializeField] UIToggle toggle_ = null;
		[SerializeField] public GameObject notification_obj_ = null;
		[SerializeField] MailType mail_type_ = MailType.Unknown;
		/*
		 * public methods.
		 * 
		 */
		public bool IsEqualMailType( MailType mail_type )
		{
			return mail_type == mail_type_;
		}

		public void Set( bool set )
		{
			if ( null == toggle_ ) {
				return;
			}
			// Turning it off first makes the following Set(true, true) a real change even when the
			// tab was already on.
			if ( toggle_.value ) {
				toggle_.Set( false, true );
			}
			toggle_.Set( true, true );
		}
		
		public void RefreshNotification()
		{
			notification_obj_.SetActive( AccountInfo<MailInfoManager>.instance.HasMailInfoByMailType( mail_type_ ) );
		}
	}
}
