using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Common;
using Common.UI;
using OutGame.UI;
using UnityEngine;
using static Start.Structure;

namespace Start
{
	/// <summary>
	/// The structure of the OutGame menu pages that the scene's prefabs held: quests, shop, mail,
	/// ranking and dungeon choice. Their item pools (scroll lists under a wrap content, tab rows),
	/// the tabs that tell sibling items apart by an enum, the toggles that switch tab pages, and
	/// the price widgets' parts. Called by the OutGame scene build once its pages exist, before the
	/// blanks are filled. Also the store's product list of the IAPAgent (WireProducts).
	/// </summary>
	public static class OutGameMenus
	{
		public static void Build(GameObject root)
		{
			Quest(root.GetComponentInChildren<QuestPageUI>(true));
			Shop(root.GetComponentInChildren<ShopPageUI>(true));
			Mail(root.GetComponentInChildren<MailPageUI>(true));
			Ranking(root.GetComponentInChildren<RankingPageUI>(true));
			SelectPlayOption(root.GetComponentInChildren<SelectPlayOptionPageUI>(true));
			EliteDungeonClear(root.GetComponentInChildren<EliteDungeonClearPopupUI>(true));
			PurchaseNotification(root.GetComponentInChildren<PurchaseNotificationPopupUI>(true));
		}

		/// <summary>
		/// The store's products of the IAPAgent prefab: one a product id of the shop table (its
		/// cash products), the same id on every store. The billing stand-in knows these and answers
		/// unpaid. Set before the agent's first Init (the ServerConnect scene inits it).
		/// </summary>
		public static void WireProducts()
		{
			var agent = IAPAgent.instance;
			var list = (List<IAPAgent.Products>)Get(agent, "products_list_");
			if (agent.isInited || list.Count > 0)
				return;

			var shop = Resources.Load<TextAsset>("Table/shop");
			using (XmlReader reader = XmlReader.Create(new StringReader(shop.text)))
			{
				while (reader.Read())
				{
					string id = XmlNodeType.Element == reader.NodeType ? reader.GetAttribute("product_id") : null;
					if (false == string.IsNullOrEmpty(id) && false == list.Exists(v => v.productID == id))
						list.Add(new IAPAgent.Products { productID = id, AOSID = id, IOSID = id });
				}
			}
		}

		// ---- quests: a tab a quest group and the level tab; the quest page and the level page ----

		static void Quest(QuestPageUI page)
		{
			var tabs = Part<Quest_TabListUI>(page, "tab_list_ui_");
			foreach (Quest_QuestTabUI tab in Pool<Quest_QuestTabUI>(tabs, "tab_ui_list_", 4))
				Pool<UILabel>(tab, "category_name_label_list_", 1);

			var pages = Part<Quest_PageListUI>(page, "page_list_ui_");
			var quest = Part<Quest_QuestPageUI>(pages, "quest_page_ui_");
			var sub = Part<Quest_QuestPageSubCategoryListUI>(quest, "sub_category_list_ui_");
			foreach (Quest_QuestPageSubCategoryListItemUI item in Pool<Quest_QuestPageSubCategoryListItemUI>(sub, "item_ui_list_", 4))
				Pool<UILabel>(item, "sub_category_name_label_list_", 1);
			var info = Part<Quest_QuestPageInfoListUI>(quest, "info_list_ui_");
			foreach (Quest_QuestPageInfoListItemUI item in Wrap<Quest_QuestPageInfoListItemUI>(info, 6))
				Pool<Slot_RewardUI>(Part<Quest_QuestPageInfoListItemRewardListUI>(item, "reward_list_ui_"), "reward_ui_list_", 2);

			var level = Part<Quest_AvatarAchievementLevelPageUI>(pages, "avatar_achievement_level_page_ui_");
			var levels = Part<Quest_AvatarAchievementLevelPageLevelInfoListUI>(level, "level_info_list_ui_");
			foreach (Quest_AvatarAchievementLevelPageLevelInfoListItemUI item in Pool<Quest_AvatarAchievementLevelPageLevelInfoListItemUI>(levels, "item_ui_list_", 5, Scroll(levels).gameObject))
				Pool<Quest_LevelInfoListItemAbilityListItemUI>(Part<Quest_LevelInfoListItemAbilityListUI>(item, "ability_list_ui_"), "item_ui_list_", 3);
		}

