// Stand-in for the Unity engine: the coroutine and Invoke schedulers that Unity runs after Update.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.StandIn
{
    static class Coroutines
    {
        static readonly List<Coroutine> running = new List<Coroutine>();

        internal static void Clear() { running.Clear(); }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine(owner, routine, methodName);
            running.Add(c);
            Advance(c);
            return c;
        }

        internal static void Stop(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (Coroutine c in running.Where(c => c.owner == (object)owner && which(c)).ToList()) Finish(c);
        }

        static void Finish(Coroutine c)
        {
            c.done = true;
            running.Remove(c);
        }

        /// <summary>Resumes each coroutine whose wait is over; the end-of-frame pass resumes those waiting for it.</summary>
        internal static void Step(bool endOfFrame)
        {
            foreach (Coroutine c in running.ToList())
            {
                if (c.done || c.startedFrame == Time.frameCount && !(c.waitFor is WaitForEndOfFrame)) continue;
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { Finish(c); continue; }
                if ((c.waitFor is WaitForEndOfFrame) != endOfFrame) continue;
                if (Ready(c)) Advance(c);
            }
        }

        static bool Ready(Coroutine c)
        {
            switch (c.waitFor)
            {
                case WaitForSeconds w: return Time.time >= c.resumeAt;
                case Coroutine other: return other.done;
                case AsyncOperation op: return op.isDone;
                default: return true;
            }
        }

        static void Advance(Coroutine c)
        {
            c.startedFrame = Time.frameCount;
            while (c.stack.Count > 0)
            {
                IEnumerator top = c.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Finish(c);
                    return;
                }
                if (c.done) return;
                if (!more) { c.stack.Pop(); continue; }
                object current = top.Current;
                if (current is IEnumerator nested) { c.stack.Push(nested); continue; }
                c.waitFor = current;
                if (current is WaitForSeconds w) c.resumeAt = Time.time + w.seconds;
                return;
            }
            Finish(c);
        }
    }

    static class Invokes
    {
        class Pending
        {
            public MonoBehaviour target;
            public string method;
            public float due, rate;
        }

        static readonly List<Pending> pending = new List<Pending>();

        internal static void Clear() { pending.Clear(); }

        internal static void Add(MonoBehaviour target, string method, float delay, float rate)
        {
            pending.Add(new Pending { target = target, method = method, due = Time.time + delay, rate = rate });
        }

        internal static void Cancel(MonoBehaviour target, string method)
        {
            pending.RemoveAll(p => p.target == (object)target && (method == null || p.method == method));
        }

        internal static bool IsInvoking(MonoBehaviour target, string method)
        {
            return pending.Any(p => p.target == (object)target && p.method == method);
        }

        internal static void RunDue()
        {
            foreach (Pending p in pending.Where(p => p.due <= Time.time).ToList())
            {
                if (!pending.Contains(p)) continue;
                if (p.rate > 0f) p.due += p.rate; else pending.Remove(p);
                if (p.target.destroyed) { pending.Remove(p); continue; }
                if (Messages.Invoke(p.target, p.method, null, false) == null)
                    Debug.LogError("Trying to Invoke method: " + p.target.GetType().Name + "." + p.method + " couldn't be called.");
            }
        }
    }
}
