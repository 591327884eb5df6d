/*
 * One mail row. Init caches the mail and, if it carries a reward, shows a description chosen by
 * reward type and a reward slot. The gain button passes the cached mail to the page listener.
 */
using UnityEngine;
using Common;
using Common.UI;
using Utility;

namespace OutGame.UI
{
	public class Mail_InfoUI : MonoObject
	{
		[SerializeField] MailPageUI owner_ = null;
		[SerializeField] UILabel description_label_ = null;
		[SerializeField] Slot_RewardUI reward_ui_ = null;
		MailInfo info_ = null;
		/*
		 * public methods.
		 * 
		 */
		public void Init( MailInfo info )
		{
			info_ = info;

			// Both parts start hidden, so a recycled row for a mail without rewardInfo shows
			// nothing from its previous mail.
			description_label_.SetActive( false );
			reward_ui_.SetActive( false );

			RewardInfo reward_info = info.rewardInfo;
			if ( reward_info != null ) {
				this.SetDescription( reward_info.rewardType );
				this.SetRewardData( new RewardData( reward_info.itemID, reward_info.count ) );
			}
		}

		public void UnInit()
		{
			info_ = null;
		}

		private void SetDescription( RewardType reward_type )
		{
			description_label_.SetActive( true );
			// The key is built from the enum name in upper case; a value named Abc would look up
			// KEY_MAIL_ABC.
			description_label_.text = StringTable.Get( string.Format( "KEY_MAIL_{0}", reward_type.ToString().ToUpper() ) );
		}

		private void SetRewardData( RewardData data )
		{
			reward_ui_.SetActive( true );
			reward_ui_.SetRewardData( data );
		}

		public void OnGainClick()
		{
			if ( info_ == null ) {
				// 何かの理由で空のままになったら無視する.
				return;
			}
			owner_.listener.OnGain( info_ );
		}
	}
}
