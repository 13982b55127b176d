// Stand-in for the Unity engine: the things a coroutine may yield (Coroutine, WaitForSeconds,
// WaitForEndOfFrame, AsyncOperation).
namespace UnityEngine
{
    /// <summary>What StartCoroutine returns; yielding it waits until that coroutine ends.</summary>
    public sealed class Coroutine
    {
        internal Coroutines.Routine m_routine;

        internal Coroutine(Coroutines.Routine routine) { m_routine = routine; }
    }

    /// <summary>Resumes the coroutine once that many seconds of game time have passed.</summary>
    public sealed class WaitForSeconds
    {
        internal float m_Seconds;

        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    /// <summary>Resumes the coroutine at the end of the frame, after drawing.</summary>
    public sealed class WaitForEndOfFrame
    {
    }

    /// <summary>A job that finishes later in Unity (unloading assets, reading an asset bundle);
    /// here it is done when it is returned, so a coroutine that yields it goes on next frame.</summary>
    public class AsyncOperation
    {
    }
}
