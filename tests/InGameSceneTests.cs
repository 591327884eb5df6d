using System;
using System.Linq;
using Common;
using Common.UI;
using InGame;
using Start;
using UnityEngine;
using UnityEngine.SceneManagement;
using SceneManager = UnityEngine.SceneManagement.SceneManager;
using Utility;
using Xunit;

/// <summary>
/// One dungeon stage, opened from the start's scene registry as the lobby's "play" does it
/// (LobbyState.OnPlayGame): normal dungeon, its first stage, then the InGame scene.
/// </summary>
public class InGameStage : IDisposable
{
	public InGameStage()
	{
		FillBlanks.log = System.IO.TextWriter.Null;
		TestWorld.FreshProcess();

		MonoSingleton<GameTableManager>.instance.Init();
		MonoSingleton<AccountInfoManager>.instance.Init();
		MonoSingleton<AccountInfoManager>.instance.DefaultSetting();
		MonoSingleton<AccountInfoManager>.instance.isTutorialable = false;
		Prepare();

		var dungeons = AccountInfo<DungeonInfoManager>.instance;
		Assert.True(dungeons.SelectDungeonType(DungeonType.Normal));
		Assert.True(dungeons.normalDungeonInfoGroup.SelectDungeonByID(101));
		Assert.True(dungeons.GetSelectedDungeonInfoBySelectedType().SelectStageByID(1001));
		stage = dungeons.GetSelectedDungeonInfoBySelectedType().selectedStageInfo;

		SceneManager.LoadScene("InGame", LoadSceneMode.Single);
		Assert.True(TestWorld.RunFramesUntil(() => Common.UI.PageUIManager<InGame.UI.PageUIType, InGame.UI.PageUI>.instance.currPageUI is InGame.UI.GamePageUI, 300));
		EngineLoop.RunFrames(30);
	}

	public StageInfo stage { get; private set; }

	/// <summary>What the account holds before the stage opens (the lobby's part).</summary>
	protected virtual void Prepare()
	{
	}

	public void Dispose()
	{
		EngineLoop.Reset();
		FillBlanks.log = Console.Error;
	}
}

[Collection("Engine")]
public class InGameSceneTests : IClassFixture<InGameStage>
{
	private readonly InGameStage stage_;

	public InGameSceneTests(InGameStage stage)
	{
		stage_ = stage;
	}

	[Fact]
	public void StageLoadsAndActorsSpawnAtTheirPoints()
	{
		Assert.True(SceneManager.GetSceneByName(stage_.stage.stageData.sceneName).isLoaded);

		PlayerActor player = ActorManager.instance.focusActor;
		Assert.NotNull(player);
		Assert.Equal(stage_.stage.startPlayerSpawnGroupID, ((ActorImpl)player).spawnGroupID);
		Assert.Equal((int)ActorSpawnPointIndex.Player, ((ActorImpl)player).spawnIndex);
		double max_hp = player.avatarInfo.GetAbilityValue(AbilityType.MaxHp) * player.avatarInfo.GetAbilityValue(AbilityType.MaxHpRate);
		Assert.Equal(Mathf.RoundToInt((float)max_hp), player.ability.maxHp);

		// Each monster at its own point of its zone's group.
		for (int i = 0; i < ActorManager.instance.GetCountOfActorByType(ActorType.Monster); ++i)
		{
			var monster = (ActorImpl)ActorManager.instance.GetActorByTypeAndIndex(ActorType.Monster, i);
			Assert.False(MapSpawnManager.instance.IsInvalid(ActorType.Monster, monster.spawnGroupID, monster.spawnIndex));
		}
		int expected = stage_.stage.GetMonsterDataList().Sum(zone => zone.Item2.Count);
		Assert.Equal(expected, ActorManager.instance.GetCountOfActorByType(ActorType.Monster));
	}

	[Fact]
	public void GamePageShowsAndPauseMenuGoesBackToTheGame()
	{
		var commands = new Commands(System.IO.TextWriter.Null);
		string screen = commands.Show();
		PlayerActor player = ActorManager.instance.focusActor;
		Assert.Contains("page: GamePageUI", screen);
		Assert.Contains(string.Format("hp_label: {0:#,##0}/{0:#,##0}", player.ability.maxHp), screen);

		commands.Run("click GamePageUI OnPauseClick");
		Assert.True(PauseUI.instance.IsShow);
		Assert.Equal(0.0f, Time.timeScale);

		commands.Run("click PauseUI OnTryGameClick");
		Assert.False(PauseUI.instance.IsShow);
		Assert.Equal(1.0f, Time.timeScale);
	}
}

