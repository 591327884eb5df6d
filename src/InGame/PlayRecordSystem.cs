/*
 * Records one play session for the result: server-clock start and stop times, which give the play
 * time, and the lowest HP rate the owner player reached. The HP rate is sampled on each
 * ActorManager damage event. Init and UnInit add and remove that handler and must be called in
 * pairs; ReadyState and ResultState call them.
 */
using System;

using UnityEngine;

using Net;

namespace InGame
{
    public class PlayRecordSystem : MonoBehaviour
    {
        public static PlayRecordSystem instance;

        private PlayerActor owner_ = null;

        /// <summary>
        /// Both stay at DateTime.MinValue until StartPlay and StopPlay run, so playTime is the
        /// session length only after both calls.
        /// </summary>
        private DateTime    start_time_ = DateTime.MinValue;
        private DateTime    stop_time_  = DateTime.MinValue;

        /// <summary>
        /// Starts at 1 and only decreases. For example, hits that leave 0.4 and then 0.7 keep it at
        /// 0.4.
        /// </summary>
        private float       min_hp_rate_ = 1f;

        //====================================================
        // Properties
        //====================================================
        public TimeSpan playTime { get { return this.stop_time_ - this.start_time_; } }
        public float minHpRate { get { return this.min_hp_rate_; } }

        //====================================================
        // Public Methods
        //====================================================
        public void Init()
        {
            ActorManager.instance.onDamage += OnDamge;
        }

        public void UnInit()
        {
            ActorManager.instance.onDamage -= OnDamge;
        }

        public void MoveFrame()
        {

        }

        public void SetOwnerActor(PlayerActor actor)
        {
            // A null actor leaves the current owner in place.
            if (null == actor)
                return;

            this.owner_ = actor;
        }

        public void StartPlay()
        {
            this.start_time_ = ServerDateTime.UtcNow;
        }

        public void StopPlay()
        {
            this.stop_time_ = ServerDateTime.UtcNow;
        }

        //====================================================
        // Private Methods
        //====================================================
        private void OnDamge(Actor actor, ActorDamageType damage_type, double damage)
        {
            // Damage to any actor other than the owner is ignored, and so is all damage before an
            // owner is set.
            if (null == owner_ || this.owner_ != actor)
                return;

            if (this.min_hp_rate_ > owner_.ability.hpRate)
                this.min_hp_rate_ = owner_.ability.hpRate;
        }

        //====================================================
        // MonoBehaviour Overrides
        //====================================================
        private void Awake()
        {
            PlayRecordSystem.instance = this;
        }

    }
} // namespace InGame
