// Stand-in for the Unity engine: the things a coroutine may yield (YieldInstruction, Coroutine,
// WaitForSeconds, WaitForEndOfFrame, CustomYieldInstruction, AsyncOperation).
using System;
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    /// <summary>What StartCoroutine returns; yielding it waits until that coroutine ends.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal Coroutines.Routine m_routine;

        internal Coroutine(Coroutines.Routine routine) { m_routine = routine; }
    }

    /// <summary>Resumes the coroutine once that many seconds of game time have passed.</summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;

        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    /// <summary>Resumes the coroutine at the end of the frame, after drawing.</summary>
    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    /// <summary>Waits while keepWaiting is true.</summary>
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current { get { return null; } }

        public bool MoveNext() { return keepWaiting; }

        public void Reset() { }
    }

    /// <summary>A job that finishes later (a scene or asset bundle load); a coroutine can yield it.</summary>
    public class AsyncOperation : YieldInstruction
    {
        internal bool m_isDone;
        internal Action m_onDone;

        public bool isDone { get { return m_isDone; } }

        internal void Finish()
        {
            if (m_isDone) return;
            m_isDone = true;
            if (m_onDone != null) m_onDone();
        }
    }
}
