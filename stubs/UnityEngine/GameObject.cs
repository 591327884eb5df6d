// Stand-in for the Unity engine: GameObject (name, tag, layer, activation with OnEnable/OnDisable, components, find by name or tag, messages).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        readonly Transform transformRef;
        bool activeSelfValue = true;
        internal bool persistent;
        internal bool isPrefab;
        internal SceneData sceneData;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            sceneData = EngineLoop.SceneForNewObjects();
            transformRef = new Transform();
            transformRef.gameObjectRef = this;
            this.components.Add(transformRef);
            EngineLoop.Register(this);
            foreach (Type t in components) AddComponent(t);
        }

        public Transform transform => transformRef;
        public GameObject gameObject => this;
        /// <summary>
        /// Any string is stored here, but Unity reports an error when a tag that is not defined in
        /// the project's tag list is assigned.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        /// <summary>
        /// Any int is kept here, but Unity accepts only layers 0 to 31 and reports an error for
        /// other values.
        /// </summary>
        public int layer { get; set; }
        public bool isStatic { get; set; }
        public bool activeSelf => activeSelfValue;
        public bool activeInHierarchy
        {
            get
            {
                if (destroyed) return false;
                for (Transform t = transformRef; t != null; t = t.parentRef)
                {
                    GameObject go = t.gameObjectRef;
                    if (!go.activeSelfValue || go.isPrefab) return false;
                }
                return true;
            }
        }
        public Scene scene => new Scene(transformRef.root.gameObjectRef.sceneData);
        public bool CompareTag(string tag) => this.tag == tag;

        public void SetActive(bool value)
        {
            if (activeSelfValue == value || destroyed) return;
            bool before = activeInHierarchy;
            activeSelfValue = value;
            if (before != activeInHierarchy) EngineLoop.ActivationChanged(this);
        }
        internal void SetActiveSilently(bool value) { activeSelfValue = value; }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(Transform)) return transformRef;
            foreach (RequireComponent rc in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type need in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                {
                    if (need != null && GetComponent(need) == null && !need.IsAbstract) AddComponent(need);
                }
            }
            Component c = AttachNew(componentType);
            Serialization.ApplyDefaults(c);
            EngineLoop.ComponentsCreated(new List<Component> { c });
            return c;
        }

        internal Component AttachNew(Type componentType)
        {
            var c = (Component)Activator.CreateInstance(componentType, true);
            c.gameObjectRef = this;
            components.Add(c);
            EngineLoop.Register(c);
            return c;
        }

        // ---- component lookups ----
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c));
        public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);
        public bool TryGetComponent<T>(out T component) { component = GetComponent<T>(); return component != null; }
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public Component[] GetComponents(Type type) => components.Where(type.IsInstanceOfType).ToArray();
        public void GetComponents<T>(List<T> results) { results.Clear(); results.AddRange(GetComponents<T>()); }

        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive) => (T)(object)GetComponentInChildren(typeof(T), includeInactive);
        public Component GetComponentInChildren(Type type) => GetComponentInChildren(type, false);
        public Component GetComponentInChildren(Type type, bool includeInactive) => ComponentsInChildren(type, includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => ComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray();
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results) { results.Clear(); results.AddRange(GetComponentsInChildren<T>(includeInactive)); }
        public void GetComponentsInChildren<T>(List<T> results) => GetComponentsInChildren(false, results);
        public Component[] GetComponentsInChildren(Type type) => GetComponentsInChildren(type, false);
        public Component[] GetComponentsInChildren(Type type, bool includeInactive) => ComponentsInChildren(type, includeInactive).ToArray();

        public T GetComponentInParent<T>() => GetComponentInParent<T>(false);
        public T GetComponentInParent<T>(bool includeInactive) => (T)(object)GetComponentInParent(typeof(T), includeInactive);
        public Component GetComponentInParent(Type type) => GetComponentInParent(type, false);
        public Component GetComponentInParent(Type type, bool includeInactive) => ComponentsInParent(type, includeInactive).FirstOrDefault();
        public T[] GetComponentsInParent<T>() => GetComponentsInParent<T>(false);
        public T[] GetComponentsInParent<T>(bool includeInactive) => ComponentsInParent(typeof(T), includeInactive).Cast<T>().ToArray();
        public Component[] GetComponentsInParent(Type type, bool includeInactive = false) => ComponentsInParent(type, includeInactive).ToArray();

        IEnumerable<Component> ComponentsInChildren(Type type, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) yield break;
            foreach (Component c in components.ToArray())
            {
                if (type.IsInstanceOfType(c)) yield return c;
            }
            foreach (Transform child in transformRef.children.ToArray())
            {
                foreach (Component c in child.gameObjectRef.ComponentsInChildren(type, includeInactive)) yield return c;
            }
        }

        IEnumerable<Component> ComponentsInParent(Type type, bool includeInactive)
        {
            for (Transform t = transformRef; t != null; t = t.parentRef)
            {
                GameObject go = t.gameObjectRef;
                if (!includeInactive && !go.activeInHierarchy) continue;
                foreach (Component c in go.components.ToArray())
                {
                    if (type.IsInstanceOfType(c)) yield return c;
                }
            }
        }

        // ---- messages ----
        public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!Messages.SendToObject(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError($"SendMessage {methodName} has no receiver!");
            }
        }
        public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool any = false;
            for (Transform t = transformRef; t != null; t = t.parentRef) any |= Messages.SendToObject(t.gameObjectRef, methodName, value);
            if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError($"SendMessage {methodName} has no receiver!");
        }
        public void BroadcastMessage(string methodName) => BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver);
        public void BroadcastMessage(string methodName, object parameter) => BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver);
        public void BroadcastMessage(string methodName, SendMessageOptions options) => BroadcastMessage(methodName, null, options);
        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
        {
            if (!Broadcast(methodName, parameter) && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError($"BroadcastMessage {methodName} has no receiver!");
            }
        }
        bool Broadcast(string methodName, object parameter)
        {
            bool any = Messages.SendToObject(this, methodName, parameter);
            foreach (Transform child in transformRef.children.ToArray()) any |= child.gameObjectRef.Broadcast(methodName, parameter);
            return any;
        }

        // ---- finding ----
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            if (name.Contains('/'))
            {
                string trimmed = name.TrimStart('/');
                string first = trimmed.Split('/')[0], rest = trimmed.Substring(first.Length).TrimStart('/');
                foreach (GameObject go in EngineLoop.LiveGameObjects())
                {
                    if (go.transformRef.parentRef != null || go.name != first || !go.activeInHierarchy) continue;
                    if (rest.Length == 0) return go;
                    Transform found = go.transformRef.Find(rest);
                    if (found != null && found.gameObjectRef.activeInHierarchy) return found.gameObjectRef;
                }
                return null;
            }
            return EngineLoop.LiveGameObjects().FirstOrDefault(go => go.name == name && go.activeInHierarchy);
        }
        public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        /// <summary>
        /// A tag that is not defined gives an empty array here (and null from
        /// FindGameObjectWithTag), unlike Unity, which throws a UnityException; only a null tag
        /// throws in this stub.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            if (tag == null) throw new ArgumentNullException(nameof(tag));
            return EngineLoop.LiveGameObjects().Where(go => go.tag == tag && go.activeInHierarchy).ToArray();
        }
    }
}