		// ---- shop: a tab a category; the Box and Package product pages and the Annuity page ----

		static void Shop(ShopPageUI page)
		{
			var tabs = Part<Shop_CategoryTabListUI>(page, "tab_list_ui_");
			var categories = new object[] { ShopCategory.Box, ShopCategory.Package, ShopCategory.Annuity };
			foreach (Shop_CategoryTabUI tab in PerValue<Shop_CategoryTabUI>(tabs, "tab_ui_list_", "category_", categories))
				Pool<UILabel>(tab, "name_label_list_", 1);

			var list = Part<Shop_CategoryPageListUI>(page, "page_list_ui_");
			var pages = new List<Shop_CategoryPageUI>();
			foreach (ShopCategory category in new[] { ShopCategory.Box, ShopCategory.Package })
			{
				var product = Child<Shop_ProductPageUI>(list.gameObject, "Shop_ProductPageUI_" + category);
				Set(product, "category_", category);
				var sub_tabs = Part<Shop_ProductPageTabListUI>(product, "tab_list_ui_");
				foreach (Shop_ProductPageTabListItemUI tab in Pool<Shop_ProductPageTabListItemUI>(sub_tabs, "item_ui_list_", 4))
					Pool<UILabel>(tab, "category_name_label_list_", 1);
				var infos = Part<Shop_ProductPageShopInfoListUI>(product, "shop_info_list_ui_");
				foreach (Shop_ProductPageShopInfoListItemUI item in Pool<Shop_ProductPageShopInfoListItemUI>(infos, "item_ui_list_", 6, Scroll(infos).gameObject))
					Price(Part<Shop_ProductPageShopInfoListItemButtonUI>(item, "button_ui_"), "price_ui_");
				pages.Add(product);
			}

			var annuity = Child<Shop_AnnuityPageUI>(list.gameObject, "Shop_AnnuityPageUI");
			var annuity_tabs = Part<Shop_AnnuityPageTabListUI>(annuity, "tab_list_ui_");
			foreach (Shop_AnnuityPageTabListItemUI tab in Pool<Shop_AnnuityPageTabListItemUI>(annuity_tabs, "item_ui_list_", 3))
				Pool<UILabel>(tab, "product_name_label_list_", 1);
			var annuity_info = Part<Shop_AnnuityPageShopInfoUI>(annuity, "shop_info_ui_");
			Price(Part<Shop_AnnuityPageShopInfoProductInfoUI>(annuity_info, "product_info_ui_"), "price_ui_");
			var quests = Part<Shop_AnnuityPageShopInfoQuestListUI>(annuity_info, "quest_list_ui_");
			foreach (Shop_AnnuityPageShopInfoQuestListItemUI item in Wrap<Shop_AnnuityPageShopInfoQuestListItemUI>(quests, 4))
				Pool<Slot_RewardUI>(item, "reward_ui_list_", 2);
			pages.Add(annuity);
			Set(list, "page_ui_list_", pages);
		}

		// ---- mail: a tab and a tab page a mail type, switched by the tabs' toggles (System first:
		// the server's reward mails are System mails; the page opens on Event) ----

		static void Mail(MailPageUI page)
		{
			var tabs = new List<Mail_TabUI>();
			var pages = new List<Mail_TabPageUI>();
			foreach (MailType type in new[] { MailType.System, MailType.Event })
			{
				var tab_page = Child<Mail_TabPageUI>(page.gameObject, "Mail_TabPageUI_" + type);
				Set(tab_page, "mail_type_", type);
				foreach (Mail_InfoUI item in Wrap<Mail_InfoUI>(tab_page, 6, "info_ui_list_"))
					Set(item, "owner_", page);
				pages.Add(tab_page);

				var tab = Child<Mail_TabUI>(page.gameObject, "Mail_TabUI_" + type);
				Set(tab, "mail_type_", type);
				Set(tab, "toggle_", Toggle(tab.gameObject, tab_page, 1));
				tabs.Add(tab);
			}
			Set(page, "tab_ui_list_", tabs);
			Set(page, "page_ui_list_", pages);
		}