/// <summary>The pause menu's way out: the inventory button leaves the stage for the lobby's inventory page.</summary>
[Collection("Engine")]
public class InGamePauseExitTests : IClassFixture<InGameStage>
{
	public InGamePauseExitTests(InGameStage stage)
	{
	}

	[Fact]
	public void PauseMenuInventoryLeavesForTheOutGameInventory()
	{
		// The lobby itself is another area's: here only its opening is seen.
		bool lobby_opened = false;
		SceneRegistry.Register("OutGame", () => lobby_opened = true);

		var commands = new Commands(System.IO.TextWriter.Null);
		commands.Run("click GamePageUI OnPauseClick");
		commands.Run("click PauseUI OnInventoryClick");

		Assert.Equal(OutGamePageType.Inventory, MonoSingleton<OutGamePageNavigator>.instance.pageType);
		Assert.Equal(1.0f, Time.timeScale);
		Assert.True(TestWorld.RunFramesUntil(() => lobby_opened, 60));
		Assert.Equal("OutGame", SceneManager.GetSceneAt(0).name);
	}
}

/// <summary>The pause menu: the back key pressed while it is open, then resuming.</summary>
[Collection("Engine")]
public class InGamePauseResumeTests : IClassFixture<InGameStage>
{
	public InGamePauseResumeTests(InGameStage stage)
	{
	}

	[Fact]
	public void BackKeyWhilePausedThenResumeRunsTheGameAgain()
	{
		var commands = new Commands(System.IO.TextWriter.Null);
		commands.Run("click GamePageUI OnPauseClick");
		commands.Run("key Escape");
		commands.Run("frames 2");
		commands.Run("click PauseUI OnTryGameClick");

		Assert.Equal(1.0f, Time.timeScale);
	}
}

/// <summary>The controller graphs, the player's skill input and the fight.</summary>
[Collection("Engine")]
public class InGameCombatTests : IClassFixture<InGameStage>
{
	public InGameCombatTests(InGameStage stage)
	{
	}

	private static PlayMakerFSM ActorFsm(Actor actor)
	{
		return (PlayMakerFSM)Structure.Get(actor.actorObject, "fsm_");
	}

	[Fact]
	public void MonstersFindApproachAndAttackThePlayer()
	{
		PlayerActor player = ActorManager.instance.focusActor;
		Actor attacker = null, attacked = null;
		float distance = 0;
		AttackManager.instance.onHitAttack += (attack, hit, type, damage) =>
		{
			if (hit == player && null == attacker)
			{
				attacker = attack.owner;
				attacked = attacker.targetActor;
				distance = Vector3.Distance(attacker.position, player.position);
			}
		};

		Assert.True(TestWorld.RunFramesUntil(() => null != attacker, 300));
		Assert.Equal(ActorType.Monster, attacker.actorType);
		Assert.Same(player, attacked);
		Assert.True(distance <= attacker.ability.attackRange);
		Assert.True(((ActorImpl)attacker).spawnGroupID >= (int)ActorSpawnGroupID.Monster1);
		var point = MapSpawnManager.instance.GetSpawnPointByIndex(ActorType.Monster, ((ActorImpl)attacker).spawnGroupID, ((ActorImpl)attacker).spawnIndex);
		Assert.True(Vector3.Distance(point.position, attacker.position) > 0.5f);
	}

