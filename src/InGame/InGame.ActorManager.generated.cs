/*
 * Keeps the scene's single registry of actors. It creates player and monster actors from table
 * data, gives each a fresh integer ID and files it in a creation-order list, an ID dictionary and
 * per-type lists. It also tracks which actors are live and which are unlive. Each actor's events
 * are routed through private receive handlers and re-raised as this manager's own events, so
 * listeners subscribe once here. The expected order is Awake, then Init, then the Create calls,
 * then MakeLiveActorByUniqueID to bring an actor into play, with MoveFrame once per frame and
 * UnInit or DestroyAll to tear everything down.
 */
using System.Collections.Generic;
using UnityEngine;

namespace InGame
{
    public class ActorManager : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake, so it is null until this component has woken. If several managers exist,
        /// the one that woke last is stored here.
        /// </summary>
        public static ActorManager instance;

        /// <summary>
        /// Filled by Init with the object tagged "GameRoot" and used as the parent for every
        /// instantiated actor object. The Create methods read it through gameRootObject, so Init
        /// must run before them.
        /// </summary>
        GameObject game_root_object_;

        //ゲームルートオブジェクト
        public GameObject gameRootObject
        {
            get
            {
                return game_root_object_;
            }
        }

        /// <summary>
        /// GenerateID pre-increments this, so starting from 0 the first actor gets ID 1. Setting
        /// idCount back to a value already handed out makes GenerateID repeat an ID, and the
        /// actor_dict_.Add in the Create methods then throws ArgumentException.
        /// </summary>
        int id_count_;
        //アクターのID用カウンター
        public int idCount
        {
            get
            {
                return id_count_;
            }
            set
            {
                id_count_ = value;
            }
        }

        /// <summary>
        /// Changed only by SetFocusActor. It stays null until that succeeds and keeps its old value
        /// when a call fails.
        /// </summary>
        PlayerActorImpl focus_actor_;
        //操作が必要なアクター
        public PlayerActor focusActor
        {
            get
            {
                return focus_actor_;
            }
        }

        //アクター配列
        List<ActorImpl> actor_list_ = new List<ActorImpl>();

        //アクター辞書
        Dictionary<int, ActorImpl> actor_dict_ = new Dictionary<int, ActorImpl>();

        //アクター配列辞書
        Dictionary<ActorType, List<ActorImpl>> actor_type_dict_ = new Dictionary<ActorType, List<ActorImpl>>();

        //生きているアクター配列
        List<ActorImpl> live_actor_list_ = new List<ActorImpl>();

        //死んでいるアクター配列
        List<ActorImpl> unlive_actor_list_ = new List<ActorImpl>();

        //初期化
        public virtual void Init()
        {
            //ゲームルートオブジェクトを格納する
            game_root_object_ = GameObject.FindGameObjectWithTag("GameRoot");
        }

        //終了
        public virtual void UnInit()
        {
            //各アクターに通知する
            foreach (ActorImpl actor in actor_list_)
            {
                // Each actor first leaves the live state, then runs its own teardown, then has
                // every manager handler detached, so nothing it raises afterwards reaches this
                // manager.
                actor.UnInitLiveActor();
                actor.UnInit();
                actor.onReceiveStateEvent -= OnReceiveStateEventReceive;
                actor.onChangedAnimatorState -= OnChangedAnimatorStateReceive;
                actor.onDamage -= OnDamageReceive;
                actor.onConsumeMp -= OnConsumeMpReceive;
                actor.onRecoveryHpRate -= OnRecoveryHpRateReceive;
                actor.onRecoveryMpRate -= OnRecoveryMpRateReceive;
                actor.onLived -= OnLivedReceive;
                actor.onUnlived -= OnUnlivedReceive;
                actor.onDestroy -= OnDestroyReceive;
                actor.onTargeting -= OnTargetingReceive;
                actor.onTriggerEvent -= OnTriggerEventReceive;

                // Only player actors had onLevelUp attached at creation, so the cast to
                // PlayerActorImpl is limited to actors whose type is Player.
                if (ActorType.Player == actor.actorType)
                {
                    ((PlayerActorImpl)actor).onLevelUp -= OnLevelUpReceive;
                }

                // Unity's overloaded null check also treats an already destroyed component as
                // null. The GameObject is destroyed and the reference is dropped so the actor no
                // longer points at it.
                if (null != actor.actorObject)
                {
                    Object.Destroy(actor.actorObject.gameObject);
                    actor.actorObject = null;
                }
            }

            //格納しているデータを消去する
            actor_list_.Clear();
            // All five collections are cleared together so no lookup can still return an actor
            // that was torn down above.
            actor_dict_.Clear();
            actor_type_dict_.Clear();
            live_actor_list_.Clear();
            unlive_actor_list_.Clear();
        }

