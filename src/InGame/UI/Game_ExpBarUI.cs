/*
 * Shows the focused player's experience progress. Init caches the actor manager's focus actor, and
 * every MoveFrame copies that actor's relative exp rate into the progress bar and a percentage
 * label. Refresh caches the actor again after a focus change.
 */
using UnityEngine;

namespace InGame.UI
{
    public class Game_ExpBarUI : Utility.MonoObject
    {
        [SerializeField]
        private UIProgressBar exp_bar_;

        [SerializeField]
        private UILabel label_;

        private PlayerActor actor_;

        /// <summary>
        /// 初期化を行う
        /// </summary>
        public void Init()
        {
            actor_ = ActorManager.instance.focusActor;
        }

        /// <summary>
        /// 終了化を行う
        /// </summary>
        public void UnInit()
        {
            actor_ = null;
        }

        /// <summary>
        /// 時間を進める
        /// </summary>
        public void MoveFrame()
        {
            if(null != actor_)
            {
                var avatar_info = actor_.avatarInfo;
                // A rate of 0.1234 reads "EXP 12.34%", while the bar receives the unscaled rate.
                label_.text = string.Format("EXP {0:0.00}%", avatar_info.relativeExpRate * 100.0f);
                exp_bar_.value = avatar_info.relativeExpRate;
            }
        }

        /// <summary>
        /// 再描画する
        /// </summary>
        public void Refresh()
        {
            UnInit();
            Init();
        }
    }
}
