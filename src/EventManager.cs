/*
 * Holds the battle's running events and steps them each frame in descending priority. main first
 * runs the plain EventObject list through updateEvent, then updates and executes each unfinished
 * event. The first event that reports a mode other than EVENT_NONE is returned at once, so later
 * events wait a frame, and finished events stay listed until a frame passes without a stop. draw
 * walks the list in the same order and stops at the same kind of event.
 */
using System;
using System.Collections.Generic;
using IRes.Math;

public class EventManager
{
    public interface EventObjectInterface{
        bool isEnd();
        bool isActive();
        void exec(IResInput input);
        int getPriority();
        byte getChengeMode();
        void draw();
        bool isAddUnit();
        void update();
    }

    public static byte EVENT_NONE = 0;
    public static byte EVENT_STOP = 1;

    protected UnitManager m_unitManager;
    protected List<EventObjectInterface> m_eventList = new List<EventObjectInterface>();
    public List<EventObject> m_eventObjectList = new List<EventObject>();

    protected bool m_addEventActive;

    //
    public EventManager()
    {
    }

    public void setUnitManager(UnitManager manager)
    {
        m_unitManager = manager;
    }

    public void setEventObject(EventObjectInterface obj)
    {
        if (obj == null) return;
        m_eventList.Add(obj);
        // Higher priority sorts first, so 800 runs before 600 and 100. List.Sort is not stable, so
        // events of equal priority may change order.
        m_eventList.Sort(
        delegate(EventObjectInterface x, EventObjectInterface y)
        {
            return y.getPriority() - x.getPriority();
        });
    }
    
    public void setEventObject(EventObject obj)
    {
        if (obj == null) return;
        m_eventObjectList.Add(obj);
        m_eventList.Sort(
        delegate(EventObjectInterface x, EventObjectInterface y)
        {
            return y.getPriority() - x.getPriority();
        });
    }
    public void init()
    {
        m_eventList.Clear();
        m_eventObjectList.Clear();
    }
    public void updateEvent(EventObjectInterface ev)
    {
        for (int i = 0; i < m_eventObjectList.Count; i++)
        {
            // A true result from main removes the object, and i-- keeps the next entry from being
            // skipped.
            if (m_eventObjectList[i].main(m_unitManager,this))
            {
                m_eventObjectList.RemoveAt(i);
                i--;
            }
        }
        for (int i = 0; i < m_eventList.Count; i++)
        {
            EventManager.EventObjectInterface e = m_eventList[i];
            // The event passed in is skipped, which lets an event call this from its own isActive
            // without calling itself again.
            if (e == ev || e.isEnd()) continue;
            if (e.isActive() && e.isAddUnit())
            {
                m_addEventActive = true;
                break;
            }
        }
    }

    public byte main(IResInput input)
    {
        // The add-unit flag is reset only here, once per frame; updateEvent calls in between can
        // only set it.
        m_addEventActive = false;
        updateEvent(null);
        for (int i = 0; i < m_eventList.Count; i++)
        {
            EventObjectInterface e = m_eventList[i];
            if (e.isEnd()) continue;
            e.update();
            if (e.isActive())
            {
                e.exec(input);
                // getChengeMode is read after exec, so it reflects the state that exec just
                // produced.
                if (e.getChengeMode() != EVENT_NONE)
                {
                    return e.getChengeMode();
                }
            }
        }
        for (int i = 0; i < m_eventList.Count; i++)
        {
            EventObjectInterface e = m_eventList[i];
            if (e.isEnd())
            {
                m_eventList.RemoveAt(i);
                i--;
            }
        }
        return EVENT_NONE;
    }

    public bool isAddUnit()
    {
        return m_addEventActive;
    }

    public void draw()
    {
        for (int i = 0; i < m_eventList.Count; i++)
        {
            EventObjectInterface e = m_eventList[i];
            if (e.isActive())
            {
                e.draw();
                if (e.getChengeMode() != EVENT_NONE)
                {
                    break;
                }
            }
        }
    }

    public void exit()
    {
        m_eventList.Clear();
    }
}