        //フレーム跨ぎしたときの更新処理
        public virtual void MoveFrame()
        {
            // Live actors are updated first, then unlive ones, so an actor that died earlier still
            // gets its per-frame update.
            foreach (ActorImpl actor in live_actor_list_)
            {
                actor.MoveFrame();
            }

            foreach (ActorImpl actor in unlive_actor_list_)
            {
                actor.MoveFrame();
            }

            //死んだ時に参照を外す為にここで解放
            List<ActorImpl> died_actor_list = new List<ActorImpl>();
            // Actors flagged Die are pulled out of the live list in one RemoveAll pass and
            // remembered, because the list cannot be changed while a foreach walks it.
            live_actor_list_.RemoveAll(v =>
            {
                if (v.HasCondition(ActorConditionFlags.Die))
                {
                    died_actor_list.Add(v);
                    return true;
                }
                return false;
            });
            // After removal each dead actor leaves the live state and joins the unlive list. An
            // actor that dies during this frame's update therefore moves only at the end of this
            // same MoveFrame call.
            foreach (ActorImpl actor in died_actor_list)
            {
                actor.UnInitLiveActor();
                unlive_actor_list_.Add(actor);
            }
        }

        //全アクターの総数を取得
        public int GetCountOfActor()
        {
            return actor_list_.Count;
        }

        //アクターを取得
        public Actor GetActorByIndex(int index)
        {
            // Indexes follow creation order in actor_list_. An index at or past Count gives null
            // instead of throwing.
            if (index < actor_list_.Count)
            {
                return actor_list_[index];
            }

            return null;
        }

        //アクターを取得
        public Actor GetActorByUniqueID(int unique_id)
        {
            ActorImpl actor = null;
            // This is an O(1) dictionary lookup. An unknown ID gives null.
            if (actor_dict_.TryGetValue(unique_id, out actor))
            {
                return actor;
            }

            return null;
        }

        //種類別のアクター数を取得
        public int GetCountOfActorByType(ActorType actor_type)
        {
            List<ActorImpl> actor_list = null;
            // A type's list is created on that type's first Create call, so a type that was never
            // created has no entry and counts as 0.
            if (actor_type_dict_.TryGetValue(actor_type, out actor_list))
            {
                return actor_list.Count;
            }

            return 0;
        }

        //アクターを種類別で取得
        public Actor GetActorByTypeAndIndex(ActorType actor_type, int index)
        {
            List<ActorImpl> actor_list = null;
            if (actor_type_dict_.TryGetValue(actor_type, out actor_list))
            {
                // The index is counted within the type's own list, in that type's creation order.
                // For example, index 0 with ActorType.Monster is the first monster created even if
                // players were created before it.
                if (index < actor_list.Count)
                {
                    return actor_list[index];
                }
            }
            return null;
        }

        //生きているアクターの総数を取得
        public int GetCountOfLiveActor()
        {
            return live_actor_list_.Count;
        }

        //生きているアクターを取得
        public Actor GetLiveActorByIndex(int index)
        {
            if (index < live_actor_list_.Count)
            {
                return live_actor_list_[index];
            }

            return null;
        }

        //死んでいるアクターの総数を取得
        public int GetCountOfUnlivedActor()
        {
            return unlive_actor_list_.Count;
        }

