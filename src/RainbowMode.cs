/*
 * Shows a tappable button that, when tapped, plays a highlight effect and then opens a scrollable
 * grid of thumbnails built from an array of IDs. createObject builds the grid first and then wires
 * the animations and the frame in Init. The frame's single callback object routes its main and
 * draw work to listMain and listDraw. Touching a unit, character or ship thumbnail pushes a detail
 * view onto MenuScene. m_thumbnailObj and m_id are filled in step, so the same index names a
 * thumbnail and its ID. An optional m_callback is raised at the moment the button is tapped.
 */
using UnityEngine;
using IRes;
using IRes.Math;
using System.Collections.Generic;
using Vector3 = IRes.Math.Vector3;
using Vector2 = UnityEngine.Vector2;

public class RainbowMode
{
    public delegate void CB_ChangeType();
    public IRes_Object          m_base        = new IRes_Object(new Vector3(0, 0, 0), new Vector3(1, 1, 1), 0);
    public IRes_AnimeObject     m_effect_anim = new IRes_AnimeObject(new Vector3(0, 0, 0), new Vector3(1, 1, 1), 0, "menu/data/anim/quest_info.bytes", new Color(1, 1, 1, 1), 41, GameParameter.button_effect_speed, true);
    public IRes_AnimeObject     m_button_anim = new IRes_AnimeObject(new Vector3(380, 112, 0), new Vector3(1, 1, 1), 0, "menu/data/anim/quest_info.bytes", new Color(1, 1, 1, 1), 45, 1f, true);
    public IRes_AnimeObject     m_title_anim  = new IRes_AnimeObject(new Vector3( 60, 112, 0), new Vector3(1, 1, 1), 0, "menu/data/anim/quest_info.bytes", new Color(1, 1, 1, 1), 48, 1f, true);
    /// <summary>
    /// The callback is set through setCBCangeType and may be left null; CBCangeType checks for null
    /// before calling it.
    /// </summary>
    public CB_ChangeType        m_callback;
	public IRes_UnityTouchState m_button_touch = new IRes_UnityTouchState(new Vector3(0, 0, 0), new Vector3(1, 1, 1), 0, new Vector2(45, 20), -1, new Vector2[]{new Vector2(10, 0), new Vector2(80, 0)
															 											,new Vector2(90,20),new Vector2(80,38),new Vector2(10,38),new Vector2(0,20)});

	public bool m_effect_flag = false;
	public int m_mode = 0;
    public List<ThumbnailObject> m_thumbnailObj = new List<ThumbnailObject>();
    /// <summary>
    /// This list holds only IDs that received a thumbnail, so its indexes match m_thumbnailObj one
    /// to one.
    /// </summary>
    public List<int>             m_id = new List<int>();
    IResWindowFrame              m_info_frame = new IResWindowFrame();    

    public RainbowMode()
    { 
    }

    static public RainbowMode createObject(int[] rainbow)
	{
		RainbowMode back = new RainbowMode();
        back.creareRainbowList(rainbow);
        back.Init();
        return back;
    }
    public void Init()
    {
        m_button_anim.root	   = m_base;
        m_title_anim.root      = m_base;
        m_effect_anim.root     = m_button_anim;
        m_button_touch.root    = m_button_anim;

        m_info_frame.clear();
        m_info_frame.m_scroll = new Vector3(0, 0, 0);
        // The frame holds one callback object, so the whole grid is updated and drawn through
        // listMain and listDraw rather than as separate frame children.
        m_info_frame.addObject(new IResCallBackObject(new IResCallBackObject.MainCallBack(this.listMain), new IResCallBackObject.DrawCallBack(this.listDraw)));
        m_info_frame.m_pos = new Vector3(70, 150, 0);
        m_info_frame.WidthMax = 570;
        m_info_frame.HeightMax = 230;
        m_info_frame.Width = 570;
        m_info_frame.Height = 230;
        // Scroll bars are hidden and the frame color has zero alpha, so only the thumbnails
        // themselves are visible.
        m_info_frame.drawScrollBerWidth = false;
        m_info_frame.drawScrollBerHeight = false;
        m_info_frame.m_frameColor = new Color(0.5f, 0.5f, 0.5f, 0);
    }

