using Common.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using static Start.Structure;

namespace Start
{
	/// <summary>
	/// The scene registry: one build function a scene, creating the scene's root components and
	/// naming its structure (states, page and popup lists, the shared UI and their sequences), then
	/// filling the blanks. The engine sends Awake once the build returns.
	/// </summary>
	public static class Scenes
	{
		public static void RegisterAll()
		{
			SceneRegistry.Register("CI", BuildCI);
			SceneRegistry.Register("ServerConnect", BuildServerConnect);
			SceneRegistry.Register("Lobby", BuildLobby);
			SceneRegistry.Register("OutGame", OutGameScene.Build);
			SceneRegistry.Register("InGame", () => { InGameScene.Build(); InGameResults.Build(); });
			InGameScene.RegisterMaps();
		}

		// ---- CI: the logo page for a few seconds, then ServerConnect ----
		public static void BuildCI()
		{
			var root = new GameObject("CI");
			root.AddComponent<CI.CIManager>();
			var fsm = root.AddComponent<CI.CIFSM>();
			var ui = root.AddComponent<CI.CIUI>();

			var states = Child(root, "FSM");
			var ready = states.AddComponent<CI.FSM.ReadyState>();
			Set(ready, "builder_", new Utility.SingletonBuilder());
			States(fsm, "state_machine_", ready, states.AddComponent<CI.FSM.PlayState>());

			var pages = Child<CI.PageUIManager>(root, "PageUIManager");
			var logo = Child<CI.UI.CIPageUI>(pages.gameObject, "CIPageUI");
			List<CI.PageUI>(pages, "temp_page_ui_list_", logo);
			var popups = Child<CI.PopupUIManager>(root, "PopupUIManager");
			Set(ui, "page_ui_list_", pages);
			Set(ui, "popup_ui_list_", popups);

			FillBlanks.Fill(root);
			logo.gameObject.SetActive(false);
		}

		// ---- ServerConnect: login against the server, then "touch to start" ----
		public static void BuildServerConnect()
		{
			// The store's products of the IAPAgent prefab and the ad networks of the AdvertisementManager
			// prefab, before their first Init (start/OutGameMenus.cs, start/OutGameScene.cs).
			OutGameMenus.WireProducts();
			OutGameScene.WireAds();
			var root = new GameObject("ServerConnect");
			root.AddComponent<ServerConnect.ServerConnectManager>();
			var fsm = root.AddComponent<ServerConnect.FSM.ServerConnectFSM>();
			var ui = root.AddComponent<ServerConnect.UI.ServerConnectUI>();

			var states = Child(root, "FSM");
			States(fsm, "state_machine_", states.AddComponent<ServerConnect.FSM.ReadyState>(), states.AddComponent<ServerConnect.FSM.PlayState>());

			var pages = Child<ServerConnect.UI.PageUIManager>(root, "PageUIManager");
			var page = Child<ServerConnect.UI.ServerConnectPageUI>(pages.gameObject, "ServerConnectPageUI");
			List<ServerConnect.UI.PageUI>(pages, "temp_page_ui_list_", page);
			var popups = Child<ServerConnect.UI.PopupUIManager>(root, "PopupUIManager");
			Set(ui, "page_ui_list_", pages);
			Set(ui, "popup_ui_list_", popups);

			GameObject[] shared = { BuildMessageBox(), BuildFadeInOut(), BuildWaitRequest() };

			FillBlanks.Fill(root);
			FillBlanks.Fill(shared);
			page.gameObject.SetActive(false);
		}

		// ---- Lobby: a sub-scene with no components of the game's own ----
		public static void BuildLobby()
		{
		}

		// ---- the shared UI of the scenes: one copy in each scene that uses it ----

		/// <summary>
		/// MessageBoxUI: its contents indexed by MessageBoxContentType (Normal, Price) and its button
		/// rows by MessageBoxType (Progress, Ok, Ok_Cancel), under a hidden root_object.
		/// </summary>
		public static GameObject BuildMessageBox()
		{
			var go = new GameObject("MessageBoxUI");
			var box = go.AddComponent<MessageBoxUI>();
			Set(box, "fsm_", Fsm(go, PopupGraph()));

			var root_object = Child(go, "root_object");
			Set(box, "root_object_", root_object);
			List(box, "content_ui_list_",
				Child<MessageBoxContentUI>(root_object, "Content_Normal"),
				Child<MessageBoxContentUI>(root_object, "Content_Price"));
			var progress = Child<MessageBoxButtonUI>(root_object, "Button_Progress");
			var ok = Child<MessageBoxButtonUI>(root_object, "Button_Ok");
			var ok_cancel = Child<MessageBoxButtonUI>(root_object, "Button_Ok_Cancel");
			List(box, "button_ui_list_", progress, ok, ok_cancel);

			// A row shows only its own buttons: Progress none, Ok the OK button, Ok_Cancel both.
			Part(progress, "ok_button", false, OkButton);
			Part(progress, "cancel_button", false, CancelButton);
			Part(ok, "ok_button", true, OkButton);
			Part(ok, "cancel_button", false, CancelButton);
			Part(ok_cancel, "ok_button", true, OkButton);
			Part(ok_cancel, "cancel_button", true, CancelButton);

			root_object.SetActive(false);
			return go;
		}

		static readonly string[] OkButton = { "ok_button_label_", "ok_button_icon_", "ok_button_table_", "ok_price_ui_" };
		static readonly string[] CancelButton = { "cancel_button_label_", "cancel_button_icon_", "cancel_button_table_", "cancel_price_ui_" };

		/// <summary>FadeInOutUI with its cover (obj_, hidden) and the fade sequence.</summary>
		public static GameObject BuildFadeInOut()
		{
			var go = new GameObject("FadeInOutUI");
			var fade = go.AddComponent<FadeInOutUI>();
			Set(fade, "fsm_", Fsm(go, FadeGraph()));

			var cover = Child(go, "cover");
			Set(fade, "obj_", cover);
			cover.SetActive(false);
			return go;
		}

		/// <summary>WaitRequestUI: the "please wait" indicator, hidden until a request waits.</summary>
		public static GameObject BuildWaitRequest()
		{
			var go = new GameObject("WaitRequestUI");
			var wait = go.AddComponent<WaitRequestUI>();
			Set(wait, "fsm_", Fsm(go, PopupGraph()));

			var root_object = Child(go, "root_object");
			Set(wait, "root_object_", root_object);
			root_object.SetActive(false);
			return go;
		}

		/// <summary>ToastPopupUI: its message label under root_object, shown for two seconds.</summary>
		public static GameObject BuildToast()
		{
			var go = new GameObject("ToastPopupUI");
			var toast = go.AddComponent<ToastPopupUI>();
			Set(toast, "fsm_", Fsm(go, NoticeGraph("root_object", 2.0f)));

			var root_object = Child(go, "root_object");
			Set(toast, "root_object_", root_object);
			Set(toast, "message_label_", Child<UILabel>(root_object, "message_label"));
			root_object.SetActive(false);
			return go;
		}
	}
}
