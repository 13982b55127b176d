/*
 * Runs an event for one battle unit: an image rises above the unit, then an effect animation plays
 * at the unit's position. createObject loads the animation and binds the unit. Each call to exec
 * then advances m_mode one step: point the camera at the unit, play a sound, count down 60 calls,
 * play a second sound, run the animation until it ends, then finish. A touch during the countdown
 * or the animation jumps straight to the finishing step. draw shows the image before mode 3 and
 * the animation from then on.
 */
using IRes;

class TensionMaxObjectV3 : EventManager.EventObjectInterface
{
    public SpriteAnimeObject m_obj = new SpriteAnimeObject();
    private BattleUnitV3 m_target;
    private bool m_end;
    public int m_mode;

    private float m_beferOffset = 0.0f;
    private int m_befoerTarget = 0;
    private float m_animTime = 0.0f;

    public TensionMaxObjectV3()
    {
    }

    public void loadSpriteAnim()
    {
        m_obj.LoadFromFile(GameResourcesRoot.EFFECT_PATH + "attack/3049_a.bytes");
        m_obj.m_pos.Set(0, 0, 0);
        m_obj.m_scale.Set(1, 1, 1);
        m_obj.ChangeSeq(0);
        m_obj.Update();
    }

    public void exit()
    {
    }

    public static TensionMaxObjectV3 createObject(BattleUnitV3 unit)
	{
        TensionMaxObjectV3 obj = new TensionMaxObjectV3();

        obj.loadSpriteAnim();
        obj.m_obj.m_pos.Set(unit.m_pos.x, unit.m_pos.y, 0);
        obj.m_obj.m_scale.Set(1, 1, 1);
        obj.m_obj.ChangeSeq(0);
        obj.m_obj.Update();

        obj.m_end = false;
        obj.m_target = unit;

        return obj;
	}

    public bool isEnd()
	{
        return m_end;
	}

	public bool isActive()
	{
        return (m_end == false);
	}

    public void exec(IResInput input)
    {
		if(m_end == true)
		{
			return;
		}

        switch(m_mode)
		{
		case 0:
			{
				// The cast requires the unit's manager to be a UnitManagerV3 and throws otherwise.
				UnitManagerV3 manager = (UnitManagerV3)m_target.m_manager;
				manager.setCameraTargetForV3(m_target, true);
				m_animTime = 60;
				m_mode = 1;
			}
			break;
		case 1:
        	IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(28), 0);
            m_mode = 2;
			break;
		
		case 2:
            if(input.m_state == IResInput.InputTouchState.INPUT_STATE_TOUCH)
			{
				m_mode = 5;
			}
			else
			{
                // m_animTime is set to 60 in mode 0, so mode 2 counts it down before moving to
                // mode 3 unless the screen is touched.
                m_animTime = IRes.Math.Common.MAX(0, m_animTime - 1);
				if(m_animTime <= 0)
				{
					m_mode = 3;
				}
			}
			break;
		case 3:
        	IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(27), 0);
            m_mode = 4;
			break;
		case 4:
			{
                // The effect follows the unit on each call, so it stays on the unit if the unit
                // moves.
                m_obj.m_pos = new UnityEngine.Vector3(m_target.m_pos.x, m_target.m_pos.y, 0);
                m_obj.Update();

				if( (m_obj.isEnd() == true) || (input.m_state == IResInput.InputTouchState.INPUT_STATE_TOUCH))
				{
					m_mode = 5;
				}
			}
			break;
		case 5:
			// Mode 6 has no case, so even without the m_end check, later calls would do nothing.
			m_end = true;
			m_mode = 6;
			break;
		}
    }

    public int getPriority()
    {
        return 600;
    }

    public byte getChengeMode()
    {
        return EventManager.EVENT_STOP;
    }

    public void draw()
    {
		// デフォルトの描画設定を保存する。
        bool flag = IRes2DManager.getDepthEnable();
        IRes2DManager.setDepthEnable(false);

		if(m_mode < 3)
		{
            // The image is 74 by 32 units and centered on the unit. Its y offset falls from 0 to
            // -60 as m_animTime counts down from 60.
            IRes2DManager.drawSprite( GameResourcesRoot.TEXTURE_PATH+"battle/tention1.png", -37, -16, 37, 16, 0, IRes.Math.Matrix44.createTranslate(m_target.m_pos.x, m_target.m_pos.y - (60 - m_animTime), 0), 1, 1, 1, 1, 
			0 , (1/3), 0.578125f, 1);
		}
		else
		{
            m_obj.Draw();
		}

		// 描画設定を戻す。
        IRes2DManager.setDepthEnable(flag);
    }

    public bool isAddUnit()
    {
        return false;
    }

    public void update()
    {
    }
}
