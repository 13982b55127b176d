/*
 * Drives a panel that a button reveals, showing which of three overlay animations apply, chosen
 * from a small type code. createObject turns the code into three flags and wires parents with
 * Init, and then main and draw are called each frame. A tap plays an effect and fires the
 * registered callback. When the effect ends, m_mode becomes 2, so the title, the mark and the
 * flagged overlays are shown.
 */
using System;
using UnityEngine;

public class ThreeMode
{
    /// <summary>
    /// Called once per button tap through CBCangeType, before the tap effect finishes.
    /// </summary>
    public delegate void CB_ChangeType();

    public bool m_effect_flag;

    private bool m_stol_flag;
    private bool m_ltom_flag;
    private bool m_mtos_flag;

    public IRes_Object m_base = new IRes_Object(new IRes.Math.Vector3(0f,0f,0f), new IRes.Math.Vector3(1f,1f,1f), 0f);
    public IRes_AnimeObject m_effect_anim = new IRes_AnimeObject(new IRes.Math.Vector3(0f,0f,0f), new IRes.Math.Vector3(1f,1f,1f),0f,"menu/data/anim/quest_info.bytes",new Color(1f,1f,1f,1f),41,GameParameter.button_effect_speed,true);
    public IRes_AnimeObject m_button_anim = new IRes_AnimeObject(new IRes.Math.Vector3(560f,112f,0f), new IRes.Math.Vector3(1f,1f,1f),0f,"menu/data/anim/quest_info.bytes",new Color(1f,1f,1f,1f),44,1f,true);
    public IRes_AnimeObject m_title_anim = new IRes_AnimeObject(new IRes.Math.Vector3(60f,112f,0f), new IRes.Math.Vector3(1f,1f,1f),0f,"menu/data/anim/quest_info.bytes",new Color(1f,1f,1f,1f),47,1f,true);
    public IRes_AnimeObject m_mark_anim = new IRes_AnimeObject(new IRes.Math.Vector3(360f,247f,0f), new IRes.Math.Vector3(1f,1f,1f),0f,"menu/data/anim/quest_info.bytes",new Color(1f,1f,1f,1f),61,1f,true);
    public IRes_AnimeObject m_stol_anim = new IRes_AnimeObject(new IRes.Math.Vector3(360f,247f,0f), new IRes.Math.Vector3(1f,1f,1f),0f,"menu/data/anim/quest_info.bytes",new Color(1f,1f,1f,1f),63,1f,true);
    public IRes_AnimeObject m_ltom_anim = new IRes_AnimeObject(new IRes.Math.Vector3(360f,247f,0f), new IRes.Math.Vector3(1f,1f,1f),0f,"menu/data/anim/quest_info.bytes",new Color(1f,1f,1f,1f),62,1f,true);
    public IRes_AnimeObject m_mtos_anim = new IRes_AnimeObject(new IRes.Math.Vector3(360f,247f,0f), new IRes.Math.Vector3(1f,1f,1f),0f,"menu/data/anim/quest_info.bytes",new Color(1f,1f,1f,1f),64,1f,true);

    public IRes_UnityTouchState m_button_touch = new IRes_UnityTouchState(new IRes.Math.Vector3(0f,0f,0f),new IRes.Math.Vector3(1f,1f,1f),0f, new Vector2(45,20), -1, new Vector2[] {
        new Vector2(10f,0f),
        new Vector2(80f,0f),
        new Vector2(90f,20f),
        new Vector2(80f,38f),
        new Vector2(10f,38f),
        new Vector2(0f,20f)});

    public int m_mode = 0;

    public ThreeMode.CB_ChangeType m_callback;

    /// <summary>
    /// The value tests act as a bit mask over 0 to 7: bit 1 sets m_stol_flag, bit 2 sets
    /// m_mtos_flag and bit 4 sets m_ltom_flag. For example, 5 sets stol and ltom and 7 sets all
    /// three. A value of 0 or anything above 7 sets none.
    /// </summary>
    public static ThreeMode createObject(byte three_way_type)
    {
        ThreeMode three_mode = new ThreeMode();
        if (three_way_type == 1 || three_way_type == 3 || three_way_type == 5 || three_way_type == 7) {
            three_mode.m_stol_flag = true;
        }
        if (three_way_type == 4 || three_way_type == 5 || three_way_type == 6 || three_way_type == 7) {
            three_mode.m_ltom_flag = true;
        }
        if (three_way_type == 2 || three_way_type == 3 || three_way_type == 6 || three_way_type == 7) {
            three_mode.m_mtos_flag = true;
        }
        three_mode.Init();
        return three_mode;
    }
    /// <summary>
    /// All overlays hang from m_base, while the effect and touch area follow the button, so moving
    /// m_base moves the whole panel.
    /// </summary>
    public void Init()
    {
        m_button_anim.root = m_base;
        m_title_anim.root = m_base;
        m_effect_anim.root = m_button_anim;
        m_button_touch.root = m_button_anim;
        m_mark_anim.root = m_base;
        m_stol_anim.root = m_base;    
        m_ltom_anim.root = m_base;
        m_mtos_anim.root = m_base;
    }
    public void main(IResInput input)
    {
        m_button_anim.main(null);
        if (m_effect_flag)
        {
            
            m_button_anim.setColor(1f,1f,1f,1f);
            m_effect_anim.main(null);
            if (m_effect_anim.isEnd())
            {
                m_effect_anim.reset ();
                m_effect_flag = false;
                m_mode = 2;
            }
            return;
        }

        // In mode 2 only the flagged overlays are stepped, matching the flags that draw checks.
        if(m_mode == 2) {
            m_title_anim.main(null);
			if(m_mtos_flag)
				m_mtos_anim.main(null);
			if(m_stol_flag)
            	m_stol_anim.main(null);
			if(m_ltom_flag)
            	m_ltom_anim.main(null);
        } else {
            m_button_anim.setColor(0.3f,0.3f,0.3f,1f);

            if (m_button_touch.isTouchUp (input))
            {
                m_effect_flag = true;
                m_mode = 1;
                IResSceneManager.m_soundManager.playSe (GameParameter.createSePath(4), 0);
                // The callback runs after m_mode is set to 1, so a handler that reads m_mode sees
                // 1 and m_effect_flag set.
                CBCangeType ();
            }
        }
    }
    public void draw()
    {
        m_button_anim.draw();
        if (m_effect_flag)
        {
            m_effect_anim.draw();
        }
        if (m_mode == 2) {
            m_title_anim.draw ();
            m_mark_anim.draw ();
			if(m_mtos_flag)
				m_mtos_anim.draw ();
			if(m_stol_flag)
            	m_stol_anim.draw ();
			if(m_ltom_flag)
            	m_ltom_anim.draw ();
        }
    }

    public void setCBCangeType(ThreeMode.CB_ChangeType callback)
    {
        m_callback = callback;
    }

    /// <summary>
    /// A null callback is allowed and simply skipped, so calling setCBCangeType is optional.
    /// </summary>
    public void CBCangeType()
    {
        if (m_callback != null)
        {
            m_callback();
        }
    }
}
