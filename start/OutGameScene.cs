using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Common;
using OutGame;
using OutGame.FSM;
using OutGame.UI;
using UnityEngine;
using static Start.Structure;

namespace Start
{
	/// <summary>
	/// The OutGame scene (the lobby and its menus): OutGameManager, OutGameFSM with its 13 states,
	/// OutGameUI with its top bars, pages and popups, the lobby actor and camera, the agents, the
	/// notice UIs and the shared UI; then the blanks. The "Lobby" sub-scene is built apart.
	/// </summary>
	public static class OutGameScene
	{
		/// <summary>How long a notice (level up, ranking change...) stays on screen.</summary>
		public const float NoticeShowTime = 1.5f;

		public static void Build()
		{
			var root = new GameObject("OutGame");
			root.AddComponent<OutGameManager>();

			var fsm = root.AddComponent<OutGameFSM>();
			var states = Child(root, "FSM");
			// One state a OutGameFSMType, in its order.
			States(fsm, "state_machine_",
				states.AddComponent<ReadyState>(),
				states.AddComponent<LobbyState>(),
				states.AddComponent<SelectPlayOptionState>(),
				states.AddComponent<AvatarState>(),
				states.AddComponent<SkillState>(),
				states.AddComponent<ElixirState>(),
				states.AddComponent<QuestState>(),
				states.AddComponent<ShopState>(),
				states.AddComponent<SmeltEquipmentItemState>(),
				states.AddComponent<SmeltGemItemState>(),
				states.AddComponent<MailState>(),
				states.AddComponent<RankingState>(),
				states.AddComponent<LeaveState>());

			BuildUI(root);
			OutGameMenus.Build(root);
			BuildActor(root);
			BuildCamera(root);

			var agents = Child(root, "Agents");
			Child<CurrencyConsumeAgent>(agents, "CurrencyConsumeAgent");
			Child<NoticeUIAgent>(agents, "NoticeUIAgent");
			Child<RankingUpdater>(agents, "RankingUpdater");
			Child<PushEventAgent>(agents, "PushEventAgent");

			var notices = Child(root, "Notices");
			Child<AchievementLevelUpNoticeUI>(notices, "AchievementLevelUpNoticeUI");
			Child<ChangeRankingNoticeUI>(notices, "ChangeRankingNoticeUI");
			Child<ElixirLevelUpNoticeUI>(notices, "ElixirLevelUpNoticeUI");
			Child<SkillUpgradeNoticeUI>(notices, "SkillUpgradeNoticeUI");
			Child<Common.UI.BattlePowerNoticeUI>(notices, "BattlePowerNoticeUI");
			Child<Common.UI.CompleteQuestNoticeUI>(notices, "CompleteQuestNoticeUI");
			Child<Common.UI.AvatarLevelUpNoticeUI>(notices, "AvatarLevelUpNoticeUI");
			foreach (Component notice in notices.GetComponentsInChildren<MonoBehaviour>(true))
				Set(notice, "fsm_", Fsm(notice.gameObject, NoticeGraph("root_object", NoticeShowTime, "Hide")));

			WireAds();

			GameObject[] shared = { Scenes.BuildMessageBox(), Scenes.BuildFadeInOut(), Scenes.BuildWaitRequest(), Scenes.BuildToast() };

			// Every other screen part that runs its open and close through a PlayMaker FSM gets the
			// popup sequence (root_object shown on open, hidden on close).
			PopupFsms(root);
			FillBlanks.Fill(root);
			// The lists of the avatar, smelting, elixir and skill screens (start/OutGameScreens.cs).
			OutGameScreens.Build(root);
			FillBlanks.Fill(shared);
		}

		// ---- OutGameUI: top bars, pages, popups ----

