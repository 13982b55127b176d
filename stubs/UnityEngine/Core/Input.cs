// Stand-in for the Unity engine (UnityEngine.Input, Touch, TouchPhase, KeyCode,
// TouchScreenKeyboard): the taps and drags come from the host (EngineHost.Tap, Drag), as one
// touch and as mouse button 0, as on a phone, and so does the back key (EngineHost.BackKey). Positions are screen pixels from the bottom left.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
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
        internal Vector2 m_Position;
        internal TouchPhase m_Phase;

        /// <summary>The host's one finger.</summary>
        public int fingerId { get { return 0; } }
        public Vector2 position { get { return m_Position; } }
        public TouchPhase phase { get { return m_Phase; } }
    }

    public static class Input
    {
        static Queue<Vector2[]> s_touches = new Queue<Vector2[]>();
        static Vector2[] s_path;
        static int s_step;
        static bool s_down;
        static bool s_held;
        static bool s_up;
        static bool s_escape;
        static bool s_escapeNext;
        static Vector2 s_pos;
        internal static EventType s_mouseEvent = EventType.Repaint;
        static bool s_multiTouchEnabled = true;

        internal static void Tap(float x, float y) { s_touches.Enqueue(new Vector2[] { new Vector2(x, y) }); }

        /// <summary>A touch that goes down at the first point, moves one point a frame and is let go at the last.</summary>
        internal static void Drag(Vector2[] path) { s_touches.Enqueue(path); }

        internal static void BackKey() { s_escapeNext = true; }

        /// <summary>A held touch moves on or is let go; else the next touch presses.</summary>
        internal static void BeginFrame()
        {
            s_escape = s_escapeNext;
            s_escapeNext = false;
            s_down = s_up = false;
            if (s_path != null)
            {
                s_step++;
                if (s_step < s_path.Length) s_pos = s_path[s_step];
                else { s_path = null; s_up = true; }
            }
            else if (s_touches.Count > 0)
            {
                s_path = s_touches.Dequeue();
                s_step = 0;
                s_pos = s_path[0];
                s_down = true;
            }
            s_held = s_path != null;
            s_mouseEvent = s_down ? EventType.MouseDown : s_up ? EventType.MouseUp : s_held ? EventType.MouseDrag : EventType.Repaint;
        }

        internal static void Reset()
        {
            s_touches = new Queue<Vector2[]>();
            s_path = null;
            s_down = s_held = s_up = s_escape = s_escapeNext = false;
            s_pos = Vector2.zero;
            s_mouseEvent = EventType.Repaint;
            s_multiTouchEnabled = true;
        }

        public static Vector3 mousePosition { get { return new Vector3(s_pos.x, s_pos.y, 0f); } }

        public static bool GetMouseButton(int button) { return button == 0 && s_held; }

        public static bool GetMouseButtonDown(int button) { return button == 0 && s_down; }

        public static bool GetMouseButtonUp(int button) { return button == 0 && s_up; }

        /// <summary>One touch from the frame the host presses it to the frame it is let go.</summary>
        public static int touchCount { get { return s_held || s_up ? 1 : 0; } }

        public static Touch GetTouch(int index)
        {
            if (index != 0 || touchCount == 0) throw new System.ArgumentException("Index out of bounds.");
            Touch t = new Touch();
            t.m_Position = s_pos;
            t.m_Phase = s_down ? TouchPhase.Began : s_held ? TouchPhase.Moved : TouchPhase.Ended;
            return t;
        }

        public static bool multiTouchEnabled
        {
            get { return s_multiTouchEnabled; }
            set { s_multiTouchEnabled = value; }
        }

        /// <summary>The host presses no keys but the back key (Escape), for one frame.</summary>
        public static bool GetKey(KeyCode key) { return key == KeyCode.Escape && s_escape; }

        public static bool GetKeyDown(KeyCode key) { return key == KeyCode.Escape && s_escape; }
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
