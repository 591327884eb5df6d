/*
 * The log server's answer to a login log, holding only errorType.
 */
namespace Net.Packets
{
	public class UserLoginLogAck : Ack
	{
	}
}