		static void BuildUI(GameObject root)
		{
			var ui = Child<OutGameUI>(root, "OutGameUI");
			var go = ui.gameObject;
			Child<UIRoot>(go, "UIRoot");

			var top_bars = Child<TopBarUIManager>(go, "TopBarUIManager");
			Set(ui, "top_bar_ui_manager_", top_bars);
			var currency = Child<CurrencyTopBarUI>(top_bars.gameObject, "CurrencyTopBarUI");
			List<TopBarUI>(top_bars, "page_ui_list_",
				Child<AvatarInfoTopBarUI>(top_bars.gameObject, "AvatarInfoTopBarUI"),
				Child<BackButtonTopBarUI>(top_bars.gameObject, "BackButtonTopBarUI"),
				currency);
			PerValue<Currency_ItemUI>(currency, "list_ui_", "currency_type_", CurrencyType.Coin, CurrencyType.RedCash, CurrencyType.BlueCash, CurrencyType.SkillPoint);

			var pages = Child<PageUIManager>(go, "PageUIManager");
			Set(ui, "page_ui_manager_", pages);
			var p = pages.gameObject;
			var lobby = Child<LobbyPageUI>(p, "LobbyPageUI");
			List<PageUI>(pages, "temp_page_ui_list_",
				lobby,
				Child<SelectPlayOptionPageUI>(p, "SelectPlayOptionPageUI"),
				Child<AvatarPageUI>(p, "AvatarPageUI"),
				Child<SkillPageUI>(p, "SkillPageUI"),
				Child<ElixirPageUI>(p, "ElixirPageUI"),
				Child<QuestPageUI>(p, "QuestPageUI"),
				Child<ShopPageUI>(p, "ShopPageUI"),
				Child<UpgradeItemPageUI>(p, "UpgradeItemPageUI"),
				Child<UpgradeGemPageUI>(p, "UpgradeGemPageUI"),
				Child<MailPageUI>(p, "MailPageUI"),
				Child<RankingPageUI>(p, "RankingPageUI"));
			BuildLobbyPage(lobby);

			var popups = Child<PopupUIManager>(go, "PopupUIManager");
			Set(ui, "popup_ui_manager_", popups);
			var q = popups.gameObject;
			var option = Child<GameOptionPopupUI>(q, "GameOptionPopupUI");
			var attendance = Child<AttendancePopupUI>(q, "AttendancePopupUI");
			var serial_ad = Child<SerialADPopupUI>(q, "SerialADPopupUI");
			var reward = Child<RewardGainResultPopupUI>(q, "RewardGainResultPopupUI");
			List<PopupUI>(popups, "temp_popup_ui_list_",
				Child<AutoEquipPopupUI>(q, "AutoEquipPopupUI"),
				Child<ItemResultPopupUI>(q, "ItemResultPopupUI"),
				Child<EliteDungeonClearPopupUI>(q, "EliteDungeonClearPopupUI"),
				reward,
				Child<ElixirLimitbreakLevelUpPopupUI>(q, "ElixirLimitbreakLevelUpPopupUI"),
				option,
				Child<PurchaseNotificationPopupUI>(q, "PurchaseNotificationPopupUI"),
				serial_ad,
				attendance,
				Child<InputAvatarNamePopupUI>(q, "InputAvatarNamePopupUI"));
			BuildGameOption(option);

			// The attendance calendar (one slot a day of the table), the serial ads, the reward slots.
			var attendance_list = Child<Attendance_ListUI>(attendance.gameObject, "list_ui");
			Set(attendance, "list_ui_", attendance_list);
			Many<Attendance_ListItemUI>(attendance_list, "item_ui_list_", 28);
			var serial_list = Child<SerialAD_InfoListUI>(serial_ad.gameObject, "reward_list_ui");
			Set(serial_ad, "reward_list_ui_", serial_list);
			Many<SerialAD_InfoUI>(serial_list, "reward_ui_list_", 3);
			Many<Slot_RewardUI>(reward, "reward_ui_list_", 8);
		}

