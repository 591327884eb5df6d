// Stands in for PlayMaker's FSM data (the graph PlayMaker's editor stores on a PlayMakerFSM):
// named states, each running its actions in order, transitions by event name, global transitions
// and a start state. Stand-in only: the graphs the prefabs held are given by code, e.g.
//   fsm.SetGraph(new FsmGraph()
//       .State("Idle")
//       .State("Open", FsmGraph.New<DelayEvent>(a => { a.delayTime = 1f; }))
//       .Transition("Idle", "OPEN_SEQ", "Open")
//       .Transition("Open", "FINISHED", "Idle")
//       .Global("CLOSE_SEQ", "Idle")
//       .Start("Idle"));
// An action field that names a variable (new FsmFloat("fade_time")) shares the FSM variable of that
// name; a field left null is None. One graph may be given to many FSMs: each gets its own copies of
// the actions. Like PlayMaker's FSM templates it is an asset (a ScriptableObject), so a copy of a
// PlayMakerFSM made by Instantiate keeps the same graph.
using System;
using System.Collections.Generic;

namespace HutongGames.PlayMaker
{
	public class FsmGraph : UnityEngine.ScriptableObject
	{
		internal class StateData
		{
			public string name;
			public FsmStateAction[] actions;
			public readonly Dictionary<string, string> transitions = new Dictionary<string, string>();
		}

		internal readonly List<StateData> states = new List<StateData>();
		internal readonly Dictionary<string, string> globalTransitions = new Dictionary<string, string>();
		internal string startState;

		/// <summary>Makes an action as PlayMaker's editor does: Reset() gives the defaults, then
		/// <paramref name="set"/> fills in the fields.</summary>
		public static T New<T>(Action<T> set = null) where T : FsmStateAction, new()
		{
			var action = new T();
			action.Reset();
			if (null != set)
			{
				set(action);
			}
			return action;
		}

		/// <summary>Adds a state running these actions in order. The first state added is the
		/// start state unless Start names another.</summary>
		public FsmGraph State(string name, params FsmStateAction[] actions)
		{
			if (null != Find(name))
			{
				throw new ArgumentException("state already in the graph: " + name);
			}
			states.Add(new StateData { name = name, actions = actions ?? new FsmStateAction[0] });
			if (null == startState)
			{
				startState = name;
			}
			return this;
		}

		public FsmGraph Transition(string from, string eventName, string to)
		{
			var state = Find(from);
			if (null == state || null == Find(to))
			{
				throw new ArgumentException(string.Format("no state {0} in the graph", null == state ? from : to));
			}
			state.transitions[eventName] = to;
			return this;
		}

		/// <summary>A transition taken from whatever state is active.</summary>
		public FsmGraph Global(string eventName, string to)
		{
			if (null == Find(to))
			{
				throw new ArgumentException("no state in the graph: " + to);
			}
			globalTransitions[eventName] = to;
			return this;
		}

		public FsmGraph Start(string name)
		{
			if (null == Find(name))
			{
				throw new ArgumentException("no state in the graph: " + name);
			}
			startState = name;
			return this;
		}

		internal StateData Find(string name)
		{
			return states.Find((s) => s.name == name);
		}
	}
}
