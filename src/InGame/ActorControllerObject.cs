using UnityEngine;

namespace InGame
{
    /// <summary>
    /// Scene object for one controller; it forwards named events to its PlayMaker FSM.
    /// </summary>
    public class ActorControllerObject : Utility.MonoObject
    {
        private ActorControllerImpl owner_ = null;    //!< 소유자 클래스

        [SerializeField]
        private PlayMakerFSM fsm_ = null;

        /// <summary>
        /// 소유자 클래스를 알려줍니다.
        /// </summary>
        public ActorController owner
        {
            get { return owner_; }
        }

        /// <summary>
        /// 초기화
        /// </summary>
        /// <param name="owner"></param>
        public void Init(ActorControllerImpl owner)
        {
            // Appends the actor uid to the object name, e.g. "Controller" for uid 7 becomes
            // "Controller 7". Calling Init again appends the uid again.
            owner_ = owner;

            // 이름 변경
            name = string.Format("{0} {1}", name, owner_.targetActorUID);
        }

        /// <summary>
        /// 해제
        /// </summary>
        public void UnInit()
        {
            owner_ = null;
        }

        /// <summary>
        /// 매프레임 호출 함수
        /// </summary>
        public void MoveFrame()
        {

        }

        public void SendEventToFSM(string event_name)
        {
            // fsm_ comes from the inspector; if it is unset this throws NullReferenceException.
            fsm_.SendEvent(event_name);
        }
    }
}
