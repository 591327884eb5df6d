using System.Collections.Generic;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using InGame;
using UnityEngine;
using static Start.Structure;

namespace Start
{
	/// <summary>
	/// The PlayMaker graphs and Animator states of the battle (the data the prefabs held), in
	/// their plainest working form, made of the project's own actions.
	/// </summary>
	public static class InGameGraphs
	{
		/// <summary>The attack objects the controller graphs create.</summary>
		public static readonly string[] AttackPaths = { "Attack/Player_Melee", "Attack/Monster_Melee" };

		/// <summary>The effect objects the graphs create.</summary>
		public static readonly string[] EffectPaths = { "Effect/Hit" };

		// ---- small helpers ----

		static Wait Wait(float seconds)
		{
			return FsmGraph.New<Wait>(a => { a.time = seconds; });
		}

		/// <summary>The 0.6 s an attack or skill state of the actor lasts, then END.</summary>
		static Wait End()
		{
			return FsmGraph.New<Wait>(a => { a.time = 0.6f; a.finishEvent = Event("END"); });
		}

		static FsmEvent Event(string name)
		{
			return FsmEvent.GetFsmEvent(name);
		}

		/// <summary>A reward's pick-up: START_SEQ shows it for a moment, then calls OnFinishSeq.</summary>
		public static FsmGraph Reward()
		{
			return new FsmGraph()
				.State("Idle")
				.State("Seq", Wait(0.5f))
				.State("Finish", Call("OnFinishSeq"))
				.Transition("Seq", "FINISHED", "Finish")
				.Transition("Finish", "FINISHED", "Idle")
				.Global("START_SEQ", "Seq")
				.Global("STOP_SEQ", "Idle");
		}

		// ---- actors ----

		/// <summary>The skills' Animator states (the skill table's animator_state_name) by their triggers.</summary>
		static readonly KeyValuePair<ActorStateEventType, string>[] SkillStates =
		{
			Pair(ActorStateEventType.COMBO_ATTACK1, "ComboAttack1"),
			Pair(ActorStateEventType.COMBO_ATTACK2, "ComboAttack2"),
			Pair(ActorStateEventType.COMBO_ATTACK3, "ComboAttack3"),
			Pair(ActorStateEventType.DASH_ATTACK, "DashAttack"),
			Pair(ActorStateEventType.DODGE, "Dodge"),
			Pair(ActorStateEventType.DEFENCE, "Defence"),
			Pair(ActorStateEventType.COUNTER_ATTACK, "CounterAttack"),
			Pair(ActorStateEventType.STRONG_ATTACK, "StrongAttack"),
			Pair(ActorStateEventType.AREA_ATTACK, "AreaAttack"),
		};

		static KeyValuePair<ActorStateEventType, string> Pair(ActorStateEventType trigger, string state)
		{
			return new KeyValuePair<ActorStateEventType, string>(trigger, state);
		}

		/// <summary>
		/// The Animator: Idle first (looping), Move (looping), the attack, Damage and Die (once).
		/// Each state's ActorMecanimState sends the actor FSM the name of its state there. A
		/// monster attacks with "Attack". The player's attack is "Attack1" (its actor FSM state
		/// Attack1 allows the first combo); the combo skills' states lead to Attack2, Attack3 and
		/// Attack4 (the end of the chain), Dash Strike's to "DashAttack", Dodge's to "Dodge", Defence's
		/// to "Defence", the other skills to "Skill".
		/// A normal hit staggers only an idle or moving actor (one taken meanwhile is dropped on
		/// going back to Idle); a strong hit and death cut any state; STOP_MOVE ends a move.
		/// </summary>
		public static void Animator(Animator animator, bool player)
		{
			animator.AddState("Idle", MecanimState("Idle", ActorStateEventType.DAMAGE));
			animator.AddState("Move", MecanimState("Move", ActorStateEventType.STOP_MOVE));
			if (player)
			{
				animator.AddState("Attack1", 0.6f, false, MecanimState("Attack1"));
				foreach (var skill in SkillStates)
				{
					string state_event = "Skill";
					switch (skill.Key)
					{
						case ActorStateEventType.COMBO_ATTACK1: state_event = "Attack2"; break;
						case ActorStateEventType.COMBO_ATTACK2: state_event = "Attack3"; break;
						case ActorStateEventType.COMBO_ATTACK3: state_event = "Attack4"; break;
						case ActorStateEventType.DASH_ATTACK: state_event = "DashAttack"; break;
						case ActorStateEventType.DODGE: state_event = "Dodge"; break;
						case ActorStateEventType.DEFENCE: state_event = "Defence"; break;
					}
					animator.AddState(skill.Value, 0.6f, false, MecanimState(state_event, skill.Key));
					animator.AddTransition(skill.Key.ToString(), skill.Value);
				}
			}
			else
			{
				animator.AddState("Attack", 0.6f, false, MecanimState("Attack"));
			}
			animator.AddState("Damage", 0.4f, false, MecanimState("Damage"));
			animator.AddState("Die", 1.0f, false, MecanimState("Die"));

			animator.AddTransition(ActorStateEventType.STOP_MOVE.ToString(), "Idle", "Move");
			animator.AddTransition(ActorStateEventType.DAMAGE.ToString(), "Damage", "Idle", "Move");
			animator.AddTransition(ActorStateEventType.STRONG_DAMAGE.ToString(), "Damage");
			animator.AddTransition(ActorStateEventType.DIE.ToString(), "Die");
		}

