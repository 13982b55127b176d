/*
 * Drops a present box into place, waits for a tap, then plays the box's opening animation.
 * m_present_control tracks the stage: 1 while falling, 2 while waiting for a tap, 3 while opening.
 * A separate slide (x from 0 to 720) shifts the box while it is drawn. endMode plays the slide
 * forward, reset plays it backward, and isEndCheck reports when the forward play has finished.
 */
using System;
using UnityEngine;

public class HaloBoxObject
{
    IRes_AnimeObject MoveBase;
    IRes_TransAnimeObject MoveBaseAnim;

    protected IResTouchButton m_presentBox;
    private byte m_present_control;

    public HaloBoxObject()
    {
    }

    public static HaloBoxObject create()
    {
        HaloBoxObject obj = new HaloBoxObject();
        
        //プレゼント設置
        SpriteAnimeObject anim = new SpriteAnimeObject();
        anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/box.bytes");
        anim.ChangeSeq(0);
        obj.m_presentBox = new IResTouchButton();
        obj.m_presentBox.setSpriteAnime(anim, 0.0f, 0, false, false);
        obj.m_presentBox.noTouchIndex = obj.m_presentBox.onTouchIndex = 0;
        obj.m_presentBox.Width = obj.m_presentBox.Height = 120;
        obj.m_presentBox.base_x = 0.5f;
        obj.m_presentBox.base_y = 1;
        obj.m_presentBox.Pos.Set(570, 0, -100);
        obj.m_presentBox.m_touchSe = 37;
        // The box starts in the falling stage from y = 0.
        obj.m_present_control = 1;


        //移動アニメの制御
        obj.MoveBase = new IRes_AnimeObject(new IRes.Math.Vector3(0, 0, 0), new IRes.Math.Vector3(1, 1, 1), 0, string.Empty, new Color(1, 1, 1, 1), 0, 1, true);
        obj.MoveBaseAnim = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal,
            GameParameter.move_speed, obj.MoveBase, 0, new float[2] { 0, 30 }, new Vector3(0, 0, 0), new Vector3(720, 0, 0));

        //終端フラグを操作
        obj.MoveBaseAnim.end = true;


        return obj;
    }
        
    public void main(IResInput input)
    {
            
        //移動アニメの更新
		MoveBaseAnim.update();

        if (MoveBaseAnim.isEnd())
        {
            if (m_presentBox != null)
            {
                if (m_present_control == 1)
                {
                    //落下してくる演出
                    m_presentBox.Pos.Set(570, m_presentBox.Pos.y + 15, -100);
                    if (m_presentBox.Pos.y > 250)
                    {
                        m_presentBox.Pos.Set(570, 260, -100);
                        m_presentBox.m_object.ChangeSeq(1);
                        m_presentBox.m_object.Update();
                        m_present_control = 2;
                    }
                }
                else if (m_present_control == 2)
                {
                    if (m_presentBox.isTouchUp(input))
                    {
                        m_presentBox.m_object.ChangeSeq(2);
                        m_presentBox.m_object.Update();
                        // The opening plays at 1.5 times speed; isEnd and isWait watch its
                        // progress through m_object.
                        m_presentBox.m_object.m_speed = 1.5f;
                        m_present_control = 3;
                    }
                }
            }
        }
    }

    public void draw()
    {
        // The global draw offset is saved here and restored at the end, so the slide shift applies
        // only to the box.
        IRes.Math.Vector3 vec = new IRes.Math.Vector3(IRes2DManager.m_drawOffset);


        // While the box is opening, it is drawn without the slide offset.
        if (m_present_control != 3)
        {
            IRes2DManager.m_drawOffset = MoveBase.pos;
        }

        if (m_presentBox != null)
        {
            // Pending sprites are flushed first, so the box, drawn with depth testing off, is
            // layered over them.
            IRes2DManager.sendBuffer();
            IRes2DManager.setDepthEnable(false);
            m_presentBox.draw();
            IRes2DManager.setDepthEnable(true);
        }


        IRes2DManager.m_drawOffset = vec;

    }

    public bool isEnd( )
    {
        //終端チェック
        if (m_present_control == 3 && m_presentBox.m_object.isEnd())
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Returns true during the opening animation, so callers can hold off other actions.
    /// </summary>
    public bool isWait()
    {
        //演出中か
        if (m_present_control == 3 && !m_presentBox.m_object.isEnd())
        {
            return true;
        }

        return false;
    }



	public void endMode()
	{
		MoveBaseAnim.mode = (int)IRes_TransAnimeObject.PlayType.Normal;
		MoveBaseAnim.end = false;
	}

    public bool isEndCheck()
    {
        bool stop_flag = true;

        // Returns true only when the slide was last played forward by endMode and has reached its
        // end.
        if (MoveBaseAnim.mode != (int)IRes_TransAnimeObject.PlayType.Normal || MoveBaseAnim.end != stop_flag)
        {
            return false;
        }

        return true;
    }

    public void reset()
    {
        MoveBaseAnim.mode = (int)IRes_TransAnimeObject.PlayType.Reverse;
	    MoveBaseAnim.end = false;
    }
}
