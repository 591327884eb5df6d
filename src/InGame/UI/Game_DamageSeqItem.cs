/*
 * Provides the two parts of a floating damage number. The type UI shows a formatted amount for one
 * damage type. The item UI is started with an actor, a type and an amount, activates the matching
 * type UI, and then on each MoveFrame rises 100 UI units above the actor's screen position over
 * time_ seconds before stopping itself. isStopped lets the pool in Game_DamageSeqUI find free
 * items.
 */
using System.Collections.Generic;
using UnityEngine;

namespace InGame.UI
{
    public class Game_DamageSeqItemTypeUI : Utility.MonoObject
    {
        [SerializeField]
        private ActorDamageType damage_type_;
        public ActorDamageType damageType
        {
            get
            {
                return damage_type_;
            }
        }

        [SerializeField]
        private UILabel damage_label_;

        public void SetDamage(double damage)
        {
            // The int cast truncates the fraction, so 1234.9 shows as "1,234" with thousands
            // separators.
            damage_label_.text = string.Format("{0:#,##0}", (int)damage);
        }
    }

    public class Game_DamageSeqItemUI : Utility.MonoObject
    {
        [SerializeField]
        private List<Game_DamageSeqItemTypeUI> item_type_ui_list_;

        /// <summary>
        /// Starts true so an item that has never been started counts as free.
        /// </summary>
        private bool stopped_ = true;
        public bool isStopped { get { return stopped_; } }

        private Actor actor_;
        public Actor target { get { return actor_; } }

        private float time_ = 0.5f;
        private float timer_;

        /// <summary>
        /// Init this instance.
        /// </summary>
        public void Init()
        {

        }

        /// <summary>
        /// Uns the init.
        /// </summary>
        public void UnInit()
        {
            StopSeq();
        }

        public void StartSeq(Actor actor, ActorDamageType damage_type, double damage)
        {
            timer_ = 0f;
            actor_ = actor;

            localPosition = InGameUI.instance.GamePositionToUILocalPosition(actor_.centerPosition, UIAnchor.Side.Center);

            // Only type UIs whose damageType equals the requested type are shown; if none match,
            // the item shows no number.
            foreach(var item_ui in item_type_ui_list_)
            {
                if(damage_type == item_ui.damageType)
                {
                    item_ui.SetActive(true);
                    item_ui.SetDamage(damage);
                }
                else
                {
                    item_ui.SetActive(false);
                }
            }

            stopped_ = false;
        }

        public void StopSeq()
        {
            stopped_ = true;
            SetActive(false);
            actor_ = null;
        }

        /// <summary>
        /// Moves the frame.
        /// </summary>
        public void MoveFrame()
        {
            if(!stopped_ && actor_ != null)
            {
                timer_ += Time.deltaTime;

                // The start point is recomputed from the actor's current position every frame, so
                // the number follows a moving actor while it rises.
                var position_from = InGameUI.instance.GamePositionToUILocalPosition(actor_.centerPosition, UIAnchor.Side.Center);
                var position_to = position_from;
                // The clamped ratio timer_/time_ eases y from the actor's point up to 100 units
                // above it; 0.25 s into a 0.5 s run the ratio is 0.5.
                position_to.y = Utility.EaseInOut.easeOutCubic(position_from.y, position_from.y + 100.0f, Mathf.Clamp(timer_ / time_ , 0.0f, 1.0f));
                localPosition = position_to;

                // Stops on the first frame where more than time_ seconds have passed, which hides
                // the item and releases the actor.
                if(1.0f < timer_ / time_)
                {
                    StopSeq();
                }
            }
        }
    }
}