		/// <summary>The behaviour of an Animator state: sends state_event to the actor FSM.</summary>
		static ActorMecanimState MecanimState(string state_event, params ActorStateEventType[] reset_triggers)
		{
			var state = ScriptableObject.CreateInstance<ActorMecanimState>();
			Structure.Set(state, "state_event_", state_event);
			Structure.Set(state, "reset_trigger_list_", new List<ActorStateEventType>(reset_triggers));
			return state;
		}

		static GetActorObjectFromGameObject Self()
		{
			return FsmGraph.New<GetActorObjectFromGameObject>(a => { a.storeActorObject = new FsmObject("self"); });
		}

		static ChangeActorState Enter(string actor, string state_name)
		{
			return FsmGraph.New<ChangeActorState>(a => { a.actorObject = new FsmObject(actor); a.stateName = state_name; });
		}

		static CreateAttack Hit(string attack_path, AttackType type, float delay)
		{
			return FsmGraph.New<CreateAttack>(a =>
			{
				a.actorObject = new FsmObject("self");
				a.attackObjectPath = attack_path;
				a.attackType = type;
				a.position = new Vector3(0, 0, 1.0f);
				a.delay = delay;
				a.lifeTime = 0.2f;
			});
		}

		static ActiveActorCondition Allow(ActorConditionFlags condition, float delay)
		{
			return FsmGraph.New<ActiveActorCondition>(a => { a.actorObject = new FsmObject("self"); a.conditionType = condition; a.delay = delay; });
		}

		/// <summary>
		/// The actor object's FSM: its states follow the Animator's (by the state events). An attack
		/// makes its attack object in front of the actor 0.2 s in, then the actor goes back to Idle
		/// (END); so does a hit; the death state kills the actor. The player's Attack1–3 allow the
		/// next combo from their hit on; DashAttack dashes to the target and hits once there. The
		/// player's Dodge keeps it invincible and Defence keeps it guarded while they last (0.6 s, no
		/// hit); a hit taken during Defence allows the counter attack until Defence ends.
		/// </summary>
		public static FsmGraph ActorObject(string attack_path, bool player)
		{
			var graph = new FsmGraph()
				.State("Idle")
				.State("Move")
				.State("Damage", Wait(0.4f))
				.State("BackToIdle", Self(), Enter("self", "Idle"))
				.State("Die", Self(), FsmGraph.New<KillActor>(a => { a.actorObject = new FsmObject("self"); }))
				.Transition("Damage", "FINISHED", "BackToIdle")
				.Global("Idle", "Idle")
				.Global("Move", "Move")
				.Global("Damage", "Damage")
				.Global("Die", "Die");

			var attacks = player
				? new[] { "Attack1", "Attack2", "Attack3", "Attack4", "Skill", "DashAttack" }
				: new[] { "Attack" };
			for (int i = 0; i < attacks.Length; ++i)
			{
				bool dash = "DashAttack" == attacks[i];
				var actions = new List<FsmStateAction> { Self() };
				if (player && i < 3)
					actions.Add(Allow((ActorConditionFlags)((int)ActorConditionFlags.ComboAttackable1 << i), 0.3f));
				if (dash)
					actions.Add(FsmGraph.New<DashToTarget>(a => { a.actorObject = new FsmObject("self"); }));
				actions.Add(Hit(attack_path, i >= 3 ? AttackType.Strong : AttackType.Normal, dash ? 0.45f : 0.2f));
				actions.Add(End());
				graph.State(attacks[i], actions.ToArray())
					.Transition(attacks[i], "END", "BackToIdle")
					.Global(attacks[i], attacks[i]);
			}
			if (player)
				graph.State("Dodge", Self(), Allow(ActorConditionFlags.Invincible, 0), End())
					.State("Defence", Self(), Allow(ActorConditionFlags.Defence, 0),
						FsmGraph.New<ActiveActorConditionOnDamage>(a => { a.actorObject = new FsmObject("self"); a.conditionType = ActorConditionFlags.CounterAttackable; }),
						End())
					.Transition("Dodge", "END", "BackToIdle")
					.Transition("Defence", "END", "BackToIdle")
					.Global("Dodge", "Dodge")
					.Global("Defence", "Defence");
			return graph;
		}

