// Stand-in for the Unity engine (UnityEngine.Input, Touch, TouchPhase, KeyCode,
// TouchScreenKeyboard): the taps come from the host (EngineHost.Tap/TouchDown/TouchUp), as one
// touch and as mouse button 0, as on a phone. Positions are screen pixels from the bottom left.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3,
        Canceled = 4
    }

    public enum KeyCode
    {
        Escape = 27,
        O = 111,
        S = 115
    }

    public struct Touch
    {
        internal int m_FingerId;
        internal Vector2 m_Position;
        internal TouchPhase m_Phase;

        public int fingerId { get { return m_FingerId; } }
        public Vector2 position { get { return m_Position; } }
        public TouchPhase phase { get { return m_Phase; } }
    }

    public static class Input
    {
        internal enum Kind { Down, Move, Up }

        internal struct HostEvent
        {
            public Kind kind;
            public Vector2 pos;
        }

        static Queue<HostEvent> s_queue = new Queue<HostEvent>();
        static bool s_held;
        static bool s_down;
        static bool s_up;
        static bool s_moved;
        static Vector2 s_pos;
        internal static EventType s_mouseEvent = EventType.Repaint;
        static bool s_multiTouchEnabled = true;

        internal static void Feed(Kind kind, float x, float y)
        {
            HostEvent e = new HostEvent();
            e.kind = kind;
            e.pos = new Vector2(x, y);
            s_queue.Enqueue(e);
        }

        /// <summary>Takes the next host event (one a frame).</summary>
        internal static void BeginFrame()
        {
            s_down = s_up = s_moved = false;
            s_mouseEvent = EventType.Repaint;
            if (s_queue.Count == 0) return;
            HostEvent e = s_queue.Dequeue();
            s_moved = s_pos != e.pos;
            s_pos = e.pos;
            switch (e.kind)
            {
                case Kind.Down:
                    if (s_held) { s_moved = true; s_mouseEvent = EventType.MouseDrag; break; }
                    s_held = true;
                    s_down = true;
                    s_mouseEvent = EventType.MouseDown;
                    break;
                case Kind.Move:
                    s_mouseEvent = s_held ? EventType.MouseDrag : EventType.MouseMove;
                    break;
                case Kind.Up:
                    if (!s_held) break;
                    s_held = false;
                    s_up = true;
                    s_mouseEvent = EventType.MouseUp;
                    break;
            }
        }

        internal static void EndFrame() { }

        internal static void Reset()
        {
            s_queue = new Queue<HostEvent>();
            s_held = s_down = s_up = s_moved = false;
            s_pos = Vector2.zero;
            s_mouseEvent = EventType.Repaint;
            s_multiTouchEnabled = true;
        }

        public static Vector3 mousePosition { get { return new Vector3(s_pos.x, s_pos.y, 0f); } }

        public static bool GetMouseButton(int button) { return button == 0 && s_held; }

        public static bool GetMouseButtonDown(int button) { return button == 0 && s_down; }

        public static bool GetMouseButtonUp(int button) { return button == 0 && s_up; }

        /// <summary>One touch while the host holds it down, and on the frame it is let go.</summary>
        public static int touchCount { get { return s_held || s_up ? 1 : 0; } }

        public static Touch GetTouch(int index)
        {
            if (index != 0 || touchCount == 0) throw new System.ArgumentException("Index out of bounds.");
            Touch t = new Touch();
            t.m_FingerId = 0;
            t.m_Position = s_pos;
            t.m_Phase = s_down ? TouchPhase.Began : s_up ? TouchPhase.Ended : s_moved ? TouchPhase.Moved : TouchPhase.Stationary;
            return t;
        }

        public static bool multiTouchEnabled
        {
            get { return s_multiTouchEnabled; }
            set { s_multiTouchEnabled = value; }
        }

        /// <summary>The host presses no keys.</summary>
        public static bool GetKey(KeyCode key) { return false; }

        public static bool GetKeyDown(KeyCode key) { return false; }
    }

    public enum TouchScreenKeyboardType
    {
        Default = 0,
        NumberPad = 4
    }

    /// <summary>There is no on-screen keyboard: an opened one is done at once, holding the text
    /// that the host gave (EngineHost.SetKeyboardText) or else the text it was opened with.</summary>
    public class TouchScreenKeyboard
    {
        internal static string s_hostText;
        string m_text;

        TouchScreenKeyboard(string text) { m_text = text; }

        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType = TouchScreenKeyboardType.Default)
        {
            string typed = s_hostText;
            s_hostText = null;
            return new TouchScreenKeyboard(typed ?? text ?? "");
        }

        public string text { get { return m_text; } set { m_text = value; } }

        public bool active { get { return false; } set { } }

        public bool done { get { return true; } }
    }
}
