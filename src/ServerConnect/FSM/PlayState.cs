/*
 * Runs the connect step of the server-connect state machine. On entry it shows the connect page
 * and starts an automatic login, reporting itself both as the page listener and as the network
 * agent's listener. The agent's callbacks update the status text, show the tap-to-start object on
 * success, or open message boxes on failure. A tap then loads either the tutorial dungeon or the
 * out-game scene. The stay_ flag is shared between OnFailed and IsStayState and is held true while
 * the player answers a warning.
 */
using UnityEngine;
using Utility;
using Common;
using Common.UI;
using Net;
using ServerConnect.UI;

namespace ServerConnect.FSM
{
    public class PlayState : State<PlayState>, ServerConnectPageEventListener, NetworkAgentEventListener
    {
        private ServerConnectPageUI page_ui_ = null;

        /// <summary>
        /// This is true while a warning message box waits for the player's choice. The flag is set
        /// in OnFailed and cleared again by the button that lets the connection go on.
        /// </summary>
        private bool stay_ = false;

        //---------------------------------------------------------------------------------------------
        public override int Type
        {
            get { return (int)ServerConnectFSMType.Play; }
        }

        //---------------------------------------------------------------------------------------------
        public override void StateActive()
        {
            
        }

        //---------------------------------------------------------------------------------------------
        public override void StateEnter()
        {
            // The page must be shown before AutoLogin, because the agent's callbacks write to
            // page_ui_.
            page_ui_ = PageUIManager.instance.ShowPage<ServerConnectPageUI>(PageUIType.ServerConnect, this);

            NetworkAgent.instance.AutoLogin(this);
        }

        //---------------------------------------------------------------------------------------------
        public override void StateLeave()
        {
            page_ui_ = null;
        }

        //---------------------------------------------------------------------------------------------
        public override void StateMoveFrame()
        {
            // The check on IsShow keeps a second Escape from queuing another quit handler while a
            // box is already open.
            if (Input.GetKeyDown(KeyCode.Escape) && false == MessageBoxUI.instance.IsShow)
            {
                MessageBoxUI.instance.onOKOnce += delegate()
                    {
                        Application.Quit();
                    };

                MessageBoxUI.instance.Show(StringTable.Get("KEY_COMMON_1"), MessageBoxType.Ok_Cancel);
            }
        }

        #region ServerConnectPageEventListener
        public void OnLogin(string guest_id)
        {
            page_ui_.ShowLoginUI(false);

            // The entered id is stored before login is retried, so the next AutoLogin can use it.
            AccountInfoManager.instance.guestID = guest_id;

            NetworkAgent.instance.AutoLogin(this);
        }

        public void OnTouchScreen()
        {
            // A player who can still take the tutorial is sent straight into the tutorial dungeon
            // in the in-game scene. Everyone else goes to the out-game scene.
            if (AccountInfoManager.instance.isTutorialable)
            {
                DungeonInfoManager.instance.SelectDungeonType(DungeonType.Tutorial);
                SceneManager.instance.ChangeMainScene("InGame", false);
            }
            else
            {
                SceneManager.instance.ChangeMainScene("OutGame", false);
            }
        }
        #endregion

        #region NetworkAgentEventListener
        /// <summary>
        /// This returns stay_ for every state type. While a warning box is open it answers true for
        /// all of them.
        /// </summary>
        public bool IsStayState(NetworkAgent.StateType type)
        {
            return stay_;
        }

        public void OnChangedState(NetworkAgent.StateType type)
        {
            // The message key is built from the state's enum name. A state named X looks up
            // "KEY_CONNECT_SERVER_X".
            page_ui_.SetStateMessage(StringTable.Get(string.Format("KEY_CONNECT_SERVER_{0}", type)));
        }

