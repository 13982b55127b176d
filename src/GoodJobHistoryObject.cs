/*
 * Builds and runs a popup listing the players who sent good-job marks. A static network request
 * stores the server's history response, and createObject turns it into a window with one card per
 * sender, sorted and laid out in a scrollable frame. main then drives the slide-in, OK-button and
 * slide-out phases. createConnects asks for the history only when the date differs from the last
 * successful fetch and no history is held. The popup clears the static history when it closes, so
 * it is not built again from the same response. Each card keeps the sender's data, two thumbnails,
 * a name and digit sprites for two counts.
 */
using System;
using System.Collections.Generic;
using PrilaLio;
using PrilaLio.GameConnect;
using static PrilaLio.GameConnectProt;
using IRes;
using IRes.Math;
using UnityEngine;
using Vector3 = IRes.Math.Vector3;
using Vector2 = UnityEngine.Vector2;

public class GoodJobHistoryObject
{
	/// <summary>
	/// One sender's card: createObject copies the server data and calls init, which builds the
	/// child objects from the card position it was given.
	/// </summary>
	public class OneObject
	{
		public IRes_Object m_base = new IRes_Object(new Vector3(0f, 0f, 0f), new Vector3(1f, 1f, 1f), 0f);

		public IRes_AnimeObject m_base_anim = new IRes_AnimeObject(new Vector3(0f, 0f, 0f), new Vector3(1f, 1f, 1f), 0f, "menu/data/anim/gj_log.bytes", new Color(1f, 1f, 1f, 1f), 2, 1f, true);

		public IRes_AnimeObject m_wakaba_anim = new IRes_AnimeObject(new Vector3(200f, 2f, 0f), new Vector3(1f, 1f, 1f), 0f, "menu/data/anim/gj_log.bytes", new Color(1f, 1f, 1f, 1f), 6, 1f, true);

		public List<ThumbnailObject> m_thumbnail_obj = new List<ThumbnailObject>();

		public IRes_TextObject m_name_text;

		private int m_id;

		private string m_name = string.Empty;

		private int m_unit_id;

		private short m_unit_level;

		private int m_op_id;

		private int m_chara_id;

		private short m_chara_level;

		private short m_gj_num;

		private short m_get_item_num;

		private string m_login_time = string.Empty;

		private byte m_wakaba_mark;

		public List<IRes_AnimeObject> m_number_anim = new List<IRes_AnimeObject>();

		public static OneObject createObject(gj_user_data user_data, Vector3 pos)
		{
			OneObject oneObject = new OneObject();
			oneObject.m_base.pos = new Vector3(pos.x, pos.y, pos.z);
			oneObject.m_id = user_data.id;
			oneObject.m_name = user_data.name;
			oneObject.m_unit_id = user_data.unit_id;
			oneObject.m_unit_level = user_data.unit_level;
			oneObject.m_op_id = user_data.unit_op;
			oneObject.m_chara_id = user_data.character_id;
			oneObject.m_chara_level = user_data.character_level;
			oneObject.m_gj_num = user_data.gj_num;
			oneObject.m_get_item_num = user_data.get_item_num;
			oneObject.m_login_time = user_data.login_time;
			oneObject.m_wakaba_mark = user_data.wakaba_mark;
			oneObject.init();
			return oneObject;
		}

