/*
 * Declares mail claim callbacks; claiming one mail returns a bool, and claiming all returns
 * nothing.
 */
using Common;
using Common.UI;

namespace OutGame.UI
{
	public interface MailPageEventListener : PageEventListener
	{
		bool OnGain		( MailInfo info );
		void OnGainAll	();
	}
}
