// Stand-in for the Unity engine: scenes (SceneManager) and the stand-in's scene registry that the start fills with a build function per scene.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    internal sealed class SceneData
    {
        static int nextHandle;
        public readonly int handle = ++nextHandle;
        public string name;
        public bool isLoaded;
    }

    public struct Scene
    {
        readonly SceneData data;
        internal Scene(SceneData data) { this.data = data; }
        internal SceneData Data => data;
        public string name => data?.name;
        public bool isLoaded => data != null && data.isLoaded;
        public int handle => data?.handle ?? 0;
        public int buildIndex => data == null ? -1 : SceneRegistry.IndexOf(data.name);
        public bool IsValid() => data != null;
        public int rootCount => GetRootGameObjects().Length;
        public GameObject[] GetRootGameObjects()
        {
            SceneData d = data;
            return EngineLoop.LiveGameObjects().Where(go => go.transform.parent == null && go.sceneData == d).ToArray();
        }
        public static bool operator ==(Scene a, Scene b) => a.data == b.data;
        public static bool operator !=(Scene a, Scene b) => a.data != b.data;
        public override bool Equals(object o) => o is Scene s && s.data == data;
        public override int GetHashCode() => handle;
    }

    // Stand-in only: scene name -> the function that builds that scene's objects (the start fills it).
    public static class SceneRegistry
    {
        static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();

        public static void Register(string sceneName, Action build)
        {
            scenes.RemoveAll(p => p.Key == sceneName);
            scenes.Add(new KeyValuePair<string, Action>(sceneName, build));
        }
        internal static int Count => scenes.Count;
        public static bool IsRegistered(string sceneName) => scenes.Any(p => p.Key == sceneName);
        internal static Action Get(string sceneName) => scenes.FirstOrDefault(p => p.Key == sceneName).Value;
        internal static int IndexOf(string sceneName) => scenes.FindIndex(p => p.Key == sceneName);
        internal static string NameAt(int index) => index >= 0 && index < scenes.Count ? scenes[index].Key : null;
    }

    public static class SceneManager
    {
        static readonly List<SceneData> loaded = new List<SceneData>();
        static SceneData active;
        static readonly SceneData dontDestroyOnLoad = new SceneData { name = "DontDestroyOnLoad", isLoaded = true };
        static readonly List<(string name, LoadSceneMode mode, AsyncOperation op)> pendingLoads = new List<(string, LoadSceneMode, AsyncOperation)>();
        internal static int building;
        static int loading;
        static SceneData buildingScene;
        internal static readonly List<Component> pendingAwake = new List<Component>();

        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static event Action<Scene> sceneUnloaded;
        public static event Action<Scene, Scene> activeSceneChanged;

        public static int sceneCount => loaded.Count;
        public static int sceneCountInBuildSettings => SceneRegistry.Count;
        public static Scene GetActiveScene() => new Scene(active);
        public static bool SetActiveScene(Scene scene)
        {
            if (scene.Data == null || !scene.Data.isLoaded) return false;
            Scene old = GetActiveScene();
            active = scene.Data;
            activeSceneChanged?.Invoke(old, scene);
            return true;
        }
        public static Scene GetSceneByName(string name) => new Scene(loaded.FirstOrDefault(s => s.name == name));
        public static Scene GetSceneAt(int index) => new Scene(loaded[index]);

        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            // Outside a frame the scene loads at once, and inside one it loads at that frame's
            // end; Unity finishes a LoadScene call in the next frame.
            if (EngineLoop.inFrame || loading > 0) pendingLoads.Add((sceneName, mode, null));
            else Load(sceneName, mode);
        }
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single) => LoadScene(SceneRegistry.NameAt(sceneBuildIndex), mode);

        public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            var op = new AsyncOperation();
            pendingLoads.Add((sceneName, mode, op));
            return op;
        }

        public static AsyncOperation UnloadSceneAsync(string sceneName) => UnloadSceneAsync(GetSceneByName(sceneName));
        public static AsyncOperation UnloadSceneAsync(Scene scene)
        {
            if (scene.Data == null || !scene.Data.isLoaded) return null;
            var op = new AsyncOperation();
            // The scene is unloaded and the operation completed before this returns, unlike Unity,
            // which unloads over later frames.
            Unload(scene.Data);
            op.Complete();
            return op;
        }

        // Loads that were asked for during a frame run at its end.
        internal static void RunPendingLoads()
        {
            while (pendingLoads.Count > 0)
            {
                int i = pendingLoads.FindIndex(p => p.op == null || p.op.allowSceneActivation);
                if (i < 0) return;
                var p = pendingLoads[i];
                pendingLoads.RemoveAt(i);
                Load(p.name, p.mode);
                p.op?.Complete();
            }
        }

        static void Load(string sceneName, LoadSceneMode mode)
        {
            loading++;
            try { DoLoad(sceneName, mode); }
            finally { loading--; }
        }

        static void DoLoad(string sceneName, LoadSceneMode mode)
        {
            Action build = sceneName == null ? null : SceneRegistry.Get(sceneName);
            if (build == null)
            {
                Debug.LogError($"Scene '{sceneName}' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
                return;
            }
            if (mode == LoadSceneMode.Single)
            {
                foreach (SceneData s in loaded.ToArray()) Unload(s);
            }
            var scene = new SceneData { name = sceneName };
            loaded.Add(scene);
            if (mode == LoadSceneMode.Single || active == null) active = scene;
            var awaken = new List<Component>();
            SceneData outer = buildingScene;
            building++;
            buildingScene = scene;
            int mark = pendingAwake.Count;
            try { build(); }
            finally
            {
                building--;
                buildingScene = outer;
                awaken.AddRange(pendingAwake.Skip(mark));
                pendingAwake.RemoveRange(mark, pendingAwake.Count - mark);
            }
            scene.isLoaded = true;
            if (building > 0) { pendingAwake.AddRange(awaken); }
            else EngineLoop.AwakeAll(awaken);
            sceneLoaded?.Invoke(new Scene(scene), mode);
        }

        static void Unload(SceneData scene)
        {
            foreach (GameObject go in EngineLoop.gameObjects.ToArray())
            {
                if (go.destroyed || go.transform.parent != null || go.sceneData != scene) continue;
                // A persistent root object keeps its first scene, and is listed by that scene's
                // GetRootGameObjects, until the scene unloads and it moves here; Unity moves such
                // an object as soon as DontDestroyOnLoad is called.
                if (go.persistent) { go.sceneData = dontDestroyOnLoad; continue; }
                EngineLoop.DestroyNow(go);
            }
            scene.isLoaded = false;
            loaded.Remove(scene);
            if (active == scene) active = loaded.FirstOrDefault();
            sceneUnloaded?.Invoke(new Scene(scene));
        }

        internal static SceneData SceneForNewObjects()
        {
            if (buildingScene != null) return buildingScene;
            if (active == null)
            {
                active = new SceneData { name = "Untitled", isLoaded = true };
                loaded.Add(active);
            }
            return active;
        }

        internal static void Clear()
        {
            loaded.Clear();
            active = null;
            pendingLoads.Clear();
            pendingAwake.Clear();
            building = 0;
            loading = 0;
            buildingScene = null;
        }
    }
}
