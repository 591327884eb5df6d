/*
 * Places a marker sprite over the centre of the focused player actor's current target, converting
 * its world position to UI coordinates through InGameUI. The sprite is shown or hidden on each
 * targeting event from the focus actor, and it is moved every frame while a target is held.
 */
using UnityEngine;
using Common;
using Utility;
using InGame.UI;

namespace InGame.UI
{
    public class Game_TargetedUI : MonoObject
    {
        [SerializeField]
        private UISprite target_sprite_;

        private PlayerActor actor_;
        private Actor target_actor_;
        
        public void Init()
        {
            actor_ = ActorManager.instance.focusActor;
            ActorManager.instance.onTargeting += OnTargeting;
            ActorManager.instance.onUnlived += OnUnlivedActor;

			target_sprite_.SetActive(false);
        }

        public void UnInit()
        {
            ActorManager.instance.onUnlived -= OnUnlivedActor;
            ActorManager.instance.onTargeting -= OnTargeting;
            actor_ = null;
            target_actor_ = null;
        }

        public void MoveFrame()
        {
            if (target_actor_ != null)
            {
                target_sprite_.transform.localPosition = GetUIPosition(target_actor_.centerPosition);
            }
        }

        public void Refresh()
        {
            // Resubscribes and hides the marker, and the target is dropped until the next
            // targeting event.
            UnInit();
            Init();
        }

        private void OnTargeting(Actor actor, Actor target)
        {
            if (actor_ != actor)
            {
                return;
            }

            target_actor_ = target;
            // Positioning here as well as in MoveFrame puts the marker on the target as soon as it
            // is chosen.
            target_sprite_.SetActive(target_actor_ != null);
            if (target_actor_ != null)
            {
                target_sprite_.transform.localPosition = GetUIPosition(target_actor_.centerPosition);
            }
        }

        private Vector3 GetUIPosition(Vector3 position)
        {
            return InGameUI.instance.GamePositionToUILocalPosition(position, UIAnchor.Side.Center);
        }

        /// <summary>
        /// 选中的角色死亡时调用
        /// </summary>
        /// <param name="actor"></param>
        private void OnUnlivedActor(Actor actor)
        {
            // The sprite is not hidden here. It stays at its last position until a targeting event
            // clears it.
            if (target_actor_ == actor)
            {
                target_actor_ = null;
            }
        }
    }
}
