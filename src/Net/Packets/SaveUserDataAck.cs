/*
 * Answer to storing the save text, holding only errorType.
 */
namespace Net.Packets
{
	public class SaveUserDataAck : Ack
	{
	}
}