        //死んでいるアクターを取得
        public Actor GetUnlivedActorByIndex(int index)
        {
            if (index < unlive_actor_list_.Count)
            {
                return unlive_actor_list_[index];
            }

            return null;
        }

        //IDで判定してアクターが生きているか取得
        public bool IsLiveActorByUniqueID(int unique_id)
        {
            // This is a linear scan of the live list. An actor that was created but never made
            // live, or that has died, returns false.
            return null != live_actor_list_.Find(v =>
            {
                return v.uniqueID == unique_id;
            });
        }

        //生きているアクターがいるかどうかを判定
        public bool HasLiveActorByType(ActorType actor_type)
        {
            foreach (ActorImpl actor in live_actor_list_)
            {
                // ActorType.All matches any live actor, so the result is true whenever the live
                // list is non-empty. With no live actors the result is always false.
                if ((actor_type == actor.actorType) || (ActorType.All == actor_type))
                {
                    return true;
                }
            }

            return false;
        }

        //生きているアクターがいない状態かどうか
        public bool IsNoLiveActor()
        {
            return 0 == live_actor_list_.Count;
        }

        //プレイヤー(配列のインデックスの0番)が操作しているアクターの変更(一時的にキャラクターを操作出来るようになるスキル向けに使用出来る)
        public bool SetFocusActor(int actor_uid)
        {
            ActorImpl actor = null;
            if (actor_dict_.TryGetValue(actor_uid, out actor))
            {
                // Only an actor whose type is Player can take focus. Unknown IDs and monster IDs
                // return false and leave focus_actor_ unchanged.
                if (ActorType.Player == actor.actorType)
                {
                    focus_actor_ = actor as PlayerActorImpl;
                    return true;
                }
            }
            return false;
        }

        //リスポーンする座標を設定
        public bool SetSpawnPoint(int unique_id, int spawn_group_id, int spawn_index)
        {
            ActorImpl actor = null;
            if (actor_dict_.TryGetValue(unique_id, out actor))
            {
                // This only stores the spawn group and index on the actor. It returns false when
                // no actor has that ID.
                actor.spawnGroupID = spawn_group_id;
                actor.spawnIndex = spawn_index;
                return true;
            }
            return false;
        }

        //生存開始
        public bool MakeLiveActorByUniqueID(int unique_id)
        {
            // An actor that is already live is refused, so it can never appear twice in
            // live_actor_list_.
            if (IsLiveActorByUniqueID(unique_id))
            {
                return false;
            }

            ActorImpl actor = null;
            if (actor_dict_.TryGetValue(unique_id, out actor))
            {
                // The actor is removed from the unlive list first; if it was never there, as with
                // a freshly created actor, the Remove does nothing. InitLiveActor runs before the
                // actor joins the live list.
                unlive_actor_list_.Remove(actor);
                actor.InitLiveActor();
                live_actor_list_.Add(actor);
                return true;
            }

            return false;
        }

        //生存停止
        public bool MakeUnLiveActorByUniqueID(int unique_id)
        {
            if (IsLiveActorByUniqueID(unique_id) == false)
            {
                return false;
            }

            // UnInitLiveActor is called inside the predicate, so it runs once for the matching
            // actor while RemoveAll takes it out of the live list. The method returns true only
            // when an actor was live beforehand.
            live_actor_list_.RemoveAll(v =>
            {
                if (v.uniqueID == unique_id)
                {
                    v.UnInitLiveActor();
                    return true;
                }
                return false;
            });

            return true;
        }

