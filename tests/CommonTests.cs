/*
 * Tests the account layer against the loaded game tables through its shared singletons. Each test
 * starts from NewAccount, which clears local storage, initialises the asset and table managers
 * once per process and rebuilds and reloads the account manager from empty text. The tests then
 * drive the quest, currency, item and record managers and check their state. Some tests compare
 * saved data through AccountSnapshot, which reads each listed manager's save JSON by reflection.
 * Because the managers are process-wide, any handler or clock change a test makes is undone in a
 * finally block.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Common;
using UnityEngine;
using Xunit;

// The account managers are shared singletons on the one engine stand-in.
[Collection("Engine")]
public class CommonTests
{
    // A fresh account on the loaded tables, as the game has it after its first login.
    private static void NewAccount()
    {
        // Setting the invariant culture first makes number formatting and parsing in the loaded
        // data independent of the host machine's language.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // Wiping PlayerPrefs keeps a save or login id written by an earlier test, such as the
        // save/load test, from being found by this account.
        PlayerPrefs.DeleteAll();
        // The asset and table managers are only initialised when not yet inited, so the tables
        // load once and stay loaded across tests.
        if (!GameAssetDataManager.instance.isInited)
            GameAssetDataManager.instance.Init();
        if (!GameTableManager.instance.isInited)
            GameTableManager.instance.Init();
        // UnInit runs only on an inited manager; the following Init then always starts from a
        // torn-down state, whatever the previous test left.
        if (AccountInfoManager.instance.isInited)
            AccountInfoManager.instance.UnInit();
        AccountInfoManager.instance.Init();
        // Empty text is the new-account case: the save/load test checks that firstLogin is true
        // and an avatar is selected after this.
        AccountInfoManager.instance.LoadFromJsonText(string.Empty);
    }

    /// <summary>
    /// Only the managers named here are compared by the save/load test; a manager left out of this
    /// array is neither snapshotted nor checked.
    /// </summary>
    private static readonly Type[] AccountInterfaces =
    {
        typeof(CurrencyInfoManager), typeof(AvatarInfoManager), typeof(ItemInfoManager), typeof(DungeonInfoManager),
        typeof(SkillInfoManager), typeof(MailInfoManager), typeof(QuestInfoManager), typeof(AttendanceInfoManager),
        typeof(SerialADInfoManager), typeof(ElixirInfoManager), typeof(RankingInfoManager), typeof(ShopInfoManager),
        typeof(RecordInfoManager), typeof(RewardInfoManager),
    };

    // Every account manager's save text, by manager.
    private static Dictionary<string, string> AccountSnapshot()
    {
        var result = new Dictionary<string, string>();
        foreach (Type type in AccountInterfaces)
        {
            // Each closed AccountInfo<T> has its own static "instance" field, so the generic type
            // is closed over the manager type at run time and the static field is read with a null
            // target, then cast to the non-generic AccountInfo base.
            var info = (AccountInfo)typeof(AccountInfo<>).MakeGenericType(type).GetField("instance").GetValue(null);
            LitJson.JsonData jdata = info.SaveToJsonData();
            // A manager with no save data is stored as the text "null", so an absent save on both
            // sides still compares equal; keys are type names, and a repeated name would make Add
            // throw.
            result.Add(type.Name, null == jdata ? "null" : jdata.ToJson());
        }
        return result;
    }

    // The first quest, in table order, of an unlocked group that shows and matches.
    private static QuestInfo FindQuest(Func<QuestInfoGroup, QuestInfo, bool> match, out QuestInfoGroup group)
    {
        QuestInfoManager manager = AccountInfo<QuestInfoManager>.instance;
        // Groups are walked by index, then quests within a group, and the first hit is returned
        // together with its group.
        for (int i = 0; i < manager.GetCountOfGroupData(); ++i)
        {
            group = manager.GetQuestInfoGroupByIndex(i);
            for (int j = 0; j < group.GetCountOfQuestInfo(); ++j)
            {
                QuestInfo info = group.GetQuestInfoByIndex(j);
                // The unlock and exposable checks run before match, so match never sees a locked
                // group or a hidden quest.
                if (group.isUnlock && info.isExposable && match(group, info))
                    return info;
            }
        }
        // With no match, both the quest and its group come back null; callers assert on the quest.
        group = null;
        return null;
    }

    // A quest under way that has a reward.
    private static QuestInfo FindOpenQuest(out QuestInfoGroup group)
    {
        // Open means not yet achieved and with at least one reward row in its table data.
        return FindQuest((g, q) => !q.isAchieved && 0 < q.questTableData.GetCountOfRewardData(), out group);
    }

    [Fact]
    public void Quest_CountsItsEventsAndGivesItsRewardOnce()
    {
        NewAccount();
        QuestInfoGroup group;
        QuestInfo quest = FindOpenQuest(out group);
        Assert.NotNull(quest);
        QuestInfoManager manager = AccountInfo<QuestInfoManager>.instance;
        var completed = new List<QuestInfo>();
        QuestInfoManagerImpl.OnCompleteQuest on_complete = (g, q) => completed.Add(q);
        manager.onCompleteQuest += on_complete;
        try
        {
            int condition = quest.questTableData.conditionValue;

            // Not complete yet: no reward to take.
            manager.AchieveQuest(quest.questType, condition, quest.achieveMaxCount - 1);
            Assert.False(quest.isComplete);
            Assert.Empty(manager.GetQuestRewardListByQuestID(group.groupID, quest.questID));

            // Another kind of event does not count.
            QuestType other = (QuestType.LoginDaily == quest.questType) ? QuestType.UseHpPotion : QuestType.LoginDaily;
            manager.AchieveQuest(other, condition, 1);
            Assert.Equal(quest.achieveMaxCount - 1, quest.achieveCount);

            // Five more events overshoot the one still needed; the next assertion shows the count
            // stops at achieveMaxCount instead of exceeding it.
            manager.AchieveQuest(quest.questType, condition, 5);
            Assert.True(quest.isComplete);
            Assert.Equal(quest.achieveMaxCount, quest.achieveCount);
            Assert.Contains(quest, completed);
            Assert.True(group.HasGainable());

            // This first request hands out the rewards in table-row order and marks the quest as
            // gained, which is why the identical request below comes back empty.
            List<RewardInfo> rewards = manager.GetQuestRewardListByQuestID(group.groupID, quest.questID);
            Assert.Equal(quest.questTableData.GetCountOfRewardData(), rewards.Count);
            for (int i = 0; i < rewards.Count; ++i)
                Assert.Equal(quest.questTableData.GetRewardDataByIndex(i).itemID, rewards[i].itemID);
            Assert.True(quest.isGainedReward);

            // Taken once only.
            Assert.Empty(manager.GetQuestRewardListByQuestID(group.groupID, quest.questID));
        }
        finally
        {
            // The manager outlives the test, so the handler is removed even when an assertion
            // fails.
            manager.onCompleteQuest -= on_complete;
        }
    }

    [Fact]
    public void Quest_NewDayResetsDailyGroupAndCountsTheLogin()
    {
        NewAccount();
        QuestInfoManager manager = AccountInfo<QuestInfoManager>.instance;
        QuestInfoGroup daily;
        // The login quest of an always-unlocked daily group is wanted, because a new day must
        // reset that group without any unlock step.
        QuestInfo login = FindQuest((g, q) => g.isAlwaysUnlock && QuestSpanType.Daily == g.questGroupTableData.spanType && QuestType.LoginDaily == q.questType, out daily);
        QuestInfoGroup other_group;
        // A second quest in the same group that needs more than one event, so one event leaves a
        // count of 1 that a reset visibly returns to 0.
        QuestInfo other = FindQuest((g, q) => g == daily && 1 < q.achieveMaxCount, out other_group);
        Assert.NotNull(login);
        Assert.NotNull(other);

        // The first login of the account counts; its reward is taken, another quest is under way.
        Assert.True(login.isComplete);
        Assert.NotEmpty(manager.GetQuestRewardListByQuestID(daily.groupID, login.questID));
        manager.AchieveQuest(other.questType, other.questTableData.conditionValue, 1);
        Assert.Equal(1, other.achieveCount);
        try
        {
            // Moving the server clock a day ahead and running one account frame is what lets the
            // daily group notice the new day.
            Net.ServerDateTime.dateTime = DateTime.UtcNow.AddDays(1);
            AccountInfoManager.instance.MoveFrame();

            // After the reset the group is live again, the other quest is back to 0, and the login
            // counts anew as complete but with its reward not yet taken.
            Assert.False(daily.isExpiredFinishTime);
            Assert.Equal(0, other.achieveCount);
            Assert.True(login.isComplete);
            Assert.False(login.isGainedReward);
        }
        finally
        {
            // The clock is set back to now in finally so later tests do not run a day ahead.
            Net.ServerDateTime.dateTime = DateTime.UtcNow;
        }
    }

    [Fact]
    public void Quest_GoldSupplyCountsForGainCoin()
    {
        NewAccount();
        QuestInfoGroup group;
        QuestInfo gain_coin = FindQuest((g, q) => QuestType.GainCoin == q.questType, out group);
        Assert.NotNull(gain_coin);

        int before = gain_coin.achieveCount;
        // RedCash leaves the GainCoin count unchanged; only Coin supply moves it, here by 1 for a
        // supply of 1.
        AccountInfo<CurrencyInfoManager>.instance.Supply(CurrencyType.RedCash, 1);
        Assert.Equal(before, gain_coin.achieveCount);
        AccountInfo<CurrencyInfoManager>.instance.Supply(CurrencyType.Coin, 1);
        Assert.Equal(before + 1, gain_coin.achieveCount);
    }

    [Fact]
    public void Account_NewAccountHasDefaultsAndSavedAccountLoadsBackEqual()
    {
        NewAccount();
        AccountInfoManager account = AccountInfoManager.instance;

        // A new account: its avatar is chosen and it has no saved money spent.
        Assert.True(account.isLoaded);
        Assert.True(account.firstLogin);
        Assert.NotNull(AccountInfo<AvatarInfoManager>.instance.selectedAvatarInfo);
        Assert.True(0 < AccountInfo<ItemInfoManager>.instance.inventory.maxSlotCount);

        // Change it, then keep it in local storage.
        account.userID = 4711;
        account.userName = "tester";
        account.geoIP = new GeoIPData("KR", new double[] { 37.5, 127.0 });
        AccountInfo<CurrencyInfoManager>.instance.Supply(CurrencyType.Coin, 1234);
        AccountInfo<CurrencyInfoManager>.instance.Supply(CurrencyType.BlueCash, 56);
        QuestInfoGroup group;
        QuestInfo quest = FindOpenQuest(out group);
        // No open quest is acceptable on some tables, so the quest step is skipped rather than
        // failed.
        if (null != quest)
            AccountInfo<QuestInfoManager>.instance.AchieveQuest(quest.questType, quest.questTableData.conditionValue, 1);
        List<int> equipment_ids = GameTable<ItemTableDataManager>.instance.GetItemIDListByItemType(ItemType.Equipment);
        // Assumes the item table has at least one equipment item.
        AccountInfo<ItemInfoManager>.instance.CreateItemInfo(equipment_ids[0], 1);
        int coin = AccountInfo<CurrencyInfoManager>.instance.Value(CurrencyType.Coin);
        account.SaveToLocal();
        Dictionary<string, string> saved = AccountSnapshot();
        // The login count is read before the restart because the coming load adds one.
        int logins = AccountInfo<RecordInfoManager>.instance.GetRecordValueByRecordType(RecordType.LoginCount);

        // A restart: the login id and the save come back from PlayerPrefs.
        account.UnInit();
        account.Init();
        Assert.Equal(4711, account.userID);
        account.LoadFromLocalWhenLatest();

        Assert.True(account.isLoaded);
        Assert.Equal("tester", account.userName);
        Assert.Equal("KR", account.geoIP.country);
        Assert.Equal(new double[] { 37.5, 127.0 }, account.geoIP.location);
        Assert.Equal(coin, AccountInfo<CurrencyInfoManager>.instance.Value(CurrencyType.Coin));
        // Every load counts one login; the rest comes back as it was saved.
        Assert.Equal(logins + 1, AccountInfo<RecordInfoManager>.instance.GetRecordValueByRecordType(RecordType.LoginCount));
        // Overlay writes the saved login count back, so the Record manager's snapshot matches
        // despite the extra login the load added.
        AccountInfo<RecordInfoManager>.instance.Recording(RecordType.LoginCount, logins, RecordingOption.Overlay);
        Dictionary<string, string> loaded = AccountSnapshot();
        foreach (var pair in saved)
            Assert.Equal(pair.Key + pair.Value, pair.Key + loaded[pair.Key]);
    }

    [Fact]
    public void Account_AnOlderSaveWithoutARowOrAnEmptyListLoads()
    {
        NewAccount();
        AccountInfoManager account = AccountInfoManager.instance;
        Assert.NotNull(AccountInfo<AvatarInfoManager>.instance.selectedAvatarInfo.itemEquipSlot);
        // The save text is compressed, so it is decompressed before LitJson can parse it, and
        // recompressed before loading below.
        LitJson.JsonData root = LitJson.JsonMapper.ToObject(Utility.StringCompress.Decompress(account.SaveToJsonText()));
        // Saved before the first attendance row was added, by a build that left an empty slot's item list out.
        ((System.Collections.IDictionary)root["Attendance"]).Remove("attendance_id_1");
        LitJson.JsonData slots = root["Item"]["equip_slot_list"];
        for (int i = 0; i < slots.Count; ++i)
            ((System.Collections.IDictionary)slots[i]).Remove("item_list");

        account.UnInit();
        account.Init();
        account.LoadFromJsonText(Utility.StringCompress.Compress(root.ToJson()));

        // Only a successful load is asserted; the content of the missing row or list is not
        // checked.
        Assert.True(account.isLoaded);
    }

    [Fact]
    public void Currency_ConsumeRefusesOverspendAndRefundRestores()
    {
        NewAccount();
        CurrencyInfoManager currency = AccountInfo<CurrencyInfoManager>.instance;
        currency.Supply(CurrencyType.RedCash, 500);
        // The held amount is read after the supply because a new account may already hold some
        // RedCash.
        int held = currency.Value(CurrencyType.RedCash);

        Assert.True(currency.IsConsumable(CurrencyType.RedCash, held));
        Assert.False(currency.IsConsumable(CurrencyType.RedCash, held + 1));
        // An Unknown currency is refused even for an amount of 0.
        Assert.False(currency.IsConsumable(CurrencyType.Unknown, 0));

        currency.Consume(CurrencyType.RedCash, 300);
        Assert.Equal(held - 300, currency.Value(CurrencyType.RedCash));
        currency.Supply(CurrencyType.RedCash, 300);
        Assert.Equal(held, currency.Value(CurrencyType.RedCash));

        // Spending more than is held leaves nothing, never a debt.
        currency.Consume(CurrencyType.RedCash, held + 10);
        Assert.Equal(0, currency.Value(CurrencyType.RedCash));
    }

    [Fact]
    public void Item_FullInventoryRefusesNewItemsUntilExtended()
    {
        NewAccount();
        ItemInfoManager items = AccountInfo<ItemInfoManager>.instance;
        ItemInventory inventory = items.inventory;
        List<int> equipment_ids = GameTable<ItemTableDataManager>.instance.GetItemIDListByItemType(ItemType.Equipment);
        Assert.NotEmpty(equipment_ids);
        int equipment_id = equipment_ids[0];
        Assert.NotNull(inventory.nextInventoryLevelData);

        // The last free slot takes one more full stack of elevation stones (999 a stack).
        items.CreateItemInfo(equipment_id, inventory.leftSlotCount - 1);
        // Item 2004 can still take whatever its current stack has left plus one full 999 stack in
        // the last free slot.
        Assert.True(items.IsCreatableItem(2004, items.GetItemOverlapBinderByItemID(2004).leftOverlapCount + 999));
        items.CreateItemInfo(equipment_id, inventory.leftSlotCount);
        Assert.True(inventory.isMaxCount);
        Assert.False(items.IsCreatableItem(equipment_id, 1));

        int level = inventory.level;
        // The slot increase is read before the level-up, and afterward exactly that many slots are
        // free: with 10 added, 10 items fit and 11 are refused.
        int added = inventory.addSlotCount;
        Assert.True(items.LevelUpInventory());
        Assert.True(inventory.level > level);
        Assert.Equal(added, inventory.leftSlotCount);
        Assert.True(items.IsCreatableItem(equipment_id, added));
        Assert.False(items.IsCreatableItem(equipment_id, added + 1));
    }
}
