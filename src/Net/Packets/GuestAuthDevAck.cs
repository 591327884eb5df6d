/*
 * Development guest login's answer: AuthAck's fields only, without UserAuthAck's account fields.
 */
namespace Net.Packets
{
	public class GuestAuthDevAck : AuthAck
	{
	}
}
