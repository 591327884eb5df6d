/*
 * Guest login's answer, read by UserAuthAck, which also holds the account's guestID.
 */
namespace Net.Packets
{
	public class GuestAuthAck : UserAuthAck
	{
	}
}
