using System;
using UnityEngine;

/// <summary>
/// Coliseum top of the older menu: the player's force, wins, next win bonus, the time left in the
/// term and the search button.
/// </summary>
internal class ColiseumMain : MenuScene.MenuSubScene
{
	/// <summary>
	/// Whether the coliseum tutorial is still to be checked; a new save sets it again.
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
	/// True while matching.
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

	public override void draw()
	{
		IRes2DManager.drawSprite(GameResourcesRoot.MENU_PATH + "data/anim/tex/bg_norm.png", 0, 0, 360, 240, 0, IRes.Math.Matrix44.createScale(2, 2, 1) * IRes.Math.Matrix44.createTranslate(0, 0, 0), 0.5f, 0.5f, 0.5f, 1, 0, 0, 1, 1);
		IRes2DManager.drawSprite(path, 20, 60, 100, 100, 0, IRes.Math.Matrix44.createTranslate(0, 0, 0), 0.5f, 0.5f, 0.5f, 1, 0, 0, 1, 1);

		// Time left in the term, never below zero.
		TimeSpan rest = m_time - (DateTime.Now - m_startTime);
		if (rest < TimeSpan.Zero)
		{
			rest = TimeSpan.Zero;
		}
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
}
