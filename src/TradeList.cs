using System.Collections.Generic;
using UnityEngine;
using static PrilaLio.GameConnectProt;

/// <summary>
/// Trade request, first step: lists the player's friends; tapping one opens TradeSelect to pick
/// the item to offer that friend.
/// </summary>
class TradeList : MenuScene.MenuSubScene
{
	private MenuScene m_manager;
	private IResWindowFrame m_listFrame = new IResWindowFrame();
	private IResTouchButton m_returnbutton = new IResTouchButton();
	private SpriteAnimeObject m_page_00 = new SpriteAnimeObject();
	private GuideObject m_guideObj;

	private List<int> m_friend_id_list = new List<int>();
	private List<FriendListBaseObject> m_list = new List<FriendListBaseObject>();

	public TradeList(MenuScene scene)
	{
		m_manager = scene;
	}

	public override bool isDrawEN()
	{
		return false;
	}

	/// <summary>
	/// The friend ids come first; their success queues the friend info request that fills the list.
	/// </summary>
	public override NetworkThreadObject[] startConnect()
	{
		return new NetworkThreadObject[] { createLoadFriendListThread(NetworkSetting.IS_DUMMY_CONNECT_FRIEND) };
	}

	public override void init()
	{
		restart();

		m_page_00.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/page_title.bytes");
		m_page_00.ChangeSeq(0);
		m_page_00.m_pos = new Vector3(0.0f, 0.0f, 0.0f);

		SpriteAnimeObject btnTemp = new SpriteAnimeObject();
		btnTemp.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
		btnTemp.ChangeSeq(4);
		m_returnbutton.setSpriteAnime(btnTemp, 0.0f, 0.0f, false, false);
		m_returnbutton.Height = 80.0f;
		m_returnbutton.Width = 80.0f;
		m_returnbutton.noTouchIndex = 4;
		m_returnbutton.onTouchIndex = 5;
		m_returnbutton.Pos = new Vector3(630.0f, 380.0f, 0.0f);
		m_returnbutton.m_touchSe = 3;

		m_listFrame.addObject(new IResCallBackObject(listMain, listDraw));
		m_listFrame.m_pos = new IRes.Math.Vector3(0, 95, 0);
		m_listFrame.WidthMax = 720;
		m_listFrame.Width = 720;
		m_listFrame.Height = 385;
		m_listFrame.HeightMax = 385;
		m_listFrame.drawScrollBerWidth = false;
		m_listFrame.drawScrollBerHeight = false;
		m_listFrame.m_frameColor = new Color(0.5f, 0.5f, 0.5f, 0);

		m_guideObj = GuideObject.createObject("トレードを申請するフレンドを選択してください。", 620);
		m_guideObj.m_pos.@set(0, 55, 0);
	}

	public override void restart()
	{
		m_manager.test = "トレード相手選択";
	}

	public override void main(IResInput input)
	{
		m_guideObj.main();
		if (m_returnbutton.isTouchUp(input) || input.isBackKey())
		{
			// Leaves before the list handles input, so a row tap in the same frame is ignored.
			m_manager.popScene(1);
			return;
		}
		m_listFrame.main(input);
	}

	public override void draw()
	{
		IRes2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH + "bg/bg_trade.png", 0, 0, 720, 480, 10, IRes.Math.Matrix44.createTranslate(0.0f, 0, 0), 0.5f, 0.5f, 0.5f, 1.0f, 0.0f, 0.0f, 1.0f, 1.0f);
		m_page_00.Draw();
		m_listFrame.draw();
		m_returnbutton.draw();
		m_guideObj.draw();
	}

	/// <summary>
	/// A tap on a row opens TradeSelect with that friend; the row list itself stays as it is.
	/// </summary>
	public int listMain(IResInput input)
	{
		for (int i = 0; i < m_list.Count; i++)
		{
			m_list[i].upDate();
			if (m_list[i].isTouchUp(input) != 0)
			{
				m_manager.addSubScene(new TradeSelect(m_manager, false, m_list[i].m_friendData));
				// Returns at once, so one touch opens at most one TradeSelect.
				return 0;
			}
		}
		return 0;
	}

	public void listDraw(IRes.Math.Vector3 scroll)
	{
		for (int i = 0; i < m_list.Count; i++)
		{
			// Rows are 95 high and 100 apart, so a row is drawn only when its band overlaps the
			// view.
			if (m_listFrame.drawScope(m_list[i].m_pos.y, m_list[i].m_pos.y + 95))
			{
				m_list[i].draw_trade();
			}
		}
	}

	private NetworkThreadObject createLoadFriendListThread(bool dummy = true)
	{
		return new NetworkThreadObject(() => new get_friend_list_Q
		{
			user_id = (int)GlobalDatas.m_userdata.m_userID
		}, m_manager.createSuccessCall(delegate(PrilaLio.GameConnect.GssProtocolBase r)
		{
			// A null or failed reply keeps the previous list, and the error callback does nothing.
			if (r == null)
			{
				return;
			}
			get_friend_list_R res = (get_friend_list_R)r;
			if (res.success == 0)
			{
				return;
			}
			// Cleared first, so a repeated load replaces the ids instead of adding to them.
			m_friend_id_list.Clear();
			// Reads res.num entries, so friend_array must hold at least that many.
			for (int i = 0; i < res.num; i++)
			{
				m_friend_id_list.Add(res.friend_array[i]);
			}
			// The info request is queued only here, because it sends the ids just collected.
			m_manager.addConnectObject(new NetworkThreadObject[] { createLoadFriendInfoThread(dummy) });
		}), m_manager.createErrorCall(delegate
		{
		}), dummy, 200, 0, true, string.Empty);
	}

	/// <summary>
	/// Rows are 100 apart from y 0 and the scroll height follows the row count.
	/// </summary>
	private NetworkThreadObject createLoadFriendInfoThread(bool dummy = true)
	{
		// The request is built inside the lambda, so it reads m_friend_id_list when invoked, not
		// when this object is created.
		return new NetworkThreadObject(() => new get_friend_info_Q
		{
			user_id = (int)GlobalDatas.m_userdata.m_userID,
			num = (short)m_friend_id_list.Count,
			friend_id_array = m_friend_id_list.ToArray()
		}, m_manager.createSuccessCall(delegate(PrilaLio.GameConnect.GssProtocolBase r)
		{
			if (r == null)
			{
				return;
			}
			get_friend_info_R res = (get_friend_info_R)r;
			if (res.success == 0)
			{
				return;
			}
			// Rows are rebuilt from scratch, so stale friends disappear on reload.
			m_list.Clear();
			for (int i = 0; i < res.num; i++)
			{
				FriendListBaseObject row = FriendListBaseObject.createObject(ALVEDEX_FriendInfo.createObject(res.friend_array[i]), 10);
				// Row i sits at y i * 100, so the fourth row is at y 300.
				row.m_pos = new Vector2(60, i * 100);
				row.upDate();
				m_list.Add(row);
			}
			// For example, 6 rows give 600, which scrolls past the 385 frame. 2 rows give 200, so
			// the height stays 385.
			m_listFrame.HeightMax = Mathf.Max(m_listFrame.Height, m_list.Count * 100);
		}), m_manager.createErrorCall(delegate
		{
		}), dummy, 200, 0, false, string.Empty);
	}
}
