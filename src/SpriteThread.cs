/*
 * While loop stays true, invokes each queued callback in order, skipping null entries. After each
 * pass it sets wait_signal and empties the queue.
 */
using System.Collections.Generic;
using System.Threading;

public class SpriteThread
{

    public Thread m_thread;
    private bool loop = true;

    public delegate void SpriteAddCallBack();
    public bool wait_signal = true;
    private List<SpriteAddCallBack> callList = new List<SpriteAddCallBack>();
    public void run()
    {
        while ( loop  )
        {
            // 描画リクエストをスプライトマネージャに実行
            for (int i = 0; i < callList.Count; i++)
            {
                try
                {
                    if (callList[i] == null)
                        continue;
                    {
                        callList[i]();
                    }
                }
                catch (System.Exception e)
                {
                    IResDebugLogSystem.debugLog(e);
                    // An exception is logged and ends run entirely, leaving the queue uncleared
                    // and wait_signal unchanged.
                    return;
                }
            }
            // Set only after a full pass over the queue completes.
            wait_signal = true;
            callList.Clear();
        }
    }

    public void init()
    {
    }

    public void end()
    {
    }

    public void wait()
    {
    }

    public void addCall(SpriteAddCallBack call)
    {
    }
}
