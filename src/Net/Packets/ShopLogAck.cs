/*
 * The log server's answer to a shop log, holding only errorType.
 */
namespace Net.Packets
{
	public class ShopLogAck : Ack
	{
	}
}
