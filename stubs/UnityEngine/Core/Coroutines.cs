// Stand-in for the Unity engine: runs the coroutines of the scripts over the frames of the player
// loop (yield null, WaitForSeconds, WaitForEndOfFrame, a nested IEnumerator, a Coroutine or an
// AsyncOperation), and the Invoke calls.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    internal static class Coroutines
    {
        internal sealed class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator root;
            public string methodName;
            public Stack<IEnumerator> stack = new Stack<IEnumerator>();
            public object wait;
            public int resumeFrame;
            public float resumeTime;
            public bool done;
            public Coroutine handle;
        }

        static List<Routine> s_routines = new List<Routine>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (!owner.IsAlive || (object)owner.gameObject == null || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Routine r = new Routine();
            r.owner = owner;
            r.root = routine;
            r.methodName = methodName;
            r.stack.Push(routine);
            r.handle = new Coroutine(r);
            s_routines.Add(r);
            Step(r);
            return r.handle;
        }

        /// <summary>Runs the routine until it waits again or ends.</summary>
        static void Step(Routine r)
        {
            while (!r.done)
            {
                if (!r.owner.IsAlive || !r.owner.gameObject.activeInHierarchy)
                {
                    Finish(r);
                    return;
                }
                IEnumerator top = r.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Finish(r);
                    return;
                }
                if (r.done) return;
                if (!moved)
                {
                    r.stack.Pop();
                    if (r.stack.Count == 0)
                    {
                        Finish(r);
                        return;
                    }
                    continue;
                }
                object y = top.Current;
                r.wait = y;
                r.resumeFrame = Time.s_frameCount + 1;
                WaitForSeconds seconds = y as WaitForSeconds;
                if (seconds != null)
                {
                    r.resumeTime = Time.time + seconds.m_Seconds;
                    return;
                }
                Coroutine c = y as Coroutine;
                if (c != null)
                {
                    if (c.m_routine.done) continue;
                    return;
                }
                IEnumerator nested = y as IEnumerator;
                if (nested != null)
                {
                    r.wait = null;
                    r.stack.Push(nested);
                    continue;
                }
                return;
            }
        }

        static void Finish(Routine r)
        {
            if (r.done) return;
            r.done = true;
            foreach (Routine w in s_routines.ToArray())
            {
                if (!w.done && w.wait == r.handle) Step(w);
            }
        }

        static bool Ready(Routine r)
        {
            if (r.done || r.resumeFrame > Time.s_frameCount) return false;
            object w = r.wait;
            if (w == null) return true;
            if (w is WaitForSeconds) return Time.time >= r.resumeTime;
            if (w is WaitForEndOfFrame) return false;
            Coroutine c = w as Coroutine;
            // Any other yielded value, an AsyncOperation included, resumes on the next frame in
            // this stub, while Unity waits for the operation to finish.
            return c == null || c.m_routine.done;
        }

        /// <summary>The resume point after Update.</summary>
        internal static void RunUpdatePhase()
        {
            foreach (Routine r in s_routines.ToArray())
            {
                if (Ready(r)) Step(r);
            }
            s_routines.RemoveAll(x => x.done);
        }

        /// <summary>The resume point at the end of the frame.</summary>
        internal static void RunEndOfFramePhase()
        {
            foreach (Routine r in s_routines.ToArray())
            {
                if (!r.done && r.wait is WaitForEndOfFrame) Step(r);
            }
            s_routines.RemoveAll(x => x.done);
        }

        internal static void Stop(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            foreach (Routine r in s_routines.ToArray())
            {
                if (r.done || (object)r.owner != (object)owner) continue;
                if ((routine != null && r.root == routine) || (methodName != null && r.methodName == methodName))
                {
                    Finish(r);
                }
            }
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Routine r in s_routines.ToArray())
            {
                if (!r.done && (object)r.owner == (object)owner) Finish(r);
            }
        }

        internal static void Reset() { s_routines = new List<Routine>(); }
    }

    internal static class Invokes
    {
        sealed class Entry
        {
            public MonoBehaviour owner;
            public string methodName;
            public float time;
            public bool cancelled;
        }

        static List<Entry> s_entries = new List<Entry>();

        internal static void Add(MonoBehaviour owner, string methodName, float time)
        {
            Entry e = new Entry();
            e.owner = owner;
            e.methodName = methodName;
            e.time = Time.time + time;
            s_entries.Add(e);
        }

        internal static void Cancel(MonoBehaviour owner, string methodName)
        {
            foreach (Entry e in s_entries)
            {
                if ((object)e.owner == (object)owner && (methodName == null || e.methodName == methodName)) e.cancelled = true;
            }
            s_entries.RemoveAll(x => x.cancelled);
        }

        internal static bool IsInvoking(MonoBehaviour owner, string methodName)
        {
            foreach (Entry e in s_entries)
            {
                if (!e.cancelled && (object)e.owner == (object)owner && e.methodName == methodName) return true;
            }
            return false;
        }

        /// <summary>Calls the invokes whose time has come (after Update).</summary>
        internal static void Run()
        {
            foreach (Entry e in s_entries.ToArray())
            {
                if (e.cancelled) continue;
                if (!e.owner.IsAlive)
                {
                    e.cancelled = true;
                    continue;
                }
                if (Time.time < e.time) continue;
                e.cancelled = true;
                PlayerLoop.CallByNameLogged(e.owner, e.methodName);
            }
            s_entries.RemoveAll(x => x.cancelled);
        }

        internal static void Reset() { s_entries = new List<Entry>(); }
    }
}
