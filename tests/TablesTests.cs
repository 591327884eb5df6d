/*
 * Checks the game tables' data and the table managers that read it. Most tests share one
 * GameTableManager load through LoadTables, which checks isInited first so the load happens once
 * per process. The row-count test instead reads each table kind straight through its loader,
 * counting rows without storing them, and the cooldown test parses one XML element into a fresh
 * manager. The cross-reference tests follow the IDs that item and dungeon rows hold into the
 * tables those IDs name, asserting that each link resolves.
 */
using System;
using System.Collections.Generic;
using Common;
using Xunit;

// The game tables in Resources/Table, loaded through the project's own table managers.
[Collection("Engine")]
public class TablesTests
{
	// GameTableManager.Init loads every table once: a second Init would add every row again.
	static void LoadTables()
	{
		if (false == GameTableManager.instance.isInited)
		{
			GameTableManager.instance.Init();
		}
	}

	[Fact]
	public void EveryTableKindHasAFileWithRows()
	{
		// Starting after Unknown and stopping before Max leaves out the two bounds, so only real
		// table kinds are checked, and each must have a loader.
		for (GameTableType type = GameTableType.Unknown + 1; type < GameTableType.Max; ++type)
		{
			TableDataLoader loader = TableDataLoaderManager.instance.GetTableLoaderByType(type);
			int rows = 0;
			// The callback runs once per row the loader reads, so rows ends as the row count and
			// nothing is kept.
			loader.Load((reader) => { ++rows; });
			// The message gives both the table kind and its file name, so a failure points at the
			// empty table.
			Assert.True(0 < rows, string.Format("{0} ({1}) has no rows", type, loader.tableName));
		}
	}

	[Fact]
	public void InitLoadsTheTablesTheGameStartsWith()
	{
		LoadTables();

		// The account defaults read these: the first avatar, the currencies as other items, the
		// skills that a new account learns, a potion of each kind.
		AvatarTableData avatar = GameTable<AvatarTableDataManager>.instance.GetAvatarTableDataByIndex(0);
		Assert.NotNull(avatar);
		// Every ability column is read by its AbilityType name, the first one included.
		Assert.Equal(50.0, avatar.GetAbilityDataByAbilityType(AbilityType.PhysicalPower).value);
		Assert.Equal(1000.0, avatar.GetAbilityDataByAbilityType(AbilityType.MaxHp).value);
		Assert.Equal("part/weapon_00", avatar.GetPartModelPathByEquipmentItemType(EquipmentItemType.Weapon));
		foreach (OtherItemType type in new[] { OtherItemType.Coin, OtherItemType.RedCash, OtherItemType.BlueCash, OtherItemType.SkillPoint, OtherItemType.Exp })
		{
			// These lookups are asserted non-zero, so the test treats an ID of 0 as meaning no
			// item of that type was found.
			Assert.NotEqual(0, GameTable<ItemTableDataManager>.instance.GetOtherItemIDOfFirstByType(type));
		}
		Assert.NotEqual(0, GameTable<ItemTableDataManager>.instance.GetConsumableItemIDOfFirstByType(ConsumableItemType.HpPotion));
		Assert.NotEqual(0, GameTable<ItemTableDataManager>.instance.GetConsumableItemIDOfFirstByType(ConsumableItemType.MpPotion));
		foreach (int skill_id in new[] { 4, 10, 20 })
		{
			Assert.NotNull(GameTable<SkillTableDataManager>.instance.GetSkillTableDataByID(skill_id));
		}
		Assert.Equal(7, GameTable<DungeonTableDataManager>.instance.GetCountOfDailyDungeonTableData());
	}

	[Fact]
	public void ASkillRowKeepsAFractionalCooldown()
	{
		var skills = new SkillTableDataManagerImpl();
		// The reader sees a single self-closing element, and Read moves it onto that element so
		// ParseItem can read its attributes.
		using (var reader = System.Xml.XmlReader.Create(new System.IO.StringReader("<skill_data skill_id=\"99\" cooltime=\"1.5\" />")))
		{
			reader.Read();
			skills.ParseItem(0, reader);
		}

		// An exact 1.5 shows that the cooltime attribute is read as a float and not cut to a whole
		// number.
		Assert.Equal(1.5f, skills.GetSkillTableDataByID(99).coolTime);
	}

