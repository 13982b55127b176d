/*
 * Plays the quest-start animation as an event that halts later events until it ends. createObject
 * loads the animation, then stores the trigger, voice and target position. Once triggered, exec
 * keeps the animation on the camera and plays SE 32 and the start voice on its first call.
 */
using IRes.Math;
using IRes;
using UnityEngine;

/**
 *	戦闘開始演出.
 */
public class GameStartEventV3 : EventManager.EventObjectInterface
{
	//トリガ.
	protected EventTrigger m_trigger;

	//開始ボイス.
	protected string m_startVoice;

	//ゲームスタート演出がフィールドを移動したり拡大縮小する場合の目的位置を格納します.
	private UnityEngine.Vector3 m_targetPos;

	//アニメ.
	protected SpriteAnimeObject m_obj = new SpriteAnimeObject();

	//フラグ.
	private bool isSe;

	public GameStartEventV3()
	{
	}

	public static GameStartEventV3 createObject(EventTrigger trigger, string startVoice , UnityEngine.Vector3 targetPos)
	{
		GameStartEventV3 obj = new GameStartEventV3();
		obj.load();
		obj.m_trigger = trigger;
		obj.m_startVoice = startVoice;
		obj.m_targetPos = targetPos;
		return obj;
	}

	/// <summary>
	/// Scale grows with the battle width: 1.8 at width 720 and 3.6 at 1440.
	/// </summary>
	public virtual void load()
	{
		m_obj.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/queststart.bytes");
		m_obj.ChangeSeq(0);
		m_obj.m_pos.Set(0, 0, -51);

		float scale = 1.8f * BattleSceneV3.v3_width / 720f;
		m_obj.m_scale.Set(scale, scale, 1.0f);

		m_obj.m_speed = 1.5f;
		m_obj.Update();
	}
	
	/**
	 *	死亡判定.
	 */
	public bool isEnd() { return m_obj.isEnd(); }

	/**
	 *	発動.
	 */
	public bool isActive() { return m_trigger.isTrigger(); }

	/**
	 *	戦闘中に呼ばれる更新処理.
	 */
	public void exec(IResInput input)
	{
		m_obj.m_pos.Set(IResSceneManager.getCameraOffset().x, IResSceneManager.getCameraOffset().y, -51);
		// isSe makes the sound and voice play only on the first exec.
		if (!isSe)
		{
			isSe = true;
			IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(32), 0);
			IResSceneManager.m_soundManager.playVoice(m_startVoice, 0);
		}
		m_obj.Update();
	}

	/**
	 *	優先度.
	 */
	public int getPriority() { return 600; }

	/**
	 *	イベントコマンドを中断.
	 */
	public byte getChengeMode()
	{
		// Returns EVENT_STOP while the animation runs after triggering; at priority 600 this event
		// is handled before lower ones and stops them for that frame.
		return (!isEnd() && m_trigger.isTrigger()) ? EventManager.EVENT_STOP : (byte)0;
	}
	
	/**
	 *	描画処理.
	 */
	public void draw()
	{
		bool isDepth = IRes2DManager.getDepthEnable();
		IRes2DManager.setDepthEnable(false);
		IRes2DManager.drawSprite("notexture", -1, -1, IResSceneManager.DrawWindowWidth, IResSceneManager.DrawWindowHeight, 20, Matrix44.createTranslate(IResSceneManager.getCameraOffset().x, IResSceneManager.getCameraOffset().y, 0), 0, 0, 0,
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
		return false;
	}

	/**
	 *	戦闘中に呼ばれる更新処理.
	 */
	public void update() {
		m_trigger.update();
	}
}