	/// <summary>
	/// The combo slot during the player's attack: a press chains the next combo step, and pressed
	/// again as soon as the slot allows, that step's own hit has landed first.
	/// </summary>
	[Fact]
	public void ComboSlotChainsTheNextStepWhoseHitLands()
	{
		PlayerActor player = ActorManager.instance.focusActor;
		var commands = new Commands(System.IO.TextWriter.Null);
		var slot = (SkillSlot)Structure.Get(Commands.Find("Game_SkillSlotUI"), "skill_slot_");
		string hit_in = null;
		AttackManager.instance.onHitAttack += (attack, hit, type, damage) => { if (attack.owner == player) hit_in = ActorFsm(player).ActiveStateName; };

		Assert.True(TestWorld.RunFramesUntil(() => slot.activedSkill is ComboAttack1Skill && slot.activedSkill.isActivate, 300));
		commands.Run("click Game_SkillSlotUI OnClick");
		Assert.True(TestWorld.RunFramesUntil(() => player.IsActiveState("Attack2"), 3));
		Assert.True(TestWorld.RunFramesUntil(() =>
		{
			if (slot.activedSkill is ComboAttack2Skill && slot.activedSkill.isActivate)
				commands.Run("click Game_SkillSlotUI OnClick");
			return "Attack2" == hit_in;
		}, 18));
	}
}

/// <summary>
/// The fight to its end. The actors' HP, MP and power are their table values times the
/// *Rate abilities, whose base 1 the avatar and monster tables must give.
/// </summary>
[Collection("Engine")]
public class InGameStageClearTests : IClassFixture<InGameStage>
{

	public InGameStageClearTests(InGameStage stage)
	{
	}

	[Fact]
	public void KilledMonsterGivesItsExpAndItsRewardsArePickedUp()
	{
		PlayerActor player = ActorManager.instance.focusActor;
		double exp = player.avatarInfo.absoluteExp;
		int picked = 0;
		MonsterRewardManager.instance.onSuccessGainItem += reward => ++picked;

		Assert.True(TestWorld.RunFramesUntil(() => 0 < ActorManager.instance.GetCountOfUnlivedActor(), 600));
		Assert.True(player.avatarInfo.absoluteExp > exp);
		Assert.True(TestWorld.RunFramesUntil(() => 0 < picked, 60));
	}

	[Fact]
	public void AfterTheLastMonsterThePlayerReachesTheFinishAndClears()
	{
		bool touched = false;
		ActorManager.instance.onTriggerEvent += (actor, collider) => touched |= actor == ActorManager.instance.focusActor && collider.CompareTag("Finish");
		var popups = Common.UI.PopupUIManager<InGame.UI.PopupUIType, InGame.UI.PopupUI>.Instance;

		Assert.True(TestWorld.RunFramesUntil(() => 0 < popups.GetCountOfOpenedPopupUI(), 3000));
		Assert.IsType<InGame.UI.StageClearRewardPopupUI>(popups.GetOpenedPopupUIByIndex(0));
		Assert.True(touched);
		Assert.False(ActorManager.instance.HasLiveActorByType(ActorType.Monster));
		Assert.True(InGameRule.instance.isClear);
	}
}

/// <summary>The potion buttons, during the fight.</summary>
[Collection("Engine")]
public class InGamePotionTests : IClassFixture<InGameStage>
{
	public InGamePotionTests(InGameStage stage)
	{
	}

	/// <summary>The HP potion button: one potion used (its count), then the cool time blocks the next press.</summary>
	[Fact]
	public void HpPotionIsConsumedThenCoolsDown()
	{
		PlayerActor player = ActorManager.instance.focusActor;
		AccountInfo<ItemInfoManager>.instance.CreateItemInfo(3001, 3);
		var potion = PotionSystem.instance.GetPotionByConsumableType(ConsumableItemType.HpPotion);
		var commands = new Commands(System.IO.TextWriter.Null);

		Assert.True(TestWorld.RunFramesUntil(() => player.ability.hp < player.ability.maxHp, 600));
		int count = potion.count;
		commands.Run("click Game_PotionItemUI OnClick");
		Assert.Equal(count - 1, potion.count);
		Assert.True(potion.isCoolTime);

		commands.Run("click Game_PotionItemUI OnClick");
		Assert.Equal(count - 1, potion.count);
	}
}

/// <summary>The stage with the Defence skill (slot 4, MP cost 10 at level 1) learned in the lobby.</summary>
public class InGameDefenceStage : InGameStage
{
	protected override void Prepare()
	{
		Assert.True(AccountInfo<SkillInfoManager>.instance.LevelUpSkillBySkillID(3));
	}
}

