/*
 * Exposes a serialized state machine through a static instance and forwards the machine's
 * life-cycle calls to it. ServerConnectFSMType values are converted to the integer ids the machine
 * uses.
 */
using UnityEngine;

namespace ServerConnect.FSM
{
    public class ServerConnectFSM : MonoBehaviour
    {
        static public ServerConnectFSM instance;

        [SerializeField] private Utility.StateMachine state_machine_ = null;

        public void Init()
        {
            state_machine_.Init();
        }

        public void UnInit()
        {
            state_machine_.UnInit();
        }

        public void MoveFrame()
        {
            state_machine_.MoveFrame();
        }

        public void SetNextState(ServerConnectFSMType type)
        {
            // The enum is cast to int because the states report their Type as that same int.
            state_machine_.SetNextState((int)type, true);
        }

        public T GetState<T>(ServerConnectFSMType state_type) where T : Utility.State
        {
            // The "as" cast gives null when the stored state is not a T.
            return state_machine_.GetState((int)state_type) as T;
        }

        void Awake()
        {
            instance = this;
        }
    }
}