		// ---- ranking: a tab page a ranking type, each with its own rows; the first is the default tab ----

		static void Ranking(RankingPageUI page)
		{
			var kinds = new[]
			{
				Tuple.Create(RankingType.Type1, typeof(Ranking_LevelRankingListItemUI), typeof(Ranking_LevelRankingMyRankingUI)),
				Tuple.Create(RankingType.Type2, typeof(Ranking_BattlePowerRankingListItemUI), typeof(Ranking_BattlePowerRankingMyRankingUI)),
				Tuple.Create(RankingType.Type3, typeof(Ranking_InfinityDungeonRankingListItemUI), typeof(Ranking_InfinityDungeonRankingMyRankingUI)),
			};
			foreach (var kind in kinds)
			{
				var tab_page = Child<Ranking_TabPageUI>(page.gameObject, "Ranking_TabPageUI_" + kind.Item1);
				Set(tab_page, "ranking_type_", kind.Item1);
				Set(tab_page, "owner_", page);
				Set(tab_page, "my_ranking_ui_", Child(tab_page.gameObject, "my_ranking_ui").AddComponent(kind.Item3));

				var scroll = Scroll(tab_page);
				var wrap = Child<UIWrapContent>(scroll.gameObject, "wrap_content");
				Set(tab_page, "wrap_content_", wrap);
				var items = new List<Ranking_ListItemUI>();
				for (int i = 0; i < 6; ++i)
					items.Add((Ranking_ListItemUI)Child(wrap.gameObject, string.Format("Item_{0:00}", i)).AddComponent(kind.Item2));
				Set(tab_page, "item_ui_list_", items);

				UIToggle toggle = Toggle(Child(page.gameObject, "Tab_" + kind.Item1), tab_page, 2);
				if (RankingType.Type1 == kind.Item1)
					Set(page, "default_tab_", toggle);
			}
		}

		// ---- dungeon choice: the mode list, then one list a dungeon type ----

