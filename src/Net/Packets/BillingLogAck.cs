/*
 * The log server's answer to a billing log, holding only errorType.
 */
namespace Net.Packets
{
	public class BillingLogAck : Ack
	{
	}
}
