/*
 * Prepares a stage before play in the in-game rule state machine. On enter it reads the selected
 * dungeon and stage, switches to tutorial mode for tutorial dungeons, shows the stage notice or
 * starts the tutorial, and launches a coroutine. That coroutine waits for the stage's sub-scene to
 * load, then creates the player and monsters. It also places the finish flag, activates the
 * player's properties, and binds the player to the skill, combo, potion, record and targeting
 * systems. Only then does it set next_state_, which StateMoveFrame polls to move on to
 * TutorialPlay or Play.
 */
using System.Collections;
using System.Collections.Generic;
using Utility;
using Common;

namespace InGame.Rule
{
    public class ReadyState : State<ReadyState>
    {
        /// <summary>
        /// Cached in StateEnter and read by the coroutine's helpers. The selected dungeon must
        /// exist, since selectedStageInfo is read from it right away.
        /// </summary>
        DungeonInfo dungeon_info_;

        StageInfo stage_info_;

        /// <summary>
        /// Set only at the end of DoReady and cleared in StateLeave. The transition therefore
        /// cannot fire before loading and spawning finish, and each entry starts over.
        /// </summary>
        bool next_state_ = false;

        public override int Type { get { return (int)InGameRuleFSMType.Ready; } }

        public override void StateActive()
        {
        }

        public override void StateEnter()
        {
            dungeon_info_ = AccountInfo<DungeonInfoManager>.instance.GetSelectedDungeonInfoBySelectedType();

            stage_info_ = dungeon_info_.selectedStageInfo;

            // This state only ever sets the tutorial flag, never clears it. For a non-tutorial
            // dungeon the flag keeps whatever value it already had.
            if (dungeon_info_.dungeonType == DungeonType.Tutorial)
            {
                InGameRule.instance.isTutorialMode = true;
            }

            if (!InGameRule.instance.isTutorialMode)
            {
                UI.StageNoticeUI.instance.Show();
            }
            else
            {
                TutorialSystem.instance.StartTutorial();
            }

            // Loading is asynchronous: StateEnter returns at once, and StateMoveFrame waits for
            // next_state_.
            StartCoroutine(DoReady());
        }

        public override void StateLeave()
        {
            // Mirrors StateEnter, where the notice is shown only outside tutorial mode.
            if (!InGameRule.instance.isTutorialMode)
            {
                UI.StageNoticeUI.instance.Hide();
            }

            next_state_ = false;
        }

        public override void StateMoveFrame()
        {
            // While next_state_ stays true, SetNextState is requested every frame until the
            // machine leaves and StateLeave clears the flag.
            if (next_state_)
            {
                if (InGameRule.instance.isTutorialMode)
                {
                    InGameRule.instance.SetNextState(InGameRuleFSMType.TutorialPlay);
                }
                else
                {
                    InGameRule.instance.SetNextState(InGameRuleFSMType.Play);
                }
            }
        }

        IEnumerator DoReady()
        {
            // Actors are created only after the sub-scene load has completed.
            yield return StartCoroutine(DoLoadStage());

            CreatePlayerActor();
            CreateMonsterActor();

            // StandFinishFlag and ActiveProperty look up the selected dungeon again rather than
            // using the cached fields.
            StandFinishFlag();

            ActiveProperty();

            // Each system is bound to the focus actor set by CreatePlayerActor, so player creation
            // must come before these calls.
            SkillSystem.instance.SetOwnerActor(ActorManager.instance.focusActor);
            ComboSystem.instance.SetOwnerActor(ActorManager.instance.focusActor);
            PotionSystem.instance.SetOwnerActor(ActorManager.instance.focusActor);
            PlayRecordSystem.instance.SetOwnerActor(ActorManager.instance.focusActor);
            ActorTargetingSystem.instance.SetOwnerActor(ActorManager.instance.focusActor);

            next_state_ = true;
        }

        IEnumerator DoLoadStage()
        {
            // Captured by the callback below, and the loop polls it once per frame.
            bool wait = true;

            // The handler is assigned, not added, so it replaces any earlier onChangedSubScene
            // handler. It activates the loaded scene and releases the wait.
            SceneManager.instance.onChangedSubScene = (string scene_name) => {
                SceneManager.instance.ActiveSceneByName(scene_name);
                wait = false;
            };

            // The handler is set before this call, so a completion reported during the call is
            // still caught.
            SceneManager.instance.ChangeSubScene(stage_info_.stageData.sceneName);

            // If the callback never fires, this coroutine never finishes and the state never
            // advances.
            while (wait)
            {
                yield return null;
            }
        }

