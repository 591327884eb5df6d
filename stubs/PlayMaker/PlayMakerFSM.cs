// Stands in for PlayMaker's PlayMakerFSM component: one FSM on a GameObject, with its named
// variables, the events sent to it and its active state. It starts (enters its graph's start state)
// with the component's Start and runs the active state every frame. The graph is given by code
// (SetGraph, stand-in only); an FSM without one keeps its variables and records the events sent to it.
using System.Collections.Generic;
using HutongGames.PlayMaker;
using UnityEngine;

public class PlayMakerFSM : MonoBehaviour
{
	// Serialized like PlayMaker's own FSM data: a copy made by Instantiate gets copies of the
	// variables and the same graph, and builds its own running FSM.
	[SerializeField]
	private FsmVariables variables_ = new FsmVariables();

	[SerializeField]
	private FsmGraph graph_;

	[System.NonSerialized]
	private Fsm fsm_;

	public Fsm Fsm { get { return GetFsm(); } }

	public FsmVariables FsmVariables { get { return GetFsm().Variables; } }

	public string ActiveStateName { get { return GetFsm().ActiveStateName; } }

	/// <summary>The name of every event sent to this FSM, in order (stand-in only).</summary>
	public List<string> ReceivedEvents { get { return GetFsm().EventLog; } }

	public void SendEvent(string eventName)
	{
		GetFsm().Event(eventName);
	}

	/// <summary>Gives this FSM its graph (stand-in only). An FSM that has already started enters
	/// the graph's start state at once.</summary>
	public void SetGraph(FsmGraph graph)
	{
		graph_ = graph;
		GetFsm().SetGraph(graph);
	}

	private void Start()
	{
		GetFsm().Start();
	}

	private void Update()
	{
		GetFsm().Update();
	}

	private Fsm GetFsm()
	{
		if (null == fsm_)
		{
			fsm_ = new Fsm(this, variables_);
			if (null != graph_)
			{
				fsm_.SetGraph(graph_);
			}
		}
		return fsm_;
	}
}
