// Stand-in for the Unity engine (UnityEngine.Event, EventType): the event that OnGUI sees. The
// loop calls OnGUI once with the frame's mouse event (when the host fed one), then for Repaint.
namespace UnityEngine
{
    public enum EventType
    {
        MouseDown = 0,
        MouseUp = 1,
        MouseMove = 2,
        MouseDrag = 3,
        Repaint = 7
    }

    public sealed class Event
    {
        internal static Event s_current;
        EventType m_type;

        internal Event(EventType type) { m_type = type; }

        public static Event current { get { return s_current; } }

        public EventType type { get { return m_type; } }
    }
}
