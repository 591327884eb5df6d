/*
 * Exposes the last-awakened component through a static instance and forwards tutorial start and
 * stop requests to a PlayMaker state machine as named events. Init, UnInit and MoveFrame are
 * empty, so all tutorial behaviour lives in how the state machine handles those events.
 */
using UnityEngine;
using InGame;

namespace InGame
{
    public class TutorialSystem : MonoBehaviour
    {
        public static TutorialSystem instance;

        [SerializeField]
        private PlayMakerFSM fsm_;

        /// <summary>
        /// 初期化を行う
        /// </summary>
        public void Init()
        {

        }

        public void UnInit()
        {
        
        }

        /// <summary>
        /// チュートリアルを開始する
        /// </summary>
        public void StartTutorial()
        {
            fsm_.SendEvent("START_TUTORIAL");
        }

        /// <summary>
        /// チュートリアルを終了する
        /// </summary>
        public void StopTutorial()
        {
            fsm_.SendEvent("STOP_TUTORIAL");
        }

        /// <summary>
        /// 時間を進める
        /// </summary>
        public void MoveFrame()
        {
        }

        /// <summary>
        /// 初期化処理
        /// </summary>
        void Awake()
        {
            // A second component that awakens later overwrites this reference.
            instance = this;
        }
    }
}