/// <summary>The skills of slots 2–4: MP cost, cooldown and their looks on the skill button.</summary>
[Collection("Engine")]
public class InGameSkillTests : IClassFixture<InGameDefenceStage>
{
	public InGameSkillTests(InGameDefenceStage stage)
	{
	}

	private static bool Shown(InGame.UI.Game_SkillItemUI item, string overlay)
	{
		return ((Utility.MonoObject)Structure.Get(item, overlay)).activeSelf;
	}

	/// <summary>The press spends the skill's MP and starts its cooldown, which the button shows and which refuses the next press.</summary>
	[Fact]
	public void SkillSpendsItsMpAndCoolsDown()
	{
		var player = (ActorImpl)ActorManager.instance.focusActor;
		var commands = new Commands(System.IO.TextWriter.Null);
		var slot_ui = (InGame.UI.Game_SkillSlotUI)Commands.Find("Game_SkillSlotUI#3");
		var item = (InGame.UI.Game_SkillItemUI)Structure.Get(slot_ui, "skill_item_ui_");
		Skill skill = slot_ui.skillSlot.activedSkill;
		int executed = 0, spent = 0;
		SkillSystem.instance.onExecuteSkill += s => ++executed;
		player.onConsumeMp += (actor, mp) => spent += mp;

		Assert.Equal(4, slot_ui.slotNumber);
		Assert.IsAssignableFrom<DefenseSkill>(skill);
		Assert.True(TestWorld.RunFramesUntil(() => skill.isConsumableMp && false == skill.isCoolTime, 600));
		commands.Run("click Game_SkillSlotUI#3 OnClick");
		Assert.Equal(1, executed);
		Assert.True(TestWorld.RunFramesUntil(() => skill.isCoolTime, 3));
		Assert.Equal(skill.skillLevelTableData.costMp, spent);

		EngineLoop.RunFrames(1);
		Assert.True(Shown(item, "cool_time_ui_"));
		commands.Run("click Game_SkillSlotUI#3 OnClick");
		Assert.Equal(1, executed);
	}

	/// <summary>With less MP than its cost the button shows the lack of MP and the press is refused.</summary>
	[Fact]
	public void SkillWithTooLittleMpShowsItAndIsNotExecuted()
	{
		PlayerActor player = ActorManager.instance.focusActor;
		var commands = new Commands(System.IO.TextWriter.Null);
		var slot_ui = (InGame.UI.Game_SkillSlotUI)Commands.Find("Game_SkillSlotUI#3");
		var item = (InGame.UI.Game_SkillItemUI)Structure.Get(slot_ui, "skill_item_ui_");
		Skill skill = slot_ui.skillSlot.activedSkill;
		int executed = 0;
		SkillSystem.instance.onExecuteSkill += s => ++executed;

		Assert.True(TestWorld.RunFramesUntil(() => false == skill.isCoolTime, 600));
		player.ConsumeMp(player.ability.mp);
		EngineLoop.RunFrames(1);
		Assert.True(Shown(item, "lack_mp_ui_"));
		Assert.False(Shown(item, "cool_time_ui_"));

		commands.Run("click Game_SkillSlotUI#3 OnClick");
		Assert.Equal(0, executed);
		Assert.False(skill.isCoolTime);
	}
}

/// <summary>The stage with Dash Strike (slot 2) learned in the lobby.</summary>
public class InGameDashStage : InGameStage
{
	protected override void Prepare()
	{
		Assert.True(AccountInfo<SkillInfoManager>.instance.LevelUpSkillBySkillID(1));
	}
}

[Collection("Engine")]
public class InGameDashTests : IClassFixture<InGameDashStage>
{
	public InGameDashTests(InGameDashStage stage)
	{
	}

