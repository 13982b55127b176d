using UnityEngine;
using System;

/// <summary>
/// Collects callbacks, possibly from other threads, and runs them together when exec is called.
/// </summary>
public class SafeEventQueue
{
    public bool IsEmpty { get { return m_event == null; } }
    private object thisLock = new object();
    private Delegate m_event;
    public SafeEventQueue() { }

    public void enqueue(Action delg)
    {
        lock (thisLock) {
            Delegate tmp = m_event;
            // Delegate.Combine appends to the chain, so exec runs the callbacks in the order they
            // were enqueued.
            m_event = Delegate.Combine( tmp, delg );
        }
    }
    public void exec()
    {
        // Quick unlocked check so an empty queue costs no lock.
        if (m_event == null ) { return; }
        lock (thisLock) {
            Delegate tmp = m_event;
            // The queue is emptied before the callbacks run, so one that a callback enqueues waits
            // for the next exec. The callbacks run while the lock is held. Calls to enqueue or
            // clear from other threads wait until all of them return.
            m_event = null;
            Array.ForEach(tmp.GetInvocationList(), d => { ((Action)d).Invoke(); });
        }
    }
    public void clear()
    {
        lock (thisLock) {
            m_event = null;
        }
    }
}