        //指定した範囲内の中にいるアクターを探す(位置で絞ってから、距離で絞る)(負荷が高いので勝手に毎フレーム毎どこかで呼ばないようにして、スリープしたりして制御して下さい)
        public Actor FindNearLiveActorInRange(ActorType actor_type, Vector3 position, float distance)
        {
            Actor find_actor = null;
            // max starts at the search radius and shrinks to the best distance found. Actors
            // farther than distance are skipped, and the result is the nearest actor within range.
            // For example, with distance 10 and actors at 4 and 7, the one at 4 is returned.
            float max = distance;
            foreach (ActorImpl actor in live_actor_list_)
            {
                if ((ActorType.All != actor_type) && (actor_type != actor.actorType))
                {
                    continue;
                }

                var dis = Vector3.Distance(actor.position, position);
                if (distance < dis)
                {
                    continue;
                }

                // Because the test is >=, an actor at exactly the same distance as the current
                // best replaces it. Among tied actors the one later in the live list wins.
                if (null == find_actor || max >= dis)
                {
                    find_actor = actor;
                    max = dis;
                }
            }

            return find_actor;
        }

        //指定した位置の近くにいるアクターを探す(負荷が高いので勝手に毎フレーム毎どこかで呼ばないようにして、スリープしたりして制御して下さい)
        public Actor FindNearLiveActorByPosition(ActorType actor_type, Vector3 position)
        {
            Actor find_actor = null;
            // The first actor of a matching type is always taken, whatever its distance, because
            // find_actor is null then. After that, the nearest one wins, and on ties the later one
            // in the list wins. Null is returned only when no live actor matches the type.
            float max = 0.0f;
            foreach (ActorImpl actor in live_actor_list_)
            {
                if ((ActorType.All != actor_type) && (actor_type != actor.actorType))
                {
                    continue;
                }

                var dis = Vector3.Distance(actor.position, position);
                if ((null == find_actor) || (max >= dis))
                {
                    find_actor = actor;
                    max = dis;
                }
            }

            return find_actor;
        }

        //指定した角度の中にいるアクターを探す(向きで絞ってから、距離で絞る)(負荷が高いので勝手に毎フレーム毎どこかで呼ばないようにして、スリープしたりして制御して下さい)
        public Actor FindNearLiveActorInAngle(ActorType actor_type, Vector3 position, Vector3 direction, float angle)
        {
            Actor find_actor = null;
            float max = float.MaxValue;
            // direction is normalised in place, but it is a struct parameter, so the caller's
            // vector does not change.
            direction.Normalize();
            foreach (ActorImpl actor in live_actor_list_)
            {
                if ((ActorType.All != actor_type) && (actor_type != actor.actorType))
                {
                    continue;
                }

                var dir = Vector3.Normalize(actor.position - position);
                // Vector3.Angle gives degrees from 0 to 180 between the search direction and the
                // direction to the actor, so angle acts as a half-width of a cone. With angle 45,
                // an actor 30 degrees off axis is kept and one exactly 45 degrees off is skipped.
                if (angle <= Vector3.Angle(direction, dir))
                {
                    continue;
                }

                var dis = Vector3.Distance(actor.position, position);
                // max starts at float.MaxValue and the test is strict, so among actors at equal
                // distance inside the cone the earliest one in the live list is kept. No distance
                // limit applies here.
                if (max <= dis)
                {
                    continue;
                }

                find_actor = actor;
                max = dis;
            }

            return find_actor;
        }

        //ランダムに生きているアクターを取得
        public Actor FindLiveActorByRandom(ActorType actor_type)
        {
            // Random.Range with ints never returns the upper bound. An empty candidate list gives 0,
            // so the result is null. Only live actors of actor_type are candidates; ActorType.All
            // matches any live actor.
            List<ActorImpl> actor_list = live_actor_list_.FindAll(v => (ActorType.All == actor_type) || (actor_type == v.actorType));
            int index = Random.Range(0, actor_list.Count);
            return (index < actor_list.Count) ? actor_list[index] : null;
        }

