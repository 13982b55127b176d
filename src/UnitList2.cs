/*
 * Builds and runs a scrollable grid of the player's owned units for the screens named in CALL,
 * chosen at creation by the calltype. create copies matching save entries into m_unitListBase,
 * SortManager and FilterManager derive m_unitList from it, and pageReset turns m_unitList into
 * positioned thumbnails whose dim and active states encode what the current screen allows. Each
 * frame the owner calls main, which first waits on any open detail view, overlay or button push
 * animation and then advances the m_mode state machine, while draw renders the same state. Sales
 * and lock changes go to the server as a ticket thread followed by a request thread, and local
 * lists and save data change only in the success callbacks. A chosen unit is reported through
 * m_callId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IRes;
using IRes.Math;
using PrilaLio.GameConnect;
using static PrilaLio.GameConnectProt;
using UnityEngine;
using Vector3 = UnityEngine.Vector3;
using IResVector3 = IRes.Math.Vector3;
using Vector2 = UnityEngine.Vector2;

/// <summary>
/// Unit list2.
/// </summary>
public class UnitList2 {
	/// <summary>
	/// Set to true when a unit or the slot-0 entry has been chosen, or when the list must close;
	/// nothing in this class sets it back to false.
	/// </summary>
	public bool m_isEnd;
	/// <summary>
	/// When true, the close of the detail view in mode 10 also ends the list, and the flag is
	/// cleared at that point.
	/// </summary>
	protected bool m_idEndWait;

	protected MenuScene m_manager;

	/// <summary>
	/// State for the switch in main: CALL.FORCE (0) is the idle list state, and the plain numbers
	/// 5, 10, 15, 20, 22, 24, 30 to 32, 40 to 42 and 99 stand for the sort menu, detail view, sale
	/// overlay, waiting on a dialog and the steps of the sale and lock requests; 99 parks the
	/// machine while a request runs.
	/// </summary>
	protected int m_mode;
	/// <summary>
	/// Action to run when the current push animation ends, read by the m_mode2 switch in main; most
	/// actions set it back to 0.
	/// </summary>
	protected int m_mode2;
	/// <summary>
	/// Grid origin; pageReset places each thumbnail at this point plus m_anim_offset plus its cell
	/// offset.
	/// </summary>
	public Vector3 m_pos = new Vector3 (0f, 0f, 0f);
	/// <summary>
	/// Slide offset; pageReset adds both parts to thumbnail positions, while draw adds only x to
	/// buttons, counters and titles.
	/// </summary>
	public Vector2 m_anim_offset = new Vector2 (0f, 0f);
	/// <summary>
	/// Index into m_unitList of the touched unit; in FORCE mode it is one less than the thumbnail
	/// index because of the extra slot-0 thumbnail.
	/// </summary>
	protected int m_listSelectNoNow;
	/// <summary>
	/// -1 means no force context; any other value indexes GlobalDatas.m_userdata.m_force and,
	/// together with m_force_index, drives the wake, cost and suicide checks in pageReset.
	/// </summary>
	protected int m_force_offset;
	protected int m_force_index = 0;
	protected bool m_selectable;
	/// <summary>
	/// Sort order chosen in the sort menu; it selects the case in SortManager and the row of
	/// SortMenuObject2.sortType1animNo for the sort title.
	/// </summary>
	protected byte m_sortNo = 0;
	protected UnitFilterMenu.UnitFilterContent m_filter = new UnitFilterMenu.UnitFilterContent ();
	protected List<ThumbnailObject> m_thumbnailObj = new List<ThumbnailObject> ();
	protected IResWindowFrame m_listFrame = new IResWindowFrame ();
	protected SpriteAnimeObject m_storage_num = new SpriteAnimeObject ();
	protected SpriteAnimeObject m_title = new SpriteAnimeObject ();
	protected SpriteAnimeObject m_title_sort = new SpriteAnimeObject ();

	protected IResTouchButton m_botton_1;
	protected IResTouchButton m_botton_2;
	protected IResTouchButton m_botton_3;
	protected IResTouchButton m_botton_4;
	protected IResTouchButton m_botton_sort = new IResTouchButton ();
	protected SpriteAnimeObject m_push_anim = new SpriteAnimeObject ();
	public DetaileObject3 m_detaileObj;
	public SortMenuObject2 m_sortMenu;
	public BlockSale2 m_blockSale2;
	public BlockSale2_overlap m_blockSale2_overlap;
	public DetaileTest3 m_dataileObject;
	/// <summary>
	/// 0 means no series filter; any other value keeps only units whose database series equals it.
	/// </summary>
	public byte m_seriesNo;
	public SeriesNameScroll m_seriesName;

	/// <summary>
	/// Calltype given to create, compared against CALL values to choose touch handlers and dimming
	/// rules.
	/// </summary>
	protected int m_startWork;
	/// <summary>
	/// Copy of the calltype; the lock and item-status rules in pageReset dim DESIGN units when
	/// either this or m_startWork is DESIGN.
	/// </summary>
	protected int m_startWork_save;

	/// <summary>
	/// Sorted, series-limited and filtered view of m_unitListBase that the thumbnails are built
	/// from.
	/// </summary>
	protected List<MSObject> m_unitList = new List<MSObject> ();
	/// <summary>
	/// Every owned unit accepted by create; sales remove from it so later sorts do not bring sold
	/// units back.
	/// </summary>
	protected List<MSObject> m_unitListBase = new List<MSObject> ();
	/// <summary>
	/// When null every owned unit is listed; otherwise only units whose item_id appears in it.
	/// </summary>
	protected List<string> m_itemIdlist = new List<string> ();

	/// <summary>
	/// 1 while the user picks units for a bulk sale, 0 otherwise.
	/// </summary>
	public byte m_mult_sell_flag = 0;
	/// <summary>
	/// Server item ids picked for the bulk sale, in pick order.
	/// </summary>
	List<string> m_mult_sell_list = new List<string> ();
	/// <summary>
	/// Read from LocalSaveData once, when the object is built, so later changes to that setting are
	/// not seen by this instance.
	/// </summary>
	protected int ALL_SALE_MAX				= LocalSaveData.m_present_box_disposal_num;

	/// <summary>
	/// 1 while picking units to lock; set to 2 by mode 41 after the lock result until the fade-out
	/// ends, then 0 by the message dialog.
	/// </summary>
	public byte m_mult_lock_flag = 0;
	List<string> m_mult_lock_list = new List<string> ();
	/// <summary>
	/// Screen flash state used by draw: 0 off, 1 fading in, 2 fully shown, 3 fading out.
	/// </summary>
	private byte m_flash = 0;
	private float m_flash_alpha  = 0;
	private float m_flash_alpha_add = 0.1f;

	/// <summary>
	/// Set when the user confirms releasing every lock; it switches createLockThread to send every
	/// locked unit and mode 41 to clear every lock_flag.
	/// </summary>
	private bool m_all_lock_release = false;
	/// <summary>
	/// Which message setCautionSingleLock shows after a lock request: 1 for locked, 0 for released.
	/// </summary>
	private byte m_lock_msg = 0;
	byte m_detaile_flag = 0;

	/// <summary>
	/// Created in listMain while a picked sale unit has rarity 5 or more, and drawn by draw.
	/// </summary>
	SpriteAnimeObject m_rare_anim = null;

	private bool m_suicide_flag = false;

	/// <summary>
	/// Values run from FORCE = 0 to END = 6; m_mode reuses FORCE as its idle state, and main tests
	/// m_startWork == 1, which is LIST.
	/// </summary>
	protected enum CALL{
		FORCE,
		LIST,
		DESIGN,
		DEVLOP_MAIN,
		DEVLOP,
		TRADE,
		END,
	}

	/// <summary>
	/// Create the specified manager, calltype, itemIdlist and force_offset.
	/// </summary>
	/// <param name="manager">Manager.</param>
	/// <param name="calltype">Calltype.</param>
	/// <param name="itemIdlist">Item idlist.</param>
	/// <param name="force_offset">Force_offset.</param>
	public static UnitList2 create(MenuScene manager, int calltype, List<string> itemIdlist = null, int force_offset  = -1, int force_index = 0, bool suicide_flag = false){
		// Builds the list in one pass: fields first, then the unit list and thumbnails through
		// SortManager, then buttons, titles and the list frame, because the frame height needs the
		// thumbnail count.
		UnitList2 s = new UnitList2 ();
		s.m_manager = manager;
		s.m_startWork = calltype;
		s.m_startWork_save = calltype;
		s.m_itemIdlist = itemIdlist;
		s.m_force_offset = force_offset;
		s.m_force_index = force_index;
		s.m_suicide_flag = suicide_flag;

		bool judge = false;
		// Save entries with id 0 are skipped, so only filled unit entries are listed.
		for (int i = 0; i < GlobalDatas.m_userdata.m_units.Count(); i++) {
			if (GlobalDatas.m_userdata.m_units [i].id != 0) {
				// Linear search of the id list; a unit whose item_id matches no entry is left out.
				if(s.m_itemIdlist != null){
					judge = false;
					for(int k = 0;k < s.m_itemIdlist.Count;k++){
						if(GlobalDatas.m_userdata.m_units [i].item_id == s.m_itemIdlist[k]){
							judge = true;
							break;
						}
					}
					if(!judge)
						continue;
				}

				MSObject observe = MSObject.createObject (GlobalDatas.m_userdata.m_units[i].item_id);
				// With the suicide flag set, each unit gets the point and attack types found for
				// its id, which pageReset shows as icons and sorts 16 to 19 order by.
				if (s.m_suicide_flag) {
					QuestSuicidePoint suicide_point = QuestDetailsObject.searchSuicidePoint (observe.getID ());
					if (suicide_point != null) {
						observe.m_suicide_point = (byte)suicide_point.type;
					}
					QuestSuicideAttack suicide_attack = QuestDetailsObject.searchSuicideAttack (observe.getID ());
					if (suicide_attack != null) {
						observe.m_suicide_attack = (byte)suicide_attack.type;
					}
				}
				s.m_unitListBase.Add(observe);
			}
		}
		// The quest list and the normal list keep separate saved sort numbers, chosen by the
		// suicide flag.
		s.m_sortNo = s.m_suicide_flag ? LocalSaveData.m_quest_msListSortNo : LocalSaveData.msListSortNo;
		if (s.m_sortNo < 0) {
			s.m_sortNo = 0;
		}
		if(!s.m_suicide_flag){
			// Sorts 16 to 19 are the suicide attack and point orders in SortManager, so outside
			// the suicide list they fall back to 0 and the saved value is reset as well.
			if (LocalSaveData.msListSortNo == 16 || LocalSaveData.msListSortNo == 17 || LocalSaveData.msListSortNo == 18 || LocalSaveData.msListSortNo == 19) {
				s.m_sortNo = 0;
				LocalSaveData.msListSortNo = 0;
			}
		}
		s.m_seriesNo = 0;
		s.m_seriesName = null;

		// Runs before any button exists because pageReset touches only thumbnails and the list
		// frame, which field initializers have already built.
		s.SortManager ();

		SpriteAnimeObject a2;

		a2 = new SpriteAnimeObject ();
		// Each button loads its own animation object so that later sequence and colour changes on
		// one button do not affect the others; the touch and no-touch frames are the same
		// sequence.
		a2.LoadFromFile (GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
		a2.ChangeSeq (56);
		s.m_botton_1 = new IResTouchButton ();
		s.m_botton_1.Width = 90;
		s.m_botton_1.Height = 40;
		s.m_botton_1.setSpriteAnime (a2, 0, 0, false, false);
		s.m_botton_1.noTouchIndex = 56;
		s.m_botton_1.onTouchIndex = 56;
		s.m_botton_1.Pos = new Vector3 (385, 390, 0);
		s.m_botton_1.m_touchSe = 1;

		a2 = new SpriteAnimeObject ();
		a2.LoadFromFile (GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
		a2.ChangeSeq (55);
		s.m_botton_2 = new IResTouchButton ();
		s.m_botton_2.Width = 90;
		s.m_botton_2.Height = 40;
		s.m_botton_2.setSpriteAnime (a2, 0, 0, false, false);
		s.m_botton_2.noTouchIndex = 55;
		s.m_botton_2.onTouchIndex = 55;
		s.m_botton_2.Pos = new Vector3 (485, 390, 0);
		s.m_botton_2.m_touchSe = 1;

		a2 = new SpriteAnimeObject ();
		a2.LoadFromFile (GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
		a2.ChangeSeq (54);
		s.m_botton_3 = new IResTouchButton ();
		s.m_botton_3.Width = 90;
		s.m_botton_3.Height = 40;
		s.m_botton_3.setSpriteAnime (a2, 0, 0, false, false);
		s.m_botton_3.noTouchIndex = 54;
		s.m_botton_3.onTouchIndex = 54;
		s.m_botton_3.Pos = new Vector3 (585, 390, 0);
		s.m_botton_3.m_touchSe = 1;

		a2 = new SpriteAnimeObject ();
		a2.LoadFromFile (GameResourcesRoot.MENU_PATH + "data/anim/hensei2.bytes");
		// Button 4 starts on sequence 57 plus the saved suicide mark state, so states 0, 1 and 2
		// show sequences 57, 58 and 59.
		a2.ChangeSeq ((short)(57 + LocalSaveData.m_ms_suicide_state));
		s.m_botton_4 = new IResTouchButton ();
		s.m_botton_4.Width = 122;
		s.m_botton_4.Height = 38;
		s.m_botton_4.setSpriteAnime (a2, 0, 0, false, false);
		s.m_botton_4.noTouchIndex = (short)(57 + LocalSaveData.m_ms_suicide_state);
		s.m_botton_4.onTouchIndex = (short)(57 + LocalSaveData.m_ms_suicide_state);
		s.m_botton_4.Pos = new Vector3 (550, 390, 0);
		s.m_botton_4.m_touchSe = 1;

		a2 = new SpriteAnimeObject ();
		a2.LoadFromFile (GameResourcesRoot.MENU_PATH + "data/anim/list2plus.bytes");
		a2.ChangeSeq (9);
		s.m_botton_sort = new IResTouchButton ();
		s.m_botton_sort.Width = 90;
		s.m_botton_sort.Height = 40;
		s.m_botton_sort.setSpriteAnime (a2, 0, 0, false, false);
		s.m_botton_sort.noTouchIndex = 9;
		s.m_botton_sort.onTouchIndex = 9;
		s.m_botton_sort.Pos = new Vector3 (45, 390, 0);
		s.m_botton_sort.m_touchSe = 1;

		s.m_title_sort = new SpriteAnimeObject ();
		s.m_title_sort.LoadFromFile (GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
		// Sort numbers at or past m_unit_sort_tag fall back to row 0 of the title table.
		s.m_title_sort.ChangeSeq (SortMenuObject2.sortType1animNo[s.m_sortNo < SortMenuObject2.m_unit_sort_tag ? s.m_sortNo : 0, 0]);
		s.m_title_sort.m_pos.Set (140, 380, 0);

		s.m_title = new SpriteAnimeObject ();
		s.m_title.LoadFromFile (GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
		s.m_title.ChangeSeq (19);
		s.m_title.m_pos.Set (40, 55, 0);

		s.m_storage_num = new SpriteAnimeObject ();
		s.m_storage_num.LoadFromFile (GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");

		// Rows are the thumbnail count divided by 8 rounded up, for example 100 thumbnails give 13
		// rows.
		int max = s.m_thumbnailObj.Count % 8 == 0 ? s.m_thumbnailObj.Count / 8 : s.m_thumbnailObj.Count / 8 + 1;
		s.m_listFrame.addObject (new IResCallBackObject (new IResCallBackObject.MainCallBack (s.listMain), new IResCallBackObject.DrawCallBack (s.listDraw)));
		s.m_listFrame.m_pos = new IResVector3 (30 + s.m_anim_offset.x, 100 + s.m_anim_offset.y, 0);
		s.m_listFrame.WidthMax = 650;
		// Each row is 75 high with a 5.5 gap, so 13 rows give 13 × 75 + 12 × 5.5 = 1041; fewer
		// rows never go below 316.5, for example 3 rows give 236 and the height stays 316.5.
		s.m_listFrame.HeightMax = (max * 75) + (max - 1) * 5.5f > 316.5f ? (max * 75) + (max - 1) * 5.5f : 316.5f;
		s.m_listFrame.Width = 650;
		s.m_listFrame.Height = 270;
		s.m_listFrame.drawScrollBerWidth = false;
		s.m_listFrame.drawScrollBerHeight = true;
		s.m_listFrame.m_frameColor = new Color(0.5f,0.5f,0.5f,0);

		// Buttons 1 to 3 are for LIST only; elsewhere they are turned inactive and fully
		// transparent but are still created, so main and draw can use them without null checks.
		if(s.m_startWork != (int)CALL.LIST){
			s.m_botton_1.m_active = false;
			s.m_botton_1.m_object.color = new SpriteAnimetion.Color (0, 0, 0, 0);
			s.m_botton_2.m_active = false;
			s.m_botton_2.m_object.color = new SpriteAnimetion.Color (0, 0, 0, 0);
			s.m_botton_3.m_active = false;
			s.m_botton_3.m_object.color = new SpriteAnimetion.Color (0, 0, 0, 0);
		}
		// Button 4 toggles suicide marks and is active only when a FORCE list is opened with the
		// suicide flag.
		if(s.m_startWork != (int)CALL.FORCE || !s.m_suicide_flag){
			s.m_botton_4.m_active = false;
			s.m_botton_4.m_object.color = new SpriteAnimetion.Color (0, 0, 0, 0);
		}

		return s;
	}

	/// <summary>
	/// Returns false while a detail view, sort menu or sale block is open or a multi-select mode is
	/// running, so the owner knows the list is at rest.
	/// </summary>
	public bool isListEnd(){
		if (m_detaileObj != null) {
			return false;
		}
		if (m_sortMenu != null) {
			return false;
		}
		if (m_blockSale2 != null) {
			return false;
		}
		if (m_mult_lock_flag == 1) {
			return false;
		}
		if (m_mult_sell_flag == 1) {
			return false;
		}
		return true;
	}

	public bool isAllSelectMode(){
		if (m_mult_sell_flag == 1) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// True in either multi-select mode or sort menu mode 5; main then ends the list if the scene's
	/// flick menu is active.
	/// </summary>
	public bool isNoChange(){
		if (m_mult_sell_flag == 1 || m_mult_lock_flag == 1 || m_mode == 5) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Sorts the manager.
	/// </summary>
	public void SortManager(bool scroll = false){
		// With no series filter, m_unitList refers to the same list object as m_unitListBase, so
		// sorting or removing through either changes both.
		if (m_seriesNo == 0) {
			m_unitList = m_unitListBase;
		} else {
			m_unitList = new List<MSObject> (m_unitListBase);

			// Walks backwards so that each removal shifts only entries already checked.
			for (int i = m_unitList.Count - 1; i >= 0; i--) {
				if (DataBaseUnit.searchIDInfo (m_unitList [i].getID ()).m_series != m_seriesNo) {
					m_unitList.Remove (m_unitList [i]);
				}
			}
		}
		// An empty list skips sorting but still rebuilds the page so the empty placeholders are
		// shown.
		if (m_unitList.Count == 0) {
			pageReset ();
			if (scroll) {
				m_listFrame.m_scroll = new IResVector3 (0, 0, 0);
			}
			return;
		}
		// Values outside the listed cases, such as 14 and 15, leave the order as it was before the
		// two sorts below.
		switch (m_sortNo) {
		case 0:SortObject.SortLv (m_unitList, 1);			break;//「1+」Lv順
		case 1:SortObject.SortLv (m_unitList, 0);			break;//「1-」Lv順
		case 2:SortObject.SortAttack (m_unitList, 1);		break;//「2+」攻撃順
		case 3:SortObject.SortAttack (m_unitList, 0);		break;//「2-」攻撃順
		case 4:SortObject.SortDefense (m_unitList, 1);		break;//「3+」防御順
		case 5:SortObject.SortDefense (m_unitList, 0);		break;//「3-」防御順
		case 6:SortObject.SortAbs (m_unitList, 1);			break;//「4+」絶対戦力順
		case 7:SortObject.SortAbs (m_unitList, 0);			break;//「4-」絶対戦力順
		case 8:SortObject.SortRarity (m_unitList, 1);		break;//「5+」レアリティ順
		case 9:SortObject.SortRarity (m_unitList, 0);		break;//「5-」レアリティ順
		case 10:SortObject.SortCost (m_unitList, 1);		break;//「6+」ＣＯＳＴ順
		case 11:SortObject.SortCost (m_unitList, 0);		break;//「6-」ＣＯＳＴ順
		case 12:SortObject.SortWake (m_unitList, 1);		break;//「7+」覚醒順
		case 13:SortObject.SortWake (m_unitList, 0);		break;//「7-」覚醒順
		case 16:SortObject.SortSuicideAttack(m_unitList,1);	break;//「9+」攻撃属性順
		case 17:SortObject.SortSuicideAttack(m_unitList,0);	break;//「9-」攻撃属性順
		case 18:SortObject.SortSuicidePoint(m_unitList,1);	break;//「10+」指向順
		case 19:SortObject.SortSuicidePoint(m_unitList,0);	break;//「10-」指向順
		}
		// Both of these sorts run after the chosen key sort on every call; SortForce gets true as
		// its last argument whenever the list is not in FORCE mode.
		SortObject.SortIchioshi (m_unitList, 0);
		SortObject.SortForce (m_unitList, 0, m_startWork != (int)CALL.FORCE);
		// Thumbnails are rebuilt from the new order; passing scroll also returns the frame to the
		// top.
		pageReset ();
		if (scroll) {
			m_listFrame.m_scroll = new IResVector3 (0, 0, 0);
		}
	}

	/// <summary>
	/// Must run after SortManager, because SortManager rebuilds m_unitList from m_unitListBase and
	/// would drop an earlier filter.
	/// </summary>
	public void FilterManager(bool scroll = false){
		if (m_unitList.Count == 0) {
			pageReset ();
			if (scroll) {
				m_listFrame.m_scroll = new IResVector3 (0, 0, 0);
			}
			return;
		}

		// The filter result replaces m_unitList; m_unitListBase is left as it was.
		m_unitList = FilterObject.Filter (m_unitList, m_filter);

		pageReset ();

		if (scroll) {
			m_listFrame.m_scroll = new IResVector3 (0, 0, 0);
		}
	}

	public void pageReset(){
		// Thumbnails are rebuilt from scratch each time, so every dim, icon and button state comes
		// from the current flags and lists.
		m_thumbnailObj.Clear ();
		ThumbnailObject.setAnimetionTime ();

		MachineParameter[] baseParameters = null;
		// With a force context, parameters of all 7 slots of that force are built once here so the
		// lazily built parameter below can apply their sub-skills.
		if (m_force_offset != -1) {
			baseParameters = new MachineParameter[7];
			for (int i = 0; i < 7; i++) {
				baseParameters [i] = MachineParameter.createObject (i, m_force_offset);
			}
		}
		MachineParameter suicideParameter = null;

		// One cell per storage slot: cells past the unit count get an inactive empty thumbnail,
		// and with a series filter those cells are left out so only matching units appear.
		int maxIndex = GlobalDatas.m_userdata.m_unit_storage;
		for (int i = 0; i < maxIndex; i++) {
			ThumbnailObject c;
			if (m_unitList.Count == 0 || i >= m_unitList.Count) {//キャラ保有なし
				if (m_seriesNo != 0) {
					continue;
				}
				c = ThumbnailObject.createObject (GameParameter.createUnitThumbnailPath (0, false));
				c.setImageSize (75f, 75f);
				// Cell i sits at column i % 8 and row i / 8 with a pitch of 80.5; for example i =
				// 10 lands at column 2, row 1, that is 161 and 80.5 from the origin.
				c.m_pos = new Vector3 (m_pos.x + m_anim_offset.x + (80.5f * (i % 8)), m_pos.y + m_anim_offset.y + (80.5f * (i / 8)), m_pos.z);
				c.m_button.m_active = false;
			} else {//キャラあり
				c = ThumbnailObject.createObject (GameParameter.createUnitThumbnailPath (m_unitList [i].getID ()));
				c.m_pos = new Vector3 (m_pos.x + m_anim_offset.x + (80.5f * (i % 8)), m_pos.y + m_anim_offset.y + (80.5f * (i / 8)), m_pos.z);
				c.setImageSize (75f, 75f);
				c.m_button.m_touchSe = 1;
				if (m_force_offset != -1) {
					// A unit is selectable only when its required wake is met: for example need 5,
					// slot character arousal 3, wake bonus 1 and unit ability wake 1 give 5 ≤ 5,
					// so it stays enabled.
					if (GlobalDatas.m_userdata.m_force [m_force_offset] [m_force_index].CharNumber != "0") {
						// The slot parameter is built on the first unit that needs it and reused
						// for the rest of the page.
						if (suicideParameter == null) {
							suicideParameter = MachineParameter.createObject (m_force_index, m_force_offset);
							if (baseParameters != null) {
								suicideParameter.updateSubSkill (baseParameters);
							}
						}

						CharaObject charaObj = CharaObject.createObject (GlobalDatas.m_userdata.m_force [m_force_offset] [m_force_index].CharNumber);
						if (m_unitList [i].getNeedWake () <= charaObj.getArousal () + suicideParameter.getAddChara_Wake () + m_unitList [i].getAbilityWake ()) {
							c.setDim (false);
						} else {
							c.setDim (true);
							c.m_button.m_active = false;
						}
					}
					// In a force context, units with item status 0 and units costing 999 or more
					// are only dimmed, and their buttons stay as set above.
					if (GameParameter.isItemStatus (0, m_unitList [i].getSeverItemID ())) {
						c.setDim (true);
					}
					if (m_unitList [i].getCost () >= 999) {//デバ
						c.setDim (true);
					}
				}

				if (m_startWork == (int)CALL.TRADE) {
					// Trade excludes rarity 6 and up, units with disposal 0, and names holding the
					// special word.
					if (m_unitList [i].getRarity () >= 6 || m_unitList [i].getDisposal () == 0 || (SpecialWordDataBase.getWord(SpecialWordDataBase.WORD_ID.EFFECT_1) != string.Empty && m_unitList [i].getName ().IndexOf (SpecialWordDataBase.getWord(SpecialWordDataBase.WORD_ID.EFFECT_1)) >= 0)) {
						c.setDim (true);
					}
					if (GameParameter.isSuperLimitBreak(m_unitList [i].getRarity(), m_unitList [i].getLevelcap())) {
						c.setDim (true);
					}
				}

				// Later setDim calls override earlier ones in this loop, so moving these blocks
				// changes which state wins.
				c.addLvIcon (m_unitList [i].getLevel ());
				c.addWeaponRangeIcon (m_unitList [i].getWeaponType ());
				if (m_unitList [i].getNewFlag () == 1) {
					c.addNewIcon ();
				}
				//使用中対応
				if (GlobalDatas.m_userdata.forceCheck (m_unitList [i].getSeverItemID (), -1)) {
					c.addUseIcon ();
					// A unit in use stays tappable outside sell mode, dimmed by m_selectable; in
					// sell mode it is dimmed and untouchable so it cannot be picked.
					if(m_mult_sell_flag != 1){
						c.setDim (!m_selectable);
						c.m_button.m_active = true;
					}else{
						c.setDim (true);
						c.m_button.m_active = false;
					}
					if (GlobalDatas.m_userdata.forceSearchMachine (m_unitList [i].getSeverItemID (), -1).isOp ()) {
						c.addOpIcon ();
					}
				}
				// The second user data set is checked only outside FORCE mode, with the same
				// sell-mode rule.
				if (GlobalDatas_V3.m_userdata.forceCheck (m_unitList [i].getSeverItemID (), -1) && m_startWork != (int)CALL.FORCE) {
					c.addUseV3Icon ();
					if (m_mult_sell_flag != 1) {
						c.setDim (!m_selectable);
						c.m_button.m_active = true;
					} else {
						c.setDim (true);
						c.m_button.m_active = false;
					}
					if (GlobalDatas_V3.m_userdata.forceSearchMachine (m_unitList [i].getSeverItemID (), -1).isOp ()) {
						c.addOpIcon ();
					}
				}
				//ロック対応
				if (m_unitList [i].isLock ()) {
					c.addMyFavoritesIcon ();
					// Locked units cannot be picked in either multi-select mode; in DESIGN and
					// TRADE they are dimmed but keep their button.
					if (m_mult_sell_flag == 1) {
						c.setDim (true);
						c.m_button.m_active = false;
					}
					if (m_mult_lock_flag == 1) {
						c.setDim (true);
						c.m_button.m_active = false;
					}
					if (m_startWork == (int)CALL.DESIGN || m_startWork_save == (int)CALL.DESIGN) {
						c.setDim (true);
					}
					if (m_startWork == (int)CALL.TRADE) {
						c.setDim (true);
					}
				}
				//部隊長対応
				if (GlobalDatas.m_userdata.forceLeaderCheck (m_unitList [i].getSeverItemID (), 0, -1)) {
					c.addLeaderIcon ();
				}
				//売却・ロック対応
				if (m_mult_sell_flag == 1 || m_mult_lock_flag == 1) {
					c.addSell ();
				}
				if (m_mult_sell_flag == 0 && m_mult_lock_flag == 0) {
					c.setSell (false);
				}
				// In sell mode, rarities refused by checkSaleRarity cannot be picked.
				if (m_mult_sell_flag == 1 && !LocalSaveData.checkSaleRarity (m_unitList [i].getRarity ())) {
					c.setDim (true);
					c.m_button.m_active = false;
				}
				//ダイアログ登録中
				if (GameParameter.isItemStatus (0, m_unitList [i].getSeverItemID ())) {
					if (m_mult_sell_flag == 1) {
						c.setDim (true);
						c.m_button.m_active = false;
					}
					if (m_mult_lock_flag == 1) {
						c.setDim (true);
						c.m_button.m_active = false;
					}
					if (m_startWork == (int)CALL.DESIGN || m_startWork_save == (int)CALL.DESIGN) {
						c.setDim (true);
					}
					if (m_startWork == (int)CALL.TRADE) {
						c.setDim (true);
					}

					c.addStatusIcon (GameParameter.getItemStatus (0, m_unitList [i].getSeverItemID ()));
				}
				//Cost対応
				if (m_force_offset != -1) {
					// The cost check compares this unit's cost against the unit now in the slot;
					// the over-cost marker is added only to thumbnails still undimmed at this
					// point.
					MSObject m_msData = MSObject.createObject (GlobalDatas.m_userdata.m_force [m_force_offset] [m_force_index].UnitNumber);
					if (ForceBrigade.ErrorChecker.isCostError (m_force_offset, m_unitList [i].getCost (), m_msData.getCost (), 0, 0) && !c.getDim ()) {
						c.addCostOver ();
						c.setCostOver (true);
					} else {
						c.setCostOver (false);
					}
					if (m_unitList [i].m_suicide_attack != 0 || m_unitList [i].m_suicide_point != 0) {
						c.addSuicideIcon (m_unitList [i].m_suicide_attack, m_unitList [i].m_suicide_point);
					}
					// Outside the suicide list the mark mode is always 0; inside it follows the
					// saved state cycled by button 4.
					c.SetSuisideMarkSkipMode (!m_suicide_flag ? 0 : LocalSaveData.m_ms_suicide_state);
				}
			}
			m_thumbnailObj.Add (c);
		}

		// FORCE mode puts an extra thumbnail in front for the slot-0 choice, disabled when the
		// slot has no unit, and every cell is repositioned so each unit moves one cell on.
		if (m_startWork == (int)CALL.FORCE) {
			ThumbnailObject c = ThumbnailObject.createObject (GameParameter.createUnitThumbnailPath (2));
			c.setImageSize (75f, 75f);
			c.m_button.m_touchSe = 1;
			if (m_force_index != -1 && m_force_offset != -1) {
				if (GlobalDatas.m_userdata.m_force [m_force_offset] [m_force_index].UnitNumber == "0") {
					c.setDim (true);
					c.m_button.m_active = false;
				}
			}
			m_thumbnailObj.Insert (0, c);
			for (int i = 0; i < m_thumbnailObj.Count; i++) {
				m_thumbnailObj [i].m_pos = new Vector3 (m_pos.x + m_anim_offset.x + (80.5f * (i % 8)), m_pos.y + m_anim_offset.y + (80.5f * (i / 8)), m_pos.z);
			}
		}
		// The frame height is recomputed with the same formula as in create, now counting the
		// slot-0 thumbnail.
		int max = m_thumbnailObj.Count % 8 == 0 ? m_thumbnailObj.Count / 8 : m_thumbnailObj.Count / 8 + 1;
		m_listFrame.HeightMax = (max * 75) + (max - 1) * 5.5f > 316.5f ? (max * 75) + (max - 1) * 5.5f : 316.5f;

	}

	/// <summary>
	/// メイン
	/// </summary>
	public void main(IResInput input){
		// While the detail view exists nothing else runs; it is dropped once it reports an end.
		if (m_dataileObject != null) {
			if (m_dataileObject.isEnd () || m_dataileObject.m_end) {
				m_dataileObject = null;
			}
			return;
		}
		if(isNoChange() && MenuScene.m_instance.isFlickMenu()){
			m_isEnd = true;
			return;
		}
		// When the bulk-sale overlay closes with an end type other than 0, every sold id is
		// removed from both lists, sell mode ends, buttons return to their normal sequences 55 and
		// 54, and the page is rebuilt; end type 0 changes nothing but the overlay reference.
		if (m_blockSale2_overlap != null) {
			if (m_blockSale2_overlap.isEnd () || m_blockSale2_overlap.m_end) {
				if (m_blockSale2_overlap.obj.m_end_type == 0) {
				} else {
					for (int j = 0; j < m_mult_sell_list.Count; j++) {
						for (int i = 0; i < m_unitList.Count; i++) {
							if (m_unitList [i].getSeverItemID () == m_mult_sell_list [j]) {
								m_unitList.RemoveAt (i);
							}
						}

						for (int i = 0; i < m_unitListBase.Count; i++) {
							if (m_unitListBase [i].getSeverItemID () == m_mult_sell_list [j]) {
								m_unitListBase.RemoveAt (i);
							}
						}
					}
					m_mult_sell_flag = 0;
					m_mult_sell_list.Clear ();
					m_botton_sort.m_active = true;
					m_botton_sort.m_object.color = new SpriteAnimetion.Color (128, 128, 128, 255);
					m_botton_1.m_active = true;
					m_botton_1.m_object.color = new SpriteAnimetion.Color (128, 128, 128, 255);
					m_botton_2.m_active = true;
					m_botton_2.m_object.ChangeSeq (55);
					m_botton_2.noTouchIndex = m_botton_2.onTouchIndex = 55;
					m_botton_2.m_object.color = new SpriteAnimetion.Color (128, 128, 128, 255);
					m_botton_3.m_active = true;
					m_botton_3.m_object.ChangeSeq (54);
					m_botton_3.noTouchIndex = m_botton_3.onTouchIndex = 54;
					m_botton_3.m_object.color = new SpriteAnimetion.Color (128, 128, 128, 255);
					pageReset ();
					SortManager ();
				}
				m_blockSale2_overlap = null;
				return;
			}
		}
		// Starts non-null, so main goes through this branch until that first animation reports an
		// end; while any push animation plays, input is ignored, and when it ends the m_mode2
		// action runs.
		if (m_push_anim != null) {
			if (m_push_anim.isEnd ()) {
				m_push_anim = null;
				switch (m_mode2) {
				// Enters the multi-select mode whose flag the pressed button set: sort and button
				// 1 are disabled, button 2 becomes the greyed sequence 59 until something is
				// picked, and button 3 becomes the cancel sequence 57.
				case 1://永続セル計画設定
					pageReset ();
					m_botton_sort.m_active = false;
					m_botton_sort.m_object.color = new SpriteAnimetion.Color (64, 64, 64, 255);
					m_botton_1.m_active = false;
					m_botton_1.m_object.color = new SpriteAnimetion.Color (128, 128, 128, 0);
					m_botton_2.m_active = false;
					m_botton_2.m_object.ChangeSeq (59);
					m_botton_2.noTouchIndex = m_botton_2.onTouchIndex = 59;
					m_botton_2.m_object.color = new SpriteAnimetion.Color (64, 64, 64, 255);
					m_botton_3.m_active = true;
					m_botton_3.m_object.ChangeSeq (57);
					m_botton_3.noTouchIndex = m_botton_3.onTouchIndex = 57;
					m_botton_3.m_object.color = new SpriteAnimetion.Color (128, 128, 128, 255);
					m_mode2 = (int)CALL.FORCE;
					break;
				case 3://ロック登録キャンセル
					// Confirmation for releasing every lock; or_lock 2 routes a yes to the
					// all-release path in setCautionLock.
					IResFontSystem.IResStringData[] v00 = new IResFontSystem.IResStringData[2]{
						GameParameter.T("ロック登録カードを全解除しますが\n", 1f, Color.white),
						GameParameter.T("よろしいですか？\n", 1f, Color.white)
					};
					setCautionLock (v00, 2);
					m_mode2 = (int)CALL.FORCE;
					break;
				case 4://一括売却計画決定
					// m_mode2 stays 4 here; the result of this overlay is handled by the overlap
					// block above.
					m_blockSale2_overlap = new BlockSale2_overlap (m_manager, 0, m_mult_sell_list);
					MenuScene.m_instance.addGGeneObject (m_blockSale2_overlap);
					break;
				case 5://一括売却計画キャンセル
					pageReset ();
					m_botton_sort.m_active = true;
					m_botton_sort.m_object.color = new SpriteAnimetion.Color (128, 128, 128, 255);
					m_botton_1.m_active = true;
					m_botton_1.m_object.color = new SpriteAnimetion.Color (128, 128, 128, 255);
					m_botton_2.m_active = true;
					m_botton_2.m_object.ChangeSeq (55);
					m_botton_2.noTouchIndex = m_botton_2.onTouchIndex = 55;
					m_botton_2.m_object.color = new SpriteAnimetion.Color (128, 128, 128, 255);
					m_botton_3.m_active = true;
					m_botton_3.m_object.ChangeSeq (54);
					m_botton_3.noTouchIndex = m_botton_3.onTouchIndex = 54;
					m_botton_3.m_object.color = new SpriteAnimetion.Color (128, 128, 128, 255);
					m_mode2 = (int)CALL.FORCE;
					break;
				case 6://ロック登録決定
					// Confirmation for locking the picked units; or_lock 1 starts the flash and
					// the lock request on yes.
					IResFontSystem.IResStringData[] v01 = new IResFontSystem.IResStringData[2]{
						GameParameter.T("選択したカードをロックしますが\n", 1f, Color.white),
						GameParameter.T("よろしいですか？\n", 1f, Color.white)
					};
					setCautionLock (v01, 1);
					m_mode2 = (int)CALL.FORCE;
					break;
				case 7:
					// The sort overlay hands back sort number, series and filter; an unknown
					// series name clears the series filter, the sort number is saved to the quest
					// or normal slot, and the list is sorted then filtered with the scroll reset.
					MenuScene.m_instance.addGGeneObject (new SortMenuObject2_overlap (m_sortNo, m_seriesNo,
						(int no,int series, IFilterContent filter)=>{
							m_sortNo = (byte)no;
							m_seriesNo = (byte)series;
							m_filter = (UnitFilterMenu.UnitFilterContent)filter;
							m_title_sort.ChangeSeq (SortMenuObject2.sortType1animNo[m_sortNo, 0]);
							if(m_seriesNo != 0){
								string name = SortMenuObject2.getSeriesName (m_seriesNo);
								if (name != null) {
									m_seriesName = SeriesNameScroll.createSeriesNameScroll (new IResVector3 (0,0,0), name);
								} else {
									m_seriesNo = 0;
									m_seriesName = null;
								}
							}
							if(!m_suicide_flag){
								LocalSaveData.msListSortNo = m_sortNo;
							}else{
								LocalSaveData.m_quest_msListSortNo = m_sortNo;
							}
							LocalSaveData.save_file ();
							SortManager (true);
							FilterManager (true);
						},0,1,m_suicide_flag, m_filter));
					m_mode = (int)CALL.FORCE;
					break;
				case 8:
					// Cycles the suicide mark state 0 → 1 → 2 → 0 and mirrors it on button 4 and
					// on every thumbnail without rebuilding the page.
					LocalSaveData.m_ms_suicide_state++;
					LocalSaveData.m_ms_suicide_state %= 3;
					m_botton_4.m_object.ChangeSeq ((short)(57 + LocalSaveData.m_ms_suicide_state));
					for (int j = 0; j < m_thumbnailObj.Count; j++) {
						m_thumbnailObj [j].SetSuisideMarkSkipMode (LocalSaveData.m_ms_suicide_state);
					}
					m_mode2 = (int)CALL.FORCE;
					break;
				}
			}
			return;
		}
		switch (m_mode) {
		case (int)CALL.FORCE:
			// Each button press records its action and starts a push animation at the button's
			// position; the mode flags change right away, before the animation ends.
			if (m_mult_sell_flag == 0 && m_mult_lock_flag == 0) {
				if (m_botton_1 != null && m_botton_1.isTouchUp (input)) {
					m_push_anim = new SpriteAnimeObject ();
					m_push_anim.LoadFromFile (GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
					m_push_anim.ChangeSeq (1);
					m_push_anim.m_speed = GameParameter.button_effect_speed;
					m_push_anim.m_pos.Set (385, 390, 0);
					m_mode2 = 1;
					// Sell mode is entered with an empty pick list and lock mode switched off, so
					// only one multi-select mode is ever on.
					m_mult_sell_flag = 1;
					m_mult_sell_list.Clear ();
					m_mult_lock_flag = 0;
					m_mult_lock_list.Clear ();
					return;
				} else if (m_botton_3 != null && m_botton_3.isTouchUp (input)) {
					m_push_anim = new SpriteAnimeObject ();
					m_push_anim.LoadFromFile (GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
					m_push_anim.ChangeSeq (1);
					m_push_anim.m_speed = GameParameter.button_effect_speed;
					m_push_anim.m_pos.Set (585, 390, 0);
					m_mode2 = 1;
					m_mult_sell_flag = 0;
					m_mult_sell_list.Clear ();
					m_mult_lock_flag = 1;
					m_mult_lock_list.Clear ();
					return;
				} else if (m_botton_2 != null && m_botton_2.isTouchUp (input)) {
					m_push_anim = new SpriteAnimeObject ();
					m_push_anim.LoadFromFile (GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
					m_push_anim.ChangeSeq (1);
					m_push_anim.m_speed = GameParameter.button_effect_speed;
					m_push_anim.m_pos.Set (485, 390, 0);
					m_mode2 = 3;
					return;
				}
			}else if (m_mult_sell_flag == 1) {
				if (m_botton_2 != null && m_botton_2.isTouchUp (input)) {
					m_push_anim = new SpriteAnimeObject ();
					m_push_anim.LoadFromFile (GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
					m_push_anim.ChangeSeq (1);
					m_push_anim.m_speed = GameParameter.button_effect_speed;
					m_push_anim.m_pos.Set (485, 390, 0);
					m_mode2 = 4;
					return;
				} else if (m_botton_3 != null) {
					// The back key cancels sell mode just like button 3.
					if (m_botton_3.isTouchUp (input) || input.isBackKey ()) {
						m_push_anim = new SpriteAnimeObject ();
						m_push_anim.LoadFromFile (GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
						m_push_anim.ChangeSeq (1);
						m_push_anim.m_speed = GameParameter.button_effect_speed;
						m_push_anim.m_pos.Set (585, 390, 0);
						m_mult_sell_flag = 0;
						m_mult_sell_list.Clear ();
						m_mode2 = 5;
						return;
					}
				}
			} else if (m_mult_lock_flag == 1) {
				if (m_botton_2 != null && m_botton_2.isTouchUp (input)) {
					m_push_anim = new SpriteAnimeObject ();
					m_push_anim.LoadFromFile (GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
					m_push_anim.ChangeSeq (1);
					m_push_anim.m_speed = GameParameter.button_effect_speed;
					m_push_anim.m_pos.Set (485, 390, 0);
					m_mode2 = 6;
					return;
				} else if (m_botton_3 != null) {
					if (m_botton_3.isTouchUp (input) || input.isBackKey ()) {
						m_push_anim = new SpriteAnimeObject ();
						m_push_anim.LoadFromFile (GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
						m_push_anim.ChangeSeq (1);
						m_push_anim.m_speed = GameParameter.button_effect_speed;
						m_push_anim.m_pos.Set (585, 390, 0);
						m_mult_lock_flag = 0;
						m_mult_lock_list.Clear ();
						m_mode2 = 5;
						return;
					}
				}
			}
			// No return here, so the list frame still handles touches in the same frame.
			if (m_botton_4 != null && m_botton_4.isTouchUp (input)) {
				m_push_anim = new SpriteAnimeObject ();
				m_push_anim.LoadFromFile (GameResourcesRoot.MENU_PATH + "data/anim/hensei2.bytes");
				m_push_anim.ChangeSeq (60);
				m_push_anim.m_speed = GameParameter.button_effect_speed;
				m_push_anim.m_pos.Set (550, 390, 0);
				m_mode2 = 8;
			}
			// Routes touches to listMain through the list frame callback set in create.
			m_listFrame.main (input);
			if (m_botton_sort != null && m_botton_sort.isTouchUp (input)) {
				m_push_anim = new SpriteAnimeObject ();
				m_push_anim.LoadFromFile (GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
				m_push_anim.ChangeSeq (1);
				m_push_anim.m_speed = GameParameter.button_effect_speed;
				m_push_anim.m_pos.Set (45, 390, 0);
				m_mode2 = 7;
			}
			break;
		case 5:
			// Sort menu mode: input goes only to the sort menu until it ends, then back to idle.
			if (m_sortMenu != null) {
				m_sortMenu.main (input);
				if (m_sortMenu.isEnd ()) {
					m_sortMenu = null;
					m_mode = (int)CALL.FORCE;
				}
				return;
			}
			break;
		case 10:
			if (m_detaileObj != null) {
				m_detaileObj.exec (input,false);
				// A flick of the scene menu forces the detail view to close; its close returns to
				// idle and honours m_idEndWait.
				if(MenuScene.m_instance.isFlickMenu()){
					m_detaileObj.exitForcing ();
				}
				if (m_detaileObj.endCheck ()) {
					m_detaileObj = null;
					m_mode = (int)CALL.FORCE;
					if (m_idEndWait) {
						m_idEndWait = false;
						m_isEnd = true;
					}
				}
			}
			break;
		case 15:
			if (m_blockSale2 != null) {
				m_blockSale2.main (input);
				if (m_blockSale2.isEnd ()) {
					m_blockSale2 = null;
					m_mode = (int)CALL.FORCE;
				}
			}
			break;
		case 20:
			// Waiting state; dialog callbacks move the machine on.
			break;
		case 22:
			m_mode = 10;
			break;
		case 24://ダイアログを解除
			if (m_detaileObj != null) {
				m_detaileObj.exitForcing ();
			}
			m_mode = 10;
			break;
		case 30://売却結果送信
			// Mode 99 is set before the request starts so the request is not sent again on the
			// next frame; the network callbacks choose 31 or 10.
			m_mode = 99;
			connect_Disposel ();
			break;
		case 31://売却結果受信
			// A single sale adds the sale capital bounded to 0 through 999999999, clears the lock,
			// and removes the unit from the base list, the save data and the view.
			if (m_mult_sell_flag == 0) {
				GlobalDatas.m_userdata.m_capital += m_unitList [m_listSelectNoNow].getDisposalCapital ();
				GlobalDatas.m_userdata.m_capital = Common.CLAMP (999999999, 0, GlobalDatas.m_userdata.m_capital);
				m_unitList [m_listSelectNoNow].setLock (0);
				GlobalDatas.m_userdata.lock_release_ms (m_unitList [m_listSelectNoNow].getSeverItemID ());
				MSObject sold = m_unitList [m_listSelectNoNow];
				for (int i = 0; i < m_unitListBase.Count; i++) {
					if (m_unitListBase [i].getSeverItemID () == sold.getSeverItemID ()) {
						m_unitListBase.RemoveAt (i);
					}
				}
				// The save entry and the list entry are removed through the unit taken before any
				// removal, so shifted indices do not matter.
				GlobalDatas.m_userdata.m_units.Remove (sold.getSaveData ());
				m_unitList.Remove (sold);
			}
			// SortManager rebuilds the page again after the removal, so the thumbnails match the
			// shortened list.
			pageReset ();
			SortManager (false);
			m_mode = 32;
			break;
		case 32://売却メッセージ
			m_mode = 20;
			setCautionSingleCapital ();
			break;
		case 40://ロック結果送信
			m_mode = 99;
			connect_Lock ();
			break;
		case 41://ロック結果受信
			// Clears lock_flag on every save entry, matching the request built in
			// createLockThread.
			if (m_all_lock_release) {
				for (int i = 0; i < GlobalDatas.m_userdata.m_units.Count; i++) {
					if (GlobalDatas.m_userdata.m_units [i].lock_flag == 1) {
						GlobalDatas.m_userdata.m_units [i].lock_flag = 0;
					}
				}
				m_all_lock_release = false;
				m_lock_msg = 0;
			} else if (m_mult_lock_flag == 0) {
				// A single lock toggles the local state the same way the request did, and records
				// which message to show.
				if (m_unitList [m_listSelectNoNow].isLock ()) {
					m_unitList [m_listSelectNoNow].setLock (0);
					GlobalDatas.m_userdata.lock_release_ms (m_unitList [m_listSelectNoNow].getSeverItemID ());
					m_lock_msg = 0;
					Debug.Log ("<color=red>0</color>");
				} else {
					m_unitList [m_listSelectNoNow].setLock (1);
					m_lock_msg = 1;
					Debug.Log ("<color=red>1</color>");
				}
			} else {
				// For a multi lock, the local update waits until the flash is fully shown; until
				// then mode 41 repeats every frame.
				if (m_flash != 2) {
					break;
				}
				for (int i = 0; i < m_mult_lock_list.Count; i++) {
					for (int j = 0; j < GlobalDatas.m_userdata.m_units.Count(); j++) {
						if (GlobalDatas.m_userdata.m_units [j].m_item_id == m_mult_lock_list [i]) {
							GlobalDatas.m_userdata.m_units [j].lock_flag = 1;
							break;
						}
					}
				}
				m_lock_msg = 1;
			}
			// Starts the fade-out and marks the lock round as finished, then restores the normal
			// button set.
			m_flash = 3;
			m_mult_lock_flag = 2;
			m_mult_lock_list.Clear ();
			m_botton_sort.m_active = true;
			m_botton_sort.m_object.color = new SpriteAnimetion.Color (128, 128, 128, 255);
			m_botton_1.m_active = true;
			m_botton_1.m_object.color = new SpriteAnimetion.Color (128, 128, 128, 255);
			m_botton_2.m_active = true;
			m_botton_2.m_object.ChangeSeq (55);
			m_botton_2.noTouchIndex = m_botton_2.onTouchIndex = 55;
			m_botton_2.m_object.color = new SpriteAnimetion.Color (128, 128, 128, 255);
			m_botton_3.m_active = true;
			m_botton_3.m_object.ChangeSeq (54);
			m_botton_3.noTouchIndex = m_botton_3.onTouchIndex = 54;
			m_botton_3.m_object.color = new SpriteAnimetion.Color (128, 128, 128, 255);
			m_mode = 42;
			break;
		case 42:
			// Waits for the fade-out to reach 0; after a single lock the flash alpha is already 0,
			// so the first draw ends it and the message follows on the next frame.
			if (m_mult_lock_flag == 2 && m_flash != 0) {
				break;
			} else {
				m_mode = 20;
				setCautionSingleLock (m_lock_msg);
			}
			break;
		}
		if (m_title != null) {
			m_title.Update ();
		}
		if (m_title_sort != null) {
			m_title_sort.Update ();
		}
		// In LIST idle mode, button 2 is enabled only when lock_mslist_check reports true; this
		// runs after the switch, so it overrides the colours set there.
		if (m_startWork == 1 && m_botton_2 != null) {
			if (m_mult_sell_flag == 0 && m_mult_lock_flag == 0) {
				m_botton_2.m_object.color = new SpriteAnimetion.Color (64, 64, 64, 255);
				m_botton_2.m_active = false;
				if (GlobalDatas.m_userdata.lock_mslist_check ()) {
					m_botton_2.m_object.color = new SpriteAnimetion.Color (128, 128, 128, 255);
					m_botton_2.m_active = true;
				}
			}
		}
		if (m_startWork == 1 && m_botton_2 != null) {
			// In multi-select, button 2 is the confirm button and is enabled only while at least
			// one unit is picked.
			if (m_mult_sell_flag == 1 || m_mult_lock_flag == 1) {
				if (m_mult_sell_list.Count > 0 || m_mult_lock_list.Count > 0) {
					m_botton_2.m_object.color = new SpriteAnimetion.Color (128, 128, 128, 255);
					m_botton_2.m_active = true;
				}else{
					m_botton_2.m_object.color = new SpriteAnimetion.Color (64, 64, 64, 255);
					m_botton_2.m_active = false;
				}
			}
		}

		ThumbnailObject.updateAnimetion ();

		if (m_seriesNo != 0  && m_seriesName != null) {
			m_seriesName.main (input);
		}
	}

	/// <summary>
	/// 絵の描画処理
	/// </summary>
	public void draw() {
		// Positions are reapplied every frame so the horizontal slide offset moves the frame,
		// buttons and titles together.
		m_listFrame.m_pos.set (30 + m_anim_offset.x, 100 + m_anim_offset.y, 0);
		m_listFrame.draw ();
		if (m_botton_sort != null) {
			m_botton_sort.Pos.Set (45 + m_anim_offset.x, 390, 0);
			m_botton_sort.draw ();
		}
		if (m_botton_1 != null) {
			m_botton_1.Pos.Set (385 + m_anim_offset.x, 390, 0);
			m_botton_1.draw ();
		}
		if (m_botton_2 != null) {
			m_botton_2.Pos.Set (485 + m_anim_offset.x, 390, 0);
			m_botton_2.draw ();
		}
		if (m_botton_3 != null) {
			m_botton_3.Pos.Set (585 + m_anim_offset.x, 390, 0);
			m_botton_3.draw ();
		}
		if (m_botton_4 != null) {
			m_botton_4.Pos.Set (550 + m_anim_offset.x, 390, 0);
			m_botton_4.draw ();
		}

		// Sell mode shows the picked count over ALL_SALE_MAX, otherwise the unit count over
		// storage; each number is drawn as three digits, the digit plus 9 giving the sequence, so
		// 47 draws sequences 9, 13 and 16.
		if (m_mult_sell_flag == 1) {
			m_storage_num.drawSetSequenceAndTime (81, 0, Matrix44.createTranslate (420 + m_anim_offset.x, 65, 0));

			m_storage_num.drawSetSequenceAndTime (8, 0, Matrix44.createTranslate (555 + m_anim_offset.x, 65, 0));
			int size = m_mult_sell_list.Count;

			m_storage_num.drawSetSequenceAndTime ((short)((size / 100)+9), 0, Matrix44.createTranslate (510 + m_anim_offset.x, 65, 0));
			size = size % 100;

			m_storage_num.drawSetSequenceAndTime ((short)((size / 10)+9), 0, Matrix44.createTranslate (525 + m_anim_offset.x, 65, 0));
			size = size % 10;

			m_storage_num.drawSetSequenceAndTime ((short)((size)+9), 0, Matrix44.createTranslate (540 + m_anim_offset.x, 65, 0));
			int all = ALL_SALE_MAX;
			m_storage_num.drawSetSequenceAndTime ((short)((all / 100)+9), 0, Matrix44.createTranslate (570 + m_anim_offset.x, 65, 0));
			all = all % 100;

			m_storage_num.drawSetSequenceAndTime ((short)((all / 10)+9), 0, Matrix44.createTranslate (585 + m_anim_offset.x, 65, 0));
			all = all % 10;

			m_storage_num.drawSetSequenceAndTime ((short)((all)+9), 0, Matrix44.createTranslate (600 + m_anim_offset.x, 65, 0));
		} else {
			if (m_storage_num != null) {
				m_storage_num.drawSetSequenceAndTime (72, 0, Matrix44.createTranslate (485 + m_anim_offset.x, 65, 0));	// 所持勲章	

				m_storage_num.drawSetSequenceAndTime (8, 0, Matrix44.createTranslate (555 + m_anim_offset.x, 65, 0));
				int size = GlobalDatas.m_userdata.m_units.Count;

				m_storage_num.drawSetSequenceAndTime ((short)((size / 100)+9), 0, Matrix44.createTranslate (510 + m_anim_offset.x, 65, 0));
				size = size % 100;

				m_storage_num.drawSetSequenceAndTime ((short)((size / 10)+9), 0, Matrix44.createTranslate (525 + m_anim_offset.x, 65, 0));
				size = size % 10;

				m_storage_num.drawSetSequenceAndTime ((short)((size)+9), 0, Matrix44.createTranslate (540 + m_anim_offset.x, 65, 0));
				short all = GlobalDatas.m_userdata.m_unit_storage;
				m_storage_num.drawSetSequenceAndTime ((short)((all / 100)+9), 0, Matrix44.createTranslate (570 + m_anim_offset.x, 65, 0));
				all = (short)(all % 100);

				m_storage_num.drawSetSequenceAndTime ((short)((all / 10)+9), 0, Matrix44.createTranslate (585 + m_anim_offset.x, 65, 0));
				all = (short)(all % 10);

				m_storage_num.drawSetSequenceAndTime ((short)((all)+9), 0, Matrix44.createTranslate (600 + m_anim_offset.x, 65, 0));
			}
		}
		if (m_push_anim != null) {
			m_push_anim.Update ();
			m_push_anim.Draw ();
		}

		if (m_title != null) {
			m_title.m_pos.Set (40 + m_anim_offset.x, 55, 0);
			m_title.Update ();
			m_title.Draw ();
		}
		if (m_title_sort != null) {
			m_title_sort.m_pos.Set (140 + m_anim_offset.x, 380, 0);
			m_title_sort.Update ();
			m_title_sort.Draw ();
		}

		if (m_seriesNo != 0  && m_seriesName != null) {
			m_seriesName.m_frame.m_pos.set (144 + m_anim_offset.x, 415, 0);
			m_seriesName.draw ();
		}

		if (m_rare_anim != null) {
			m_rare_anim.Update ();
			m_rare_anim.Draw ();
		}

		// The detail view is drawn after the text buffer is flushed and the depth cleared, over a
		// full-screen 720 × 480 sprite, so it covers the list.
		if (m_detaileObj != null) {
			IRes2DManager.textBufferDraw ();
			IRes2DManager.clearDepth (0f, 0f, 720f, 480f, 100f);
			IRes2DManager.drawSprite (string.Empty, 0f, 0f, 720f, 480f, 0f, 0f, 0f, 0f, 0.75f, 0f, 0f, 1f, 1f);
			m_detaileObj.draw (0);
		}

		if (m_blockSale2 != null) {
			m_blockSale2.draw ();
		}

		if (m_sortMenu != null) {
			m_sortMenu.draw ();
		}

		// The flash alpha moves by 0.1 per draw, so fading in or out takes about ten frames; state
		// 1 stops at 1.0 and moves to 2, state 3 stops at 0 and turns the flash off.
		if (m_flash != 0) {
			if (m_flash == 1) {
				m_flash_alpha += m_flash_alpha_add;
				if(m_flash_alpha > 1.0f){
					m_flash_alpha = 1.0f;
					m_flash = 2;
				}
			}
			if (m_flash == 3) {
				m_flash_alpha -= m_flash_alpha_add;
				if (m_flash_alpha < 0.0f) {
					m_flash_alpha = 0.0f;
					m_flash = 0;
				}
			}
			IRes2DManager.drawSprite (string.Empty, 0.0f, 0.0f, 720.0f, 480.0f, 0, Matrix44.createTranslate (0f, 0f, 0f), 0.5f, 0.5f, 0.5f, m_flash_alpha, 0f, 0f, 0f, 0f);
		}
	}
		
	/// <summary>
	/// キャラ一覧　メインコール
	/// </summary>
	public bool fonc_list_main(){
		// In a multi-select mode a tap toggles the unit's membership in the pick list and its
		// marker; the function always returns false.
		if (m_mult_sell_flag == 1 || m_mult_lock_flag == 1) {
			if (m_mult_sell_flag == 1) {
				// Sale picks are refused for rarities that checkSaleRarity rejects, with an OK
				// dialog that returns to idle.
				if (!LocalSaveData.checkSaleRarity (m_unitList [m_listSelectNoNow].getRarity ())) {
					IResFontSystem.IResStringData[] v00 = new IResFontSystem.IResStringData[1] {
						GameParameter.T ("ＳＲＡＲＥ以上のカードは一括売却できません。", 1f, Color.white)
					};
					CautionObjectOk.createAddObject (()=>{
						m_mode = (int)CALL.FORCE;
						MenuScene.m_instance.m_cautionObject = null;
					},
						v00
					);
					return false;
				}
				bool in_object = false;
				for (int i = 0; i < m_mult_sell_list.Count; i++) {
					if (m_mult_sell_list [i] == m_unitList [m_listSelectNoNow].getSeverItemID ()) {
						in_object = true;
						break;
					}
				}
				if (!in_object) {
					// The limit is checked only when adding, so removing a pick always works.
					if (m_mult_sell_list.Count >= ALL_SALE_MAX) {
						IResFontSystem.IResStringData[] v00 = new IResFontSystem.IResStringData[3] {
							GameParameter.T ("一度に売却できるのは", 1f, Color.white),
							GameParameter.T (ALL_SALE_MAX.ToString () + "件", 1f, Color.red),
							GameParameter.T ("までです。\n", 1f, Color.white)
						};
						CautionObjectOk.createAddObject (()=>{
							m_mode = (int)CALL.FORCE;
							MenuScene.m_instance.m_cautionObject = null;
						},
							                             v00
						);
						return false;
					} else {
						m_thumbnailObj [m_listSelectNoNow].setSell (true);
						m_mult_sell_list.Add (m_unitList [m_listSelectNoNow].getSeverItemID ());
					}
				} else {
					m_thumbnailObj [m_listSelectNoNow].setSell (false);
					m_mult_sell_list.Remove (m_unitList [m_listSelectNoNow].getSeverItemID ());
				}
			} else if (m_mult_lock_flag == 1) {
				bool in_object = false;
				for (int i = 0; i < m_mult_lock_list.Count; i++) {
					if (m_mult_lock_list [i] == m_unitList [m_listSelectNoNow].getSeverItemID ()) {
						in_object = true;
						break;
					}
				}
				if (!in_object) {
					m_thumbnailObj [m_listSelectNoNow].setSell (true);
					m_mult_lock_list.Add (m_unitList [m_listSelectNoNow].getSeverItemID ());
				} else {
					m_thumbnailObj [m_listSelectNoNow].setSell (false);
					m_mult_lock_list.Remove (m_unitList [m_listSelectNoNow].getSeverItemID ());
				}
			}
			return false;
		}
		// Outside multi-select the tap opens a detail view: a read-only one for units with item
		// status 0, a lock-only one for units in use in a force, and one with a sale button
		// otherwise, except for locked units.
		if (GameParameter.isItemStatus (0, m_unitList [m_listSelectNoNow].getSeverItemID ())) {
			MenuScene.m_instance.addGGeneObject (new DetaileTest3_ID (new Vector3 (0, 0, 0), DetaileObject3.START.SLIDE_RIGHT, DetaileObject3.DATATYPE.INDEX_UNIT,
				m_unitList [m_listSelectNoNow].getSeverItemID (), DetaileObject3.UP_BUTTON.END, DetaileObject3.CENTER_BUTTON.END, null, null, null));
		} else if (GlobalDatas.m_userdata.forceCheck (m_unitList [m_listSelectNoNow].getSeverItemID (), -1)) {
			// For a unit in a force, the detail view shows its force machine parameters; its lock
			// button runs the lock confirmation.
			m_dataileObject = new DetaileTest3 (GlobalDatas.m_userdata.forceSearchMachine (m_unitList [m_listSelectNoNow].getSeverItemID (), -1),
				DetaileObject3.START.SLIDE_RIGHT,DetaileObject3.DATATYPE.MASHINE_UNIT,m_unitList [m_listSelectNoNow].isLock () ? DetaileObject3.UP_BUTTON.ICHIOSHI_RELEASE : DetaileObject3.UP_BUTTON.END,DetaileObject3.CENTER_BUTTON.END,
				() => {
					if (!m_unitList [m_listSelectNoNow].isLock ()) {//ロック
						IResFontSystem.IResStringData[] v00 = new IResFontSystem.IResStringData[2] {
							GameParameter.T ("このカードをロックしますが\n", 1f, Color.white),
							GameParameter.T ("よろしいですか？\n", 1f, Color.white)
						};
						object_setCautionLock (v00);
					} else {//ロック解除
						IResFontSystem.IResStringData[] v01 = new IResFontSystem.IResStringData[2] {
							GameParameter.T ("このカードのロックを解除しますが\n", 1f, Color.white),
							GameParameter.T ("よろしいですか？\n", 1f, Color.white)
						};
						object_setCautionLock (v01);
					}
				}
			);
			MenuScene.m_instance.addGGeneObject (m_dataileObject);
		} else if (GlobalDatas_V3.m_userdata.forceCheck (m_unitList [m_listSelectNoNow].getSeverItemID (), -1)) {
			MachineParameter para = MachineParameter.createObjectNormal (MSObject.createObject (m_unitList [m_listSelectNoNow].getSeverItemID ()));
			m_dataileObject = new DetaileTest3 (para,
				DetaileObject3.START.SLIDE_RIGHT,DetaileObject3.DATATYPE.MASHINE_UNIT,m_unitList [m_listSelectNoNow].isLock () ? DetaileObject3.UP_BUTTON.ICHIOSHI_RELEASE : DetaileObject3.UP_BUTTON.END,DetaileObject3.CENTER_BUTTON.DISPOSAL,
				() => {
					if (!m_unitList [m_listSelectNoNow].isLock ()) {//ロック
						IResFontSystem.IResStringData[] v00 = new IResFontSystem.IResStringData[2] {
							GameParameter.T ("このカードをロックしますが\n", 1f, Color.white),
							GameParameter.T ("よろしいですか？\n", 1f, Color.white)
						};
						object_setCautionLock (v00);
					} else {//ロック解除
						IResFontSystem.IResStringData[] v01 = new IResFontSystem.IResStringData[2] {
							GameParameter.T ("このカードのロックを解除しますが\n", 1f, Color.white),
							GameParameter.T ("よろしいですか？\n", 1f, Color.white)
						};
						object_setCautionLock (v01);
					}
				}
			);
			MenuScene.m_instance.addGGeneObject (m_dataileObject);
		} else if (m_unitList [m_listSelectNoNow].isLock ()) {
			MachineParameter para = MachineParameter.createObjectNormal (MSObject.createObject (m_unitList [m_listSelectNoNow].getSeverItemID ()));
			m_dataileObject = new DetaileTest3 (para,
				DetaileObject3.START.SLIDE_RIGHT,DetaileObject3.DATATYPE.MASHINE_UNIT,m_unitList [m_listSelectNoNow].isLock () ? DetaileObject3.UP_BUTTON.ICHIOSHI_RELEASE : DetaileObject3.UP_BUTTON.END,DetaileObject3.CENTER_BUTTON.END,
				() => {
					if (!m_unitList [m_listSelectNoNow].isLock ()) {//ロック
						IResFontSystem.IResStringData[] v00 = new IResFontSystem.IResStringData[2] {
							GameParameter.T ("このカードをロックしますが\n", 1f, Color.white),
							GameParameter.T ("よろしいですか？\n", 1f, Color.white)
						};
						object_setCautionLock (v00);
					} else {//ロック解除
						IResFontSystem.IResStringData[] v01 = new IResFontSystem.IResStringData[2] {
							GameParameter.T ("このカードのロックを解除しますが\n", 1f, Color.white),
							GameParameter.T ("よろしいですか？\n", 1f, Color.white)
						};
						object_setCautionLock (v01);
					}
				}
			);
			MenuScene.m_instance.addGGeneObject (m_dataileObject);
		} else {
			MachineParameter para = MachineParameter.createObjectNormal (MSObject.createObject (m_unitList [m_listSelectNoNow].getSeverItemID ()));
			m_dataileObject = new DetaileTest3 (para,
				DetaileObject3.START.SLIDE_RIGHT,DetaileObject3.DATATYPE.MASHINE_UNIT,m_unitList [m_listSelectNoNow].isLock () ? DetaileObject3.UP_BUTTON.ICHIOSHI_RELEASE : DetaileObject3.UP_BUTTON.END,DetaileObject3.CENTER_BUTTON.DISPOSAL,
				() => {
					if (!m_unitList [m_listSelectNoNow].isLock ()) {//ロック
						IResFontSystem.IResStringData[] v00 = new IResFontSystem.IResStringData[2] {
							GameParameter.T ("このカードをロックしますが\n", 1f, Color.white),
							GameParameter.T ("よろしいですか？\n", 1f, Color.white)
						};
						object_setCautionLock (v00);
					} else {//ロック解除
						IResFontSystem.IResStringData[] v01 = new IResFontSystem.IResStringData[2] {
							GameParameter.T ("このカードのロックを解除しますが\n", 1f, Color.white),
							GameParameter.T ("よろしいですか？\n", 1f, Color.white)
						};
						object_setCautionLock (v01);
					}
				},
				() => {
					// Rarity 3 and up gets the warning version of the sale prompt; both versions
					// show current capital and the bounded total after the sale.
					if (m_unitList [m_listSelectNoNow].getRarity () >= 3) {
						IResFontSystem.IResStringData[] v00 = new IResFontSystem.IResStringData[7] {
							GameParameter.T ("※※注意※※", 1f, Color.red),
							GameParameter.T ("\nRARE以上のカードを選択中です。", 1f, Color.red),
							GameParameter.T ("\n" + m_unitList [m_listSelectNoNow].getDisposalCapital () + "CAPITALで、売却しますか？", 1f, Color.white),
							GameParameter.T ("\n" + GlobalDatas.m_userdata.m_capital.ToString (), 1f, new Color (0f, 1f, 1f, 1f)),
							GameParameter.T ("CAPITAL → ", 1f, Color.white),
							GameParameter.T (Common.CLAMP (999999999, 0, GlobalDatas.m_userdata.m_capital + m_unitList [m_listSelectNoNow].getDisposalCapital ()).ToString (), 1f, Color.red),
							GameParameter.T ("CAPITAL", 1f, Color.white)
						};
						object_setCautionSell (v00);
					} else {
						IResFontSystem.IResStringData[] v00 = new IResFontSystem.IResStringData[5] {
							GameParameter.T (m_unitList [m_listSelectNoNow].getDisposalCapital () + "CAPITALで、売却しますか？\n", 1f, Color.white),
							GameParameter.T (GlobalDatas.m_userdata.m_capital.ToString (), 1f, new Color (0f, 1f, 1f, 1f)),
							GameParameter.T ("CAPITAL → ", 1f, Color.white),
							GameParameter.T (Common.CLAMP (999999999, 0, GlobalDatas.m_userdata.m_capital + m_unitList [m_listSelectNoNow].getDisposalCapital ()).ToString (), 1f, Color.red),
							GameParameter.T ("CAPITAL", 1f, Color.white)
						};
						object_setCautionSell (v00);
					}
				}
			);
			MenuScene.m_instance.addGGeneObject (m_dataileObject);
		}
		return false;
	}

	/// <summary>
	/// デザイン画面
	/// </summary>
	public void fonc_design_main() {
		// A dimmed thumbnail is ignored; otherwise the unit is reported and the list ends.
		if(m_thumbnailObj[m_listSelectNoNow].getDim()){
			return;
		}
		Call ();
		m_isEnd = true;
	}

	/// <summary>
	/// トレード画面
	/// </summary>
	public void fonc_trade_main() {
		// The same handler serves DESIGN and TRADE, but only TRADE explains why a dimmed unit
		// cannot be chosen; in DESIGN the tap is silently ignored.
		if(m_thumbnailObj[m_listSelectNoNow].getDim()){
			if (m_startWork == (int)CALL.TRADE) {
				IResFontSystem.IResStringData[] data = new IResFontSystem.IResStringData[1] {
					GameParameter.T ("部隊編成に登録済みのカード\nＵＲＡＲＥ以上のカード\n一部の特別なカード\n超限界突破しているカードはトレード不可となります。", 1f, Color.white)
				};
				CautionObjectOk.createAddObject (()=>{
					m_mode = 0;
					MenuScene.m_instance.m_cautionObject = null;
				},data
				);
			}
			return;
		}
		Call ();
		m_isEnd = true;
	}

	public void fonc_trade_main2() {
		// A long press on a dimmed unit only shows a read-only detail; otherwise the detail's
		// decide button reports the unit, sets the flick flag and ends the list.
		if(m_thumbnailObj[m_listSelectNoNow].getDim()){
			MenuScene.m_instance.addGGeneObject (new DetaileTest3_ID (new Vector3 (0, 0, 0), DetaileObject3.START.SLIDE_RIGHT, DetaileObject3.DATATYPE.INDEX_UNIT,
				m_unitList [m_listSelectNoNow].getSeverItemID (), DetaileObject3.UP_BUTTON.END, DetaileObject3.CENTER_BUTTON.END, null, null, null));
			return;
		}
		MachineParameter para = MachineParameter.createObjectNormal (MSObject.createObject (m_unitList [m_listSelectNoNow].getSeverItemID ()));
		MenuScene.m_instance.addGGeneObject (new DetaileTest3 (para,
			DetaileObject3.START.SLIDE_RIGHT,DetaileObject3.DATATYPE.MASHINE_UNIT,DetaileObject3.UP_BUTTON.END,DetaileObject3.CENTER_BUTTON.DECIDE,null,
			()=>{
				Call ();
				MenuScene.m_instance.setFlickFlag( true );
				m_isEnd = true;
			}
			,null
		));
	}

	/// <summary>
	/// 編成メイン画面
	/// </summary>
	public void fonc_foce_main() {
		// The + 1 skips the slot-0 thumbnail that pageReset puts in front in FORCE mode.
		if (m_thumbnailObj [m_listSelectNoNow + 1].getDim ()) {
			return;
		}
		Call ();
		m_isEnd = true;
	}

	public void fonc_foce_main2() {
		// Dimmed, item-status and already-in-force units get only a read-only detail on long
		// press.
		if(m_thumbnailObj[m_listSelectNoNow + 1].getDim() || GameParameter.isItemStatus(0,m_unitList [m_listSelectNoNow].getSeverItemID()) || GlobalDatas.m_userdata.forceCheck(m_unitList [m_listSelectNoNow].getSeverItemID(),-1)){
			MenuScene.m_instance.addGGeneObject (new DetaileTest3_ID (new Vector3 (0, 0, 0), DetaileObject3.START.SLIDE_RIGHT, DetaileObject3.DATATYPE.INDEX_UNIT,
				m_unitList [m_listSelectNoNow].getSeverItemID (), DetaileObject3.UP_BUTTON.END, DetaileObject3.CENTER_BUTTON.END, null, null, null));
			return;
		}
		MachineParameter para = MachineParameter.createObjectNormal (MSObject.createObject (m_unitList [m_listSelectNoNow].getSeverItemID ()));
		MenuScene.m_instance.addGGeneObject (new DetaileTest3 (para,
			DetaileObject3.START.SLIDE_RIGHT,DetaileObject3.DATATYPE.MASHINE_UNIT,DetaileObject3.UP_BUTTON.END,DetaileObject3.CENTER_BUTTON.DECIDE,null,
			()=>{
				Call ();
				MenuScene.m_instance.setFlickFlag( true );
				m_isEnd = true;
			}
			,null
		));
	}

	public int listMain(IResInput input){
		// At most one tap or long press is handled per frame because every handled touch breaks
		// the loop.
		for (int i = 0; i < m_thumbnailObj.Count; i++) {
			
			if(m_startWork == (int)CALL.LIST){
				if (m_thumbnailObj [i].isTouchUp (input)) {//普通の操作
					if (i > m_unitList.Count()) {
						break;
					}
					m_listSelectNoNow = i;
					fonc_list_main ();
					break;
				}
			}
			if (m_startWork == (int)CALL.TRADE) {
				if (m_thumbnailObj [i].isTouchUp (input)) {//普通の操作
					if (i > m_unitList.Count()) {
						break;
					}
					m_listSelectNoNow = i;
					fonc_trade_main ();
					break;
				}
				if (m_thumbnailObj [i].isLongTouchUp (input,20)) {//長押し
					if (i > m_unitList.Count()) {
						break;
					}
					m_listSelectNoNow = i;
					fonc_trade_main2 ();
					break;
				}
			}

			if (m_startWork == (int)CALL.FORCE) {
				if (m_thumbnailObj [i].isTouchUp (input)) {//普通の操作
					// Thumbnail 0 in FORCE mode reports "0" through Call2 and ends the list.
					if (i == 0) {//合体ボックスを選択時
						Call2 ();
						m_isEnd = true;
					} else {
						if (i > m_unitList.Count()) {
							break;
						}
						m_listSelectNoNow = i - 1;
						fonc_foce_main ();
					}
					break;
				}
				if (m_thumbnailObj [i].isLongTouchUp (input,20)) {//長押し
					if (i == 0) {//合体ボックスを選択時
						Call2 ();
						m_isEnd = true;
					} else {
						if (i > m_unitList.Count()) {
							break;
						}
						m_listSelectNoNow = i - 1;
						fonc_foce_main2 ();
					}
					break;
				}
			}
			if (m_startWork == (int)CALL.DESIGN) {
				if (m_thumbnailObj [i].isTouchUp (input)) {//普通の操作
					if (i > m_unitList.Count()) {
						break;
					}
					m_listSelectNoNow = i;
					fonc_trade_main ();
					break;
				}
				if (m_thumbnailObj [i].isLongTouchUp (input,20)) {//長押し
					if (i > m_unitList.Count()) {
						break;
					}
					m_listSelectNoNow = i;
					fonc_trade_main2 ();
					break;
				}
			}
		}
		bool rare = false;
		// The rare animation stays on while any picked sale unit with rarity 5 or more has an
		// active thumbnail, and is dropped as soon as none does.
		for (int i = 0; i < m_thumbnailObj.Count; i++) {
			if (!m_thumbnailObj [i].m_button.m_active) {
				continue;
			}
			if (i >= m_unitList.Count()) {
				break;
			}
			if (m_mult_sell_flag == 1) {
				for (int j = 0; j < m_mult_sell_list.Count; j++) {
					if(m_mult_sell_list [j] == m_unitList [i].getSeverItemID () && m_unitList [i].getRarity () >= 5){
						rare = true;
						break;
					}
				}
			}
		}
		if (rare) {
			if (m_rare_anim == null) {
				m_rare_anim = new SpriteAnimeObject ();
				m_rare_anim.LoadFromFile (GameResourcesRoot.MENU_PATH + "data/anim/rare2.bytes");
				m_rare_anim.ChangeSeq (0);
				m_rare_anim.m_pos.Set (0, 0, 0);
			}
		} else {
			m_rare_anim = null;
		}
		// The list frame callback needs an int; the value is always 0.
		return 0;
	}

	public void listDraw(IResVector3 scroll ){

		bool end = true;

		// Thumbnails run in row order, so once a visible one has been drawn, the first one out of
		// view ends the loop.
		for (int i = 0; i < m_thumbnailObj.Count; i++) {
			if (i >= m_thumbnailObj.Count()) {
				break;
			}
			if (m_listFrame.drawScope (m_thumbnailObj [i].m_pos.y, m_thumbnailObj [i].m_pos.y +70)) {
				end = false;
				m_thumbnailObj [i].draw ();
				m_thumbnailObj [i].drawIcon ();
			} else {
				if (!end) {
					break;
				}
			}
		}
	}

	/// <summary>
	/// ロック登録メッセージ
	/// </summary>
	/// <param name="flag">キャンセル or 登録</param>
	public void setCautionSingleLock(byte flag = 0){
		// Closing the message leaves multi-lock mode, returns to idle and sorts again so lock
		// state changes show in the order.
		IResFontSystem.IResStringData[] v00 = new IResFontSystem.IResStringData[1] {
			GameParameter.T (flag == 1 ? "ロック登録しました。\n" : "ロック登録を解除しました。\n", 1f, Color.white)
		};
		CautionObjectOk.createAddObject (()=>{
			m_mult_lock_flag = 0;
			m_mode = (int)CALL.FORCE;
			SortManager(false);
			MenuScene.m_instance.m_cautionObject = null;
		},v00
		);
	}
	public void setCautionLock(IResFontSystem.IResStringData[] message, byte or_lock){
		// Yes with or_lock 1 sends the lock request through mode 40, with the flash only in
		// multi-lock; any other or_lock releases every lock with the flash.
		CautionObjectYesNo.createAddObject (() => {
			if(or_lock == 1){
				m_mode = 40;
				if(m_mult_lock_flag == 1){
					m_flash = 1;
				}
			}else{
				m_all_lock_release = true;
				m_mode = 40;
				m_flash = 1;
			}
			MenuScene.m_instance.m_cautionObject = null;
		}, () => {
			// No returns to idle for the all-release prompt and for multi-lock, and to the detail
			// view through mode 22 for a single lock.
			if(or_lock == 2){
				m_mode = 0;
			}else{
				if(m_mult_lock_flag == 0){
					m_mode = 22;
				}else{
					m_mode = 0;
				}
			}
			MenuScene.m_instance.m_cautionObject = null;
		}, message);
	}

	/// <summary>
	/// Without a callback, Call and Call2 do nothing and the list still ends.
	/// </summary>
	public void setCallBack (Callback call) {
		m_callId = call;
	}

	protected delegate void CallMain ();
	protected CallMain m_main;
	protected CallMain m_draw;

	/// <summary>
	/// Receives the chosen unit's server item id, or "0" for the slot-0 choice in FORCE mode.
	/// </summary>
	public delegate void				Callback			(string id);
	public Callback						m_callId;

	public void Call() {
		if (m_callId != null) {
			m_callId(m_unitList[m_listSelectNoNow].getSeverItemID());
		}
	}

	public void Call2() {
		if (m_callId != null) {
			m_callId("0");
		}
	}

	void connect_Disposel (){
		// A ticket is fetched first and the sale request follows; a ticket failure returns to mode
		// 10.
		m_manager.connectStart ( new NetworkThreadObject[2] {
			LocalSaveData.createGetTicketThread( m_manager ,NetworkSetting.IS_DUMMY_CONNECT_UNITLIST,
				()=>{
					m_mode = 10;
				}
			),
			createDisposelThread( NetworkSetting.IS_DUMMY_CONNECT_UNITLIST )
		} );
	}

	NetworkThreadObject createDisposelThread( bool dummy = true ) {

		// The unit id and sale capital are read now, when the thread is built, while the request
		// body is built later and takes the ticket id at that time.
		List<string> ids = new List<string> ();
		int capital = 0;
		ids.Add(m_unitList[m_listSelectNoNow].getSeverItemID());
		capital = m_unitList[m_listSelectNoNow].getDisposalCapital();

		return new NetworkThreadObject(
			() => {
				return new disposal_unit_Q() {
					user_id = (int)GlobalDatas.m_userdata.m_userID,
					ticket_id = LocalSaveData.getTicketID(),
					num = (short)ids.Count,
					disposal_list = ids.ToArray(),
					capital = capital,
				};
			},
			m_manager.createSuccessCall(
				( r ) => {
					// Only a non-null result with success 1 removes the ticket and moves to mode
					// 31; an error call moves to mode 10.
					if (r == null) {
						return;
					}
					disposal_unit_R res = (disposal_unit_R)r;
					if (res.success != 1) {
						return;
					}
					LocalSaveData.deleteTicketID();
					m_mode = 31;
				}
			),
			m_manager.createErrorCall(
				() => {
					m_mode = 10;
				}
			),
			dummy
		);
	}
	public void connect_Lock(){
		m_manager.connectStart ( new NetworkThreadObject[2] {
			LocalSaveData.createGetTicketThread( m_manager ,NetworkSetting.IS_DUMMY_CONNECT_UNITLIST,
				()=>{
					m_mode = 10;
				}
			),
			createLockThread( NetworkSetting.IS_DUMMY_CONNECT_UNITLIST )
		} );
	}
	NetworkThreadObject createLockThread( bool dummy = true ) {
		List<string> itemids = new List<string> ();
		List<long> appliids = new List<long> ();
		List<byte> lock_flags = new List<byte> ();

		// Three request shapes: every locked save unit with flag 0 for a full release, each picked
		// unit with the opposite of its current lock, or the single selected unit toggled.
		if (m_all_lock_release) {
			for (int i = 0; i < GlobalDatas.m_userdata.m_units.Count; i++) {
				if (GlobalDatas.m_userdata.m_units [i].lock_flag == 1) {
					itemids.Add(GlobalDatas.m_userdata.m_units[i].item_id);
					appliids.Add((long)GlobalDatas.m_userdata.m_units[i].id);
					lock_flags.Add((byte)0);
				}
			}
		} else if(m_mult_lock_flag == 1 && m_mult_lock_list.Count > 0) {
			for (int i = 0; i < m_mult_lock_list.Count; i++) {
				itemids.Add(m_mult_lock_list[i]);
				// A fresh MSObject is built per picked id to read its server id and current lock
				// state.
				MSObject ms = MSObject.createObject (m_mult_lock_list[i]);
				appliids.Add(ms.getID());
				lock_flags.Add(!ms.isLock () ? (byte)1 : (byte)0);
			}
		}else{
			itemids.Add(m_unitList[m_listSelectNoNow].getSeverItemID());
			appliids.Add(m_unitList[m_listSelectNoNow].getID());
			lock_flags.Add(!m_unitList [m_listSelectNoNow].isLock () ? (byte)1 : (byte)0);
		}

		return new NetworkThreadObject(
			() => {
				return new save_ms_lock_flag_Q() {
					user_id = (int)GlobalDatas.m_userdata.m_userID,
					ticket_id = LocalSaveData.getTicketID(),
					num = (short)itemids.Count,
					user_item_id_array = itemids.ToArray(),
					appli_item_id_array = appliids.ToArray(),
					flag_array = lock_flags.ToArray(),
				};
			},
			m_manager.createSuccessCall(
				( r ) => {
					if (r == null) {
						return;
					}
					save_ms_lock_flag_R res = (save_ms_lock_flag_R)r;
					if (res.success != 1) {
						return;
					}
					LocalSaveData.deleteTicketID();
					m_mode = 41;
				}
			),
			m_manager.createErrorCall(
				() => {
					// On error a multi lock or full release returns to idle and fades out the
					// flash; a single lock goes back to the detail view in mode 10.
					if(m_mult_lock_flag == 1){
						m_mode = (int)CALL.FORCE;
						m_flash = 3;
					}else{
						m_mode = 10;
					}
					if (m_all_lock_release) {
						m_mode = (int)CALL.FORCE;
						m_flash = 3;
						m_all_lock_release = false;
					}
				}
			),
			dummy
		);
	}

	/// <summary>
	/// Used by the detail view's lock button: yes sends the lock request at once, no just closes
	/// the dialog.
	/// </summary>
	public void object_setCautionLock(IResFontSystem.IResStringData[] message){
		CautionObjectYesNo.createAddObject (() => {
			MenuScene.m_instance.m_cautionObject = null;
			object_connect_Lock2();
		}, () => {
			MenuScene.m_instance.m_cautionObject = null;
		}, message);
	}

	public void object_connect_Lock2(){
		m_manager.connectStart ( new NetworkThreadObject[2] {
			LocalSaveData.createGetTicketThread( m_manager ,NetworkSetting.IS_DUMMY_CONNECT_UNITLIST,
				()=>{
					m_mode = (int)CALL.FORCE;
				}
			),
			createLockThread2( NetworkSetting.IS_DUMMY_CONNECT_UNITLIST )
		} );
	}

	/// <summary>
	/// Builds the same request shapes as createLockThread but for the detail view flow, and passes
	/// extra settings to NetworkThreadObject.
	/// </summary>
	NetworkThreadObject createLockThread2( bool dummy = true ) {
		List<string> itemids = new List<string> ();
		List<long> appliids = new List<long> ();
		List<byte> lock_flags = new List<byte> ();

		if (m_all_lock_release) {
			for (int i = 0; i < GlobalDatas.m_userdata.m_units.Count; i++) {
				if (GlobalDatas.m_userdata.m_units [i].lock_flag == 1) {
					itemids.Add(GlobalDatas.m_userdata.m_units[i].item_id);
					appliids.Add((long)GlobalDatas.m_userdata.m_units[i].id);
					lock_flags.Add((byte)0);
				}
			}
		} else if(m_mult_lock_flag == 1 && m_mult_lock_list.Count > 0) {
			for (int i = 0; i < m_mult_lock_list.Count; i++) {
				itemids.Add(m_mult_lock_list[i]);
				MSObject ms = MSObject.createObject (m_mult_lock_list[i]);
				appliids.Add(ms.getID());
				lock_flags.Add(!ms.isLock () ? (byte)1 : (byte)0);
			}
		}else{
			itemids.Add(m_unitList[m_listSelectNoNow].getSeverItemID());
			appliids.Add(m_unitList[m_listSelectNoNow].getID());
			lock_flags.Add(!m_unitList [m_listSelectNoNow].isLock () ? (byte)1 : (byte)0);
		}

		return new NetworkThreadObject(
			() => {
				return new save_ms_lock_flag_Q() {
					user_id = (int)GlobalDatas.m_userdata.m_userID,
					ticket_id = LocalSaveData.getTicketID(),
					num = (short)itemids.Count,
					user_item_id_array = itemids.ToArray(),
					appli_item_id_array = appliids.ToArray(),
					flag_array = lock_flags.ToArray(),
				};
			},
			m_manager.createSuccessCall(
				( r ) => {
					if (r == null) {
						return;
					}
					save_ms_lock_flag_R res = (save_ms_lock_flag_R)r;
					if (res.success != 1) {
						return;
					}
					LocalSaveData.deleteTicketID();
					// The local lock has not changed yet, so an unlocked unit here means the
					// request locked it and the message says so.
					object_setCautionSingleLock(!m_unitList [m_listSelectNoNow].isLock () ? (byte)1 : (byte)0);
				}
			),
			m_manager.createErrorCall(
				() => {
					m_mode = (int)CALL.FORCE;
				}
			),
			dummy, 200, 0, true
		);
	}

	/// <summary>
	/// Applies the lock toggle locally after the server accepted it, restores the normal buttons
	/// and sorts again.
	/// </summary>
	public void object_lockEntry(){
		if (m_unitList [m_listSelectNoNow].isLock ()) {
			m_unitList [m_listSelectNoNow].setLock (0);
			GlobalDatas.m_userdata.lock_release_ms (m_unitList [m_listSelectNoNow].getSeverItemID ());
			m_lock_msg = 0;
		} else {
			m_unitList [m_listSelectNoNow].setLock (1);
			m_lock_msg = 1;
		}
		m_botton_sort.m_active = true;
		m_botton_sort.m_object.color = new SpriteAnimetion.Color (128, 128, 128, 255);
		m_botton_1.m_active = true;
		m_botton_1.m_object.color = new SpriteAnimetion.Color (128, 128, 128, 255);
		m_botton_2.m_active = true;
		m_botton_2.m_object.ChangeSeq (55);
		m_botton_2.noTouchIndex = m_botton_2.onTouchIndex = 55;
		m_botton_2.m_object.color = new SpriteAnimetion.Color (128, 128, 128, 255);
		m_botton_3.m_active = true;
		m_botton_3.m_object.ChangeSeq (54);
		m_botton_3.noTouchIndex = m_botton_3.onTouchIndex = 54;
		m_botton_3.m_object.color = new SpriteAnimetion.Color (128, 128, 128, 255);
		SortManager (false);
	}

	public void object_setCautionSingleLock(byte flag = 0){
		IResFontSystem.IResStringData[] v00 = new IResFontSystem.IResStringData[1] {
			GameParameter.T (flag == 1 ? "ロック登録しました。\n" : "ロック登録を解除しました。\n", 1f, Color.white)
		};
		CautionObjectOk.createAddObject (()=>{
			MenuScene.m_instance.m_cautionObject = null;
			// The detail view starts its return animation before the local lock changes.
			m_dataileObject._returnAnimeStartFunc();
			object_lockEntry();
		},v00
		);
	}

	/// <summary>
	/// Used by the detail view's sale button: yes sends the sale request, no closes the dialog;
	/// capital is not used.
	/// </summary>
	public void object_setCautionSell(IResFontSystem.IResStringData[] message, string capital = ""){
		CautionObjectYesNo.createAddObject (() => {
			MenuScene.m_instance.m_cautionObject = null;
			object_connect_Disposel2();
		}, () => {
			MenuScene.m_instance.m_cautionObject = null;
		}, message);
	}

	void object_connect_Disposel2 (){
		m_manager.connectStart ( new NetworkThreadObject[2] {
			LocalSaveData.createGetTicketThread( m_manager ,NetworkSetting.IS_DUMMY_CONNECT_UNITLIST,
				()=>{
					m_mode = 10;
				}
			),
			createDisposelThread2( NetworkSetting.IS_DUMMY_CONNECT_UNITLIST )
		} );
	}

	/// <summary>
	/// Same request as createDisposelThread, but success adds the capital and shows the sale
	/// message directly instead of going through mode 31.
	/// </summary>
	NetworkThreadObject createDisposelThread2( bool dummy = true ) {

		List<string> ids = new List<string> ();
		int capital = 0;
		ids.Add(m_unitList[m_listSelectNoNow].getSeverItemID());
		capital = m_unitList[m_listSelectNoNow].getDisposalCapital();

		return new NetworkThreadObject(
			() => {
				return new disposal_unit_Q() {
					user_id = (int)GlobalDatas.m_userdata.m_userID,
					ticket_id = LocalSaveData.getTicketID(),
					num = (short)ids.Count,
					disposal_list = ids.ToArray(),
					capital = capital,
				};
			},
			m_manager.createSuccessCall(
				( r ) => {
					if (r == null) {
						return;
					}
					disposal_unit_R res = (disposal_unit_R)r;
					if (res.success != 1) {
						return;
					}
					LocalSaveData.deleteTicketID();
					GlobalDatas.m_userdata.m_capital += m_unitList [m_listSelectNoNow].getDisposalCapital ();
					GlobalDatas.m_userdata.m_capital = Common.CLAMP (999999999, 0, GlobalDatas.m_userdata.m_capital);
					setCautionSingleCapital ();
				}
			),
			m_manager.createErrorCall(
				() => {
				}
			),
			dummy, 200, 0, true
		);
	}

	public void object_saleEntry(){
		// Builds a fresh MSObject for the id to clear its lock and find its save entry, removes
		// the first matching base entry, then sorts so m_unitList is rebuilt without it.
		MSObject ms = MSObject.createObject (m_unitList [m_listSelectNoNow].getSeverItemID ());
		ms.setLock (0);
		GlobalDatas.m_userdata.lock_release_ms (ms.getSeverItemID ());
		for (int i = 0; i < m_unitListBase.Count; i++) {
			if (m_unitListBase [i].getSeverItemID () == m_unitList [m_listSelectNoNow].getSeverItemID ()) {
				m_unitListBase.RemoveAt (i);
				break;
			}
		}
		GlobalDatas.m_userdata.m_units.Remove (ms.getSaveData ());
		SortManager ();
	}

	/// <summary>
	/// Shows the new capital; from the detail view flow the OK closes the detail and removes the
	/// unit, otherwise it returns to idle.
	/// </summary>
	public void setCautionSingleCapital(){
		IResFontSystem.IResStringData[] v00 = new IResFontSystem.IResStringData[3] {
			GameParameter.T ("売却しました。\n", 1f, Color.white),
			GameParameter.T (GlobalDatas.m_userdata.m_capital.ToString (), 1f, Color.red),
			GameParameter.T ("CAPITAL", 1f, Color.white)
		};
		CautionObjectOk.createAddObject (()=>{
			MenuScene.m_instance.m_cautionObject = null;
			if (m_dataileObject != null) {
				m_dataileObject._returnAnimeStartFunc();
				object_saleEntry();
			} else {
				m_mode = (int)CALL.FORCE;
			}
		},v00
		);
	}
}
