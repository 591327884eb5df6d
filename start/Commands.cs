using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Common.UI;
using UnityEngine;

namespace Start
{
	/// <summary>
	/// The typed commands, one a line: what a player's touches and eyes do on a device.
	///   click &lt;Type&gt; &lt;Method&gt; [args]   call a handler of a live component, as its button would
	///                                    (Type#N: the N-th live one, from 0, the shown ones first)
	///   input &lt;Type or object path&gt; &lt;text&gt;   set the text of an input field to the rest of the line after
	///                                    the one separator that follows the target, spaces kept
	///   key &lt;KeyCode&gt;                  press a key (e.g. Escape, a phone's back key) for the next frame
	///   swipe &lt;Type or object name&gt; &lt;x1&gt; &lt;y1&gt; &lt;x2&gt; &lt;y2&gt;   a finger pressed on that touch area at point 1,
	///                                    moved to point 2 and lifted (NGUI's OnPress true, then false)
	///   frames &lt;N&gt; | wait &lt;seconds&gt;       let frames or time pass
	///   background &lt;seconds&gt;             the app goes to the background (OnApplicationPause(true)), that
	///                                    much real time passes with no frame, then it comes back (false)
	///   show                             print what the screen shows
	///   server stop                      stop the server stand-in (when the start runs it)
	///   quit                             quit the app (OnApplicationQuit), then the start ends
	/// </summary>
	public class Commands
	{
		private readonly TextWriter out_;

		public GameServerProcess server;

		public Commands(TextWriter output)
		{
			out_ = output;
		}

		/// <summary>Runs one line; false once the line asks to quit.</summary>
		public bool Run(string line)
		{
			line = line.TrimEnd('\r', '\n');
			string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			if (0 == words.Length || words[0].StartsWith("#"))
				return true;

			try
			{
				switch (words[0])
				{
					case "quit":
						// The player's quit: OnApplicationQuit (the server save), a moment for what it sent.
						Application.Quit();
						System.Threading.Thread.Sleep(1000);
						return false;
					case "click":
						Click(words);
						break;
					case "input":
						Input(line, words);
						break;
					case "key":
						UnityEngine.Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
						out_.WriteLine("key {0} pressed (next frame)", words[1]);
						break;
					case "swipe":
						Swipe(words);
						break;
					case "background":
						Background(float.Parse(words[1], CultureInfo.InvariantCulture));
						break;
					case "frames":
						Host.RunFrames(int.Parse(words[1], CultureInfo.InvariantCulture));
						break;
					case "wait":
						Host.RunSeconds(float.Parse(words[1], CultureInfo.InvariantCulture));
						break;
					case "show":
						out_.Write(Show());
						break;
					case "server":
						if (null != server && words.Length > 1 && "stop" == words[1])
							server.Stop();
						out_.WriteLine("server: {0}", null == server ? "not run by the start" : server.isRunning ? "running" : "stopped");
						break;
					default:
						out_.WriteLine("commands: click <Type> <Method> [args] | input <Type or path> <text> | key <KeyCode> | swipe <Type> <x1> <y1> <x2> <y2> | frames <N> | wait <seconds> | background <seconds> | show | server stop | quit");
						break;
				}
			}
			catch (Exception e)
			{
				if (e is TargetInvocationException && null != e.InnerException)
					e = e.InnerException;
				out_.WriteLine("{0}: {1}: {2}", words[0], e.GetType().Name, e.Message);
			}
			return false == EngineLoop.quitRequested;
		}

		// ---- click ----

		void Click(string[] words)
		{
			if (words.Length < 3)
				throw new ArgumentException("click <Type> <Method> [args]");

			Component target = Find(words[1]);
			string[] args = words.Skip(3).ToArray();

			MethodInfo method = null;
			for (Type t = target.GetType(); null != t && null == method; t = t.BaseType)
			{
				method = t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == words[2] && m.GetParameters().Length == args.Length && false == m.IsGenericMethodDefinition);
			}
			if (null == method)
				throw new MissingMethodException(target.GetType().Name, words[2]);

			ParameterInfo[] parameters = method.GetParameters();
			object[] values = new object[args.Length];
			for (int i = 0; i < args.Length; ++i)
				values[i] = Convert(args[i], parameters[i].ParameterType);

			object result = method.Invoke(method.IsStatic ? null : target, values);
			if (result is IEnumerator routine && target is MonoBehaviour behaviour)
				behaviour.StartCoroutine(routine);

			if (typeof(void) == method.ReturnType || result is IEnumerator)
				out_.WriteLine("clicked {0}.{1}", target.GetType().Name, method.Name);
			else
				out_.WriteLine("clicked {0}.{1} = {2}", target.GetType().Name, method.Name, result);
		}