    public void main(IResInput input)
    {
        m_button_anim.main(null);

        if (m_effect_flag)
        {
            m_button_anim.setColor(1, 1, 1, 1);
            m_effect_anim.main(null);

            if (m_effect_anim.isEnd())
            {
                m_effect_anim.reset();
                m_effect_flag = false;
                m_mode = 2;
            }
        }
        else
        {
            if (m_mode == 2)
            {
                m_title_anim.main(null);
				m_info_frame.main(input);
            }
            else
            {
                m_button_anim.setColor(0.3f, 0.3f, 0.3f, 1);
				if(m_button_touch.isTouchUp(input))
				{
					m_effect_flag = true;
					m_mode = 1;
					IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
                    // The callback fires on the tap itself, before the effect has played and the
                    // grid has opened.
                    CBCangeType();
				}
            }
        }
    }

    public void draw()
    {
        m_button_anim.draw(); //ボタンon
        if (m_effect_flag)
        {
            m_effect_anim.draw();
        }

        if (m_mode == 2)
        {
            m_title_anim.draw();
            m_info_frame.draw();
        }
    }

    /// <summary>
    /// This returns 0 on every path, and it does nothing while the mode is still 0.
    /// </summary>
    public int listMain(IResInput input)
    {
        if (m_mode == 0)
        {
            return 0;
        }

        // Vertical scrolling is unlocked only while the input is inside the frame, so drags
        // elsewhere do not move the grid.
        if (m_info_frame.isArea(input))
        {
            m_info_frame.scroll_lock_y(false);
        }
        else
        {
            m_info_frame.scroll_lock_y(true);
        }

        // The frame is re-anchored every frame at (70, 150) from m_base, so it stays in place if
        // m_base moves. This is the same offset that Init uses while m_base is at the origin.
        m_info_frame.m_pos = new Vector3(70 + m_base.getPos().x, 150 + m_base.getPos().y, m_base.getPos().z);

        for (int i = 0; i < m_thumbnailObj.Count; i++)
        {
            if (m_thumbnailObj[i].isTouchUp(input))
            {
                // The bounds are exclusive, so an ID of exactly 30000000 matches no branch. Only
                // the unit, character and ship ranges open a detail view; other listed IDs play no
                // sound and open nothing.
                if (m_id[i] > 30000000 && m_id[i] < 40000000)
                {
                    MenuScene.m_instance.addGGeneObject(new DetaileTest3_ID(new UnityEngine.Vector3(0, 0, 0), DetaileObject3.START.SLIDE_RIGHT,
                                                            DetaileObject3.DATATYPE.ID_UNIT, m_id[i].ToString(), DetaileObject3.UP_BUTTON.END, DetaileObject3.CENTER_BUTTON.DECIDE, null, null, null, 
                                                            0, 1, 0, 0, false, true, true));
                    IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(1), 0);
                }
                else if (m_id[i] > 40000000 && m_id[i] < 50000000)
                {
                    MenuScene.m_instance.addGGeneObject(new DetaileTest3_ID(new UnityEngine.Vector3(0, 0, 0), DetaileObject3.START.SLIDE_RIGHT,
                                                            DetaileObject3.DATATYPE.ID_CHARA, m_id[i].ToString(), DetaileObject3.UP_BUTTON.END, DetaileObject3.CENTER_BUTTON.DECIDE, null, null, null,
                                                            0, 1, 0, 0, false, true, true));
                    IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(1), 0);
                }
                else if (m_id[i] > 20000000 && m_id[i] < 30000000)
                {
                    MenuScene.m_instance.addGGeneObject(new DetaileTest3_ID(new UnityEngine.Vector3(0, 0, 0), DetaileObject3.START.SLIDE_RIGHT,
                                                            DetaileObject3.DATATYPE.ID_WARSHIP, m_id[i].ToString(), DetaileObject3.UP_BUTTON.END, DetaileObject3.CENTER_BUTTON.DECIDE, null, null, null,
                                                            0, 1, 0, 0, false, true, true));
                    IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(1), 0);
                }
            }
        }

        return 0;
    }

    /// <summary>
    /// The grid is hidden while the mode is 0, in step with listMain.
    /// </summary>
    public void listDraw(Vector3 scroll)
    {
        if (m_mode == 0)
        {
            return;
        }

        for (int i = 0; i < m_thumbnailObj.Count; i++)
        {
            m_thumbnailObj[i].draw();
        }
    }

    public void setCBCangeType(CB_ChangeType callback)
    {
        m_callback = callback;
    }

    public void CBCangeType()
    {
        if (m_callback != null)
        {
            m_callback();
        }
    }

    /// <summary>
    /// This clears both lists first, so calling it again rebuilds the grid rather than appending to
    /// it.
    /// </summary>
    public void creareRainbowList(int[] rainbow)
    {
        ThumbnailObject temp     = null;
        int             thumsize = 64;
        int             thumy    = 0;
        int             count    = 0;

        m_thumbnailObj.Clear();
        m_id.Clear();
        ThumbnailObject.setAnimetionTime();

        for (int i = 0; i < rainbow.Length; ++ i)
        {
            // Only IDs that were added are checked. A repeat of an accepted ID is skipped here,
            // while a repeat of an ID without a thumbnail falls through to the range tests again.
            if(m_id.Contains(rainbow[i]))
            {
                continue;
            }

            // Size, offset and thumbnail are reset every pass, so a ship's smaller size does not
            // carry over to the next ID.
            thumsize = 64;
            thumy    = 0;
            temp     = null;

            if (rainbow[i] > 30000000 && rainbow[i] < 40000000)
            {
                temp = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath(rainbow[i], false), false, 0);
            }
            else if (rainbow[i] > 40000000 && rainbow[i] < 50000000)
            {
                temp = ThumbnailObject.createObject(GameParameter.createCharaThumbnailPath(rainbow[i], false, false), false, 0);
            }
            else if (rainbow[i] > 20000000 && rainbow[i] < 30000000)
            {
                // Ship thumbnails are drawn at 32 instead of 64 and moved 16 down, which centres
                // them vertically in the 64-pixel row.
                temp = ThumbnailObject.createObject(GameParameter.createShipThumbnailPath(rainbow[i], false), true, 0);
                thumsize = 32;
                thumy    = 16;
            }
            else if (rainbow[i] > 10000000 && rainbow[i] < 20000000)
            {
                temp = ThumbnailObject.createObject(GameParameter.createOptionPartThumbnailPath(rainbow[i], false), false, 0);
            }
            else if (rainbow[i] > 80000000 && rainbow[i] < 90000000)
            {
                temp = ThumbnailObject.createObject(GameParameter.createItemThumbnailPath(rainbow[i]), false, 0);
            }

            // An ID outside these ranges has no thumbnail and takes no grid cell.
            if (temp == null)
            {
                continue;
            }

            // The grid has five columns on a 70-pixel pitch, starting 30 down. For example, count
            // 7 gives column 2 and row 1, so x is 140 and y is 100, or 116 for a ship.
            temp.m_pos = new Vector2((count % 5) * 70, 30 + thumy+ (count / 5) * 70);
            temp.setImageSize(thumsize, thumsize);
            m_thumbnailObj.Add(temp);
            m_id.Add(rainbow[i]);

            // count advances only for IDs that were accepted, so skipped IDs leave no gaps in the
            // grid.
            ++ count;
        }
    }

}
