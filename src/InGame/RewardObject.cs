/*
 * Pooled visual for a dropped reward, driven by a PlayMaker FSM. StartSeq shows the child matching
 * rewardType and sends START_SEQ. OnFinishSeq clears the playing flag and raises onFinish, which
 * MonsterRewardImpl uses to grant the item.
 */
using System.Collections.Generic;
using UnityEngine;
using Utility;

namespace InGame
{
    public class RewardObject : MonoObject
    {
        public delegate void OnFinish();
        public event OnFinish onFinish;

        private RewardItemType reward_type_ = RewardItemType.Unknown;
        public RewardItemType rewardType
        {
            get
            {
                return reward_type_;
            }
            set
            {
                reward_type_ = value;
            }
        }

        [SerializeField]
        private Renderer renderer_ = null;

        [SerializeField]
        private PlayMakerFSM fsm_ = null;

        [SerializeField]
        private List<GameObject> render_object_ = null;

        private bool playing_ = false;
        public bool isPlaying
        {
            get
            {
                return playing_;
            }
            set
            {
                playing_ = value;
            }
        }

        public void Init()
        {
        }

        public void UnInit()
        {
        }

        public void MoveFrame()
        {
        }

        public void StartSeq()
        {
            for(int i = 0; i < render_object_.Count; ++i)
            {
                // Children are indexed by the RewardItemType value: with rewardType cast to 2,
                // only render_object_[2] stays active. A value outside the list leaves every child
                // hidden.
                render_object_[i].SetActive((int)rewardType == i);
            }

            fsm_.SendEvent("START_SEQ");
            // playing_ becomes true only here and false only in OnFinishSeq.
            playing_ = true;
        }

        public void StopSeq()
        {
            // Only sends STOP_SEQ; isPlaying is left as it is.
            fsm_.SendEvent("STOP_SEQ");
        }

        public void OnFinishSeq()
        {
            playing_ = false;
            if(onFinish != null)
            {
                onFinish();
            }
        }
    }
}
