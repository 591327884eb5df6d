// Stand-in for the Unity engine: Time, Application, Screen, SystemInfo, Input, Debug, Gizmos, Random.
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime => EngineLoop.inFixedStep ? EngineLoop.fixedDeltaTime : EngineLoop.deltaTime;
        public static float unscaledDeltaTime => EngineLoop.unscaledDeltaTime;
        /// <summary>
        /// Nothing is smoothed here: this is just the current deltaTime, whereas Unity averages it
        /// over recent frames.
        /// </summary>
        public static float smoothDeltaTime => deltaTime;
        public static float time => EngineLoop.inFixedStep ? EngineLoop.fixedTime : EngineLoop.time;
        public static float unscaledTime => EngineLoop.unscaledTime;
        public static float fixedTime => EngineLoop.fixedTime;
        public static float fixedDeltaTime { get => EngineLoop.fixedDeltaTime; set => EngineLoop.fixedDeltaTime = Math.Max(0.0001f, value); }
        public static float timeScale
        {
            get => EngineLoop.timeScale;
            set
            {
                if (value < 0f) throw new ArgumentException("Time.timeScale must be positive.");
                EngineLoop.timeScale = value;
            }
        }
        // The stand-in's clock: simulated unscaled time, so runs repeat exactly.
        public static float realtimeSinceStartup => EngineLoop.unscaledTime;
        public static int frameCount => EngineLoop.frameCount;
        /// <summary>
        /// The loop never reads this, so deltaTime is not capped by it the way Unity caps it.
        /// </summary>
        public static float maximumDeltaTime { get; set; } = 0.3333333f;
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16
    }

    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    public enum SystemLanguage { Korean = 23, English = 10, Japanese = 22, ChineseSimplified = 40, ChineseTraditional = 41, Unknown = 43 }

    public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        public static event LogCallback logMessageReceivedThreaded;

        /// <summary>
        /// The platform, flags, names, language and reachability below are fixed values on any
        /// machine, whereas Unity reports the running player and device.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.WindowsPlayer;
        public static bool isPlaying => true;
        public static bool isEditor => false;
        public static bool isMobilePlatform => false;
        public static bool isFocused => true;
        public static string version => "1.0.0";
        public static string identifier => "com.example.actionrpg";
        public static string productName => "ActionRPG";
        public static string companyName => "Example";
        public static string unityVersion => "2017.4.0f1";
        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }
        public static SystemLanguage systemLanguage => SystemLanguage.Korean;
        public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;
        public static string dataPath => AppContext.BaseDirectory;
        /// <summary>
        /// This is the same folder as dataPath, the program's base directory, whereas Unity gives a
        /// separate writable per-user folder here.
        /// </summary>
        public static string persistentDataPath => AppContext.BaseDirectory;
        public static string temporaryCachePath => System.IO.Path.GetTempPath();
        public static string streamingAssetsPath => System.IO.Path.Combine(AppContext.BaseDirectory, "StreamingAssets");

        public static void Quit()
        {
            if (EngineLoop.quitRequested) return;
            EngineLoop.quitRequested = true;
            foreach (MonoBehaviour mb in EngineLoop.behaviours.ToArray())
            {
                if (!mb.destroyed && mb.awoken) Messages.Send(mb, "OnApplicationQuit");
            }
            PlayerPrefs.Save();
        }

        // Stand-in only: sends OnApplicationPause(paused) to the live scripts, as the player does when the app goes to the background and back.
        public static void Pause(bool paused)
        {
            foreach (MonoBehaviour mb in EngineLoop.behaviours.ToArray())
            {
                if (!mb.destroyed && mb.awoken) Messages.Send(mb, "OnApplicationPause", paused);
            }
        }

        /// <summary>
        /// This only writes the address to standard error, whereas Unity opens it with the system's
        /// browser or handler.
        /// </summary>
        public static void OpenURL(string url) => Console.Error.WriteLine("[Application.OpenURL] " + url);

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            logMessageReceived?.Invoke(condition, stackTrace, type);
            logMessageReceivedThreaded?.Invoke(condition, stackTrace, type);
        }
    }

    public static class Debug
    {
        public static bool isDebugBuild => true;
        public static void Log(object message) => Write(LogType.Log, message);
        public static void Log(object message, Object context) => Write(LogType.Log, message);
        public static void LogFormat(string format, params object[] args) => Write(LogType.Log, string.Format(format, args));
        public static void LogWarning(object message) => Write(LogType.Warning, message);
        public static void LogWarning(object message, Object context) => Write(LogType.Warning, message);
        public static void LogWarningFormat(string format, params object[] args) => Write(LogType.Warning, string.Format(format, args));
        public static void LogError(object message) => Write(LogType.Error, message);
        public static void LogError(object message, Object context) => Write(LogType.Error, message);
        public static void LogErrorFormat(string format, params object[] args) => Write(LogType.Error, string.Format(format, args));
        public static void LogException(Exception exception) => Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace);
        public static void LogException(Exception exception, Object context) => LogException(exception);
        public static void Assert(bool condition) { if (!condition) Write(LogType.Assert, "Assertion failed"); }
        public static void Assert(bool condition, object message) { if (!condition) Write(LogType.Assert, message); }
        /// <summary>
        /// These drawing calls and Break have empty bodies, whereas in Unity they draw in the
        /// editor's Scene view or pause the editor.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0f) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration = 0f) { }
        public static void Break() { }

        static void Write(LogType type, object message, string stackTrace = null)
        {
            string text = message?.ToString() ?? "Null";
            Console.Error.WriteLine(type == LogType.Log ? text : $"[{type}] {text}");
            if (stackTrace != null) Console.Error.WriteLine(stackTrace);
            Application.RaiseLog(text, stackTrace ?? "", type);
        }
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawCube(Vector3 center, Vector3 size) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawRay(Vector3 from, Vector3 direction) { }
        public static void DrawIcon(Vector3 center, string name) { }
    }

    public static class Random
    {
        static System.Random rng = new System.Random();
        public static void InitState(int seed) { rng = new System.Random(seed); }
        public static int seed { set => InitState(value); }
        public static float value => (float)rng.NextDouble();
        /// <summary>
        /// NextDouble stays below 1, so max is never returned, whereas Unity's float Range can
        /// return max.
        /// </summary>
        public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
        public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
        public static Vector3 insideUnitSphere
        {
            get
            {
                while (true)
                {
                    var v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                    if (v.sqrMagnitude <= 1f) return v;
                }
            }
        }
        public static Vector2 insideUnitCircle
        {
            get
            {
                while (true)
                {
                    var v = new Vector2(Range(-1f, 1f), Range(-1f, 1f));
                    if (v.sqrMagnitude <= 1f) return v;
                }
            }
        }
        public static Vector3 onUnitSphere => insideUnitSphere.normalized == Vector3.zero ? Vector3.up : insideUnitSphere.normalized;
        public static Quaternion rotation => Quaternion.Euler(Range(0f, 360f), Range(0f, 360f), Range(0f, 360f));
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5, Landscape = 3 }

    public static class Screen
    {
        /// <summary>
        /// The size starts at 1280 by 720 and changes only through SetResolution, which applies it
        /// at once, whereas Unity reports the real window.
        /// </summary>
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;
        public static float dpi => 160f;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
        public static bool fullScreen { get; set; } = true;
        public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
    }

    public enum DeviceType { Unknown = 0, Handheld = 1, Console = 2, Desktop = 3 }

    public static class SystemInfo
    {
        public static string deviceModel => "Stand-in Device";
        public static DeviceType deviceType => DeviceType.Desktop;
        public static string deviceUniqueIdentifier => Environment.MachineName;
        public static string deviceName => Environment.MachineName;
        public static string graphicsDeviceName => "Stand-in Graphics";
        public static int graphicsMemorySize => 1024;
        public static string operatingSystem => Environment.OSVersion.ToString();
        public static string processorType => System.Runtime.InteropServices.RuntimeInformation.ProcessArchitecture.ToString();
        public static int processorCount => Environment.ProcessorCount;
        public static int systemMemorySize => 4096;
    }

    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52, Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56, Alpha9 = 57,
        A = 97, B = 98, C = 99, D = 100, E = 101, F = 102, G = 103, H = 104, I = 105, J = 106, K = 107, L = 108, M = 109,
        N = 110, O = 111, P = 112, Q = 113, R = 114, S = 115, T = 116, U = 117, V = 118, W = 119, X = 120, Y = 121, Z = 122,
        Delete = 127, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
        F1 = 282, F2 = 283, F3 = 284, F4 = 285, F5 = 286, F6 = 287, F7 = 288, F8 = 289, F9 = 290, F10 = 291, F11 = 292, F12 = 293,
        RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306, RightAlt = 307, LeftAlt = 308,
        Mouse0 = 323, Mouse1 = 324, Mouse2 = 325
    }

    // No input device: nothing is pressed unless the stand-in's PressKey says so (for the frame after the call),
    // and no finger touches the screen unless the stand-in's SetTouch puts one there.
    public static class Input
    {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static int downFrame = -1;
        static Touch[] fingers = new Touch[0];

        public static int touchCount => fingers.Length;
        public static Touch[] touches => (Touch[])fingers.Clone();
        public static Touch GetTouch(int index) => index < fingers.Length ? fingers[index] : throw new ArgumentException("Index out of bounds.");
        public static Vector3 mousePosition { get; set; } = Vector3.zero;
        /// <summary>
        /// This is always false, even in a frame where PressKey makes GetKey true, whereas Unity's
        /// anyKey is true while any key is held.
        /// </summary>
        public static bool anyKey => false;
        public static bool anyKeyDown => KeysDown().Count > 0;
        public static bool multiTouchEnabled { get; set; } = true;
        public static bool GetKeyDown(KeyCode key) => KeysDown().Contains(key);
        public static bool GetKeyUp(KeyCode key) => false;
        public static bool GetKey(KeyCode key) => KeysDown().Contains(key);
        public static bool GetMouseButton(int button) => false;
        public static bool GetMouseButtonDown(int button) => false;
        public static bool GetMouseButtonUp(int button) => false;
        public static float GetAxis(string axisName) => 0f;
        public static bool GetButtonDown(string buttonName) => false;

        // Stand-in only: one finger on the screen at that point (the mouse position follows it, as on a device).
        public static void SetTouch(Vector2 position)
        {
            // The one finger stays in the Moved phase for as long as it is set, whereas Unity's
            // touches go through Began, Stationary and Ended.
            fingers = new[] { new Touch { position = position, phase = TouchPhase.Moved, tapCount = 1 } };
            mousePosition = position;
        }

        // Stand-in only: no finger on the screen.
        public static void ReleaseTouch()
        {
            fingers = new Touch[0];
        }

        // Stand-in only: the key counts as pressed during the next frame that runs.
        public static void PressKey(KeyCode key)
        {
            if (downFrame != Time.frameCount + 1) down.Clear();
            downFrame = Time.frameCount + 1;
            down.Add(key);
        }

        static HashSet<KeyCode> KeysDown()
        {
            if (downFrame != Time.frameCount) down.Clear();
            return down;
        }

        internal static void Clear() { down.Clear(); downFrame = -1; }
    }
}
