/*
 * Game Center login's answer; it adds nothing to UserAuthAck.
 */
namespace Net.Packets
{
	public class GameCenterAuthAck : UserAuthAck
	{
	}
}
