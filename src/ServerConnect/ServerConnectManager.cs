/*
 * Drives the server-connect scene. Start initializes the state machine and UI, subscribes to
 * server errors and requests the Ready state. Update ticks the network agent on every frame, but
 * ticks the machine and UI only while the agent is not waiting for a time sync. OnDestroy undoes
 * the subscription and shuts both down.
 */
using UnityEngine;
using Common;
using Common.UI;

namespace ServerConnect
{
    public class ServerConnectManager : MonoBehaviour
    {
        static public ServerConnectManager instance;

        public void Start()
        {
            // Start runs after every Awake in the scene, so the static instances used here are
            // already assigned.
            ServerConnect.FSM.ServerConnectFSM.instance.Init();

            ServerConnect.UI.ServerConnectUI.instance.Init();

            NetworkAgent.instance.onServerError += OnServerError;

            FSM.ServerConnectFSM.instance.SetNextState(FSM.ServerConnectFSMType.Ready);
        }

        public void Update()
        {
            NetworkAgent.instance.MoveFrame();

            // While a time sync is pending, the states and pages are frozen and only the network
            // agent keeps running.
            if (false == NetworkAgent.instance.waitTimeSync)
            {
                ServerConnect.FSM.ServerConnectFSM.instance.MoveFrame();

                ServerConnect.UI.ServerConnectUI.instance.MoveFrame();
            }
        }

        public void OnDestroy()
        {
            // The handler is removed first, so an error raised during shutdown does not reach a
            // destroyed manager.
            NetworkAgent.instance.onServerError -= OnServerError;

            ServerConnect.FSM.ServerConnectFSM.instance.UnInit();

            ServerConnect.UI.ServerConnectUI.instance.UnInit();
        }

        private void OnServerError(Net.ServerErrorType error_type)
        {
            // The key comes from the error's enum name. An error named X looks up
            // "KEY_SERVER_ERROR_X".
            string message = StringTable.Get(string.Format("KEY_SERVER_ERROR_{0}", error_type));
            
            MessageBoxUI.instance.Show(message, MessageBoxType.Ok);

            MessageBoxUI.instance.onOKOnce += delegate()
            {
                // Critical errors close the application; all other errors return to the "CI"
                // scene.
                if (error_type.IsCritialError())
                {
                    Application.Quit();
                }
                else
                {
                    Utility.SceneManager.instance.ChangeMainScene("CI", false);
                }
            };
        }

        void Awake()
        {
            instance = this;
        }
    }
}