        //プレイヤーアクターを生成
        public PlayerActor CreatePlayerActor(int avatar_uid)
        {
            // The avatar's info comes from the account's avatar list. An unknown avatar_uid yields
            // null and nothing is created or registered.
            Common.AvatarInfo info = Common.AccountInfo<Common.AvatarInfoManager>.instance.GetAvatarInfoByUniqueID(avatar_uid);
            if (null == info)
            {
                return null;
            }

            // The avatar table's prefab is instantiated as a child of the game root object. This
            // needs Init to have run, because gameRootObject is null before that.
            var game_object = Object.Instantiate(info.avatarTableData.actorObject, gameRootObject.transform);
            if (null == game_object)
            {
                return null;
            }

            var actor = new PlayerActorImpl();
            // Each new actor takes the next ID from GenerateID. The same ID is the key for
            // actor_dict_.Add further down.
            actor.uniqueID = GenerateID();
            actor.avatarUID = avatar_uid;
            actor.actorObject = game_object.GetComponent<ActorObject>();
            // Every receive handler is attached before actor.Init(), so any event the actor raises
            // during its own Init is already forwarded to this manager's listeners.
            actor.onReceiveStateEvent += OnReceiveStateEventReceive;
            actor.onChangedAnimatorState += OnChangedAnimatorStateReceive;
            actor.onDamage += OnDamageReceive;
            actor.onConsumeMp += OnConsumeMpReceive;
            actor.onRecoveryHpRate += OnRecoveryHpRateReceive;
            actor.onRecoveryMpRate += OnRecoveryMpRateReceive;
            actor.onLived += OnLivedReceive;
            actor.onUnlived += OnUnlivedReceive;
            actor.onDestroy += OnDestroyReceive;
            actor.onTargeting += OnTargetingReceive;
            actor.onTriggerEvent += OnTriggerEventReceive;
            actor.onLevelUp += OnLevelUpReceive;
            actor.Init();

            //実装しているアクターの配列を登録
            List<ActorImpl> actor_list = null;
            // The Player list in actor_type_dict_ is created on first use. Later player actors are
            // appended to that same list.
            if (!actor_type_dict_.TryGetValue(ActorType.Player, out actor_list))
            {
                actor_list = new List<ActorImpl>();
                actor_type_dict_.Add(ActorType.Player, actor_list);
            }
            actor_list.Add(actor);

            //辞書と配列にアクターを登録
            actor_dict_.Add(actor.uniqueID, actor);
            actor_list_.Add(actor);

            // The new actor is registered but in neither the live nor the unlive list. It takes
            // part in MoveFrame and the searches only after MakeLiveActorByUniqueID is called.
            return actor;
        }

        //モンスターアクターを生成
        public MonsterActor CreateMonsterActor(int monster_id, int level)
        {
            // The monster is looked up in the game table by monster_id. A missing entry returns
            // null before anything is instantiated.
            Common.MonsterTableData monster_data = Common.GameTable<Common.MonsterTableDataManager>.instance.GetMonsterTableDataByID(monster_id);
            if (null == monster_data)
            {
                return null;
            }

            var game_object = Object.Instantiate(monster_data.actorObject, gameRootObject.transform);
            if (null == game_object)
            {
                return null;
            }

            var actor = new MonsterActorImpl();
            actor.uniqueID = GenerateID();
            actor.monsterID = monster_id;
            // The level comes from the caller and is stored as given. The monster's ID, prefab and
            // subscriptions follow the same steps as CreatePlayerActor.
            actor.level = level;
            actor.actorObject = game_object.GetComponent<ActorObject>();
            actor.onReceiveStateEvent += OnReceiveStateEventReceive;
            actor.onChangedAnimatorState += OnChangedAnimatorStateReceive;
            actor.onDamage += OnDamageReceive;
            actor.onConsumeMp += OnConsumeMpReceive;
            actor.onRecoveryHpRate += OnRecoveryHpRateReceive;
            actor.onRecoveryMpRate += OnRecoveryMpRateReceive;
            actor.onLived += OnLivedReceive;
            actor.onUnlived += OnUnlivedReceive;
            actor.onDestroy += OnDestroyReceive;
            actor.onTargeting += OnTargetingReceive;
            actor.onTriggerEvent += OnTriggerEventReceive;
            actor.Init();

            //実装しているアクターの配列を登録
            List<ActorImpl> actor_list = null;
            // Monster actors are filed under ActorType.Monster, in a list created the first time a
            // monster is made.
            if (!actor_type_dict_.TryGetValue(ActorType.Monster, out actor_list))
            {
                actor_list = new List<ActorImpl>();
                actor_type_dict_.Add(ActorType.Monster, actor_list);
            }
            actor_list.Add(actor);

            //辞書と配列にアクターを登録
            actor_dict_.Add(actor.uniqueID, actor);
            actor_list_.Add(actor);

            return actor;
        }

