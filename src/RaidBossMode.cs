/*
 * Shows a raid-boss button that, once tapped, plays a one-shot highlight animation and then shows
 * a title animation and a raid boss info window. The owner calls main and then draw each frame.
 * m_mode and m_effect_flag carry the state: mode 0 waits for a tap, mode 1 with the flag set plays
 * the effect, and mode 2 shows the window.
 */
using UnityEngine;
using IRes;
using IRes.Math;
using System.Collections.Generic;
using Vector3 = IRes.Math.Vector3;
using Vector2 = UnityEngine.Vector2;

public class RaidBossMode
{
    public IRes_Object		   m_base = new IRes_Object(new Vector3(0, 0, 0), new Vector3(1, 1, 1), 0);
    public IRes_AnimeObject m_effect_anim = new IRes_AnimeObject(new Vector3(0, 0, 0), new Vector3(1, 1, 1), 0, "menu/data/anim/quest_info.bytes", new Color(1, 1, 1, 1), 41, GameParameter.button_effect_speed, true);
    public IRes_AnimeObject m_button_anim = new IRes_AnimeObject(new Vector3(380, 112, 0), new Vector3(1, 1, 1), 0, "menu/data/anim/quest_info.bytes", new Color(1, 1, 1, 1), 2, 1f, true);
    public IRes_AnimeObject m_title_anim  = new IRes_AnimeObject(new Vector3( 60, 112, 0), new Vector3(1, 1, 1), 0, "menu/data/anim/quest_info.bytes", new Color(1, 1, 1, 1), 5, 1f, true);
    /// <summary>
    /// The touch area is a six-point outline about 90 wide and 38 high, attached in Init to the
    /// button animation so it follows the button.
    /// </summary>
    public IRes_UnityTouchState m_button_touch = new IRes_UnityTouchState(new Vector3(0, 0, 0), new Vector3(1, 1, 1), 0, new Vector2(45, 20), -1, new Vector2[]{new Vector2(10, 0), new Vector2(80, 0)
															 											,new Vector2(90,20),new Vector2(80,38),new Vector2(10,38),new Vector2(0,20)});

    public bool m_effect_flag = false;
    public int m_mode = 0;

    RaidBossInfoWindow m_window;
    public RaidBossMode()
    {
    }

    static public RaidBossMode createObject(List<QuestInfoObject> bossinfo, RaidBossInfomationObject.gettimeCall span, PrilaLio.GameConnectProt.get_raid_boss_detail_R detail)
    {
        RaidBossMode back = new RaidBossMode();
        // The window is parented to m_base before Init attaches the animations, so every part
        // moves with m_base.
        back.m_window = RaidBossInfoWindow.createObject(bossinfo, span, detail);
        back.m_window.node.root = back.m_base;
        back.Init();
        return back;
    }
    public void Init()
    {
        m_button_anim.root	 = m_base;
        m_title_anim.root	 = m_base;
        m_effect_anim.root = m_button_anim;
        m_button_touch.root = m_button_anim;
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
                // The finished effect is rewound before the jump to mode 2, so it starts from the
                // beginning if the flag is raised again.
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
                m_window.main(input);
            }
            else
            {
                // Before a tap the button is dimmed to 30 percent. In mode 2 this branch is
                // skipped, so the button keeps the full color set during the effect and touches go
                // to the window.
                m_button_anim.setColor(0.3f, 0.3f, 0.3f, 1);
                if(m_button_touch.isTouchUp(input))
                {
					m_effect_flag = true;
					m_mode = 1;
					IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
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
            m_window.draw();
        }
    }
}
