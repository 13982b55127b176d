/*
 * Keeps a stack of GGeneObjectInterface objects in two parallel lists, each object paired with an
 * int code at the same index; every method filters by code, so objects of different codes share
 * one list. The last entry of the whole list is treated as on top: main gives it real input and
 * draw never hides it. main also initializes newly added objects on their first pass and starts
 * their connections, while removeCheck drops ended objects after endFunc. The mode methods pass
 * return, restore and add-scene-out transitions to matching objects.
 */
using UnityEngine;
using System.Collections.Generic;
using IRes;
using IRes.Math;

public class GGeneObjectManager
{
    /// <summary>
    /// list and m_code must stay the same length with matching indices; addObject and the removals
    /// change both together.
    /// </summary>
    private List<GGeneObjectInterface> list = new List<GGeneObjectInterface>();
    private List<int> m_code = new List<int>();

    public GGeneObjectManager()
    {
    }

    /// <summary>
    /// Calls to this method are compiled out unless the ALVEDEX_DEBUG symbol is defined.
    /// </summary>
    [System.Diagnostics.Conditional("ALVEDEX_DEBUG")]
    public void debug_dump()
    {
    }


    /// <summary>
    /// True when every object with code has ended, including when there are none.
    /// </summary>
    public bool isAllEnd(int code)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (code != m_code[i])
            {
                continue;
            }

