/*
 * Runs a callback once after a countdown of update calls, then reports itself finished.
 */
using UnityEngine;

public class WaitCallBackObject : BattleObject
{
    public delegate void exec_call();

    private WaitCallBackObject.exec_call m_callback;

    private int m_waitTime;

    public void draw()
    {
    }

    /// <summary>
    /// Each update decrements the wait until it reaches zero, and the next update calls the
    /// callback and clears it; for example, with wait 2 the first two updates count down and the
    /// third invokes the callback.
    /// </summary>
    public void update()
    {
        if (this.m_waitTime > 0)
        {
            this.m_waitTime--;
            return;
        }
        this.m_callback();
        this.m_callback = null;
    }

    /// <summary>
    /// Finished once the callback has run and been cleared.
    /// </summary>
    public bool isEnd()
    {
        return this.m_callback == null;
    }

    public virtual BattleUnit getUnit()
    {
        return null;
    }

    public virtual void setLink(BattleObject obj)
    {
    }

    public bool isFirst()
    {
        return true;
    }

    public bool update_wait()
    {
        return false;
    }

    public static WaitCallBackObject createObject(WaitCallBackObject.exec_call exec, int wait)
    {
        return new WaitCallBackObject
        {
            m_callback = exec,
            m_waitTime = wait
        };
    }
}