		/// <summary>The lobby's menu groups, each with its own items.</summary>
		static void BuildLobbyPage(LobbyPageUI lobby)
		{
			var main = Child<Lobby_MainMenuGroupUI>(lobby.gameObject, "MainMenuGroup");
			var play = Child<Lobby_PlayGameMenuGroupUI>(lobby.gameObject, "PlayGameMenuGroup");
			var serial_ad = Child<Lobby_SerialADGroupUI>(lobby.gameObject, "SerialADGroup");
			var sub = Child<Lobby_SubMenuGroupUI>(lobby.gameObject, "SubMenuGroup");
			List<Lobby_MenuGroupUI>(lobby, "menu_group_ui_list_", main, play, serial_ad, sub);

			Items<Lobby_MenuItemUI>(main, "item_ui_list_",
				typeof(Lobby_MainMenuGroupItemAvatarUI), typeof(Lobby_MainMenuGroupItemElixirUI), typeof(Lobby_MainMenuGroupItemQuestUI),
				typeof(Lobby_MainMenuGroupItemShopUI), typeof(Lobby_MainMenuGroupItemSkillUI));
			Items<Lobby_MenuItemUI>(play, "item_ui_list_",
				typeof(Lobby_PlayGameMenuGroupItemLastStageUI), typeof(Lobby_PlayGameMenuGroupItemPlayOptionUI));
			Items<Lobby_MenuItemUI>(serial_ad, "item_ui_list_", typeof(Lobby_SerialADGroupItemUI));
			Items<Lobby_MenuItemUI>(sub, "item_ui_list_",
				typeof(Lobby_SubMenuGroupItemAttendanceUI), typeof(Lobby_SubMenuGroupItemMailUI),
				typeof(Lobby_SubMenuGroupItemOptionUI), typeof(Lobby_SubMenuGroupItemRankingUI));
		}

		/// <summary>The options popup: a tab and a page for each GameOptionPopupType, and their items.</summary>
		static void BuildGameOption(GameOptionPopupUI option)
		{
			PerValue<GameOption_TabUI>(option, "tab_ui_list_", "popup_type_",
				GameOptionPopupType.Infomation, GameOptionPopupType.PlayOption, GameOptionPopupType.Settings, GameOptionPopupType.Account);
			var info = Child<GameOption_InfomationPageUI>(option.gameObject, "InfomationPage");
			var play = Child<GameOption_PlayOptionPageUI>(option.gameObject, "PlayOptionPage");
			var settings = Child<GameOption_SettingsPageUI>(option.gameObject, "SettingsPage");
			var account = Child<GameOption_AccountPageUI>(option.gameObject, "AccountPage");
			List<GameOption_PageUI>(option, "page_ui_list_", info, play, settings, account);

			var fps = Child<GameOption_SettingPageFPSUI>(settings.gameObject, "fps_ui");
			Set(settings, "fps_ui_", fps);
			Many<GameOption_SettingPageFPSItemUI>(fps, "item_ui_list_", (int)FrameRateType.Max);
			var quality = Child<GameOption_SettingPageGraphicQualityUI>(settings.gameObject, "graphic_quality_ui");
			Set(settings, "graphic_quality_ui_", quality);
			Many<Common.UI.UIToggleObjects>(quality, "option_list_", Enum.GetValues(typeof(GraphicQualityType)).Length);

			var language = Child<GameOption_PlayOptionPageLanguageUI>(play.gameObject, "language_ui");
			Set(play, "language_ui_", language);
			Many<GameOption_PlayOptionPageLanguageItemUI>(language, "item_ui_list_", Enum.GetValues(typeof(Utility.LanguageType)).Length);
		}

		// ---- the lobby actor and its camera ----

		static void BuildActor(GameObject root)
		{
			var actor = Child<OutGame.ActorObject>(root, "ActorObject");
			Set(actor, "animator_", actor.gameObject.AddComponent<Animator>());
			// One parent a part kind (src/Common/ActorPart.cs indexes the first three).
			var parts = new List<Transform>();
			foreach (string name in new[] { "Part_Body", "Part_Weapon", "Part_SubWeapon" })
				parts.Add(Child(actor.gameObject, name).transform);
			Set(actor, "part_parent_list_", parts);
		}

