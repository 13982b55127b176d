/*
 * Runs a scripted battle event that points the camera at one unit behind a full-screen fade, then,
 * if asked, waits for a touch before it ends. Each exec call advances a state machine in m_mode.
 * It raises the overlay alpha, sets the target, army and height on the unit manager and asks it to
 * refocus, lowers the alpha again, and then shows a touch prompt until the player taps. draw
 * paints the overlay at the camera offset and shows the prompt only in the touch-wait state.
 */
using UnityEngine;
using System;
using static BattleUnit;
using IRes;
using IRes.Math;

class CameraSetEventV3 : EventManager.EventObjectInterface
{
	protected SpriteAnimeObject m_obj = new SpriteAnimeObject();
	protected float m_height;
	protected int m_target;
	protected byte m_army;
	protected int m_mode;
	protected UnitManager m_unitManager;
	protected int m_priorty;
	private int m_counter = 0;
	protected float m_alpha = 0.5f;
	protected bool m_touch_wait = true;

	public CameraSetEventV3 ()
	{
	}

	/// <summary>
	/// load runs before any field is set. With wait false the touch state is skipped, and the
	/// priority defaults to 800.
	/// </summary>
	public static CameraSetEventV3 createObject (UnitManager managr, float h, int target, byte army, bool wait = true, int pri = 800)
	{
		CameraSetEventV3 temp = new CameraSetEventV3 ();
		temp.load ();
		temp.m_height = h;
		temp.m_target = target;
		temp.m_unitManager = managr;
		temp.m_touch_wait = wait;
		temp.m_priorty = pri;
		temp.m_army = army;
		return temp;
	}

	public void load ()
	{
		m_obj.LoadFromFileResouce ("FrameWork/anim/touch.bytes");
		m_obj.ChangeSeq (0);
		m_obj.m_pos.Set (200,350,0);
		m_obj.m_scale.Set (1.5f,1.5f,0);
		m_obj.Update ();
	}

	public bool isEnd ()
	{
		// Mode 4 comes from state 2 when no touch is needed, or from state 3 after a touch.
		return m_mode == 4;
	}

	public bool isActive ()
	{
		return true;
	}

	public virtual void exec (IResInput input)
	{
		switch (m_mode) {
		case 0:		//フェードイン
			m_counter++;
			// Alpha climbs from 0.5 toward 1.0; counter 6 gives 0.5 + 0.5 * 0.5 = 0.75. The state
			// ends on counter 13, where alpha is pinned to 1.0 in the same call.
			m_alpha = 0.5f + 0.5f * (m_counter / 12.0f);
			if( m_counter > 12 )
			{
				m_alpha = 1.0f;
				m_mode ++;
			}
			break;
		case 1:		//カメラセット開始
			m_unitManager.m_cameraTarget = m_target;
			m_unitManager.m_cameraArmy = m_army;
			m_unitManager.m_offset = IRes.Math.Common.CLAMP(480.0f,0,m_height);
			((UnitManagerV3)m_unitManager).updateCameraTargetForV3(true);

			// The counter is reset so that state 2 counts its own frames.
			m_counter = 0;
			m_mode ++;
			BattleScene.setObjectHide(true);
			break;
		case 2:		//フェードアウト
			m_counter++;
			// Alpha falls from 1.0 toward 0; counter 6 gives 0.5.
			m_alpha = 1.0f - m_counter / 12.0f;
			if (m_counter > 12) {
				m_alpha = 0.0f;
				// Skip-event mode bypasses the touch wait even when m_touch_wait is true.
				if (m_touch_wait && !BattleScene.isSkipEventMode ()) {
					m_mode = 3;
					m_obj.m_pos.Set(200.0f + IResSceneManager.getCameraOffset().x,300.0f + IResSceneManager.getCameraOffset().y, -1);
					m_obj.Update ();
					
				} else {
					m_mode ++;
				}
			}
			break;
		case 3:
			// The position is set again every frame from the camera offset, so the prompt follows
			// a moving camera.
			m_obj.m_pos.Set(200.0f + IResSceneManager.getCameraOffset().x,300.0f + IResSceneManager.getCameraOffset().y, -1);
			m_obj.Update ();
			if (input.m_state == IResInput.InputTouchState.INPUT_STATE_TOUCH) {
				m_mode ++;
			}
			break;
		}
	}

	public int getPriority ()
	{
		return m_priorty;
	}

	public byte getChengeMode ()
	{
		// Returns 0 once finished and EVENT_STOP until then.
		return isEnd () ? (byte)0 : EventManager.EVENT_STOP;
	}

	public void draw ()
	{
		bool b_temp = IRes2DManager.getDepthEnable ();
		IRes2DManager.setDepthEnable (false);
		IRes2DManager.drawSprite (
			string.Empty, -1, -1, IResSceneManager.DrawWindowWidth, IResSceneManager.DrawWindowHeight, -20,
			Matrix44.createTranslate (IResSceneManager.getCameraOffset().x,IResSceneManager.getCameraOffset().y,0), 
			0, 0, 0, m_alpha, 0, 0, 0, 0);
		if(m_mode == 3)
		{
			// The prompt is laid out for a 720x480 area, shifted by half the extra width and
			// height of BattleSceneV3's v3 size, plus the camera offset.
			m_obj.Draw(Matrix44.createScale (1.5f,1.5f,1) *Matrix44.createTranslate (200 + (BattleSceneV3.v3_width - 720) /2 + IResSceneManager.getCameraOffset().x,380 + (BattleSceneV3.v3_height - 480) / 2 + IResSceneManager.getCameraOffset().y,0));
		}
		IRes2DManager.setDepthEnable (b_temp);
	}

	public bool isAddUnit ()
	{
		return false;
	}

	public void update ()
	{
	}
}
