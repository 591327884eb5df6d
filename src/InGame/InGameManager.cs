/*
 * Entry point of the in-game scene. Start initializes the FSM and UI and starts the FSM in Ready.
 * Each frame ticks networking, then account data, the FSM and the UI. A server error freezes time
 * behind a message box; its OK either quits the app or goes through Result to the CI scene.
 */
using UnityEngine;

using Common;
using Common.UI;
using Utility;
using Net;

using InGame.FSM;
using InGame.UI;

namespace InGame
{
    public class InGameManager : MonoBehaviour
    {
        public static InGameManager instance;

        public bool showActorAttackRange      = true;
        public bool showActorPerceptionRange  = true;

        private void Awake()
        {
            InGameManager.instance = this;
        }

        private void Start()
        {
            InGameFSM.instance.Init();
            InGameUI.instance.Init();

            InGameFSM.instance.SetNextState(InGameFSMType.Ready);

            MonoSingleton<NetworkAgent>.instance.onServerError  += OnServerError;
        }

        private void Update()
        {
            MonoSingleton<NetworkAgent>.instance.MoveFrame();
            // While the network waits on time sync, nothing after this line ticks, so game logic
            // and UI stay frozen for those frames.
            if (MonoSingleton<NetworkAgent>.instance.waitTimeSync)
                return;

            MonoSingleton<AccountInfoManager>.instance.MoveFrame();

            InGameFSM.instance.MoveFrame();
            InGameUI.instance.MoveFrame();
        }

        private void OnDestroy()
        {
            MonoSingleton<NetworkAgent>.instance.onServerError  -= OnServerError;

            InGameFSM.instance.UnInit();
            InGameUI.instance.UnInit();

            InGameManager.instance = null;
        }

        private void OnServerError(ServerErrorType error_type)
        {
           // With pause off and timeScale at 0, PlayState.OnPause cannot open a second dialog over
           // this one.
           State<PlayState>.Instance.enablePause = false;

            Time.timeScale = 0.0f;

            // Formatting an enum gives its name, so the key is KEY_SERVER_ERROR_ followed by the
            // error type's name.
            string content = StringTable.Get(string.Format("KEY_SERVER_ERROR_{0}", error_type));

            MessageBoxUI.instance.Show(content, MessageBoxType.Ok, "default");
            MessageBoxUI.instance.onOKOnce += () => 
            {
                Time.timeScale = 1f;

                if(ExtendMethod.IsCritialError(error_type))
                {
                    Application.Quit();
                    return;
                }

                State<ResultState>.Instance.isExitToCI = true;
                InGameFSM.instance.SetNextState(InGameFSMType.Result);
            };
        }
    }
} // namespace InGame