		static void BuildCamera(GameObject root)
		{
			var controller = Child<CameraController>(root, "CameraController");
			var camera_object = Child<OutGame.CameraObject>(controller.gameObject, "CameraObject");
			camera_object.gameObject.AddComponent<Camera>();
			Set(controller, "camera_object_", camera_object);

			var settings = new List<CameraSetting>();
			CameraSetting default_setting = null;
			foreach (CameraSettingType type in new[] { CameraSettingType.Default, CameraSettingType.Avatar })
			{
				var setting = Child<CameraSetting>(controller.gameObject, "CameraSetting_" + type);
				Set(setting, "setting_type_", type);
				Set(setting, "position_", CameraSettingType.Default == type ? new Vector3(0f, 1.2f, -4.0f) : new Vector3(0.6f, 1.0f, -2.5f));
				Set(setting, "look_position_", new Vector3(0f, 1.0f, 0f));
				Set(setting, "fov_", 30f);
				// The Default entry is the controller's default_setting_ (Init adds it under Default);
				// the list holds the others.
				if (CameraSettingType.Default == type)
					default_setting = setting;
				else
					settings.Add(setting);
			}
			Set(controller, "default_setting_", default_setting);
			Set(controller, "setting_list_", settings);
		}

		/// <summary>
		/// The ad networks of AdvertisementManager (a prefab's list, so the singleton needs it named):
		/// Unity Ads and AdColony, each with its ids. The ad stand-ins show nothing and report the
		/// view finished.
		/// </summary>
		public static void WireAds()
		{
			var manager = AdvertisementManager.instance;
			var list = (List<Advertisement>)Get(manager, "ad_list_");
			if (null != list && list.Count > 0)
				return;

			var unity_ads = Child<UnityAdsManager>(manager.gameObject, "UnityAdsManager");
			var unity_data = new UnityAdsManager.UnityAdsData { gameID = "local", placementID = "rewardedVideo" };
			Set(unity_ads, "aos_data_", unity_data);
			Set(unity_ads, "ios_data_", unity_data);
			var ad_colony = Child<AdColonyManager>(manager.gameObject, "AdColonyManager");
			var colony_data = new AdColonyManager.AdColonyData { appID = "local", zoneID = "rewarded" };
			Set(ad_colony, "aos_data_", colony_data);
			Set(ad_colony, "ios_data_", colony_data);
			Set(manager, "ad_list_", new List<Advertisement> { unity_ads, ad_colony });
		}

		// ---- structure helpers of this scene ----

		/// <summary>A list field of owner filled with one child a type, typed as the field is.</summary>
		static void Items<T>(Component owner, string field_name, params Type[] types) where T : Component
		{
			var items = new List<T>();
			foreach (Type type in types)
				items.Add((T)Child(owner.gameObject, type.Name).AddComponent(type));
			Set(owner, field_name, items);
		}

		/// <summary>A list field of owner filled with count children of one type.</summary>
		static List<T> Many<T>(Component owner, string field_name, int count) where T : Component
		{
			var items = new List<T>();
			for (int i = 0; i < count; ++i)
				items.Add(Child<T>(owner.gameObject, typeof(T).Name + "_" + i));
			Set(owner, field_name, items);
			return items;
		}

		/// <summary>
		/// Each component under root whose serialized PlayMakerFSM field is empty gets one, with the
		/// popup sequence, on its own object.
		/// </summary>
		static void PopupFsms(GameObject root)
		{
			foreach (MonoBehaviour component in root.GetComponentsInChildren<MonoBehaviour>(true))
			{
				for (Type t = component.GetType(); null != t && typeof(MonoBehaviour) != t; t = t.BaseType)
				{
					foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (typeof(PlayMakerFSM) != field.FieldType || null != (field.GetValue(component) as PlayMakerFSM))
							continue;
						PlayMakerFSM fsm = component.GetComponent<PlayMakerFSM>() ?? Fsm(component.gameObject, PopupGraph());
						field.SetValue(component, fsm);
					}
				}
			}
		}
	}
}
