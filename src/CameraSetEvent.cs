/*
 * Covers the screen with a fading overlay while it moves the battle camera. The overlay fades in,
 * then the unit manager gets a new camera target, army and offset, and scene objects are hidden.
 * The overlay then fades out. If waiting is enabled and skip mode is off, a touch prompt holds the
 * event until the player touches. exec steps m_mode from 0 to 4, and draw reads that mode and
 * m_alpha.
 */
using UnityEngine;
using IRes.Math;
using IRes;

//-----------------------------------------------
class CameraSetEvent : EventManager.EventObjectInterface{
    protected SpriteAnimeObject m_obj = new SpriteAnimeObject();
    protected float m_alpha = 0.5f;
    protected float m_height;
    protected int m_target;

    protected byte m_army;     // 将軍

    /// <summary>
    /// Sequence step: 0 fade in, 1 move camera, 2 fade out, 3 wait for touch, 4 finished.
    /// </summary>
    protected int m_mode = 0;
    protected UnitManager m_unitManager;
    protected int m_priorty;

    int m_counter;
    protected bool m_touch_wait = true;         //フェードアウト前に待つ

    //インスタンス
    public CameraSetEvent()
    {
    }

    /// <summary>
    /// load runs before the fields are set. The default priority of 800 places this event ahead of
    /// lower-priority events in the manager's sorted list.
    /// </summary>
    public static CameraSetEvent createObject(UnitManager managr, float h, int target,byte army,bool wait = true,int pri = 800)
    {
        CameraSetEvent o = new CameraSetEvent();
        o.load();
        o.m_height = h; 
        o.m_target = target; 
        o.m_unitManager = managr;
        o.m_touch_wait = wait;
        o.m_priorty = pri;
        o.m_army = army;

        return o;
        
    }
    public void load()
    {
        m_obj.LoadFromFileResouce("FrameWork/anim/touch.bytes");
        m_obj.ChangeSeq(0);

        m_obj.m_pos.Set(200, 350, 0);
        m_obj.m_scale.Set(1.5f, 1.5f, 0);
        m_obj.Update();
    }
    public bool isEnd()
    {
        return m_mode == 4;
    }
    public bool isActive()
    {
        return true;
    }
    public virtual void exec(IResInput input)
    {
        switch (m_mode)
        {
            case 0:
                m_counter++;
                // Counter 6 gives 0.5 + 0.5 * 6/12 = 0.75. At counter 13 the value passes 1, is
                // pinned to 1, and mode 1 follows.
                m_alpha = 0.5f + 0.5f * ((float)m_counter/12);
                if (m_counter > 12)
                {m_alpha = 1;
                    m_mode = 1;
                }
                break;
            case 1:
                m_unitManager.m_cameraTarget = m_target;
                m_unitManager.m_cameraArmy = m_army;
                // The height goes through Common.CLAMP with the bounds 480 and 0 before it becomes
                // the scroll offset.
                m_unitManager.m_offset = Common.CLAMP(480, 0, m_height);
                m_unitManager.updateCameraTarget();
                m_counter = 0;
                m_mode = 2;

                BattleScene.setObjectHide(true);
                break;
            case 2:
                m_counter++;
                // Counter 3 gives 1 - 3/12 = 0.75, so the fade-out takes 13 frames like the
                // fade-in.
                m_alpha = 1 - (float)m_counter/12;
                if (m_counter > 12)
                {
                    m_alpha = 0;
                    if (m_touch_wait && !BattleScene.isSkipEventMode())
                    {
                        m_mode = 3;
                        // Adding the camera offset keeps the prompt at one screen position however
                        // far the view has scrolled.
                        m_obj.m_pos.Set(200, 300 + IResSceneManager.getCameraOffset().y, -1f); 
                        m_obj.Update();
                        
                    }
                    else
                    {
                        m_mode = 4;
                    }
                }
                break;
            case 3:
                m_obj.m_pos.Set(200, 300 + IResSceneManager.getCameraOffset().y, -1f); 
                m_obj.Update();

                if (input.m_state == IResInput.InputTouchState.INPUT_STATE_TOUCH)
                {
                    m_mode = 4;
                }
                break;
        }

    }
    public int getPriority()
    {
        return m_priorty;
    }

    public byte getChengeMode()
    {
        // While this returns EVENT_STOP, EventManager.main returns early and EventManager.draw
        // stops after drawing this event.
        return isEnd() ? EventManager.EVENT_NONE : EventManager.EVENT_STOP;
    }
    public void draw()
    {
        bool depth_flag = IRes2DManager.getDepthEnable();
        IRes2DManager.setDepthEnable(false);
        // An 802 by 482 rectangle, shifted by the camera offset, covers the view with m_alpha as
        // its opacity.
        IRes2DManager.drawSprite("", -1, -1, 480 + 322, 320 + 162, -20, Matrix44.createTranslate(0f, (IResSceneManager.getCameraOffset().y), 0f), 0, 0f, 0, m_alpha, 0f, 0, 0, 0);
        if (m_mode == 3) m_obj.Draw();
        IRes2DManager.setDepthEnable(depth_flag);
    }
    public bool isAddUnit()
    {
        return false;
    }
    public void update()
    {
    }
}