        public void OnSuccess()
        {
            // The guard makes the IGAWorks setup run only once, even if login succeeds again after
            // a later re-entry.
            if (false == IGAWorksManager.instance.isInited)
            {
                IGAWorksManager.instance.Init(AccountInfoManager.instance.userID);

                IGAWorksManager.instance.SetEnableRemotePush(GameOption.instance.enablePush);
            }

            page_ui_.SetStateMessage(string.Empty);

            page_ui_.ShowTouchObject(true);
        }

        /// <summary>
        /// The result is true for hard failures and false for the two warnings that can be waved
        /// through. In both warning cases stay_ stays true until the player presses the button that
        /// continues.
        /// </summary>
        public bool OnFailed(NetworkAgent.StateType type, ServerErrorType error_type)
        {
            bool is_error = true;

            switch (error_type)
            {
                case ServerErrorType.WarningExistSessionKey:
                    {
                        // Pressing OK clears stay_ and lets the connection continue with the
                        // existing session. Pressing Cancel quits the application.
                        stay_ = true;

                        MessageBoxUI.instance.onOKOnce += delegate()
                            {
                                stay_ = false;
                            };

                        MessageBoxUI.instance.onCancelOnce += delegate()
                            {
                                UnityEngine.Application.Quit();
                            };

                        MessageBoxUI.instance.Show(StringTable.Get("KEY_SERVER_ERROR_WarningExistSessionKey"), MessageBoxType.Ok_Cancel);

                        is_error = false;
                    }
                    break;

                case ServerErrorType.WarningLowVersion:
                    {
                        // The buttons are reversed from the session warning: OK opens the market
                        // page and quits, while Cancel clears stay_ and goes on with the older
                        // version.
                        stay_ = true;

                        MessageBoxUI.instance.onOKOnce += delegate()
                            {
                                Publishing.OpenMarketPage();

                                UnityEngine.Application.Quit();
                            };

                        MessageBoxUI.instance.onCancelOnce += delegate()
                            {
                                stay_ = false;
                            };

                        MessageBoxUI.instance.Show(StringTable.Get("KEY_SERVER_ERROR_WarningLowVersion"), MessageBoxType.Ok_Cancel);

                        is_error = false;
                    }
                    break;

                case ServerErrorType.FailedInvalidVersion:
                    {
                        // Both buttons end the application; OK opens the market page first.
                        MessageBoxUI.instance.onOKOnce += delegate()
                            {
                                Publishing.OpenMarketPage();

                                UnityEngine.Application.Quit();
                            };

                        MessageBoxUI.instance.onCancelOnce += delegate()
                            {
                                UnityEngine.Application.Quit();
                            };

                        MessageBoxUI.instance.Show(StringTable.Get("KEY_SERVER_ERROR_FailedInvalidVersion"), MessageBoxType.Ok_Cancel);
                    }
                    break;

                case ServerErrorType.FailedCloseServer:
                    {
                        // Closing the box returns to the "CI" scene, and stay_ is left unchanged.
                        MessageBoxUI.instance.onOKOnce += delegate()
                            {
                                SceneManager.instance.ChangeMainScene("CI", false);
                            };

                        MessageBoxUI.instance.Show(StringTable.Get("KEY_SERVER_ERROR_FailedCloseServer"), MessageBoxType.Ok);
                    }
                    break;

                case ServerErrorType.FailedBlockUser:
                    {
                        MessageBoxUI.instance.onOKOnce += delegate()
                            {
                                UnityEngine.Application.Quit();
                            };

                        MessageBoxUI.instance.Show(StringTable.Get("KEY_SERVER_ERROR_FailedBlockUser"), MessageBoxType.Ok);
                    }
                    break;

                default:
                    {
                        MessageBoxUI.instance.onOKOnce += delegate()
                        {
                            SceneManager.instance.ChangeMainScene("CI", false);
                        };

                        // The numeric error code fills the generic not-connected message, and OK
                        // returns to the "CI" scene.
                        MessageBoxUI.instance.Show(StringTable.Format("KEY_SERVER_ERROR_NOT_CONNECTED", (int)error_type), MessageBoxType.Ok);
                    }
                    break;
            }

            return is_error;
        }
        #endregion
    }
}
