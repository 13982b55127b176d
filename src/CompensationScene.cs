using System.Collections.Generic;
using UnityEngine;
using static PrilaLio.GameConnectProt;

/// <summary>
/// Compensation result: the result title plays, then the rewards of m_param.m_presentsList drop
/// in one by one (the first, if a card, as the special card). m_param may be set after
/// construction: init reads it.
/// </summary>
class CompensationScene : MenuScene.MenuSubScene
{
	private const float CARD_MOVE_FRAME = 15f;

	protected MenuScene m_manager;
	protected ResultScene2.NextParam m_param;
	protected IResWindowFrame m_frame = new IResWindowFrame();
	protected IResTouchButton m_nextButton = new IResTouchButton();
	protected IResTouchButton m_skip_push = new IResTouchButton();
	protected SpriteAnimeObject m_result_anim = new SpriteAnimeObject();
	protected ResultAnimetionObject m_resultAnimObj;

	/// <summary>
	/// 0 while the title plays, 1 while the cards drop, 2 when done.
	/// </summary>
	protected int m_effect_index;
	protected bool m_effect_lock;
	protected bool m_effect_end;

	private List<ThumbnailObject> m_specialCord = new List<ThumbnailObject>();
	private List<ThumbnailObject> m_itemCord = new List<ThumbnailObject>();
	private List<Vector2> m_itemPos = new List<Vector2>();
	private float m_specialFrame;
	private int m_itemIndex;
	private float m_itemFrame;

	public CompensationScene(MenuScene manager, ResultScene2.NextParam param)
	{
		m_manager = manager;
		m_param = param;
	}

	public override void init()
	{
		m_manager.on_menu = false;

		m_result_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/result.bytes");
		m_result_anim.ChangeSeq(67);
		m_result_anim.m_pos.Set(0, 0, 0);

		// A unit, pilot or ship card at the head of the list is shown large as the special card.
		for (int i = 0; i < m_param.m_presentsList.Count; i++)
		{
			present_data present = m_param.m_presentsList[i];
			string path = createPath(present);
			if (i == 0 && (present.type == 1 || present.type == 2 || present.type == 3))
			{
				m_specialCord.Add(ThumbnailObject.createObject(path, present.type == 2));
				m_specialCord[0].setImageSize(110, 110);
				m_specialCord[0].m_pos = new Vector2(-200, 60);
				continue;
			}
			ThumbnailObject item = ThumbnailObject.createObject(path, present.type == 2);
			item.setImageSize(80, 80);
			int n = m_itemCord.Count;
			m_itemPos.Add(new Vector2(200 + (n % 5) * 95, 60 + (n / 5) * 95));
			item.m_pos = new Vector2(m_itemPos[n].x, -100);
			m_itemCord.Add(item);
		}

		m_frame.setWindowSize(720, 300, 720, Mathf.Max(300, 60 + ((m_itemCord.Count + 4) / 5) * 95));
		m_frame.m_pos.set(0, 120, 0);
		m_frame.drawBackSprite = false;
		m_frame.drawScrollBerWidth = false;
		m_frame.addObject(new IResCallBackObject((IResInput input) => { return 0; }, frame_draw));

		SpriteAnimeObject next = new SpriteAnimeObject();
		next.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
		next.ChangeSeq(0);
		m_nextButton.setSpriteAnime(next, 0, 0, false);
		m_nextButton.Width = 80;
		m_nextButton.Height = 80;
		m_nextButton.noTouchIndex = 0;
		m_nextButton.onTouchIndex = 1;
		m_nextButton.Pos = new Vector3(630, 380, 0);
		m_nextButton.m_touchSe = 4;

		m_skip_push.Width = 720;
		m_skip_push.Height = 480;
		m_skip_push.EnableTexture = false;
		m_skip_push.EnableText = false;
		m_skip_push.Pos = new Vector3(360, 240, -10);
	}

	private static string createPath(present_data present)
	{
		switch (present.type)
		{
		case 1:
			return GameParameter.createUnitThumbnailPath(present.card_id, false);
		case 2:
			return GameParameter.createShipThumbnailPath(present.card_id, false);
		case 3:
			return GameParameter.createCharaThumbnailPath(present.card_id, false);
		case 4:
			return GameParameter.createOptionPartThumbnailPath(present.card_id, false);
		default:
			return GameParameter.createItemThumbnailPath(present.card_id);
		}
	}

	/// <summary>
	/// Scrolls the frame down to the newest card row; true while it still moves.
	/// </summary>
	public bool frame_scroll_move()
	{
		if (m_itemIndex == 0)
		{
			return false;
		}
		float target = Mathf.Clamp(m_itemPos[m_itemIndex - 1].y - 60, 0, m_frame.HeightMax - m_frame.Height);
		if (m_frame.m_scroll.y >= target)
		{
			return false;
		}
		m_frame.m_scroll.y = Mathf.Min(target, m_frame.m_scroll.y + 10);
		return true;
	}

	/// <summary>
	/// Slides the special card in; true once it is in place or there is none.
	/// </summary>
	public bool specialCord_move()
	{
		if (m_specialCord.Count == 0 || m_specialFrame >= CARD_MOVE_FRAME)
		{
			return true;
		}
		m_specialFrame++;
		m_specialCord[0].m_pos.x = Mathf.Lerp(-200, 50, m_specialFrame / CARD_MOVE_FRAME);
		return m_specialFrame >= CARD_MOVE_FRAME;
	}

	/// <summary>
	/// Drops the item cards one after another; true once every card is in place.
	/// </summary>
	public bool itemCord_move()
	{
		if (m_itemIndex >= m_itemCord.Count)
		{
			return true;
		}
		m_itemFrame++;
		m_itemCord[m_itemIndex].m_pos.y = Mathf.Lerp(-100, m_itemPos[m_itemIndex].y, m_itemFrame / CARD_MOVE_FRAME);
		if (m_itemFrame >= CARD_MOVE_FRAME)
		{
			m_itemFrame = 0;
			m_itemIndex++;
		}
		return m_itemIndex >= m_itemCord.Count;
	}

	/// <summary>
	/// Puts every card at its place at once.
	/// </summary>
	public void effect_all_end()
	{
		m_specialFrame = CARD_MOVE_FRAME;
		if (m_specialCord.Count > 0)
		{
			m_specialCord[0].m_pos.x = 50;
		}
		for (int i = 0; i < m_itemCord.Count; i++)
		{
			m_itemCord[i].m_pos = m_itemPos[i];
		}
		m_itemIndex = m_itemCord.Count;
		m_itemFrame = 0;
	}

	private void frame_draw(IRes.Math.Vector3 scroll)
	{
		foreach (ThumbnailObject item in m_itemCord)
		{
			item.draw();
		}
	}

	public override void draw()
	{
		IRes2DManager.drawSprite(GameResourcesRoot.MENU_PATH + "data/anim/tex/bg_norm.png", 0, 0, 360, 240, 0, IRes.Math.Matrix44.createScale(2, 2, 1) * IRes.Math.Matrix44.createTranslate(0, 0, 0), 0.5f, 0.5f, 0.5f, 1, 0, 0, 1, 1);
		m_result_anim.Update();
		m_result_anim.Draw();
		m_frame.draw();
		if (m_specialCord.Count > 0)
		{
			m_specialCord[0].draw();
		}
		if (m_effect_end)
		{
			m_nextButton.draw();
		}
		if (m_resultAnimObj != null)
		{
			m_resultAnimObj.draw();
		}
	}
}