        void CreatePlayerActor()
        {
            AvatarInfo avatar_info = null;

            // In tutorial mode, a fresh avatar is built from the tutorial dungeon data and given
            // its configured experience. dungeon_info_ must be a TutorialDungeonInfo here, because
            // the as cast yields null otherwise.
            if (InGameRule.instance.isTutorialMode)
            {
                TutorialDungeonInfo tutorial_dungeon = dungeon_info_ as TutorialDungeonInfo;
                avatar_info = Common.AccountInfo<Common.AvatarInfoManager>.instance.CreateAvatarInfo(tutorial_dungeon.tutorialDungeonData.avatarID);
                Common.AccountInfo<Common.AvatarInfoManager>.instance.ExpUpByUID(avatar_info.uniqueID, tutorial_dungeon.tutorialDungeonData.avatarExp);
            }
            else
            {
                avatar_info = Common.AccountInfo<Common.AvatarInfoManager>.instance.selectedAvatarInfo;
            }

            PlayerActor player_actor = ActorManager.instance.CreatePlayerActor(avatar_info.uniqueID);

            // The player becomes the focus actor, which the later system bindings and
            // ActiveProperty read.
            ActorManager.instance.SetFocusActor(player_actor.uniqueID);

            ActorControllerManager.instance.CreateController(player_actor);

            // Placed at the Player index of the stage's start spawn group.
            ActorManager.instance.SetSpawnPoint(player_actor.uniqueID, stage_info_.startPlayerSpawnGroupID, (int)ActorSpawnPointIndex.Player);
        }

        void CreateMonsterActor()
        {
            // Each monster-list entry gets its own spawn group, counting up from Monster1, and
            // each id in an entry takes the next spawn index. Example: entries with three and two
            // ids use Monster1 indices 0 to 2, then Monster1+1 indices 0 to 1.
            int spawn_group_id = (int)ActorSpawnGroupID.Monster1;
            foreach (Tuple<int, List<int>> monster_data in stage_info_.GetMonsterDataList())
            {
                int spawn_index = 0;
               
                foreach (int monster_id in monster_data.Item2)
                {
                    // When IsInvalid reports true the monster is skipped, but its index is still
                    // consumed, so later monsters keep their slot positions.
                    if (!MapSpawnManager.instance.IsInvalid(ActorType.Monster, spawn_group_id, spawn_index))
                    {
                        MonsterActor monster_actor = ActorManager.instance.CreateMonsterActor(monster_id, monster_data.Item1);

                        ActorControllerManager.instance.CreateController(monster_actor);
                        ActorManager.instance.SetSpawnPoint(monster_actor.uniqueID, spawn_group_id, spawn_index);
                    }

                    ++spawn_index;
                }

                ++spawn_group_id;
            }
        }

        /// <summary>
        /// Puts the finish flag at the Player spawn point of the stage's end spawn group. A missing
        /// dungeon, stage or spawn point leaves the flag untouched.
        /// </summary>
        void StandFinishFlag()
        {
            DungeonInfo dungeon_info = AccountInfo<DungeonInfoManager>.instance.GetSelectedDungeonInfoBySelectedType();
            if (dungeon_info == null)
            {
                return;
            }

            StageInfo stage_info = dungeon_info.selectedStageInfo;
            if (stage_info == null)
            {
                return;
            }

            MapSpawnPoint spawn_point = MapSpawnManager.instance.GetSpawnPointByIndex(ActorType.Player, stage_info.endPlayerSpawnGroupID, (int)ActorSpawnPointIndex.Player);
            if (null != spawn_point)
            {
                // MapSpawnPoint is converted to a position and a rotation through explicit casts.
                FinishFlagObject.instance.SetPosition((UnityEngine.Vector3)spawn_point);
                FinishFlagObject.instance.SetRotation((UnityEngine.Quaternion)spawn_point);
            }
        }

        /// <summary>
        /// Always and NonSkill properties are activated on every run. A third set follows the
        /// dungeon type, and Tutorial or any other type adds nothing more.
        /// </summary>
        void ActiveProperty()
        {
            DungeonInfo dungeon_info = Common.AccountInfo<Common.DungeonInfoManager>.instance.GetSelectedDungeonInfoBySelectedType();
            if (dungeon_info == null)
            {
                return;
            }

            PlayerActor player_actor = ActorManager.instance.focusActor;
            if (player_actor == null)
            {
                return;
            }

            player_actor.property.ActiveProperty(PropertyActiveType.Always);
            player_actor.property.ActiveProperty(PropertyActiveType.NonSkill);
            switch (dungeon_info.dungeonType)
            {
                case DungeonType.Normal: player_actor.property.ActiveProperty(PropertyActiveType.NormalDungeon); break;
                case DungeonType.Elite: player_actor.property.ActiveProperty(PropertyActiveType.EliteDungeon); break;
                case DungeonType.Daily: player_actor.property.ActiveProperty(PropertyActiveType.DailyDungeon); break;
                case DungeonType.Infinity: player_actor.property.ActiveProperty(PropertyActiveType.InfinityDungeon); break;
            }
        }
    }
}
