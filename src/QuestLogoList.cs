/*
 * Shows quest logos in a horizontally scrolling strip and tracks which quest group is selected.
 * createObject builds the logos, padding the strip with copies of the last four and first four ids
 * when there are more than four, then init builds the frame, selects a starting logo and sets up
 * the EN_GP drawer. The frame calls frame_main and frame_draw for the logos, and a tapped logo
 * becomes selected along with every copy sharing its m_id. indexSearch, setSelect and
 * getSellectIndex work in m_id group numbers, which are ids divided by 1000.
 */
using UnityEngine;
using IRes;
using IRes.Math;
using System.Collections.Generic;
using static PrilaLio.GameConnectProt;
using Vector3 = IRes.Math.Vector3;

/**
クエストロゴ一覧クラス
*/
public class QuestLogoList
{
	/**
	アイテム一覧
	*/
	private List<QuestLogoObject> list = new List<QuestLogoObject>();
	
	private IResWindowFrame frame;

	public Vector3 pos = new Vector3(0, -100, 0);
	private QuestDetailsObject.EN_GP_Drawer en_drawer;

	public int indexSearch(string id)
	{
		for (int i = 0; i < list.Count; i++)
		{
			// Compares against the id divided by 1000, e.g. "63012" gives 63; returns the first
			// list index found, which in a padded strip may be one of the leading copies.
			if (list[i].m_id == int.Parse(id) / 1000)
			{
				return i;
			}
		}

		return -1;
	}