		static object Convert(string text, Type type)
		{
			if (typeof(string) == type)
				return text;
			if (type.IsEnum)
				return Enum.Parse(type, text);
			return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
		}

		// ---- swipe ----

		/// <summary>A finger on a touch area: pressed at one screen point, moved to another, lifted.</summary>
		void Swipe(string[] words)
		{
			if (words.Length < 6)
				throw new ArgumentException("swipe <Type> <x1> <y1> <x2> <y2>");
			Component component = FindOrNull(words[1]);
			GameObject target = null != component ? component.gameObject
				: AllObjects().FirstOrDefault(g => g.name == words[1] || Path(g).EndsWith("/" + words[1], StringComparison.Ordinal));
			if (null == target)
				throw new ArgumentException("no touch area " + words[1]);
			float[] p = words.Skip(2).Take(4).Select(w => float.Parse(w, CultureInfo.InvariantCulture)).ToArray();

			UnityEngine.Input.SetTouch(new Vector2(p[0], p[1]));
			target.SendMessage("OnPress", true);
			Host.RunFrames(1);
			UnityEngine.Input.SetTouch(new Vector2(p[2], p[3]));
			target.SendMessage("OnPress", false);
			UnityEngine.Input.ReleaseTouch();
			out_.WriteLine("swiped {0} from ({1}, {2}) to ({3}, {4})", target.name, p[0], p[1], p[2], p[3]);
		}

		// ---- background ----

		/// <summary>The app in the background for a while: paused, no frames, then resumed.</summary>
		void Background(float seconds)
		{
			Application.Pause(true);
			out_.WriteLine("in the background for {0} s", seconds);
			System.Threading.Thread.Sleep(TimeSpan.FromSeconds(seconds));
			Application.Pause(false);
			out_.WriteLine("back from the background");
		}

		// ---- input ----

		void Input(string line, string[] words)
		{
			if (words.Length < 2)
				throw new ArgumentException("input <Type or object path> <text>");

			// The text is the rest of the line after the one separator that follows the target, as typed (may be empty).
			int at = line.IndexOf(words[1], line.IndexOf(words[0], StringComparison.Ordinal) + words[0].Length, StringComparison.Ordinal) + words[1].Length;
			string text = line.Substring(Math.Min(at + 1, line.Length));

			UIInput field = null;
			Component component = FindOrNull(words[1]);
			if (null != component)
			{
				field = component as UIInput ?? component.GetComponentInChildren<UIInput>(true);
			}
			else
			{
				GameObject go = AllObjects().FirstOrDefault(g => Path(g) == words[1] || Path(g).EndsWith("/" + words[1], StringComparison.Ordinal));
				if (null != go)
					field = go.GetComponent<UIInput>() ?? go.GetComponentInChildren<UIInput>(true);
			}
			if (null == field)
				throw new ArgumentException("no input field at " + words[1]);

			field.value = text;
			out_.WriteLine("input {0} = \"{1}\"", Path(field.gameObject), field.value);
		}

		// ---- show ----

