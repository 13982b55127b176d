// Stand-in for SpriteStudio's player root script (Script_SpriteStudio_Root): there is no
// animation data here, so nothing is drawn. A played animation runs for FrameCount frames at
// FramePerSecond in the engine's time, FrameNoNow counting, then stops and calls FunctionPlayEnd
// (when that returns false the object is destroyed, as the player does). Only the members that
// src/ calls.
using UnityEngine;

public class Script_SpriteStudio_Root : MonoBehaviour
{
    public delegate bool FunctionCallBackPlayEnd(Script_SpriteStudio_Root scriptRoot, GameObject objectControl);

    /// <summary>The length that a played animation has here (the data would give it).</summary>
    const int FrameCount = 120;
    const float FramePerSecond = 60f;

    /// <summary>One material a texture of the animation; blank ones until the scene sets them.</summary>
    public Material[] TableMaterial;

    public FunctionCallBackPlayEnd FunctionPlayEnd;

    bool m_playing;
    float m_time;

    public int FrameNoNow { get; private set; }

    void Awake()
    {
        if (TableMaterial == null || TableMaterial.Length == 0)
        {
            TableMaterial = new Material[8];
            for (int i = 0; i < TableMaterial.Length; i++) TableMaterial[i] = new Material((Material)null);
        }
    }

    public bool AnimationPlay()
    {
        m_playing = true;
        m_time = 0f;
        FrameNoNow = 0;
        return true;
    }

    public void AnimationStop() { m_playing = false; }

    public bool AnimationCheckPlay() { return m_playing; }

    /// <summary>Puts the texture on the material of that index.</summary>
    public bool TextureChangeTableMaterial(int index, Texture texture)
    {
        if (TableMaterial == null || index < 0 || index >= TableMaterial.Length) return false;
        TableMaterial[index].mainTexture = texture;
        return true;
    }

    void LateUpdate()
    {
        if (!m_playing) return;
        m_time += Time.deltaTime;
        FrameNoNow = Mathf.Min((int)(m_time * FramePerSecond), FrameCount - 1);
        if (m_time * FramePerSecond < FrameCount) return;
        m_playing = false;
        if (FunctionPlayEnd != null && !FunctionPlayEnd(this, gameObject)) Destroy(gameObject);
    }
}
