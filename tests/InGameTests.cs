using System.Collections.Generic;
using System.Reflection;
using InGame;
using InGame.UI;
using UnityEngine;
using Xunit;

// The engine stand-in is one process-wide world: tests that use it run one at a time.
[Collection("Engine")]
public class InGameTests
{
	// An actor with only the values the rules below read; no actor object is attached.
	class TestActor : ActorImpl
	{
		public double power;
		public override ActorType actorType { get { return ActorType.Monster; } }
		public override string name { get { return "test"; } }
		public override UnityEngine.GameObject controllerObject { get { return null; } }
		public override int level { get { return 1; } set { } }
		public override double battlePower { get { return power; } }
		public override void SpawnToSpawnPoint() { }
		public override double GetAbilityValue(Common.AbilityType ability_type) { return 0; }
	}

	[Fact]
	public void ConditionsAreSeparateBits()
	{
		var actor = new TestActor();
		actor.ActiveCondition(ActorConditionFlags.Defence);
		actor.Kill();
		actor.DeactiveCondition(ActorConditionFlags.Defence);

		Assert.True(actor.HasCondition(ActorConditionFlags.Die));
		Assert.False(actor.HasCondition(ActorConditionFlags.Defence));
		Assert.False(actor.HasCondition(ActorConditionFlags.Invincible | ActorConditionFlags.CounterAttackable));
		// Any shared bit answers true.
		Assert.True(actor.HasCondition(ActorConditionFlags.Die | ActorConditionFlags.Invincible));
	}

	[Fact]
	public void ColliderTagsParseToActorType()
	{
		Assert.Equal(ActorType.Player, "Player".ToActorType());
		Assert.Equal(ActorType.Monster, "Monster".ToActorType());
		Assert.Equal(ActorType.Unknown, "Finish".ToActorType());
	}

	[Theory]
	[InlineData(0, 0, 1.0f)]
	[InlineData(100, 6100, 0.4f)]
	[InlineData(9000, 0, 2.0f)]
	public void DamageScalesWithBattlePowerGap(double attacker, double damager, float expected)
	{
		var attack = new AttackImpl();
		Assert.Equal(expected, attack.GetRevisionValueOfBattlePower(new TestActor { power = attacker }, new TestActor { power = damager }));
	}

	static void SetField(object target, string name, object value)
	{
		for (var type = target.GetType(); type != null; type = type.BaseType)
		{
			var field = type.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
			if (field != null) { field.SetValue(target, value); return; }
		}
	}

	[Fact]
	public void TutorialPopupShowsTheNamedPageAndReportsItsClose()
	{
		EngineLoop.Reset();
		var manager = new GameObject("popups").AddComponent<InGame.UI.PopupUIManager>();
		var popup = new GameObject("tutorial").AddComponent<TutorialPopupUI>();
		var root = new GameObject("root");
		var guide = new GameObject("Guide");
		var skill = new GameObject("Skill");
		SetField(popup, "root_object_", root);
		SetField(popup, "page_object_list_", new List<GameObject> { guide, skill });
		SetField(manager, "temp_popup_ui_list_", new List<InGame.UI.PopupUI> { popup });
		manager.Init();
		Assert.False(root.activeSelf);

		// As the tutorial FSM's ShowTutorialUI and CloseInGamePopupUI actions do.
		int closed = 0;
		Common.UI.PopupUIManager<PopupUIType, InGame.UI.PopupUI>.Instance.OpenPopupUI<TutorialPopupUI>(PopupUIType.Tutorial, new Utility.Params(new Utility.ParamsData("PAGE", "Skill"))).onClose += () => ++closed;
		Assert.True(root.activeSelf);
		Assert.False(guide.activeSelf);
		Assert.True(skill.activeSelf);

		manager.ClosePopupUI(PopupUIType.Tutorial);
		manager.MoveFrame();
		Assert.Equal(1, closed);
		Assert.False(root.activeSelf);
	}
}
