/*
 * Google Play login's answer; it adds nothing to UserAuthAck.
 */
namespace Net.Packets
{
	public class GooglePlayAuthAck : UserAuthAck
	{
	}
}
