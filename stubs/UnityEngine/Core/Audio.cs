// Stand-in for the Unity engine (AudioSource, AudioClip): nothing is heard. A source keeps its
// clip, volume and loop, and plays from Play until Stop (no clip reaches its end here).
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
    }

    public sealed class AudioSource : Behaviour
    {
        float m_volume = 1f;
        bool m_playing;

        public AudioClip clip { get; set; }

        public float volume { get { return m_volume; } set { m_volume = Mathf.Clamp01(value); } }

        public bool loop { get; set; }

        public bool isPlaying { get { return m_playing; } }

        public void Play() { m_playing = clip != null; }

        public void Stop() { m_playing = false; }
    }
}
