/*
 * Tests the shared UI layer (page and popup managers, message box, wait indicator, fade, toast and
 * battle power notice) by building each scene's objects in code. LoadScene resets the engine loop,
 * registers a builder under a scene name, loads that scene and runs one frame, so the components'
 * private fields are filled by Set before the engine starts them. OpenCloseGraph gives the
 * PlayMaker FSMs states of ShowRootAction that run at once, so open and close sequences finish
 * within the call that starts them. Test pages and popups append each lifecycle call to a shared
 * log list, so the tests check the order of calls.
 */
using System.Collections.Generic;
using System.Reflection;
using Common;
using Common.UI;
using HutongGames.PlayMaker;
using UnityEngine;
using UnityEngine.SceneManagement;
using Utility;
using Xunit;

// The engine stand-in is one process-wide world: tests that use it run one at a time.
[Collection("Engine")]
public class CommonUITests
{
    /// <summary>
    /// Shop has no page in the page test, so it stands for an unknown type there; the popup test
    /// builds all three.
    /// </summary>
    public enum TestPageType { Lobby, Avatar, Shop }

    // A page over an NGUI label, as the scene's pages are: Active shows it and writes the title.
    public class TestPage : PageUI<TestPageType>
    {
        public TestPageType type;
        public UILabel title;
        public List<string> log;
        public PageEventListener listener;

        public override TestPageType Type { get { return type; } }
        /// <summary>
        /// Init hides the page, so no page is active until ShowPage.
        /// </summary>
        public override void Init() { log.Add(type + ".Init"); SetActive(false); }
        public override void UnInit() { log.Add(type + ".UnInit"); }
        /// <summary>
        /// The listener is kept so the test can check ShowPage passed it through; the title is
        /// written before logging.
        /// </summary>
        public override void Active(PageEventListener l) { listener = l; SetActive(true); title.text = type.ToString(); log.Add(type + ".Active"); }
        public override void Deactive() { SetActive(false); log.Add(type + ".Deactive"); }
        public override void MoveFrame() { log.Add(type + ".MoveFrame"); }
        public override void Refresh() { log.Add(type + ".Refresh"); }
    }

    public class TestPageManager : PageUIManager<TestPageType, TestPage> { }

    public class TestPopup : PopupUI<TestPageType>
    {
        public TestPageType type;
        public UILabel message;
        public List<string> log;
        public System.Action<TestPopup> onMoveFrame;

        public override TestPageType Type { get { return type; } }
        public override void Init() { SetActive(false); }
        public override void UnInit() { }
        /// <summary>
        /// Expects a string under "message" in the params and shows it in the label.
        /// </summary>
        public override void Active(Params param) { SetActive(true); message.text = (string)param["message"]; log.Add(type + ".Active"); }
        public override void Deactive() { SetActive(false); log.Add(type + ".Deactive"); }
        /// <summary>
        /// The hook lets a test make a popup act on the manager from inside its own MoveFrame.
        /// </summary>
        public override void MoveFrame() { if (onMoveFrame != null) onMoveFrame(this); }
        public override void Refresh() { log.Add(type + ".Refresh"); }
    }

    public class TestPopupManager : PopupUIManager<TestPageType, TestPopup> { }

    public class TestListener : PageEventListener { }

    // The plainest form of the open/close sequences the prefabs' FSMs played: show or hide the
    // FSM's "root_object", then send the owner the finish message, if any.
    public class ShowRootAction : FsmStateAction
    {
        public bool show;
        public string finishMessage;

        public override void OnEnter()
        {
            // The FSM variable "root_object" is what is shown or hidden; with none set only the
            // message is sent.
            GameObject root = Fsm.Variables.GetFsmGameObject("root_object").Value;
            if (root != null) root.SetActive(show);
            // Sending the finish message from OnEnter means the owner hears of the end inside the
            // same call that started the sequence.
            if (finishMessage != null) Owner.SendMessage(finishMessage);
            Finish();
        }
    }

