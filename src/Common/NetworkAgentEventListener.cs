/*
 * Receives NetworkAgent state changes, success, and failures that carry a state type and a server
 * error type.
 */
namespace Common
{
    public interface NetworkAgentEventListener
    {
        bool IsStayState(NetworkAgent.StateType type);
        void OnChangedState(NetworkAgent.StateType type);
        void OnSuccess();
        bool OnFailed(NetworkAgent.StateType type, Net.ServerErrorType error_type);
    }
}
