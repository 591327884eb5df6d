using UnityEngine;
using System.Collections.Generic;

namespace InGame
{
    /// <summary>
    /// 공격 클래스들을 관리하는 매니져
    /// </summary>
    public class AttackManager : MonoBehaviour
    {
        /// <summary>
        /// Assigned in Awake; the last instance to wake wins.
        /// </summary>
        public static AttackManager instance = null;   //!< 인스턴스

        public delegate void OnCreateAttack(Attack attack);
        public delegate void OnHitAttack(Attack attack, Actor hit_actor, ActorDamageType type, float damage);

        /// <summary>
        /// These are plain delegate fields. Assigning with = replaces existing subscribers; use +=
        /// to add one.
        /// </summary>
        public OnCreateAttack onCreateAttack = null;    //!< 어택 생성 콜백
        public OnHitAttack onHitAttack = null;      //!< 어택 명중 콜백

        private List<AttackImpl> live_attack_list_ = new List<AttackImpl>();    //!< 공격 리스트

        /// <summary>
        /// Pre-incremented in GenerateID, so the first id is 1 and 0 is never issued.
        /// </summary>
        private int id_count_ = 0;                              //!< 공격의 고유 아이디

        [SerializeField]
        private PathologicalGames.SpawnPool spawn_pool_ = null;     //!< 오브젝트 풀

        /// <summary>
        /// Found in Init. CreateAttack with a null parent needs Init to have run first.
        /// </summary>
        private GameObject game_root_object_ = null;        //!< 돌아다니는 액터 오브젝트의 기준이 되는 부모

        /// <summary>
        /// 초기화
        /// </summary>
        public void Init()
        {
            game_root_object_ = GameObject.FindGameObjectWithTag("GameRoot");
        }

        /// <summary>
        /// 해제
        /// </summary>
        public void UnInit()
        {
            // UnInit runs before despawn, so the pooled object returns with its hit list and owner
            // already cleared.
            foreach(var v in live_attack_list_)
            {
                v.onHitTarget -= OnHitTarget;
                v.UnInit();
                DespawnAttackObject(v.attackObject);
                // Drops the reference so this AttackImpl no longer points at an object the pool
                // may hand to another attack.
                v.attackObject = null;
            }
            live_attack_list_.Clear();
        }
        
        /// <summary>
        /// 매프레임 호출 함수
        /// </summary>
        public void MoveFrame()
        {
            foreach(var v in live_attack_list_)
            {
                v.MoveFrame();
            }

            // Deferred removal after the update loop, for the same foreach reason as in the
            // controller manager. Requests from DestroyAttack take effect here.
            live_attack_list_.RemoveAll(v => 
            {
                if (v.isDestoryable)
                {
                    v.onHitTarget -= OnHitTarget;
                    v.UnInit();
                    DespawnAttackObject(v.attackObject);
                    v.attackObject = null;
                    return true;
                }
                return false;
            });
        }

        /// <summary>
        /// 현재 생성된 실행중인 공격 갯수
        /// <wiki>#스크립트_시스템.AttackManager.GetCountOfLiveAttack</wiki>
        /// </summary>
        /// <returns></returns>
        public int GetCountOfLiveAttack()
        {
            return live_attack_list_.Count;
        }

        /// <summary>
        /// 리스트 인덱스에 해당하는 공격 객체 정보
        /// <wiki>#스크립트_시스템.AttackManager.GetLiveAttackByIndex</wiki>
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public Attack GetLiveAttackByIndex(int index)
        {
            if(index < live_attack_list_.Count)
            {
                return live_attack_list_[index];
            }

            return null;
        }

        /// <summary>
        /// 액터의 정보로 출력중인 공격 객체를 검색합니다.
        /// <wiki>#스크립트_시스템.AttackManager.GetLiveAttackByActor</wiki>
        /// </summary>
        /// <param name="actor"></param>
        /// <returns></returns>
        public Attack GetLiveAttackByActor(Actor actor)
        {
            // The list stays in creation order, so this returns that actor's oldest live attack.
            return live_attack_list_.Find(v => v.owner.uniqueID == actor.uniqueID);
        }

