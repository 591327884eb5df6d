/*
 * Connects an actor's Animator, its PlayMaker FSM and A* pathfinding. ActorMecanimState sits on
 * animator states. On each state entry it resets the listed triggers, sends its configured event
 * to the ActorObject's FSM and reports the state's short-name hash, which ActorObject passes to
 * its owning ActorImpl. ActorObject is an AIPath bound to its owner by Init and then driven by
 * MoveFrame every frame. Move and Dash set the path speed from the owner's abilities, and
 * OnTargetReached ends the move. At most one turning coroutine runs at a time, and subclasses
 * supply the hit-flash and dissolve effects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace InGame
{
    /// <summary>
    /// アニメーションステートイベントクラス
    /// </summary>
    public class ActorMecanimState : StateMachineBehaviour
    {
        //-- field ----------------------------------------------------------------.
        [SerializeField]
        private List<ActorStateEventType> reset_trigger_list_;
        /// <summary>
        /// This is sent to the actor's FSM on every entry into the state it is attached to, and it
        /// is set per state in the inspector.
        /// </summary>
        [SerializeField] private string state_event_ = string.Empty;

        #region StateMachineBehaviour
        /// <summary>
        /// 状態の開始時に実行されます
        /// </summary>
        /// <param name="animator"></param>
        /// <param name="stateInfo"></param>
        /// <param name="layerIndex"></param>
        /// <param name="controller"></param>
        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex, UnityEngine.Animations.AnimatorControllerPlayable controller)
        {
            // Stale triggers are cleared on entry so that a trigger set earlier cannot fire a
            // second transition out of this new state. Trigger names come from the enum's
            // ToString, so the enum member names must match the Animator parameter names.
            foreach(ActorStateEventType event_type in reset_trigger_list_)
            {
                animator.ResetTrigger(event_type.ToString());
            }

            // The lookup is made on the Animator's own GameObject. If there is no ActorObject
            // there, only the trigger reset happens.
            ActorObject actor_obj = animator.GetComponent<ActorObject>();
            if (null != actor_obj)
            {
                // FSMイベント発火
                actor_obj.SendEventFSM(state_event_);
                // State変化通知
                actor_obj.ChangedAnimatorState(stateInfo.shortNameHash);
            }
        }

        /// <summary>
        /// 状態の終了時に実行されます
        /// </summary>
        /// <param name="animator"></param>
        /// <param name="stateInfo"></param>
        /// <param name="layerIndex"></param>
        /// <param name="controller"></param>
        public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex, UnityEngine.Animations.AnimatorControllerPlayable controller)
        {
        }

        /// <summary>
        /// OnAnimatorMove() メッセージの受信直後に実行される
        /// </summary>
        /// <param name="animator"></param>
        /// <param name="stateInfo"></param>
        /// <param name="layerIndex"></param>
        /// <param name="controller"></param>
        public override void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex, UnityEngine.Animations.AnimatorControllerPlayable controller)
        {
        }

        /// <summary>
        /// OnAnimatorIK() メッセージの受信直後に実行される
        /// </summary>
        /// <param name="animator"></param>
        /// <param name="stateInfo"></param>
        /// <param name="layerIndex"></param>
        /// <param name="controller"></param>
        public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex, UnityEngine.Animations.AnimatorControllerPlayable controller)
        {
        }
        #endregion
    }

    /// <summary>
    /// アクター基底クラス
    /// </summary>
    public abstract class ActorObject : AIPath
    {
        //-- field ----------------------------------------------------------------.
        [SerializeField] private CharacterController character_controller_;
        /// <summary>
        /// Used for root-motion moves, triggers and crossfades. OnAnimatorMove skips all root
        /// motion while this is null.
        /// </summary>
        [SerializeField] private Animator animator_;
        /// <summary>
        /// The FSM that SendEventFSM targets. IsActiveState reads its active state name, not the
        /// Animator's state.
        /// </summary>
        [SerializeField] private PlayMakerFSM fsm_;

        private ActorImpl owner_;          // アクター本体
        private Coroutine do_lookating_corouting_; // 見る処理コルーチン参照
        private Pathfinding.NavGraph graph_;     // 距離補正に使用
        private bool moving_;              // 移動しているか

        //-- property -------------------------------------------------------------.
        public Actor owner { get { return owner_; } }
        public bool isMoving { get { return moving_; } }
        public bool isLookating { get { return null != do_lookating_corouting_; } }
        /// <summary>
        /// The getter reports activeInHierarchy, but the setter changes only this object's own
        /// active flag. Under an inactive parent, setting true still reads back false.
        /// </summary>
        public bool isShow { get { return gameObject.activeInHierarchy; } set { gameObject.SetActive(value); } }

        public Vector3 forward { get { return tr.forward; } }
        public Vector3 position { get { return tr.position; } set { tr.position = value; } }
        public Quaternion rotation { get { return tr.rotation; } set { tr.rotation = value; } }

        //-- function -------------------------------------------------------------.

        #region 初期化
        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="onwer"></param>
        public virtual void Init(ActorImpl onwer)
        {
            owner_ = onwer;
            // Appends the owner's unique ID to the object name. For example, an object named
            // "Enemy" with ID 7 becomes "Enemy 7". Calling Init again appends the ID again.
            gameObject.name = string.Format("{0} {1}", gameObject.name, owner_.uniqueID);
            // Takes the first graph of the active AstarPath. An AstarPath must therefore be in the
            // scene with at least one graph before Init.
            graph_ = AstarPath.active.graphs[0];
            // Speed starts at zero, so the actor does not follow a path until Move or Dash sets
            // one.
            speed = 0.0f;
            moving_ = false;
        }

        /// <summary>
        /// 終了
        /// </summary>
        public virtual void UnInit()
        {
            moving_ = false;
        }
        #endregion

        /// <summary>
        /// アクター移動(フレーム毎の１ループで呼ばれる)
        /// </summary>
        public virtual void MoveFrame()
        {
            // Each frame the position is snapped to the closest point on the nearest navmesh
            // triangle, which keeps the actor on walkable ground. If the nearest node is not a
            // TriangleMeshNode, the position is left as it is.
            if(null != graph_)
            {
                Pathfinding.NNInfoInternal info = graph_.GetNearest(tr.position);

                Pathfinding.TriangleMeshNode node = info.node as Pathfinding.TriangleMeshNode;
                if(null != node)
                {
                    tr.position = node.ClosestPointOnNode(tr.position);
                }
            }
        }

        /// <summary>
        /// 移動開始
        /// </summary>
        public void Move()
        {
            // The speed is read fresh from the owner's abilities on every call, so a changed
            // moveSpeed takes effect on the next Move. A new path is requested only when a target
            // is set, but the moving flag is raised either way.
            speed = owner_.ability.moveSpeed;

            if (null != target)
            {
                SearchPath();
            }

            moving_ = true;
        }

        /// <summary>
        /// ダッシュ開始
        /// </summary>
        public void Dash()
        {
            // Same flow as Move, but it uses dashSpeed.
            speed = owner_.ability.dashSpeed;

            if (null != target)
            {
                SearchPath();
            }

            moving_ = true;
        }

        public void StopMove()
        {
            // Stopping only zeroes the speed and clears the flag. It does not touch the current
            // path or target.
            speed = 0.0f;

            moving_ = false;
        }

        public void StopDash()
        {
            speed = 0.0f;

            moving_ = false;
        }

        #region コントローラー
        /// <summary>
        /// キャラクターコントローラーを有効にする
        /// </summary>
        /// <param name="enable"></param>
        public void EnableController(bool enable)
        {
            // This also decides how OnAnimatorMove applies root motion. When enabled, motion goes
            // through CharacterController.Move with collisions; when disabled, it is written
            // straight to the position.
            character_controller_.enabled = enable;
        }
        #endregion

        #region 見る
        /// <summary>
        /// アクターの方向を設定する
        /// </summary>
        /// <param name="target"></param>
        /// <param name="speed"></param>
        public void LookTarget(Vector3 target, float speed)
        {
            // Any turn already in progress is stopped first, so that only one coroutine writes the
            // rotation at a time.
            if (isLookating)
            {
                StopLooking();
            }

            // Both points are flattened to y = 0, so the actor only turns around the vertical axis
            // and never tilts toward a higher or lower target.
            Vector3 look_target = new Vector3(target.x, 0, target.z);
            Vector3 look_at = new Vector3(tr.position.x, 0, tr.position.z);
            Quaternion look_rotation = Quaternion.LookRotation(look_target - look_at);

            // A speed of zero means the rotation snaps immediately. Any other value turns
            // gradually through DoRotate.
            if (0.0f != speed)
            {
                do_lookating_corouting_ = StartCoroutine(DoRotate(look_rotation, speed));
            }
            else
            {
                transform.rotation = look_rotation;
            }
        }

        /// <summary>
        /// アクターの方向を設定する
        /// </summary>
        /// <param name="dir"></param>
        /// <param name="speed"></param>
        public void LookDir(Vector3 dir, float speed)
        {
            if (isLookating)
            {
                StopLooking();
            }

            // The direction's vertical part is dropped for the same reason as in LookTarget.
            Quaternion look_rotation = Quaternion.LookRotation(new Vector3(dir.x, 0, dir.z));

            if (0.0f != speed)
            {
                do_lookating_corouting_ = StartCoroutine(DoRotate(look_rotation, speed));
            }
            else
            {
                transform.rotation = look_rotation;
            }
        }

        /// <summary>
        /// アクターの方向を止める
        /// </summary>
        public void StopLooking()
        {
            if(null != do_lookating_corouting_)
            {
                StopCoroutine(do_lookating_corouting_);
                do_lookating_corouting_ = null;
            }
        }
        #endregion

        #region アニメーション
        /// <summary>
        /// 指定のアニメーションステートに変更する
        /// </summary>
        /// <param name="state_name"></param>
        public void CrossFade(string state_name)
        {
            // A transition time of 0 switches state at once. The call is skipped while this
            // GameObject is inactive.
            if (gameObject.activeSelf)
            {
                animator_.CrossFade(state_name, 0);
            }
        }

        /// <summary>
        /// アニメーション側でのトリガー操作
        /// </summary>
        /// <param name="event_type"></param>
        public void SetTrigger(ActorStateEventType event_type)
        {
            if(gameObject.activeSelf)
            {
                animator_.SetTrigger(event_type.ToString());
            }
        }

        /// <summary>
        /// アクティブなアニメーションステートか調べる
        /// </summary>
        /// <param name="state_name"></param>
        /// <returns></returns>
        public bool IsActiveState(string state_name)
        {
            // Compares against the PlayMaker FSM's active state name, and returns false while the
            // GameObject is inactive.
            return gameObject.activeSelf && (fsm_.ActiveStateName == state_name);
        }
        #endregion

        #region FSM
        /// <summary>
        /// FSMにイベント送信
        /// </summary>
        /// <param name="event_name"></param>
        public void SendEventFSM(string event_name)
        {
            if(null != fsm_)
            {
                // The call is skipped when no FSM is assigned, so actors without an FSM ignore
                // state events.
                fsm_.SendEvent(event_name);
            }
        }
        #endregion

        #region ボーン操作
        /// <summary>
        /// 指定のボーン情報を取得する
        /// </summary>
        /// <param name="bone_name"></param>
        /// <returns></returns>
        public Transform GetBoneTransform(string bone_name)
        {
            // Transform.Find matches a direct child name or a slash-separated path below this
            // transform; it does not search the whole hierarchy.
            return transform.Find(bone_name);
        }
        #endregion

        //-- private --------------------------------------------------------------.
        private System.Collections.IEnumerator DoRotate(Quaternion target_rot, float speed)
        {
            do
            {
                // Each frame moves a fraction speed * deltaTime of the remaining angle. For
                // example, speed 6 at 60 fps covers a tenth of what is left each frame, so the
                // turn slows as it nears the target. If that fraction reaches 1, Slerp clamps it
                // and the turn finishes in one frame.
                transform.rotation = Quaternion.Slerp(transform.rotation, target_rot, speed * Time.deltaTime);
                yield return null;
            }
            while (transform.rotation != target_rot);

            // The loop ends when Unity's approximate quaternion equality holds. Clearing the
            // handle then makes isLookating report false.
            do_lookating_corouting_ = null;
        }

        /// <summary>
        /// Uses Unity's built-in NavMesh across all areas, which is separate from the A* graph used
        /// by MoveFrame and SearchPath.
        /// </summary>
        UnityEngine.AI.NavMeshPath CalculatePath(Vector3 source, Vector3 target)
        {
            var result = new UnityEngine.AI.NavMeshPath();
            UnityEngine.AI.NavMesh.CalculatePath(source, target, UnityEngine.AI.NavMesh.AllAreas, result);
            return result;
        }

        /// <summary>
        /// アニメーションステートの変化通知
        /// </summary>
        /// <param name="hash_name"></param>
        public void ChangedAnimatorState(int hash_name)
        {
            // owner_ is null until Init runs, so state changes reported before then are dropped.
            if(null != owner_)
            {
                owner_.ChangedAnimatorState(hash_name);
            }
        }

        #region Pathfind
        /// <summary>
        /// コールバック
        /// 移動完了時に呼ばれる
        /// </summary>
        public override void OnTargetReached()
        {
            // AIPath calls this on arrival. It clears the moving flag and fires the STOP_MOVE
            // animator trigger, but leaves speed unchanged.
            moving_ = false;
            SetTrigger(ActorStateEventType.STOP_MOVE);
        }
        #endregion

        #region コールバック
        /// <summary>
        /// 更新(アニメーションモードがApplyRootMortionのとき呼ばれる)
        /// </summary>
        public void OnAnimatorMove()
        {
            if(null != animator_)
            {
                // With the controller enabled, root motion goes through CharacterController.Move
                // so collisions apply; otherwise the delta is added to the position directly.
                if(character_controller_.enabled)
                {
                    character_controller_.Move(animator_.deltaPosition);
                }
                else
                {
                    transform.position += animator_.deltaPosition;
                }
                // The root rotation delta is applied in both cases.
                transform.rotation *= animator_.deltaRotation;
            }
        }

        /// <summary>
        /// トリガー起動
        /// </summary>
        /// <param name="collider"></param>
        public void OnTriggerEnter(Collider collider)
        {
            // owner_ is used without a check, so this relies on Init having run before any trigger
            // contact.
            owner_.TriggerEvent(collider);
        }

        public void OnTriggerStay(Collider other)
        {

        }

        public void OnDrawGizmos()
        {        
            // Nothing is drawn before Init binds an owner. The two ranges are drawn separately,
            // each according to its own InGameManager toggle.
            if(null != owner)
            {
                if (InGameManager.instance.showActorAttackRange)
                {
                    Gizmos.color = Color.red;
                    Gizmos.DrawWireSphere(tr.position, owner.ability.attackRange);
                }

                if (InGameManager.instance.showActorPerceptionRange)
                {
                    Gizmos.color = Color.yellow;
                    Gizmos.DrawWireSphere(tr.position, owner.ability.perceptionRange);
                }
            }

        }
        #endregion

        #region エフェクト
        /// <summary>
        /// 特殊エフェクト：ヒットエフェクト
        /// </summary>
        /// <param name="stay_time"></param>
        /// <param name="fade_time"></param>
        public abstract void PlayHitFlash(float stay_time, float fade_time);

        /// <summary>
        /// 特殊エフェクト：死亡エフェクト
        /// </summary>
        /// <param name="time"></param>
        public abstract void PlayDissolve(float time);
        #endregion
    }
}
