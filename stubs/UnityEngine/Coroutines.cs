// Stand-in for the Unity engine (UnityEngine): coroutines and their yield instructions, run by the
// host's frame loop (StandInHost.Step) as the engine runs them.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine
    {
        readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object waitingFor;
        int yieldFrame;
        float resumeAt;
        internal bool done;
        internal string methodName;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            if (routine != null) stack.Push(routine);
        }

        internal bool WaitsForFixedUpdate => waitingFor is WaitForFixedUpdate;

        internal bool Ready(bool fixedStep)
        {
            if (done) return false;
            if (fixedStep) return WaitsForFixedUpdate;
            if (WaitsForFixedUpdate || Time.frameCount <= yieldFrame) return false;
            switch (waitingFor)
            {
                case WaitForSeconds _: return Time.time >= resumeAt;
                case WaitForSecondsRealtime _: return Time.realtimeSinceStartup >= resumeAt;
                case WaitUntil u: return u.predicate();
                case WaitWhile w: return !w.predicate();
                case AsyncOperation op: return op.isDone;
                case Coroutine c: return c.done;
                default: return true;
            }
        }

        // Runs the routine to its next yield; a nested IEnumerator runs inside it.
        internal void Advance()
        {
            while (!done)
            {
                var top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    StandInHost.LogException(e, owner, methodName ?? "coroutine");
                    Finish();
                    return;
                }
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0) { Finish(); return; }
                    continue;
                }
                if (top.Current is IEnumerator nested) { stack.Push(nested); continue; }
                waitingFor = top.Current;
                yieldFrame = Time.frameCount;
                if (waitingFor is WaitForSeconds s) resumeAt = Time.time + s.seconds;
                if (waitingFor is WaitForSecondsRealtime r) resumeAt = Time.realtimeSinceStartup + r.seconds;
                return;
            }
        }

        void Finish()
        {
            done = true;
            owner.coroutines.Remove(this);
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForSecondsRealtime
    {
        internal readonly float seconds;
        public WaitForSecondsRealtime(float time) { seconds = time; }
    }

    public sealed class WaitForFixedUpdate { }

    public sealed class WaitUntil
    {
        internal readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
    }

    public sealed class WaitWhile
    {
        internal readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
    }

    /// <summary>
    /// AsyncOperation here has only isDone; Unity's AsyncOperation also has progress, priority,
    /// allowSceneActivation and a completed event.
    /// </summary>
    public class AsyncOperation
    {
        internal int requestFrame;
        internal Action work;
        public bool isDone { get; internal set; }
    }
}
