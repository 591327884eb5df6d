using InGame;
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
}
