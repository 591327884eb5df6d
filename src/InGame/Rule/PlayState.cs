/*
 * Rule state for active play. On entry it loads the selected dungeon and stage, points the
 * third-person camera at the focus actor, revives every actor, starts their controllers and
 * subscribes to actor, potion, skill, attack and combo events. Those events feed quest progress
 * and kill records, spawn monster rewards and decide how the run ends: the focus actor dying ends
 * it as a loss, and touching the Finish-tagged object, shown once no live monster remains, ends it
 * as a clear. StateMoveFrame watches InGameRule.isFinishGame and switches to Result, and
 * StateLeave removes every subscription made in StateEnter and hides the finish point.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;

namespace InGame.Rule
{
    public class PlayState : Utility.State<PlayState>
    {
        /// <summary>
        /// Ties this state to the Play value, which InGameRule.SetNextState passes to the machine
        /// as an int.
        /// </summary>
        public override int Type
        {
            get
            {
                return (int)InGameRuleFSMType.Play;
            }
        }

        [SerializeField]
        private GameObject finish_object_ = null;

        /// <summary>
        /// Filled in StateEnter; ShowFinishPoint reads the stage's end spawn group from
        /// stage_info_.
        /// </summary>
        private Common.DungeonInfo dungeon_info_ = null;
        private Common.StageInfo stage_info_ = null;

        public override void StateActive()
        {
        }

        public override void StateEnter()
        {
            dungeon_info_ = Common.AccountInfo<Common.DungeonInfoManager>.instance.GetSelectedDungeonInfoBySelectedType();
            stage_info_ = dungeon_info_.selectedStageInfo;
            // Cleared on entry so a flag left over from an earlier run does not end this one on
            // the first StateMoveFrame.
            InGameRule.instance.isFinishGame = false;

            ChangeRPGCamera();

            // Each += here is matched by a -= in StateLeave. Delegates built from the same method
            // and target compare equal, so the removals take effect.
            ActorManager.instance.onTriggerEvent += new ActorManager.OnTriggerEvent(OnTriggerEventActor);
            ActorManager.instance.onUnlived += new ActorManager.OnUnlived(OnUnlivedActor);
            PotionSystem.instance.onExcute += new PotionSystem.OnExcute(OnExcutePotion);
            SkillSystem.instance.onExecuteSkill += new SkillSystem.OnExecuteSkill(OnExcuteSkill);
            AttackManager.instance.onHitAttack += new AttackManager.OnHitAttack(OnHitAttack);
            ComboSystem.instance.onNotifyCombo += new ComboSystem.OnNotifyCombo(OnNotifyCombo);

            // Actors are revived before their controllers start.
            MakeLiveActorAll();
            StartActorController();

			// Pausing is switched on only after the half-second fade-in completes, and it is set
			// on the separate InGame.FSM.PlayState.
			Common.UI.FadeInOutUI.Instance.PlayFadeIn (0.5f, () => {
                Utility.State<InGame.FSM.PlayState>.Instance.enablePause = true;
            });

            PlayRecordSystem.instance.StartPlay();
        }

        public override void StateLeave()
        {
            // Recording stops first, matching StartPlay as the last step of StateEnter.
            PlayRecordSystem.instance.StopPlay();

            PotionSystem.instance.onExcute -= new PotionSystem.OnExcute(OnExcutePotion);
            SkillSystem.instance.onExecuteSkill -= new SkillSystem.OnExecuteSkill(OnExcuteSkill);

            AttackManager.instance.onHitAttack -= new AttackManager.OnHitAttack(OnHitAttack);
            ComboSystem.instance.onNotifyCombo -= new ComboSystem.OnNotifyCombo(OnNotifyCombo);

            ActorManager.instance.onUnlived -= new ActorManager.OnUnlived(OnUnlivedActor);
            ActorManager.instance.onTriggerEvent -= new ActorManager.OnTriggerEvent(OnTriggerEventActor);

            HideFinishPoint();
        }

        public override void StateMoveFrame()
        {
            // The event handlers only set the flag; the move to Result is made here, on the state
            // machine's own tick.
            if( InGameRule.instance.isFinishGame )
            {
                InGameRule.instance.SetNextState(InGameRuleFSMType.Result);
            }
        }

		public void ShowFinishPoint()
		{
			// Uses the first spawn point, index 0, of the stage's end player spawn group; the
			// explicit casts take its position and rotation.
			MapSpawnPoint spawn_point = MapSpawnManager.instance.GetSpawnPointByIndex(ActorType.Player, stage_info_.endPlayerSpawnGroupID, 0);
			if( null != spawn_point && null != finish_object_)
			{
				finish_object_.transform.position = (Vector3)spawn_point;
				finish_object_.transform.rotation = (Quaternion)spawn_point;
				finish_object_.SetActive(true);
			}
		}

		public void HideFinishPoint()
		{
			// Only an active finish object is reset to the origin and hidden, so calling this when
			// it was never shown does nothing.
			if( null != finish_object_ && finish_object_.activeInHierarchy )
			{
				finish_object_.transform.position = Vector3.zero;
				finish_object_.transform.rotation = Quaternion.identity;
				finish_object_.SetActive(false);
			}
		}

        private void MakeLiveActorAll()
        {
            // Revives actors by unique ID, covering every actor ActorManager holds at this moment.
            int count = ActorManager.instance.GetCountOfActor();
            for (int i = 0; i < count; ++i)
            {
                Actor actor = ActorManager.instance.GetActorByIndex(i);
                ActorManager.instance.MakeLiveActorByUniqueID(actor.uniqueID);
            }
        }

        private void StartActorController()
        {
            ActorControllerManager.instance.StartControllerAll();
        }

        private void ChangeRPGCamera()
        {
            ThirdPersonCameraController controller = CameraControllerManager.instance.GetThirdPersonCameraController();
            if (controller != null)
            {
                // The camera targets the focus actor only when a third-person controller exists;
                // the camera type is switched either way.
                controller.SetTargetActor(ActorManager.instance.focusActor);
            }

            CameraControllerManager.instance.ChangeCameraControllerByType(CameraControllerType.ThirdPerson);
        }

        public void OnExcutePotion(Potion potion, int recovery)
        {
            // Potion types other than HP and MP add no quest progress.
            switch(potion.consumableType)
            {
            case Common.ConsumableItemType.HpPotion:
                Common.AccountInfo<Common.QuestInfoManager>.instance.AchieveQuest(Common.QuestType.UseHpPotion, 0, 1);
                break;

            case Common.ConsumableItemType.MpPotion:
                Common.AccountInfo<Common.QuestInfoManager>.instance.AchieveQuest(Common.QuestType.UseMpPotion, 0, 1);
                break;
            }
        }

        public void OnExcuteSkill(Skill skill)
        {
            // Progress is keyed by the skill's ID, one use at a time.
            Common.AccountInfo<Common.QuestInfoManager>.instance.AchieveQuest(Common.QuestType.UseSkill, skill.skillID, 1);
        }

        public void OnHitAttack(Attack attack, Actor hit_actor, ActorDamageType type, float damage)
        {
            if( null == attack || null == attack.owner )
            {
                return;
            }
         

            if( attack.owner.actorType == ActorType.Player )
            {
                // Only damage dealt by the player counts, and the float is cast to int, so a hit
                // of 12.9 adds 12.
                Common.AccountInfo<Common.QuestInfoManager>.instance.AchieveQuest(Common.QuestType.AttackMonster, 0, (int)damage);
            }
        }

        public void OnNotifyCombo(int count)
        {
            // Unlike the other calls, the combo count goes in the second argument, with 1 as the
            // third.
            Common.AccountInfo<Common.QuestInfoManager>.instance.AchieveQuest(Common.QuestType.Combo, count, 1);
        }

        private void OnUnlivedActor(Actor actor)
        {
            // The focus actor dying ends the run as a failure, and no rewards or kill records are
            // produced for it.
            if( ActorManager.instance.focusActor == actor )
            {
                InGameRule.instance.isFinishGame = true;
                InGameRule.instance.isClear = false;
                return;
            }
            else if( actor.actorType == ActorType.Monster )
            {
                MonsterActor monster_actor = actor as MonsterActor;
                if( null == monster_actor )
                {
                    return;
                }

				// One reward is created for each reward info, all at the monster's position and
				// tagged with its unique ID.
				for(int i = 0; i < monster_actor.GetCountOfRewardInfo(); ++i)
				{
               		MonsterRewardManager.instance.CreareMonsterReward(actor.uniqueID, monster_actor.GetRewardInfoByIndex(i), actor.position);
				}

                // Each kill advances three quests, keyed by monster ID, by level and by monster
                // type.
                Common.AccountInfo<Common.QuestInfoManager>.instance.AchieveQuest(Common.QuestType.KillMonster, monster_actor.monsterID, 1);
                Common.AccountInfo<Common.QuestInfoManager>.instance.AchieveQuest(Common.QuestType.KillLevelMonster, actor.level, 1);
                Common.AccountInfo<Common.QuestInfoManager>.instance.AchieveQuest(Common.QuestType.KillTypeMonster, (int)monster_actor.monsterType, 1);

                // Kill counts are recorded only for Normal, Elite and Boss monsters.
                if( Common.MonsterType.Normal == monster_actor.monsterType )
                {
                    Common.AccountInfo<Common.RecordInfoManager>.instance.Recording(Common.RecordType.NormalMonsterKillCount, 1, Common.RecordingOption.Accumulate);
                }
                else if( Common.MonsterType.Elite == monster_actor.monsterType )
                {
                    Common.AccountInfo<Common.RecordInfoManager>.instance.Recording(Common.RecordType.EliteMonsterKillCount, 1, Common.RecordingOption.Accumulate);
                }
                else if( Common.MonsterType.Boss == monster_actor.monsterType)
                {
                    Common.AccountInfo<Common.RecordInfoManager>.instance.Recording(Common.RecordType.BossMonsterKillCount, 1, Common.RecordingOption.Accumulate);
                }

                //마지막 남은 NPC Actor가 사망했을 경우.
                if( !ActorManager.instance.HasLiveActorByType(ActorType.Monster) )
                {
                    // This is checked after every monster death, so the finish point appears when
                    // the last live monster dies.
                    ShowFinishPoint();
                }
            }
        }

        private void OnTriggerEventActor(Actor actor, Collider collider)
        {
            // Only the focus actor touching a Finish-tagged collider clears the stage. isClear is
            // set true only here and false only when the focus actor dies.
            if( ActorManager.instance.focusActor == actor && collider.CompareTag("Finish"))
            {
                InGameRule.instance.isFinishGame = true;
                InGameRule.instance.isClear = true;
                FinishFlagObject.instance.PlayAnimation();
            }
        }
    }
}
