/*
 * Drives the out-of-game scene each frame. Start initializes the state machine, UI, actor and
 * camera, hooks server errors and enters the Ready state. Update pumps the network every frame,
 * but it advances account data, state machine, UI, actor and camera, in that order, only while no
 * time sync is pending. OnDestroy unhooks and tears the same systems down. A server error becomes
 * a message box whose OK either quits the application or leaves the scene.
 */
using UnityEngine;
using Common;
using Common.UI;
using OutGame.FSM;

namespace OutGame
{
    public class OutGameManager : MonoBehaviour
    {
        public static OutGameManager	instance;

        /*====================================================================*/
        /*  MonoBehaviour                                                     */
        /*====================================================================*/

        public void Start()
        {
            OutGameFSM.instance.Init();

            OutGame.UI.OutGameUI.instance.Init();

            ActorObject.instance.Init();
            CameraController.instance.Init();
        
            Common.NetworkAgent.instance.onServerError	+= OnServerError;

            // Set last, after every subsystem above has been initialized.
            OutGameFSM.instance.SetNextState(OutGameFSMType.Ready, true);
        }

        public void Update()
        {
            Common.NetworkAgent.instance.MoveFrame();
            // While a time sync is awaited only the network advances; all game logic is frozen for
            // those frames.
            if( Common.NetworkAgent.instance.waitTimeSync ==  false )
            {
                Common.AccountInfoManager.instance.MoveFrame();

                // 外ゲームのステート更新
                OutGameFSM.instance.MoveFrame();

                // UI更新
                OutGame.UI.OutGameUI.instance.MoveFrame();

                // アクタ更新
                ActorObject.instance.MoveFrame();
            
                // カメラ更新
                CameraController.instance.MoveFrame();
            }
        }
        
        private void OnDestroy()
        {
            // Unhooked first so no error can open a message box while the systems below are torn
            // down.
            Common.NetworkAgent.instance.onServerError	-= OnServerError;

            // 外ゲームのステートの終了化
            OutGameFSM.instance.UnInit();

            // UIの終了化
            OutGame.UI.OutGameUI.instance.UnInit();

            // アクタの終了化
            ActorObject.instance.UnInit();
            
            // カメラの終了化
            CameraController.instance.UnInit();

            // Cleared so the static reference does not point at a destroyed component.
            instance = null;
        }

        /*====================================================================*/
        /* コールバックメソッド                                                */
        /*====================================================================*/
        
        /* サーバーエラー受信 */
        private void OnServerError(Net.ServerErrorType error_type)
        {
            // The key is built from the enum value's name; a value named X looks up
            // KEY_SERVER_ERROR_X.
            string error_str = StringTable.Get(string.Format("KEY_SERVER_ERROR_{0}", error_type));
            MessageBoxUI.instance.Show(error_str, MessageBoxType.Ok, "default");
            // The handler captures error_type, so the choice made on OK uses the error that opened
            // this box.
            MessageBoxUI.instance.onOKOnce	+= () => {
                                if (error_type.IsCritialError())
                                {
                                    Application.Quit();
                                }
                                else
                                {
                                    // Non-critical errors leave the out-game scene toward the CI
                                    // scene instead of quitting.
                                    Utility.State<LeaveState>.Instance.sceneType = SceneType.CI;
                                    OutGameFSM.instance.SetNextState(OutGameFSMType.Leave, true);
                                }
                            };

        }
        
        private void Awake()
        {
            instance = this;
        }
    }
}
