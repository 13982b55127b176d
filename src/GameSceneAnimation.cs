/*
 * Plays one dig animation picked by rank and reports its end once. main advances the animation
 * each frame until it finishes, and draw renders it until then. Finishing fires the constructor's
 * callback one time.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameSceneAnimation
{
    protected SpriteAnimeObject m_anim;
    private bool end;
    protected SpriteAnimeObject m_touchAnim;

    public delegate void EndCallback();
    protected float start_time;
    protected float end_time;
    public byte m_rarity;
    /// <summary>
    /// Maps rank to animation sequence. For example, rank 20 plays sequence 2. A rank other than
    /// 10, 20, 30 or 40 throws KeyNotFoundException in the constructor.
    /// </summary>
    private Dictionary<int, byte> m_seqs = new Dictionary<int, byte>
        {
            {10,3},
            {20,2},
            {30,1},
            {40,0}
        };
    private IResTouchButton m_nextButton;
    private SpriteAnimeObject m_nextButton_effect = new SpriteAnimeObject();
    private bool m_nextButton_flag;
    private EndCallback m_callback;

    public GameSceneAnimation(int rank, EndCallback callback)
    {
        m_anim = new SpriteAnimeObject();
        m_touchAnim = new SpriteAnimeObject();
        m_callback = callback;
        m_anim = new SpriteAnimeObject();
        m_anim.LoadFromFile("Resource/menu/data/anim/dig.bytes");
        m_anim.ChangeSeq(m_seqs[rank]);
        m_anim.m_speed = 0.8f;
    }


    private bool m_isEnd
    {
        get { return end; }
        set
        {
            // The callback is cleared after its one call, so later true assignments do not fire it
            // again.
            if (value && m_callback != null)
            {
                m_callback();
                m_callback = null;
            }
            end = value;
        }
    }

    public void main(IResInput input)
    {
        if (m_isEnd)
        {
            return;
        }

        m_anim.Update();
        if (m_anim.isEnd())
        {
            m_isEnd = true;
        }
    }

    public void draw()
    {
        if (m_isEnd)
        {
            return;
        }

        m_anim.Draw();
    }

    public bool isEnd()
    {
        return m_isEnd;
    }
}
