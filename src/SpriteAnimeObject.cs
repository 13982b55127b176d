/*
 * Wraps a SpriteAnimePlayer with a position, direction, scale and tint. Update advances the player
 * by m_speed and rebuilds a transform matrix, which the parameterless Draw passes to the player.
 * Each load method replaces the player with a new one. Many other members forward to the player
 * and return defaults when none is loaded. copy shares another object's animation and texture
 * instead of reloading them.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using static SpriteAnimetion;

public class SpriteAnimeObject
{
    public SpriteAnimePlayer m_player;
    public float m_speed = 1.0f;
    public Vector3 m_pos = new Vector3();
    public Vector3 m_dir = new Vector3();
    public Vector3 m_scale = new Vector3(1.0f, 1.0f, 1.0f);
    /// <summary>
    /// Rebuilt by each Update and used by the parameterless Draw, so it stays identity until the
    /// first Update.
    /// </summary>
    Matrix4x4 m_mat = Matrix4x4.identity;
    public SpriteAnimetion.Color color = new SpriteAnimetion.Color(0.5f, 0.5f, 0.5f, 1);
    public SpriteAnimeObject()
    {
        m_speed = 1.0f;
    }

    public void copy(SpriteAnimeObject obj)
    {
        // Resets speed to 1 and always creates a new player, even when obj has no animation, which
        // leaves an empty player.
        m_speed = 1.0f;
        m_player = new SpriteAnimePlayer();
        if (obj != null && obj.m_player != null && obj.m_player.m_anim != null)
        {
            m_player.m_anim = obj.m_player.m_anim;
            m_player.m_tex = obj.m_player.m_tex;
        }
    }

    public virtual void Update()
    {
        if (m_player == null) return;

        m_player.Tick(m_speed);
        // Rotation comes only from m_dir.z, converted by GET_DEGREE and applied about the Z axis;
        // m_dir.x and m_dir.y are not used here.
        m_mat.SetTRS(m_pos, Quaternion.AngleAxis(IRes.Math.Common.GET_DEGREE(m_dir.z), new Vector3(0, 0, 1)), m_scale);
    }

    public virtual void Draw()
    {
        if (m_player == null) return;
        m_player.Draw(m_mat, color);
    }

    public virtual void Draw(Matrix4x4 mat)
    {
        if (m_player == null) return;
        m_player.Draw(mat, color);
    }

    public virtual void Draw(IRes.Math.Matrix44 mat)
    {
        if (m_player == null) return;
        m_player.Draw(IRes.Math.Common.IResToUnityVal(mat), color);
    }

    public void LoadFromFile(string path)
    {
        // Returns without touching m_player when the path is not in the archive, so any previously
        // loaded player stays.
        if (!FileLoader.isFileInArchive(path))
        {
            return;
        }
        
        m_player = new SpriteAnimePlayer();
        m_player.LoadFromFile(path);
    }

    public void LoadFromFileResouce(string path)
    {
        m_player = new SpriteAnimePlayer();
        m_player.LoadFromFileResouce(path);
    }

    public void LoadFromBuffer(byte[] buffer)
    {
        m_player = new SpriteAnimePlayer();
        m_player.LoadFromBuffer(buffer);
    }

    public void setupResouce(string path)
    {
        if (m_player == null) return;
        m_player.loadFormBufferTexture(path);
    }

    public int GetNumSeq()
    {
        if (m_player == null) return 0;
        return m_player.GetNumSeq();
    }

    public int GetSeqIndex()
    {
        if (m_player == null) return 0;
        return m_player.GetSeqIndex();
    }

    public void ChangeSeq(short seq)
    {
        if (m_player != null)
            m_player.ChangeSeq(seq);
    }

    public virtual bool isEnd()
    {
        // With no player, the animation is reported as ended.
        if (m_player == null) return true;
        return m_player.checkAnimEnd();
    }

    public void setSeFlag(bool flag)
    {
        if (m_player == null) return;
        m_player.m_isSe = flag;
    }

    public void setUserDataCallback(SpriteAnimePlayer.userFuncCallback call)
    {
        m_player.m_func = call;
    }

    //绘制指定帧
    public void drawSetSequenceAndTime(short seq, float time,IRes.Math.Matrix44 mat)
    {
        // Saves the current sequence and total time, draws seq after ticking by time, then changes
        // back to the saved sequence and ticks by the saved total.
        short curSeq = (short)m_player.GetSeqIndex();
        float curTime = m_player.m_totalTime;
        m_player.ChangeSeq(seq);
        m_player.Tick(time);
        m_player.Draw(IRes.Math.Common.IResToUnityVal(mat), color);
        m_player.ChangeSeq(curSeq);
        m_player.Tick(curTime);
    }

    //解析所有文件
    public void fullBuild()
    {
        if (m_player == null) return;
        m_player.fullBuild();
    }

    //得到所有动画事件
    public List<string> getUserDatas()
    {
        if (m_player == null) return null;
        return m_player.getUserDatas();
    }

    public bool isUserDataString(string str)
    {
        if (m_player == null) return false;
        List<string> Datas = m_player.getUserDatas();
        // Uses a substring match, so the result is true if any user-data string contains str; for
        // example, "se_hit" matches "hit".
        for (int i = 0; i < Datas.Count; ++i)
        {
            if (Datas[i].Contains(str))
            {
                return true;
            }
        }
        return false;
    }

    //获取每帧切换的时间
    public float getframeTime()
    {
        return m_player.getframeTime();
    }

    //带有循环动画标志
    public bool isLoopAnime()
    {
        return m_player.isLoopAnime();
    }
    //获取最后一针的矩阵数据
    public Matrix4x4 getEndPos()
    {
        return m_player.m_matrix;
    }

    public UnityEngine.Color getEndColor()
    {
        return new UnityEngine.Color(m_player.m_color.R, m_player.m_color.G, m_player.m_color.B, m_player.m_color.A);
    }

    public void updateEndMatrixAndColor()
    {
        if (m_player == null) return;
        //计算动画的实际矩阵值
        m_player.createMatrixAndColor(m_mat, color);
    }
}
