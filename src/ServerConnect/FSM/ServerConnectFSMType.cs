/*
 * Lists the two server-connect states, Ready (0) and Play (1).
 */
namespace ServerConnect.FSM
{
	public enum ServerConnectFSMType
	{
		Ready,
		Play,
	}
}