		static void SelectPlayOption(SelectPlayOptionPageUI page)
		{
			var modes = Child<SelectPlayOption_SelectModeListUI>(page.gameObject, "SelectModeListUI");
			var types = new object[] { DungeonType.Normal, DungeonType.Daily, DungeonType.Elite, DungeonType.Infinity };
			PerValue<SelectPlayOption_SelectModeListItemUI>(modes, "item_ui_list_", "dungeon_type_", types);

			var dungeons = Child<SelectPlayOption_SelectDungeonListUI>(page.gameObject, "SelectDungeonListUI");
			var normal = Child<SelectPlayOption_SelectNormalDungeonUI>(dungeons.gameObject, "SelectNormalDungeonUI");
			Wrap<SelectNormalDungeon_ItemUI>(normal, 4, "item_ui_list_", true);

			var daily = Child<SelectPlayOption_SelectDailyDungeonUI>(dungeons.gameObject, "SelectDailyDungeonUI");
			var daily_tabs = Part<SelectDailyDungeon_TabListUI>(daily, "tab_list_ui_");
			var days = new List<object>();
			for (DailyType day = DailyType.Monday; day < DailyType.Max; ++day)
				days.Add(day);
			foreach (SelectDailyDungeon_TabListItemUI tab in PerValue<SelectDailyDungeon_TabListItemUI>(daily_tabs, "item_ui_list_", "daily_type_", days.ToArray()))
				Pool<UILabel>(tab, "name_label_list_", 1);
			var daily_info = Part<SelectDailyDungeon_DailyInfoUI>(daily, "daily_info_ui_");
			Pool<SelectDailyDungeon_DailyInfoListItemUI>(daily_info, "item_ui_list_", 3);

			var elite = Child<SelectPlayOption_SelectEliteDungeonUI>(dungeons.gameObject, "SelectEliteDungeonUI");
			var elite_list = Part<SelectEliteDungeon_InfoListUI>(elite, "info_list_ui_");
			foreach (SelectEliteDungeon_InfoListItemUI item in Wrap<SelectEliteDungeon_InfoListItemUI>(elite_list, 4))
				Pool<SelectEliteDungeon_InfoListItemClearUI>(item, "clear_ui_list_", 3);
			var elite_status = Part<SelectEliteDungeon_StatusUI>(elite, "status_ui_");
			Price(Part<SelectEliteDungeon_StatusEnterInfoUI>(elite_status, "enter_info_ui_"), "price_ui_");
			var clear_info = Part<SelectEliteDungeon_StatusClearInfoUI>(elite_status, "clear_info_ui_");
			Pool<SelectEliteDungeon_StatusClearInfoClearUI>(clear_info, "clear_ui_list_", 3);
			Pool<SelectEliteDungeon_StatusClearInfoTypeUI>(clear_info, "type_ui_list_", 3);
			Pool<Slot_RewardUI>(Part<SelectEliteDungeon_StatusRewardUI>(elite_status, "reward_ui_"), "reward_ui_list_", 4);

			var infinity = Child<SelectPlayOption_SelectInifinityDungeonUI>(dungeons.gameObject, "SelectInfinityDungeonUI");
			var infinity_list = Part<SelectInfinityDungeon_InfoListUI>(infinity, "info_list_ui_");
			Pool<SelectInfinityDungeon_InfoListItemUI>(infinity_list, "item_ui_list_", 4, Scroll(infinity_list).gameObject);
			var infinity_status = Part<SelectInfinityDungeon_StatusUI>(infinity, "status_ui_");
			Pool<Slot_RewardUI>(Part<SelectInfinityDungeon_StatusRewardListUI>(infinity_status, "first_reward_list_ui_"), "reward_ui_list_", 4);
			Pool<Slot_RewardUI>(Part<SelectInfinityDungeon_StatusRewardListUI>(infinity_status, "reward_list_ui_"), "reward_ui_list_", 4);
			var result = Part<SelectInfinityDungeon_ClearResultUI>(infinity, "clear_result_ui_");
			Pool<Slot_RewardUI>(Part<SelectInfinityDungeon_ClearResultRewardListUI>(result, "reward_list_ui_"), "reward_ui_list_", 8);

			List<SelectPlayOption_SelectDungeonListItemUI>(dungeons, "item_ui_list_", normal, daily, elite, infinity);
			List<SelectPlayOption_SelectPlayOptionListUI>(page, "select_playoption_ui_", modes, dungeons);
		}

		// ---- the popups of these screens ----

		static void EliteDungeonClear(EliteDungeonClearPopupUI popup)
		{
			Pool<EliteDungeonClear_ClearUI>(Part<EliteDungeonClear_ClearInfoUI>(popup, "clear_info_ui_"), "clear_ui_list_", 3);
			Pool<EliteDungeonClear_TypeUI>(Part<EliteDungeonClear_TypeInfoUI>(popup, "type_info_ui_"), "type_ui_list_", 3);
			Pool<Slot_RewardUI>(Part<EliteDungeonClear_RewardInfoUI>(popup, "reward_info_ui_"), "reward_ui_list_", 8);
		}

		/// <summary>One info view a shop category: the popup shows the one of the product's category.</summary>
		static void PurchaseNotification(PurchaseNotificationPopupUI popup)
		{
			var box = Child<PurchaseNotification_BoxInfoUI>(popup.gameObject, "BoxInfoUI");
			var package = Child<PurchaseNotification_PackageInfoUI>(popup.gameObject, "PackageInfoUI");
			Pool<Slot_RewardUI>(package, "reward_ui_list_", 8);
			var annuity = Child<PurchaseNotification_AnnuityInfoUI>(popup.gameObject, "AnnuityInfoUI");
			foreach (Component info in new Component[] { box, package, annuity })
				Price(info, "price_ui_");
			List<PurchaseNotification_ShopInfoUI>(popup, "shop_info_ui_list_", box, package, annuity);
		}

