// Stand-in for the Unity engine: the player loop (stand-in only entry point EngineLoop), message sending by reflection, Invoke and deferred Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineLoop
    {
        // Set by Application.Quit.
        public static bool quitRequested;
        // When true, an exception thrown by a script message propagates out of the loop instead of being logged (Unity logs and goes on).
        public static bool throwExceptions;
        // The time one Frame() advances, in seconds.
        public static float frameStep = 1f / 30f;

        internal static readonly List<GameObject> gameObjects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Component> builtins = new List<Component>();
        static readonly List<(Object obj, float time)> pendingDestroys = new List<(Object, float)>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        internal static bool inFrame;
        internal static int frameCount;
        internal static float time, unscaledTime, deltaTime, unscaledDeltaTime, fixedTime, timeScale = 1f, fixedDeltaTime = 0.02f;
        internal static bool inFixedStep;

        class InvokeEntry { public MonoBehaviour owner; public string method; public float time; public float rate; }

        // ---- running ----
        public static void RunFrames(int n) { for (int i = 0; i < n && !quitRequested; i++) Frame(); }
        public static void RunSeconds(float seconds)
        {
            float end = unscaledTime + seconds - frameStep * 0.5f;
            while (unscaledTime < end && !quitRequested) Frame();
        }

        public static void Frame()
        {
            inFrame = true;
            try
            {
                // A Destroy asked for between frames (by a typed command's handler, the input of the frame just shown) is
                // done before this frame's scripts run, as Unity does it right after the Update loop that handled the input.
                RunDestroys();
                frameCount++;
                // Every frame advances by exactly frameStep, multiplied by timeScale for scaled
                // time, whereas Unity measures the real time between frames.
                unscaledDeltaTime = frameStep;
                deltaTime = frameStep * timeScale;
                unscaledTime += unscaledDeltaTime;
                time += deltaTime;

                RunStarts();
                while (fixedTime + fixedDeltaTime <= time && timeScale > 0f)
                {
                    fixedTime += fixedDeltaTime;
                    inFixedStep = true;
                    try
                    {
                        foreach (MonoBehaviour mb in behaviours.ToArray()) if (Runs(mb)) Messages.Send(mb, "FixedUpdate");
                        Coroutines.Run(Coroutines.Phase.Fixed);
                    }
                    finally { inFixedStep = false; }
                }
                // Physics runs once per frame after all the fixed steps, even in a frame that has
                // none, whereas Unity steps physics after each FixedUpdate pass.
                Physics.Simulate();
                RunStarts();
                foreach (MonoBehaviour mb in behaviours.ToArray()) if (Runs(mb)) Messages.Send(mb, "Update");
                RunInvokes();
                Coroutines.Run(Coroutines.Phase.Update);
                Animator.UpdateAll();
                foreach (MonoBehaviour mb in behaviours.ToArray()) if (Runs(mb)) Messages.Send(mb, "LateUpdate");
                // Nothing is rendered, so end-of-frame routines resume right after LateUpdate
                // rather than after a drawn frame as in Unity.
                Coroutines.Run(Coroutines.Phase.EndOfFrame);
                RunDestroys();
                SceneManager.RunPendingLoads();
            }
            finally { inFrame = false; }
        }

        // Destroys every object and clears the loop (for tests).
        public static void Reset()
        {
            bool rethrow = throwExceptions;
            throwExceptions = false;
            try
            {
                foreach (GameObject go in gameObjects.ToArray()) if (go.transform.parentRef == null) DestroyNow(go);
            }
            finally { throwExceptions = rethrow; }
            gameObjects.Clear();
            behaviours.Clear();
            builtins.Clear();
            pendingDestroys.Clear();
            invokes.Clear();
            Coroutines.Clear();
            Physics.Clear();
            SceneManager.Clear();
            quitRequested = false;
            frameCount = 0;
            time = unscaledTime = fixedTime = 0f;
            deltaTime = unscaledDeltaTime = 0f;
            timeScale = 1f;
            frameStep = 1f / 30f;
            fixedDeltaTime = 0.02f;
            Input.Clear();
        }

        // Marks a GameObject tree as a prefab asset: it stays out of every scene, gets no messages, and Instantiate makes live copies.
        // Make it before adding components: a prefab's scripts get no Awake.
        public static GameObject MakePrefab(GameObject go)
        {
            bool wasActive = go.activeInHierarchy;
            go.transform.SetParent(null, true);
            go.isPrefab = true;
            go.persistent = true;
            if (wasActive) ActivationChanged(go);
            return go;
        }

        static bool Runs(MonoBehaviour mb) => !mb.destroyed && mb.started && mb.enableNotified;

        static void RunStarts()
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.destroyed || mb.started || !mb.awoken || !mb.enableNotified) continue;
                mb.started = true;
                Messages.Send(mb, "Start");
            }
        }

        // ---- registry ----
        internal static void Register(GameObject go) => gameObjects.Add(go);
        internal static void Register(Component c)
        {
            if (c is MonoBehaviour mb) behaviours.Add(mb);
            else builtins.Add(c);
        }
        internal static IEnumerable<GameObject> LiveGameObjects() => gameObjects.Where(go => !go.destroyed && !go.transform.root.gameObjectRef.isPrefab).ToArray();
        internal static IEnumerable<T> Live<T>() where T : Component => builtins.OfType<T>().Where(c => !c.destroyed).ToArray();
        internal static SceneData SceneForNewObjects() => SceneManager.SceneForNewObjects();

        // ---- lifecycle messages ----
        internal static void ComponentsCreated(List<Component> created)
        {
            if (SceneManager.building > 0) { SceneManager.pendingAwake.AddRange(created); return; }
            AwakeAll(created);
        }

        internal static void AwakeAll(List<Component> created)
        {
            foreach (Component c in created)
            {
                if (!(c is MonoBehaviour mb) || mb.destroyed || mb.awoken || !mb.gameObjectRef.activeInHierarchy) continue;
                mb.awoken = true;
                Messages.Send(mb, "Awake");
                UpdateEnabled(mb);
            }
        }

        static void UpdateEnabled(MonoBehaviour mb)
        {
            bool now = mb.awoken && !mb.destroyed && mb.enabled && mb.gameObjectRef.activeInHierarchy;
            if (now == mb.enableNotified) return;
            mb.enableNotified = now;
            Messages.Send(mb, now ? "OnEnable" : "OnDisable");
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b is MonoBehaviour mb) UpdateEnabled(mb);
        }

        internal static void ActivationChanged(GameObject go)
        {
            bool active = go.activeInHierarchy;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
                if (active && !mb.awoken)
                {
                    if (SceneManager.building > 0) continue;
                    mb.awoken = true;
                    Messages.Send(mb, "Awake");
                }
                if (!active) Coroutines.Stop(mb, co => true);
                UpdateEnabled(mb);
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObjectRef.activeSelf) ActivationChanged(child.gameObjectRef);
            }
        }

        // ---- destroy ----
        internal static void ScheduleDestroy(Object obj, float delay)
        {
            if (!pendingDestroys.Any(p => ReferenceEquals(p.obj, obj))) pendingDestroys.Add((obj, time + delay));
        }

        static void RunDestroys()
        {
            foreach (var p in pendingDestroys.ToArray())
            {
                if (p.time > time) continue;
                pendingDestroys.Remove(p);
                if (!p.obj.destroyed) DestroyNow(p.obj);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            switch (obj)
            {
                case GameObject go: DestroyGameObject(go); break;
                case Transform t: Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead."); break;
                case Component c: DestroyComponent(c); break;
                default: obj.destroyed = true; break;
            }
        }

        static void DestroyGameObject(GameObject go)
        {
            if (go.destroyed) return;
            foreach (Transform child in go.transform.children.ToArray()) DestroyGameObject(child.gameObjectRef);
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is Transform)) DestroyComponent(c);
            }
            go.transform.parentRef?.children.Remove(go.transform);
            go.transform.parentRef = null;
            go.transform.destroyed = true;
            go.destroyed = true;
            gameObjects.Remove(go);
        }

        static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour mb)
            {
                bool awoken = mb.awoken;
                mb.destroyed = true;
                if (mb.enableNotified) { mb.enableNotified = false; Messages.Send(mb, "OnDisable"); }
                if (awoken) Messages.Send(mb, "OnDestroy");
                Coroutines.Stop(mb, co => true);
                invokes.RemoveAll(i => i.owner == (object)mb);
                behaviours.Remove(mb);
            }
            else
            {
                builtins.Remove(c);
            }
            c.destroyed = true;
            c.gameObjectRef.components.Remove(c);
        }

        // ---- Invoke ----
        internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float rate)
        {
            invokes.Add(new InvokeEntry { owner = owner, method = method, time = time + Math.Max(0f, delay), rate = rate });
        }
        internal static void CancelInvoke(MonoBehaviour owner, string method) =>
            invokes.RemoveAll(i => ReferenceEquals(i.owner, owner) && (method == null || i.method == method));
        internal static bool IsInvoking(MonoBehaviour owner, string method) =>
            invokes.Any(i => ReferenceEquals(i.owner, owner) && (method == null || i.method == method));

        static void RunInvokes()
        {
            foreach (InvokeEntry entry in invokes.ToArray())
            {
                if (!invokes.Contains(entry)) continue;
                if (entry.owner.destroyed) { invokes.Remove(entry); continue; }
                if (entry.time > time) continue;
                if (entry.rate > 0f) entry.time += entry.rate;
                else invokes.Remove(entry);
                if (Messages.Find(entry.owner.GetType(), entry.method) == null)
                {
                    Debug.LogError($"Trying to Invoke method: {entry.owner.GetType().Name}.{entry.method} couldn't be called.");
                    continue;
                }
                Messages.Call(entry.owner, entry.method, null, false);
            }
        }

        internal static void HandleException(Exception e)
        {
            if (e is TargetInvocationException tie && tie.InnerException != null) e = tie.InnerException;
            if (throwExceptions) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e).Throw();
            Debug.LogException(e);
        }
    }

    // Script messages by name, on any access level, found on the most derived declaring class.
    internal static class Messages
    {
        static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();

        public static MethodInfo Find(Type type, string name)
        {
            lock (cache)
            {
                if (cache.TryGetValue((type, name), out MethodInfo found)) return found;
                for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
                {
                    found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition)
                        .OrderBy(m => m.GetParameters().Length).FirstOrDefault();
                    if (found != null) break;
                }
                cache[(type, name)] = found;
                return found;
            }
        }

        // Calls the method; an IEnumerator result is started as a coroutine unless returnRoutine.
        public static object Call(MonoBehaviour target, string name, object arg, bool returnRoutine)
        {
            MethodInfo m = Find(target.GetType(), name);
            if (m == null) return null;
            object[] args = m.GetParameters().Length == 0 ? null : new[] { arg };
            object result;
            try { result = m.Invoke(target, args); }
            catch (Exception e) { EngineLoop.HandleException(e); return null; }
            // Any message that returns IEnumerator is started as a coroutine here, Update and
            // LateUpdate included, whereas Unity allows this for Start and some event messages but
            // not for the update messages.
            if (!returnRoutine && result is IEnumerator routine && !target.destroyed) target.StartCoroutine(routine);
            return result;
        }

        public static bool Send(MonoBehaviour target, string name, object arg = null)
        {
            if (Find(target.GetType(), name) == null) return false;
            Call(target, name, arg, false);
            return true;
        }

        public static bool SendToObject(GameObject go, string name, object arg)
        {
            if (!go.activeInHierarchy) return false;
            bool any = false;
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.destroyed) any |= Send(mb, name, arg);
            }
            return any;
        }
    }
}
