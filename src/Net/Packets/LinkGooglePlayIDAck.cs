/*
 * Answer to linking a Google Play ID; errorType carries the outcome.
 */
namespace Net.Packets
{
	public class LinkGooglePlayIDAck : Ack
	{
	}
}
