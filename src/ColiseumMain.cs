using System;
using UnityEngine;
using static PrilaLio.GameConnectProt;

/// <summary>
/// Coliseum top of the older menu: the player's force, wins, next win bonus and the time left in
/// the term; the search button opens the opponent list.
/// </summary>
internal class ColiseumMain : MenuScene.MenuSubScene
{
	/// <summary>
	/// Cleared once the coliseum tutorial check has run; a new save sets it again.
	/// </summary>
	public static bool m_tutorialCheck = true;

	protected MenuScene m_manager;
	protected ColiseumObject.ForceInfo m_info = new ColiseumObject.ForceInfo();
	protected IResTouchButton m_search = new IResTouchButton();

	protected int m_winNum;
	protected int m_bonus;
	protected string m_bonusName = "なし";
	/// <summary>
	/// Time left in the term when m_startTime was taken.
	/// </summary>
	protected TimeSpan m_time;
	protected DateTime m_startTime;
	protected bool m_isEvent;
	protected int m_rank;
	/// <summary>
	/// True while the coliseum info request is in flight; the search button waits for it.
	/// </summary>
	protected bool m_wait = true;
	/// <summary>
	/// Thumbnail of the force leader.
	/// </summary>
	protected string path = string.Empty;

	public ColiseumMain(MenuScene manager)
	{
		m_manager = manager;
	}

	public override NetworkThreadObject[] startConnect()
	{
		return new NetworkThreadObject[] { createColiseumInfoThread(NetworkSetting.IS_DUMMY_CONNECT_COLISENUM) };
	}

	public override NetworkThreadObject[] returnConnect()
	{
		return startConnect();
	}

	public override void init()
	{
		m_manager.on_menu = true;
		m_startTime = DateTime.Now;

		m_info.initSaveData();
		path = GameParameter.createUnitThumbnailPath(m_info.m_machine[0].m_unit.getID(), false);

		SpriteAnimeObject sprite = new SpriteAnimeObject();
		sprite.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/gcolo3.bytes");
		sprite.ChangeSeq((int)COLIGIUMSEQNO.SEARCHPLAYER);
		m_search.setSpriteAnime(sprite, 0, 0, false, false);
		m_search.noTouchIndex = m_search.onTouchIndex = (int)COLIGIUMSEQNO.SEARCHPLAYER;
		m_search.Width = 165;
		m_search.Height = 60;
		m_search.Pos = new Vector3(590, 85, 0);
		m_search.m_touchSe = (byte)ButtonSE.MAIN;
	}

	public override void main(IResInput input)
	{
		if (m_wait)
		{
			return;
		}
		if (input.isBackKey())
		{
			m_manager.popScene(1);
			return;
		}
		if (m_search.isTouchUp(input))
		{
			// The opponent list counts down from what is left now.
			m_manager.addSubScene(new MatchUpList(m_manager, getRestTime()));
		}
	}

	/// <summary>
	/// Time left in the term, never below zero.
	/// </summary>
	protected TimeSpan getRestTime()
	{
		TimeSpan rest = m_time - (DateTime.Now - m_startTime);
		return rest < TimeSpan.Zero ? TimeSpan.Zero : rest;
	}

	public override void draw()
	{
		IRes2DManager.drawSprite(GameResourcesRoot.MENU_PATH + "data/anim/tex/bg_norm.png", 0, 0, 360, 240, 0, IRes.Math.Matrix44.createScale(2, 2, 1) * IRes.Math.Matrix44.createTranslate(0, 0, 0), 0.5f, 0.5f, 0.5f, 1, 0, 0, 1, 1);
		IRes2DManager.drawSprite(path, 20, 60, 100, 100, 0, IRes.Math.Matrix44.createTranslate(0, 0, 0), 0.5f, 0.5f, 0.5f, 1, 0, 0, 1, 1);

		TimeSpan rest = getRestTime();
		string[] texts = new string[]
		{
			"勝利数 " + m_winNum,
			"次の報酬 " + m_bonusName + (m_bonus > 0 ? " (あと" + m_bonus + "勝)" : string.Empty),
			"残り時間 " + string.Format("{0:00}:{1:00}:{2:00}", (int)rest.TotalHours, rest.Minutes, rest.Seconds),
		};
		for (int i = 0; i < texts.Length; i++)
		{
			IRes2DManager.drawText(texts[i], 141, 71 + i * 30, 0, Color.black, 12, 12, TextAnchor.UpperLeft);
			IRes2DManager.drawText(texts[i], 140, 70 + i * 30, 0, Color.white, 12, 12, TextAnchor.UpperLeft);
		}
		m_search.draw();
	}

	/// <summary>
	/// Reads the wins, the wins still needed for the next reward and the time left ("HHMMSS").
	/// </summary>
	private NetworkThreadObject createColiseumInfoThread(bool dummy = true)
	{
		return new NetworkThreadObject(new NetworkThreadObject.connectSetup(delegate(){
			get_colosseum_info_Q q = new get_colosseum_info_Q();
			q.user_id = LocalSaveData.getUserID();
			return q;
		})
		,m_manager.createSuccessCall(new NetworkThreadObject.connectSuccess(delegate(PrilaLio.GameConnect.GssProtocolBase r){
			m_wait = false;
			if (r == null)
			{
				return;
			}
			get_colosseum_info_R res = (get_colosseum_info_R)r;
			m_winNum = res.win;
			m_bonus = res.next_win;
			if (res.next_item.Length > 0 && !string.IsNullOrEmpty(res.next_item[0].text))
			{
				m_bonusName = res.next_item[0].text;
			}
			if (res.time != null && res.time.Length >= 6)
			{
				m_time = new TimeSpan(int.Parse(res.time.Substring(0, 2)), int.Parse(res.time.Substring(2, 2)), int.Parse(res.time.Substring(4, 2)));
				m_startTime = DateTime.Now;
			}
		}))
		,m_manager.createErrorCall(new MenuScene.addCallback(delegate(){
			m_wait = false;
		})), dummy, 200);
	}
}
