/*
 * Creates, updates and recycles particle effects through a SpawnPool. CreateEffect looks up the
 * prefab by path and spawns it under a parent. It wraps the spawned object in an EffectImpl with a
 * new increasing ID and adds that to the live list. MoveFrame updates every live effect, then
 * drops those flagged destroyable, uninitialising them and returning their objects to the pool.
 * DestroyEffect only sets the flag, so the removal itself happens on the next MoveFrame. Init must
 * run before any effect is created without a parent, because it finds the GameRoot-tagged object
 * used as the default parent.
 */
using UnityEngine;
using System.Collections.Generic;
using PathologicalGames;

namespace InGame {
    public class EffectManager : MonoBehaviour {
		public static EffectManager instance = null;

        /// <summary>
        /// エフェクト通し番号
        /// </summary>
		private int id_count_ = 0;

        /// <summary>
        /// ゲームルートオブジェクト
        /// </summary>
        private GameObject game_root_object_ = null;

        /// <summary>
        /// プール
        /// </summary>
        [SerializeField] private SpawnPool spawn_pool_ = null;

        /// <summary>
        /// 生き残っているエフェクトリスト
        /// </summary>
        private List<EffectImpl> live_effect_list_ = new List<EffectImpl>();

        #region 公開メソッド

        /// <summary>
        /// 初期化
        /// </summary>
        public void Init() {
            game_root_object_ = GameObject.FindGameObjectWithTag("GameRoot");
        }

        /// <summary>
        /// 解放
        /// </summary>
        public void UnInit() {
            foreach(var effect in live_effect_list_) {
                effect.UnInit();
            }

            // Each wrapper has already stopped its particle system and detached its stop handler
            // before the list is emptied.
            live_effect_list_.Clear();
        }

        /// <summary>
        /// フレーム移動
        /// </summary>
        public void MoveFrame() {
            foreach(var effect in live_effect_list_) {
                effect.MoveFrame();
            }

            // 消していいエフェクトをリストから外す
            live_effect_list_.RemoveAll(
                (v) => {
                    if(v.isDestoryable) {
                        v.UnInit();

                        DespawnEffectObject(v.effectObject);
                        v.effectObject = null;

                        return true;
                    }

                    return false;
                }
            );
        }

		/// <summary>
		/// 生存しているエフェクトの数を返す
		/// </summary>
		/// <returns>エフェクトの数</returns>
		public int GetCountOfLiveEffect() {
			return live_effect_list_.Count;
		}

		/// <summary>
		/// 生存しているエフェクトをインデックスから返す
		/// </summary>
		/// <param name="index">返して欲しいエフェクトのインデックス番号</param>
		/// <returns>エフェクトの返信</returns>
		public Effect GetLiveEffectByIndex(int index) {
			// An index at or past Count returns null instead of throwing.
			if(index < live_effect_list_.Count) {
				return live_effect_list_[index];
			}
			
			return null;
		}

		/// <summary>
		/// 生存しているエフェクトを機体の情報から返す
		/// </summary>
		/// <param name="actor">返して欲しいエフェクトの持ち主</param>
		/// <returns>エフェクトの返信</returns>
		public Effect GetLiveEffectByActor(Actor actor) {
			// Returns the first live effect whose owner has the same uniqueID as actor, comparing
			// IDs rather than references.
			return live_effect_list_.Find((v) => { return v.owner.uniqueID == actor.uniqueID; });
		}

        /// <summary>
        /// エフェクト生成
        /// </summary>
		/// <param name="owner">エフェクトの持ち主</param>
        /// <param name="path">生成するエフェクトのパス</param>
        /// <param name="parent">親になるTransform</param>
        /// <param name="position">生成座標</param>
        /// <param name="rotation">生成回転</param>
        /// <param name="life_time">生存時間</param>
        public Effect CreateEffect(Actor owner, string path, Transform parent, Vector3 position, Quaternion rotation, float life_time) {            
			var effect_object = Common.GameAssetData<Common.EffectObjectAssetData>.instance.GetEffectObjectByPath(path);
            if(null == effect_object) {
                return null;
            }

            // With no parent, position and rotation are treated as offsets in the owner's space
            // and are then applied relative to the game root. For example, an owner at (10,0,0)
            // turned 90 degrees about Y, with position (0,0,1), gives (11,0,0).
            if(null == parent) {
                position = owner.rotation * position + owner.position;
                rotation = owner.rotation * rotation;
                parent = game_root_object_.transform;
            }

            var effect = new EffectImpl();
            // Order matters here. effectObject must be set before position and rotation, which
            // write straight into its local transform, and before Init, which starts the
            // particles.
            effect.uniqueID         = GenerateID();
            effect.owner            = owner;
            effect.effectObject     = SpawnEffectObject(effect_object, parent);
            effect.position         = position;
            effect.rotation         = rotation;
            effect.lifeTime         = life_time;

            effect.Init();

            live_effect_list_.Add(effect);

            return effect;
        }

        /// <summary>
        /// エフェクト削除
        /// </summary>
        public bool DestroyEffect(int unique_id) {
			var effect = live_effect_list_.Find((v) => { return v.uniqueID == unique_id; });
            if(null == effect) {
                return false;
            }

            effect.isDestoryable = true;

            return true;
        }

        #endregion

        #region プライベート関数

        /// <summary>
        /// エフェクトオブジェクト生成
        /// </summary>
        private EffectObject SpawnEffectObject(GameObject effect_object, Transform parent) {
            if(null == effect_object) {
                return null;
            }

            var prefab = effect_object.GetComponent<EffectObject>();
            if(null == prefab) {
                return null;
            }

            // The pool places the instance under parent. The EffectObject component is then taken
            // from the spawned instance, not from the prefab.
            var spawn = spawn_pool_.Spawn(prefab.transform, parent);
            if(null == spawn) {
                return null;
            }

            return spawn.GetComponent<EffectObject>();
        }

        /// <summary>
        /// エフェクトオブジェクト削除
        /// </summary>
        private void DespawnEffectObject(EffectObject effect_object) {
            if(null == effect_object) {
                return;
            }

            // Despawned objects are reparented under the pool's own transform.
            spawn_pool_.Despawn(effect_object.transform, spawn_pool_.transform);
        }

        /// <summary>
        /// エフェクトIDの生成
        /// </summary>
        private int GenerateID() {
            // Pre-increment makes the first ID 1, so 0 is never handed out.
            return ++id_count_;
        }

        #endregion

        #region MonoBehaviour


        private void Awake() {
            instance = this;
        }

        #endregion
    }
}