        //アクター全解放
        public void DestroyAll()
        {
            // The teardown matches UnInit: each actor leaves the live state, runs UnInit and has
            // its handlers detached. Then its object is destroyed and every collection is cleared.
            // The handlers detached here are the ones listed below.
            foreach (ActorImpl actor in actor_list_)
            {
                actor.UnInitLiveActor();
                actor.UnInit();
                actor.onReceiveStateEvent -= OnReceiveStateEventReceive;
                actor.onChangedAnimatorState -= OnChangedAnimatorStateReceive;
                actor.onDamage -= OnDamageReceive;
                actor.onConsumeMp -= OnConsumeMpReceive;
                actor.onLived -= OnLivedReceive;
                actor.onUnlived -= OnUnlivedReceive;
                actor.onDestroy -= OnDestroyReceive;
                actor.onTargeting -= OnTargetingReceive;
                actor.onTriggerEvent -= OnTriggerEventReceive;

                if (null != actor.actorObject)
                {
                    Object.Destroy(actor.actorObject.gameObject);
                    actor.actorObject = null;
                }
            }

            //格納しているデータを消去する
            actor_list_.Clear();
            actor_dict_.Clear();
            actor_type_dict_.Clear();
            live_actor_list_.Clear();
            unlive_actor_list_.Clear();
        }


        //------------------------------------
        //  イベント発行
        //------------------------------------
        //アクターの状態が変化した時の通知先
        public delegate void OnReceiveStateEvent(Actor actor, ActorStateEventType event_type);
        /// <summary>
        /// The events in this block are re-raised by the matching receive handlers below with the
        /// same arguments. A subscriber here hears from every actor created by this manager.
        /// </summary>
        public event OnReceiveStateEvent onReceiveStateEvent;

        //AnimatorControllerの状態が変化した時の通知先
        public delegate void OnChangedAnimatorState(Actor actor, int name_hash);
        public event OnChangedAnimatorState onChangedAnimatorState;

        //アクターがダメージを受けた時の通知先
        public delegate void OnDamage(Actor actor, ActorDamageType damage_type, double damage);
        public event OnDamage onDamage;

        //アクターがMPを消費した時の通知先
        public delegate void OnConsumeMp(Actor actor, int value);
        public event OnConsumeMp onConsumeMp;

        //アクターがHPを回復した時の通知先
        public delegate void OnRecoveryHp(Actor actor, int value);
        /// <summary>
        /// Filled by OnRecoveryHpRateReceive, which actors call through their onRecoveryHpRate
        /// event.
        /// </summary>
        public event OnRecoveryHp onRecoveryHp;

        //アクターがMPを回復した時の通知先
        public delegate void OnRecoveryMp(Actor actor, int value);
        public event OnRecoveryMp onRecoveryMp;

        //アクターが生存状態になった時の通知先
        public delegate void OnLived(Actor actor);
        public event OnLived onLived;

        //アクターが死亡した時の通知先
        public delegate void OnUnlived(Actor actor);
        public event OnUnlived onUnlived;

        //アクターが削除された時の通知先
        public delegate void OnDestory(Actor actor);
        public event OnDestory onDestroy;

        //アクターが他のアクターをターゲットした時の通知先
        public delegate void OnTargeting(Actor actor, Actor target);
        public event OnTargeting onTargeting;

        //アクターのトリガーイベントが発生した時の通知先
        public delegate void OnTriggerEvent(Actor actor, Collider collider);
        public event OnTriggerEvent onTriggerEvent;

        //プレイヤーキャラクターがレベルアップした時の通知先
        public delegate void OnPlayerLevelUp(PlayerActor actor, int prev_level);
        public event OnPlayerLevelUp onPlayerLevelUp;


