/*
 * Creates and drives the controller prefab for one actor. Init instantiates the target actor's
 * controller object under the given parent, binds it back to this instance and keeps it, and
 * UnInit releases it again. Between those two calls, MoveFrame and the control commands forward to
 * that object; the commands become FSM events. targetActor must be assigned before Init, and the
 * forwarding methods need Init to have run, because they use controller_object_ without checking
 * for null.
 */
using UnityEngine;

namespace InGame
{
    /// <summary>
    /// アクターコントローラー基底クラス実装
    /// PlayMakerデータへのアクセスなどをここでラップしてActorから扱いやすいようにする
    /// </summary>
    public class ActorControllerImpl : ActorController
    {
        //-- field ----------------------------------------------------------------.
        private ActorControllerObject controller_object_;

        private Actor target_actor_;
        private bool destroyable_;

        //-- property -------------------------------------------------------------.
        #region Property
        #region ActorController
        public Actor targetActor { get { return target_actor_; } set { target_actor_ = value; } }
        /// <summary>
        /// Reads through targetActor with no null check, so this is only valid once targetActor has
        /// been assigned.
        /// </summary>
        public int targetActorUID { get { return targetActor.uniqueID; } }

        public bool isDestroyable { get { return destroyable_; } set { destroyable_ = value; } }
        #endregion

        public ActorControllerObject controllerObject { get { return controller_object_; } set { controller_object_ = value; } }
        #endregion

        //-- function -------------------------------------------------------------.
        #region ActorController
        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="parent"></param>
        public virtual void Init(Transform parent)
        {
            // The prefab comes from the target actor, so target_actor_ must already be set before
            // this call.
            GameObject obj = Object.Instantiate<GameObject>(target_actor_.controllerObject, parent);
            if (null != obj)
            {
                // The instantiated prefab must carry an ActorControllerObject component, because
                // its Init is called right away with this wrapper as its owner.
                controller_object_ = obj.GetComponent<ActorControllerObject>();
                controller_object_.Init(this);
            }
        }

        /// <summary>
        /// 終了
        /// </summary>
        public virtual void UnInit()
        {
            if (null != controller_object_)
            {
                // The component's own UnInit runs first, while its GameObject still exists, and
                // the object is destroyed after that.
                controller_object_.UnInit();
                Object.Destroy(controller_object_.gameObject);

                // Clearing the reference makes a second UnInit call do nothing.
                controller_object_ = null;
            }
        }

        /// <summary>
        /// フレーム処理
        /// </summary>
        public virtual void MoveFrame()
        {
            // There is no null check, so this must only be called between Init and UnInit.
            controller_object_.MoveFrame();
        }
        #endregion

        #region コントロール開始命令
        /// <summary>
        /// 操作開始
        /// </summary>
        public void StartControl()
        {
            // These strings are sent as PlayMaker events, so they must match the event names
            // defined in the controller's FSM exactly.
            controller_object_.SendEventToFSM("START_CONTROL");
        }

        /// <summary>
        /// 停止から操作再開
        /// </summary>
        public void RestartControl()
        {
            controller_object_.SendEventToFSM("RESTART_CONTROL");
        }

        /// <summary>
        /// 操作停止(プレイヤーだったら特定魔法使用中以外停止する)
        /// </summary>
        public void StopControl()
        {
            controller_object_.SendEventToFSM("STOP_CONTROL");
        }

        #endregion
    }
}
