/*
 * Drives a card strengthening list screen for units, characters, ships and option parts. init
 * loads owned cards into base lists; SortManager narrows them by the static series number and
 * sorts them; pageReset turns the result into one thumbnail per storage slot, with icons, dimming
 * and button states. Each call to main first waits out a button-press animation and runs its
 * pending action, otherwise it runs the m_main delegate, which steps mainFunc's dni state and lets
 * the scroll frame call listMain for taps. m_cardType 0 picks a base card through a detail view;
 * m_cardType 1 toggles material cards in m_selectCardList, whose first entry is the base card.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Extends StrengthenList with its own sort, series and filter state; the inherited lists
/// m_unitList, m_charaList, m_shipList, m_opList and m_thumbnailObj are rebuilt here.
/// </summary>
public class StrengthenList2 : StrengthenList
{
	/// <summary>
	/// Parameterless callback type used for the swappable main and draw handlers.
	/// </summary>
	public delegate void CallMain();

	/// <summary>
	/// Base offset for thumbnails; pageReset adds its y and z to every thumbnail position, and
	/// drawFunc adds its x to the selection count text.
	/// </summary>
	public Vector3 m_pos = new Vector3(0f, 0f, 0f);

	/// <summary>
	/// Set when the screen has finished: after materials are confirmed, after a base card is
	/// decided, or when a tutorial detail view closes after a decision.
	/// </summary>
	public bool m_isEnd;

	/// <summary>
	/// Set by the tutorial detail view's decide callback; mainFunc state 10 turns it into m_isEnd
	/// only once the detail view reports it has ended, so the view closes first.
	/// </summary>
	public bool m_idEndWait;

	/// <summary>
	/// Pending action run when the press animation finishes: 1 opens the sort/filter overlay, 2
	/// confirms materials, 0 means none.
	/// </summary>
	public int m_mode2;

	/// <summary>
	/// Handler called by main; while null, main does nothing beyond storing the input.
	/// </summary>
	public CallMain m_main;

	/// <summary>
	/// Set to drawFunc by init; draw does nothing until then.
	/// </summary>
	public CallMain m_draw;

	/// <summary>
	/// Tutorial pointing-finger animation, alive only while the tutorial detail view of state 10 is
	/// open.
	/// </summary>
	private FingerAnimObject m_finger;

	/// <summary>
	/// Scrolling frame that hosts listMain and listDraw through an IResCallBackObject; its
	/// HeightMax is sized from the thumbnail row count.
	/// </summary>
	protected IResWindowFrame m_listFrame = new IResWindowFrame();

	/// <summary>
	/// Confirm button; init creates it only in material mode (m_cardType 1), so every use checks
	/// for null.
	/// </summary>
	protected IResTouchButton m_botton_3;

	protected IResTouchButton m_botton_sort = new IResTouchButton();

	protected SpriteAnimeObject m_storage_num = new SpriteAnimeObject();

	protected SpriteAnimeObject m_title = new SpriteAnimeObject();

	protected SpriteAnimeObject m_title_sort = new SpriteAnimeObject();

	/// <summary>
	/// Non-null while a button-press animation plays, and main blocks all other input until it
	/// ends. It starts as an empty object, so main waits on it and discards it before the first
	/// m_main call.
	/// </summary>
	protected SpriteAnimeObject m_push_anim = new SpriteAnimeObject();

	/// <summary>
	/// All owned units with a nonzero id; SortManager either uses this list itself as m_unitList or
	/// copies it when a series is chosen.
	/// </summary>
	protected List<MSObject> m_unitListBase = new List<MSObject>();

	protected List<CharaObject> m_charaListBase = new List<CharaObject>();

	protected List<WSObject> m_shipListBase = new List<WSObject>();

	protected SortMenuObject2 m_sortMenu;

	public DetaileObject3 m_detaileObj3;

	public Vector2 m_anim_offset = new Vector2(0f, 0f);

	public bool m_change_list_flag;

	/// <summary>
	/// The series numbers are static, so the last choice per card kind carries over to later
	/// instances; 0 means no series filter and keeps empty storage slots visible.
	/// </summary>
	public static byte m_seriesNo_unit = 0;

	public static byte m_seriesNo_chara;

	public static byte m_seriesNo_ship;

	/// <summary>
	/// Scrolling series name label, shown only while a series filter is set and the tag is not OP.
	/// </summary>
	protected SeriesNameScroll m_seriesName;

	/// <summary>
	/// Filter settings passed to and returned from the sort/filter overlay; FilterManager applies
	/// them after each sort.
	/// </summary>
	protected UnitFilterMenu.UnitFilterContent m_MSfilter = new UnitFilterMenu.UnitFilterContent();

	protected CharaFilterMenu.CharaFilterContent m_Charafilter = new CharaFilterMenu.CharaFilterContent();

	protected ShipFilterMenu.ShipFilterContent m_WSfilter = new ShipFilterMenu.ShipFilterContent();

	/// <summary>
	/// Reports whether nothing modal remains open: false while a tutorial detail view or the sort
	/// menu exists.
	/// </summary>
	public bool isListEnd()
	{
		if (m_detaileObj3 != null)
		{
			return false;
		}
		if (m_sortMenu != null)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Keeps the selection twice: m_selectCardList changes as materials are toggled, while
	/// m_comparisonList keeps the starting selection so main can tell whether anything changed.
	/// Entry 0 is treated as the base card.
	/// </summary>
	public StrengthenList2(MenuScene manager, bool selectable, byte cardType, TAG tag, List<string> selectCardList, byte tutorial = 0)
		: base(manager, selectable, cardType, tag, selectCardList, tutorial)
	{
		m_manager = manager;
		m_selectable = selectable;
		m_cardType = cardType;
		m_tag = tag;
		m_basetag = tag;
		m_tutorial = tutorial;
		// Inherited selection state is cleared before being refilled from the same list the base
		// constructor received.
		cleanSelectCard();
		m_selectCardList.Clear();
		m_comparisonList.Clear();
		for (int i = 0; i < selectCardList.Count; i++)
		{
			m_selectCardList.Add(selectCardList[i]);
			m_comparisonList.Add(selectCardList[i]);
		}
		// m_SLBFlag marks a base card that is super limit broken; when set, pageReset skips the
		// same-group restriction and break-rate icons.
		m_SLBFlag = false;
		// Checked only outside tutorials in material mode; a base card that fails to load returns
		// early and leaves the flag false.
		if (m_tutorial == 0 && m_cardType == 1)
		{
			if (m_tag == TAG.UNIT)
			{
				MSObject mSObject = MSObject.createObject(m_selectCardList[0]);
				if (mSObject == null)
				{
					return;
				}
				if (GameParameter.isSuperLimitBreak(mSObject.getRarity(), mSObject.getLevelcap()))
				{
					m_SLBFlag = true;
				}
			}
			else if (m_tag == TAG.CHARA)
			{
				CharaObject charaObject = CharaObject.createObject(m_selectCardList[0]);
				if (charaObject == null)
				{
					return;
				}
				if (GameParameter.isSuperLimitBreak(charaObject.getRarity(), charaObject.getLevelcap()))
				{
					m_SLBFlag = true;
				}
			}
			else if (m_tag == TAG.WS)
			{
				WSObject wSObject = WSObject.createObject(m_selectCardList[0]);
				if (wSObject == null)
				{
					return;
				}
				if (GameParameter.isSuperLimitBreak(wSObject.getRarity(), wSObject.getLevelcap()))
				{
					m_SLBFlag = true;
				}
			}
		}
		// The rest stores fixed card ids for the tutorial steps; outside tutorials the constructor
		// stops here.
		if (tutorial == 0)
		{
			return;
		}
		TutorialStrengthenListMS.Search_id = new int[3] { 30000125, 30009319, 30017006 };
		// The tutorial base card is the item behind the first unit of the first force slot in user
		// data.
		TutorialStrengthenListMS.m_base_card_id = GlobalDatas.m_userdata.searchItemIDUnitSaveData(GlobalDatas.m_userdata.m_force[0][0].UnitNumber).id;
		TutorialStrengthenListMS.m_matetial_card_id = 30000301;
	}

	/// <summary>
	/// Builds lists, buttons and labels, then sizes the scroll frame. Order matters: the first
	/// SortManager call fills m_thumbnailObj so the row count below is known, and the second, after
	/// m_sortNo is loaded from save data, applies the saved sort.
	/// </summary>
	public override void init()
	{
		m_manager.test = "強化画面";
		// dni is the mainFunc state; 0 starts its two-call warm-up.
		dni = 0;
		int num;
		short num2;
		string text;
		// Entries with id 0 are skipped, so the base lists hold only occupied records.
		if (m_tag == TAG.UNIT)
		{
			for (int i = 0; i < GlobalDatas.m_userdata.m_units.Count; i++)
			{
				if (GlobalDatas.m_userdata.m_units[i].id != 0)
				{
					MSObject item = MSObject.createObject(GlobalDatas.m_userdata.m_units[i].item_id);
					m_unitListBase.Add(item);
				}
			}
		}
		else if (m_tag == TAG.CHARA)
		{
			for (int j = 0; j < GlobalDatas.m_userdata.m_chars.Count; j++)
			{
				if (GlobalDatas.m_userdata.m_chars[j].id != 0)
				{
					CharaObject item2 = CharaObject.createObject(GlobalDatas.m_userdata.m_chars[j].item_id);
					m_charaListBase.Add(item2);
				}
			}
		}
		else if (m_tag == TAG.WS)
		{
			for (int k = 0; k < GlobalDatas.m_userdata.m_ships.Count; k++)
			{
				if (GlobalDatas.m_userdata.m_ships[k].id != 0)
				{
					WSObject item3 = WSObject.createObject(GlobalDatas.m_userdata.m_ships[k].item_id);
					m_shipListBase.Add(item3);
				}
			}
		}
		// Option parts are loaded for every tag, since material mode can switch a unit or ship
		// list over to OP.
		for (int l = 0; l < GlobalDatas.m_userdata.m_ops.Count; l++)
		{
			if (GlobalDatas.m_userdata.m_ops[l].id != 0)
			{
				OpObject item4 = OpObject.createObject(GlobalDatas.m_userdata.m_ops[l].item_id);
				m_opList.Add(item4);
			}
		}
		SortManager();
		// Tutorial: the first unit in list order that matches any of the three tutorial ids is
		// moved to the front, then thumbnails are rebuilt to match.
		if (m_tutorial != 0)
		{
			for (int m = 0; m < m_unitList.Count; m++)
			{
				if (m_unitList[m].getID() == TutorialStrengthenListMS.Search_id[0])
				{
					MSObject value = m_unitList[m];
					m_unitList.RemoveAt(m);
					m_unitList.Insert(0, value);
					break;
				}
				if (m_unitList[m].getID() == TutorialStrengthenListMS.Search_id[1])
				{
					MSObject value2 = m_unitList[m];
					m_unitList.RemoveAt(m);
					m_unitList.Insert(0, value2);
					break;
				}
				if (m_unitList[m].getID() == TutorialStrengthenListMS.Search_id[2])
				{
					MSObject value3 = m_unitList[m];
					m_unitList.RemoveAt(m);
					m_unitList.Insert(0, value3);
					break;
				}
			}
			pageReset();
		}
		// The confirm button exists only in material mode, and its sprite shows sequence 59 in
		// both touch states.
		if (m_cardType == 1)
		{
			SpriteAnimeObject spriteAnimeObject = new SpriteAnimeObject();
			spriteAnimeObject.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
			spriteAnimeObject.ChangeSeq(59);
			m_botton_3 = new IResTouchButton();
			m_botton_3.Width = 90f;
			m_botton_3.Height = 40f;
			m_botton_3.setSpriteAnime(spriteAnimeObject);
			IResTouchButton botton_ = m_botton_3;
			IResTouchButton botton_2 = m_botton_3;
			num2 = (botton_2.onTouchIndex = 59);
			botton_.noTouchIndex = num2;
			m_botton_3.Pos = new Vector3(585f, 390f, 0f);
			m_botton_3.m_touchSe = 1;
		}
		// Sort button at the bottom left; mainFunc checks it before the confirm button.
		SpriteAnimeObject spriteAnimeObject2 = new SpriteAnimeObject();
		spriteAnimeObject2.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2plus.bytes");
		spriteAnimeObject2.ChangeSeq(9);
		m_botton_sort = new IResTouchButton();
		m_botton_sort.Width = 90f;
		m_botton_sort.Height = 40f;
		m_botton_sort.setSpriteAnime(spriteAnimeObject2);
		IResTouchButton botton_sort = m_botton_sort;
		IResTouchButton botton_sort2 = m_botton_sort;
		num2 = (botton_sort2.onTouchIndex = 9);
		botton_sort.noTouchIndex = num2;
		m_botton_sort.Pos = new Vector3(45f, 390f, 0f);
		m_botton_sort.m_touchSe = 1;
		// Each card kind keeps its own saved sort number; any other tag starts from 0.
		if (m_tag == TAG.UNIT)
		{
			m_sortNo = LocalSaveData.msListSortNo;
		}
		else if (m_tag == TAG.CHARA)
		{
			m_sortNo = LocalSaveData.charaListSortNo;
		}
		else if (m_tag == TAG.WS)
		{
			m_sortNo = LocalSaveData.shipListSortNo;
		}
		else if (m_tag == TAG.OP)
		{
			m_sortNo = LocalSaveData.opListSortNo;
		}
		else
		{
			m_sortNo = 0;
		}
		// A saved raid boss sort number is not used here; it is reset to 0 and written back for
		// the current kind.
		if (SortMenuObject2.checkRaidBossSort((int)m_sortNo) || m_sortNo < 0)
		{
			m_sortNo = 0;
			if (m_tag == TAG.UNIT)
			{
				LocalSaveData.msListSortNo = 0;
			}
			else if (m_tag == TAG.CHARA)
			{
				LocalSaveData.charaListSortNo = 0;
			}
			else if (m_tag == TAG.WS)
			{
				LocalSaveData.shipListSortNo = 0;
			}
			else if (m_tag == TAG.OP)
			{
				LocalSaveData.opListSortNo = 0;
			}
		}
		m_title_sort = new SpriteAnimeObject();
		m_title_sort.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
		// Numbers at or above m_unit_sort_tag fall back to row 0, which keeps the lookup inside
		// the table.
		m_title_sort.ChangeSeq(SortMenuObject2.sortType1animNo[(m_sortNo < SortMenuObject2.m_unit_sort_tag) ? m_sortNo : 0, 0]);
		m_title_sort.m_pos.Set(140f, 380f, 0f);
		num = 0;
		// num is reused: first as the series number of the current kind, later as the row count.
		if (m_tag == TAG.UNIT)
		{
			num = m_seriesNo_unit;
		}
		else if (m_tag == TAG.CHARA)
		{
			num = m_seriesNo_chara;
		}
		else if (m_tag == TAG.WS)
		{
			num = m_seriesNo_ship;
		}
		// A series number with no known name leaves m_seriesName null; with series 0 the label is
		// not created at all.
		if (num != 0)
		{
			text = SortMenuObject2.getSeriesName(num);
			if (text != null)
			{
				m_seriesName = SeriesNameScroll.createSeriesNameScroll(new IRes.Math.Vector3(0f, 0f, 0f), text);
			}
			else
			{
				m_seriesName = null;
			}
		}
		m_title = new SpriteAnimeObject();
		m_title.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
		// Title sequence is 19 plus the tag's numeric value; mainFunc sets 19, 21 and 22 directly
		// when switching tags.
		m_title.ChangeSeq((short)(19 + (int)m_tag));
		m_title.m_pos.Set(40f, 55f, 0f);
		m_storage_num = new SpriteAnimeObject();
		m_storage_num.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
		// Non-ship lists use 8 columns of 75-pixel rows with 5.5-pixel gaps and a 316.5 minimum.
		// Example: 50 thumbnails give 7 rows, 7*75 + 6*5.5 = 558.
		if (m_tag != TAG.WS)
		{
			num = ((m_thumbnailObj.Count % 8 != 0) ? (m_thumbnailObj.Count / 8 + 1) : (m_thumbnailObj.Count / 8));
			m_listFrame.addObject(new IResCallBackObject(listMain, listDraw));
			m_listFrame.m_pos = new IRes.Math.Vector3(30f + m_anim_offset.x, 100f + m_anim_offset.y, m_pos.z);
			m_listFrame.WidthMax = 650f;
			float heightMax = (float)(num * 75) + (float)(num - 1) * 5.5f;
			if (heightMax < 316.5f)
			{
				heightMax = 316.5f;
			}
			m_listFrame.HeightMax = heightMax;
			m_listFrame.Width = 650f;
			m_listFrame.Height = 270f;
			m_listFrame.drawScrollBerWidth = false;
			m_listFrame.drawScrollBerHeight = true;
			m_listFrame.m_frameColor = new Color(0.5f, 0.5f, 0.5f, 0f);
		}
		else
		{
			// Ship lists use 5 columns of 60-pixel rows with 5.5-pixel gaps and a 256.5 minimum.
			// Example: 12 thumbnails give 3 rows, 180 + 11 = 191, raised to 256.5.
			int num3 = ((m_thumbnailObj.Count % 5 != 0) ? (m_thumbnailObj.Count / 5 + 1) : (m_thumbnailObj.Count / 5));
			m_listFrame.addObject(new IResCallBackObject(listMain, listDraw));
			m_listFrame.m_pos = new IRes.Math.Vector3(30f + m_anim_offset.x, 100f + m_anim_offset.y, m_pos.z);
			m_listFrame.WidthMax = 650f;
			float heightMax2 = (float)(num3 * 60) + (float)(num3 - 1) * 5.5f;
			if (heightMax2 < 256.5f)
			{
				heightMax2 = 256.5f;
			}
			m_listFrame.HeightMax = heightMax2;
			m_listFrame.Width = 650f;
			m_listFrame.Height = 270f;
			m_listFrame.drawScrollBerWidth = false;
			m_listFrame.drawScrollBerHeight = true;
			m_listFrame.m_frameColor = new Color(0.5f, 0.5f, 0.5f, 0f);
		}
		// Re-sorts with the m_sortNo loaded above; the frame height keeps the value computed from
		// the first pass.
		SortManager();
		m_cord_anim = new SpriteAnimeObject();
		m_cord_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/kyouka.bytes");
		m_cord_anim.ChangeSeq(7);
		if (m_tutorial != 0)
		{
			m_botton_sort.m_active = false;
		}
		// The first m_main call only installs mainFunc, so input handling starts one call later.
		m_main = delegate
		{
			m_main = mainFunc;
		};
		m_draw = drawFunc;
	}

	/// <summary>
	/// Rebuilds the visible list for the current tag: narrow by series, sort by m_sortNo, run the
	/// SortIchioshi, SortForce and SortLeader passes, and finish with pageReset so thumbnails
	/// match. Any earlier filter result is discarded, which is why the overlay callback runs
	/// FilterManager afterwards.
	/// </summary>
	public void SortManager()
	{
		if (m_tag == TAG.UNIT)
		{
			// With no series the list is the base list itself, so sorting also reorders
			// m_unitListBase; with a series, a copy is narrowed from the end so removals do not
			// shift indices still to be visited.
			if (m_seriesNo_unit == 0)
			{
				m_unitList = m_unitListBase;
			}
			else
			{
				m_unitList = new List<MSObject>(m_unitListBase);
				for (int num = m_unitList.Count - 1; num >= 0; num--)
				{
					if (DataBaseUnit.searchIDInfo(m_unitList[num].getID()).m_series != m_seriesNo_unit)
					{
						m_unitList.Remove(m_unitList[num]);
					}
				}
			}
			// An empty list skips sorting but still rebuilds thumbnails.
			if (m_unitList.Count == 0)
			{
				pageReset();
				return;
			}
			// Sort numbers come in pairs on one key, the even one passing 1 and the odd one 0; 12
			// and 13 exist only for units, and a number with no case keeps the prior order before
			// the passes below.
			switch (m_sortNo)
			{
			case 0:
				SortObject.SortLv(m_unitList, 1);
				break;
			case 1:
				SortObject.SortLv(m_unitList, 0);
				break;
			case 2:
				SortObject.SortAttack(m_unitList, 1);
				break;
			case 3:
				SortObject.SortAttack(m_unitList, 0);
				break;
			case 4:
				SortObject.SortDefense(m_unitList, 1);
				break;
			case 5:
				SortObject.SortDefense(m_unitList, 0);
				break;
			case 6:
				SortObject.SortAbs(m_unitList, 1);
				break;
			case 7:
				SortObject.SortAbs(m_unitList, 0);
				break;
			case 8:
				SortObject.SortRarity(m_unitList, 1);
				break;
			case 9:
				SortObject.SortRarity(m_unitList, 0);
				break;
			case 10:
				SortObject.SortCost(m_unitList, 1);
				break;
			case 11:
				SortObject.SortCost(m_unitList, 0);
				break;
			case 12:
				SortObject.SortWake(m_unitList, 1);
				break;
			case 13:
				SortObject.SortWake(m_unitList, 0);
				break;
			}
			// These passes run after the key sort, in this fixed order; ships skip SortLeader.
			SortObject.SortIchioshi(m_unitList);
			SortObject.SortForce(m_unitList);
			SortObject.SortLeader(m_unitList);
			pageReset();
		}
		else if (m_tag == TAG.CHARA)
		{
			if (m_seriesNo_chara == 0)
			{
				m_charaList = m_charaListBase;
			}
			else
			{
				m_charaList = new List<CharaObject>(m_charaListBase);
				for (int num2 = m_charaList.Count - 1; num2 >= 0; num2--)
				{
					if (DataBaseChara.searchIDInfo(m_charaList[num2].getID()).series != m_seriesNo_chara)
					{
						m_charaList.Remove(m_charaList[num2]);
					}
				}
			}
			if (m_charaList.Count == 0)
			{
				pageReset();
				return;
			}
			// Characters have no 12/13 case; 14 and 15 sort by arousal instead.
			switch (m_sortNo)
			{
			case 0:
				SortObject.SortLv(m_charaList, 1);
				break;
			case 1:
				SortObject.SortLv(m_charaList, 0);
				break;
			case 2:
				SortObject.SortAttack(m_charaList, 1);
				break;
			case 3:
				SortObject.SortAttack(m_charaList, 0);
				break;
			case 4:
				SortObject.SortDefense(m_charaList, 1);
				break;
			case 5:
				SortObject.SortDefense(m_charaList, 0);
				break;
			case 6:
				SortObject.SortAbs(m_charaList, 1);
				break;
			case 7:
				SortObject.SortAbs(m_charaList, 0);
				break;
			case 8:
				SortObject.SortRarity(m_charaList, 1);
				break;
			case 9:
				SortObject.SortRarity(m_charaList, 0);
				break;
			case 10:
				SortObject.SortCost(m_charaList, 1);
				break;
			case 11:
				SortObject.SortCost(m_charaList, 0);
				break;
			case 14:
				SortObject.SortArousal(m_charaList, 1);
				break;
			case 15:
				SortObject.SortArousal(m_charaList, 0);
				break;
			}
			SortObject.SortIchioshi(m_charaList);
			SortObject.SortForce(m_charaList);
			SortObject.SortLeader(m_charaList);
			pageReset();
		}
		else if (m_tag == TAG.WS)
		{
			if (m_seriesNo_ship == 0)
			{
				m_shipList = m_shipListBase;
			}
			else
			{
				m_shipList = new List<WSObject>(m_shipListBase);
				for (int num3 = m_shipList.Count - 1; num3 >= 0; num3--)
				{
					if (DataBaseWarShip.searchIDInfo(m_shipList[num3].getID()).m_series != m_seriesNo_ship)
					{
						m_shipList.Remove(m_shipList[num3]);
					}
				}
			}
			if (m_shipList.Count == 0)
			{
				pageReset();
				return;
			}
			// Ships support only sort numbers 0 to 11.
			switch (m_sortNo)
			{
			case 0:
				SortObject.SortLv(m_shipList, 1);
				break;
			case 1:
				SortObject.SortLv(m_shipList, 0);
				break;
			case 2:
				SortObject.SortAttack(m_shipList, 1);
				break;
			case 3:
				SortObject.SortAttack(m_shipList, 0);
				break;
			case 4:
				SortObject.SortDefense(m_shipList, 1);
				break;
			case 5:
				SortObject.SortDefense(m_shipList, 0);
				break;
			case 6:
				SortObject.SortAbs(m_shipList, 1);
				break;
			case 7:
				SortObject.SortAbs(m_shipList, 0);
				break;
			case 8:
				SortObject.SortRarity(m_shipList, 1);
				break;
			case 9:
				SortObject.SortRarity(m_shipList, 0);
				break;
			case 10:
				SortObject.SortCost(m_shipList, 1);
				break;
			case 11:
				SortObject.SortCost(m_shipList, 0);
				break;
			}
			SortObject.SortIchioshi(m_shipList);
			SortObject.SortForce(m_shipList);
			pageReset();
		}
		else
		{
			// Option parts have no series filter and pass m_sortNo straight to SortStandard.
			if (m_opList.Count == 0)
			{
				pageReset();
			}
			else
			{
				SortObject.SortStandard(m_opList, m_sortNo);
				pageReset();
			}
		}
	}

	/// <summary>
	/// Narrows the sorted list with the current kind's filter content and rebuilds thumbnails; the
	/// OP tag has no filter and is left untouched, without a pageReset.
	/// </summary>
	public void FilterManager()
	{
		if (m_tag == TAG.UNIT)
		{
			if (m_unitList.Count == 0)
			{
				pageReset();
				return;
			}
			// The result replaces m_unitList; since SortManager rebuilds it from the base list, a
			// filter lasts only until the next sort.
			m_unitList = FilterObject.Filter(m_unitList, m_MSfilter);
			pageReset();
		}
		else if (m_tag == TAG.CHARA)
		{
			if (m_charaList.Count == 0)
			{
				pageReset();
				return;
			}
			m_charaList = FilterObject.Filter(m_charaList, m_Charafilter);
			pageReset();
		}
		else if (m_tag == TAG.WS)
		{
			if (m_shipList.Count == 0)
			{
				pageReset();
				return;
			}
			m_shipList = FilterObject.Filter(m_shipList, m_WSfilter);
			pageReset();
		}
	}

	/// <summary>
	/// Creates one thumbnail per storage slot of the current kind in a grid, then marks each with
	/// icons, dimming and button state. Slots past the end of the list become inactive
	/// placeholders, except while a series filter is set, when they are skipped so only matching
	/// cards appear.
	/// </summary>
	public virtual void pageReset()
	{
		m_thumbnailObj.Clear();
		ThumbnailObject.setAnimetionTime();
		if (m_tag == TAG.UNIT)
		{
			int unit_storage = GlobalDatas.m_userdata.m_unit_storage;
			// Storage capacity, not list length, bounds the loop; cards beyond the capacity get no
			// thumbnail.
			for (int i = 0; i < unit_storage; i++)
			{
				ThumbnailObject thumbnailObject = new ThumbnailObject();
				if (m_unitList.Count == 0 || i >= m_unitList.Count)
				{
					if (m_seriesNo_unit != 0)
					{
						continue;
					}
					thumbnailObject = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath(0L, false));
					thumbnailObject.setImageSize(75f, 75f);
					// Grid of 8 columns at an 80.5-pixel pitch: slot 10 lands in column 2, row 1,
					// at x 161 and y m_pos.y + m_anim_offset.y + 80.5.
					thumbnailObject.m_pos = new Vector3(0f + 80.5f * (float)(i % 8), 0f + m_pos.y + m_anim_offset.y + 80.5f * (float)(i / 8), m_pos.z);
					thumbnailObject.m_button.m_active = false;
				}
				else
				{
					thumbnailObject = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath(m_unitList[i].getID(), false));
					thumbnailObject.m_pos = new Vector3(0f + 80.5f * (float)(i % 8), 0f + m_pos.y + m_anim_offset.y + 80.5f * (float)(i / 8), m_pos.z);
					thumbnailObject.setImageSize(75f, 75f);
					thumbnailObject.m_button.m_touchSe = 1;
					thumbnailObject.addLvIcon(m_unitList[i].getLevel());
					// A card in a force (in either data set) is dimmed only when this list is not
					// selectable, and each data set adds its own use icon.
					if (GlobalDatas.m_userdata.forceCheck(m_unitList[i].getSeverItemID()))
					{
						thumbnailObject.setDim(!m_selectable);
						thumbnailObject.addUseIcon();
						if (GlobalDatas.m_userdata.forceSearchMachine(m_unitList[i].getSeverItemID()).isOp())
						{
							thumbnailObject.addOpIcon();
						}
					}
					if (GlobalDatas_V3.m_userdata.forceCheck(m_unitList[i].getSeverItemID()))
					{
						thumbnailObject.setDim(!m_selectable);
						thumbnailObject.addUseV3Icon();
						if (GlobalDatas_V3.m_userdata.forceSearchMachine(m_unitList[i].getSeverItemID()).isOp())
						{
							thumbnailObject.addOpIcon();
						}
					}
					if (GlobalDatas.m_userdata.forceLeaderCheck(m_unitList[i].getSeverItemID()))
					{
						thumbnailObject.addLeaderIcon();
					}
					// Base card mode: fully levelled cards cannot be chosen, already selected
					// cards are dimmed, and cards with an item status are dimmed and disabled.
					if (m_cardType == 0)
					{
						// Fully levelled means at or above the level limit of the maximum limit
						// break for the card's rarity and level cap.
						if (m_unitList[i].getLevel() >= GameParameter.getLimitLevel(m_unitList[i].getRarity(), GameParameter.getLimitBreakMax(m_unitList[i].getRarity(), m_unitList[i].getLevelcap())))
						{
							thumbnailObject.setDim(true);
							thumbnailObject.m_button.m_active = false;
							thumbnailObject.addLvMaxIcon();
						}
						// A super limit broken card at its current cap's level limit is disabled
						// too, but without the max icon.
						if (GameParameter.isSuperLimitBreak(m_unitList[i].getRarity(), m_unitList[i].getLevelcap()) && m_unitList[i].getLevel() >= GameParameter.getLimitLevel(m_unitList[i].getRarity(), m_unitList[i].getLevelcap()))
						{
							thumbnailObject.setDim(true);
							thumbnailObject.m_button.m_active = false;
						}
						if (checkSelectCard(m_unitList[i].getSeverItemID()))
						{
							thumbnailObject.setDim(true);
						}
						if (m_unitList[i].isLock())
						{
							thumbnailObject.addMyFavoritesIcon();
						}
						if (GameParameter.isItemStatus(0, m_unitList[i].getSeverItemID()))
						{
							thumbnailObject.addStatusIcon(GameParameter.getItemStatus(0, m_unitList[i].getSeverItemID()));
							thumbnailObject.setDim(true);
							thumbnailObject.m_button.m_active = false;
						}
					}
					else
					{
						// Material mode with entry 0 as base: when the base is exactly at its
						// current cap's level limit and at least at the cap-0 limit, only cards
						// sharing its id divided by 100 stay usable. Example: base 123456 gives
						// group 1234, so 123499 stays active and 123501 is disabled.
						if (!m_SLBFlag)
						{
							MSObject mSObject = MSObject.createObject(m_selectCardList[0]);
							if (mSObject.getLevel() >= GameParameter.getLimitLevel(mSObject.getRarity(), 0) && mSObject.getLevel() == GameParameter.getLimitLevel(mSObject.getRarity(), mSObject.getLevelcap()) && m_unitList[i].getID() / 100 != mSObject.getID() / 100)
							{
								thumbnailObject.setDim(true);
								thumbnailObject.m_button.m_active = false;
							}
							// Same-group cards show the limit break chance for their rarity, with
							// kind argument 0 for units.
							if (m_unitList[i].getID() / 100 == mSObject.getID() / 100)
							{
								thumbnailObject.addBreakRateIcon((int)GameParameter.getLimitBreakProbability(m_unitList[i].getRarity(), 0));
							}
						}
						// The base card can never be picked as its own material.
						if (m_selectCardList.Count > 0 && m_selectCardList[0] == m_unitList[i].getSeverItemID())
						{
							thumbnailObject.setDim(true);
							thumbnailObject.m_button.m_active = false;
						}
						// Every real card gets the material mark; setSell turns it on for cards
						// already chosen.
						thumbnailObject.addSell();
						if (checkSelectCard_material(m_unitList[i].getSeverItemID()))
						{
							thumbnailObject.setSell(true);
						}
						// In material mode locked and status-marked cards are disabled, while in
						// base mode a lock only adds the icon.
						if (m_unitList[i].isLock())
						{
							thumbnailObject.addMyFavoritesIcon();
							thumbnailObject.setDim(true);
							thumbnailObject.m_button.m_active = false;
						}
						if (GameParameter.isItemStatus(0, m_unitList[i].getSeverItemID()))
						{
							thumbnailObject.addStatusIcon(GameParameter.getItemStatus(0, m_unitList[i].getSeverItemID()));
							thumbnailObject.setDim(true);
							thumbnailObject.m_button.m_active = false;
						}
					}
					// Tutorial step 3 dims every unit except the tutorial base card without
					// touching button states, so disabled states set above still apply.
					if (m_tutorial == 3)
					{
						if (m_unitList[i].getID() != TutorialStrengthenListMS.m_base_card_id)
						{
							thumbnailObject.setDim(true);
						}
						else
						{
							thumbnailObject.setDim(false);
						}
					}
				}
				// Placeholders are added too, so thumbnail indices match list indices for real
				// cards and reach past the list count for empty slots.
				m_thumbnailObj.Add(thumbnailObject);
			}
		}
		else if (m_tag == TAG.CHARA)
		{
			int char_storage = GlobalDatas.m_userdata.m_char_storage;
			for (int j = 0; j < char_storage; j++)
			{
				ThumbnailObject thumbnailObject2 = new ThumbnailObject();
				if (m_charaList.Count == 0 || j >= m_charaList.Count)
				{
					if (m_seriesNo_chara != 0)
					{
						continue;
					}
					thumbnailObject2 = ThumbnailObject.createObject(GameParameter.createCharaThumbnailPath(0L, false, false));
					thumbnailObject2.setImageSize(75f, 75f);
					thumbnailObject2.m_pos = new Vector3(0f + 80.5f * (float)(j % 8), 0f + m_pos.y + m_anim_offset.y + 80.5f * (float)(j / 8), m_pos.z);
					thumbnailObject2.m_button.m_active = false;
				}
				else
				{
					thumbnailObject2 = ThumbnailObject.createObject(GameParameter.createCharaThumbnailPath(m_charaList[j].getID(), false, false));
					thumbnailObject2.m_pos = new Vector3(0f + 80.5f * (float)(j % 8), 0f + m_pos.y + m_anim_offset.y + 80.5f * (float)(j / 8), m_pos.z);
					thumbnailObject2.setImageSize(75f, 75f);
					thumbnailObject2.m_button.m_touchSe = 1;
					thumbnailObject2.addLvIcon(m_charaList[j].getLevel());
					if (GlobalDatas.m_userdata.forceCheck(m_charaList[j].getSeverItemID()))
					{
						thumbnailObject2.setDim(!m_selectable);
						thumbnailObject2.addUseIcon();
					}
					if (GlobalDatas_V3.m_userdata.forceCheck(m_charaList[j].getSeverItemID()))
					{
						thumbnailObject2.setDim(!m_selectable);
						thumbnailObject2.addUseV3Icon();
					}
					if (GlobalDatas.m_userdata.forceLeaderCheck(m_charaList[j].getSeverItemID(), 1))
					{
						thumbnailObject2.addLeaderIcon();
					}
					if (m_cardType == 0)
					{
						if (m_charaList[j].getLevel() >= GameParameter.getLimitLevel(m_charaList[j].getRarity(), GameParameter.getLimitBreakMax(m_charaList[j].getRarity(), m_charaList[j].getLevelcap())))
						{
							thumbnailObject2.setDim(true);
							thumbnailObject2.m_button.m_active = false;
							thumbnailObject2.addLvMaxIcon();
						}
						if (GameParameter.isSuperLimitBreak(m_charaList[j].getRarity(), m_charaList[j].getLevelcap()) && m_charaList[j].getLevel() >= GameParameter.getLimitLevel(m_charaList[j].getRarity(), m_charaList[j].getLevelcap()))
						{
							thumbnailObject2.setDim(true);
							thumbnailObject2.m_button.m_active = false;
						}
						// Halo, special and sub-only characters are dimmed but keep active
						// buttons, so listMain's dim check is what blocks them.
						if (GameParameter.haloCheck(m_charaList[j].getID()))
						{
							thumbnailObject2.setDim(true);
						}
						if (GameParameter.specialCardCheck(m_charaList[j].getID()))
						{
							thumbnailObject2.setDim(true);
						}
						if (m_charaList[j].isSubOnly())
						{
							thumbnailObject2.setDim(true);
						}
						if (checkSelectCard(m_charaList[j].getSeverItemID()))
						{
							thumbnailObject2.setDim(true);
						}
						if (m_charaList[j].isLock())
						{
							thumbnailObject2.addMyFavoritesIcon();
						}
						// Operator-assigned characters only get an icon in base mode but are
						// disabled in material mode.
						if (LocalSaveData.isOpratorCheck(m_charaList[j].getSeverItemID()))
						{
							thumbnailObject2.addOperator();
						}
						if (GameParameter.isItemStatus(1, m_charaList[j].getSeverItemID()))
						{
							thumbnailObject2.addStatusIcon(GameParameter.getItemStatus(1, m_charaList[j].getSeverItemID()));
							thumbnailObject2.setDim(true);
							thumbnailObject2.m_button.m_active = false;
						}
					}
					else
					{
						if (!m_SLBFlag)
						{
							CharaObject charaObject = CharaObject.createObject(m_selectCardList[0]);
							// Same group rule as units, except halo cards stay usable whatever
							// their group.
							if (charaObject.getLevel() >= GameParameter.getLimitLevel(charaObject.getRarity(), 0) && charaObject.getLevel() == GameParameter.getLimitLevel(charaObject.getRarity(), charaObject.getLevelcap()) && m_charaList[j].getID() / 100 != charaObject.getID() / 100 && !GameParameter.haloCheck(m_charaList[j].getID()))
							{
								thumbnailObject2.setDim(true);
								thumbnailObject2.m_button.m_active = false;
							}
							if (m_charaList[j].getID() / 100 == charaObject.getID() / 100)
							{
								thumbnailObject2.addBreakRateIcon((int)GameParameter.getLimitBreakProbability(m_charaList[j].getRarity(), 1));
							}
							else if (GameParameter.haloCheck(m_charaList[j].getID()))
							{
								thumbnailObject2.addBreakRateIcon((int)GameParameter.haloLimitBreak(m_charaList[j].getID(), m_charaList[j].getRarity()));
							}
						}
						if (m_selectCardList.Count > 0 && m_selectCardList[0] == m_charaList[j].getSeverItemID())
						{
							thumbnailObject2.setDim(true);
							thumbnailObject2.m_button.m_active = false;
						}
						thumbnailObject2.addSell();
						if (checkSelectCard_material(m_charaList[j].getSeverItemID()))
						{
							thumbnailObject2.setSell(true);
						}
						if (m_charaList[j].isLock())
						{
							thumbnailObject2.addMyFavoritesIcon();
							thumbnailObject2.setDim(true);
							thumbnailObject2.m_button.m_active = false;
						}
						if (LocalSaveData.isOpratorCheck(m_charaList[j].getSeverItemID()))
						{
							thumbnailObject2.addOperator();
							thumbnailObject2.setDim(true);
							thumbnailObject2.m_button.m_active = false;
						}
						if (GameParameter.isItemStatus(1, m_charaList[j].getSeverItemID()))
						{
							thumbnailObject2.addStatusIcon(GameParameter.getItemStatus(1, m_charaList[j].getSeverItemID()));
							thumbnailObject2.setDim(true);
							thumbnailObject2.m_button.m_active = false;
						}
					}
				}
				m_thumbnailObj.Add(thumbnailObject2);
			}
		}
		else if (m_tag == TAG.WS)
		{
			int ship_storage = GlobalDatas.m_userdata.m_ship_storage;
			for (int k = 0; k < ship_storage; k++)
			{
				ThumbnailObject thumbnailObject3 = new ThumbnailObject();
				if (m_shipList.Count == 0 || k >= m_shipList.Count)
				{
					if (m_seriesNo_ship != 0)
					{
						continue;
					}
					thumbnailObject3 = ThumbnailObject.createObject(GameParameter.createShipThumbnailPath(0L, false), true);
					thumbnailObject3.setImageSize(60f, 60f);
					// Ship grid: 5 columns at a 125.5-pixel pitch from x 10 and rows 65.5 apart;
					// slot 7 is column 2, row 1, at x 261.
					thumbnailObject3.m_pos = new Vector3(10f + (float)125.5 * (float)(k % 5), 0f + m_pos.y + m_anim_offset.y + 65.5f * (float)(k / 5), m_pos.z);
					thumbnailObject3.m_button.m_active = false;
				}
				else
				{
					thumbnailObject3 = ThumbnailObject.createObject(GameParameter.createShipThumbnailPath(m_shipList[k].getID(), false), true);
					thumbnailObject3.m_pos = new Vector3(10f + (float)125.5 * (float)(k % 5), 0f + m_pos.y + m_anim_offset.y + 65.5f * (float)(k / 5), m_pos.z);
					thumbnailObject3.setImageSize(60f, 60f);
					thumbnailObject3.m_button.m_touchSe = 1;
					thumbnailObject3.addLvIcon(m_shipList[k].getLevel());
					if (GlobalDatas.m_userdata.forceCheck(m_shipList[k].getSeverItemID()))
					{
						thumbnailObject3.setDim(!m_selectable);
						thumbnailObject3.addUseIcon();
						if (GlobalDatas.m_userdata.forceSearchMachine(m_shipList[k].getSeverItemID()).isOp())
						{
							thumbnailObject3.addOpIcon();
						}
					}
					if (GlobalDatas_V3.m_userdata.forceCheck(m_shipList[k].getSeverItemID()))
					{
						thumbnailObject3.setDim(!m_selectable);
						thumbnailObject3.addUseV3Icon();
						if (GlobalDatas_V3.m_userdata.forceSearchMachine(m_shipList[k].getSeverItemID()).isOp())
						{
							thumbnailObject3.addOpIcon();
						}
					}
					if (m_cardType == 0)
					{
						if (m_shipList[k].getLevel() >= GameParameter.getLimitLevel(m_shipList[k].getRarity(), GameParameter.getLimitBreakMax(m_shipList[k].getRarity(), m_shipList[k].getLevelcap())))
						{
							thumbnailObject3.setDim(true);
							thumbnailObject3.m_button.m_active = false;
							thumbnailObject3.addLvMaxIcon();
						}
						if (GameParameter.isSuperLimitBreak(m_shipList[k].getRarity(), m_shipList[k].getLevelcap()) && m_shipList[k].getLevel() >= GameParameter.getLimitLevel(m_shipList[k].getRarity(), m_shipList[k].getLevelcap()))
						{
							thumbnailObject3.setDim(true);
							thumbnailObject3.m_button.m_active = false;
						}
						if (checkSelectCard(m_shipList[k].getSeverItemID()))
						{
							thumbnailObject3.setDim(true);
						}
						if (m_shipList[k].isLock())
						{
							thumbnailObject3.addMyFavoritesIcon();
						}
						if (GameParameter.isItemStatus(2, m_shipList[k].getSeverItemID()))
						{
							thumbnailObject3.addStatusIcon(GameParameter.getItemStatus(2, m_shipList[k].getSeverItemID()));
							thumbnailObject3.setDim(true);
							thumbnailObject3.m_button.m_active = false;
						}
					}
					else
					{
						if (!m_SLBFlag)
						{
							WSObject wSObject = WSObject.createObject(m_selectCardList[0]);
							if (wSObject.getLevel() >= GameParameter.getLimitLevel(wSObject.getRarity(), 0) && wSObject.getLevel() == GameParameter.getLimitLevel(wSObject.getRarity(), wSObject.getLevelcap()) && m_shipList[k].getID() / 100 != wSObject.getID() / 100)
							{
								thumbnailObject3.setDim(true);
								thumbnailObject3.m_button.m_active = false;
							}
							if (m_shipList[k].getID() / 100 == wSObject.getID() / 100)
							{
								thumbnailObject3.addBreakRateIcon((int)GameParameter.getLimitBreakProbability(m_shipList[k].getRarity(), 2));
							}
						}
						if (m_selectCardList.Count > 0 && m_selectCardList[0] == m_shipList[k].getSeverItemID())
						{
							thumbnailObject3.setDim(true);
							thumbnailObject3.m_button.m_active = false;
						}
						thumbnailObject3.addSell();
						if (checkSelectCard_material(m_shipList[k].getSeverItemID()))
						{
							thumbnailObject3.setSell(true);
						}
						if (m_shipList[k].isLock())
						{
							thumbnailObject3.addMyFavoritesIcon();
							thumbnailObject3.setDim(true);
							thumbnailObject3.m_button.m_active = false;
						}
						if (GameParameter.isItemStatus(2, m_shipList[k].getSeverItemID()))
						{
							thumbnailObject3.addStatusIcon(GameParameter.getItemStatus(2, m_shipList[k].getSeverItemID()));
							thumbnailObject3.setDim(true);
							thumbnailObject3.m_button.m_active = false;
						}
					}
				}
				m_thumbnailObj.Add(thumbnailObject3);
			}
		}
		else
		{
			// Any other tag is treated as option parts; empty slots always stay as placeholders,
			// since OP has no series filter.
			int op_storage = GlobalDatas.m_userdata.m_op_storage;
			for (int l = 0; l < op_storage; l++)
			{
				ThumbnailObject thumbnailObject4 = new ThumbnailObject();
				if (m_opList.Count == 0 || l >= m_opList.Count)
				{
					thumbnailObject4 = ThumbnailObject.createObject(GameParameter.createOptionPartThumbnailPath(0L, false));
					thumbnailObject4.setImageSize(75f, 75f);
					thumbnailObject4.m_pos = new Vector3(0f + 80.5f * (float)(l % 8), 0f + m_pos.y + m_anim_offset.y + 80.5f * (float)(l / 8), m_pos.z);
					thumbnailObject4.m_button.m_active = false;
				}
				else
				{
					thumbnailObject4 = ThumbnailObject.createObject(GameParameter.createOptionPartThumbnailPath(m_opList[l].getID(), false));
					thumbnailObject4.m_pos = new Vector3(0f + 80.5f * (float)(l % 8), 0f + m_pos.y + m_anim_offset.y + 80.5f * (float)(l / 8), m_pos.z);
					thumbnailObject4.setImageSize(75f, 75f);
					thumbnailObject4.m_button.m_touchSe = 1;
					if (GlobalDatas.m_userdata.forceCheck(m_opList[l].getSeverItemID()))
					{
						thumbnailObject4.setDim(!m_selectable);
						thumbnailObject4.addUseIcon();
					}
					if (GlobalDatas_V3.m_userdata.forceCheck(m_opList[l].getSeverItemID()))
					{
						thumbnailObject4.setDim(!m_selectable);
						thumbnailObject4.addUseV3Icon();
					}
					// Part thumbnails show the part's own limit break value unless m_SLBFlag is
					// set.
					if (!m_SLBFlag)
					{
						thumbnailObject4.addBreakRateIcon(m_opList[l].getLimitbreak());
					}
					thumbnailObject4.addSell();
					if (checkSelectCard_material(m_opList[l].getSeverItemID()))
					{
						thumbnailObject4.setSell(true);
					}
					if (GameParameter.isItemStatus(3, m_opList[l].getSeverItemID()))
					{
						thumbnailObject4.addStatusIcon(GameParameter.getItemStatus(3, m_opList[l].getSeverItemID()));
						thumbnailObject4.setDim(true);
						thumbnailObject4.m_button.m_active = false;
					}
				}
				m_thumbnailObj.Add(thumbnailObject4);
			}
		}
	}

	/// <summary>
	/// Stores the input for mainFunc and listMain, then does one of three things: finish a press
	/// animation and run m_mode2's action, drive the sort menu, or run m_main and refresh the
	/// confirm button.
	/// </summary>
	public override void main(IResInput input)
	{
		m_input = input;
		if (m_main != null)
		{
			if (m_push_anim != null)
			{
				if (!m_push_anim.isEnd())
				{
					// Input is ignored until the press animation finishes.
					return;
				}
				m_push_anim = null;
				switch (m_mode2)
				{
				case 1:
				{
					// Collects the current kind's series and filter to seed the overlay; OP passes
					// series 0 and no filter.
					int seriesNo = 0;
					IFilterContent filterContent = null;
					if (m_tag == TAG.UNIT)
					{
						seriesNo = m_seriesNo_unit;
						filterContent = m_MSfilter;
					}
					if (m_tag == TAG.CHARA)
					{
						seriesNo = m_seriesNo_chara;
						filterContent = m_Charafilter;
					}
					if (m_tag == TAG.WS)
					{
						seriesNo = m_seriesNo_ship;
						filterContent = m_WSfilter;
					}
					if (m_tag == TAG.OP)
					{
						seriesNo = 0;
					}
					if (m_tag == TAG.OP)
					{
						// The OP callback only takes the sort number, maps it through the OP
						// animation table and re-sorts; it does not save the number.
						MenuScene.m_instance.addGGeneObject(new SortMenuObject2_overlap((int)m_sortNo, seriesNo, delegate(int no, int series)
						{
							m_sortNo = (byte)no;
							m_title_sort.ChangeSeq(SortMenuObject2.sortType2animNo_ver2[m_sortNo]);
							SortManager();
						}, 1, 0, false));
					}
					else
					{
						// For other kinds the callback stores sort, series and filter, rebuilds
						// the series label, saves the sort number, then re-sorts and filters in
						// that order.
						MenuScene.m_instance.addGGeneObject(new SortMenuObject2_overlap((int)m_sortNo, seriesNo, delegate(int no, int series, IFilterContent filter)
						{
							if (m_tag == TAG.UNIT)
							{
								m_sortNo = (byte)no;
								m_seriesNo_unit = (byte)series;
								m_seriesName = null;
								m_MSfilter = filter as UnitFilterMenu.UnitFilterContent;
								// A series with no known name is reset to 0, which also drops the
								// series narrowing.
								if (m_seriesNo_unit != 0)
								{
									string seriesName = SortMenuObject2.getSeriesName(m_seriesNo_unit);
									if (seriesName != null)
									{
										m_seriesName = SeriesNameScroll.createSeriesNameScroll(new IRes.Math.Vector3(0f, 0f, 0f), seriesName);
									}
									else
									{
										m_seriesNo_unit = 0;
										m_seriesName = null;
									}
								}
								LocalSaveData.msListSortNo = m_sortNo;
								LocalSaveData.save_file();
								m_title_sort.ChangeSeq(SortMenuObject2.sortType1animNo[m_sortNo, 0]);
							}
							else if (m_tag == TAG.CHARA)
							{
								m_sortNo = (byte)no;
								m_seriesNo_chara = (byte)series;
								m_seriesName = null;
								m_Charafilter = filter as CharaFilterMenu.CharaFilterContent;
								if (m_seriesNo_chara != 0)
								{
									string seriesName2 = SortMenuObject2.getSeriesName(m_seriesNo_chara);
									if (seriesName2 != null)
									{
										m_seriesName = SeriesNameScroll.createSeriesNameScroll(new IRes.Math.Vector3(0f, 0f, 0f), seriesName2);
									}
									else
									{
										m_seriesNo_chara = 0;
										m_seriesName = null;
									}
								}
								LocalSaveData.charaListSortNo = m_sortNo;
								LocalSaveData.save_file();
								m_title_sort.ChangeSeq(SortMenuObject2.sortType1animNo[m_sortNo, 0]);
							}
							else if (m_tag == TAG.WS)
							{
								m_sortNo = (byte)no;
								m_seriesNo_ship = (byte)series;
								m_seriesName = null;
								m_WSfilter = filter as ShipFilterMenu.ShipFilterContent;
								if (m_seriesNo_ship != 0)
								{
									string seriesName3 = SortMenuObject2.getSeriesName(m_seriesNo_ship);
									if (seriesName3 != null)
									{
										m_seriesName = SeriesNameScroll.createSeriesNameScroll(new IRes.Math.Vector3(0f, 0f, 0f), seriesName3);
									}
									else
									{
										m_seriesNo_ship = 0;
										m_seriesName = null;
									}
								}
								LocalSaveData.shipListSortNo = m_sortNo;
								LocalSaveData.save_file();
								m_title_sort.ChangeSeq(SortMenuObject2.sortType1animNo[m_sortNo, 0]);
							}
							else if (m_tag == TAG.OP)
							{
								m_sortNo = (byte)no;
								LocalSaveData.opListSortNo = m_sortNo;
								LocalSaveData.save_file();
								m_title_sort.ChangeSeq(SortMenuObject2.sortType2animNo_ver2[m_sortNo]);
							}
							SortManager();
							FilterManager();
						}, (byte)((m_tag == TAG.OP) ? 1 : 0), (m_tag == TAG.OP) ? 0 : ((int)m_tag + 1), false, filterContent));
					}
					// The overlay runs on its own, and clearing m_mode2 here means it is opened
					// only once per press.
					m_mode2 = 0;
					break;
				}
				// Confirm hands the whole selection, base card first, to CBMaterialCard and ends
				// the screen.
				case 2:
					if (m_cardType == 1)
					{
						CBMaterialCard(m_selectCardList);
						m_mode2 = 0;
						m_isEnd = true;
					}
					break;
				}
			}
			else
			{
				// While a sort menu exists it takes all input and m_main is not run.
				if (m_sortMenu != null)
				{
					m_sortMenu.main(input);
					if (m_sortMenu.isEnd())
					{
						m_sortMenu = null;
					}
					return;
				}
				m_main();
				// The confirm button is enabled only when the chosen materials differ from the
				// starting ones as a set: entry 0 is dropped and both lists are sorted numerically
				// in descending order before comparing. Example: start [B,5,3] and now [B,3,5]
				// both become [5,3], so the button stays grey. Every id after the first must parse
				// as a long, or long.Parse throws.
				List<string> list = new List<string>();
				List<string> list2 = new List<string>();
				for (int i = 0; i < m_selectCardList.Count; i++)
				{
					list.Add(m_selectCardList[i]);
				}
				for (int j = 0; j < m_comparisonList.Count; j++)
				{
					list2.Add(m_comparisonList[j]);
				}
				if (list.Count > 0)
				{
					list.RemoveAt(0);
				}
				if (list2.Count > 0)
				{
					list2.RemoveAt(0);
				}
				list.Sort(delegate(string x, string y)
				{
					if (long.Parse(x) > long.Parse(y))
					{
						return -1;
					}
					return (long.Parse(x) < long.Parse(y)) ? 1 : 0;
				});
				list2.Sort(delegate(string x, string y)
				{
					if (long.Parse(x) > long.Parse(y))
					{
						return -1;
					}
					return (long.Parse(x) < long.Parse(y)) ? 1 : 0;
				});
				if (list.SequenceEqual(list2))
				{
					if (m_botton_3 != null)
					{
						// Colour 64 greys the button out; 128 below restores it.
						m_botton_3.m_object.color = new SpriteAnimetion.Color(64f, 64f, 64f, 255f);
						m_botton_3.m_active = false;
					}
				}
				else if (m_botton_3 != null)
				{
					m_botton_3.m_object.color = new SpriteAnimetion.Color(128f, 128f, 128f, 255f);
					m_botton_3.m_active = true;
				}
				if (m_seriesName != null && m_tag != TAG.OP)
				{
					m_seriesName.main(input);
				}
			}
		}
	}

	/// <summary>
	/// State machine on dni: 0 and 1 each wait one call, 2 handles buttons, tag switching and list
	/// input, 3 then 4 step back to 0 (3 passes null to CBMaterialCard in tutorial 1), and 10 runs
	/// the tutorial detail view opened by listMain.
	/// </summary>
	public void mainFunc()
	{
		switch (dni)
		{
		case 0:
			dni = 1;
			break;
		case 1:
			dni = 2;
			break;
		case 2:
			// Tutorial lists are pinned to a single 270-pixel page scrolled to the top on every
			// call.
			if (m_tag != TAG.OP && m_tutorial != 0)
			{
				m_listFrame.HeightMax = 270f;
				m_listFrame.Height = 270f;
				m_listFrame.m_scroll.set(0f, 0f, 0f);
			}
			// Button presses only start the press animation and record the action; main runs the
			// action once the animation ends, and the sort button wins if both fire.
			if (m_botton_sort != null && m_botton_sort.isTouchUp(m_input))
			{
				m_push_anim = new SpriteAnimeObject();
				m_push_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
				m_push_anim.ChangeSeq(1);
				m_push_anim.m_speed = GameParameter.button_effect_speed;
				m_push_anim.m_pos.Set(45f, 390f, 0f);
				m_mode2 = 1;
			}
			else if (m_botton_3 != null && m_botton_3.isTouchUp(m_input))
			{
				m_push_anim = new SpriteAnimeObject();
				m_push_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
				m_push_anim.ChangeSeq(1);
				m_push_anim.m_speed = GameParameter.button_effect_speed;
				m_push_anim.m_pos.Set(585f, 390f, 0f);
				m_mode2 = 2;
			}
			else
			{
				// Switching lists works only in material mode with a unit or ship base, toggling
				// between that list and option parts; otherwise the flag is just cleared. The list
				// frame takes no input on the call a switch happens.
				if (m_change_list_flag)
				{
					m_change_list_flag = false;
					if (m_cardType == 0)
					{
						return;
					}
					if (m_tag == TAG.CHARA)
					{
						return;
					}
					if (m_tag == TAG.UNIT)
					{
						m_tag = TAG.OP;
						// OP always starts from sort 0 and title sequence 22.
						m_sortNo = 0;
						m_title_sort.ChangeSeq(SortMenuObject2.sortType2animNo_ver2[m_sortNo]);
						m_title.ChangeSeq(22);
					}
					else if (m_tag == TAG.WS)
					{
						m_tag = TAG.OP;
						m_sortNo = 0;
						m_title_sort.ChangeSeq(SortMenuObject2.sortType2animNo_ver2[m_sortNo]);
						m_title.ChangeSeq(22);
					}
					else if (m_tag == TAG.OP)
					{
						// Returning restores the base kind's saved sort number and title.
						m_tag = m_basetag;
						if (m_tag == TAG.UNIT)
						{
							m_sortNo = LocalSaveData.msListSortNo;
							m_title.ChangeSeq(19);
						}
						if (m_tag == TAG.WS)
						{
							m_sortNo = LocalSaveData.shipListSortNo;
							m_title.ChangeSeq(21);
						}
						m_title_sort.ChangeSeq(SortMenuObject2.sortType1animNo[m_sortNo, 0]);
					}
					// Rebuilds thumbnails, then resets frame size and scroll for the new tag.
					tagChange();
				}
				else
				{
					// The frame calls back into listMain for taps.
					m_listFrame.main(m_input);
				}
			}
			break;
		case 3:
			if (m_tutorial == 1)
			{
				CBMaterialCard(null);
			}
			dni = 4;
			break;
		case 4:
			dni = 0;
			break;
		case 10:
			if (m_detaileObj3 != null)
			{
				m_detaileObj3.exec(m_input);
				if (m_tutorial != 0 && m_finger != null)
				{
					m_finger.main();
				}
				// A flick menu forces the detail view to close.
				if (MenuScene.m_instance.isFlickMenu())
				{
					m_detaileObj3.exitForcing();
				}
				// On close the screen returns to state 0; a decided tutorial base card ends the
				// screen only at this point.
				if (m_detaileObj3.endCheck())
				{
					m_detaileObj3 = null;
					m_finger = null;
					dni = 0;
					if (m_idEndWait)
					{
						m_idEndWait = false;
						m_isEnd = true;
					}
				}
			}
			break;
		}
	}

	/// <summary>
	/// Called by the list frame: finds the first thumbnail released on this call, ignores
	/// placeholders, and either opens a detail view for a base card or toggles a material. Returns
	/// 0 on every path.
	/// </summary>
	public virtual int listMain(IResInput input)
	{
		int num = 0;
		while (true)
		{
			if (num < m_thumbnailObj.Count)
			{
				if (m_thumbnailObj[num].isTouchUp(input))
				{
					break;
				}
				num++;
				continue;
			}
			return 0;
		}
		// Thumbnail indices at or past the list count are placeholder slots.
		if (num >= ((m_tag == TAG.UNIT) ? m_unitList.Count : ((m_tag == TAG.CHARA) ? m_charaList.Count : ((m_tag != TAG.WS) ? m_opList.Count : m_shipList.Count))))
		{
			return 0;
		}
		m_listSelectNoNow = num;
		if (m_cardType == 0)
		{
			// Base mode ignores cards already selected or dimmed.
			if (checkSelectCard((m_tag == TAG.UNIT) ? m_unitList[m_listSelectNoNow].getSeverItemID() : ((m_tag == TAG.CHARA) ? m_charaList[m_listSelectNoNow].getSeverItemID() : m_shipList[m_listSelectNoNow].getSeverItemID())))
			{
				return 0;
			}
			if (m_thumbnailObj[num].getDim())
			{
				return 0;
			}
			if (m_tutorial == 0)
			{
				// A unit or ship in a force opens the machine detail from the main or V3 force
				// data; other cards open the detail by server item id. Deciding calls CBBaseCard
				// and ends the screen.
				if ((m_tag == TAG.UNIT || m_tag == TAG.WS) && GlobalDatas.m_userdata.forceCheck((m_tag == TAG.UNIT) ? m_unitList[m_listSelectNoNow].getSeverItemID() : m_shipList[m_listSelectNoNow].getSeverItemID()))
				{
					DetaileTest3 detaileObject = new DetaileTest3(GlobalDatas.m_userdata.forceSearchMachine((m_tag == TAG.UNIT) ? m_unitList[m_listSelectNoNow].getSeverItemID() : m_shipList[m_listSelectNoNow].getSeverItemID()), DetaileObject3.START.SLIDE_RIGHT, (m_tag != TAG.UNIT) ? DetaileObject3.DATATYPE.MASHINE_SHIP : DetaileObject3.DATATYPE.MASHINE_UNIT, DetaileObject3.UP_BUTTON.END, DetaileObject3.CENTER_BUTTON.DECIDE, null, delegate
					{
						// The callback reads m_listSelectNoNow when it runs, not when the view was
						// opened.
						CBBaseCard((m_tag == TAG.UNIT) ? m_unitList[m_listSelectNoNow].getSeverItemID() : m_shipList[m_listSelectNoNow].getSeverItemID());
						MenuScene.m_instance.setFlickFlag(true);
						m_isEnd = true;
					});
					MenuScene.m_instance.addGGeneObject(detaileObject);
				}
				else if ((m_tag == TAG.UNIT || m_tag == TAG.WS) && GlobalDatas_V3.m_userdata.forceCheck((m_tag == TAG.UNIT) ? m_unitList[m_listSelectNoNow].getSeverItemID() : m_shipList[m_listSelectNoNow].getSeverItemID()))
				{
					DetaileTest3 detaileObject2 = new DetaileTest3(GlobalDatas_V3.m_userdata.forceSearchMachine((m_tag == TAG.UNIT) ? m_unitList[m_listSelectNoNow].getSeverItemID() : m_shipList[m_listSelectNoNow].getSeverItemID()), DetaileObject3.START.SLIDE_RIGHT, (m_tag != TAG.UNIT) ? DetaileObject3.DATATYPE.MASHINE_SHIP : DetaileObject3.DATATYPE.MASHINE_UNIT, DetaileObject3.UP_BUTTON.END, DetaileObject3.CENTER_BUTTON.DECIDE, null, delegate
					{
						CBBaseCard((m_tag == TAG.UNIT) ? m_unitList[m_listSelectNoNow].getSeverItemID() : m_shipList[m_listSelectNoNow].getSeverItemID());
						MenuScene.m_instance.setFlickFlag(true);
						m_isEnd = true;
					});
					MenuScene.m_instance.addGGeneObject(detaileObject2);
				}
				else if (m_tag != TAG.OP)
				{
					DetaileTest3_ID detaileObject3 = new DetaileTest3_ID(new Vector3(0f, 0f, -5f), DetaileObject3.START.SLIDE_RIGHT, (DetaileObject3.DATATYPE)((m_tag == TAG.UNIT) ? 0 : ((m_tag == TAG.CHARA) ? 1 : 2)), (m_tag == TAG.UNIT) ? m_unitList[m_listSelectNoNow].getSeverItemID() : ((m_tag == TAG.CHARA) ? m_charaList[m_listSelectNoNow].getSeverItemID() : m_shipList[m_listSelectNoNow].getSeverItemID()), DetaileObject3.UP_BUTTON.END, DetaileObject3.CENTER_BUTTON.DECIDE, null, delegate
					{
						CBBaseCard((m_tag == TAG.UNIT) ? m_unitList[m_listSelectNoNow].getSeverItemID() : ((m_tag == TAG.CHARA) ? m_charaList[m_listSelectNoNow].getSeverItemID() : m_shipList[m_listSelectNoNow].getSeverItemID()));
						MenuScene.m_instance.setFlickFlag(true);
						m_isEnd = true;
					});
					MenuScene.m_instance.addGGeneObject(detaileObject3);
				}
			}
			else
			{
				// In tutorials this screen keeps the detail view itself, hides its close button,
				// adds a pointing finger and moves mainFunc to state 10; deciding closes the view
				// and sets m_idEndWait.
				m_detaileObj3 = DetaileObject3.createObject(new Vector3(0f, 0f, -5f), DetaileObject3.START.SLIDE_RIGHT, (DetaileObject3.DATATYPE)((m_tag == TAG.UNIT) ? 0 : ((m_tag == TAG.CHARA) ? 1 : 2)), (m_tag == TAG.UNIT) ? m_unitList[m_listSelectNoNow].getSeverItemID() : ((m_tag == TAG.CHARA) ? m_charaList[m_listSelectNoNow].getSeverItemID() : m_shipList[m_listSelectNoNow].getSeverItemID()), DetaileObject3.UP_BUTTON.END, DetaileObject3.CENTER_BUTTON.DECIDE, null, delegate
				{
					CBBaseCard((m_tag == TAG.UNIT) ? m_unitList[m_listSelectNoNow].getSeverItemID() : ((m_tag == TAG.CHARA) ? m_charaList[m_listSelectNoNow].getSeverItemID() : m_shipList[m_listSelectNoNow].getSeverItemID()));
					m_detaileObj3.exitForcing();
					m_idEndWait = true;
				}, null);
				m_detaileObj3.m_close.m_active = false;
				m_finger = new FingerAnimObject(550f, 380f, 225f);
				dni = 10;
			}
		}
		else if (m_tag != TAG.OP)
		{
			// Material mode: the base card and any card in a force cannot be toggled.
			if (m_selectCardList[0] == ((m_tag == TAG.UNIT) ? m_unitList[m_listSelectNoNow].getSeverItemID() : ((m_tag == TAG.CHARA) ? m_charaList[m_listSelectNoNow].getSeverItemID() : ((m_tag != TAG.WS) ? m_opList[m_listSelectNoNow].getSeverItemID() : m_shipList[m_listSelectNoNow].getSeverItemID()))))
			{
				return 0;
			}
			string severItemID = ((m_tag == TAG.UNIT) ? m_unitList[m_listSelectNoNow].getSeverItemID() : ((m_tag == TAG.CHARA) ? m_charaList[m_listSelectNoNow].getSeverItemID() : ((m_tag != TAG.WS) ? m_opList[m_listSelectNoNow].getSeverItemID() : m_shipList[m_listSelectNoNow].getSeverItemID())));
			if (GlobalDatas.m_userdata.forceCheck(severItemID) || GlobalDatas_V3.m_userdata.forceCheck(severItemID))
			{
				return 0;
			}
			// A chosen card is removed; a new one is added only while under the cap of 16
			// materials, or 8 when the base list is ships. Example: with a ship base and 8 chosen,
			// a ninth tap does nothing.
			if (checkSelectCard((m_tag == TAG.UNIT) ? m_unitList[m_listSelectNoNow].getSeverItemID() : ((m_tag == TAG.CHARA) ? m_charaList[m_listSelectNoNow].getSeverItemID() : ((m_tag != TAG.WS) ? m_opList[m_listSelectNoNow].getSeverItemID() : m_shipList[m_listSelectNoNow].getSeverItemID()))))
			{
				m_thumbnailObj[num].setSell(false);
				deleteSelectCard((m_tag == TAG.UNIT) ? m_unitList[m_listSelectNoNow].getSeverItemID() : ((m_tag == TAG.CHARA) ? m_charaList[m_listSelectNoNow].getSeverItemID() : ((m_tag != TAG.WS) ? m_opList[m_listSelectNoNow].getSeverItemID() : m_shipList[m_listSelectNoNow].getSeverItemID())));
			}
			else if (getMaterialCardNum() < ((m_basetag != TAG.WS) ? 16 : 8))
			{
				m_thumbnailObj[num].setSell(true);
				addSelectCard((m_tag == TAG.UNIT) ? m_unitList[m_listSelectNoNow].getSeverItemID() : ((m_tag == TAG.CHARA) ? m_charaList[m_listSelectNoNow].getSeverItemID() : ((m_tag != TAG.WS) ? m_opList[m_listSelectNoNow].getSeverItemID() : m_shipList[m_listSelectNoNow].getSeverItemID())));
			}
		}
		else if (m_tag == TAG.OP)
		{
			// Option parts follow the same toggle and cap, without the base card check.
			string severItemID2 = m_opList[m_listSelectNoNow].getSeverItemID();
			if (!GlobalDatas.m_userdata.forceCheck(severItemID2) && !GlobalDatas_V3.m_userdata.forceCheck(severItemID2))
			{
				if (checkSelectCard(m_opList[m_listSelectNoNow].getSeverItemID()))
				{
					m_thumbnailObj[num].setSell(false);
					deleteSelectCard(m_opList[m_listSelectNoNow].getSeverItemID());
				}
				else if (getMaterialCardNum() < ((m_basetag != TAG.WS) ? 16 : 8))
				{
					m_thumbnailObj[num].setSell(true);
					addSelectCard(m_opList[m_listSelectNoNow].getSeverItemID());
				}
			}
		}
		return 0;
	}

	public override void draw()
	{
		if (m_draw != null)
		{
			m_draw();
		}
	}

	/// <summary>
	/// Draws in layers: count text, list frame, buttons, storage numbers, press animation, titles,
	/// sort menu, series label, and last the tutorial detail overlay. Positions add m_anim_offset.x
	/// so the screen slides horizontally.
	/// </summary>
	private void drawFunc()
	{
		if (m_cardType == 1)
		{
			// Selection count over the cap is drawn twice, black 2 pixels down and right, then
			// white on top.
			IRes2DManager.drawText("選択数 " + getSelectCardNum() + "／" + ((m_basetag != TAG.WS) ? 16 : 8), 272f + m_pos.x + m_anim_offset.x, 62f, 0f, new Color(0f, 0f, 0f), 12f, 12f, TextAnchor.UpperLeft);
			IRes2DManager.drawText("選択数 " + getSelectCardNum() + "／" + ((m_basetag != TAG.WS) ? 16 : 8), 270f + m_pos.x + m_anim_offset.x, 60f, 0f, new Color(1f, 1f, 1f));
		}
		m_listFrame.m_pos.set(30f + m_anim_offset.x, 100f + m_anim_offset.y, 0f);
		m_listFrame.draw();
		if (m_botton_3 != null)
		{
			m_botton_3.Pos.Set(585f + m_anim_offset.x, 390f, 0f);
			m_botton_3.draw();
		}
		if (m_botton_sort != null)
		{
			m_botton_sort.Pos.Set(45f + m_anim_offset.x, 390f, 0f);
			m_botton_sort.draw();
		}
		// Owned count and capacity are drawn as three digits each, using sequence 9 plus the
		// digit, with sequence 8 between them; 123 gives sequences 10, 11 and 12. The count is the
		// size of the user data list, including entries with id 0.
		if (m_storage_num != null)
		{
			m_storage_num.drawSetSequenceAndTime(8, 0f, IRes.Math.Matrix44.createTranslate(555f + m_anim_offset.x, 65f, 0f));
			int num = ((m_tag == TAG.UNIT) ? GlobalDatas.m_userdata.m_units.Count : ((m_tag == TAG.CHARA) ? GlobalDatas.m_userdata.m_chars.Count : ((m_tag != TAG.WS) ? GlobalDatas.m_userdata.m_ops.Count : GlobalDatas.m_userdata.m_ships.Count)));
			m_storage_num.drawSetSequenceAndTime((short)(num / 100 + 9), 0f, IRes.Math.Matrix44.createTranslate(510f + m_anim_offset.x, 65f, 0f));
			num %= 100;
			m_storage_num.drawSetSequenceAndTime((short)(num / 10 + 9), 0f, IRes.Math.Matrix44.createTranslate(525f + m_anim_offset.x, 65f, 0f));
			num %= 10;
			m_storage_num.drawSetSequenceAndTime((short)(num + 9), 0f, IRes.Math.Matrix44.createTranslate(540f + m_anim_offset.x, 65f, 0f));
			short num2 = ((m_tag == TAG.UNIT) ? GlobalDatas.m_userdata.m_unit_storage : ((m_tag == TAG.CHARA) ? GlobalDatas.m_userdata.m_char_storage : ((m_tag != TAG.WS) ? GlobalDatas.m_userdata.m_op_storage : GlobalDatas.m_userdata.m_ship_storage)));
			m_storage_num.drawSetSequenceAndTime((short)(num2 / 100 + 9), 0f, IRes.Math.Matrix44.createTranslate(570f + m_anim_offset.x, 65f, 0f));
			num2 = (short)(num2 % 100);
			m_storage_num.drawSetSequenceAndTime((short)(num2 / 10 + 9), 0f, IRes.Math.Matrix44.createTranslate(585f + m_anim_offset.x, 65f, 0f));
			num2 = (short)(num2 % 10);
			m_storage_num.drawSetSequenceAndTime((short)(num2 + 9), 0f, IRes.Math.Matrix44.createTranslate(600f + m_anim_offset.x, 65f, 0f));
		}
		if (m_push_anim != null)
		{
			m_push_anim.Update();
			m_push_anim.Draw();
		}
		if (m_title != null)
		{
			m_title.m_pos.Set(40f + m_anim_offset.x, 55f, 0f);
			m_title.Update();
			m_title.Draw();
		}
		if (m_title_sort != null)
		{
			m_title_sort.m_pos.Set(140f + m_anim_offset.x, 380f, 0f);
			m_title_sort.Update();
			m_title_sort.Draw();
		}
		if (m_sortMenu != null)
		{
			m_sortMenu.draw();
		}
		if (m_tag != TAG.OP && m_seriesName != null)
		{
			m_seriesName.m_frame.m_pos.set(144f + m_anim_offset.x, 415f, 0f);
			m_seriesName.draw();
		}
		// The tutorial detail view is drawn over the list: pending text is flushed, depth cleared
		// and a full-screen sprite laid down first.
		if (m_tutorial != 0 && m_detaileObj3 != null)
		{
			IRes2DManager.textBufferDraw();
			IRes2DManager.clearDepth(0f, 0f, 720f, 480f, 100f);
			IRes2DManager.drawSprite(string.Empty, 0f, 0f, 720f, 480f, 0f, 0f, 0f, 0f, 0.75f, 0f, 0f, 1f, 1f);
			m_detaileObj3.draw(0);
			// The finger appears only after the detail view's opening move and is drawn with depth
			// testing off, so it stays on top.
			if (m_tutorial != 0 && m_detaileObj3.getInitMoveEnd())
			{
				IRes2DManager.setDepthEnable(false);
				if (m_finger != null)
				{
					m_finger.draw();
				}
				IRes2DManager.setDepthEnable(true);
			}
		}
	}

	/// <summary>
	/// Frame callback; draws only thumbnails whose 70-pixel-tall span falls in the frame's visible
	/// range.
	/// </summary>
	public void listDraw(IRes.Math.Vector3 scroll)
	{
		ThumbnailObject.updateAnimetion();
		for (int i = 0; i < m_thumbnailObj.Count; i++)
		{
			if (m_listFrame.drawScope(m_thumbnailObj[i].m_pos.y, m_thumbnailObj[i].m_pos.y + 70f))
			{
				m_thumbnailObj[i].draw();
				m_thumbnailObj[i].drawIcon();
			}
		}
	}

	/// <summary>
	/// Resets selection and paging, rebuilds for the new tag, then resizes and rewinds the frame by
	/// the same rules as init; option parts use the 8-column sizing.
	/// </summary>
	public void tagChange()
	{
		m_listSelectNoNow = 0;
		m_listStartNum = 0;
		m_listStartNumPrev = 0;
		SortManager();
		if (m_tag != TAG.WS)
		{
			int num = ((m_thumbnailObj.Count % 8 != 0) ? (m_thumbnailObj.Count / 8 + 1) : (m_thumbnailObj.Count / 8));
			float heightMax = (float)(num * 75) + (float)(num - 1) * 5.5f;
			if (heightMax < 316.5f)
			{
				heightMax = 316.5f;
			}
			m_listFrame.HeightMax = heightMax;
		}
		else
		{
			int num2 = ((m_thumbnailObj.Count % 5 != 0) ? (m_thumbnailObj.Count / 5 + 1) : (m_thumbnailObj.Count / 5));
			float heightMax2 = (float)(num2 * 60) + (float)(num2 - 1) * 5.5f;
			if (heightMax2 < 256.5f)
			{
				heightMax2 = 256.5f;
			}
			m_listFrame.HeightMax = heightMax2;
		}
		m_listFrame.m_scroll.x = 0f;
		m_listFrame.m_scroll.y = 0f;
	}
}