		/// <summary>The scene, the current pages, shown top bars and open popups with their labels, message boxes, toasts.</summary>
		public string Show()
		{
			var text = new StringWriter();

			var scenes = new List<string>();
			for (int i = 0; i < UnityEngine.SceneManagement.SceneManager.sceneCount; ++i)
				scenes.Add(UnityEngine.SceneManagement.SceneManager.GetSceneAt(i).name);
			text.WriteLine("scene: {0} (active: {1})", string.Join(" + ", scenes), UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);

			foreach (Component manager in AllComponents().Where(c => IsGeneric(c.GetType(), typeof(PageUIManager<,>))))
			{
				var page = manager.GetType().GetProperty("currPageUI").GetValue(manager) as Component;
				if (null == page)
					continue;
				text.WriteLine("page: {0}", page.GetType().Name);
				Parts(text, page);
				Labels(text, page.gameObject);
			}

			foreach (OutGame.UI.TopBarUIManager bars in AllComponents().OfType<OutGame.UI.TopBarUIManager>())
			{
				for (int i = 0; i < bars.GetCountOfActivedUI(); ++i)
				{
					text.WriteLine("top bar: {0}", bars.GetActivedTopBarUIByIndex(i).GetType().Name);
					Labels(text, bars.GetActivedTopBarUIByIndex(i).gameObject);
				}
			}

			foreach (Component manager in AllComponents().Where(c => IsGeneric(c.GetType(), typeof(PopupUIManager<,>))))
			{
				int count = (int)manager.GetType().GetMethod("GetCountOfOpenedPopupUI").Invoke(manager, null);
				for (int i = 0; i < count; ++i)
				{
					var popup = manager.GetType().GetMethod("GetOpenedPopupUIByIndex").Invoke(manager, new object[] { i }) as Component;
					if (null == popup)
						continue;
					text.WriteLine("popup: {0}", popup.GetType().Name);
					Parts(text, popup);
					Labels(text, popup.gameObject);
				}
			}

			// The notices (level up, battle power, quest complete, inventory full...): their obj_ shown.
			foreach (Component notice in AllComponents().Where(c => c.GetType().Name.EndsWith("NoticeUI", StringComparison.Ordinal)).Distinct())
			{
				FieldInfo field = notice.GetType().GetField("obj_", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
				if (null != field && field.GetValue(notice) is GameObject shown && null != shown && shown.activeInHierarchy)
				{
					text.WriteLine("notice: {0}", notice.GetType().Name);
					Labels(text, notice.gameObject);
				}
			}

			if (null != MessageBoxUI.instance && MessageBoxUI.instance.IsShow)
			{
				text.WriteLine("message box:");
				Labels(text, MessageBoxUI.instance.gameObject);
			}

			if (null != FadeInOutUI.Instance && Structure.Get(FadeInOutUI.Instance, "obj_") is GameObject cover && null != cover && cover.activeSelf)
				text.WriteLine("faded out (the screen is covered)");

			if (null != WaitRequestUI.Instance && WaitRequestUI.Instance.IsShow)
				text.WriteLine("waiting for the server");

			if (null != ToastPopupUI.instance)
			{
				var root = Structure.Get(ToastPopupUI.instance, "root_object_") as GameObject;
				if (null != root && root.activeInHierarchy)
				{
					text.WriteLine("toast:");
					Labels(text, root);
				}
			}

			return text.ToString();
		}

		/// <summary>The page's own objects (touch areas, boxes) that it shows or hides.</summary>
		static void Parts(TextWriter text, Component page)
		{
			for (Type t = page.GetType(); null != t && typeof(MonoBehaviour) != t; t = t.BaseType)
			{
				foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (typeof(GameObject) == field.FieldType && field.GetValue(page) is GameObject go && null != go)
						text.WriteLine("  [{0}] {1}", go.activeSelf ? "shown" : "hidden", field.Name.Trim('_'));
				}
			}
		}

		static void Labels(TextWriter text, GameObject root)
		{
			foreach (UILabel label in root.GetComponentsInChildren<UILabel>(false))
			{
				if (false == string.IsNullOrEmpty(label.text))
					text.WriteLine("  {0}: {1}", label.name, label.text);
			}
		}

		static bool IsGeneric(Type type, Type definition)
		{
			for (Type t = type; null != t; t = t.BaseType)
			{
				if (t.IsGenericType && t.GetGenericTypeDefinition() == definition)
					return true;
			}
			return false;
		}

		// ---- finding live objects ----

		/// <summary>Live objects of every loaded scene (active or not) and the active persistent ones.</summary>
		static IEnumerable<GameObject> AllObjects()
		{
			var found = new List<GameObject>();
			foreach (Component c in UnityEngine.Object.FindObjectsOfType<Component>())
				found.Add(c.gameObject);
			for (int i = 0; i < UnityEngine.SceneManagement.SceneManager.sceneCount; ++i)
			{
				foreach (GameObject root in UnityEngine.SceneManagement.SceneManager.GetSceneAt(i).GetRootGameObjects())
					found.AddRange(root.GetComponentsInChildren<Transform>(true).Select(t => t.gameObject));
			}
			return found.Distinct();
		}

		static IEnumerable<Component> AllComponents()
		{
			return AllObjects().SelectMany(go => go.GetComponents<Component>()).Distinct()
				.OrderBy(c => c.gameObject.activeInHierarchy ? 0 : 1);
		}

		/// <summary>The first live component of the type; "Type#N" the N-th one (from 0, the active ones first).</summary>
		static Component FindOrNull(string type_name)
		{
			int index = 0;
			int at = type_name.LastIndexOf('#');
			if (at > 0 && int.TryParse(type_name.Substring(at + 1), NumberStyles.None, CultureInfo.InvariantCulture, out index))
				type_name = type_name.Substring(0, at);
			return AllComponents().Where(c => c.GetType().Name == type_name || c.GetType().FullName == type_name).Skip(index).FirstOrDefault();
		}

		public static Component Find(string type_name)
		{
			Component found = FindOrNull(type_name);
			if (null == found)
				throw new ArgumentException("no live " + type_name);
			return found;
		}

		static string Path(GameObject go)
		{
			string path = go.name;
			for (Transform t = go.transform.parent; null != t; t = t.parent)
				path = t.name + "/" + path;
			return path;
		}
	}
}
