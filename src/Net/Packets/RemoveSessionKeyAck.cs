/*
 * Answer to removing the session key, holding only errorType.
 */
namespace Net.Packets
{
	public class RemoveSessionKeyAck : Ack
	{
	}
}
