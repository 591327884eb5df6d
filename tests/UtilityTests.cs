/*
 * Exercises the Utility library on the engine loop: the state machine's immediate and deferred
 * switches, the StringCompress round trip, MonoSingleton creation and reset through
 * SingletonBuilder, and the scene manager's main and sub scene changes. The two state machine
 * tests share MakeMachine. It puts a StateA and a StateB on one GameObject with one shared log, so
 * the order of calls across both states can be asserted as a single list.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Utility;
using Xunit;

// The engine stand-in is one process-wide world: tests that use it run one at a time.
[Collection("Engine")]
public class UtilityTests
{
	// Two states that record their calls; A asks for B from inside its StateEnter, the way the
	// CI ReadyState hands over to PlayState.
	public class StateA : State<StateA>
	{
		/// <summary>
		/// StateB is given this same list, so both states' calls land in it in order.
		/// </summary>
		public List<string> log = new List<string>();
		public StateMachine machine;
		public bool requestNextOnEnter;

		/// <summary>
		/// Type is the number SetNextState takes: 0 selects StateA and 1 selects StateB.
		/// </summary>
		public override int Type { get { return 0; } }
		public override void StateActive() { log.Add("A.Active"); }
		public override void StateEnter()
		{
			log.Add("A.Enter");
			// A false second argument asks for a deferred switch, which only happens at the next
			// MoveFrame.
			if (requestNextOnEnter)
				machine.SetNextState(1, false);
		}
		public override void StateLeave() { log.Add("A.Leave"); }
		public override void StateMoveFrame() { log.Add("A.Frame"); }
	}

	public class StateB : State<StateB>
	{
		public List<string> log;

		public override int Type { get { return 1; } }
		public override void StateActive() { log.Add("B.Active"); }
		public override void StateEnter() { log.Add("B.Enter"); }
		public override void StateLeave() { log.Add("B.Leave"); }
		public override void StateMoveFrame() { log.Add("B.Frame"); }
	}

	static StateMachine MakeMachine(out StateA a, out StateB b)
	{
		EngineLoop.Reset();
		var go = new GameObject("fsm");
		a = go.AddComponent<StateA>();
		b = go.AddComponent<StateB>();
		// b shares a's list, so the log interleaves both states' calls.
		b.log = a.log;

		// The scene (here the test) fills the machine's serialized state list.
		var machine = new StateMachine();
		// state_list_ is private and is filled by the scene at runtime, so reflection adds the
		// states here; Init comes after.
		var list = (List<State>)typeof(StateMachine)
			.GetField("state_list_", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(machine);
		list.Add(a);
		list.Add(b);
		a.machine = machine;

		machine.Init();
		return machine;
	}

	[Fact]
	public void StateMachine_DeferredSwitchWaitsForMoveFrame()
	{
		StateA a; StateB b;
		var machine = MakeMachine(out a, out b);
		a.requestNextOnEnter = true;

		machine.SetNextState(0, true);
		// Both states are activated in list order, then A enters at once; its request for B is
		// still waiting.
		Assert.Equal(new[] { "A.Active", "B.Active", "A.Enter" }, a.log);

		machine.MoveFrame();
		// MoveFrame leaves A, enters B and runs B's frame in that order; prevState becomes A and
		// B's static Instance is b.
		Assert.Equal(new[] { "A.Active", "B.Active", "A.Enter", "A.Leave", "B.Enter", "B.Frame" }, a.log);
		Assert.Same(a, machine.prevState);
		Assert.Same(b, State<StateB>.Instance);
	}

	[Fact]
	public void StateMachine_ImmediateSwitchLeavesAndEntersAtOnce()
	{
		StateA a; StateB b;
		var machine = MakeMachine(out a, out b);
		machine.SetNextState(0, true);
		a.log.Clear();

		machine.SetNextState(1, true);
		// An immediate switch runs Leave and Enter straight away, with no frame.
		Assert.Equal(new[] { "A.Leave", "B.Enter" }, a.log);
		Assert.Same(a, machine.prevState);

		// Back to the previous state, as OutGameFSM.SetPrevState does.
		machine.SetNextState(machine.prevState.Type, true);
		machine.MoveFrame();
		// The switch back happens at once, and the next MoveFrame runs only A's frame.
		Assert.Equal(new[] { "A.Leave", "B.Enter", "B.Leave", "A.Enter", "A.Frame" }, a.log);
		Assert.Same(b, machine.prevState);
	}

	[Fact]
	public void StringCompress_RoundTripsAsText()
	{
		// Non-ASCII characters and 200 repeated digits give text that compresses to something
		// shorter.
		string json = "{\"user_name\":\"용사\",\"info\":[" + string.Join(",", new string('7', 200).ToCharArray()) + "]}";

		string packed = StringCompress.Compress(json);

		Assert.True(packed.Length < json.Length);
		// The packed output is Base64 text.
		Assert.Matches("^[A-Za-z0-9+/=]+$", packed);
		Assert.Equal(json, StringCompress.Decompress(packed));
	}

	public class ResetCounter : MonoSingleton<ResetCounter>
	{
		public int resets;

		public override void ResetSingleton() { resets++; }
	}

	[Fact]
	public void SingletonBuilder_ResetsTheLiveSingletons()
	{
		EngineLoop.Reset();
		// After Reset no ResetCounter exists; the first instance access creates one on a
		// GameObject named after the type.
		Assert.True(ResetCounter.IsInvalid);

		ResetCounter counter = ResetCounter.instance;
		Assert.Same(counter, MonoSingleton<ResetCounter>.instance);
		Assert.Equal("ResetCounter", counter.gameObject.name);

		// SendResetMessage calls ResetSingleton on the live instance, once.
		new SingletonBuilder().SendResetMessage();
		Assert.Equal(1, counter.resets);
	}

	public class SceneMarker : MonoBehaviour
	{
	}

	[Fact]
	public void SceneManager_ChangesMainAndSubScene()
	{
		EngineLoop.Reset();
		SceneRegistry.Register("UtilityTestMain", () => { new GameObject("main_root").AddComponent<SceneMarker>(); });
		SceneRegistry.Register("UtilityTestOther", () => { new GameObject("other_root"); });
		SceneRegistry.Register("UtilityTestSub", () => { new GameObject("sub_root"); });

		// After the second change, to Main, the Other root is gone and Main's root is present; two
		// frames follow each change.
		Utility.SceneManager.instance.ChangeMainScene("UtilityTestOther", false);
		EngineLoop.RunFrames(2);
		Utility.SceneManager.instance.ChangeMainScene("UtilityTestMain", true);
		EngineLoop.RunFrames(2);
		Assert.Null(GameObject.Find("other_root"));
		Assert.NotNull(GameObject.Find("main_root"));

		var changed = new List<string>();
		// The callback runs once for the sub scene and makes it active, while Main's root stays
		// loaded beside it.
		Utility.SceneManager.instance.onChangedSubScene = delegate(string scene_name)
		{
			changed.Add(scene_name);
			Utility.SceneManager.instance.ActiveSceneByName(scene_name);
		};
		Utility.SceneManager.instance.ChangeSubScene("UtilityTestSub");
		EngineLoop.RunFrames(3);

		Assert.Equal(new[] { "UtilityTestSub" }, changed);
		Assert.NotNull(GameObject.Find("sub_root"));
		Assert.NotNull(GameObject.Find("main_root"));
		Assert.Equal("UtilityTestSub", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
	}
}
