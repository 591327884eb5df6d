/*
 * Flashes a damage sprite when the focused player actor takes damage of any type other than
 * Invincible. Init caches the focus actor and subscribes to the actor manager's damage event. Each
 * matching hit restarts a coroutine that shows the sprite for time_ seconds. UnInit unsubscribes
 * and hides the sprite, and Refresh runs both to pick up a new focus actor.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace InGame.UI
{
    public class Game_DamageScreenUI : Utility.MonoObject
    {
        [SerializeField]
        private UISprite damage_sprite_;

        private PlayerActor focus_actor_;

        [SerializeField]
        private float time_ = 0.1f;

        /// <summary>
        /// Init this instance.
        /// </summary>
        public void Init()
        {
            focus_actor_ = ActorManager.instance.focusActor;
            ActorManager.instance.onDamage += OnDamage;
        }

        /// <summary>
        /// Uns the init.
        /// </summary>
        public void UnInit()
        {
            ActorManager.instance.onDamage -= OnDamage;
            focus_actor_ = null;
            
            damage_sprite_.SetActive(false);
        }

        /// <summary>
        /// Moves the frame.
        /// </summary>
        public void MoveFrame()
        {
            
        }

        /// <summary>
        /// Refresh this instance.
        /// </summary>
        public void Refresh()
        {
            // Unsubscribing before subscribing again keeps the handler registered only once.
            UnInit();
            Init();
        }

        /// <summary>
        /// Raises the damage event.
        /// </summary>
        /// <param name="actor">Actor.</param>
        void OnDamage(Actor actor, ActorDamageType damage_type, double damage)
        {
            if(focus_actor_ != actor)
            {
                return;
            }

            if(ActorDamageType.Invincible != damage_type)
            {
                // Stopping the running coroutine first makes repeated hits extend the flash: with
                // time_ at 0.1 s, a second hit 0.05 s in keeps the sprite on until 0.15 s instead
                // of hiding it at 0.1 s.
                StopAllCoroutines();
                StartCoroutine(DoShowDamageScreen());
            }
        }

        /// <summary>
        /// ダメージ画面を表示する処理を行う
        /// </summary>
        /// <returns>The show damage screen.</returns>
        IEnumerator DoShowDamageScreen()
        {
            damage_sprite_.SetActive(true);
            yield return new WaitForSeconds(time_);
            damage_sprite_.SetActive(false);
        }
    }
}
