// Stand-in for the Unity engine: coroutines and the yield instructions (null, WaitForSeconds, end of frame, fixed update, CustomYieldInstruction, AsyncOperation, nested routines).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => !predicate();
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => predicate();
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly float until;
        public WaitForSecondsRealtime(float time) { until = Time.realtimeSinceStartup + time; }
        public override bool keepWaiting => Time.realtimeSinceStartup < until;
    }

    public class AsyncOperation : YieldInstruction
    {
        bool done;
        public bool isDone => done;
        /// <summary>
        /// Progress here is fixed at 0.9 until Complete runs and 1 after it, whatever
        /// allowSceneActivation is set to, whereas Unity's progress climbs during loading and holds
        /// at 0.9 only when scene activation is off.
        /// </summary>
        public float progress => done ? 1f : 0.9f;
        public int priority { get; set; }
        public bool allowSceneActivation { get; set; } = true;
        public event Action<AsyncOperation> completed;
        internal void Complete()
        {
            done = true;
            completed?.Invoke(this);
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waitingFor;
        internal int yieldFrame;
        internal float resumeTime;
        internal bool done;
        internal Coroutine() { }
    }

    internal static class Coroutines
    {
        public enum Phase { Fixed, Update, EndOfFrame }
        static readonly List<Coroutine> running = new List<Coroutine>();

        public static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (owner.destroyed || !owner.gameObjectRef.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the the game object '{owner.name}' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, root = routine, methodName = methodName };
            co.stack.Push(routine);
            running.Add(co);
            Step(co);
            return co;
        }

        public static void Stop(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (Coroutine co in running.ToArray())
            {
                if (ReferenceEquals(co.owner, owner) && which(co)) { co.done = true; running.Remove(co); }
            }
        }

        public static void Clear() => running.Clear();

        public static void Run(Phase phase)
        {
            foreach (Coroutine co in running.ToArray())
            {
                if (co.done || co.owner.destroyed) { co.done = true; running.Remove(co); continue; }
                if (Ready(co, phase)) Step(co);
            }
        }

        static bool Ready(Coroutine co, Phase phase)
        {
            switch (co.waitingFor)
            {
                case WaitForEndOfFrame _: return phase == Phase.EndOfFrame;
                // This resumes only in a fixed step of a later frame, so a routine that yields
                // this again waits for the next frame's fixed steps, while Unity resumes it after
                // the very next physics step, even in the same frame.
                case WaitForFixedUpdate _: return phase == Phase.Fixed && Time.frameCount > co.yieldFrame;
                case WaitForSeconds _: return phase == Phase.Update && Time.frameCount > co.yieldFrame && Time.time >= co.resumeTime;
                case Coroutine inner: return phase == Phase.Update && inner.done;
                case AsyncOperation op: return phase == Phase.Update && op.isDone;
                default: return phase == Phase.Update && Time.frameCount > co.yieldFrame;
            }
        }

        static void Step(Coroutine co)
        {
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e)
                {
                    co.done = true;
                    running.Remove(co);
                    EngineLoop.HandleException(e);
                    return;
                }
                if (co.done) return;
                if (!moved)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0)
                    {
                        co.done = true;
                        running.Remove(co);
                        // A routine waiting on this one goes on at once, as in Unity.
                        foreach (Coroutine waiter in running.ToArray())
                        {
                            if (waiter.waitingFor == co && !waiter.done && !waiter.owner.destroyed) Step(waiter);
                        }
                        return;
                    }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.waitingFor = y;
                co.yieldFrame = Time.frameCount;
                if (y is WaitForSeconds w) co.resumeTime = Time.time + w.seconds;
                return;
            }
        }
    }
}
