/*
 * Builds and runs a vertically scrolling list of quest rows inside a window frame, plus a button
 * that flips the row order. setup or a createObject factory fills the rows from stage data, lays
 * them out, stores the content height and then calls init, which builds the frame and registers
 * frame_main and frame_draw so the frame drives each row's update and drawing. main runs each
 * frame before draw; it blocks input while any row is waiting or wants a scene change, and plays
 * the order-toggle effect, whose end flips LocalSaveData.m_quest_sort, saves it and re-lays the
 * rows. Callers poll isWaitInput, isNextScene and isGoEnd and hand server data to nextScene.
 */
using UnityEngine;
using IRes;
using IRes.Math;
using System.Collections.Generic;
using static PrilaLio.GameConnectProt;
using Vector3 = IRes.Math.Vector3;
using Vector2 = UnityEngine.Vector2;

/**
クエスト一覧クラス
*/
public class QuestList
{
	/// <summary>
	/// Effect played once after the order button is tapped; main re-sorts the rows only when it
	/// reaches its end, and draw shows it only while up_down_flag is set.
	/// </summary>
	public IRes_AnimeObject up_down_button_effect = new IRes_AnimeObject(new Vector3(0, 0, 0), new Vector3(1.0f, 1.0f, 1), 0.0f,
			"menu/data/anim/quest3.bytes", new Color(1.0f, 1.0f, 1.0f, 1.0f), 85,
			GameParameter.button_effect_speed,
			true);


	/**
	アイテム一覧
	*/
	private List<QuestOneObject> list = new List<QuestOneObject>();
	private List<PrilaLio.GameConnectProt.stage_info_base_param> m_param;

	/// <summary>
	/// Scroll window created by init; the rows are not drawn by draw directly but through the
	/// callbacks registered on it.
	/// </summary>
	private IResWindowFrame frame;

	/// <summary>
	/// Order button graphic; init and the toggle switch it to sequence 83 when m_quest_sort is 0
	/// and to 84 otherwise.
	/// </summary>
	public IRes_AnimeObject down_button_number2 = new IRes_AnimeObject(new Vector3(130, 410, 0), new Vector3(1.0f, 1.0f, 1), 0.0f,
		"menu/data/anim/quest3.bytes", new Color(1.0f, 1.0f, 1.0f, 1.0f), 83,
		1.0f,
		true);
	public IRes_UnityTouchState down_button_touchState = new IRes_UnityTouchState(new Vector3(130, 410, 0), new Vector3(1, 1, 1), 0,
				new Vector2(55, 18), -1, new Vector2[] { new Vector2(0, 0), new Vector2(110, 0), new Vector2(110, 36), new Vector2(0, 36) });
	/// <summary>
	/// Set by a tap on the order button and cleared when the effect ends; while it is set, further
	/// taps are not checked.
	/// </summary>
	public bool up_down_flag = false;

	/// <summary>
	/// Window position, copied into the frame on every main, so a change takes effect on the next
	/// frame.
	/// </summary>
	public Vector3 pos = new Vector3(720.0f,90.0f,0.0f);
	/// <summary>
	/// Order button position, copied to both the button graphic and its touch area on every main.
	/// </summary>
	public Vector3 pos2 = new Vector3(0.0f, 720.0f, 0.0f);

	//高さ
	private float m_height;