        /// <summary>
        /// 어택정보를 이용해서 공격을 생성합니다.
        /// <wiki>#스크립트_시스템.AttackManager.CreateAttack</wiki>
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="path"></param>
        /// <returns></returns>
        public Attack CreateAttack(Actor owner, string path, AttackType attack_type, Transform parent, Vector3 position, Quaternion rotation, float life_time)
        {
            // An unknown path returns null before any id is consumed.
            var obj = Common.GameAssetData<Common.AttackObjectAssetData>.instance.GetAttackObjectByPath(path);
            if(null == obj)
            {
                return null;
            }

            // With no parent, the given position and rotation are relative to the owner. Example:
            // an owner at (10,0,0) yawed 90° with position (0,0,2) gives (12,0,0). These become
            // localPosition under GameRoot, so they equal world values only while GameRoot sits at
            // the origin unrotated.
            if (null == parent)
            {
                position = owner.rotation * position + owner.position;
                rotation = owner.rotation * rotation;
                parent = game_root_object_.transform;
            }

            var result = new AttackImpl();
            result.uniqueID = GenerateID();
            result.owner = owner;
            result.attackObject = SpawnAttackObject(obj, parent);
            result.attackType = attack_type;
            result.position = position;
            result.rotation = rotation;
            result.lifeTime = life_time;
            result.attackObject.name = string.Format("Attack {0}", owner.actorObject.name);
            result.onHitTarget += OnHitTarget;
            // All fields are set before Init, because Init passes this to the attack object and
            // records the owner's attack time.
            result.Init();

            // 공격 객체 리스트에 추가
            live_attack_list_.Add(result);

            // 콜백 호출
            if(onCreateAttack != null)
            {
                // Raised after the attack has been added, so the callback already sees it through
                // GetLiveAttackByIndex.
                onCreateAttack(result);
            }
            
            return result;
        }

        /// <summary>
        /// 동적 할당한 공격 객체를 없앤다.
        /// <wiki>#스크립트_시스템.AttackManager.DestroyAttack</wiki>
        /// </summary>
        /// <param name="unique_id"></param>
        public bool DestroyAttack(int unique_id)
        {
            var find_result = live_attack_list_.Find(v => v.uniqueID == unique_id);
            if(null == find_result)
            {
                return false;
            }

            // Only flags the attack; it is released on the next MoveFrame. Returns true even if it
            // was already flagged.
            find_result.isDestoryable = true;
            return true;
        }

        /// <summary>
        /// Pool에서 가져오기
        /// </summary>
        /// <param name="attack_object"></param>
        /// <returns></returns>
        private AttackObject SpawnAttackObject(GameObject attack_object, Transform parent)
        {
            if(null == attack_object)
            {
                return null;
            }

            // 공격 오브젝트 컴포넌트가 있는지 확인
            var com = attack_object.GetComponent<AttackObject>();
            if(null == com)
            {
                return null;
            }

            // 해당 Pool에서 오브젝트를 가져옵니다.
            var result = spawn_pool_.Spawn(com.transform, parent);
            if(null == result)
            {
                return null;
            }
            
            return result.GetComponent<AttackObject>();
        }

        /// <summary>
        /// Pool에서 관리하고 있는 오브젝트를 반납
        /// </summary>
        /// <param name="attack_object"></param>
        private void DespawnAttackObject(AttackObject attack_object)
        {
            if(null != attack_object)
            {
                // Returned to the pool under the pool's own transform.
                spawn_pool_.Despawn(attack_object.transform, spawn_pool_.transform);
            }
        }

        private void Collect()
        {
        }

        /// <summary>
        /// 명중 이벤트를 받습니다.
        /// </summary>
        /// <param name="attack"></param>
        /// <param name="hit_target"></param>
        /// <param name="type"></param>
        /// <param name="damage"></param>
        private void OnHitTarget(Attack attack, Actor hit_target, ActorDamageType type, float damage)
        {
            // onHitAttack 콜백 호출
            if(onHitAttack != null)
            {
                onHitAttack(attack, hit_target, type, damage);
            }
        }

        /// <summary>
        /// 아이디생성
        /// </summary>
        /// <returns></returns>
        private int GenerateID()
        {
            // Increments before returning. In the default unchecked context, after int.MaxValue
            // the ids wrap to negative values.
            return ++id_count_;
        }

        private void Awake()
        {
            instance = this;
        }
    }
}
