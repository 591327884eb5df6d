/*
 * The log server's answer to a crash dump log, holding only errorType.
 */
namespace Net.Packets
{
	public class CrashDumpLogAck : Ack
	{
	}
}
