// Stand-in for the Unity engine (Animation, AnimationState, Animator, CanvasGroup, Collider2D,
// AndroidJavaObject): nothing animates, nothing collides, there is no Java VM. They keep what
// they are given.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AnimationState
    {
        float m_speed = 1f;

        public float speed { get { return m_speed; } set { m_speed = value; } }
    }

    public sealed class Animation : Behaviour
    {
        Dictionary<string, AnimationState> m_states = new Dictionary<string, AnimationState>();

        public AnimationState this[string name]
        {
            get
            {
                AnimationState s;
                if (!m_states.TryGetValue(name, out s))
                {
                    s = new AnimationState();
                    m_states[name] = s;
                }
                return s;
            }
        }

        public bool Play() { return true; }

        public void Stop() { }
    }

    public sealed class Animator : Behaviour
    {
        public void Play(string stateName) { }
    }

    public sealed class CanvasGroup : Behaviour
    {
        float m_alpha = 1f;

        public float alpha { get { return m_alpha; } set { m_alpha = value; } }
    }

    public class Collider2D : Behaviour
    {
    }

    /// <summary>A Java object of the Android runtime; never made here.</summary>
    public class AndroidJavaObject
    {
    }
}