		/**
		初期化
		*/
	public void init()
	{
		frame = new IResWindowFrame();
		// Visible area is 470 by 380 and the content height is m_height, so setup or createObject
		// must set it before init runs.
		frame.setWindowSize(470.0f, 380.0f, 470.0f,m_height);
		frame.drawBackSprite = false;
		frame.drawScrollBerWidth = false;
		frame.drawScrollBerHeight = !(frame.HeightMax == frame.Height); //Spriteの幅が減るので調整されるのを防ぐ
		frame.addObject(new IResCallBackObject(frame_main, frame_draw));
		frame.m_pos = pos;
		if (LocalSaveData.m_quest_sort == 0)
		{
			//写真が切り替わる
			down_button_number2.anim.ChangeSeq(83);
		}
		else
		{
			//写真が切り替わる
			down_button_number2.anim.ChangeSeq(84);
		}
	}
	/**
	メイン
	*/
	public void main(IResInput input)
	{
		frame.m_pos = pos;
		// Any row waiting for input or about to change scene freezes the list: the frame and the
		// order button then receive an empty IResInput instead of the real one.
		bool wait_flag = false;
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i].isWait())
			{
				wait_flag = true;
				break;
			}
		}
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i].isNextScene())
			{
				wait_flag = true;
				break;
			}
		}
		frame.main(wait_flag ? new IResInput() : input);
		if (wait_flag)
		{
			input = new IResInput();
		}

		down_button_number2.pos = pos2;
		down_button_touchState.pos = pos2;

		down_button_number2.main((IResInput)null);
		if (up_down_flag)
		{
			up_down_button_effect.main((IResInput)null);

			// The order flip happens only once the effect finishes, so the rows keep their old
			// layout while it plays.
			if (up_down_button_effect.isEnd())
			{
				up_down_button_effect.reset();
				wait_flag = false;
                LocalSaveData.m_quest_sort = LocalSaveData.m_quest_sort == 0 ? (byte)1 : (byte)0;
				LocalSaveData.save_file();//保存
				//アイテム整理
				float offset = 0.0f;
				// Re-layout sets each row's y absolutely from a running offset, each row taking 60
				// plus its getAddOffset. With add offsets 0, 20, 0 for rows 0..2, order 0 gives y
				// = 0, 60, 140; order 1 walks from the last row, giving row 2 y 0, row 1 y 60 and
				// row 0 y 140.
				if (LocalSaveData.m_quest_sort == 0)
				{
					//写真が切り替わる
					down_button_number2.anim.ChangeSeq(83);
					//メイン上ならリストも整列させる
					for (int i = 0; i < list.Count; i++)
					{
						//動かす量計算してセット
						list[i].QuestObject.pos.y = offset;
						offset += 60.0f + list[i].getAddOffset();
					}
				}
				else
				{
					//写真が切り替わる
					down_button_number2.anim.ChangeSeq(84);
					//メイン下ならリストも整列させる
					for (int i = list.Count - 1; i >= 0; i--)
					{
						//動かす量計算してセット
						list[i].QuestObject.pos.y = offset;
						offset += 60.0f + list[i].getAddOffset();
					}
				}
				up_down_flag = false;
			}
		}
		else
		{
			//ボタン本体
			if (!up_down_flag)
			{
				// The effect is moved onto the button so it plays over it.
				if (down_button_touchState.isTouchUp(input))
				{
					global::IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
					wait_flag = true;
					up_down_flag = true;
					up_down_button_effect.pos = down_button_touchState.pos;
				}
			}
		}
	}
	/**
	描画
	*/
	public void draw()
	{
		// Frame first, so the button and the effect draw over the rows.
		frame.draw();
		down_button_number2.draw();

		if (up_down_flag)
		{
			up_down_button_effect.draw();
		}
	}
	//フレーム用メイン
	private int frame_main(IResInput input)
	{
		// Called by the frame with the input that main passed to it; the return value is always 0.
		for (int i = 0; i < list.Count; i++)
		{
			list[i].main(input);
		}
		return 0;
	}
	//フレーム用描画
	private void frame_draw(IRes.Math.Vector3 scroll)
	{
		for (int i = 0; i < list.Count; i++)
		{
			// The scroll argument is not used; every row is drawn with 0.
			list[i].draw(0);
		}
	}

	/**
	列の中に入力待ち状態のやつがあるか
	*/
	public bool isWaitInput()
	{
		// True as soon as any row reports isWait; false for an empty list.
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i].isWait())
			{
				return true;
			}
		}
		return false;
	}
	/**
	列の中に遷移しなければいけないやつがあるか
	*/
	public bool isNextScene()
	{
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i].isNextScene())
			{
				return true;
			}
		}
		return false;
	}
	/**
	ゲーム終了状態か
	*/
	public bool isGoEnd()
	{
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i].isGoEnd())
			{
				return true;
			}
		}
		return false;
	}
	/**
	シーン遷移
	*/
	public void nextScene(PrilaLio.GameConnectProt.get_quest_player_num_R p)
	{
		// Only the first row reporting isNextScene receives p; any later flagged rows are left
		// untouched.
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i].isNextScene())
			{
				list[i].nextScene(p);
				return;
			}
		}
	}
		/**
		ステージ情報からアイテム生成。
		*/
	public void setup(PrilaLio.GameConnectProt.stage_info_base_param[] param, bool[] clear,bool[] news,bool[] open,string[] str, bool[] hard_clear)
	{
		m_param = new List<PrilaLio.GameConnectProt.stage_info_base_param>();
		list.Clear();
		//要素生成
		float m_offset=0.0f;
		// Each stage is cloned before use and every parallel array is read at index i, so clear,
		// news, open, str and hard_clear must be at least param.Length long. The row number is the
		// numeric id modulo 1000, e.g. "63012" gives 12.
		for (int i = 0; i < param.Length; i++)
		{
			PrilaLio.GameConnectProt.stage_info_base_param p = param[i].Clone();
			list.Add(QuestOneObject.createObject(p.name, int.Parse(p.id) % 1000, clear[i], news[i],open[i],str[i],p.en, p, hard_clear[i],false));
		}
		// Rows get 60 added to x and the running offset added to their existing y; order 1 starts
		// the stack from the last stage.
		if (LocalSaveData.m_quest_sort == 0)
		{
			for (int i = 0; i < param.Length; i++)
			{
				list[i].QuestObject.pos.x += 60;
				list[i].QuestObject.pos.y += m_offset;
				m_offset += 60.0f + list[i].getAddOffset();
			}
		}
		else
		{
			for (int i = param.Length - 1; i >= 0; i--)
			{
				list[i].QuestObject.pos.x += 60;
				list[i].QuestObject.pos.y += m_offset;
				m_offset += 60.0f + list[i].getAddOffset();
			}
		}

		//高さを計算しておく
		m_height = m_offset + 60.0f;

		// m_height is the stacked height plus 60, e.g. add offsets 0, 20, 0 give 200 + 60 = 260;
		// init then builds a new frame sized to it.
		init();
	}
	/**
	ステージ情報からアイテム生成。
	*/
	public static QuestList createObject(PrilaLio.GameConnectProt.stage_info_base_param[] param,
											bool[] clear,bool[] news,bool[] open,string[] str,bool[] hard_clear)
	{
		QuestList mPuestList = new QuestList();
		mPuestList.m_param = new List<PrilaLio.GameConnectProt.stage_info_base_param>();
		//要素生成
		for (int i = 0; i < param.Length; i++)
		{
			PrilaLio.GameConnectProt.stage_info_base_param p = param[i].Clone();
			mPuestList.list.Add(QuestOneObject.createObject(p.name, int.Parse(p.id) % 1000, clear[i], news[i],open[i],str[i],p.en, p, hard_clear[i],false));
		}
		// Both branches add i * 40 by list index, so this layout comes out the same in either sort
		// order.
		if (LocalSaveData.m_quest_sort == 0)
		{
			for (int i = 0; i < param.Length; i++)
			{
				mPuestList.list[i].QuestObject.pos.x += 65;
				// This factory uses a fixed 40 step and a 65 margin instead of per-row heights,
				// and m_height follows the same step before init.
				mPuestList.list[i].QuestObject.pos.y += i * 40;
			}
		}
		else
		{
			for (int i = param.Length - 1; i >= 0; i--)
			{
				mPuestList.list[i].QuestObject.pos.x += 65;
				mPuestList.list[i].QuestObject.pos.y += i * 40;
			}
		}

		// For 20 stages this gives 20 * 40 + 60 = 860.
		mPuestList.m_height = param.Length * 40 + 60.0f;
		mPuestList.init();
		return mPuestList;
	}
	/**
	クエストから作る
	*/
	public static QuestList createObject()
	{
		PrilaLio.GameConnectProt.stage_info_base_param[] param = new PrilaLio.GameConnectProt.stage_info_base_param[]
		{
			new PrilaLio.GameConnectProt.stage_info_base_param(),
			new PrilaLio.GameConnectProt.stage_info_base_param(),
			new PrilaLio.GameConnectProt.stage_info_base_param(),
			new PrilaLio.GameConnectProt.stage_info_base_param(),
			new PrilaLio.GameConnectProt.stage_info_base_param(),
			new PrilaLio.GameConnectProt.stage_info_base_param(),
			new PrilaLio.GameConnectProt.stage_info_base_param(),
			new PrilaLio.GameConnectProt.stage_info_base_param(),
			new PrilaLio.GameConnectProt.stage_info_base_param(),
			new PrilaLio.GameConnectProt.stage_info_base_param(),
			new PrilaLio.GameConnectProt.stage_info_base_param(),
			new PrilaLio.GameConnectProt.stage_info_base_param(),
			new PrilaLio.GameConnectProt.stage_info_base_param(),
			new PrilaLio.GameConnectProt.stage_info_base_param(),
			new PrilaLio.GameConnectProt.stage_info_base_param(),
			new PrilaLio.GameConnectProt.stage_info_base_param(),
			new PrilaLio.GameConnectProt.stage_info_base_param(),
			new PrilaLio.GameConnectProt.stage_info_base_param(),
			new PrilaLio.GameConnectProt.stage_info_base_param(),
			new PrilaLio.GameConnectProt.stage_info_base_param()
		};

		// Test data: ids are "990" plus a two-digit index, e.g. i = 7 gives "99007" and row number
		// 7; every stage is cleared and open, none is new or hard-cleared, and the str entries
		// stay null.
		for (int i = 0; i < param.Length; i++)
		{
			param[i].name = "ステージ名：" + i;
			param[i].id = "990" + string.Format("{0:00}", i);
		}

		int max = param.Length;
		bool[] clear = new bool[max];
		bool[] news = new bool[max];
		bool[] open = new bool[max];
		string[] str = new string[max];
		bool[] hard_clear = new bool[max];
		for (int i = 0; i < max; i++)
		{
			clear[i] = true;
			news[i] = false;
			open[i] = true;
			hard_clear[i] = false;
		}

		return createObject(param, clear,news,open,str, hard_clear);
	}
	/**
	クエストオブジェクトを取得
	*/
	public QuestOneObject getQuestInfo(string id)
	{
		for (int i = 0; i < list.Count; i++)
		{
			// Matches on the row's quest id string and returns the first match, or null when none
			// matches.
			if (list[i].quest.id == id)
			{
				return list[i];
			}
		}

		return null;
	}
	/**
	クエストオブジェクトの表示位置をを設定
	*/
	public void setQuestOffset(string id)
	{
		float ofs = 0;
		// Sums 60 plus getAddOffset for every row before the match, in list index order; if no row
		// matches, the sum covers every row. The result goes through CLAMP with 0 and the
		// scrollable range HeightMax - Height before becoming the vertical scroll.
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i].quest.id == id)
			{
				break;
			}
			ofs += 60.0f + list[i].getAddOffset();
		}

		this.frame.m_scroll.y = IRes.Math.Common.CLAMP(frame.HeightMax - frame.Height, 0, ofs);
	}
}
