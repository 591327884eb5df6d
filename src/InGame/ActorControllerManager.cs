using UnityEngine;
using System.Collections.Generic;

namespace InGame
{
    /// <summary>
    /// 캐릭터 컨트롤러 매니져
    /// </summary>
    public class ActorControllerManager : MonoBehaviour
    {
        /// <summary>
        /// Assigned in Awake; each Awake overwrites it, so the last manager to wake is the one
        /// every caller reaches.
        /// </summary>
        public static ActorControllerManager instance = null;  //!< 인스턴스

        /// <summary>
        /// Keeps controllers in creation order for the per-frame update. Every add and remove also
        /// touches controller_dict_, so the two always hold the same controllers.
        /// </summary>
        private List<ActorControllerImpl> controller_list_ = new List<ActorControllerImpl>();   //!< 컨트롤러 리스트
        private Dictionary<int, ActorControllerImpl> controller_dict_ = new Dictionary<int, ActorControllerImpl>(); //!< 캐릭터 유니크 아이디로 컨트롤러를 참조하는 딕셔너리 자료구조
        
        /// <summary>
        /// 초기화
        /// </summary>
        public void Init()
        {
            // 로직에 필요한 콜백을 등록한다.
            ActorManager.instance.onUnlived += OnUnlived;
            // Unlived actors only stop being controlled. Destroyed actors are only flagged here;
            // the actual release waits for the next MoveFrame.
            ActorManager.instance.onDestroy += OnDestroyTarget;
        }

        /// <summary>
        /// 해제
        /// </summary>
        public void UnInit()
        {
            // 로직에 필요한 콜백을 등록 해제한다.
            ActorManager.instance.onUnlived -= OnUnlived;
            ActorManager.instance.onDestroy -= OnDestroyTarget;

            // Each controller is released before both collections are cleared.
            foreach (var v in controller_list_)
            {
                v.UnInit();
            }

            controller_list_.Clear();
            controller_dict_.Clear();
        }
        
        /// <summary>
        /// 매프레임 호출 함수
        /// </summary>
        public void MoveFrame()
        {
            foreach (var v in controller_list_)
            {
                v.MoveFrame();
            }

            // Removal runs after the update loop, because changing a List inside its foreach
            // throws InvalidOperationException. UnInit and the dictionary removal happen in the
            // same pass, so list and dictionary stay in step.
            controller_list_.RemoveAll(v =>
            {
                if(v.isDestroyable)
                {
                    v.UnInit();
                    controller_dict_.Remove(v.targetActorUID);
                    return true;
                }
                return false;
            });
        }

        /// <summary>
        /// 현재 생성된 액터가 컨트롤러를 몇 개 가지고 있는지 반환합니다.
        /// <wiki>#스크립트_시스템.ActorControllerManager.GetCountOfControllerList</wiki>
        /// </summary>
        /// <returns></returns>
        public int GetCountOfActorController()
        {
            return controller_list_.Count;
        }

        /// <summary>
        /// 해당 인덱스에 속한 컨트롤러를 넘겨줍니다.
        /// <wiki>#스크립트_시스템.ActorControllerManager.GetActorControllerByIndex</wiki>
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public ActorController GetActorControllerByIndex(int index)
        {
            // 리스트를 벗어난 인덱스일 경우 빈값을 넘겨준다.
            if(index < controller_list_.Count)
            {
                return controller_list_[index];
            }

            return null;
        }

        /// <summary>
        /// 액터 유니크 아이디로 컨트롤러를 검색합니다.
        /// <wiki>#스크립트_시스템.ActorControllerManager.GetActorControllerByActorUID</wiki>
        /// </summary>
        /// <param name="actor_uid"></param>
        /// <returns></returns>
        public ActorController GetActorControllerByActorUID(int actor_uid)
        {
            ActorControllerImpl result = null;
            // An unknown uid leaves result at its default null, so both paths return null on a
            // miss.
            if(controller_dict_.TryGetValue(actor_uid, out result))
            {
                return result;
            }

            return result;
        }

        /// <summary>
        /// 액터의 주소로 컨트롤러를 검색합니다.
        /// <wiki>#스크립트_시스템.ActorControllerManager.GetActorControllerByActor</wiki>
        /// </summary>
        /// <param name="actor"></param>
        /// <returns></returns>
        public ActorController GetActorControllerByActor(Actor actor)
        {
            // Linear search by object reference, unlike the uid lookups that go through the
            // dictionary.
            return controller_list_.Find(v => v.targetActor == actor);
        }

        /// <summary>
        /// 컨트롤러 활성화
        /// <wiki>#스크립트_시스템.ActorControllerManager.StartControllerByActorUID</wiki>
        /// </summary>
        /// <param name="actor_uid"></param>
        public void StartControllerByActorUID(int actor_uid)
        {
            ActorControllerImpl actor_controller = null;
            if (controller_dict_.TryGetValue(actor_uid, out actor_controller))
            {
                actor_controller.StartControl();
            }
        }