	/// <summary>Dash Strike at a target 6.5 away while attacking: the dash takes the player farther than walking could meanwhile, and its hit lands.</summary>
	[Fact]
	public void DashStrikeClosesTheDistanceAndHits()
	{
		PlayerActor player = ActorManager.instance.focusActor;
		Skill skill = ((InGame.UI.Game_SkillSlotUI)Commands.Find("Game_SkillSlotUI#1")).skillSlot.activedSkill;
		bool hit = false;
		AttackManager.instance.onHitAttack += (attack, target, type, damage) => hit |= attack.owner == player && player.IsActiveState("DashAttack");

		Assert.IsAssignableFrom<DashAttackSkill>(skill);
		Assert.True(TestWorld.RunFramesUntil(() => player.IsActiveState("Attack1"), 300));
		player.targetActor.position = player.position + player.forward * 6.5f;
		Assert.True(skill.isActivate);
		Vector3 start = player.position;
		new Commands(System.IO.TextWriter.Null).Run("click Game_SkillSlotUI#1 OnClick");
		EngineLoop.RunFrames(12);
		Assert.True(Vector3.Distance(start, player.position) > player.ability.moveSpeed * 0.4f * 1.25f);
		Assert.True(TestWorld.RunFramesUntil(() => hit, 6));
	}
}

/// <summary>The stage with Roll (slot 3), Guard and its counter attack (slot 4) learned in the lobby.</summary>
public class InGameGuardStage : InGameStage
{
	protected override void Prepare()
	{
		foreach (int skill_id in new[] { 2, 3, 21 })
			Assert.True(AccountInfo<SkillInfoManager>.instance.LevelUpSkillBySkillID(skill_id));
	}
}

/// <summary>Roll and Guard pressed as a monster starts its attack, whose hit comes 0.2 s later.</summary>
[Collection("Engine")]
public class InGameGuardTests : IClassFixture<InGameGuardStage>
{
	public InGameGuardTests(InGameGuardStage stage)
	{
	}

	/// <summary>
	/// Presses the skill button as a monster starts an attack; the damage type of the player's first hit taken in
	/// state_name, and the HP that it took (its damage, as Damage subtracts it).
	/// </summary>
	private static (ActorDamageType? type, int hp_taken) HitTakenIn(string button, string state_name)
	{
		PlayerActor player = ActorManager.instance.focusActor;
		ActorDamageType? taken = null;
		int hp_taken = 0;
		ActorManager.instance.onDamage += (actor, type, damage) => { if (actor == player && null == taken && player.IsActiveState(state_name)) { taken = type; hp_taken = (int)damage; } };
		bool attacking = true;
		Assert.True(TestWorld.RunFramesUntil(() =>
		{
			bool was = attacking;
			attacking = Enumerable.Range(0, ActorManager.instance.GetCountOfActorByType(ActorType.Monster)).Any(i => ActorManager.instance.GetActorByTypeAndIndex(ActorType.Monster, i).IsActiveState("Attack"));
			return attacking && false == was;
		}, 600));
		new Commands(System.IO.TextWriter.Null).Run("click " + button + " OnClick");
		TestWorld.RunFramesUntil(() => null != taken, 18);
		return (taken, hp_taken);
	}

	/// <summary>A normal hit during Guard takes the guarded rule, which takes HP and gives none back; it opens the counter attack on the same button, whose press hits.</summary>
	[Fact]
	public void GuardedHitOpensTheCounterAttack()
	{
		PlayerActor player = ActorManager.instance.focusActor;
		SkillSlot slot = ((InGame.UI.Game_SkillSlotUI)Commands.Find("Game_SkillSlotUI#3")).skillSlot;
		bool countered = false;
		AttackManager.instance.onHitAttack += (attack, hit, type, damage) => countered |= attack.owner == player && player.IsActiveState("Skill");

		var (type, hp_taken) = HitTakenIn("Game_SkillSlotUI#3", "Defence");
		Assert.Equal(ActorDamageType.Defence, type);
		Assert.True(0 <= hp_taken, "the guarded hit gave the player HP: " + -hp_taken);
		Assert.True(player.ability.hp <= player.ability.maxHp);
		Assert.True(TestWorld.RunFramesUntil(() => slot.activedSkill is CounterAttackSkill && slot.activedSkill.isActivate, 2));
		new Commands(System.IO.TextWriter.Null).Run("click Game_SkillSlotUI#3 OnClick");
		Assert.True(TestWorld.RunFramesUntil(() => countered, 12));
	}

	/// <summary>A normal hit during Roll takes the invincible rule: no damage.</summary>
	[Fact]
	public void DodgedHitDoesNoDamage()
	{
		Assert.Equal(ActorDamageType.Invincible, HitTakenIn("Game_SkillSlotUI#2", "Dodge").type);
	}
}

