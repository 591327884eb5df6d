/*
 * Pools floating damage numbers. On each damage event from the actor manager it takes the first
 * stopped item in seq_item_list_ and starts it. It advances every item each frame and stops items
 * whose actor is destroyed. Init and UnInit pair the event subscriptions with item setup and
 * teardown, and Refresh runs both. In the editor, setting auto_setting_ refills the list from
 * child components once.
 */
using System.Collections.Generic;
using UnityEngine;

namespace InGame.UI
{
    public class Game_DamageSeqUI : Utility.MonoObject
    {
        [SerializeField]
        private bool auto_setting_;

        [SerializeField]
        List<Game_DamageSeqItemUI> seq_item_list_ = new List<Game_DamageSeqItemUI>();

        /// <summary>
        /// Init this instance.
        /// </summary>
        public void Init()
        {
            foreach (var seq_item in seq_item_list_)
            {
                seq_item.SetActive(false);
                seq_item.Init();
            }

            ActorManager.instance.onDamage += OnDamageActor;
            ActorManager.instance.onDestroy += OnDestroyActor;
        }

        /// <summary>
        /// Uns the init.
        /// </summary>
        public void UnInit()
        {
            foreach (var seq_item in seq_item_list_)
            {
                seq_item.UnInit();
                seq_item.SetActive(false);
            }

            ActorManager.instance.onDestroy -= OnDestroyActor;
            ActorManager.instance.onDamage -= OnDamageActor;
        }

        /// <summary>
        /// Moves the frame.
        /// </summary>
        public void MoveFrame()
        {
            foreach (var seq_item in seq_item_list_)
            {
                seq_item.MoveFrame();
            }
        }

        /// <summary>
        /// Refresh this instance.
        /// </summary>
        public void Refresh()
        {
            UnInit();
            Init();
        }

        void OnDamageActor(Actor actor, ActorDamageType damage_type, double damage)
        {
            var seq_item = GetStoppedSeqUI();
            // When every item is busy, the new damage is dropped rather than shown, so the list
            // size caps how many numbers appear at once.
            if(null == seq_item)
            {
                return;
            }
            // StartSeq does not activate the item itself, so it is activated here; StopSeq
            // deactivates it again.
            seq_item.SetActive(true);
            seq_item.StartSeq(actor, damage_type, damage);
        }

        void OnDestroyActor(Actor actor)
        {
            foreach (var seq_item in seq_item_list_)
            {
                // Stopping the items tied to a destroyed actor keeps MoveFrame from reading that
                // actor's position afterward.
                if(seq_item.target != null && seq_item.target == actor)
                {
                    seq_item.StopSeq();
                }
            }
        }

        /// <summary>
        /// 停止中のDamageSeqUIを取得する
        /// </summary>
        /// <returns>The stopped seq U.</returns>
        Game_DamageSeqItemUI GetStoppedSeqUI()
        {
            foreach (var seq_item in seq_item_list_)
            {
                if(seq_item.isStopped)
                {
                    return seq_item;
                }
            }
            return null;
        }

        /// <summary>
        /// ギズモの編集
        /// </summary>
        public void OnDrawGizmos()
        {
            // Runs only outside play mode, so the list is never rebuilt during play.
            if(Application.isPlaying)
            {
                return;
            }

            if(auto_setting_)
            {
                seq_item_list_.Clear();
                // Passing true includes inactive children, which matters because idle items are
                // kept inactive; clearing the flag afterward makes the rebuild happen once per
                // setting.
                seq_item_list_.AddRange(GetComponentsInChildren<Game_DamageSeqItemUI>(true));

                auto_setting_ = false;
            }
        }
    }
}
