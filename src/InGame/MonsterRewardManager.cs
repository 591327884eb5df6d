/*
 * Creates, ticks and collects the rewards dropped by monsters, and supplies their visual objects
 * from a PathologicalGames SpawnPool. CreareMonsterReward wires each MonsterRewardImpl to this
 * manager's spawn, despawn and gain handlers, starts its sequence and keeps it in reward_list_.
 * When a reward is granted or fails, the manager releases its pooled object and passes the result
 * on through its own events. Init must run before any reward is created, because spawned objects
 * are parented under the GameRoot-tagged object found there.
 */
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;

namespace InGame
{
    public class MonsterRewardManager : MonoBehaviour
    {
        public static MonsterRewardManager instance = null;
               
        [SerializeField]
        private SpawnPool spawn_pool_ = null;

        [SerializeField]
        private RewardObject reward_prefab_ = null;

        /// <summary>
        /// Rewards stay in this list after being granted or failing; only UnInit empties it.
        /// </summary>
        private List<MonsterRewardImpl> reward_list_ = new List<MonsterRewardImpl>();

        private GameObject game_root_object_ = null;
        public GameObject gameRootObject
        {
            get
            {
                return game_root_object_;
            }
        }

        public void Init()
        {
            game_root_object_ = GameObject.FindGameObjectWithTag("GameRoot");
        }

        public void UnInit()
        {
            foreach(MonsterRewardImpl reward in reward_list_)
            {
                reward.UnInit();
            }
            reward_list_.Clear();

            game_root_object_ = null;
        }

        public void MoveFrame()
        {
            // Granted rewards are skipped, because the gain handlers have already returned their
            // objects to the pool.
            foreach(MonsterRewardImpl reward in reward_list_)
            {
                if( !reward.isGained )
                {
                    reward.MoveFrame();
                }
            }
        }

        public MonsterReward CreareMonsterReward(int monster_uid , Common.RewardInfo info, Vector3 position)
        {
            MonsterRewardImpl monster_reward = new MonsterRewardImpl();
            monster_reward.monsterUID = monster_uid;
            monster_reward.rewardInfo = info;

            // The handlers are attached before Init, since Init calls onCreareRewardObject to get
            // the visual object.
            monster_reward.onCreareRewardObject += new MonsterRewardImpl.OnCreareRewardObject(SpawnRewardObject);
            monster_reward.onDestroyRewardObject += new MonsterRewardImpl.OnDestroyRewardObject(DespawnRewardObject);
            monster_reward.onSuccessGainItem += new MonsterRewardImpl.OnSuccessGainItem(OnSuccessGainItemReceive);
            monster_reward.onFailedGainItem += new MonsterRewardImpl.OnFailedGainItem(OnFailedGainItemReceive);

            monster_reward.Init();
            // For an Exp reward PlaySeq grants at once, so the gain events can fire before the
            // reward is added to the list and returned.
            monster_reward.PlaySeq(position);

            reward_list_.Add(monster_reward);
            return monster_reward;
        }

        public void GainMonsterRewardImmediateAll()
        {
            foreach(var monster_reward in reward_list_)
            {
                // Rewards that were already granted return early inside GainRewardItem, so a
                // second call grants nothing more.
                monster_reward.GainRewardImmediate();
            }
        }

        public delegate void OnSuccessGainItem(MonsterReward reward);
        public delegate void OnFailedGainItem(MonsterReward reward);

        public event OnSuccessGainItem onSuccessGainItem;
        public event OnFailedGainItem onFailedGainItem;

        private void OnSuccessGainItemReceive(MonsterRewardImpl reward)
        {
            // Only this handler is unhooked; the failure handler stays attached, but
            // GainRewardItem's guard keeps it from firing later.
            reward.onSuccessGainItem -= new MonsterRewardImpl.OnSuccessGainItem(OnSuccessGainItemReceive);
            // The pooled object is returned before listeners are told. A later UnInit of the
            // manager calls UnInit on the reward again, which passes a null object to
            // DespawnRewardObject, and that null is ignored there.
            reward.UnInit();

            if(onSuccessGainItem != null)
            {
                onSuccessGainItem(reward);
            }
        }

        private void OnFailedGainItemReceive(MonsterRewardImpl reward)
        {
            reward.onFailedGainItem -= new MonsterRewardImpl.OnFailedGainItem(OnFailedGainItemReceive);
            reward.UnInit();

            if(onFailedGainItem != null)
            {
                onFailedGainItem(reward);
            }
        }

        private RewardObject SpawnRewardObject()
        {
            // The prefab's RewardObject component supplies the transform handed to the pool, which
            // spawns a copy under the game root.
            RewardObject reward_object_ = reward_prefab_.GetComponent<RewardObject>();
            if( null == reward_object_ )
            {
                return null;
            }

            Transform obj = spawn_pool_.Spawn(reward_object_.transform, game_root_object_.transform);
            if( null == obj )
            {
                return null;
            }

            return obj.GetComponent<RewardObject>();
        }

        private void DespawnRewardObject(RewardObject reward_object)
        {
            if( null != reward_object )
            {
                // Despawned objects are parented back under the pool's own transform.
                spawn_pool_.Despawn(reward_object.transform, spawn_pool_.transform);
            }
        }

        private void Awake()
        {
            instance = this;
        }
    }
}