		/// <summary>
		/// The player's control: it takes the nearest live monster as its target, moves to it and
		/// attacks it ("Attack1", which the combo skills follow); the skill, potion and touch input
		/// reach the actor from the game page meanwhile. With no monster left it walks to the
		/// stage's end point (where the finish flag stands), and turns back if a monster shows up.
		/// </summary>
		public static FsmGraph PlayerController(float attack_range)
		{
			return Fight(ActorType.Monster, "Attack1", attack_range)
				.State("ToFinish",
					FsmGraph.New<GetStageEndSpawnPointGroupID>(a => { a.storeSpawnPointGroupID = new FsmInt("end_group"); }),
					FsmGraph.New<FindMapSpawnPoint>(a =>
					{
						a.actorType = ActorType.Player;
						a.groupID = new FsmInt("end_group");
						a.index = (int)ActorSpawnPointIndex.Player;
						a.storeTransform = new FsmObject("finish");
					}),
					FsmGraph.New<SetTargetTM>(a => { a.actorObject = new FsmObject("actor"); a.targetTM = new FsmObject("finish"); }),
					Enter("actor", "Move"),
					FsmGraph.New<MoveToTarget>(a => { a.actorObject = new FsmObject("actor"); }),
					FsmGraph.New<FindActor>(a =>
					{
						a.actorType = ActorType.Monster;
						a.findType = FindActor.FindType.Near;
						a.actorObject = new FsmObject("actor");
						a.storeTargetActorObject = new FsmObject("target");
						a.trueEvent = Event("FOUND");
						a.everyFrame = true;
					}))
				.Transition("ToFinish", "FOUND", "Target")
				.Transition("Find", "NONE", "ToFinish");
		}

		/// <summary>A monster's control: it fights the player; with none alive it looks again a moment later.</summary>
		public static FsmGraph MonsterController(float attack_range)
		{
			return Fight(ActorType.Player, "Attack", attack_range)
				.Transition("Find", "NONE", "Rest");
		}

		/// <summary>
		/// A fighter's control: on START_CONTROL it finds the nearest live actor of the other side,
		/// takes it as its target, moves to it until within attack_range, attacks, waits, and once
		/// its actor is back in Idle (a skill or a hit may hold it), again. "Find" sends NONE when
		/// nobody is left (the caller says where that leads). STOP_CONTROL stops it.
		/// </summary>
		static FsmGraph Fight(ActorType enemy, string attack_state, float attack_range)
		{
			return new FsmGraph()
				.State("Idle")
				.State("Init", FsmGraph.New<GetActorObjectFromController>(a => { a.storeActorObject = new FsmObject("actor"); }))
				.State("Find", FsmGraph.New<FindActor>(a =>
				{
					a.actorType = enemy;
					a.findType = FindActor.FindType.Near;
					a.actorObject = new FsmObject("actor");
					a.storeTargetActorObject = new FsmObject("target");
					a.trueEvent = Event("FOUND");
					a.falseEvent = Event("NONE");
				}))
				.State("Rest", Wait(0.5f))
				.State("Target", FsmGraph.New<SetTargetActor>(a =>
				{
					a.actorObject = new FsmObject("actor");
					a.targetActorObject = new FsmObject("target");
					a.trueEvent = Event("TARGET");
					a.falseEvent = Event("NONE");
				}))
				.State("Chase", Distance(attack_range, false))
				.State("Move", Enter("actor", "Move"), FsmGraph.New<MoveToTarget>(a => { a.actorObject = new FsmObject("actor"); }), Distance(attack_range, true))
				.State("Attack", FsmGraph.New<AttackToTarget>(a =>
				{
					a.actorObject = new FsmObject("actor");
					a.attackStateName = attack_state;
					a.idleStateName = "Idle";
					a.moveStateName = "Move";
				}))
				.State("Cooldown", Wait(1.0f))
				.State("Ready", FsmGraph.New<CheckChangedActorState>(a => { a.actorObject = new FsmObject("actor"); a.stateName = "Idle"; a.trueEvent = Event("IDLE"); }))
				.Transition("Init", "FINISHED", "Find")
				.Transition("Find", "FOUND", "Target")
				.Transition("Rest", "FINISHED", "Find")
				.Transition("Target", "TARGET", "Chase")
				.Transition("Target", "NONE", "Rest")
				.Transition("Chase", "NEAR", "Attack")
				.Transition("Chase", "FAR", "Move")
				.Transition("Chase", "NONE", "Find")
				.Transition("Move", "NEAR", "Attack")
				.Transition("Move", "NONE", "Find")
				.Transition("Attack", "FINISHED", "Cooldown")
				.Transition("Cooldown", "FINISHED", "Ready")
				.Transition("Ready", "IDLE", "Chase")
				.Global("START_CONTROL", "Init")
				.Global("RESTART_CONTROL", "Init")
				.Global("STOP_CONTROL", "Idle");
		}

		static CheckTargetDistance Distance(float range, bool every_frame)
		{
			return FsmGraph.New<CheckTargetDistance>(a =>
			{
				a.actorObject = new FsmObject("actor");
				a.distance = range;
				a.trueEvent = Event("NEAR");
				if (false == every_frame)
					a.falseEvent = Event("FAR");
				a.nonTargetEvent = Event("NONE");
				a.everyFrame = every_frame;
			});
		}
	}
}
