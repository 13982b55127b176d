/*
 * Links the unit manager and the event manager for events that wait on a trigger. update does
 * nothing and isTrigger always returns true, so such events are always active.
 */
using IRes;

//----------------------------------
public class EventTrigger{
    UnitManager m_unitManager;
    public EventManager m_eventManager;

    //
    public EventTrigger()
    {

    }

    public static EventTrigger createObject(UnitManager manager, EventManager eventManager)
    {
        EventTrigger o = new EventTrigger();
        o.m_unitManager = manager;
        o.m_eventManager = eventManager;
        return o;
    }
    //-------------------------------------------------------------
    public void update()
    {
    }
    //-------------------------------------------------------------
    public bool isTrigger()
    {
        return true;
    }
}