		// ---- helpers ----

		/// <summary>
		/// owner's price widget: one part a PrintType (Other, Cash, Currency, the order the widget
		/// indexes them in), each holding its own labels, so that only the kind of the price shown
		/// is in sight.
		/// </summary>
		static PriceUI Price(Component owner, string field_name)
		{
			var price = Part<PriceUI>(owner, field_name);
			var other = Child(price.gameObject, "Print_Other");
			var cash = Child(price.gameObject, "Print_Cash");
			var currency = Child(price.gameObject, "Print_Currency");
			Set(price, "other_label_", Child<UILabel>(other, "other_label"));
			Set(price, "cash_label_", Child<UILabel>(cash, "cash_label"));
			Set(price, "currency_icon_texture_", Child<UITexture>(currency, "currency_icon_texture"));
			Set(price, "currency_value_label_", Child<UILabel>(currency, "currency_value_label"));
			List<GameObject>(price, "print_object_list_", other, cash, currency);
			return price;
		}

		/// <summary>A child holding a T, set into owner's field.</summary>
		static T Part<T>(Component owner, string field_name) where T : Component
		{
			T part = Child<T>(owner.gameObject, field_name.Trim('_'));
			Set(owner, field_name, part);
			return part;
		}

		/// <summary>count children of T (under parent, or owner) set into owner's list field.</summary>
		static List<T> Pool<T>(Component owner, string field_name, int count, GameObject parent = null) where T : UnityEngine.Object
		{
			var items = new List<T>();
			for (int i = 0; i < count; ++i)
			{
				var go = Child(parent ?? owner.gameObject, string.Format("{0}_{1:00}", typeof(T).Name, i));
				items.Add(typeof(GameObject) == typeof(T) ? (T)(UnityEngine.Object)go : (T)(UnityEngine.Object)go.AddComponent(typeof(T)));
			}
			Set(owner, field_name, items);
			return items;
		}

		/// <summary>
		/// A vertical scroll list (rows going down: the lists read row i at real index -i), or a
		/// horizontal one (the normal dungeons: item i at real index i), recycled by a wrap content:
		/// owner's scroll_view_, its wrap_content_ and the rows (item_ui_list_ unless named) as the
		/// wrap content's children, named so that their alphabetical order is the list's order.
		/// </summary>
		static List<T> Wrap<T>(Component owner, int count, string list_field = "item_ui_list_", bool horizontal = false) where T : Component
		{
			var scroll = Scroll(owner);
			if (horizontal)
				scroll.movement = UIScrollView.Movement.Horizontal;
			var wrap = Child<UIWrapContent>(scroll.gameObject, "wrap_content");
			Set(owner, "wrap_content_", wrap);
			var items = new List<T>();
			for (int i = 0; i < count; ++i)
				items.Add(Child<T>(wrap.gameObject, string.Format("Item_{0:00}", i)));
			Set(owner, list_field, items);
			return items;
		}

		/// <summary>owner's scroll_view_: a vertical scroll view on its own clipping panel (NGUI's scroll view needs one).</summary>
		static UIScrollView Scroll(Component owner)
		{
			var scroll = Child<UIScrollView>(owner.gameObject, "scroll_view");
			scroll.gameObject.AddComponent<UIPanel>();
			scroll.movement = UIScrollView.Movement.Vertical;
			Set(owner, "scroll_view_", scroll);
			return scroll;
		}

		/// <summary>A tab's toggle (one group a row of tabs) that shows or hides its tab page on change.</summary>
		static UIToggle Toggle(GameObject go, UITabPage page, int group)
		{
			var toggle = go.AddComponent<UIToggle>();
			toggle.group = group;
			toggle.onChange.Add(new EventDelegate(page.OnChangeTab));
			return toggle;
		}
	}
}
