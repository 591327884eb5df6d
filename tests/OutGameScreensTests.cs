/*
 * Drives the out-game screens end to end. Each test gives items or currency through the account
 * managers, opens a screen by running click lines through the shared Commands object, and then
 * checks item state, balances, open popups and the locally saved data. The helpers build on each
 * other: Run clicks and advances two frames, Avatar opens the avatar page, Smelt goes on from it
 * to a smelting page, SmeltPaid wraps Smelt with the supply and a save snapshot, and AssertResult
 * checks the common outcome of a paid smelt. The account persists across tests, so assertions
 * compare against values read just before the action rather than fixed balances.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Common;
using Common.UI;
using OutGame;
using OutGame.FSM;
using OutGame.UI;
using Start;
using UnityEngine;
using Xunit;

// The jobs of the avatar/inventory, smelting (equipment and gem), elixir and skill screens, in the
// OutGame scene that the start builds (one logged-in guest for the class), through the handlers
// their buttons call and the account managers.
[Collection("Engine")]
public class OutGameScreensTests : IClassFixture<OutGameSceneFixture>
{
	/// <summary>
	/// The fixture's command runner. Every click line and every Show() text dump goes through it.
	/// </summary>
	private readonly Commands commands_;

	/// <summary>
	/// xUnit builds a new instance for each test, so BackToLobby runs before every test. The lobby
	/// is the starting page whatever the previous test left open, while the account data is not
	/// reset.
	/// </summary>
	public OutGameScreensTests(OutGameSceneFixture fixture)
	{
		commands_ = fixture.commands;
		OutGameFlow.BackToLobby(commands_);
	}

	private static ItemInfoManager Items
	{
		get { return AccountInfo<ItemInfoManager>.instance; }
	}

	/// <summary>
	/// Creates one item of the id and returns the first created info as T. `as` yields null when
	/// the info is not a T, so a mismatched id only surfaces later as a null dereference.
	/// </summary>
	private static T Give<T>(int item_id) where T : class, ItemInfo
	{
		return Items.CreateItemInfo(item_id, 1)[0] as T;
	}

	/// <summary>
	/// Lists the sub-ability types in index order. The elevation test compares two such lists to
	/// check that the order survives the grade change.
	/// </summary>
	private static List<AbilityType> SubAbilityTypes(EquipmentItemInfo item)
	{
		return Enumerable.Range(0, item.GetCountOfSubAbilityData()).Select(i => item.GetSubAbilityDataByIndex(i).abilityType).ToList();
	}

	private static void Supply(CurrencyType type, int value)
	{
		AccountInfo<CurrencyInfoManager>.instance.Supply(type, value);
	}

	/// <summary>
	/// Reads the PlayerPrefs string keyed by "save_data_" plus the user id, or empty when none
	/// exists. Tests snapshot it before an action and assert it differs afterwards, as evidence
	/// that a save happened.
	/// </summary>
	private static string SavedLocally
	{
		get { return PlayerPrefs.GetString("save_data_" + AccountInfoManager.instance.userID, string.Empty); }
	}

	private static bool Open(PopupUIType type)
	{
		return OutGameFlow.Popups.IsOpenedPopupUIByType(type);
	}

	/// <summary>
	/// Reads a private GameObject field by name through Structure.Get and reports activeSelf. That
	/// flag ignores whether the object's parents are active.
	/// </summary>
	private static bool Shown(Component owner, string field)
	{
		return ((GameObject)Structure.Get(owner, field)).activeSelf;
	}

	/// <summary>
	/// After the click, two engine frames let handlers that finish on a later frame (state changes,
	/// popups, toasts) settle before anything is asserted.
	/// </summary>
	private void Run(string line)
	{
		commands_.Run(line);
		EngineLoop.RunFrames(2);
	}

	/// <summary>The avatar screen with the item's status view open, as its inventory slot opens it.</summary>
	private AvatarPageUI Avatar(ItemInfo info)
	{
		Run("click LobbyState OnChangeStateByFSMType Avatar");
		var page = Assert.IsType<AvatarPageUI>(OutGameFlow.CurrentPage);
		// With null the page stays on its base view, which the auto-equip, extend and sale tests
		// need. Otherwise the item's status view is opened directly rather than by clicking an
		// inventory slot.
		if (null != info)
			page.ShowInventoryItemStatusView(info);
		return page;
	}

	/// <summary>The smelting screen of the item on one page, through the status view's upgrade button.</summary>
	private void Smelt(EquipmentItemInfo info, SmeltEquipmentItemPageType page)
	{
		Avatar(info);
		// The upgrade button moves to the smelting state with the shown item as
		// SmeltState.selectedInfo.
		Run("click Avatar_ItemStatusViewUI OnUpgradeEquipItemClick");
		Assert.IsType<UpgradeItemPageUI>(OutGameFlow.CurrentPage);
		// The enum value is appended through ToString, which gives its name, and that name becomes
		// the argument of OnChangePageType.
		Run("click SmeltEquipmentItemState OnChangePageType " + page);
	}

	private static SmeltEquipmentItemState SmeltState
	{
		get { return SmeltEquipmentItemState.Instance; }
	}

	private static void MaxLevel(EquipmentItemInfo info)
	{
		((EquipmentItemInfoImpl)info).ExpUp(1000000);
		// Guards the precondition of the elevation, combine, limitbreak and lack-of-currency
		// tests. If 1000000 exp were not enough, they fail here rather than at their own asserts.
		Assert.True(info.isMaxLevel);
	}

	/// <summary>The item's smelting page opened with the price in hand: gives the currency before the smelt, and the save then.</summary>
	private int SmeltPaid(EquipmentItemInfo info, SmeltEquipmentItemPageType page, CurrencyType type, int price, out string saved)
	{
		// Supplying before navigation means the balance returned below already includes the price.
		// Callers then expect that balance minus the price after the smelt.
		Supply(type, price);
		Smelt(info, page);
		// The snapshot is taken after the page has opened. Only a save made by the smelt itself
		// can then make AssertResult's NotEqual pass.
		saved = SavedLocally;
		return OutGameFlow.Currency(type);
	}

	/// <summary>The material item picked, the page's button pressed and its message box accepted.</summary>
	private void SmeltWithMaterial(ItemInfo material, string button)
	{
		// A refused pick returns false. Asserting it makes the test fail at the selection rather
		// than at the result.
		Assert.True(SmeltState.materialInfoSystem.SelectByUID(material.uniqueID));
		// The button string is "ClassName MethodName", completed into a click line here.
		Run("click " + button);
		Run("click MessageBoxUI OnOKClick");
	}

	/// <summary>The result popup shows the smelted item before and after; the price was paid and the account saved.</summary>
	private static void AssertResult(SmeltEquipmentItemPageType type, int coin_before, int price, string saved_before)
	{
		Assert.True(Open(PopupUIType.ItemResult));
		// item_ui_list_ is indexed by the page type's integer value, so the entry for this smelt
		// page must be the active one.
		var pages = (IList)Structure.Get(Commands.Find("ItemResult_PageListUI"), "item_ui_list_");
		Assert.True(((Component)pages[(int)type]).gameObject.activeSelf);
		// Only Coin is checked; every caller of AssertResult pays its smelt in Coin.
		Assert.Equal(coin_before - price, OutGameFlow.Currency(CurrencyType.Coin));
		Assert.NotEqual(saved_before, SavedLocally);
	}

	// ---- avatar and inventory ----

	[Fact]
	public void Avatar_EquipAndUnequipAnItem_TheActorPartsFollow()
	{
		var weapon = Give<EquipmentItemInfo>(1001);
		Avatar(weapon);
		// Snapshot taken before equipping, so the NotEqual below ties the save to the equip click.
		string saved = SavedLocally;
		// Reaches into the actor's private part system. Each ActorPartData value's itemInfo shows
		// which item that part displays.
		var parts = (IDictionary)Structure.Get(Structure.Get(ActorObject.instance, "part_system_"), "part_data_dict_");
		// A delegate rather than a value, so each call re-reads the dictionary after the latest
		// click.
		System.Func<bool> on_actor = () => parts.Values.Cast<ActorPartData>().Any(p => null != p.itemInfo && p.itemInfo.uniqueID == weapon.uniqueID);

		Run("click Avatar_ItemStatusViewUI OnEquipClick");
		Assert.True(weapon.isEquiped);
		// The equip must land in the selected avatar's weapon slot at index 0.
		Assert.Same(weapon, AccountInfo<AvatarInfoManager>.instance.selectedAvatarInfo.itemEquipSlot.GetEquipmentItemInfo(EquipmentItemType.Weapon, 0));
		Assert.True(on_actor());
		Assert.NotEqual(saved, SavedLocally);

		((AvatarPageUI)OutGameFlow.CurrentPage).ShowEquipmentSlotItemStatusView(weapon);
		// The set's piece list marks the equipped weapon.
		var set = GameTable<ItemSetAbilityTableDataManager>.instance.GetSetAbilityTableDataByID(weapon.setAbilityID);
		// Finds the weapon's position in the set table's piece list. The UI row at the same index
		// is then checked for the equipped marker.
		int piece = Enumerable.Range(0, set.GetCountOfSetEquipmentItemData()).First(i => EquipmentItemType.Weapon == set.GetSetEquipmentItemDataByIndex(i).equipmentType);
		var pieces = (IList)Structure.Get(Commands.Find("Avatar_ItemStatusViewSetItemInfoItemListUI"), "item_ui_list_");
		// equip_obj_ is the row's equipped marker object.
		Assert.True(Shown((Component)pieces[piece], "equip_obj_"));
		Run("click Avatar_ItemStatusViewUI OnUnEquipClick");
		Assert.False(weapon.isEquiped);
		Assert.False(on_actor());
	}

	[Fact]
	public void Avatar_AutoEquipAll_ItsPopupListsTheItems_ThenNothingIsLeftToEquip()
	{
		var helmet = Give<EquipmentItemInfo>(1002);
		var ring = Give<EquipmentItemInfo>(1008);
		// Base view, no status view, so the inventory's auto-equip button is reachable.
		Avatar(null);

		Run("click Avatar_InventoryStatusUI OnAutoEquipClick");
		Assert.True(helmet.isEquiped && ring.isEquiped);
		Assert.True(Open(PopupUIType.AutoEquip));
		// Counts the active slot rows. The bound is at least 2, not exactly 2, because items left
		// unequipped in the shared account by earlier tests may be listed too.
		var listed = ((IList)Structure.Get(Commands.Find("AutoEquipPopupUI"), "equip_item_slot_list_")).Cast<Component>().Count(c => c.gameObject.activeSelf);
		Assert.True(listed >= 2);

		// Closing first means the second click's outcome cannot be confused with the popup still
		// open from the first.
		OutGameFlow.Popups.ClosePopupUIAll();
		Run("click Avatar_InventoryStatusUI OnAutoEquipClick");
		Assert.False(Open(PopupUIType.AutoEquip));
		// With nothing left to equip, no popup opens and the KEY_AVATAR_23 text appears in the
		// Show() dump instead.
		Assert.Contains(StringTable.Get("KEY_AVATAR_23"), commands_.Show());
	}

	[Fact]
	public void Avatar_ExtendInventory_ThePriceIsConfirmedAndPaid()
	{
		var inventory = Items.inventory;
		int slots = inventory.maxSlotCount;
		int price = inventory.inventoryLevelTableData.price;
		// Supplied in the table's price type, while the check below reads RedCash. The test
		// expects the first extension to be priced in RedCash.
		Supply(inventory.inventoryLevelTableData.priceType, price);
		int before = OutGameFlow.Currency(inventory.inventoryLevelTableData.priceType);
		Avatar(null);

		Run("click Avatar_InventoryStatusExtendUI OnInventoryLevelUpClick");
		// The first click only asks for confirmation; the slot count stays unchanged until OK.
		Assert.True(MessageBoxUI.instance.IsShow);
		Assert.Equal(slots, inventory.maxSlotCount);
		Run("click MessageBoxUI OnOKClick");

		Assert.True(inventory.maxSlotCount > slots);
		Assert.Equal(before - price, OutGameFlow.Currency(CurrencyType.RedCash));

		// The next level costs rubies; with none, the price box is followed by the exchange for
		// sapphires, and the account saves once that has paid and the inventory grew.
		slots = inventory.maxSlotCount;
		// The price now comes from the new level's table data, because the extension advanced the
		// level.
		price = inventory.inventoryLevelTableData.price;
		Assert.True(price > 0);
		// Empties RedCash so the price cannot be paid directly, which forces the exchange path.
		AccountInfo<CurrencyInfoManager>.instance.Consume(CurrencyType.RedCash, OutGameFlow.Currency(CurrencyType.RedCash));
		// The assertion below expects the exchange to take exactly price BlueCash for this level.
		Supply(CurrencyType.BlueCash, price);
		int blue = OutGameFlow.Currency(CurrencyType.BlueCash);
		Run("click Avatar_InventoryStatusExtendUI OnInventoryLevelUpClick");
		// Accepts the price box; the exchange box is expected to follow it.
		Run("click MessageBoxUI OnOKClick");
		Assert.True(MessageBoxUI.instance.IsShow);
		// Snapshot taken before the exchange is accepted, so the save is tied to that OK.
		string saved = SavedLocally;
		Run("click MessageBoxUI OnOKClick");

		Assert.True(inventory.maxSlotCount > slots);
		Assert.Equal(blue - price, OutGameFlow.Currency(CurrencyType.BlueCash));
		Assert.NotEqual(saved, SavedLocally);
	}

	[Fact]
	public void Avatar_SellSelectedItems_TheirPriceIsSupplied()
	{
		var first = Give<ItemInfo>(1003);
		var second = Give<ItemInfo>(1004);
		var page = Avatar(null);
		// Switches the page into its batch-sale view, where the listener's sale selection applies.
		Run("click Avatar_InventoryStatusUI OnBatchSaleClick");
		Assert.Equal(AvatarPageViewType.BatchSale, page.viewType);
		// Items are selected through the listener's system directly rather than by clicking their
		// rows.
		page.listener.selectSaleItemSystem.SelectByUID(first.uniqueID);
		page.listener.selectSaleItemSystem.SelectByUID(second.uniqueID);
		// Read before the sale. The test expects these two items to be worth 100 together.
		int price = page.listener.selectSaleItemSystem.salePrice;
		int before = OutGameFlow.Currency(CurrencyType.Coin);

		Run("click Avatar_SaleItemStatusUI OnBatchSaleItemClick");
		Run("click MessageBoxUI OnOKClick");

		Assert.Equal(100, price);
		Assert.Equal(before + price, OutGameFlow.Currency(CurrencyType.Coin));
		// Sold items are removed from the item manager entirely.
		Assert.Null(Items.GetItemInfoByUniqueID(first.uniqueID));
		Assert.Null(Items.GetItemInfoByUniqueID(second.uniqueID));

		// The first Back leaves the sale view for the base view; the second leaves the avatar
		// screen for the lobby.
		Run("click AvatarState OnBack");
		Assert.Equal(AvatarPageViewType.Base, page.viewType);
		Run("click AvatarState OnBack");
		Assert.IsType<LobbyPageUI>(OutGameFlow.CurrentPage);
	}

	[Fact]
	public void Avatar_UnequipAGem_TheExtractionPriceIsPaid()
	{
		// A grade 1 item opens its first socket only (item_slot: Attack).
		var armor = Give<EquipmentItemInfo>(1003);
		var gem = Give<GemItemInfo>(4002);
		// Equipped straight into the armor's gem slot, bypassing the UI.
		Assert.True(armor.gemEquipSlot.EquipItem(gem));
		// Supplies exactly the extraction price, so the balance can pay it whatever coins
		// remained.
		Supply(CurrencyType.Coin, gem.gemItemTableData.extractionPrice);
		int before = OutGameFlow.Currency(CurrencyType.Coin);
		// The gem's status view, as the armor's gem slot opens it.
		Avatar(gem);

		Run("click Avatar_ItemStatusViewUI OnUnEquipGemClick");
		// Extraction is paid only after the confirmation box's OK.
		Run("click MessageBoxUI OnOKClick");

		Assert.False(gem.isEquiped);
		Assert.Equal(before - gem.gemItemTableData.extractionPrice, OutGameFlow.Currency(CurrencyType.Coin));
	}

	[Fact]
	public void Avatar_UpgradeButtonsOpenTheSmeltingScreens_BackReturns()
	{
		var weapon = Give<EquipmentItemInfo>(1001);
		Smelt(weapon, SmeltEquipmentItemPageType.Level);
		// The smelting state holds the same instance the status view showed.
		Assert.Same(weapon, SmeltState.selectedInfo);
		Run("click SmeltEquipmentItemState OnBack");
		Assert.IsType<AvatarPageUI>(OutGameFlow.CurrentPage);

		// After Back the avatar page is current again, so the gem's status view is opened on it
		// directly.
		var gem = Give<GemItemInfo>(4002);
		((AvatarPageUI)OutGameFlow.CurrentPage).ShowInventoryItemStatusView(gem);
		Run("click Avatar_ItemStatusViewUI OnUpgradeGemItemClick");
		Assert.IsType<UpgradeGemPageUI>(OutGameFlow.CurrentPage);
		Assert.Same(gem, SmeltGemItemState.Instance.selectedInfo);
		Run("click SmeltGemItemState OnBack");
		Assert.IsType<AvatarPageUI>(OutGameFlow.CurrentPage);
	}

	// ---- smelting equipment: the eight pages ----

	[Fact]
	public void SmeltLevel_MaterialsUpToTheMaxLevel_TheExpIsCapped()
	{
		var weapon = Give<EquipmentItemInfo>(1001);
		// The implementation type is needed for ExpUp and levelTableData.
		var impl = (EquipmentItemInfoImpl)weapon;
		// One weapon's exp short of the max level (level 3 starts at 300).
		impl.ExpUp(290);
		// Three materials of the same id: the first reaches the max level, the second is refused,
		// and the third is spare.
		var materials = Items.CreateItemInfo(1001, 3);
		string saved;
		// 1000 coins is a supply large enough to cover the price; the actual price is read later
		// from materialPrice.
		int before = SmeltPaid(weapon, SmeltEquipmentItemPageType.Level, CurrencyType.Coin, 1000, out saved);

		// The first material reaches the max level; the next is refused with the code's toast.
		Assert.True(SmeltState.materialInfoSystem.SelectByUID(materials[0].uniqueID));
		Assert.False(SmeltState.materialInfoSystem.SelectByUID(materials[1].uniqueID));
		// Frames let the refusal toast appear before the Show() dump is read.
		EngineLoop.RunFrames(2);
		Assert.Contains(StringTable.Get("KEY_SMELTEQUIPMENTITEM_49"), commands_.Show());
		// Read after the picks, so the price covers only the accepted material.
		int price = SmeltState.materialInfoSystem.materialPrice;

		Run("click UpgradeItem_LevelPageChangeResultButtonUI OnUpgradeLevelClick");
		Run("click MessageBoxUI OnOKClick");

		Assert.Equal(weapon.equipmentItemTableData.maxLevel, weapon.level);
		// Exp is capped at the max level's minimum, so any material exp beyond it is not kept.
		Assert.Equal(impl.levelTableData.absoluteMinExp, weapon.absoluteExp);
		Assert.Null(Items.GetItemInfoByUniqueID(materials[0].uniqueID));
		// The refused material stays in the inventory.
		Assert.NotNull(Items.GetItemInfoByUniqueID(materials[1].uniqueID));
		AssertResult(SmeltEquipmentItemPageType.Level, before, price, saved);
	}

	[Fact]
	public void SmeltEnhance_MaterialAndProtection_ThenSavedToTheServer()
	{
		var weapon = Give<EquipmentItemInfo>(1001);
		int needed = weapon.nextEnhanceLevelTableData.materialItemCount;
		// One more than needed is created, so exactly one should remain after the smelt, as
		// checked below.
		Items.CreateItemInfo(2007, needed + 1);
		// Exactly the protection count, so none should remain.
		Items.CreateItemInfo(2010, weapon.nextEnhanceLevelTableData.materialProtectItemCount);
		int price = weapon.nextEnhanceLevelTableData.price;
		string saved;
		int before = SmeltPaid(weapon, SmeltEquipmentItemPageType.Enhance, CurrencyType.Coin, price, out saved);

		// Binder systems select a whole stack by item id, not a single item.
		Assert.True(SmeltState.materialBinderSystem.SelectByItemID(2007));
		Assert.True(SmeltState.protectionBinderSystem.SelectByItemID(2010));
		Run("click UpgradeItem_EnhancePageChangeResultButtonUI OnUpgradeEnhanceClick");

		// The popup waits for the server to take the save.
		Assert.True(TestWorld.RunUntil(() => Open(PopupUIType.ItemResult)));
		// Once the reply is in, the wait overlay must be hidden.
		Assert.False(WaitRequestUI.Instance.IsShow);
		Assert.Equal(1, Items.GetItemOverlapBinderByItemID(2007).count);
		Assert.Equal(0, Items.GetItemOverlapBinderByItemID(2010).count);
		AssertResult(SmeltEquipmentItemPageType.Enhance, before, price, saved);
	}

	[Fact]
	public void SmeltOption_TheSubAbilitiesAreRegenerated()
	{
		var weapon = Give<EquipmentItemInfo>(1001);
		int price = weapon.subAbilityTableData.resetPrice;
		string saved;
		// RedCash is supplied, while the check below reads the table's resetPriceType. The test
		// expects the two to be the same currency.
		int before = SmeltPaid(weapon, SmeltEquipmentItemPageType.Option, CurrencyType.RedCash, price, out saved);
		int changes = 0;
		// The handler is attached after the page opens, so only the change made by the click is
		// counted.
		AccountInfo<ItemInfoManager>.instance.smelter.onChangeSubAbility += (ItemInfo info) => ++changes;

		Run("click UpgradeItem_OptionPageUpgradeItemViewButtonUI OnChangeOptionClick");

		Assert.Equal(1, changes);
		Assert.Equal(before - price, OutGameFlow.Currency(weapon.subAbilityTableData.resetPriceType));
		Assert.True(Open(PopupUIType.ItemResult));
		Assert.NotEqual(saved, SavedLocally);
	}

	[Fact]
	public void SmeltElevation_TheItemBecomesItsNextGrade_ItsSubAbilitiesInTheirOwnOrder()
	{
		// An item whose sub-abilities were drawn in another order than the table's.
		EquipmentItemInfo weapon;
		List<AbilityType> types, table;
		// Draws new copies until one's sub-abilities are out of table order. Sorting by
		// table.IndexOf gives table order, so SequenceEqual being true means the draw already
		// matched. For example, with table [A,B,C], a draw [B,A] sorts to [A,B], differs, and ends
		// the loop.
		do
		{
			weapon = Give<EquipmentItemInfo>(1001);
			types = SubAbilityTypes(weapon);
			var pool = weapon.subAbilityTableData;
			table = Enumerable.Range(0, pool.GetCountOfAbilityData()).Select(i => pool.GetAbilityDataByIndex(i).abilityType).ToList();
		}
		while (types.SequenceEqual(types.OrderBy(table.IndexOf)));
		MaxLevel(weapon);
		// The count the elevation consumes, created here so the binder holds at least that many.
		int used = weapon.equipmentItemTableData.elevationMaterialItemCount;
		Items.CreateItemInfo(2004, used);
		// Read after creating, so it includes any of this item the account already held.
		int materials = Items.GetItemOverlapBinderByItemID(2004).count;
		int price = weapon.equipmentItemTableData.elevationPrice;
		int grade = weapon.grade;
		string saved;
		int before = SmeltPaid(weapon, SmeltEquipmentItemPageType.Elevation, CurrencyType.Coin, price, out saved);

		Assert.True(SmeltState.materialBinderSystem.SelectByItemID(2004));
		Run("click UpgradeItem_ElevationPageChangeResultButtonUI OnElevationClick");

		Assert.Equal(grade + 1, weapon.grade);
		// Elevation keeps the sub-abilities in their drawn order rather than re-sorting them by
		// the table.
		Assert.Equal(types, SubAbilityTypes(weapon));
		Assert.Equal(materials - used, Items.GetItemOverlapBinderByItemID(2004).count);
		AssertResult(SmeltEquipmentItemPageType.Elevation, before, price, saved);
	}

	[Fact]
	public void SmeltCombine_AMaxLevelTwinIsMergedIn()
	{
		var weapon = Give<EquipmentItemInfo>(1001);
		var twin = Give<EquipmentItemInfo>(1001);
		MaxLevel(weapon);
		MaxLevel(twin);
		int price = weapon.equipmentItemTableData.combinePrice;
		// Item count before the combine, for the non-growth check below.
		int count = Items.GetCountOfItemInfo();
		string saved;
		int before = SmeltPaid(weapon, SmeltEquipmentItemPageType.Combine, CurrencyType.Coin, price, out saved);

		SmeltWithMaterial(twin, "UpgradeItem_CombinePageChangeResultButtonUI OnCombineClick");

		Assert.Null(Items.GetItemInfoByUniqueID(twin.uniqueID));
		// The total must not grow: the twin is consumed into the result.
		Assert.True(Items.GetCountOfItemInfo() <= count);
		AssertResult(SmeltEquipmentItemPageType.Combine, before, price, saved);
	}

	[Fact]
	public void SmeltProperty_TheMaterialIsSpentOnTheRoll()
	{
		var weapon = Give<EquipmentItemInfo>(1001);
		// Three are created and the first is used to select the material.
		var material = Items.CreateItemInfo(2011, 3)[0];
		int price = weapon.propertyLevelTableData.price;
		int level = weapon.propertyLevel;
		string saved;
		int before = SmeltPaid(weapon, SmeltEquipmentItemPageType.Property, CurrencyType.Coin, price, out saved);

		SmeltWithMaterial(material, "UpgradeItem_PropertyPageChangeResultButtonUI OnPropertyLevelUpClick");

		// At least one of the three was spent on the roll.
		Assert.True(Items.GetItemOverlapBinderByItemID(2011).count < 3);
		// The roll may fail. Either the property level rose by one, or a failure left a bonus
		// probability above zero.
		Assert.True(weapon.propertyLevel == level + 1 || ((EquipmentItemInfoImpl)weapon).propertyBonusProb > 0f);
		AssertResult(SmeltEquipmentItemPageType.Property, before, price, saved);
	}

	[Fact]
	public void SmeltGemPage_EquipIsFree_UnequipPaysTheExtraction()
	{
		var weapon = Give<EquipmentItemInfo>(1001);
		var gem = Give<GemItemInfo>(4002);
		// Supplied before the page opens, so the balance read below already includes it.
		Supply(CurrencyType.Coin, gem.gemItemTableData.extractionPrice);
		Smelt(weapon, SmeltEquipmentItemPageType.Gem);
		int before = OutGameFlow.Currency(CurrencyType.Coin);

		Assert.True(SmeltState.gemInfoSystem.SelectByUID(gem.uniqueID));
		Run("click UpgradeItem_GemPageUpgradeItemViewChangeResultUI OnEquipClick");
		Assert.True(gem.isEquiped);
		Assert.Equal(weapon.gemEquipSlotUID, gem.equipedSlotUID);
		// Equipping costs nothing: the balance is unchanged.
		Assert.Equal(before, OutGameFlow.Currency(CurrencyType.Coin));

		Assert.True(SmeltState.gemInfoSystem.SelectByUID(gem.uniqueID));
		// Unequip is called on the state directly rather than through a button, after the gem has
		// been selected again.
		SmeltState.OnUnequipGemItem();
		EngineLoop.RunFrames(2);
		Assert.False(gem.isEquiped);
		Assert.Equal(before - gem.gemItemTableData.extractionPrice, OutGameFlow.Currency(CurrencyType.Coin));
	}

	[Fact]
	public void SmeltLimitbreak_AtMaxLevel_TheMaterialIsSpentOnTheRoll()
	{
		var weapon = Give<EquipmentItemInfo>(1001);
		MaxLevel(weapon);
		var material = Items.CreateItemInfo(2012, 3)[0];
		int price = weapon.nextLimitbreakLevelTableData.price;
		string saved;
		int before = SmeltPaid(weapon, SmeltEquipmentItemPageType.Limitbreak, CurrencyType.Coin, price, out saved);

		SmeltWithMaterial(material, "UpgradeItem_LimitbreakPageChangeResultButtonUI OnLimitbreakClick");

		Assert.True(Items.GetItemOverlapBinderByItemID(2012).count < 3);
		// Level 1 assumes a fresh item starts at limitbreak level 0. A failed roll is accepted if
		// it left a bonus probability.
		Assert.True(weapon.limitbreakLevel == 1 || ((EquipmentItemInfoImpl)weapon).limitbreakBonusProb > 0f);
		AssertResult(SmeltEquipmentItemPageType.Limitbreak, before, price, saved);
	}

	[Fact]
	public void Smelt_LackOfCurrency_AsksToGoToTheShop_NothingChanges()
	{
		var weapon = Give<EquipmentItemInfo>(1001);
		MaxLevel(weapon);
		Items.CreateItemInfo(2004, 1);
		int coins = OutGameFlow.Currency(CurrencyType.Coin);
		// Empties Coin so the elevation price cannot be paid.
		AccountInfo<CurrencyInfoManager>.instance.Consume(CurrencyType.Coin, coins);
		// The finally block restores the spent coins, so later tests on the shared account keep
		// their balance even if an assert here fails.
		try
		{
			Smelt(weapon, SmeltEquipmentItemPageType.Elevation);
			int grade = weapon.grade;
			int materials = Items.GetItemOverlapBinderByItemID(2004).count;

			Assert.True(SmeltState.materialBinderSystem.SelectByItemID(2004));
			Run("click UpgradeItem_ElevationPageChangeResultButtonUI OnElevationClick");
			Assert.True(MessageBoxUI.instance.IsShow);
			// Accepting the box goes to the shop instead of smelting.
			Run("click MessageBoxUI OnOKClick");

			Assert.Equal(grade, weapon.grade);
			// No material was spent.
			Assert.Equal(materials, Items.GetItemOverlapBinderByItemID(2004).count);
			Assert.False(Open(PopupUIType.ItemResult));
			Assert.IsType<ShopPageUI>(OutGameFlow.CurrentPage);
		}
		finally
		{
			Supply(CurrencyType.Coin, coins);
		}
	}

	// ---- smelting gems ----

	[Fact]
	public void SmeltGem_ExpUpWithSelectedGems_AtMostTenAndNotPastTheMaxLevel()
	{
		var gem = Give<GemItemInfo>(4004);
		// Thirteen materials: ten are accepted, the eleventh is refused, and the last two serve
		// the max-level check below.
		var materials = Items.CreateItemInfo(4001, 13);
		Supply(CurrencyType.Coin, 10000);
		// selectedInfo must be set before the state change, since the state is entered directly
		// rather than from the avatar page.
		SmeltGemItemState.Instance.selectedInfo = gem;
		OutGameFSM.instance.SetNextState(OutGameFSMType.SmeltGemItem);
		EngineLoop.RunFrames(2);
		var select = (SelectItemInfoSystemImpl)SmeltGemItemState.Instance.selectMaterialSystem;
		int before = OutGameFlow.Currency(CurrencyType.Coin);

		// Ten are taken; the eleventh is refused with the code's toast.
		Assert.Equal(10, materials.Take(11).Count(m => select.SelectByUID(m.uniqueID)));
		EngineLoop.RunFrames(2);
		Assert.Contains(StringTable.Get("KEY_SMETLGEMITEM_10"), commands_.Show());
		// The price of the ten accepted materials.
		int price = select.materialPrice;

		Run("click UpgradeGem_ChangeResultLevelButtonUI OnLevelUpClick");

		Assert.True(gem.level > 1);
		// 13 created minus 10 consumed leaves 3: the refused eleventh and the two spares.
		Assert.Equal(3, materials.Count(m => null != Items.GetItemInfoByUniqueID(m.uniqueID)));
		Assert.Equal(before - price, OutGameFlow.Currency(CurrencyType.Coin));
		Assert.True(Open(PopupUIType.ItemResult));

		// One material short of the max level: the next pick after it is refused with the other toast.
		OutGameFlow.Popups.ClosePopupUIAll();
		var last = materials.Skip(11).ToList();
		((GemItemInfoImpl)gem).ExpUp(gem.GetNextLevelItem(1000000).absoluteExp - gem.absoluteExp - 1);
		// The gem was brought to one exp below the exp of the level GetNextLevelItem gives for a
		// large amount. The first spare then reaches that level, and the second is refused with a
		// different toast.
		Assert.True(select.SelectByUID(last[0].uniqueID));
		Assert.False(select.SelectByUID(last[1].uniqueID));
		EngineLoop.RunFrames(2);
		Assert.Contains(StringTable.Get("KEY_SMETLGEMITEM_11"), commands_.Show());
	}

	[Fact]
	public void SmeltGem_Elevation_TakesTheGemToItsNextGrade()
	{
		var gem = Give<GemItemInfo>(4005);
		int price = gem.gemItemTableData.elevationPrice;
		// Supplied in the table's own price type, which is also the currency checked below.
		Supply(gem.gemItemTableData.elevationPriceType, price);
		int grade = gem.grade;
		SmeltGemItemState.Instance.selectedInfo = gem;
		OutGameFSM.instance.SetNextState(OutGameFSMType.SmeltGemItem);
		EngineLoop.RunFrames(2);
		// Read after the supply, so the expected balance is before minus price.
		int before = OutGameFlow.Currency(gem.gemItemTableData.elevationPriceType);

		Run("click UpgradeGem_ChangeResultElevationButtonUI OnElevationClick");

		Assert.Equal(grade + 1, gem.grade);
		Assert.Equal(before - price, OutGameFlow.Currency(gem.gemItemTableData.elevationPriceType));
		Assert.True(Open(PopupUIType.ItemResult));
	}

	// ---- elixir ----

	[Fact]
	public void Elixir_LevelUpWithItsMaterials_TheNoticeShows_OtherwiseTheToast()
	{
		// The first elixir in the selected avatar's slot.
		var elixir = AccountInfo<AvatarInfoManager>.instance.selectedAvatarInfo.elixirSlot.GetElixirInfoByIndex(0);
		int level = elixir.level;
		Run("click LobbyState OnChangeStateByFSMType Elixir");
		// Opens the status view whose level-up button is clicked below.
		Run("click Elixir_ElixirListItemUI OnShowStatusClick");

		// No material yet: the code's toast, nothing paid.
		int coins = OutGameFlow.Currency(CurrencyType.Coin);
		Run("click Elixir_ElixirStatusButtonUI OnLevelUpClick");
		Assert.Contains(StringTable.Get("KEY_ELIXIR_8"), commands_.Show());
		// Without the material the level stays the same.
		Assert.Equal(level, elixir.level);

		var material = elixir.levelTableData.GetMaterialItemDataByIndex(0);
		// Item1 is the material's id and Item2 its count, created exactly as required.
		Items.CreateItemInfo(material.Item1, material.Item2);
		int price = elixir.levelTableData.price;
		// Supplying exactly the price means the balance should return to the value read before the
		// supply.
		Supply(CurrencyType.Coin, price);
		Run("click Elixir_ElixirStatusButtonUI OnLevelUpClick");

		Assert.Equal(level + 1, elixir.level);
		Assert.Equal(coins, OutGameFlow.Currency(CurrencyType.Coin));
		// obj_ is the notice's own object, active after a level-up.
		Assert.True(Shown(ElixirLevelUpNoticeUI.instance, "obj_"));
	}

	[Fact]
	public void Elixir_LimitBreak_ThePopupShowsBothLevels()
	{
		var slot = AccountInfo<AvatarInfoManager>.instance.selectedAvatarInfo.elixirSlot;
		var elixirs = AccountInfo<ElixirInfoManager>.instance;
		// The slot breaks its limit once every elixir is at its max level.
		for (int i = 0; i < slot.GetCountOfElixirInfo(); ++i)
		{
			var elixir = slot.GetElixirInfoByIndex(i);
			// Each elixir is levelled through the manager directly, creating its first listed
			// material before every step, until it reports its max level.
			while (false == elixir.isMaxLevel)
			{
				var material = elixir.levelTableData.GetMaterialItemDataByIndex(0);
				Items.CreateItemInfo(material.Item1, material.Item2);
				Assert.True(elixirs.LevelUpElixir(elixir.uniqueID));
			}
		}
		int level = slot.limitbreakLevel;
		int price = slot.nextLimitbreakLevelData.price;
		// Supplied in the next limitbreak level's own price type.
		Supply(slot.nextLimitbreakLevelData.priceType, price);
		Run("click LobbyState OnChangeStateByFSMType Elixir");

		Run("click Elixir_BarStatusButtonUI OnLimitbreakLevelUpClick");

		Assert.Equal(level + 1, slot.limitbreakLevel);
		Assert.True(Open(PopupUIType.ElixirLimitbreakLevelUp));
		string shown = commands_.Show();
		// The popup text must contain the new level number.
		Assert.Contains((level + 1).ToString(), shown);
	}

	// ---- skills ----

	[Fact]
	public void Skill_LevelUp_OnlyWhenUnlockedAndThePointsSuffice()
	{
		var avatar = AccountInfo<AvatarInfoManager>.instance.selectedAvatarInfo;
		// The list's last skill, as its own row picks it.
		int last = AccountInfo<SkillInfoManager>.instance.GetCountOfSkill() - 1;
		// The last skill in the manager, matched by index with the list row clicked below.
		var skill = AccountInfo<SkillInfoManager>.instance.GetSkillInfoByIndex(last);
		int level = skill.level;
		Run("click LobbyState OnChangeStateByFSMType Skill");
		// "#" plus the index picks that row among the list items.
		Run("click Skill_SkillInfoListItemUI#" + last + " OnChangePageClick");
		// Precondition: the next level is unlocked at the avatar's current level.
		Assert.True(skill.GetNextSkillLevelData().IsUnLock(avatar.level));

		// Unlocked, but no skill point: the code's message, nothing paid.
		AccountInfo<CurrencyInfoManager>.instance.Consume(CurrencyType.SkillPoint, OutGameFlow.Currency(CurrencyType.SkillPoint));
		// Read after emptying skill points, to show that the refused click costs no coins.
		int coins = OutGameFlow.Currency(CurrencyType.Coin);
		Run("click Skill_SkillStatusRequireViewUI OnUpgradeSkillClick");
		Assert.Contains(StringTable.Get("KEY_SKILL_11"), commands_.Show());
		Assert.Equal(level, skill.level);
		Assert.Equal(coins, OutGameFlow.Currency(CurrencyType.Coin));
		// Lets the shown message run its time out before the next click.
		EngineLoop.RunSeconds(2.5f);

		var next = skill.GetNextSkillLevelData();
		// Each price entry is a currency and an amount, supplied exactly.
		for (int i = 0; i < next.GetCountOfPriceData(); ++i)
			Supply(next.GetPriceDataByIndex(i).Item1, next.GetPriceDataByIndex(i).Item2);
		Run("click Skill_SkillStatusRequireViewUI OnUpgradeSkillClick");

		Assert.Equal(level + 1, skill.level);
		// Skill points return to zero and coins return to their earlier value, so each supplied
		// price was consumed exactly.
		Assert.Equal(0, OutGameFlow.Currency(CurrencyType.SkillPoint));
		Assert.Equal(coins, OutGameFlow.Currency(CurrencyType.Coin));
		// The upgrade notice's object is active after the level-up.
		Assert.True(Shown(SkillUpgradeNoticeUI.instance, "obj_"));
		EngineLoop.RunSeconds(2.5f);

		// The level after asks for a higher avatar level: the other message.
		Assert.False(skill.GetNextSkillLevelData().IsUnLock(avatar.level));
		// The next level is locked by the avatar level, so the click is refused with KEY_SKILL_10.
		Run("click Skill_SkillStatusRequireViewUI OnUpgradeSkillClick");
		Assert.Contains(StringTable.Get("KEY_SKILL_10"), commands_.Show());
		// The skill stays one level up from the start.
		Assert.Equal(level + 1, skill.level);
	}
}
