using UnityEngine;
using System.Collections.Generic;

namespace InGame
{
    /// <summary>
    /// 공격 객체
    /// </summary>
    public class AttackObject : Utility.MonoObject
    {
        private AttackImpl owner_ = null;    //!< 소유자 클래스

        /// <summary>
        /// uniqueIDs already handled by this spawn, so one attack touches each actor at most once.
        /// UnInit clears it so a pooled reuse starts empty.
        /// </summary>
        private List<int> attacked_list_ = new List<int>();
        
        /// <summary>
        /// 소유자 클래스를 알려줍니다.
        /// </summary>
        public Attack owner
        {
            get { return owner_; }
        }

        /// <summary>
        /// 초기화
        /// </summary>
        /// <param name="owner"></param>
        public void Init(AttackImpl owner)
        {
            owner_ = owner;
        }

        /// <summary>
        /// 해제
        /// </summary>
        public void UnInit()
        {
            attacked_list_.Clear();
            owner_ = null;
        }

        /// <summary>
        /// 매프레임 호출 함수
        /// </summary>
        public void MoveFrame()
        {

        }

        /// <summary>
        /// 충돌 이벤트 감지
        /// </summary>
        /// <param name="other"></param>
        public void OnTriggerEnter(Collider other)
        {
            // The collider's tag decides; only Monster and Player tags are processed.
            var type = other.tag.ToActorType();

            if (type == ActorType.Monster || type == ActorType.Player)
            {
                var com = other.GetComponent<ActorObject>();
                // The uid is recorded even when Attacked rejects the target (same type or dead),
                // so this attack never tests that actor again.
                if (null != com && !attacked_list_.Contains(com.owner.uniqueID))
                {
                    owner_.Attacked(com.owner);
                    attacked_list_.Add(com.owner.uniqueID);
                }
            }
        }
    }
}