/// <summary>The MP potion, whose own rule refuses it while MP is full.</summary>
[Collection("Engine")]
public class InGameMpPotionTests : IClassFixture<InGameDefenceStage>
{
	public InGameMpPotionTests(InGameDefenceStage stage)
	{
	}

	[Fact]
	public void MpPotionIsRefusedAtFullMpAndRestoresSpentMp()
	{
		PlayerActor player = ActorManager.instance.focusActor;
		AccountInfo<ItemInfoManager>.instance.CreateItemInfo(3002, 3);
		var potion = PotionSystem.instance.GetPotionByConsumableType(ConsumableItemType.MpPotion);
		var commands = new Commands(System.IO.TextWriter.Null);
		int count = potion.count;

		Assert.True(player.ability.isMaxMp);
		commands.Run("click Game_PotionItemUI#1 OnClick");
		Assert.Equal(count, potion.count);

		commands.Run("click Game_SkillSlotUI#3 OnClick");
		Assert.True(TestWorld.RunFramesUntil(() => false == player.ability.isMaxMp, 3));
		int mp = player.ability.mp;
		commands.Run("click Game_PotionItemUI#1 OnClick");
		Assert.Equal(count - 1, potion.count);
		Assert.True(potion.isCoolTime);
		Assert.True(player.ability.mp > mp);
	}
}

/// <summary>The player's target, and the target panel that follows it.</summary>
[Collection("Engine")]
public class InGameTargetingTests : IClassFixture<InGameStage>
{
	public InGameTargetingTests(InGameStage stage)
	{
	}

	/// <summary>When its target dies the player drops it and takes another live monster; the panel follows.</summary>
	[Fact]
	public void PlayerRetargetsAnotherMonsterWhenItsTargetDies()
	{
		PlayerActor player = ActorManager.instance.focusActor;
		var panel = (InGame.UI.Game_TargetActorInfoUI)Commands.Find("Game_TargetActorInfoUI");
		Actor first = null;
		bool dropped = false;
		ActorManager.instance.onTargeting += (actor, target) => dropped |= actor == player && null != first && null == target;

		Assert.True(TestWorld.RunFramesUntil(() => null != (first = player.targetActor), 300));
		Assert.Equal(ActorType.Monster, first.actorType);
		Assert.True(TestWorld.RunFramesUntil(() => dropped && null != player.targetActor, 1200));
		Assert.NotSame(first, player.targetActor);
		Assert.False(ActorManager.instance.IsLiveActorByUniqueID(first.uniqueID));
		Assert.True(ActorManager.instance.IsLiveActorByUniqueID(player.targetActor.uniqueID));
		Assert.True(panel.activeSelf);
		Assert.Same(player.targetActor, Structure.Get(panel, "target_actor_"));
	}
}

/// <summary>The player's touch input.</summary>
[Collection("Engine")]
public class InGameTouchTests : IClassFixture<InGameStage>
{
	public InGameTouchTests(InGameStage stage)
	{
	}

	/// <summary>A swipe on the targeting touch area toward another monster makes it the player's target.</summary>
	[Fact]
	public void SwipeTowardAMonsterTargetsIt()
	{
		PlayerActor player = ActorManager.instance.focusActor;
		Assert.True(TestWorld.RunFramesUntil(() => null != player.targetActor, 300));
		Actor current = player.targetActor, other = null;
		for (int i = 0; null == other && i < ActorManager.instance.GetCountOfActor(); ++i)
		{
			Actor actor = ActorManager.instance.GetActorByIndex(i);
			if (actor.actorType == ActorType.Monster && actor != current && ActorManager.instance.IsLiveActorByUniqueID(actor.uniqueID))
				other = actor;
		}
		// The other monster to the camera's right of the player, the current target to its left.
		Vector3 right = ((InGame.CameraObject)Structure.Get(ActorTargetingSystem.instance, "game_camera_")).rotation * Vector3.right;
		other.position = player.position + right * 3f;
		current.position = player.position - right * 3f;

		new Commands(System.IO.TextWriter.Null).Run("swipe TargetingTouch 100 300 300 300");
		Assert.Same(other, player.targetActor);
	}
}
