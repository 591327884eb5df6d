/*
 * Shows HP, MP, level and name for whatever the focused player actor targets. Init caches the
 * focus actor and subscribes to ActorManager's targeting and death events. OnTargeting stores the
 * target and toggles visibility, and MoveFrame copies the target's stats into the bars each frame.
 */
using UnityEngine;
using Common;
using Utility;
using InGame.UI;

namespace InGame.UI
{
    public class Game_TargetActorInfoUI : MonoObject
    {
        [SerializeField]
        private Game_HpBarUI hp_bar_ui_;
        [SerializeField]
        private Game_MpBarUI mp_bar_ui_;
        [SerializeField]
        private Game_LevelUI level_ui_;

        private PlayerActor actor_;

        private Actor target_actor_;
        private string target_name_ = string.Empty;

		public void Init()
		{
			actor_ = ActorManager.instance.focusActor;
			ActorManager.instance.onTargeting += OnTargeting;
			ActorManager.instance.onUnlived += OnUnlivedActor;

			// 设置非活动状态
			SetActive(false);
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
            if(target_actor_ != null)
            {
                hp_bar_ui_.SetHp(target_actor_.ability.hp, target_actor_.ability.maxHp);
                mp_bar_ui_.SetMp(target_actor_.ability.mp, target_actor_.ability.maxMp);
                level_ui_.SetLevel(target_actor_.level, target_name_);
            }
        }

        private void OnTargeting(Actor actor, Actor target)
        {
            // Targeting events from actors other than the cached focus actor are ignored.
            if (actor_ != actor)
            {
                return;
            }

            target_actor_ = target;

            // The name changes only for a non-null target. Clearing the target leaves the old name
            // in place but hides the panel.
            if (target_actor_ != null)
            {
                target_name_ = target_actor_.name;
            }
            
            // 选中目标时显示，未选中时设为非活动
            SetActive(null != target_actor_);
        }

        /// <summary>
        /// 选中的角色死亡时调用
        /// </summary>
        /// <param name="actor"></param>
        private void OnUnlivedActor(Actor actor)
        {
            // Clearing the target stops MoveFrame updates but does not hide the panel, so it keeps
            // its last values until the next targeting event.
            if (target_actor_ == actor)
            {
                target_actor_ = null;
            }
        }

        public void Refresh()
        {
            UnInit();
            Init();
        }
    }
}
