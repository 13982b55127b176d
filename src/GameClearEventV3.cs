/*
 * Shows the win or stage-clear animation and holds later events while it runs. After the trigger
 * fires, exec plays BGM 9 and the voice once, keeps the animation on the camera, and counts m_time
 * down from 180.
 */
using IRes.Math;
using IRes;
using UnityEngine;

public class GameClearEventV3 : EventManager.EventObjectInterface
{
	//トリガ.
	private EventTrigger m_trigger;
	//ボイスID.
	private string m_voiceId;
	//アニメ.
	public SpriteAnimeObject m_obj = new SpriteAnimeObject();
	//表示待ち時間
	private int m_time = 180;
	private bool m_playSe = true;

	public GameClearEventV3()
	{
	}

	public static GameClearEventV3 createObject(EventTrigger trigger, string voiceId, bool co)
	{
		GameClearEventV3 obj = new GameClearEventV3();
		obj.load(co);
		obj.m_trigger = trigger;
		obj.m_voiceId = voiceId;
		return obj;
	}

	public void load(bool co)
	{
		if (co)
		{
			m_obj.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/youwin.bytes");
		}
		else
		{
			m_obj.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/stageclear.bytes");
		}
		
		m_obj.ChangeSeq(0);
		m_obj.m_pos.Set(0, 0, -51);
		m_obj.m_scale.Set(1.0f, 1.0f, 1.0f);
		m_obj.m_speed = 1.0f;
		m_obj.Update();
	}

	/**
	*	死亡判定.
	*/
	public bool isEnd()
	{
		// getChengeMode also calls this, so the clear flag is refreshed on every check.
		BattleScene.setClearFlag(m_time == 0);
		return m_time == 0;
	}

	/**
	*	発動.
	*/
	public bool isActive() { m_trigger.m_eventManager.updateEvent(this); return m_trigger.isTrigger(); }

	/**
	*	戦闘中に呼ばれる更新処理.
	*/
	public void exec(IResInput input)
	{
		if(m_playSe){
			IResSceneManager.m_soundManager.playBGM(GameParameter.createBGMPath(9));
			IResSceneManager.m_soundManager.playVoice(m_voiceId, 0);
			m_playSe = false;
		}

		int x = 0;
		m_obj.m_pos.Set(IResSceneManager.getCameraOffset().x + x, IResSceneManager.getCameraOffset().y - 50, -51);
		float scale = BattleSceneV3.v3_width / 720f;
		m_obj.m_scale.Set(scale, scale, 1.0f);
		m_obj.Update();

		// A touch ends the display only once m_time is 120 or less, that is after 60 exec calls
		// from 180; the decrement below then keeps it at 0.
		if (input.getState(0) == IResInput.InputTouchState.INPUT_STATE_TOUCH && m_time <= 120) m_time = 0;

		m_time = Common.MAX(0, m_time - 1);
	}

	/**
	*	優先度.
	*/
	public int getPriority() { return 100; }
	
	/**
	*	イベントコマンドを中断.
	*/
	public byte getChengeMode()
	{
		// EVENT_STOP while triggered and unfinished makes EventManagerV3.main return early, so
		// lower-priority events wait.
		return (!isEnd() && m_trigger.isTrigger()) ? EventManager.EVENT_STOP : (byte)0;
	}

	/**
	*	描画処理.
	*/
	public void draw()
	{
		bool isDepth = IRes2DManager.getDepthEnable();
		IRes2DManager.setDepthEnable(false);
		// Draws an untextured overlay reaching 100 past each screen edge, with depth testing
		// turned off and then restored.
		IRes2DManager.drawSprite("notexture", -100, -100, BattleSceneV3.v3_width + 200, BattleSceneV3.v3_height + 200, 
			-20, 
			Matrix44.createTranslate(IResSceneManager.getCameraOffset().x, IResSceneManager.getCameraOffset().y, 0), 0, 0, 0,
			0.5f,
			0, 0, 0, 0);
		m_obj.Draw();
		IRes2DManager.setDepthEnable(isDepth);
	}

	/**
	*	追加ユニットがあるか.
	*/
	public bool isAddUnit()
	{
		return true;
	}

	/**
	*	戦闘中に呼ばれる更新処理.
	*/
	public void update() {
		m_trigger.update();
	}
}