    static FsmGraph OpenCloseGraph(string openFinish = null, string closeFinish = null)
    {
        // Idle is the start state; the global events OPEN_SEQ and CLOSE_SEQ jump to Open or Close
        // from any state.
        return new FsmGraph()
            .State("Idle")
            .State("Open", FsmGraph.New<ShowRootAction>(a => { a.show = true; a.finishMessage = openFinish; }))
            .State("Close", FsmGraph.New<ShowRootAction>(a => { a.show = false; a.finishMessage = closeFinish; }))
            .Global("OPEN_SEQ", "Open")
            .Global("CLOSE_SEQ", "Close")
            .Start("Idle");
    }

    // Fills a serialized field the way the scene data did.
    static void Set(object target, string field, object value)
    {
        System.Type type = target.GetType();
        FieldInfo info = null;
        // GetField on a derived type does not return private fields declared in a base class, so
        // the lookup walks up the base types until one declares the field.
        while (info == null && type != null)
        {
            info = type.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            type = type.BaseType;
        }
        info.SetValue(target, value);
    }

    static T Child<T>(GameObject parent, string name) where T : Component
    {
        // The new object is parented with world position kept and carries one component of the
        // asked type.
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform);
        return go.AddComponent<T>();
    }

    // Builds the objects in a scene, so that Awake runs after every field is filled, as in a
    // scene load.
    static void LoadScene(string name, System.Action build)
    {
        // As the start sets it: numbers read "1,250" whatever the machine's language.
        System.Globalization.CultureInfo.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
        // Reset clears objects and state left by earlier tests, so each scene starts empty.
        EngineLoop.Reset();
        SceneRegistry.Register(name, build);
        UnityEngine.SceneManagement.SceneManager.LoadScene(name, LoadSceneMode.Single);
        // One frame is run so the built objects are through their first engine frame before the
        // test touches them.
        EngineLoop.Frame();
    }

    [Fact]
    public void PageManager_ShowsOnePageAndRemembersThePrevious()
    {
        TestPageManager manager = null;
        var log = new List<string>();
        var pages = new Dictionary<TestPageType, TestPage>();
        LoadScene("CommonUITestPages", () =>
        {
            var root = new GameObject("UI Root");
            manager = root.AddComponent<TestPageManager>();
            var list = new List<TestPage>();
            foreach (TestPageType t in new[] { TestPageType.Lobby, TestPageType.Avatar })
            {
                var page = Child<TestPage>(root, t + "Page");
                page.type = t;
                page.log = log;
                page.title = Child<UILabel>(page.gameObject, "title");
                list.Add(page);
                pages[t] = page;
            }
            // The manager's private page list is filled inside the builder, before the engine
            // starts the manager.
            Set(manager, "temp_page_ui_list_", list);
        });

        // After the load, the static instance is the manager built here.
        Assert.Same(manager, PageUIManager<TestPageType, TestPage>.instance);
        manager.Init();
        // Init calls each page's Init in list order.
        Assert.Equal(new[] { "Lobby.Init", "Avatar.Init" }, log);
        log.Clear();

        var listener = new TestListener();
        Assert.Same(pages[TestPageType.Lobby], manager.ShowPage(TestPageType.Lobby, listener));
        Assert.Same(listener, pages[TestPageType.Lobby].listener);
        Assert.Equal("Lobby", pages[TestPageType.Lobby].title.text);
        Assert.True(pages[TestPageType.Lobby].activeSelf);

        // Switching deactivates the old page first; the old one becomes prev.
        manager.ShowPage(TestPageType.Avatar, null);
        // The log was not cleared after the first ShowPage, so Lobby.Active leads, then the old
        // page's Deactive before the new page's Active.
        Assert.Equal(new[] { "Lobby.Active", "Lobby.Deactive", "Avatar.Active" }, log);
        Assert.False(pages[TestPageType.Lobby].activeSelf);
        Assert.True(manager.IsShowPageByType(TestPageType.Avatar));
        Assert.Same(pages[TestPageType.Lobby], manager.prevPageUI);

        manager.MoveFrame();
        Assert.Equal("Avatar.MoveFrame", log[log.Count - 1]);

        // An unknown type leaves no current page.
        Assert.Null(manager.ShowPage(TestPageType.Shop, null));
        Assert.Null(manager.currPageUI);
        Assert.Same(pages[TestPageType.Avatar], manager.prevPageUI);
        Assert.False(pages[TestPageType.Avatar].activeSelf);

        // Hiding twice: the second hide leaves prev null.
        manager.ShowPage(TestPageType.Lobby, null);
        // The first hide moves the current page to prev; the second, with no current page, leaves
        // prev null.
        manager.HidePage();
        Assert.Same(pages[TestPageType.Lobby], manager.prevPageUI);
        manager.HidePage();
        Assert.Null(manager.prevPageUI);
        Assert.False(manager.IsShowPageByType(TestPageType.Lobby));
    }

    [Fact]
    public void PopupManager_OpensInOrderAndClosesOnTheNextFrame()
    {
        TestPopupManager manager = null;
        var log = new List<string>();
        var popups = new Dictionary<TestPageType, TestPopup>();
        LoadScene("CommonUITestPopups", () =>
        {
            var root = new GameObject("Popups");
            manager = root.AddComponent<TestPopupManager>();
            var list = new List<TestPopup>();
            foreach (TestPageType t in new[] { TestPageType.Lobby, TestPageType.Avatar, TestPageType.Shop })
            {
                var popup = Child<TestPopup>(root, t + "Popup");
                popup.type = t;
                popup.log = log;
                popup.message = Child<UILabel>(popup.gameObject, "message");
                list.Add(popup);
                popups[t] = popup;
            }
            Set(manager, "temp_popup_ui_list_", list);
        });
        manager.Init();

        // Opened popups are listed in opening order: Shop at index 0, Lobby at 1, and an index
        // past the end gives null.
        manager.OpenPopupUI(TestPageType.Shop, new Params(new ParamsData("message", "first")));
        manager.OpenPopupUI(TestPageType.Lobby, new Params(new ParamsData("message", "second")));
        // Opening an open popup again neither re-activates it nor moves it.
        Assert.Same(popups[TestPageType.Shop], manager.OpenPopupUI(TestPageType.Shop, new Params(new ParamsData("message", "again"))));
        Assert.Equal(new[] { "Shop.Active", "Lobby.Active" }, log);
        Assert.Equal("first", popups[TestPageType.Shop].message.text);
        Assert.Same(popups[TestPageType.Shop], manager.GetOpenedPopupUIByIndex(0));
        Assert.Same(popups[TestPageType.Lobby], manager.GetOpenedPopupUIByIndex(1));
        Assert.Null(manager.GetOpenedPopupUIByIndex(2));

        // A popup that asks to close in its own MoveFrame stays open until the frame's end.
        popups[TestPageType.Shop].onMoveFrame = p => manager.ClosePopupUI(p.Type);
        // Closing Avatar, which was never opened, adds nothing to the log.
        manager.ClosePopupUI(TestPageType.Avatar);
        // Shop asks to close itself during MoveFrame; after the frame it is deactivated and gone
        // from the list, and Lobby moves up to index 0.
        manager.MoveFrame();
        Assert.Equal(new[] { "Shop.Active", "Lobby.Active", "Shop.Deactive" }, log);
        Assert.False(popups[TestPageType.Shop].activeSelf);
        Assert.False(manager.IsOpenedPopupUIByType(TestPageType.Shop));
        Assert.Same(popups[TestPageType.Lobby], manager.GetOpenedPopupUIByIndex(0));

        // Refreshing the closed Shop logs nothing; only the open Lobby logs Refresh before
        // ClosePopupUIAll deactivates it.
        manager.RefreshPopupUI(TestPageType.Shop);
        manager.RefreshPopupUI(TestPageType.Lobby);
        manager.ClosePopupUIAll();
        Assert.Equal(new[] { "Shop.Active", "Lobby.Active", "Shop.Deactive", "Lobby.Refresh", "Lobby.Deactive" }, log);
        Assert.Equal(0, manager.GetCountOfOpenedPopupUI());
    }

    static MessageBoxUI BuildMessageBox(out UILabel content, out List<MessageBoxButtonUI> buttons)
    {
        MessageBoxUI box = null;
        UILabel content_label = null;
        var button_list = new List<MessageBoxButtonUI>();
        LoadScene("CommonUITestMessageBox", () =>
        {
            var go = new GameObject("MessageBox");
            var fsm = go.AddComponent<PlayMakerFSM>();
            fsm.SetGraph(OpenCloseGraph());
            var root = new GameObject("root");
            root.transform.SetParent(go.transform);
            root.SetActive(false);

            var contents = new List<MessageBoxContentUI>();
            // The contents are Normal then Price, and content_label keeps the first one's label,
            // which the tests read.
            foreach (string name in new[] { "Normal", "Price" })
            {
                var c = Child<MessageBoxContentUI>(root, name);
                var label = Child<UILabel>(c.gameObject, "label");
                Set(c, "content_label_", label);
                contents.Add(c);
                if (content_label == null) content_label = label;
            }
            // The tests index this list by (int)MessageBoxType, so its order has to follow that
            // enum's order.
            foreach (string name in new[] { "Progress", "Ok", "Ok_Cancel" })
            {
                var b = Child<MessageBoxButtonUI>(root, name);
                Set(b, "ok_button_label_", Child<UILabel>(b.gameObject, "ok"));
                Set(b, "cancel_button_label_", Child<UILabel>(b.gameObject, "cancel"));
                // The OK price: one part per PrintType (Other, Cash, Currency).
                var price = Child<PriceUI>(b.gameObject, "ok_price");
                var parts = new List<GameObject>();
                foreach (string part in new[] { "other", "cash", "currency" })
                {
                    var p = new GameObject(part);
                    p.transform.SetParent(price.transform);
                    parts.Add(p);
                }
                Set(price, "print_object_list_", parts);
                // The cash label sits under parts[1], the "cash" part, which the price test finds
                // by the path "cash/label".
                Set(price, "cash_label_", Child<UILabel>(parts[1], "label"));
                Set(b, "ok_price_ui_", price);
                button_list.Add(b);
            }

            // The box is added after its children exist, and its fields are filled before the
            // engine starts it.
            box = go.AddComponent<MessageBoxUI>();
            Set(box, "fsm_", fsm);
            Set(box, "root_object_", root);
            Set(box, "content_ui_list_", contents);
            Set(box, "button_ui_list_", button_list);
        });
        content = content_label;
        buttons = button_list;
        return box;
    }

    [Fact]
    public void MessageBox_OkRunsOnlyTheOkHandlerOnceAndCloses()
    {
        UILabel content;
        List<MessageBoxButtonUI> buttons;
        MessageBoxUI box = BuildMessageBox(out content, out buttons);
        Assert.Same(box, MessageBoxUI.instance);

        int ok = 0, cancel = 0;
        box.okText = "YES";
        // The handlers are added after Show and still run on the click, so Show keeps handlers
        // added after it.
        box.Show("Leave the dungeon?", MessageBoxType.Ok_Cancel, "leave");
        box.onOKOnce += () => ++ok;
        box.onCancelOnce += () => ++cancel;

        Assert.True(box.IsShow);
        Assert.Equal("Leave the dungeon?", content.text);
        Assert.False(buttons[(int)MessageBoxType.Ok].activeSelf);
        Assert.True(buttons[(int)MessageBoxType.Ok_Cancel].activeSelf);

        // Another owner's key does not close it.
        box.End("default");
        Assert.True(box.IsShow);

        box.OnOKClick();
        Assert.False(box.IsShow);
        Assert.Equal(1, ok);
        Assert.Equal(0, cancel);

        // The settings went back to the defaults, and the handlers were dropped.
        Assert.Equal("KEY_MESSAGEBOX_1", box.okText);
        box.Show("Again", MessageBoxType.Ok);
        // The cancel click on this second box reaches neither handler, so both were dropped when
        // the first box closed.
        box.OnCancelClick();
        Assert.False(box.IsShow);
        Assert.Equal(1, ok);
        Assert.Equal(0, cancel);
    }

    [Fact]
    public void MessageBox_OkPriceTypeShowsOkTextAsThePrice()
    {
        UILabel content;
        List<MessageBoxButtonUI> buttons;
        MessageBoxUI box = BuildMessageBox(out content, out buttons);

        // With a Cash price type, the OK label is hidden and only the "cash" part of the price is
        // active, showing okText as its label.
        box.okPriceType = PriceType.Cash;
        box.okText = "$0.99";
        box.Show("Buy the package?", MessageBoxType.Ok_Cancel);

        GameObject button = buttons[(int)MessageBoxType.Ok_Cancel].gameObject;
        Transform price = button.transform.Find("ok_price");
        Assert.False(button.transform.Find("ok").gameObject.activeSelf);
        Assert.True(price.gameObject.activeSelf);
        Assert.False(price.Find("other").gameObject.activeSelf);
        Assert.True(price.Find("cash").gameObject.activeSelf);
        Assert.False(price.Find("currency").gameObject.activeSelf);
        Assert.Equal("$0.99", price.Find("cash/label").GetComponent<UILabel>().text);

        // After the box closes, the next Show is back to a plain OK text with no price.
        box.OnOKClick();
        // After a close, a new Show shows the plain OK label again and hides the price.
        box.Show("Done", MessageBoxType.Ok_Cancel);
        Assert.True(button.transform.Find("ok").gameObject.activeSelf);
        Assert.False(price.gameObject.activeSelf);
    }

    [Fact]
    public void MessageBox_CancelRunsTheCancelHandler()
    {
        UILabel content;
        List<MessageBoxButtonUI> buttons;
        MessageBoxUI box = BuildMessageBox(out content, out buttons);

        bool ok = false, cancel = false;
        box.Show("Buy?", MessageBoxType.Ok_Cancel);
        box.onOKOnce += () => ok = true;
        box.onCancelOnce += () => cancel = true;
        // Cancel runs only the cancel handler and closes the box.
        box.OnCancelClick();

        Assert.True(cancel);
        Assert.False(ok);
        Assert.False(box.IsShow);
    }

    [Fact]
    public void WaitRequest_StaysOpenUntilTheLastRequestEnds()
    {
        WaitRequestUI wait = null;
        LoadScene("CommonUITestWait", () =>
        {
            var go = new GameObject("WaitRequest");
            var fsm = go.AddComponent<PlayMakerFSM>();
            fsm.SetGraph(OpenCloseGraph());
            var root = new GameObject("root");
            root.transform.SetParent(go.transform);
            root.SetActive(false);
            wait = go.AddComponent<WaitRequestUI>();
            Set(wait, "fsm_", fsm);
            Set(wait, "root_object_", root);
        });

        // Requests are counted: two starts need two ends, and the box closes only on the second
        // end.
        wait.Show(true);
        wait.Show(true);
        wait.Show(false);
        Assert.True(wait.IsShow);
        wait.Show(false);
        Assert.False(wait.IsShow);

        // An extra end does not stop the next request from opening it.
        wait.Show(false);
        wait.Show(true);
        Assert.True(wait.IsShow);
    }

    [Fact]
    public void FadeAndToast_RunThroughTheirSequences()
    {
        FadeInOutUI fade = null;
        ToastPopupUI toast = null;
        UILabel toast_label = null;
        LoadScene("CommonUITestFade", () =>
        {
            var go = new GameObject("Fade");
            var fsm = go.AddComponent<PlayMakerFSM>();
            // The open sequence sends OnFinishFadeOut and the close sequence OnFinishFadeIn, so a
            // fade out plays Open and a fade in plays Close.
            fsm.SetGraph(OpenCloseGraph("OnFinishFadeOut", "OnFinishFadeIn"));
            var obj = new GameObject("black");
            obj.transform.SetParent(go.transform);
            fade = go.AddComponent<FadeInOutUI>();
            Set(fade, "fsm_", fsm);
            Set(fade, "obj_", obj);

            var toast_go = new GameObject("Toast");
            var toast_fsm = toast_go.AddComponent<PlayMakerFSM>();
            toast_fsm.SetGraph(OpenCloseGraph());
            var toast_root = new GameObject("root");
            toast_root.transform.SetParent(toast_go.transform);
            toast_root.SetActive(false);
            toast_label = Child<UILabel>(toast_root, "message");
            toast = toast_go.AddComponent<ToastPopupUI>();
            Set(toast, "fsm_", toast_fsm);
            Set(toast, "root_object_", toast_root);
            Set(toast, "message_label_", toast_label);
        });

        int outs = 0, ins = 0;
        Assert.True(fade.isFadeIn);
        // The graph finishes inside the call, so the callback has already run once when
        // PlayFadeOut returns.
        fade.PlayFadeOut(0.5f, () => ++outs);
        Assert.Equal(1, outs);
        Assert.True(fade.isFadeOut);
        fade.PlayFadeIn(0.5f, () => ++ins);
        Assert.Equal(1, ins);
        Assert.True(fade.isFadeIn);
        // The callback ran once and was cleared.
        fade.PlayFadeIn(0.5f, null);
        Assert.Equal(1, ins);

        ToastPopupUI.instance.Show("Inventory is full");
        Assert.Same(toast, ToastPopupUI.instance);
        Assert.Equal("Inventory is full", toast_label.text);
        // The toast's root was inactive, so its label being active in the hierarchy shows Show
        // opened the toast.
        Assert.True(toast_label.gameObject.activeInHierarchy);
    }
    [Fact]
    public void BattlePowerNotice_ShowsTheRiseAndFreesTheQueueOnHide()
    {
        UILabel power = null, variance = null;
        GameObject obj = null;
        LoadScene("CommonUITestNotice", () =>
        {
            var go = new GameObject("BattlePowerNotice");
            var fsm = go.AddComponent<PlayMakerFSM>();
            // The notice graph has only an open state reached by OPEN_START_SEQ, and no close
            // state.
            fsm.SetGraph(new FsmGraph()
                .State("Idle")
                .State("Open", FsmGraph.New<ShowRootAction>(a => { a.show = true; }))
                .Global("OPEN_START_SEQ", "Open")
                .Start("Idle"));
            obj = new GameObject("root");
            obj.transform.SetParent(go.transform);
            power = Child<UILabel>(obj, "power");
            variance = Child<UILabel>(obj, "variance");
            var notice = go.AddComponent<BattlePowerNoticeUI>();
            Set(notice, "fsm_", fsm);
            Set(notice, "obj_", obj);
            Set(notice, "battle_power_label_", power);
            Set(notice, "variance_label_", variance);
        });
        // The notice is expected hidden after the load, before any Show.
        Assert.False(obj.activeSelf);

        // The lobby's queue entry shows the notice and waits for its hide.
        var system = new OutGame.BattlePowerNoticeSystem();
        // From 1000 to 1250: the power reads "1,250" with the invariant group separator, and the
        // variance is 1250 minus 1000, shown as "250" in the rise colour.
        system.SetNoticeData(1000, 1250);
        system.ShowUI();

        Assert.True(obj.activeSelf);
        Assert.Equal("1,250", power.text);
        Assert.Equal("250", variance.text);
        Assert.Equal(BattlePowerNoticeUI.instance.more_color_, variance.color);
        Assert.True(system.isShowing);

        // Hiding the notice ends the system's showing state and leaves its queue empty.
        BattlePowerNoticeUI.instance.Hide();
        Assert.False(system.isShowing);
        Assert.True(system.isEmpty);

        // No change: the difference stays hidden.
        BattlePowerNoticeUI.instance.Show(900, 900);
        Assert.False(variance.gameObject.activeSelf);
    }
}