		public void init()
		{
			ThumbnailObject thumbnailObject = null;
			// Unit IDs strictly between 30000000 and 40000000 get their own thumbnail, plus a
			// level icon when the level is non-zero; any other ID falls back to thumbnail ID 3.
			if (m_unit_id > 30000000 && m_unit_id < 40000000)
			{
				thumbnailObject = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath(m_unit_id, false));
				if (m_unit_level != 0)
				{
					thumbnailObject.addLvIcon(m_unit_level);
				}
			}
			else
			{
				thumbnailObject = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath(3L, false));
			}
			// Thumbnails are placed by absolute offsets from the card position: 4 px right and 30
			// px down for the unit, 69 px right for the character.
			thumbnailObject.m_pos = new Vector2(m_base.pos.x + 4f, m_base.pos.y + 30f);
			thumbnailObject.setImageSize(60f, 60f);
			m_thumbnail_obj.Add(thumbnailObject);
			// The character thumbnail needs both the character ID (between 40000000 and 50000000)
			// and the unit ID in range; otherwise it also falls back to ID 3.
			if (m_chara_id > 40000000 && m_chara_id < 50000000 && m_unit_id > 30000000 && m_unit_id < 40000000)
			{
				thumbnailObject = ThumbnailObject.createObject(GameParameter.createCharaThumbnailPath(m_chara_id, false, false));
				if (m_chara_level != 0)
				{
					thumbnailObject.addLvIcon(m_chara_level);
				}
			}
			else
			{
				thumbnailObject = ThumbnailObject.createObject(GameParameter.createCharaThumbnailPath(3L, false, false));
			}
			thumbnailObject.m_pos = new Vector2(m_base.pos.x + 69f, m_base.pos.y + 30f);
			thumbnailObject.setImageSize(60f, 60f);
			m_thumbnail_obj.Add(thumbnailObject);
			float stringSafeSize_Width = IRes2DManager.getStringSafeSize_Width(m_name, 10f, 200f);
			m_name_text = new IRes_TextObject(new Vector3(0f, 4f, 0f), new Vector3(1f, 1f, 1f), 0f, m_name, new Color(1f, 1f, 1f, 1f), new Vector2(stringSafeSize_Width, 10f), TextAnchor.UpperLeft);
			IRes_AnimeObject item = null;
			short num = m_gj_num;
			// One sprite per digit, least significant first, using frame 7 plus the digit and
			// stepping 15 px left from x 205. For 123, the 3 sits at x 205, the 2 at 190 and the 1
			// at 175, on the row at y 36.
			for (int i = 0; i < m_gj_num.ToString().Length; i++)
			{
				item = new IRes_AnimeObject(new Vector3((float)(205 - i * 15), 36f, 0f), new Vector3(1f, 1f, 1f), 0f, "menu/data/anim/gj_log.bytes", new Color(1f, 1f, 1f, 1f), 7 + num % 10, 1f, true);
				m_number_anim.Add(item);
				num /= 10;
			}
			num = m_get_item_num;
			// The item count uses the same digit layout on the row at y 62.
			for (int j = 0; j < m_get_item_num.ToString().Length; j++)
			{
				item = new IRes_AnimeObject(new Vector3((float)(205 - j * 15), 62f, 0f), new Vector3(1f, 1f, 1f), 0f, "menu/data/anim/gj_log.bytes", new Color(1f, 1f, 1f, 1f), 7 + num % 10, 1f, true);
				m_number_anim.Add(item);
				num /= 10;
			}
			// The base animation hangs under m_base, and m_wakaba_anim, the name and the digits
			// hang under the base animation, so they move with it.
			m_base_anim.root = m_base;
			m_wakaba_anim.root = m_base_anim;
			m_name_text.root = m_base_anim;
			for (int k = 0; k < m_number_anim.Count; k++)
			{
				m_number_anim[k].root = m_base_anim;
			}
		}

		public void main(IResInput input)
		{
			m_base_anim.main();
			// m_wakaba_anim is updated and drawn only when the wakaba mark is non-zero.
			if (m_wakaba_mark != 0)
			{
				m_wakaba_anim.main();
			}
			for (int i = 0; i < m_number_anim.Count; i++)
			{
				m_number_anim[i].main();
			}
			m_name_text.main();
		}

		public void draw()
		{
			m_base_anim.draw();
			if (m_wakaba_mark != 0)
			{
				m_wakaba_anim.draw();
			}
			for (int i = 0; i < m_thumbnail_obj.Count; i++)
			{
				m_thumbnail_obj[i].draw();
				m_thumbnail_obj[i].drawIcon();
			}
			for (int j = 0; j < m_number_anim.Count; j++)
			{
				m_number_anim[j].draw();
			}
			m_name_text.draw();
		}
	}

	public struct GJ_USER_DATA
	{
		public int id;

		public string name;

		public int unit_id;

		public short unit_level;

		public int unit_op;

		public int character_id;

		public short character_level;

		public short gj_num;

		public short get_item_num;

		public string login_time;

		public byte wakaba_mark;
	}

	public static GJ_USER_DATA[] test;

	private int m_mode;

	private bool m_end;

	private int m_gj_num;

	private int m_gj_total_num;

	private int m_get_item_id;

	private int m_get_total_num;

	/// <summary>
	/// Date of the last successful history fetch; it starts as DateTime's default value, so the
	/// first createConnects call with a current date passes the day check.
	/// </summary>
	private static DateTime connect_time;

	public IRes_Object m_title_base = new IRes_Object(new Vector3(-720f, 5f, 0f), new Vector3(1f, 1f, 1f), 0f);

	public IRes_Object m_frame_base = new IRes_Object(new Vector3(720f, 90f, 0f), new Vector3(1f, 1f, 1f), 0f);

	public IRes_Object m_ok_base = new IRes_Object(new Vector3(320f, 960f, 0f), new Vector3(1f, 1f, 1f), 0f);

	public IRes_AnimeObject m_ok_anim = new IRes_AnimeObject(new Vector3(0f, 0f, 0f), new Vector3(1f, 1f, 1f), 0f, "menu/data/anim/gj_log.bytes", new Color(1f, 1f, 1f, 1f), 4, 1f, true);

	public IRes_AnimeObject m_rem_anim = new IRes_AnimeObject(new Vector3(465f, 21f, 0f), new Vector3(1f, 1f, 1f), 0f, "menu/data/anim/gj_log.bytes", new Color(1f, 1f, 1f, 1f), 1, 1f, true);

	public IRes_AnimeObject m_title_anim = new IRes_AnimeObject(new Vector3(0f, 0f, 0f), new Vector3(1f, 1f, 1f), 0f, "menu/data/anim/gj_log.bytes", new Color(1f, 1f, 1f, 1f), 0, 1f, true);

	public IRes_UnityTouchState m_ok_touch = new IRes_UnityTouchState(new Vector3(0f, 0f, 0f), new Vector3(1f, 1f, 1f), 0f, new Vector2(45f, 20f), -1, new Vector2[4]
	{
		new Vector2(0f, 0f),
		new Vector2(90f, 0f),
		new Vector2(90f, 40f),
		new Vector2(0f, 40f)
	});

	public bool m_ok_effect_flag;

	public IRes_AnimeObject m_ok_effect = new IRes_AnimeObject(new Vector3(0f, 0f, 0f), new Vector3(1f, 1f, 1f), 0f, "menu/data/anim/gj_log.bytes", new Color(1f, 1f, 1f, 1f), 5, 1f, true);

	public ThumbnailObject m_thumbnail_obj = new ThumbnailObject();

	public List<IRes_TextObject> m_text_obj = new List<IRes_TextObject>();

	public List<OneObject> m_user_data = new List<OneObject>();

	public IResWindowFrame m_data_frame = new IResWindowFrame();

	public IRes_TransAnimeObject m_title_move;

	public IRes_TransAnimeObject m_frame_move;

	public IRes_TransAnimeObject m_ok_move;

	/// <summary>
	/// Shared history response. The success callback sets it when the response flag is non-zero and
	/// clears it when the flag is zero. createObject also clears it when the count is not positive,
	/// and main clears it when a popup closes.
	/// </summary>
	public static PrilaLio.GameConnectProt.gj_history_R history;

	public static GoodJobHistoryObject createObject()
	{
		// Returns null when there is no history or its count is zero or less, clearing the latter
		// so it is not checked again.
		if (history == null)
		{
			return null;
		}
		if (history.num <= 0)
		{
			history = null;
			return null;
		}
		GoodJobHistoryObject goodJobHistoryObject = new GoodJobHistoryObject();
		Vector3 pos = new Vector3(0f, 0f, 0f);
		goodJobHistoryObject.m_gj_num = history.num;
		goodJobHistoryObject.m_gj_total_num = history.gj_total_num;
		goodJobHistoryObject.m_get_item_id = history.appli_item_id;
		goodJobHistoryObject.m_get_total_num = history.appli_item_num;
		// Sorts indices rather than the response array: most good jobs first, then most items,
		// then the latest login time, with convertTime parsing each login time during every
		// comparison.
		List<int> list = new List<int>();
		for (int i = 0; i < history.gj_user_data_array.Length; i++)
		{
			list.Add(i);
		}
		list.Sort((int a, int b) => (history.gj_user_data_array[b].gj_num != history.gj_user_data_array[a].gj_num) ? (history.gj_user_data_array[b].gj_num - history.gj_user_data_array[a].gj_num) : ((history.gj_user_data_array[b].get_item_num != history.gj_user_data_array[a].get_item_num) ? (history.gj_user_data_array[b].get_item_num - history.gj_user_data_array[a].get_item_num) : convertTime(history.gj_user_data_array[b].login_time).CompareTo(convertTime(history.gj_user_data_array[a].login_time))));
		for (int j = 0; j < history.gj_user_data_array.Length; j++)
		{
			// Three cards per row, 234 px apart, in rows 97 px high; for j = 4 the card sits at x
			// 236, y 97.
			pos.x = 2 + j % 3 * 234;
			pos.y = j / 3 * 97;
			goodJobHistoryObject.m_user_data.Add(OneObject.createObject(history.gj_user_data_array[list[j]], pos));
		}
		// init runs first because it sets HeightMax to 305; this line then overrides it. With 7
		// entries the last card's y is 194, so HeightMax becomes 291, and an empty array leaves it
		// at 97.
		goodJobHistoryObject.init();
		goodJobHistoryObject.m_data_frame.HeightMax = pos.y + 97f;
		return goodJobHistoryObject;
	}

	/// <summary>
	/// Sets up three slides keyed at times 0 and 5: the title from x -720 to 0, the list frame from
	/// x 720 to 5, and the OK button from y 960 to 415. It also builds the title texts and the list
	/// frame.
	/// </summary>
	public void init()
	{
		m_title_move = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal, 1f, m_title_base, 0, new float[2] { 0f, 5f }, new UnityEngine.Vector3[2]
		{
			new UnityEngine.Vector3(-720f, 5f, 0f),
			new UnityEngine.Vector3(0f, 5f, 0f)
		});
		m_title_move.mode = 0;
		m_title_move.end = false;
		m_frame_move = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal, 1f, m_frame_base, 0, new float[2] { 0f, 5f }, new UnityEngine.Vector3[2]
		{
			new UnityEngine.Vector3(720f, 90f, 0f),
			new UnityEngine.Vector3(5f, 90f, 0f)
		});
		m_frame_move.mode = 0;
		m_frame_move.end = false;
		m_ok_move = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal, 1f, m_ok_base, 0, new float[2] { 0f, 5f }, new UnityEngine.Vector3[2]
		{
			new UnityEngine.Vector3(320f, 960f, 0f),
			new UnityEngine.Vector3(320f, 415f, 0f)
		});
		m_ok_move.mode = 0;
		m_ok_move.end = false;
		m_end = false;
		// The frame's content is this object's listMain and listDraw, which update and draw every
		// card.
		m_data_frame.addObject(new IResCallBackObject(listMain, listDraw));
		m_data_frame.m_pos = new Vector3(720f, 90f, 0f);
		m_data_frame.WidthMax = 700f;
		m_data_frame.HeightMax = 305f;
		m_data_frame.Width = 700f;
		m_data_frame.Height = 305f;
		m_data_frame.drawScrollBerWidth = false;
		m_data_frame.drawScrollBerHeight = true;
		m_data_frame.m_frameColor = new Color(1f, 1f, 1f, 0f);
		m_thumbnail_obj = ThumbnailObject.createObject(GameParameter.createSpecialThumbnailPath(1L));
		// This thumbnail has no root, so main repositions it each frame from the title base.
		m_thumbnail_obj.m_pos = new Vector2(m_title_base.pos.x + 555f, m_title_base.pos.y + 25f);
		m_thumbnail_obj.setImageSize(50f, 50f);
		m_text_obj.Add(new IRes_TextObject(new Vector3(610f, 41f, 0f), new Vector3(1f, 1f, 1f), 0f, "×", new Color(1f, 1f, 1f, 1f), new Vector2(10f, 10f), TextAnchor.UpperLeft));
		float stringSafeSize_Width = IRes2DManager.getStringSafeSize_Width(m_get_total_num.ToString(), 10f, 50f);
		m_text_obj.Add(new IRes_TextObject(new Vector3(635f, 41f, 0f), new Vector3(1f, 1f, 1f), 0f, m_get_total_num.ToString(), new Color(1f, 1f, 0f, 1f), new Vector2(stringSafeSize_Width, 10f), TextAnchor.UpperLeft));
		m_text_obj.Add(new IRes_TextObject(new Vector3(700f, 0f, 0f), new Vector3(1f, 1f, 1f), 0f, "回 GJされました！", new Color(1f, 1f, 1f, 1f), new Vector2(9f, 9f), TextAnchor.UpperRight));
		m_text_obj.Add(new IRes_TextObject(new Vector3(535f, 0f, 0f), new Vector3(1f, 1f, 1f), 0f, m_gj_total_num.ToString(), new Color(1f, 1f, 0f, 1f), new Vector2(9f, 9f), TextAnchor.UpperRight));
		// These two labels move 10 px left per digit of the total: with a total of 25 the label
		// sits at x 515 and the count at x 455.
		m_text_obj.Add(new IRes_TextObject(new Vector3(535 - 10 * m_gj_total_num.ToString().Length, 0f, 0f), new Vector3(1f, 1f, 1f), 0f, "人から", new Color(1f, 1f, 1f, 1f), new Vector2(9f, 9f), TextAnchor.UpperRight));
		m_text_obj.Add(new IRes_TextObject(new Vector3(475 - 10 * m_gj_total_num.ToString().Length, 0f, 0f), new Vector3(1f, 1f, 1f), 0f, m_gj_num.ToString(), new Color(1f, 1f, 0f, 1f), new Vector2(9f, 9f), TextAnchor.UpperRight));
		// Root links make the OK parts follow m_ok_base and the title parts follow m_title_base as
		// their slides move them.
		m_ok_anim.root = m_ok_base;
		m_rem_anim.root = m_title_base;
		m_title_anim.root = m_title_base;
		m_ok_touch.root = m_ok_anim;
		m_ok_effect.root = m_ok_anim;
		for (int i = 0; i < m_text_obj.Count; i++)
		{
			m_text_obj[i].root = m_title_base;
		}
	}

	public void main(IResInput input)
	{
		m_title_move.update();
		m_frame_move.update();
		m_ok_move.update();
		m_thumbnail_obj.m_pos = new Vector2(m_title_base.getPos().x + 555f, m_title_base.pos.y + 25f);
		// Phase 0 waits for all three slide-ins. Phase 1 animates and waits for a touch-up on the
		// 90 by 40 OK area. Phase 2 plays the OK effect. Phase 3 waits for the slides restarted in
		// mode 1 and then ends.
		switch (m_mode)
		{
		case 0:
			if (m_title_move.isEnd() && m_frame_move.isEnd() && m_ok_move.isEnd())
			{
				m_mode = 1;
			}
			break;
		case 1:
			m_ok_anim.main();
			m_rem_anim.main();
			m_title_anim.main();
			for (int j = 0; j < m_text_obj.Count; j++)
			{
				m_text_obj[j].main();
			}
			if (m_ok_touch.isTouchUp(input))
			{
				// Plays sound effect 4 and turns on drawing of the OK effect from now on.
				IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4));
				m_ok_effect_flag = true;
				m_mode = 2;
			}
			break;
		case 2:
			m_ok_effect.main();
			if (m_ok_effect.isEnd())
			{
				m_frame_move.mode = 1;
				m_frame_move.end = false;
				m_title_move.mode = 1;
				m_title_move.end = false;
				m_ok_move.mode = 1;
				m_ok_move.end = false;
				m_mode = 3;
			}
			break;
		case 3:
			{
				if (!m_frame_move.isEnd() || !m_title_move.isEnd() || !m_ok_move.isEnd())
				{
					break;
				}
				m_end = true;
				// Clearing the static history stops createObject from rebuilding this popup and
				// lets createConnects fetch again on a later day.
				history = null;
				break;
			}
		}
		// The list frame runs in every phase, so cards keep animating and scrolling while the
		// slides move.
		m_data_frame.main(input);
	}

	public void draw()
	{
		m_ok_anim.draw();
		m_rem_anim.draw();
		m_title_anim.draw();
		m_thumbnail_obj.draw();
		for (int i = 0; i < m_text_obj.Count; i++)
		{
			m_text_obj[i].draw();
		}
		m_data_frame.draw();
		if (m_ok_effect_flag)
		{
			m_ok_effect.draw();
		}
	}

	public bool isEnd()
	{
		return m_end;
	}

	public int listMain(IResInput input)
	{
		// The frame has no root, so its position is copied from m_frame_base each time it runs.
		m_data_frame.m_pos = new Vector3(m_frame_base.getPos().x, m_frame_base.getPos().y, m_frame_base.getPos().z);
		for (int i = 0; i < m_user_data.Count; i++)
		{
			m_user_data[i].main(input);
		}
		return 0;
	}

	public void listDraw(Vector3 scroll)
	{
		for (int i = 0; i < m_user_data.Count; i++)
		{
			m_user_data[i].draw();
		}
	}

	/// <summary>
	/// Parses a 10-character yyMMddHHmm string, adding 2000 to the two-digit year. Null and strings
	/// of any other length fall back to fixed midnight values in the year 2000, the null one being
	/// the earlier. Non-digit characters make int.Parse throw.
	/// </summary>
	public static DateTime convertTime(string time = null)
	{
		if (time == null)
		{
			time = "0001010000";
		}
		else if (time.Length != 10)
		{
			time = "0012310000";
		}
		return new DateTime(int.Parse(time.Substring(0, 2)) + 2000, int.Parse(time.Substring(2, 2)), int.Parse(time.Substring(4, 2)), int.Parse(time.Substring(6, 2)), int.Parse(time.Substring(8, 2)), 0);
	}

	public static NetworkThreadObject[] createConnects(DateTime time)
	{
		// A fetch is offered only when the date differs from the last successful fetch and no
		// history is held; otherwise null is returned.
		if (time.Day != connect_time.Day || time.Month != connect_time.Month || time.Year != connect_time.Year)
		{
			if (history == null)
			{
				// The ticket request comes before the history request, whose query sends the
				// ticket ID.
				return new NetworkThreadObject[2]
				{
					LocalSaveData.createGetTicketThread(MenuScene.m_instance, false, null, false, string.Empty),
					createGoodJobHistoryThread(time)
				};
			}
		}
		return null;
	}

	public static NetworkThreadObject createGoodJobHistoryThread(DateTime time)
	{
		return new NetworkThreadObject(() => new PrilaLio.GameConnectProt.gj_history_Q
		{
			user_id = LocalSaveData.getUserID(),
			ticket_id = LocalSaveData.getTicketID()
		}, MenuScene.m_instance.createSuccessCall(delegate(GssProtocolBase r)
		{
			LocalSaveData.deleteTicketID();
			PrilaLio.GameConnectProt.gj_history_R gj_history_R = (PrilaLio.GameConnectProt.gj_history_R)r;
			// The date is recorded only on success, so a failed fetch is offered again by the next
			// createConnects call on the same day.
			connect_time = time;
			if (gj_history_R.flag != 0)
			{
				history = gj_history_R;
			}
			else
			{
				history = null;
			}
		}), MenuScene.m_instance.createErrorCall(delegate
		{
			// The ticket is discarded on failure as well as on success.
			LocalSaveData.deleteTicketID();
		}), false, 200, 0, true, string.Empty);
	}
}
