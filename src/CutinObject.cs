/*
 * Plays a cut-in over one battle unit. The camera is pointed at the unit and a rising sprite is
 * shown for up to 60 frames. An attack animation then follows the unit until it ends. Finally the
 * unit manager's earlier offset and camera target are put back. exec walks m_mode from 0 to 6, and
 * draw uses the same mode to choose between the sprite and the animation.
 */
using UnityEngine;
using IRes.Math;
using Vector3 = UnityEngine.Vector3;
using IRes;

//------------------------------------------------------
class CutinObject : EventManager.EventObjectInterface {

    public SpriteAnimeObject m_obj = new SpriteAnimeObject();
    private BattleUnit m_target;
    private bool m_end = false;
    public int m_mode = 0;
    
    /// <summary>
    /// These fields hold the offset and camera target saved in mode 0 and written back in mode 5.
    /// </summary>
    float m_beferOffset;
    int m_befoerTarget;
    float m_animTime;


    // インスタンス
    public CutinObject()
    {

    }

    public void loadSpriteAnim()
    {
        m_obj.LoadFromFile(GameResourcesRoot.EFFECT_PATH+"attack/3049_a.bytes");
        m_obj.m_pos.Set(0f, 0f, 0f);
        m_obj.m_scale.Set(1.0f, 1.0f, 1.0f);
        m_obj.ChangeSeq(0);
        m_obj.Update();
    }

    public static CutinObject createObject(BattleUnit unit)
    {
        CutinObject o = new CutinObject();


        o.loadSpriteAnim();
        o.m_obj.m_pos.Set(unit.m_pos.x, unit.m_pos.y, 0f);
        o.m_obj.m_scale.Set(1, 1, 1);
        o.m_obj.ChangeSeq(0);
        o.m_obj.Update();
        o.m_end = false;
        o.m_target = unit;

        return o;
    }

    public bool isEnd()
    {
        return m_end;
    }

    public bool isActive()
    {
        return !m_end;
    }

    public void exec(IResInput input)
    {
        if (m_end) return;

        switch (m_mode)
        {
            case 0:
                // The offset is the unit's y minus 240, passed through Common.CLAMP with 480 and
                // 0. A unit at y 300 gives 60 before clamping.
                m_beferOffset = m_target.m_manager.m_offset;
                m_target.m_manager.m_offset = Common.CLAMP(480, 0, m_target.m_pos.y - 240.0f);

                m_befoerTarget = m_target.m_manager.m_cameraTarget;
                m_target.m_manager.m_cameraTarget = -1;
                m_target.m_manager.updateCameraTarget();
                m_animTime = 60;
                m_mode = 1;
                break;
            case 1:
                IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(28), 0);
                m_mode = 2;
                break;
            case 2:
                {
                    // A touch skips the rest of the sprite, the second sound and the animation,
                    // and goes straight to restoring the camera.
                    if (input.m_state == IResInput.InputTouchState.INPUT_STATE_TOUCH)
                    {
                        m_mode = 5;
                    }
                    else
                    {
                        // 終了まで
                        m_animTime = Common.MAX(0, (m_animTime - 1));
                        // m_animTime drops by one per frame from 60, so without a touch the sprite
                        // phase lasts 60 frames.
                        if (m_animTime <= 0)
                        {
                            m_mode = 3;
                        }
                    }
                }
                break;
            case 3:
                IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(27), 0);
                m_mode = 4;
                break;
            case 4:
                {
                    // The animation is moved to the unit every frame, so it follows the unit if
                    // the unit moves.
                    m_obj.m_pos = new Vector3(m_target.m_pos.x, m_target.m_pos.y,0);
                    m_obj.Update();
                    if (m_obj.isEnd() || input.m_state == IResInput.InputTouchState.INPUT_STATE_TOUCH)
                    {
                        m_mode = 5;
                    }
                }
                break;
            case 5:
                {
                    // Every path out of modes 2 and 4 passes through here, so the camera is
                    // restored however the cut-in ends.
                    m_target.m_manager.m_offset = m_beferOffset;
                    m_target.m_manager.m_cameraTarget = m_befoerTarget;
                    m_target.m_manager.updateCameraTarget();

                    m_end = true;
                    m_mode = 6;
                }
                break;
        }
    }

    public int getPriority()
    {
        return 600;
    }

    public byte getChengeMode()
    {
        // Always returns EVENT_STOP, so while the cut-in is unfinished the manager runs and draws
        // nothing after it. Once it has ended, main skips it and removes it.
        return EventManager.EVENT_STOP;
    }

    public void draw()
    {
        bool depth_flag = IRes2DManager.getDepthEnable();
        IRes2DManager.setDepthEnable(false);
        if (m_mode < 3)
        {
            // The sprite rises as m_animTime falls: at 60 it sits at the unit's y, and at 0 its y
            // is 60 less.
            IRes2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH + "battle/tention1.png", -37, -(16), 37, 16, 0, Matrix44.createTranslate(m_target.m_pos.x, m_target.m_pos.y - (60.0f - m_animTime), 0.0f), 1.0f, 1.0f, 1, 1.0f, 0, 0, 0.578125f, 1);
        }
        else m_obj.Draw();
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