        /// <summary>
        /// 컨트롤러 모든 액터 활성화
        /// <wiki>#스크립트_시스템.ActorControllerManager.StartControllerAll</wiki>
        /// </summary>
        public void StartControllerAll()
        {
            foreach (var v in controller_list_)
            {
                v.StartControl();
            }
        }

        /// <summary>
        /// 컨트롤러 재활성화
        /// <wiki>#스크립트_시스템.ActorControllerManager.RestartControllerByActorUID</wiki>
        /// </summary>
        /// <param name="actor_uid"></param>
        public void RestartControllerByActorUID(int actor_uid)
        {
            ActorControllerImpl actor_controller = null;
            if (controller_dict_.TryGetValue(actor_uid, out actor_controller))
            {
                actor_controller.RestartControl();
            }
        }

        /// <summary>
        /// 컨트롤러 모든 액터 재활성화
        /// <wiki>#스크립트_시스템.ActorControllerManager.RestartControllerAll</wiki>
        /// </summary>
        public void RestartControllerAll()
        {
            foreach(var v in controller_list_)
            {
                v.RestartControl();
            }
        }

        /// <summary>
        /// 액터에 컨트롤러를 생성하셨는지 확인합니다.
        /// </summary>
        /// <param name="actor"></param>
        /// <returns></returns>
        public bool IsCreatedActorController(Actor actor)
        {
            return GetActorControllerByActor(actor) != null;
        }

        /// <summary>
        /// 컨트롤러 생성
        /// <wiki>#스크립트_시스템.ActorControllerManager.CreateController</wiki>
        /// </summary>
        /// <param name="actor"></param>
        /// <returns></returns>
        public ActorController CreateController(Actor actor)
        {
            if(actor == null)
            {
                return null;
            }

            // A second controller for the same actor is refused and null is returned. This also
            // keeps the Dictionary.Add below from throwing on that actor's uniqueID.
            if(IsCreatedActorController(actor))
            {
                return null;
            }

            ActorControllerImpl result = new ActorControllerImpl();
            result.targetActor = actor;
            result.Init(transform);

            controller_dict_.Add(actor.uniqueID, result);
            controller_list_.Add(result);

            return result;
        }

        /// <summary>
        /// 액터 유니크 아이디로 컨트롤러를 지웁니다.
        /// <wiki>#스크립터_시스템.ActorControllerManager.DestroyController</wiki>
        /// </summary>
        /// <param name="actor_uid"></param>
        public void DestroyController(int actor_uid)
        {
            ActorControllerImpl target = null;

            // An unknown uid is ignored without error.
            if(controller_dict_.TryGetValue(actor_uid, out target))
            {
                // Removes immediately. Calling this while MoveFrame is iterating controller_list_
                // would make that foreach throw; setting isDestroyable defers the removal instead.
                target.UnInit();

                controller_list_.Remove(target);
                controller_dict_.Remove(actor_uid);
            }
        }

        /// <summary>
        /// 모든 컨트롤러를 삭제합니다.
        /// <wiki>#스크립트_시스템.ActorControllerManager.DestoryAll</wiki>
        /// </summary>
        public void DestroyAll()
        {
            // Same release as UnInit, but the ActorManager callbacks stay subscribed.
            foreach(var v in controller_list_)
            {
                v.UnInit();
            }

            controller_list_.Clear();
            controller_dict_.Clear();
        }

        /// <summary>
        /// 명령을 중단할 액터를 받습니다.
        /// </summary>
        /// <param name="actor"></param>
        public void OnUnlived(Actor actor)
        {
            // 액터정보가 잘못된 값일 경우 명령을 종료합니다.
            if(actor == null)
            {
                return;
            }

            // 컨트롤러를 찾습니다.
            ActorControllerImpl controller = null;
            // Actors that have no controller are ignored.
            if(controller_dict_.TryGetValue(actor.uniqueID, out controller))
            {
                // 조작을 멈춥니다.
                controller.StopControl();
            }
        }

        /// <summary>
        /// 파괴될 액터를 받습니다.
        /// </summary>
        /// <param name="actor"></param>
        private void OnDestroyTarget(Actor actor)
        {
            // 액터정보가 잘못된 값일 경우 명령을 종료합니다.
            if (actor == null)
            {
                return;
            }

            // 컨트롤러를 찾습니다.
            ActorControllerImpl controller = null;
            // Only marks the controller. UnInit and removal from both collections happen in the
            // next MoveFrame.
            if (controller_dict_.TryGetValue(actor.uniqueID, out controller))
            {
                // 파괴 가능한 상태로 만든다.
                controller.isDestroyable = true;
            }
        }

        private void Awake()
        {
            // instance stays null until this Awake has run.
            instance = this;
        }
    }
}
