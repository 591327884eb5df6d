// Stands in for PlayMaker (HutongGames.PlayMaker.Fsm): the running state machine of one PlayMakerFSM.
// States enter and exit with their actions' OnEnter/OnExit, the active state's unfinished actions get
// OnUpdate every frame, FINISHED is sent once all of a state's actions have finished, and an event
// moves the FSM along the active state's transition of that name, else the global one.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace HutongGames.PlayMaker
{
	public class Fsm
	{
		private class State
		{
			public string name;
			public FsmStateAction[] actions;
			public Dictionary<string, string> transitions;
		}

		// A cycle of transitions taken without a frame in between is cut off after this many.
		private const int MaxTransitionsAtOnce = 1000;

		private readonly PlayMakerFSM owner_;
		private readonly FsmVariables variables_;
		private readonly List<string> event_log_ = new List<string>();
		private readonly List<FsmEvent> queued_events_ = new List<FsmEvent>();

		private FsmGraph graph_;
		private Dictionary<string, State> states_;
		private State active_;
		private bool started_;
		private bool running_actions_;
		private bool exiting_;
		private bool finished_sent_;
		private string next_state_;

		public Fsm(PlayMakerFSM owner, FsmVariables variables)
		{
			owner_ = owner;
			variables_ = variables ?? new FsmVariables();
		}

		public PlayMakerFSM Owner { get { return owner_; } }

		public GameObject GameObject { get { return null == owner_ ? null : owner_.gameObject; } }

		public string Name { get { return null == owner_ ? "FSM" : owner_.name; } }

		public FsmVariables Variables { get { return variables_; } }

		/// <summary>The active state's name; empty before the FSM has a graph and has started.</summary>
		public string ActiveStateName { get { return null == active_ ? string.Empty : active_.name; } }

		public bool Started { get { return started_; } }

		public FsmGraph Graph { get { return graph_; } }

		/// <summary>The name of every event sent to this FSM, in order (stand-in only).</summary>
		public List<string> EventLog { get { return event_log_; } }

		public GameObject GetOwnerDefaultTarget(FsmOwnerDefault ownerDefault)
		{
			if (null == ownerDefault || OwnerDefaultOption.UseOwner == ownerDefault.OwnerOption)
			{
				return GameObject;
			}
			return null == ownerDefault.GameObject ? null : ownerDefault.GameObject.Value;
		}

		public void Event(string eventName)
		{
			Event(FsmEvent.GetFsmEvent(eventName));
		}

		public void Event(FsmEventTarget eventTarget, FsmEvent fsmEvent)
		{
			if (null != eventTarget && FsmEventTarget.EventTarget.GameObject == eventTarget.target)
			{
				var go = GetOwnerDefaultTarget(eventTarget.gameObject);
				if (null != go)
				{
					foreach (var fsm in go.GetComponents<PlayMakerFSM>())
					{
						fsm.Fsm.Event(fsmEvent);
					}
				}
				return;
			}
			Event(fsmEvent);
		}

		public void Event(FsmEvent fsmEvent)
		{
			if (null == fsmEvent)
			{
				return;
			}
			event_log_.Add(fsmEvent.Name);

			if (null == graph_)
			{
				return;
			}
			if (null == active_)
			{
				// Not started yet: the event waits for the start state.
				queued_events_.Add(fsmEvent);
				return;
			}
			if (exiting_)
			{
				return;
			}

			// Sent from outside the actions: the transition happens before this returns.
			bool outside = !running_actions_;
			bool used = false;
			running_actions_ = true;
			try
			{
				foreach (var action in active_.actions)
				{
					if (action.Enabled && !action.Finished)
					{
						used |= action.Event(fsmEvent);
					}
				}
			}
			finally
			{
				running_actions_ = !outside;
			}

			// The first transition asked for wins; the actions after it in the state do not run.
			if (!used && null == next_state_)
			{
				next_state_ = FindTransition(fsmEvent.Name);
			}
			if (outside)
			{
				RunTransitions();
			}
		}

		/// <summary>Gives this FSM its graph; an FSM already started enters the start state now.</summary>
		internal void SetGraph(FsmGraph graph)
		{
			if (null != active_)
			{
				ExitActive();
				active_ = null;
			}
			graph_ = graph;
			states_ = null;
			if (null == graph_)
			{
				return;
			}

			states_ = new Dictionary<string, State>();
			foreach (var data in graph_.states)
			{
				var state = new State { name = data.name, transitions = data.transitions, actions = new FsmStateAction[data.actions.Length] };
				for (int i = 0; i < data.actions.Length; ++i)
				{
					state.actions[i] = BindAction(data.actions[i]);
				}
				states_.Add(state.name, state);
			}

			if (started_)
			{
				EnterStart();
			}
		}

		internal void Start()
		{
			if (started_)
			{
				return;
			}
			started_ = true;
			if (null != graph_)
			{
				EnterStart();
			}
		}

		internal void Update()
		{
			if (null == active_)
			{
				return;
			}
			var state = active_;
			running_actions_ = true;
			try
			{
				foreach (var action in state.actions)
				{
					if (action.Enabled && !action.Finished)
					{
						action.OnUpdate();
						if (null != next_state_ || active_ != state)
						{
							break;
						}
					}
				}
			}
			finally
			{
				running_actions_ = false;
			}
			CheckFinished();
			RunTransitions();
		}

		private void EnterStart()
		{
			if (null == graph_.startState)
			{
				return;
			}
			GoTo(graph_.startState);

			var queued = queued_events_.ToArray();
			queued_events_.Clear();
			foreach (var fsmEvent in queued)
			{
				// Already in the log: sent again without logging twice.
				event_log_.RemoveAt(event_log_.LastIndexOf(fsmEvent.Name));
				Event(fsmEvent);
			}
		}

		private string FindTransition(string eventName)
		{
			string to;
			if (null != active_ && active_.transitions.TryGetValue(eventName, out to))
			{
				return to;
			}
			if (graph_.globalTransitions.TryGetValue(eventName, out to))
			{
				return to;
			}
			return null;
		}

		private void GoTo(string stateName)
		{
			next_state_ = stateName;
			if (!running_actions_)
			{
				RunTransitions();
			}
		}

		private void RunTransitions()
		{
			int count = 0;
			while (null != next_state_)
			{
				if (++count > MaxTransitionsAtOnce)
				{
					Debug.LogError(string.Format("{0} : more than {1} transitions at once; stopped in state {2}", Name, MaxTransitionsAtOnce, ActiveStateName));
					next_state_ = null;
					return;
				}

				var next = states_[next_state_];
				next_state_ = null;

				if (null != active_)
				{
					ExitActive();
				}
				active_ = next;
				finished_sent_ = false;

				running_actions_ = true;
				try
				{
					foreach (var action in next.actions)
					{
						action.Finished = false;
					}
					foreach (var action in next.actions)
					{
						if (action.Enabled)
						{
							action.OnEnter();
							if (null != next_state_)
							{
								break;
							}
						}
					}
				}
				finally
				{
					running_actions_ = false;
				}
				CheckFinished();
			}
		}

		private void ExitActive()
		{
			exiting_ = true;
			try
			{
				foreach (var action in active_.actions)
				{
					if (action.Enabled)
					{
						action.OnExit();
					}
				}
			}
			finally
			{
				exiting_ = false;
			}
		}

		private void CheckFinished()
		{
			if (null != next_state_ || null == active_ || finished_sent_)
			{
				return;
			}
			foreach (var action in active_.actions)
			{
				if (action.Enabled && !action.Finished)
				{
					return;
				}
			}
			finished_sent_ = true;
			event_log_.Add(FsmEvent.Finished.Name);
			var to = FindTransition(FsmEvent.Finished.Name);
			if (null != to)
			{
				next_state_ = to;
			}
		}

		/// <summary>
		/// This FSM's own copy of a graph action: variable fields naming a variable share the FSM
		/// variable of that name, null ones become None, the others are copied.
		/// </summary>
		private FsmStateAction BindAction(FsmStateAction template)
		{
			var action = template.CloneAction();
			action.Fsm = this;
			action.Finished = false;
			for (var type = action.GetType(); null != type && typeof(FsmStateAction) != type; type = type.BaseType)
			{
				foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (typeof(NamedVariable).IsAssignableFrom(field.FieldType))
					{
						field.SetValue(action, BindVariable((NamedVariable)field.GetValue(action), field.FieldType));
					}
					else if (typeof(FsmOwnerDefault) == field.FieldType)
					{
						var value = (FsmOwnerDefault)field.GetValue(action);
						var copy = new FsmOwnerDefault();
						if (null != value)
						{
							copy.OwnerOption = value.OwnerOption;
							copy.GameObject = (FsmGameObject)BindVariable(value.GameObject, typeof(FsmGameObject));
						}
						field.SetValue(action, copy);
					}
				}
			}
			return action;
		}

		private NamedVariable BindVariable(NamedVariable value, Type type)
		{
			if (null == value)
			{
				if (type.IsAbstract)
				{
					return null;
				}
				var none = (NamedVariable)Activator.CreateInstance(type);
				none.UseVariable = true;
				return none;
			}
			if (!string.IsNullOrEmpty(value.Name))
			{
				if (null == variables_.Find(value.Name))
				{
					// The first field naming a variable gives it its starting value.
					variables_.Add(value.Copy());
				}
				var shared = variables_.GetOrCreate(value.Name, value.GetType());
				if (null != shared)
				{
					return shared;
				}
			}
			return value.Copy();
		}
	}
}
