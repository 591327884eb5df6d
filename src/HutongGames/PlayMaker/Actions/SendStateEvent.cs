/*
 * Sends a state event to an actor after a delay and can wait for the actor's animator to reach a
 * named state. When recvResultEvent is set, OnChangedAnimatorState is subscribed to ActorManager
 * before the send. A matching state hash then fires trueEvent, while OnUpdate fires falseEvent
 * once resultTimeout seconds pass after the send. The field timer_ first counts the delay and then
 * the timeout. OnExit unsubscribes and clears this state.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using InGame;

namespace HutongGames.PlayMaker.Actions {

    [ActionCategory("EldeTec.Actor")]
    [Tooltip("Actor에 StateEvent를 보낸다.")]
    public class SendStateEvent : FsmStateAction {
        [RequiredField]
        [UIHint(UIHint.Variable)]
        [Tooltip("ActorObject 변수")]
        [ObjectType(typeof(InGame.ActorObject))]
        public FsmObject actorObject;

        [Tooltip("보낼 이벤트")]
        public ActorStateEventType eventType = ActorStateEventType.Unknown;

        [RequiredField]
        [Tooltip("대기 시간")]
        public FsmFloat delay;

        [Tooltip("결과 이벤트를 받는다.")]
        public FsmBool recvResultEvent = false;

        [Tooltip("결과 이벤트를 받을때 현재가 이미 그 상태인지 체크")]
        public FsmBool checkCurrentState = true;

        [Tooltip("기다릴 스테이드")]
        public FsmString stateName;

        [Tooltip("실패까지 기다리는 시간")]
        public FsmInt resultTimeout = 1;

        [ActionSection("Result Event")]

        [Tooltip("성공적으로 스테이트가 변경되었을 경우.")]
        public FsmEvent trueEvent;

        [Tooltip("스테이트 변경이 실패 하였을 경우.")]
        public FsmEvent falseEvent;

        private InGame.Actor actor_;

        /// <summary>
        /// Becomes true once the send has been tried. It stops OnUpdate from sending again and
        /// turns on the timeout check.
        /// </summary>
        private bool check_timeout_;

        private float timer_;

        public override void Reset() {
            actorObject = null;
            eventType = ActorStateEventType.Unknown;
            delay = null;
            stateName = string.Empty;
            recvResultEvent = false;
            resultTimeout = 1;
            trueEvent = null;
            falseEvent = null;
        }

        public override void OnEnter()
        {
            // Only a delay of zero or less sends on entry. On that path timer_ starts at zero, so
            // the timeout is counted from entry.
            if (0.0f >= delay.Value) {
                DoChangeActorState();

                check_timeout_ = true;

                if (false == recvResultEvent.Value) {
                    Finish();
                }
            }
        }

        public override void OnUpdate () 
        {
            timer_ += UnityEngine.Time.deltaTime;

            if (timer_ >= delay.Value && false == check_timeout_) {
                DoChangeActorState();

                if (false == recvResultEvent.Value) {
                    Finish();
                }

                check_timeout_ = true;

                // Resetting here makes the timeout count from the send. With delay 0.5 and
                // resultTimeout 1, falseEvent comes about 1.5 seconds after entry if no match
                // arrives.
                timer_ = 0.0f;
            }

            // timeout
            if (0 != resultTimeout.Value && true == check_timeout_ && timer_ >= resultTimeout.Value) {
                // Reached when resultTimeout is non-zero and that many seconds have passed since
                // the send. A resultTimeout of zero waits for the animator with no limit.
                if (null != falseEvent) {
                    Fsm.Event(FsmEventTarget.Self, falseEvent);
                }

                Finish();
            }
        }

        public override void OnExit () 
        {
            // Removing a handler that was never added has no effect on a C# event, so this is done
            // on every exit.
            ActorManager.instance.onChangedAnimatorState -= OnChangedAnimatorState;

            actor_ = null;

            check_timeout_ = false;
            timer_ = 0.0f;
        }

        private void DoChangeActorState() {
            InGame.ActorObject actor_object = actorObject.Value as InGame.ActorObject;
            if (null == actor_object) {
                LogError("null == actor_object");

                return;
            }

            actor_ = actor_object.owner;
            if (null == actor_) {
                LogError("null == actor");

                return;
            }

            // If the actor is already in the named state, trueEvent fires and the action ends
            // without sending anything.
            if (true == checkCurrentState.Value && true == actor_.IsActiveState(stateName.Value)) {
                if (null != trueEvent) {
                    Fsm.Event(FsmEventTarget.Self, trueEvent);
                }

                Finish();

                return;
            }

            if (true == recvResultEvent.Value) {
                // Subscribing before SendStateEvent lets a state change reported during that call
                // still reach the handler.
                ActorManager.instance.onChangedAnimatorState += OnChangedAnimatorState;
            }

            actor_.SendStateEvent(eventType);
        }

        private void OnChangedAnimatorState(InGame.Actor actor, int name_hash) {
            if (null == actor_ || actor_ != actor) {
                return;
            }

            // The animator reports states as hashes, so the wanted name is hashed with the same
            // function. Clearing actor_ makes later callbacks return early.
            if (Animator.StringToHash(stateName.Value) == name_hash) {
                actor_ = null;

                if (null != trueEvent) {
                    Fsm.Event(FsmEventTarget.Self, trueEvent);
                }

                Finish();
            }
        }
    }
}