	[Fact]
	public void EquipmentItemsPointAtTheirLevelTables()
	{
		LoadTables();

		List<int> id_list = GameTable<ItemTableDataManager>.instance.GetItemIDListByItemType(ItemType.Equipment);
		Assert.NotEmpty(id_list);
		foreach (int id in id_list)
		{
			var data = GameTable<ItemTableDataManager>.instance.GetItemTableDataByID(id) as EquipmentItemTableData;
			// Asking with exp 0 and enhance level 0 reaches the first rows of these level tables,
			// so each level table ID must exist.
			Assert.NotNull(GameTable<ItemLevelTableDataManager>.instance.GetItemLevelTableDataByIDAndExp(data.levelDataID, 0));
			Assert.NotNull(GameTable<ItemEnhanceLevelTableDataManager>.instance.GetNextItemEnhanceLevelTableData(data.enhanceLevelDataID, 0));
			Assert.NotNull(GameTable<ItemSubAbilityTableDataManager>.instance.GetItemSubAbilityTableDataByID(data.subAbilityDataID));
			Assert.NotNull(GameTable<ItemPropertyLevelTableDataManager>.instance.GetFirstPropertyLevelTableDataByID(data.propertyLevelDataID));
			Assert.NotNull(GameTable<ItemLimitbreakLevelTableDataManager>.instance.GetFirstLimitbreakTableDataByID(data.limitbreakLevelDataID));
			// An elevationItemID of 0 passes as having no elevation; any other value must name an
			// equipment item.
			Assert.True(0 == data.elevationItemID || GameTable<ItemTableDataManager>.instance.GetItemTableDataByID(data.elevationItemID) is EquipmentItemTableData);
		}
	}

	[Fact]
	public void DungeonsReachStagesMonstersLevelsAndRewards()
	{
		LoadTables();

		var dungeons = GameTable<DungeonTableDataManager>.instance;
		Assert.True(2 <= dungeons.GetCountOfNormalDungeonTableData());
		for (int i = 0; i < dungeons.GetCountOfDungeonTableData(); ++i)
		{
			DungeonTableData dungeon = dungeons.GetDungeonTableDataByIndex(i);
			Assert.NotNull(GameTable<RewardTableDataManager>.instance.GetFirstRewardTableDataByID(dungeon.rewardID));
			// The stages come from the range between the dungeon's start and end stage IDs.
			List<StageTableData> stages = GameTable<StageTableDataManager>.instance.GetStageTableDataListByRange(dungeon.startStageID, dungeon.endStageID);
			Assert.NotNull(stages);
			foreach (StageTableData stage in stages)
			{
				Assert.False(string.IsNullOrEmpty(stage.sceneName));
				Assert.NotNull(GameTable<RewardTableDataManager>.instance.GetFirstRewardTableDataByID(stage.rewardID));
				for (int z = 0; z < stage.GetCountOfZoneData(); ++z)
				{
					int group_id = stage.GetZoneDataByIndex(z).Item1;
					// A zone whose monster group ID is 0 is skipped, so it needs no row in the
					// stage monster table.
					if (0 == group_id)
					{
						continue;
					}
					StageMonsterTableData group = GameTable<StageMonsterTableDataManger>.instance.GetStageMonsterTableDataByID(group_id);
					Assert.NotNull(group);
					for (int m = 0; m < group.GetCountOfMonsterID(); ++m)
					{
						MonsterTableData monster = GameTable<MonsterTableDataManager>.instance.GetMonsterTableDataByID(group.GetMonsterIDByIndex(m));
						// The stage sets its monsters' level, so each monster's level group must
						// have a row for that level, and that row must name a reward.
						MonsterLevelTableData level = GameTable<MonsterLevelTableDataManager>.instance.GetMonsterLevelTableDataGroupByID(monster.levelDataID).GetMonsterLevelTableDataByLevel(stage.monsterLevel);
						Assert.NotNull(level);
						Assert.NotNull(GameTable<RewardTableDataManager>.instance.GetFirstRewardTableDataByID(level.rewardID));
					}
				}
			}
		}
	}

	[Fact]
	public void StringTableAnswersTheKeysTheCodeUses()
	{
		LoadTables();

		Assert.Equal("OK", StringTable.Get("KEY_MESSAGEBOX_1"));
		// Format fills the string's placeholders in order, so 1 and 3 give "Recharges 1/3".
		Assert.Equal("Recharges 1/3", StringTable.Format("KEY_SELECTPLAYOPTION_10", 1, 3));
		// A key that no table holds comes back unchanged instead of as null or empty.
		Assert.Equal("KEY_NOT_IN_ANY_TABLE", StringTable.Get("KEY_NOT_IN_ANY_TABLE"));
		// AbilityData names its type by KEY_ABILITY_<TYPE>.
		for (int i = 0; i < (int)AbilityType.Count; ++i)
		{
			Assert.NotEqual(string.Empty, new AbilityData((AbilityType)i, 1).ToAbilityTypeString());
			// The message names the ability type whose KEY_ABILITY_ string is missing.
			Assert.True(GameTable<StringTableDataManager>.instance.ContainsString("KEY_ABILITY_" + ((AbilityType)i).ToString().ToUpper()), ((AbilityType)i).ToString());
		}
		Assert.Equal("Grade 2", StringTable.Get("KEY_GRADE_2"));
	}
}
