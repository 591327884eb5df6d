/*
 * Runs the tutorial stage's play phase. On enter it resets the finish flag, points the
 * third-person camera at the player, subscribes to actor death and trigger events, and puts the
 * skill and potion systems into tutorial mode. It then revives every actor, fades in and starts
 * play recording. Play ends as a failure when the player dies, or as a clear when the player
 * touches a collider tagged Finish, which appears after the last monster dies. StateMoveFrame
 * moves to TutorialResult once isFinishGame is set, and StateLeave unsubscribes and hides the
 * finish point.
 */
using UnityEngine;
using Utility;
using Common;
using Common.UI;

namespace InGame.Rule
{
    public class TutorialPlayState : State<TutorialPlayState>
    {
        /// <summary>
        /// Assigned in the inspector, and the finish point methods do nothing while it is empty.
        /// </summary>
        [SerializeField]
        GameObject finish_object_;

        DungeonInfo dungeon_info_;

        StageInfo stage_info_;

        public override int Type { get { return (int)InGameRuleFSMType.TutorialPlay; } }

        public override void StateActive()
        {
        }

        public override void StateEnter()
        {
            dungeon_info_ = AccountInfo<DungeonInfoManager>.instance.GetSelectedDungeonInfoBySelectedType();

            stage_info_ = dungeon_info_.selectedStageInfo;

            // Reset on entry so a finish left from a previous run cannot end this one at once.
            InGameRule.instance.isFinishGame = false;

            ChangeRPGCamera();

            // Subscribed here and removed in StateLeave, so the handlers run only while this state
            // is active. Each enter must be paired with a leave, or a handler would run twice.
            ActorManager.instance.onUnlived += OnUnlivedActor;
            ActorManager.instance.onTriggerEvent += OnTriggerEventActor;

            SkillSystem.instance.SettingTutorialMode();
            PotionSystem.instance.SettingTutorialMode();

            MakeLiveActorAll();

            FadeInOutUI.Instance.PlayFadeIn(0.5f, () => {
                // Pause becomes available only once the fade-in completes.
                State<FSM.PlayState>.Instance.enablePause = true;
            });

            PlayRecordSystem.instance.StartPlay();
        }

        public override void StateLeave()
        {
            PlayRecordSystem.instance.StopPlay();

            ActorManager.instance.onUnlived -= OnUnlivedActor;
            ActorManager.instance.onTriggerEvent -= OnTriggerEventActor;

            HideFinishPoint();
        }

        public override void StateMoveFrame()
        {
            if (InGameRule.instance.isFinishGame)
            {
                InGameRule.instance.SetNextState(InGameRuleFSMType.TutorialResult);
            }
        }

        /// <summary>
        /// Moves the finish object to the Player spawn point of the end group and shows it. Nothing
        /// happens if the point or the object is missing.
        /// </summary>
        public void ShowFinishPoint()
        {
            MapSpawnPoint spawn_point = MapSpawnManager.instance.GetSpawnPointByIndex(ActorType.Player, stage_info_.endPlayerSpawnGroupID, (int)ActorSpawnPointIndex.Player);
            if (null != spawn_point)
            {
                if (null != finish_object_)
                {                   
                    finish_object_.transform.position = (Vector3)spawn_point;
                    finish_object_.transform.rotation = (Quaternion)spawn_point;
                    finish_object_.SetActive(true);
                }
            }
        }

        public void HideFinishPoint()
        {
            // The transform is reset only while the object is active in the hierarchy, so hiding
            // an already hidden object changes nothing.
            if (null != finish_object_ && finish_object_.activeInHierarchy)
            {
                finish_object_.transform.position = Vector3.zero;
                finish_object_.transform.rotation = Quaternion.identity;
                finish_object_.SetActive(false);
            }
        }

        void MakeLiveActorAll()
        {
            // Revives each actor by index, with the count read once before the loop.
            int count = ActorManager.instance.GetCountOfActor();
            for (int i = 0; i < count; i++)
            {
                Actor actor = ActorManager.instance.GetActorByIndex(i);
                ActorManager.instance.MakeLiveActorByUniqueID(actor.uniqueID);
            }
        }

        void ChangeRPGCamera()
        {
            ThirdPersonCameraController controller = CameraControllerManager.instance.GetThirdPersonCameraController();
            if (null != controller)
            {
                controller.SetTargetActor(ActorManager.instance.focusActor);
            }

            CameraControllerManager.instance.ChangeCameraControllerByType(CameraControllerType.ThirdPerson);
        }

        void OnUnlivedActor(Actor actor)
        {
            if (ActorManager.instance.focusActor == actor)
            {
                // Player death ends the tutorial as a failure, and the return skips the monster
                // handling.
                InGameRule.instance.isFinishGame = true;
                InGameRule.instance.isClear = false;
                return;
            }
            else if (actor.actorType == ActorType.Monster)
            {
                MonsterActor monster_actor = actor as MonsterActor;
                if (monster_actor == null)
                {
                    return;
                }

                // Each reward entry of the monster is dropped at the monster's position. Then the
                // kill quest and the kill-by-level quest each advance by one.
                for (int i = 0; i < monster_actor.GetCountOfRewardInfo(); ++i)
                {
                    MonsterRewardManager.instance.CreareMonsterReward(actor.uniqueID, monster_actor.GetRewardInfoByIndex(i), actor.position);
                }

                AccountInfo<QuestInfoManager>.instance.AchieveQuest(QuestType.KillMonster, monster_actor.monsterID, 1);
                AccountInfo<QuestInfoManager>.instance.AchieveQuest(QuestType.KillLevelMonster, actor.level, 1);

                // The finish point is shown once the last monster has died.
                if (!ActorManager.instance.HasLiveActorByType(ActorType.Monster))
                {
                    ShowFinishPoint();
                }
            }
        }

        void OnTriggerEventActor(Actor actor, Collider collider)
        {
            // Only the focus actor touching a Finish-tagged collider counts, and other actors or
            // tags are ignored.
            if (ActorManager.instance.focusActor == actor && collider.CompareTag("Finish"))
            {
                InGameRule.instance.isFinishGame = true;
                InGameRule.instance.isClear = true;

                FinishFlagObject.instance.PlayAnimation();
            }
        }
    }
}