        //------------------------------------
        //  各種受信ハンドラ
        //------------------------------------
        //アクターの状態が変化した時に受け取る
        private void OnReceiveStateEventReceive(Actor actor, ActorStateEventType event_type)
        {
            // The null check skips the call when nobody has subscribed, because invoking a null
            // event delegate would throw NullReferenceException.
            if (null != onReceiveStateEvent)
            {
                onReceiveStateEvent(actor, event_type);
            }
        }

        //アクターのAnimatorControllerのノードが変更された時に受け取る
        private void OnChangedAnimatorStateReceive(Actor actor, int name_hash)
        {
            if (null != onChangedAnimatorState)
            {
                onChangedAnimatorState(actor, name_hash);
            }
        }

        //アクターがダメージを受けた時に受け取る
        private void OnDamageReceive(Actor actor, ActorDamageType damage_type, double damage)
        {
            if (null != onDamage)
            {
                onDamage(actor, damage_type, damage);
            }
        }

        //アクターがMPを消費した時に受け取る
        private void OnConsumeMpReceive(Actor actor, int value)
        {
            if (null != onConsumeMp)
            {
                onConsumeMp(actor, value);
            }
        }

        //アクターがHPを回復した時に受け取る
        private void OnRecoveryHpRateReceive(Actor actor, int value)
        {
            // The actor's onRecoveryHpRate is bridged to this manager's onRecoveryHp, and the
            // value is passed on unchanged.
            if (null != onRecoveryHp)
            {
                onRecoveryHp(actor, value);
            }
        }

        //アクターがMPを回復した時に受け取る
        private void OnRecoveryMpRateReceive(Actor actor, int value)
        {
            if (null != onRecoveryMp)
            {
                onRecoveryMp(actor, value);
            }
        }

        //アクターが生存状態になった時に受け取る
        private void OnLivedReceive(Actor actor)
        {
            if (null != onLived)
            {
                onLived(actor);
            }
        }

        //アクターが死亡した時に受け取る
        private void OnUnlivedReceive(Actor actor)
        {
            //他のアクター達に死亡の事実を教えて、ターゲットを外すなどの処理をさせる
            foreach (ActorImpl other_actor in actor_list_)
            {
                // Every registered actor is told of the death through OnUnlivedActor, including
                // unlive actors and the dying actor itself. This happens before outside
                // subscribers get onUnlived.
                other_actor.OnUnlivedActor(actor);
            }
            
            // External listeners are notified only after all actors have handled the death.
            if (null != onUnlived)
            {
                onUnlived(actor);
            }
        }

        //アクターが削除された時に受け取る
        private void OnDestroyReceive(Actor actor)
        {
            if (null != onDestroy)
            {
                onDestroy(actor);
            }
        }

        //アクターが他のアクターをターゲットしたタイミングで受け取る
        private void OnTargetingReceive(Actor actor, Actor target)
        {
            if (null != onTargeting)
            {
                onTargeting(actor, target);
            }
        }

        //アクターのトリガーイベントが発生したタイミングで受け取る
        private void OnTriggerEventReceive(Actor actor, Collider collider)
        {
            if (null != onTriggerEvent)
            {
                onTriggerEvent(actor, collider);
            }
        }

        private void OnLevelUpReceive(PlayerActor actor, int prev_level)
        {
            if (null != onPlayerLevelUp)
            {
                onPlayerLevelUp(actor, prev_level);
            }
        }

        //------------------------------------
        //  ローカルで使われる関数
        //------------------------------------
        //IDを生成して返す
        private int GenerateID()
        {
            // The counter is pre-incremented, so IDs start at idCount + 1 and go up by one per
            // created actor.
            return ++id_count_;
        }


        //------------------------------------
        //  monobehaviour
        //------------------------------------
        private void Awake()
        {
            // Awake runs when Unity creates the component, before any Start, so instance is set
            // before Init is called on it.
            instance = this;
        }
    }
}
