/*
 * Prepares the app when the server-connect machine starts. It keeps the screen awake and
 * initializes each global manager that is not yet initialized, in a fixed order. It fades out if a
 * fade-in is showing, then requests the "Lobby" sub scene. When that scene arrives, it activates
 * it, moves the machine to Play and fades in.
 */
using Utility;
using Common;
using Common.UI;

namespace ServerConnect.FSM
{
    public class ReadyState : State<ReadyState>
    {
        //---------------------------------------------------------------------------------------------
        public override int Type
        {
            get { return (int)ServerConnectFSMType.Ready; }
        }

        //---------------------------------------------------------------------------------------------
        public override void StateActive()
        {
            
        }

        //---------------------------------------------------------------------------------------------
        public override void StateEnter()
        {
            UnityEngine.Screen.sleepTimeout = UnityEngine.SleepTimeout.NeverSleep;

            // Each isInited guard lets the state be entered again without initializing a manager
            // twice.
            if (false == GameAssetDataManager.instance.isInited)
                GameAssetDataManager.instance.Init();

            if (false == GameTableManager.instance.isInited)
                GameTableManager.instance.Init();

            if (false == AccountInfoManager.instance.isInited)
                AccountInfoManager.instance.Init();

            if (false == NetworkAgent.instance.isInited)
                NetworkAgent.instance.Init();

            if (false == AdvertisementManager.instance.isInited)
                AdvertisementManager.instance.Init();

            if (false == IAPAgent.instance.isInited)
                IAPAgent.instance.Init();

            if(true == FadeInOutUI.Instance.isFadeIn)
                FadeInOutUI.Instance.PlayFadeOut(0.0f, delegate() { });

            // Plain assignment replaces any earlier handler. It is set before ChangeSubScene so
            // that it is in place when the scene change is reported.
            SceneManager.instance.onChangedSubScene = delegate(string scene_name)
                {
                    SceneManager.instance.ActiveSceneByName(scene_name);

                    // The machine enters Play only after the sub scene is active, which puts the
                    // connect page and the login start after the scene load.
                    ServerConnectFSM.instance.SetNextState(ServerConnectFSMType.Play);

                    // The fade-in lasts 0.5 seconds, and its completion callback does nothing.
                    FadeInOutUI.Instance.PlayFadeIn(0.5f, delegate() { });
                };
                
            SceneManager.instance.ChangeSubScene("Lobby");
        }

        //---------------------------------------------------------------------------------------------
        public override void StateLeave()
        {
            
        }

        //---------------------------------------------------------------------------------------------
        public override void StateMoveFrame()
        {
            
        }
    }
}
