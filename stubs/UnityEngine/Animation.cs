// Stand-in for the Unity engine: Animator (parameters, states entered by trigger, CrossFade or Play, StateMachineBehaviour callbacks), the legacy Animation component.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Animations;

namespace UnityEngine.Animations
{
    public struct AnimatorControllerPlayable { }
}

namespace UnityEngine
{
    public class RuntimeAnimatorController : Object { }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateIK(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex, AnimatorControllerPlayable controller) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex, AnimatorControllerPlayable controller) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex, AnimatorControllerPlayable controller) { }
        public virtual void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex, AnimatorControllerPlayable controller) { }
        public virtual void OnStateIK(Animator animator, AnimatorStateInfo stateInfo, int layerIndex, AnimatorControllerPlayable controller) { }
        public virtual void OnStateMachineEnter(Animator animator, int stateMachinePathHash) { }
        public virtual void OnStateMachineExit(Animator animator, int stateMachinePathHash) { }
    }

    public struct AnimatorStateInfo
    {
        internal int hash;
        internal float time;
        internal float stateLength;
        internal bool looping;
        public int shortNameHash => hash;
        public int fullPathHash => Animator.StringToHash("Base Layer." + name);
        public int nameHash => fullPathHash;
        public float normalizedTime => time;
        public float length => stateLength;
        /// <summary>
        /// The stub always reports a state speed of 1, whatever the animator's speed. Unity gives
        /// the state's playback speed.
        /// </summary>
        public float speed => 1f;
        public bool loop => looping;
        /// <summary>
        /// Here tagHash is always 0 and IsTag is always false, because states carry no tag. Unity
        /// compares against the tag set on the state.
        /// </summary>
        public int tagHash => 0;
        internal string name;
        public bool IsName(string n) => n == name || n == "Base Layer." + name || Animator.StringToHash(n) == hash;
        public bool IsTag(string tag) => false;
    }

    public enum AnimatorCullingMode { AlwaysAnimate = 0, CullUpdateTransforms = 1, CullCompletely = 2 }

    public class Animator : Behaviour
    {
        class State
        {
            public string name;
            public int hash;
            public float length;
            public bool loop;
            public StateMachineBehaviour[] behaviours;
        }

        List<State> states = new List<State>();
        List<(int trigger, State to, string[] from)> transitions = new List<(int, State, string[])>();
        Dictionary<int, float> floats = new Dictionary<int, float>();
        Dictionary<int, int> ints = new Dictionary<int, int>();
        Dictionary<int, bool> bools = new Dictionary<int, bool>();
        List<int> triggers = new List<int>();
        State current, pending;
        float pendingTime;
        float normalizedTime;

        public float speed { get; set; } = 1f;
        public bool applyRootMotion { get; set; }
        public AnimatorCullingMode cullingMode { get; set; }
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        /// <summary>
        /// Root motion is not computed here. deltaPosition is always zero and deltaRotation is
        /// always identity, where Unity gives the last frame's root motion.
        /// </summary>
        public Vector3 deltaPosition => Vector3.zero;
        public Quaternion deltaRotation => Quaternion.identity;
        public Vector3 rootPosition { get => transform.position; set => transform.position = value; }
        public Quaternion rootRotation { get => transform.rotation; set => transform.rotation = value; }
        public bool isInitialized => current != null;
        /// <summary>
        /// The stub has a single layer and ignores layer arguments elsewhere in this animator.
        /// Unity counts the layers in the controller.
        /// </summary>
        public int layerCount => 1;

        // ---- stand-in only: the controller's graph ----
        // Adds a state (the first one added is the default state) with its behaviours; a state lasts 1 s and loops unless given a length.
        public void AddState(string name, params StateMachineBehaviour[] behaviours) => AddState(name, 1f, true, behaviours);
        public void AddState(string name, float length, bool loop, params StateMachineBehaviour[] behaviours)
        {
            states.RemoveAll(s => s.name == name);
            states.Add(new State { name = name, hash = StringToHash(name), length = Math.Max(length, 0.0001f), loop = loop, behaviours = behaviours ?? new StateMachineBehaviour[0] });
        }
        // A transition from the states named, or from any state if none: setting the trigger enters the state at the animator's next
        // update and consumes the trigger; a trigger that no transition from the current state takes stays set until one does or it is reset.
        public void AddTransition(string trigger, string toState, params string[] fromStates) =>
            transitions.Add((StringToHash(trigger), FindState(StringToHash(toState)), fromStates));

        // ---- parameters ----
        public static int StringToHash(string name)
        {
            uint crc = 0xFFFFFFFF;
            foreach (byte b in System.Text.Encoding.UTF8.GetBytes(name ?? ""))
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
            }
            return (int)~crc;
        }
        public void SetTrigger(string name) => SetTrigger(StringToHash(name));
        public void SetTrigger(int id)
        {
            if (!triggers.Contains(id)) triggers.Add(id);
            State s = FindState(id);
            if (s != null && !transitions.Any(t => t.trigger == id)) { pending = s; pendingTime = 0f; triggers.Remove(id); }
        }
        public void ResetTrigger(string name) => ResetTrigger(StringToHash(name));
        public void ResetTrigger(int id) => triggers.Remove(id);
        public bool GetBool(string name) => GetBool(StringToHash(name));
        public bool GetBool(int id) => bools.TryGetValue(id, out bool v) ? v : triggers.Contains(id);
        public void SetBool(string name, bool value) => bools[StringToHash(name)] = value;
        public void SetBool(int id, bool value) => bools[id] = value;
        public float GetFloat(string name) => GetFloat(StringToHash(name));
        public float GetFloat(int id) => floats.TryGetValue(id, out float v) ? v : 0f;
        public void SetFloat(string name, float value) => floats[StringToHash(name)] = value;
        public void SetFloat(int id, float value) => floats[id] = value;
        /// <summary>
        /// The damped overload sets the value at once and ignores dampTime and deltaTime. Unity
        /// moves the value toward the target over the damp time.
        /// </summary>
        public void SetFloat(string name, float value, float dampTime, float deltaTime) => SetFloat(name, value);
        public int GetInteger(string name) => GetInteger(StringToHash(name));
        public int GetInteger(int id) => ints.TryGetValue(id, out int v) ? v : 0;
        public void SetInteger(string name, int value) => ints[StringToHash(name)] = value;
        public void SetInteger(int id, int value) => ints[id] = value;

        // ---- states ----
        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) => Play(StringToHash(stateName), layer, normalizedTime);
        public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity) => Enter(stateNameHash, normalizedTime);
        /// <summary>
        /// CrossFade does not blend here. transitionDuration is dropped and the state is entered
        /// outright at the next update, as with Play. Unity blends over the duration.
        /// </summary>
        public void CrossFade(string stateName, float transitionDuration, int layer = -1, float normalizedTime = float.NegativeInfinity) => Play(stateName, layer, normalizedTime);
        public void CrossFade(int stateNameHash, float transitionDuration, int layer = -1, float normalizedTime = float.NegativeInfinity) => Play(stateNameHash, layer, normalizedTime);
        /// <summary>
        /// fixedTime is ignored, so the state always starts from its beginning.
        /// </summary>
        public void CrossFadeInFixedTime(string stateName, float transitionDuration, int layer = -1, float fixedTime = 0f) => Play(stateName, layer, 0f);
        public bool HasState(int layerIndex, int stateID) => FindState(stateID) != null;
        public bool IsInTransition(int layerIndex) => pending != null;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => Info(current, normalizedTime);
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) => Info(pending, 0f);

        // Back to the default state with the parameters cleared, as after a rebind of the controller.
        public void Rebind()
        {
            floats.Clear(); ints.Clear(); bools.Clear(); triggers.Clear();
            current = null;
            pending = null;
            normalizedTime = 0f;
        }
        public void Update(float deltaTime) => Step(deltaTime);

        // A copy made by Instantiate has its own parameters and starts again in the default state.
        internal override void OnCloned()
        {
            states = new List<State>(states);
            transitions = new List<(int, State, string[])>(transitions);
            floats = new Dictionary<int, float>(floats);
            ints = new Dictionary<int, int>(ints);
            bools = new Dictionary<int, bool>(bools);
            triggers = new List<int>(triggers);
            current = null;
            pending = null;
            normalizedTime = 0f;
        }


        void Enter(int hash, float time)
        {
            State s = FindState(hash);
            if (s == null)
            {
                Debug.LogWarning($"Animator.GotoState: State could not be found ({name})");
                return;
            }
            pending = s;
            pendingTime = float.IsNegativeInfinity(time) ? 0f : time;
        }

        State FindState(int hash) => states.FirstOrDefault(s => s.hash == hash);

        static AnimatorStateInfo Info(State s, float t) => s == null ? default
            : new AnimatorStateInfo { hash = s.hash, name = s.name, time = t, stateLength = s.length, looping = s.loop };

        internal static void UpdateAll()
        {
            foreach (Animator a in EngineLoop.Live<Animator>())
            {
                if (a.isActiveAndEnabled) a.Step(Time.deltaTime);
            }
        }

        /// <summary>
        /// Step never calls OnStateIK, OnStateMachineEnter or OnStateMachineExit on behaviours,
        /// which Unity calls in their matching cases.
        /// </summary>
        void Step(float dt)
        {
            if (states.Count == 0) return;
            if (current == null && pending == null) { pending = states[0]; pendingTime = 0f; }
            if (pending == null)
            {
                foreach (int trigger in triggers.ToArray())
                {
                    var t = transitions.FirstOrDefault(p => p.trigger == trigger && p.to != null && (p.from.Length == 0 || p.from.Contains(current.name)));
                    if (t.to == null) continue;
                    triggers.Remove(trigger);
                    pending = t.to;
                    pendingTime = 0f;
                    break;
                }
            }
            if (pending != null)
            {
                State from = current, to = pending;
                float fromTime = normalizedTime;
                pending = null;
                if (from != null) foreach (StateMachineBehaviour b in from.behaviours) { var i = Info(from, fromTime); b.OnStateExit(this, i, 0); b.OnStateExit(this, i, 0, default); }
                current = to;
                normalizedTime = pendingTime;
                foreach (StateMachineBehaviour b in to.behaviours) { var i = Info(to, normalizedTime); b.OnStateEnter(this, i, 0); b.OnStateEnter(this, i, 0, default); }
                return;
            }
            normalizedTime += dt * speed / current.length;
            if (!current.loop && normalizedTime > 1f) normalizedTime = Math.Max(1f, normalizedTime);
            foreach (StateMachineBehaviour b in current.behaviours) { var i = Info(current, normalizedTime); b.OnStateUpdate(this, i, 0); b.OnStateUpdate(this, i, 0, default); }
            if (Messages.SendToObject(gameObject, "OnAnimatorMove", null))
            {
                foreach (StateMachineBehaviour b in current.behaviours) { var i = Info(current, normalizedTime); b.OnStateMove(this, i, 0); b.OnStateMove(this, i, 0, default); }
            }
        }
    }

    public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    // The legacy Animation component: remembers which clip plays.
    public class Animation : Behaviour
    {
        public string playingClip { get; private set; }
        public bool playAutomatically { get; set; } = true;
        public WrapMode wrapMode { get; set; }
        public bool isPlaying => playingClip != null;
        /// <summary>
        /// Without a name, Play starts nothing and only reports whether a clip is already set.
        /// Unity plays the default clip.
        /// </summary>
        public bool Play() => playingClip != null;
        /// <summary>
        /// Any name is accepted and true is returned, with no check that such a clip exists. The
        /// clip never ends, so isPlaying stays true until Stop. Unity returns false for a clip it
        /// cannot play.
        /// </summary>
        public bool Play(string animation) { playingClip = animation; return true; }
        public void CrossFade(string animation) => Play(animation);
        /// <summary>
        /// fadeLength is ignored.
        /// </summary>
        public void CrossFade(string animation, float fadeLength) => Play(animation);
        public bool IsPlaying(string name) => playingClip == name;
        public void Stop() { playingClip = null; }
        public void Stop(string name) { if (playingClip == name) playingClip = null; }
    }
}
