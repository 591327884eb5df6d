/*
 * Declares callbacks for logging in with a guest ID string and for a screen touch.
 */
using Common.UI;

namespace ServerConnect.UI
{
	public interface ServerConnectPageEventListener : PageEventListener
	{
		void OnLogin		( string guest_id );
		void OnTouchScreen	();
	}
}
