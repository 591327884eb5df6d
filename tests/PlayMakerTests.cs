/*
 * Builds small PlayMaker graphs and steps them on the engine loop, checking which state is active
 * or what a label shows. Two tests cover DelayEvent: when its target event arrives it is held and
 * the notify event follows the delay, and without it the state finishes at the delay. The third
 * checks that NGUISetLabelValue copies a string FSM variable into a UILabel on the same object.
 */
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;
using Xunit;

// PlayMaker graphs run by the stand-in FSM with the project's own actions.
[Collection("Engine")]
public class PlayMakerTests
{
	static PlayMakerFSM MakeFsm(FsmGraph graph)
	{
		// Resets the engine loop, so each test starts from clean time and objects.
		EngineLoop.Reset();
		var fsm = new GameObject("fsm").AddComponent<PlayMakerFSM>();
		fsm.SetGraph(graph);
		// One frame lets the FSM enter its first state before events are sent.
		EngineLoop.Frame();
		return fsm;
	}

	[Fact]
	public void DelayEventHoldsItsEventAndSendsTheNotifyEventAfterTheDelay()
	{
		var fsm = MakeFsm(new FsmGraph()
			.State("Idle")
			.State("Wait", FsmGraph.New<DelayEvent>(a => {
				a.targetEvent = new FsmEvent("HIT");
				a.notifyEvent = new FsmEvent("DONE");
				a.delayTime = 0.5f;
				a.finishReachDelayTime = false;
			}))
			.State("Done")
			.Transition("Idle", "OPEN", "Wait")
			.Transition("Wait", "HIT", "Idle")
			.Transition("Wait", "DONE", "Done"));

		fsm.SendEvent("OPEN");
		fsm.SendEvent("HIT");
		// The action used HIT, so the state's own HIT transition is not taken.
		Assert.Equal("Wait", fsm.ActiveStateName);

		// 0.3 seconds is short of the 0.5 delay; the next 0.3 passes it, and DONE moves the FSM to
		// Done.
		EngineLoop.RunSeconds(0.3f);
		Assert.Equal("Wait", fsm.ActiveStateName);
		EngineLoop.RunSeconds(0.3f);
		Assert.Equal("Done", fsm.ActiveStateName);
	}

	[Fact]
	public void DelayEventWithoutItsEventFinishesTheStateAtTheDelay()
	{
		var fsm = MakeFsm(new FsmGraph()
			.State("Wait", FsmGraph.New<DelayEvent>(a => {
				a.targetEvent = new FsmEvent("HIT");
				a.notifyEvent = new FsmEvent("DONE");
				a.delayTime = 1.0f;
			}))
			.State("Done")
			.State("Hit")
			.Transition("Wait", "FINISHED", "Done")
			.Transition("Wait", "DONE", "Hit"));

		// 0.8 seconds is short of the 1.0 delay and 1.1 passes it; with no HIT the action ends the
		// state, and FINISHED, not DONE, is taken.
		EngineLoop.RunSeconds(0.8f);
		Assert.Equal("Wait", fsm.ActiveStateName);
		EngineLoop.RunSeconds(0.3f);
		Assert.Equal("Done", fsm.ActiveStateName);
	}

	[Fact]
	public void NGUISetLabelValueShowsTheFsmVariableTheOwnerSet()
	{
		var fsm = MakeFsm(new FsmGraph()
			.State("Idle")
			.State("Show", FsmGraph.New<NGUISetLabelValue>(a => { a.value = new FsmString("title"); }))
			.Transition("Idle", "OPEN_SEQ", "Show"));
		// The label sits on the FSM's own object, which is where the action writes.
		var label = fsm.gameObject.AddComponent<UILabel>();

		// The variable is set before the event, so the action reads this value when the state
		// starts.
		fsm.FsmVariables.GetFsmString("title").Value = "Stage 3";
		fsm.SendEvent("OPEN_SEQ");

		Assert.Equal("Stage 3", label.text);
	}
}