	public void setSelect(int index)
	{
		for (int i = 0; i < list.Count; i++)
		{
			list[i].setSelect(false);
		}
		// index is a group number, not a list index, and every entry with it is selected. ofs
		// becomes the last match strictly between 3 and Count - 3, staying 0 if there is none, and
		// the scroll puts that logo's x half a window width from the left edge, passed through
		// CLAMP with 0 and WidthMax - Width.
		int ofs = 0;
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i].m_id == index)
			{
				list[i].setSelect(true);
				if (i > 3 && i < list.Count - 3)
				{
					ofs = i;
				}
			}
		}

		this.frame.m_scroll.x = IRes.Math.Common.CLAMP(frame.WidthMax - frame.Width,0, list[ofs].QuestLogo.pos.x - frame.Width * 0.5f);
	}

	/**
	初期化
	*/
	public void init()
	{
		frame = new IResWindowFrame();
		// Content width is 106 per entry in a 455 by 70 window; the starting scroll of 420 lands
		// near slot 4, the first id's own entry at x 425.
		frame.setWindowSize(455.0f,70.0f, list.Count * 106,70.0f);
		frame.m_scroll.x = 420.0f;
        frame.drawBackSprite = false;
        frame.drawScrollBerHeight = false;
        frame.drawScrollBerWidth = false;
		frame.addObject(new IResCallBackObject(frame_main, frame_draw));
		// More than four entries only occur when the strip is padded, so list[4] is ids[0]'s own
		// entry.
		if (list.Count > 4)
		{
			list[4].setSelect(true);
		}
		else
		{
			list[0].setSelect(true);
		}
        frame.m_pos = pos;

		en_drawer = new QuestDetailsObject.EN_GP_Drawer();
		en_drawer.init();
		en_drawer.EN_GP.pos.@set(470.0f, -50.0f, 0.0f);
    }
	/**
	メイン
	*/
	public void main(IResInput input)
	{
        frame.m_pos = pos;
		en_drawer.EN_GP.pos.@set(470.0f + pos.x, 3.0f + pos.y, 0.0f);
		en_drawer.main(input);
		// Passes 420, the same value as the starting scroll, and the content width minus 420.
		frame.main_loop(input, 420.0f, list.Count * 106 - 420);
	}
	/**
	描画
	*/
	public void draw()
	{
		frame.draw();
		en_drawer.draw();
	}

	private int frame_main(IResInput input)
	{
		// y holds the touch x minus the horizontal scroll; beyond 550 the logos get an empty input
		// and ignore that touch.
		float y = input.getTouchPos().x - frame.m_scroll.x;
		if (y > 550)
		{
			input = new IResInput();
		}

		for (int i = 0; i < list.Count; i++)
		{
			// On a tap, every entry with the tapped m_id is selected so its padding copies light
			// up too; returning right away leaves later logos without a main call for this frame.
			if (list[i].main(input) == 1)
			{
				//選択クリア
				for (int j = 0; j < list.Count; j++)
				{
					list[j].setSelect(false);
				}
				list[i].setSelect(true);
				for (int j = 0; j < list.Count; j++)
				{
					if (list[i].m_id == list[j].m_id)
					{
						list[j].setSelect(true);
					}
				}
				return 0;
			}
		}
		return 0;
	}
	private void frame_draw(IRes.Math.Vector3 scroll)
	{
		for (int i = 0; i < list.Count; i++)
		{
			list[i].draw();
		}
	}
	

	/**
	クエストから作る
	*/
	public static QuestLogoList createObject(params int[] ids)
	{
		QuestLogoList mPuestList = new QuestLogoList();
		
		// With more than four ids the strip is ids[n-4..n-1], then all ids, then ids[0..3], each
		// slot at x = 5 + slot * 105. Six ids give 14 slots, with the trailing copy of ids[0] at
		// slot 10, x 1055. With four or fewer no copies are added, but the ids still start at slot
		// 4.
		bool flag = ids.Length > 4 ? false : true;
		int count = 0;
		if (!flag)
		{
			mPuestList.list.Add(QuestLogoObject.createObject(ids[ ids.Length - 4 ]));
			mPuestList.list[mPuestList.list.Count - 1].setPos(5 + count * 105, 5);
			count++;
			mPuestList.list.Add(QuestLogoObject.createObject(ids[ ids.Length - 3 ]));
			mPuestList.list[mPuestList.list.Count - 1].setPos(5 + count * 105, 5);
			count++;
			mPuestList.list.Add(QuestLogoObject.createObject(ids[ ids.Length - 2 ]));
			mPuestList.list[mPuestList.list.Count - 1].setPos(5 + count * 105, 5);
			count++;
			mPuestList.list.Add(QuestLogoObject.createObject(ids[ ids.Length - 1 ]));
			mPuestList.list[mPuestList.list.Count - 1].setPos(5 + count * 105, 5);
			count++;
		}

		for (int i = 0; i < ids.Length; i++)
		{
			mPuestList.list.Add(QuestLogoObject.createObject(ids[i]));
			mPuestList.list[mPuestList.list.Count - 1].setPos(5 + (i + 4) * 105, 5);
		}

		if (!flag)
		{
			count = mPuestList.list.Count;
			mPuestList.list.Add(QuestLogoObject.createObject(ids[0]));
			mPuestList.list[mPuestList.list.Count - 1].setPos(5 + count * 105, 5);
			count++;
			mPuestList.list.Add(QuestLogoObject.createObject(ids[1]));
			mPuestList.list[mPuestList.list.Count - 1].setPos(5 + count * 105, 5);
			count++;
			mPuestList.list.Add(QuestLogoObject.createObject(ids[2]));
			mPuestList.list[mPuestList.list.Count - 1].setPos(5 + count * 105, 5);
			count++;
			mPuestList.list.Add(QuestLogoObject.createObject(ids[3]));
			mPuestList.list[mPuestList.list.Count - 1].setPos(5 + count * 105, 5);
			count++;
		}

		mPuestList.init();
		return mPuestList;
	}

	public int getSellectIndex()
	{
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i].getSellect())
			{
				// Returns the group number of the first selected entry, not its list index, or -1
				// when none is selected.
				return list[i].m_id;
			}
		}

		return -1;
	}
}