            if (list[i].isEnd() == false)
            {
                return false;
            }
        }
        return true;
    }


    /// <summary>
    /// Removes ended objects with code, calling endFunc first. With addscene true, objects whose
    /// isAddSceneRemove is false stay. After a removal i steps back so the element that slid into
    /// slot i is checked next.
    /// </summary>
    public void removeCheck(bool addscene,int code)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (code != m_code[i])
            {
                continue;
            }

            if (list[i].isEnd())
            {
                if (addscene && !list[i].isAddSceneRemove())
                {
                    continue;
                }

                list[i].endFunc();

                // endFunc may have shrunk the list, so the loop stops once i no longer indexes an
                // element.
                if (i > list.Count - 1 || list.Count == 0)
                {
                    break;
                }
                list.RemoveAt(i);
                m_code.RemoveAt(i);
                i--;
            }
        }
    }

    /// <summary>
    /// False when any initialized, live object with code forbids the menu button or is in a normal
    /// or in/out animation; uninitialized and ended objects are ignored.
    /// </summary>
    public bool isGMenuAction(int code)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (code != m_code[i])
            {
                continue;
            }
            if (list[i].isInit())
            {
                continue;
            }

            if (list[i].isEnd())
            {
                continue;
            }

            if(!list[i].isGMenuButton())
            {
                return false;
            }
            if (list[i]._isNormalAnime())
            {
                return false;
            }
            if (!list[i]._isInOutAnimetionEnd())
            {
                return false;
            }

        }

        return true;
    }

    public void addObject(int code, GGeneObjectInterface obj)
    {
        list.Add(obj);
        m_code.Add(code);
    }

    /// <summary>
    /// With all true both lists are cleared for every code without calling endFunc; otherwise each
    /// object with code gets endFunc and is removed.
    /// </summary>
    public void removeObjectAll(int code,bool all = false)
    {
        if (all)
        {
            list.Clear();
            m_code.Clear();
        }
        else
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (code != m_code[i])
                {
                    continue;
                }

                list[i].endFunc();
                // endFunc may clear the list (as in removeCheck).
                if (i > list.Count - 1)
                {
                    break;
                }
                list.RemoveAt(i);
                m_code.RemoveAt(i);
                i--;
            }
        }
    }

    public bool isAllEndInOutAnime(int code)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (code != m_code[i])
            {
                continue;
            }
            if (!list[i]._isInOutAnimetionEnd())
            {
                return false;
            }

        }

        return true;
    }

    public void main(IResInput input,int code)
    {
        // A fresh IResInput is passed to objects that must not react to this frame's input.
        IResInput noinput = new IResInput();

        for (int i = 0; i < list.Count; i++)
        {
            if (code != m_code[i])
            {
                continue;
            }
            // First pass for a new object: init clears its init flag, inAnimetionFunc starts its
            // start transition, and any connections it returns go to MenuScene.
            if (list[i].isInit())
            {
                list[i].init();
                list[i].inAnimetionFunc();

                NetworkThreadObject[] th = list[i].startConnect();
                if (th != null)
                {
                    MenuScene.m_instance.connectStart(th);
                }
            }

            // An object just initialized still runs main on this same pass unless it has ended.
            if (list[i].isEnd())
            {
                continue;
            }


            // Only the last entry of the whole list counts as on top; other objects run as
            // getNoActiveCall says, and isSkipInput swaps in the empty input for both.
            if (i == list.Count - 1)
            {
                if (list[i].isSkipInput())
                {
                    list[i].main(noinput);
                }
                else
                {
                    list[i].main(input);
                }
            }
            else
            {
                if (list[i].getNoActiveCall() == GGeneObjectInterface.MAIN_CALL_TYPE.CALL_IN_INPUT)
                {
                    if (list[i].isSkipInput())
                    {
                        list[i].main(noinput);
                    }
                    else
                    {
                        list[i].main(input);
                    }
                }

                if (list[i].getNoActiveCall() == GGeneObjectInterface.MAIN_CALL_TYPE.CALL_NO_INPUT)
                {
                    list[i].main(noinput);
                }

                if (list[i].getNoActiveCall() == GGeneObjectInterface.MAIN_CALL_TYPE.NO_CALL)
                {
                    continue;
                }
            }

        }

    }

    /// <summary>
    /// Draws live, initialized objects with code in list order, leaving those with
    /// _isGMenuUpperPriority to draw_after.
    /// </summary>
    public void draw(int code)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (code != m_code[i])
            {
                continue;
            }
            if (list[i].isInit())
            {
                continue;
            }

            if (list[i].isEnd())
            {
                continue;
            }

            if (list[i]._isGMenuUpperPriority())
            {
                continue;
            }

            int state = list[i].getDrawState();
            // 前向き不可能系はスキップ
            if (i != list.Count - 1)
            {
                // 親が来てはいけない
                if ((state & (int)GGeneObjectInterface.DRAW_CALL_TYPE.NO_ACTIVE_SKIP) > 0)
                {
                    continue;
                }
            }

            // Before the object draws, buffered text is flushed, depth is cleared over 720 by 480
            // and a sprite covering that area is drawn, with the draw offset set to only the
            // camera's y offset; the earlier offset is assigned back afterward.
            if ((state & (int)GGeneObjectInterface.DRAW_CALL_TYPE.SHADOW_DRAW) > 0)
            {
                IRes.Math.Vector3 temp = IRes2DManager.m_drawOffset;
                IRes2DManager.m_drawOffset.set(0, IResSceneManager.getCameraOffset().y, 0);

                IRes2DManager.textBufferDraw();
                IRes2DManager.clearDepth(0, 0, 720, 480f, 100f);
                IRes2DManager.drawSprite(string.Empty, 0, 0, 720, 480, 0, 0, 0, 0, 0.75f, 0, 0, 1f, 1);
                
                IRes2DManager.m_drawOffset = temp;
            }

            list[i].draw();
        }
    }

    /// <summary>
    /// Same as draw but only for objects with _isGMenuUpperPriority, so they are drawn in a
    /// separate later pass.
    /// </summary>
    public void draw_after(int code)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (code != m_code[i])
            {
                continue;
            }
            if (list[i].isInit())
            {
                continue;
            }

            if (list[i].isEnd())
            {
                continue;
            }

            if (!list[i]._isGMenuUpperPriority())
            {
                continue;
            }


            int state = list[i].getDrawState();
            // 前向き不可能系はスキップ
            if (i != list.Count - 1)
            {
                // 親が来てはいけない
                if ((state & (int)GGeneObjectInterface.DRAW_CALL_TYPE.NO_ACTIVE_SKIP) > 0)
                {
                    continue;
                }
            }

            if ((state & (int)GGeneObjectInterface.DRAW_CALL_TYPE.SHADOW_DRAW) > 0)
            {
                IRes.Math.Vector3 temp = IRes2DManager.m_drawOffset;
                IRes2DManager.m_drawOffset.set(0, IResSceneManager.getCameraOffset().y, 0);

                IRes2DManager.textBufferDraw();
                IRes2DManager.clearDepth(0, 0, 720, 480f, 100f);
                IRes2DManager.drawSprite(string.Empty, 0, 0, 720, 480, 0, 0, 0, 0, 0.75f, 0, 0, 1f, 1);

                IRes2DManager.m_drawOffset = temp;
            }

            list[i].draw();
        }
    }


    // return終了にいれ戻る

    public void returnMode(int code)
    {
        // Starts a return on every live object with code whose in/out animation has finished.
        for (int i = 0; i < list.Count; i++)
        {
            if (code != m_code[i])
            {
                continue;
            }
            if (list[i].isEnd())
            {
                continue;
            }
            if (!list[i]._isInOutAnimetionEnd())
            {
                continue;
            }
            list[i].returnFunc();
        }
    }

    // in アニメーションに戻る

    public void restoreMode(int code)
    {
        // Starts a restore on objects with code that are still in an in/out animation; ended
        // objects are not skipped here.
        for (int i = 0; i < list.Count; i++)
        {
            if (code != m_code[i])
            {
                continue;
            }
            if (list[i]._isInOutAnimetionEnd())
            {
                continue;
            }

            list[i].restoreFunc();
        }
    }

    // addsceneのアウトアニメーション

    public void addoutMode(int code)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (code != m_code[i])
            {
                continue;
            }
            if (list[i].isEnd())
            {
                continue;
            }

            list[i].addSceneTypeOutFunc();
        }
    }


    /// <summary>
    /// Walks from the newest entry to the first live object with code: if its in/out animation runs
    /// it returns false, else it starts that object's return and returns false. True only when no
    /// live object with code exists.
    /// </summary>
    public bool backFunc(int code)
    {
        for (int i = list.Count - 1; i >= 0; i--)
        {
            if (code != m_code[i])
            {
                continue;
            }
            if (list[i].isEnd())
            {
                continue;
            }

            if (!list[i]._isInOutAnimetionEnd())
            {
                return false;
            }

            list[i].returnFunc();
            return false;
        }
        return true;
    }

    /// <summary>
    /// Scans from the end: an object of another code stops the scan with true, a live object of
    /// code with false. Example: codes [1, 2, 2] with code 2 give false if index 2 is live, and
    /// true if indices 2 and 1 have ended.
    /// </summary>
    public bool isActive(int code)
    {
        for (int i = list.Count - 1; i >= 0; i--)
        {
            if (code != m_code[i])
            {
                return true;
            }
            if (!list[i].isEnd())
            {
                return false;
            }
        }
        return true;
    }

    public bool isCodeObject(int code)
    {
        for (int i = list.Count - 1; i >= 0; i--)
        {
            if (code == m_code[i])
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns the text of the newest live object with code whose getGuidanceText is not null, or
    /// null if there is none.
    /// </summary>
    public string getGuidanceText(int code)
    {
        for (int i = list.Count - 1; i >= 0; i--)
        {
            if (code != m_code[i])
            {
                continue;
            }

            if (list[i].isEnd())
            {
                continue;
            }


            if (list[i].getGuidanceText() == null)
            {
                continue;
            }

            return list[i].getGuidanceText();
        }
        return null;
    }

}
