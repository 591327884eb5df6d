/*
 * Starts actor controllers through ActorControllerManager, once on entry. When the actorObject
 * variable is set, it picks that single actor by its owner's unique ID. When the variable is None,
 * actorType picks either all actors or only the actors of one type.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using InGame;

namespace HutongGames.PlayMaker.Actions {
    [ActionCategory("EldeTec.Actor")]
    [Tooltip("ActorControl�� �۵���Ų��.")]
    public class StartControl : FsmStateAction {
        [Tooltip("ActorType�� �´� Actor")]
        public ActorType actorType = ActorType.All;

        [Tooltip("ActorObject ���� Actor")]
        [ObjectType(typeof(InGame.ActorObject))]
        [UIHint(UIHint.Variable)]
        public FsmObject actorObject;

        public override void OnEnter()
        {
            // IsNone means no variable is assigned, which is not the same as holding null. An
            // assigned variable that holds null starts nothing.
            if (false == actorObject.IsNone) {
                StartControlByObject(actorObject.Value as InGame.ActorObject);
            }
            else {
                StartControlByType(actorType);
            }

            Finish();
        }

        public override void OnUpdate () 
        {
        }

        public override void OnExit () 
        {
        }

        private void StartControlByObject(InGame.ActorObject actor_object)
        {
            if (null == actor_object) {
                return;
            }

            ActorControllerManager.instance.StartControllerByActorUID(actor_object.owner.uniqueID);
        }
        private void StartControlByType(ActorType actor_type)
        {
            if (actor_type == ActorType.All) {
                ActorControllerManager.instance.StartControllerAll();
            }
            else {
                // Walks ActorManager's actors by index from 0 up to the count. It skips null
                // entries and starts each actor whose actorType matches.
                int max_of_actor = ActorManager.instance.GetCountOfActor();
                for (int i = 0; i < max_of_actor; ++i) {
                    InGame.Actor actor = ActorManager.instance.GetActorByIndex(i);

                    if(null != actor && actor.actorType == actor_type) {
                        ActorControllerManager.instance.StartControllerByActorUID(actor.uniqueID);
                    }
                }
            }
        }
    }
}
