/*
 * Builds, sorts, filters and draws a scrollable grid of the player's ship cards, and decides what
 * a touch on a card does: browsing with single and bulk sell or lock, picking a card for a force
 * slot, or picking one for a trade-like screen. create copies the user's ship records into
 * m_shipListBase, SortManager and FilterManager derive m_shipList from it, and pageReset rebuilds
 * one thumbnail per storage slot from m_shipList, so after any data change those steps must run in
 * that order. main runs once per frame as a state machine over m_mode (list, sort menu, detail,
 * sale and lock steps) and m_mode2 (the action queued behind a button's press animation), while
 * draw renders the frame and advances the flash fade. Sale and lock requests go through
 * m_manager.connectStart with a ticket thread first; their success callbacks move m_mode on or
 * open result dialogs whose OK callbacks apply the change to local data and re-sort. The chosen
 * card's server item id leaves through m_callId.
 */
using System.Collections.Generic;
using UnityEngine;
using IRes;
using IRes.Math;
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;
using Color = UnityEngine.Color;

/// <summary>
/// カードリスト
/// </summary>
public class WarShipList2
{
	//class set
	public bool m_isEnd;
	/// <summary>
	/// When set, closing the detail view in mode 10 also sets m_isEnd, so the list ends together
	/// with the detail view instead of returning to the grid.
	/// </summary>
	public bool m_idEndWait;
	/// <summary>
	/// Base origin added to every thumbnail position in pageReset; its z is also used for the
	/// frame's depth in create.
	/// </summary>
	public Vector3 m_pos = new Vector3(0, 0, 0);
	/// <summary>
	/// Slide offset added to the frame, buttons, titles and counters on every draw, so the whole
	/// screen moves with it; thumbnails only take the new value the next time pageReset lays them
	/// out.
	/// </summary>
	public Vector2 m_anim_offset = new Vector2(0, 0);
	//member
	private MenuScene m_manager;
	/// <summary>
	/// State value for main's switch: 0 idle list, 5 sort menu, 10 detail view, 15 block sale, 20
	/// waiting for a dialog callback, 22 and 24 return to detail, 30 to 32 single sale, 40 to 42
	/// lock, 99 waiting for a network callback to choose the next mode.
	/// </summary>
	public int m_mode;
	/// <summary>
	/// Action run by main when the current m_push_anim finishes; 0 means no action is queued.
	/// </summary>
	private int m_mode2;
	/// <summary>
	/// Index into m_shipList of the card last touched; in force mode listMain stores the thumbnail
	/// index minus one because thumbnail 0 is the remove entry.
	/// </summary>
	private int m_listSelectNoNow;
	//部隊編成の位置
	private int m_force_offset;
	/// <summary>
	/// m_force_offset is -1 when the list is not tied to a force; otherwise it picks the force
	/// whose slot m_force_index is being filled, and turns on the wake, cost and suicide checks in
	/// pageReset.
	/// </summary>
	private int m_force_index;
	//カードを選択できるかどうか
	private bool m_selectable;
	//フィルター
	private ShipFilterMenu.ShipFilterContent m_filter = new ShipFilterMenu.ShipFilterContent();
	/// <summary>
	/// Active sort number; 0 to 11 and 16 to 19 select an order in SortManager, other values leave
	/// the key order alone, and the value is written back to LocalSaveData after the sort menu
	/// closes.
	/// </summary>
	private byte m_sortNo;
	//整列データ
	private List<WSObject> m_shipList = new List<WSObject>();
	//表示可能なID
	private List<string> m_itemIdlist = new List<string>();
	private CallMain m_main;
	private CallMain m_draw;
	//描画の物
	private List<ThumbnailObject> m_thumbnailObj = new List<ThumbnailObject>();
	/// <summary>
	/// Bottom row: button 1 enters bulk-sell selection, button 3 enters bulk-lock selection or
	/// cancels either selection, button 2 is release-all outside selection and confirm inside it,
	/// and button 4 cycles the suicide mark display.
	/// </summary>
	private IResTouchButton m_botton_1;
	private IResTouchButton m_botton_2;
	private IResTouchButton m_botton_3;
	private IResTouchButton m_botton_4;
	public DetaileObject3 m_detaileObj;
	private SortMenuObject2 m_sortMenu;
	private BlockSale2 m_blockSale2;
	public BlockSale2_overlap m_blockSale2_overlap;
	/// <summary>
	/// While either detail view is non-null, main only polls it for its end and returns, so the
	/// grid ignores input until the view closes.
	/// </summary>
	public DetaileTest3 m_dataileObject;
	public DetaileTest3_ID m_dataileObject_id;
	/// <summary>
	/// When true, cards get suicide attack and point values at creation, the sort number uses the
	/// quest slot in LocalSaveData, and button 4 can be shown.
	/// </summary>
	private bool m_suicide_flag;
	/// <summary>
	/// Scroll window whose callback object sends per-frame input to listMain and drawing to
	/// listDraw; HeightMax is the height of the scrollable content.
	/// </summary>
	private IResWindowFrame m_listFrame = new IResWindowFrame();
	private SpriteAnimeObject m_storage_num = new SpriteAnimeObject();
	private SpriteAnimeObject m_title = new SpriteAnimeObject();
	private SpriteAnimeObject m_title_sort = new SpriteAnimeObject();
	private IResTouchButton m_botton_sort = new IResTouchButton();
	/// <summary>
	/// Call type given to create: 0 fills a force slot and puts a remove entry first, 1 browses
	/// with sell and lock buttons, 2 and 5 pick a card for trade-like screens through
	/// fonc_trade_main.
	/// </summary>
	private int m_startWork;
	/// <summary>
	/// Second copy of the call type, checked together with m_startWork when pageReset dims locked
	/// or status cards for value 2.
	/// </summary>
	private int m_startWork_save;
	//一括売却したいとき用の配列
	private List<string> m_mult_sell_list = new List<string>();
	//一括ロック用の配列
	private List<string> m_mult_lock_list = new List<string>();
	//元データ
	protected List<WSObject> m_shipListBase = new List<WSObject>();
	private byte m_mult_sell_flag;//一括売却の際には、「すべてのカードを売却するかのように見えるが、実は売却したいカードにのみ売却フラグを立てている」
	/// <summary>
	/// Values: 0 off, 1 selecting cards, 2 locks applied and waiting for the flash to fade out
	/// before the result dialog opens.
	/// </summary>
	private byte m_mult_lock_flag;//ロック登録の際には、「すべてのカードをロック登録するかのように見えるが、実はロック登録したいカードにのみロック登録フラグを立てている」
	/// <summary>
	/// Flash state advanced in draw: 0 none, 1 fading in, 2 fully shown, 3 fading out.
	/// </summary>
	private byte m_flash;
	private float m_flash_alpha;
	private float m_flash_alpha_add = 0.1f;
	/// <summary>
	/// Set when the release-all dialog is confirmed; makes createLockThread send every locked ship
	/// with flag 0 and makes mode 41 clear all local lock flags.
	/// </summary>
	private bool m_all_lock_release;
	/// <summary>
	/// Chooses the result text in setCautionSingleLock: 1 for locked, 0 for released.
	/// </summary>
	private byte m_lock_msg;
	private byte m_detaile_flag;
	/// <summary>
	/// Button press effect; while it is non-null main handles nothing else, and when it ends the
	/// action in m_mode2 runs.
	/// </summary>
	private SpriteAnimeObject m_push_anim = new SpriteAnimeObject();
	/// <summary>
	/// Warning animation kept alive while the bulk-sell selection contains a card of rarity 5 or
	/// more.
	/// </summary>
	private SpriteAnimeObject m_rare_anim;
	/// <summary>
	/// 0 shows all series; any other value restricts m_shipList to that series in SortManager and
	/// hides empty slots in pageReset.
	/// </summary>
	public byte m_seriesNo;
	public SeriesNameScroll m_seriesName;

	private enum CALL
	{
		FORCE,
		LIST,
		DESIGN,
		DEVLOP_MAIN,
		DEVLOP,
		TRADE,
		END,
	}
	private delegate void CallMain();

	/// <summary>
	/// リストを終了できるか
	/// </summary>
	public bool isListEnd()
	{
		//詳細
		if(m_detaileObj != null) {
			return false;
		}
		//並べ替え
		if(m_sortMenu != null) {
			return false;
		}
		//売却
		if(m_blockSale2 != null) {
			return false;
		}
		//ロック登録
		if(m_mult_lock_flag == 1) {
			return false;
		}
		//一括売却
		if(m_mult_sell_flag == 1) {
			return false;
		}
		// Any open sub view or active bulk selection keeps the list open; only when all five
		// checks pass may the caller close it.
		return true;
	}
	/// <summary>
	/// Read once when the instance is built; caps m_mult_sell_list in fonc_list_main and is drawn
	/// as the denominator of the counter in sell mode.
	/// </summary>
	public int ALL_SALE_MAX = LocalSaveData.m_present_box_disposal_num;


	/// <summary>
	/// 一括売却モードか
	/// </summary>
	public bool isAllSelectMode()
	{
		//一括売却モードならtrueを返す
		if(m_mult_sell_flag == 1) {
			// Only bulk sell counts here; bulk lock selection returns false.
			return true;
		}
		return false;
	}

	/// <summary>
	/// 過去モードと変更できない状態か
	/// </summary>
	public bool isNoChange()
	{
		//5:並べ替え中
		if(m_mult_sell_flag == 1 || m_mult_lock_flag == 1 || m_mode == 5) {
			// main pairs this with the flick check, so a flick during bulk selection or the sort
			// menu ends the list.
			return true;
		}
		return false;
	}

	/// <summary>
	/// メニュー側から作成する場合の物
	/// </summary>
	public static WarShipList2 create(
		MenuScene manager,
		int calltype,
		List<string> itemIdlist = null,
		int force_offset = (-1),
		int force_index = 0,
		bool suicide_flag = false)
	{
		//作成
		WarShipList2 o = new WarShipList2();
		// Fields are filled in order because SortManager, called below, already reads m_seriesNo,
		// m_force_offset, m_startWork and the selection flags through pageReset.
		o.m_manager = manager;
		//モード代入
		o.m_startWork = calltype;
		o.m_startWork_save = calltype;
		//可能カードのみ表示用
		o.m_itemIdlist = itemIdlist;
		o.m_force_offset = force_offset;
		o.m_force_index = force_index;
		o.m_suicide_flag = suicide_flag;		

		//基礎データ生成
		bool is_hit;
		// Entries with id 0 are skipped; when itemIdlist is given only ships whose item_id matches
		// one of its entries are kept, so an empty list yields no cards while null keeps them all.
		for(int i = 0;i < GlobalDatas.m_userdata.m_ships.Count;i++)
		{
			if(GlobalDatas.m_userdata.m_ships[i].id == 0) {
				continue;
			}
			if(o.m_itemIdlist != null)
			{
				is_hit = false;
				// Linear search per ship, so the cost grows with ships times allowed ids.
				for(int j = 0;j < o.m_itemIdlist.Count;j++) {
					if(GlobalDatas.m_userdata.m_ships[i].item_id == o.m_itemIdlist[j]) {

						is_hit = true;
						break;
					}
				}
				if(!is_hit) {
					continue;
				}
			}
			WSObject wsObj = WSObject.createObject(GlobalDatas.m_userdata.m_ships[i].item_id);
			if(o.m_suicide_flag)
			{
				// Suicide values stay 0 on cards with no matching point or attack record, which
				// later keeps their suicide icon off.
				QuestSuicidePoint wsSuicidePoint = QuestDetailsObject.searchSuicidePoint(wsObj.getID());
				if(wsSuicidePoint != null) {
					wsObj.m_suicide_point = (byte)wsSuicidePoint.type;
				}
				QuestSuicideAttack wsSuicideAttack = QuestDetailsObject.searchSuicideAttack(wsObj.getID());
				if(wsSuicideAttack != null) {
					wsObj.m_suicide_attack = (byte)wsSuicideAttack.type;
				}
			}
			o.m_shipListBase.Add(wsObj);
		}
		//初期ソート初期値
		o.m_sortNo = (o.m_suicide_flag) ? LocalSaveData.m_quest_shipListSortNo : LocalSaveData.shipListSortNo;
		//範囲外なら初期値
		if(o.m_sortNo < 0) {
			o.m_sortNo = 0;
		}
		//特攻ソートは通常リストでは使わない
		byte listSortNo = LocalSaveData.shipListSortNo;
		// Sorts 16 to 19 order by the suicide values, which are only filled when m_suicide_flag is
		// set, so a normal list falls back to sort 0 and stores that back into
		// LocalSaveData.shipListSortNo.
		if(!(o.m_suicide_flag)){
			if(listSortNo == 16 || listSortNo == 17
				|| listSortNo == 18 || listSortNo == 19) {
				o.m_sortNo = 0;
				LocalSaveData.shipListSortNo = 0;
			}
		}

		// The series filter starts cleared so the first sort shows every series.
		o.m_seriesNo = 0;
		o.m_seriesName = null;

		// Builds m_shipList and runs pageReset, so the thumbnails exist before the buttons below
		// are made; no scroll reset is needed on a new frame.
		o.SortManager(false);

		//ボタン
		SpriteAnimeObject mode_object;
		mode_object = new SpriteAnimeObject();
		// Each button owns its own animation object; touch and no-touch use the same sequence, so
		// press feedback comes only from m_push_anim in main.
		mode_object.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
		mode_object.ChangeSeq(56);
		o.m_botton_1 = new IResTouchButton();
		o.m_botton_1.Width = 90;
		o.m_botton_1.Height = 40;
		o.m_botton_1.setSpriteAnime(mode_object, 0, 0);
		o.m_botton_1.noTouchIndex = 56;
		o.m_botton_1.onTouchIndex = 56;
		o.m_botton_1.Pos = new Vector3(385, 390, 0);
		o.m_botton_1.m_touchSe = 1;

		mode_object = new SpriteAnimeObject();
		mode_object.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
		mode_object.ChangeSeq(55);
		o.m_botton_2 = new IResTouchButton();
		o.m_botton_2.Width = 90;
		o.m_botton_2.Height = 40;
		o.m_botton_2.setSpriteAnime(mode_object, 0, 0);
		o.m_botton_2.noTouchIndex = 55;
		o.m_botton_2.onTouchIndex = 55;
		o.m_botton_2.Pos = new Vector3(485, 390, 0);
		o.m_botton_2.m_touchSe = 1;

		mode_object = new SpriteAnimeObject();
		mode_object.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
		mode_object.ChangeSeq(54);
		o.m_botton_3 = new IResTouchButton();
		o.m_botton_3.Width = 90;
		o.m_botton_3.Height = 40;
		o.m_botton_3.setSpriteAnime(mode_object, 0, 0);
		o.m_botton_3.noTouchIndex = 54;
		o.m_botton_3.onTouchIndex = 54;
		o.m_botton_3.Pos = new Vector3(585, 390, 0);
		o.m_botton_3.m_touchSe = 1;

		mode_object = new SpriteAnimeObject();
		mode_object.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/hensei2.bytes");
		// Sequence is 57 plus the saved suicide state, which main keeps in 0 to 2, so the button
		// shows sequence 57, 58 or 59.
		mode_object.ChangeSeq((short)(57 + LocalSaveData.m_ship_suicide_state));
		o.m_botton_4 = new IResTouchButton();
		o.m_botton_4.Width = 122;
		o.m_botton_4.Height = 38;
		o.m_botton_4.setSpriteAnime(mode_object, 0, 0);
		o.m_botton_4.noTouchIndex = (short)(57 + LocalSaveData.m_ship_suicide_state);
		o.m_botton_4.onTouchIndex = (short)(57 + LocalSaveData.m_ship_suicide_state);
		o.m_botton_4.Pos = new Vector3(550, 390, 0);
		o.m_botton_4.m_touchSe = 1;
		mode_object = new SpriteAnimeObject();
		mode_object.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2plus.bytes");
		mode_object.ChangeSeq(9);
		o.m_botton_sort = new IResTouchButton();
		o.m_botton_sort.Width = 90;
		o.m_botton_sort.Height = 40;
		o.m_botton_sort.setSpriteAnime(mode_object, 0, 0);
		o.m_botton_sort.noTouchIndex = 9;
		o.m_botton_sort.onTouchIndex = 9;
		o.m_botton_sort.Pos = new Vector3(45, 390, 0);
		o.m_botton_sort.m_touchSe = 1;

		o.m_title_sort = new SpriteAnimeObject();
		o.m_title_sort.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
		// Sort numbers at or above SortMenuObject2.m_unit_sort_tag use row 0 of sortType1animNo
		// for the title, keeping the table lookup in range.
		int sort_index = (o.m_sortNo >= SortMenuObject2.m_unit_sort_tag) ? 0 : o.m_sortNo;
		o.m_title_sort.ChangeSeq(SortMenuObject2.sortType1animNo[sort_index, 0]);
		o.m_title_sort.m_pos.Set(140, 380, 0);
		//タイトル アニメ
		o.m_title = new SpriteAnimeObject();
		o.m_title.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
		o.m_title.ChangeSeq(21);
		o.m_title.m_pos.Set(40, 55, 0);
		o.m_storage_num = new SpriteAnimeObject();
		o.m_storage_num.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
		//行数
		int w = (o.m_thumbnailObj.Count % 5 == 0) ? o.m_thumbnailObj.Count / 5 :
			(o.m_thumbnailObj.Count / 5) + 1;
		// w is the row count, thumbnails divided by five and rounded up: 23 thumbnails give 5 rows
		// and HeightMax 5*60 + 4*5.5 = 322, while 20 give 4*60 + 3*5.5 = 256.5, which is also the
		// floor for shorter lists.
		o.m_listFrame.addObject(new IResCallBackObject(
			new IResCallBackObject.MainCallBack(o.listMain),
			new IResCallBackObject.DrawCallBack(o.listDraw)));
		o.m_listFrame.m_pos = new IRes.Math.Vector3(30 + o.m_anim_offset.x, 100 + o.m_anim_offset.y, o.m_pos.z);
		o.m_listFrame.WidthMax = 650;
		o.m_listFrame.HeightMax = ((w * 60) + ((w - 1) * 5.5f)) > 256.5f ?
			(w * 60) + ((w - 1) * 5.5f) : 256.5f;
		o.m_listFrame.Width = 650;
		o.m_listFrame.Height = 270;
		o.m_listFrame.drawScrollBerWidth = false;
		o.m_listFrame.drawScrollBerHeight = true;
		// Frame colour has alpha 0, so only the thumbnails and the vertical scroll bar show.
		o.m_listFrame.m_frameColor = new Color(0.5f, 0.5f, 0.5f, 0);

		//（一覧でなければ）必要ないボタンを非表示にする
		if(o.m_startWork != 1) {
			o.m_botton_1.m_active = false;
			o.m_botton_1.m_object.color = new SpriteAnimetion.Color(0, 0, 0, 0);

			o.m_botton_2.m_active = false;
			o.m_botton_2.m_object.color = new SpriteAnimetion.Color(0, 0, 0, 0);

			o.m_botton_3.m_active = false;
			o.m_botton_3.m_object.color = new SpriteAnimetion.Color(0, 0, 0, 0);
		}
		// Button 4 only appears when a force slot is being filled with suicide data loaded.
		if(o.m_startWork != 0 || !o.m_suicide_flag) {
			o.m_botton_4.m_active = false;
			o.m_botton_4.m_object.color = new SpriteAnimetion.Color(0, 0, 0, 0);
		}

		return o;
	}

	/// <summary>
	/// With series 0 m_shipList becomes the same list object as m_shipListBase, so sorting it
	/// reorders the base as well; any other series copies the base and removes cards of other
	/// series, walking backwards so removals don't shift unvisited indices. The chosen key sort
	/// runs first, then SortIchioshi and SortForce, then pageReset; the filter is not reapplied, so
	/// callers that use one run FilterManager afterwards.
	/// </summary>
	public void SortManager(bool scroll = false)
	{
		//シリーズ分けする
		if(m_seriesNo == 0) {
			m_shipList = m_shipListBase;
		}
		else {
			m_shipList = new List<WSObject>(m_shipListBase);
			for(int i = m_shipList.Count - 1;i >= 0;i--)
			{
				if(DataBaseWarShip.searchIDInfo(m_shipList[i].getID()).m_series != m_seriesNo) {
					m_shipList.Remove(m_shipList[i]);
				}
			}
		}
		// Nothing to sort, but pageReset still runs so the grid shows only empty slots and the
		// height is recomputed.
		if(m_shipList.Count == 0)
		{
			pageReset();
			if(scroll) {
				this.m_listFrame.m_scroll = new IRes.Math.Vector3(0, 0, 0);
			}
			return;
		}
		// Each key appears twice, the even number passing 1 and the odd number passing 0; numbers
		// 12 to 15 and any others skip the key sort.
		switch(this.m_sortNo)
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

			case 16:
			SortObject.SortSuicideAttack(m_shipList, 1);
			break;

			case 17:
			SortObject.SortSuicideAttack(m_shipList, 0);
			break;

			case 18:
			SortObject.SortSuicidePoint(m_shipList, 1);
			break;

			case 19:
			SortObject.SortSuicidePoint(m_shipList, 0);
			break;
		}
		// Applied after the key sort on every call, whatever m_sortNo is.
		SortObject.SortIchioshi(m_shipList, 0);

		//編成中のカードの並び
		SortObject.SortForce(m_shipList, 0, (m_startWork != 0));

		pageReset();
		if(scroll) {
			this.m_listFrame.m_scroll = new IRes.Math.Vector3(0, 0, 0);
		}
	}

	//フィルター処理その２
	public void FilterManager(bool scroll = false)
	{
		//データがないときは、並び変えを行わないようにする
		if(this.m_shipList.Count == 0) {
			pageReset();
			if(scroll) {
				this.m_listFrame.m_scroll = new IRes.Math.Vector3(0, 0, 0);
			}
			return;
		}

		// Only m_shipList is narrowed; m_shipListBase keeps every card, so the next SortManager
		// call brings filtered-out cards back until FilterManager runs again.
		m_shipList = FilterObject.Filter(m_shipList, m_filter);

		pageReset();
		if(scroll) {
			this.m_listFrame.m_scroll = new IRes.Math.Vector3(0, 0, 0);
		}
	}

	/// <summary>
	/// Rebuilds the whole thumbnail list from m_shipList and the current flags; each setDim and
	/// m_active assignment overwrites the previous one, so the order of the checks below decides a
	/// card's final look and touchability.
	/// </summary>
	public void pageReset()
	{
		m_thumbnailObj.Clear();
		ThumbnailObject.setAnimetionTime();
		MachineParameter[] sub_parameter = null;
		// Parameters for the seven slots 0 to 6 of the parent force are made once per rebuild and
		// fed into the master parameter, so sub-skill bonuses count toward the wake check.
		if(m_force_offset != -1)
		{
			//「親の編成」に登録されている副官情報の事前算出（副官情報を加味し、最終的なカード判断ができるようになる）
			sub_parameter = new MachineParameter[7];
			for(int sub_i = 0;sub_i < 7;sub_i++)
			{
				sub_parameter[sub_i] = MachineParameter.createObject(sub_i, m_force_offset);
			}
		}
		// Created on the first occupied-slot card and reused for the rest of the loop.
		MachineParameter master_parameter = null;
		//ストレージ数分生成
		int storage = GlobalDatas.m_userdata.m_ship_storage;
		// One thumbnail per storage slot: with storage 100 and 37 cards this makes 37 cards and 63
		// empty slots, or just 37 thumbnails while a series filter is active.
		for(int i = 0;i < storage; ++i)
		{
			ThumbnailObject obj = new ThumbnailObject();
			if(m_shipList.Count == 0 || i >= m_shipList.Count)
			{
				if(m_seriesNo != 0) {
					continue;
				}
				//空き枠
				obj = ThumbnailObject.createObject(GameParameter.createShipThumbnailPath(0, false),true);
				obj.setImageSize(60, 60);
				// Five per row, 125.5 wide and 65.5 high: i = 7 sits in column 2, row 1, at x = 10
				// + 251 = 261 and y = 65.5 before the offsets.
				obj.m_pos = new Vector3(10 + m_pos.x + m_anim_offset.x + ((i % 5) * 125.5f), 0 + m_pos.y + m_anim_offset.y + ((i / 5) * 65.5f), m_pos.z);
				// Empty slots never respond to touch.
				obj.m_button.m_active = false;
			}
			else
			{
				obj = ThumbnailObject.createObject(GameParameter.createShipThumbnailPath(m_shipList[i].getID(), false),true);
				obj.m_pos = new Vector3(10 + m_pos.x + m_anim_offset.x + ((i % 5) * 125.5f), 0 + m_pos.y + m_anim_offset.y + ((i / 5) * 65.5f), m_pos.z);
				obj.setImageSize(60, 60);
				obj.m_button.m_touchSe = 1;

				if(m_force_offset != -1)
				{
					// "0" marks an empty slot. With a card in it, a candidate is dimmed and
					// untouchable when its needed wake exceeds the pilot's arousal plus the master
					// bonus: need 5 with arousal 3 and bonus 1 gives 5 > 4, so it is locked out.
					if(GlobalDatas.m_userdata.m_force[m_force_offset][m_force_index].UnitNumber != "0")
					{
						if(master_parameter == null)
						{
							master_parameter = MachineParameter.createObject(m_force_index, m_force_offset);
							if(sub_parameter != null) {
								master_parameter.updateSubSkill(sub_parameter);
							}
						}
						CharaObject wsChara = CharaObject.createObject(GlobalDatas.m_userdata.m_force[m_force_offset][m_force_index].CharNumber);
						if(m_shipList[i].getNeedWake() <= wsChara.getArousal() + master_parameter.getAddChara_Wake()) {
							obj.setDim(false);
						}
						else
						{
							obj.setDim(true);
							obj.m_button.m_active = false;
						}
					}
					else if(m_force_index == 6)
					{
						if(GlobalDatas.m_userdata.m_force[m_force_offset][6].UnitNumber != "0")
						{
							obj.setDim(true);
							obj.m_button.m_active = false;	
						}
						else {
							obj.setDim(false);
						}
					}
					//ステータス付きなら暗くする
					if(GameParameter.isItemStatus(2, this.m_shipList[i].getSeverItemID())) {
						obj.setDim(true);
					}
				}
				// Trade picker (mode 5): cards of rarity 6 or above, cards with disposal flag 0,
				// and cards whose name contains special word 0 are dimmed. Super limit-broken
				// cards are also dimmed.
				if(m_startWork == 5)
				{
					//スーパー限界突破、フラグ０、オリジナルカードは不可
					if(m_shipList[i].getRarity() >= 6 || m_shipList[i].getDisposal() == 0 ||
						(SpecialWordDataBase.getWord(0) != string.Empty && m_shipList[i].getName().IndexOf(SpecialWordDataBase.getWord(0)) >= 0)) {
						obj.setDim(true);
					}
					// Super limit break is judged from rarity and level cap by GameParameter.
					if(GameParameter.isSuperLimitBreak(m_shipList[i].getRarity(), m_shipList[i].getLevelcap())) {
						obj.setDim(true);
					}
				}
				//レベル
				obj.addLvIcon(m_shipList[i].getLevel());
				//武器タイプ
				obj.addWeaponRangeIcon(m_shipList[i].getWeaponType());
				//New
				if(m_shipList[i].getNewFlag() == 1) {
					obj.addNewIcon();
				}
				//編成中
				if(GlobalDatas.m_userdata.forceCheck(m_shipList[i].getSeverItemID(), -1))
				{
					obj.addUseIcon();
					if(m_mult_sell_flag != 1)
					{
						obj.setDim(!m_selectable);
						obj.m_button.m_active = true;
					}
					else
					{
						obj.setDim(true);
						obj.m_button.m_active = false;
					}
					//OP装備
					MachineParameter para = GlobalDatas.m_userdata.forceSearchMachine(m_shipList[i].getSeverItemID(), -1);
					if(para.isOp()) {
						obj.addOpIcon();
					}
				}
				// The second force set is only checked outside force-slot picking.
				if(GlobalDatas_V3.m_userdata.forceCheck(m_shipList[i].getSeverItemID(), -1) &&
						m_startWork != 0) {
					obj.addUseV3Icon();
					if(m_mult_sell_flag != 1) {
						obj.setDim(!m_selectable);
						obj.m_button.m_active = true;
					}
					else {
						obj.setDim(true);
						obj.m_button.m_active = false;
					}
					MachineParameter para_v3 = GlobalDatas_V3.m_userdata.forceSearchMachine(m_shipList[i].getSeverItemID(),-1);
					if(para_v3.isOp()) {
						obj.addOpIcon();
					}
				}
				//マイフェバ
				if(m_shipList[i].isLock())
				{
					obj.addMyFavoritesIcon();
					//一括売却ではロック中のものは選択不可
					if(this.m_mult_sell_flag == 1) {
						obj.setDim(true);
						obj.m_button.m_active = false;
					}
					//ロック登録ではロック中のものは選択不可
					if(this.m_mult_lock_flag == 1) {
						obj.setDim(true);
						obj.m_button.m_active = false;
					}
					if(this.m_startWork == 2 || this.m_startWork_save == 2) {
						obj.setDim(true);
					}

					if(m_startWork == 5) {
						obj.setDim(true);
					}
				}
				//:一括売却・ロック登録どちらも、売却フラグを立てる必要があるので、同時にフラグを立てておく
				if(this.m_mult_sell_flag == 1 || this.m_mult_lock_flag == 1) {
					obj.addSell();
				}
				//:一括売却・ロック登録いずれも行われていないときは、売却フラグを立てておく必要がない立ててはならない
				if(m_mult_sell_flag == 0 && m_mult_lock_flag == 0) {
					obj.setSell(false);
				}
				//:一括売却では売却可能かどうかの判定が必要、=ロック登録では判定なし
				if(this.m_mult_sell_flag == 1 && !LocalSaveData.checkSaleRarity(m_shipList[i].getRarity())) {
					obj.setDim(true);
					obj.m_button.m_active = false;
				}

				// Status cards are excluded from both bulk selections and dimmed on trade-like
				// screens, and get an icon for their status.
				if(GameParameter.isItemStatus(2,
					this.m_shipList[i].getSeverItemID()))
				{
					//一括売却
					if(this.m_mult_sell_flag == 1) {
						obj.setDim(true);
						obj.m_button.m_active = false;
					}
					//ロック登録
					if(this.m_mult_lock_flag == 1) {
						obj.setDim(true);
						obj.m_button.m_active = false;
					}

					if(this.m_startWork == 2 || this.m_startWork_save == 2) {
						obj.setDim(true);
					}
					if(this.m_startWork == 5) {
						obj.setDim(true);
					}
					obj.addStatusIcon(GameParameter.getItemStatus( 2,
						this.m_shipList[i].getSeverItemID()));
				}
				// Suicide icons and the cost check only apply while a force slot is being filled.
				if(m_force_offset != -1)
				{
					//特攻アイコン
					if(m_shipList[i].m_suicide_attack != 0 || m_shipList[i].m_suicide_point != 0) {
						obj.addSuicideIcon(m_shipList[i].m_suicide_attack, m_shipList[i].m_suicide_point);
					}
					// Outside suicide lists the skip mode is always 0.
					obj.SetSuisideMarkSkipMode((m_suicide_flag) ? LocalSaveData.m_ship_suicide_state : 0);

					// カードが変わる時に、コストを取り直す
					WSObject wsBase = WSObject.createObject(GlobalDatas.m_userdata.m_force[m_force_offset][m_force_index].UnitNumber);
					// コスト取得
					short mCost = m_shipList[i].getCost();
					//展開数
					short mDepl = m_shipList[i].getDeployment();

					//OP装備中ならOPのコストを加える
					MachineParameter scMs = GlobalDatas.m_userdata.forceSearchMachine( GlobalDatas.m_userdata.m_force[m_force_offset][m_force_index].UnitNumber, -1);
					// The OP part fitted to the slot's current machine adds its ship cost and
					// deployment to the candidate's totals before the limit check.
					if(scMs.isOp())
					{
						OpObject wsOp = OpObject.createObjectNoSave(scMs.getSeverOpSaveData().option_part_id, 1);
						mCost += wsOp.getShipCost();
						mDepl += wsOp.getDeployment();
					}

					// コストを超えているか
					if(wsBase.getCost() != 0)
					{
						// Runs only when the slot already holds a card with nonzero cost; dimmed
						// cards never get the red over-cost icon.
						if(ForceBrigade.ErrorChecker.isShipCostError(m_force_offset, mCost, mDepl)
							&& !obj.getDim()
						) {
							obj.addCostOver();					// 赤いアイコンを出す
							obj.setCostOver(true, false);		// 画像切替用フラグ
						}
						else {
							obj.setCostOver(false, false);		// 画像切替用フラグ
						}
					}
				}
			}
			//追加
			m_thumbnailObj.Add(obj);
		}

		//部隊編成で最初に出す
		if(m_startWork == 0)
		{
			// Remove entry, using thumbnail id 2; touching it sends "0" through Call2.
			ThumbnailObject offObj = ThumbnailObject.createObject(GameParameter.createShipThumbnailPath(2, false),true);
			offObj.setImageSize(60, 60);
			offObj.m_button.m_touchSe = 1;
			//未配置なら外すは選択不可
			if(m_force_index != -1 && m_force_offset != -1 &&
				GlobalDatas.m_userdata.m_force[m_force_offset][m_force_index].UnitNumber == "0")
			{
				// With an empty slot there is nothing to remove, so the entry is dimmed and
				// disabled.
				offObj.setDim(true);
				offObj.m_button.m_active = false;
			}

			//外すを基本のオブジェクトの前に挿入
			m_thumbnailObj.Insert(0, offObj);
			// Inserting the remove entry shifted every card by one cell, so all positions are laid
			// out again: the card that was at 4 (column 4, row 0) moves to 5 (column 0, row 1).
			for(int i = 0; i < m_thumbnailObj.Count; ++i) {
				m_thumbnailObj[i].m_pos = new Vector3(10 + m_pos.x + m_anim_offset.x + ((i % 5) * 125.5f), 0 + m_pos.y + m_anim_offset.y + ((i / 5) * 65.5f), m_pos.z);
			}
		}
		//再設定
		int w = (this.m_thumbnailObj.Count % 5 == 0) ? this.m_thumbnailObj.Count / 5 : (this.m_thumbnailObj.Count / 5) + 1;
		// Recomputed because the remove entry or a series filter changes the thumbnail count from
		// what create assumed.
		this.m_listFrame.HeightMax = ((w * 60) + ((w - 1) * 5.5f)) > 256.5f ?
			(w * 60) + ((w - 1) * 5.5f) : 256.5f;
	}

	/// <summary>
	/// リストメイン処理
	/// </summary>
	public void main(IResInput input)
	{
		// Layers get exclusive control in this order: open detail views, flick exit, block-sale
		// result, press animation, then the m_mode switch; each earlier layer returns before the
		// later ones run.
		if(m_dataileObject != null)
		{
			// Either end signal clears the reference, and the grid takes input again on the next
			// frame.
			if(m_dataileObject.isEnd() || m_dataileObject.m_end) {
				m_dataileObject = null;
			}
			return;
		}
		if(m_dataileObject_id != null)
		{
			if(m_dataileObject_id.isEnd() || m_dataileObject_id.m_end) {
				m_dataileObject_id = null;
			}
			return;
		}
		//フリック
		if(this.isNoChange()&& MenuScene.m_instance.isFlickMenu()) {
			//ok
			m_isEnd = true;
			// The flags are left as they are; only m_isEnd is raised.
			return;
		}
		// The block-sale dialog's result is read once it ends, then the reference is cleared so
		// this block runs only once per dialog.
		if(m_blockSale2_overlap != null)
		{
			if(m_blockSale2_overlap.isEnd() ||
				m_blockSale2_overlap.m_end)
			{
				// End type 0 means the user backed out, so the selection and sell mode stay as
				// they were.
				if(m_blockSale2_overlap.obj.m_end_type == 0){
					//戻る
				}
				else
				{
					//「売却したカードのリストを精査し、一括売却リストに含まれるかどうか」
					for(int i = 0;i < m_mult_sell_list.Count;i++)
					{
						//データが存在していることを確認
						for(int j = 0;j < m_shipList.Count;j++) {
							//リスト（売却候補）から発見したら
							if(m_shipList[j].getSeverItemID() == m_mult_sell_list[i])
							{
								//リストから削除
								this.m_shipList.RemoveAt(j);
							}
						}
						// Sold ids are removed from the base too, because SortManager rebuilds
						// m_shipList from the base and would otherwise bring sold cards back.
						for(int j = 0;j < m_shipListBase.Count;j++) {
							if(m_shipListBase[j].getSeverItemID() == m_mult_sell_list[i])
							{
								this.m_shipListBase.RemoveAt(j);
							}
						}
					}
					// Leaving sell mode restores every button to its browse sequence and full
					// colour.
					m_mult_sell_flag = 0;
					m_mult_sell_list.Clear();
					this.m_botton_sort.m_active = true;
					this.m_botton_sort.m_object.color = new SpriteAnimetion.Color(128, 128, 128, 255);
					this.m_botton_1.m_active = true;
					this.m_botton_1.m_object.color = new SpriteAnimetion.Color(128, 128, 128, 255);
					this.m_botton_2.m_active = true;
					this.m_botton_2.m_object.ChangeSeq(55);
					this.m_botton_2.noTouchIndex = this.m_botton_2.onTouchIndex = 55;
					this.m_botton_2.m_object.color = new SpriteAnimetion.Color(128, 128, 128, 255);
					this.m_botton_3.m_active = true;
					this.m_botton_3.m_object.ChangeSeq(54);
					this.m_botton_3.noTouchIndex = this.m_botton_3.onTouchIndex = 54;
					this.m_botton_3.m_object.color = new SpriteAnimetion.Color(128, 128, 128, 255);
					// SortManager rebuilds m_shipList from the base, so an active filter is not
					// reapplied here.
					pageReset();
					this.SortManager();
				}
				m_blockSale2_overlap = null;
				return;
			}
		}
		// The press effect is drawn and advanced in draw; main only waits for its end before
		// running the queued m_mode2 action.
		if(m_push_anim != null) {
			//ボタン演出終了
			if(m_push_anim.isEnd()) {
				m_push_anim = null;
				switch(m_mode2)
				{
					// Selection flags were already set when the button was touched; pageReset
					// redraws with selection dimming, button 2 turns into an inactive confirm
					// (sequence 59) until something is chosen, and button 3 becomes cancel
					// (sequence 57).
					case 1:
					//選択モード開始
					this.pageReset();
					this.m_botton_sort.m_active = false;
					this.m_botton_sort.m_object.color =
						new SpriteAnimetion.Color(64, 64, 64, 255);
					this.m_botton_1.m_active = false;
					this.m_botton_1.m_object.color =
						new SpriteAnimetion.Color(128, 128, 128, 0);
					this.m_botton_2.m_active = false;
					this.m_botton_2.m_object.ChangeSeq(59);
					this.m_botton_2.noTouchIndex = this.m_botton_2.onTouchIndex = 59;
					this.m_botton_2.m_object.color =
						new SpriteAnimetion.Color(64, 64, 64, 255);
					this.m_botton_3.m_active = true;
					this.m_botton_3.m_object.ChangeSeq(57);
					this.m_botton_3.noTouchIndex = this.m_botton_3.onTouchIndex = 57;
					this.m_botton_3.m_object.color =
						new SpriteAnimetion.Color(128, 128, 128, 255);

					m_mode2 = 0;
					break;

					// Release-all path; or_lock 2 makes setCautionLock treat the answer as
					// release-all.
					case 3:
					//全解除確認
					IResFontSystem.IResStringData[] message0 = {GameParameter.T("ロック登録カードを全解除しますが\n",1.0f,Color.white),GameParameter.T("よろしいですか？\n",1.0f,Color.white)};
					this.setCautionLock(message0, 2);
					m_mode2 = 0;
					break;

					// Opens the block-sale dialog on the current selection; its result is handled
					// by the overlap block near the top of main.
					case 4:
					//一括売却
					m_blockSale2_overlap = new BlockSale2_overlap(m_manager, 2, m_mult_sell_list);
					MenuScene.m_instance.addGGeneObject( m_blockSale2_overlap);
					break;

					// Selection flags were already cleared by the cancel touch, so this rebuild
					// shows the normal browse state.
					case 5:
					//選択モード終了
					this.pageReset();
					this.m_botton_sort.m_active = true;
					this.m_botton_sort.m_object.color =
						new SpriteAnimetion.Color(128, 128, 128, 255);
					this.m_botton_1.m_active = true;
					this.m_botton_1.m_object.color =
						new SpriteAnimetion.Color(128, 128, 128, 255);
					this.m_botton_2.m_active = true;
					this.m_botton_2.m_object.ChangeSeq(55);
					this.m_botton_2.noTouchIndex = this.m_botton_2.onTouchIndex = 55;
					this.m_botton_2.m_object.color =
						new SpriteAnimetion.Color(128, 128, 128, 255);
					this.m_botton_3.m_active = true;
					this.m_botton_3.m_object.ChangeSeq(54);
					this.m_botton_3.noTouchIndex = this.m_botton_3.onTouchIndex = 54;
					this.m_botton_3.m_object.color =
						new SpriteAnimetion.Color(128, 128, 128, 255);

					this.m_mode2 = 0;
					break;
					
					// or_lock 1 routes the answer to the lock request in mode 40.
					case 6:
					//一括ロック確認
					IResFontSystem.IResStringData[] message1 = {GameParameter.T("選択したカードをロックしますが\n",1.0f,Color.white),GameParameter.T("よろしいですか？\n",1.0f,Color.white)};
					this.setCautionLock(message1, 1);
					m_mode2 = 0;
					break;

					// The sort menu's callback saves sort, series and filter, falls back to series
					// 0 when no name is found, saves the sort number in the normal or quest slot,
					// then runs SortManager and FilterManager in that order with the scroll reset.
					case 7:
					MenuScene.m_instance.addGGeneObject(new SortMenuObject2_overlap((int)m_sortNo, m_seriesNo, (int channel_no, int series_no, IFilterContent filter) => {
						m_sortNo = (byte)channel_no;
						m_seriesNo = (byte)series_no;
						m_filter = (ShipFilterMenu.ShipFilterContent)filter;
						m_title_sort.ChangeSeq(SortMenuObject2.sortType1animNo[m_sortNo, 0]);
						if(m_seriesNo != 0){
							string resomse = SortMenuObject2.getSeriesName(m_seriesNo);
							if(resomse != null) {
								m_seriesName = SeriesNameScroll.createSeriesNameScroll(new IRes.Math.Vector3(0, 0, 0), resomse);
							}
							else {
								m_seriesNo = 0;
								m_seriesName = null;
							}
						}
						if(!(m_suicide_flag)) {
							LocalSaveData.shipListSortNo = m_sortNo;
						}
						else {
							LocalSaveData.m_quest_shipListSortNo = m_sortNo;
						}
						LocalSaveData.save_file();
						
						SortManager(true);
						FilterManager(true);
					}, 0, 3, m_suicide_flag, m_filter));
					//mode0に戻る仕様
					m_mode = 0;
					break;

					// The state cycles 0, 1, 2, 0: from 2, 3 % 3 gives 0. Every thumbnail is
					// updated in place, so no pageReset is needed.
					case 8:
					LocalSaveData.m_ship_suicide_state++;
					LocalSaveData.m_ship_suicide_state %= 3;
					m_botton_4.m_object.ChangeSeq((short)(57 + LocalSaveData.m_ship_suicide_state));
					for(int j = 0;j < this.m_thumbnailObj.Count;j++) {
						m_thumbnailObj[j].SetSuisideMarkSkipMode(LocalSaveData.m_ship_suicide_state);
					}
					m_mode2 = 0;
					break;
				}
			}
			// No touch is handled while a press animation is running.
			return;
		}
		switch(this.m_mode)
		{
			// Touches are checked per selection state; a hit starts a press animation at the
			// button's position and queues the action in m_mode2.
			case 0:
			if(this.m_mult_sell_flag == 0 && this.m_mult_lock_flag == 0)
			{
				if(m_botton_1 != null && m_botton_1.isTouchUp(input))
				{
					// Bulk-sell mode starts now and any lock selection is dropped; the visible
					// change waits for the animation to end.
					this.m_push_anim = new SpriteAnimeObject();
					this.m_push_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
					this.m_push_anim.ChangeSeq(1);
					this.m_push_anim.m_speed = GameParameter.button_effect_speed;
					this.m_push_anim.m_pos.Set(385, 390, 0);
					this.m_mode2 = 1;
					//一括売却状態にする
					this.m_mult_sell_flag = 1;
					//一括売却リスト
					this.m_mult_sell_list.Clear();
					//一括ロック状態を解除する
					this.m_mult_lock_flag = 0;
					//一括ロックリスト
					this.m_mult_lock_list.Clear();
					return;
				}
				else if(m_botton_3 != null && m_botton_3.isTouchUp(input))
				{
					// Same as button 1 but for bulk lock, dropping any sell selection.
					this.m_push_anim = new SpriteAnimeObject();
					this.m_push_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
					this.m_push_anim.ChangeSeq(1);
					this.m_push_anim.m_speed = GameParameter.button_effect_speed;
					this.m_push_anim.m_pos.Set(585, 390, 0);
					this.m_mode2 = 1;
					//一括売却状態を解除する
					this.m_mult_sell_flag = 0;
					//一括売却リスト
					this.m_mult_sell_list.Clear();
					//一括ロック
					this.m_mult_lock_flag = 1;
					//一括ロックリスト
					this.m_mult_lock_list.Clear();
					return;
				}
				else if(m_botton_2 != null && m_botton_2.isTouchUp(input))
				{
					// Outside selection, button 2 asks to release every lock.
					this.m_push_anim = new SpriteAnimeObject();
					this.m_push_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
					this.m_push_anim.ChangeSeq(1);
					this.m_push_anim.m_speed = GameParameter.button_effect_speed;
					this.m_push_anim.m_pos.Set(485, 390, 0);

					this.m_mode2 = 3;
					return;
				}
			}
			else if(m_mult_sell_flag == 1)
			{
				// In sell mode button 2 confirms the selection; main only activates it once
				// m_mult_sell_list holds something.
				if(m_botton_2 != null && m_botton_2.isTouchUp(input))
				{
					this.m_push_anim = new SpriteAnimeObject();
					this.m_push_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
					this.m_push_anim.ChangeSeq(1);
					this.m_push_anim.m_speed = GameParameter.button_effect_speed;
					this.m_push_anim.m_pos.Set(485, 390, 0);
					this.m_mode2 = 4;
					return;
				}
				else if(m_botton_3 != null && (m_botton_3.isTouchUp(input)
					|| input.isBackKey())) {
					// Cancel through button 3 or the back key clears the flag and the list now, so
					// the rebuild in m_mode2 5 shows the browse state.
					this.m_push_anim = new SpriteAnimeObject();
					this.m_push_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
					this.m_push_anim.ChangeSeq(1);
					this.m_push_anim.m_speed = GameParameter.button_effect_speed;
					this.m_push_anim.m_pos.Set(585, 390, 0);
					m_mult_sell_flag = 0;
					//一括売却リスト
					this.m_mult_sell_list.Clear();
					this.m_mode2 = 5;
					return;
				}
			}
			//ロック登録
			else if(m_mult_lock_flag == 1)
			{
				// In lock mode button 2 asks to lock the selected cards.
				if(m_botton_2 != null && m_botton_2.isTouchUp(input))
				{
					this.m_push_anim = new SpriteAnimeObject();
					this.m_push_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
					this.m_push_anim.ChangeSeq(1);
					this.m_push_anim.m_speed = GameParameter.button_effect_speed;
					this.m_push_anim.m_pos.Set(485, 390, 0);
					//一括ロック
					this.m_mode2 = 6;
					return;
				}
				else if(m_botton_3 != null && (m_botton_3.isTouchUp(input)
					|| input.isBackKey())) {
					this.m_push_anim = new SpriteAnimeObject();
					this.m_push_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
					this.m_push_anim.ChangeSeq(1);
					this.m_push_anim.m_speed = GameParameter.button_effect_speed;
					this.m_push_anim.m_pos.Set(585, 390, 0);
					//一括ロックを解除する
					this.m_mult_lock_flag = 0;
					//一括ロックリスト
					this.m_mult_lock_list.Clear();
					this.m_mode2 = 5;
					return;
				}
			}
			// Checked in every selection state; the button is only active in force-slot lists with
			// suicide data.
			if(m_botton_4 != null && m_botton_4.isTouchUp(input))
			{
				this.m_push_anim = new SpriteAnimeObject();
				this.m_push_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/hensei2.bytes");
				this.m_push_anim.ChangeSeq(60);
				this.m_push_anim.m_speed = GameParameter.button_effect_speed;
				this.m_push_anim.m_pos.Set(550, 390, 0);

				this.m_mode2 = 8;
			}
			// Card touches go through the frame to listMain, and only after the button checks,
			// since a button hit returns first.
			this.m_listFrame.main(input);
			if(m_botton_sort != null && m_botton_sort.isTouchUp(input))
			{
				this.m_push_anim = new SpriteAnimeObject();
				this.m_push_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
				this.m_push_anim.ChangeSeq(1);
				this.m_push_anim.m_speed = GameParameter.button_effect_speed;
				this.m_push_anim.m_pos.Set(45, 390, 0);

				this.m_mode2 = 7;
			}
			break;

			// While the sort menu exists it takes all input; its end returns to the idle list.
			case 5:
			if(m_sortMenu != null)
			{
				//並べ替え
				m_sortMenu.main(input);
				if(m_sortMenu.isEnd()) {
					m_sortMenu = null;
					m_mode = 0;
				}
				return;
			}
			break;

			// A flick forces the detail view to close; once it ends the list returns to idle or
			// ends if m_idEndWait is set.
			case 10:
			if(m_detaileObj != null)
			{
				m_detaileObj.exec(input, false);
				//スライドアウト出来る状態にする
				if(MenuScene.m_instance.isFlickMenu()) {
					m_detaileObj.exitForcing();
				}
				if(m_detaileObj.endCheck()) {
					m_detaileObj = null;
					m_mode = 0;
					//endフラグ処理
					if(m_idEndWait)
					{
						m_idEndWait = false;
						m_isEnd = true;
					}
				}
			}
			break;

			case 15:
			//一括売却
			if(m_blockSale2 != null)
			{
				m_blockSale2.main(input);
				if(m_blockSale2.isEnd()) {
					m_blockSale2 = null;
					m_mode = 0;
				}
			}
			break;
			
			//ロック。。。
			case 20:
			// Waits for a dialog callback to change m_mode.
			break;
			//詳細に戻る
			case 22:
			// Back from a declined lock question to the detail view.
			this.m_mode = 10;
			break;

			case 24:
			if(this.m_detaileObj != null) {
				this.m_detaileObj.exitForcing();
			}
			this.m_mode = 10;
			break;

			//売却
			case 30:
			// Mode 99 holds main still during the request; success sets 31, a failed ticket or
			// request sets 10.
			m_mode = 99;
			this.connect_Disposel();
			break;

			case 31:
			//売却箇所
			if(this.m_mult_sell_flag == 0)
			{
				// Single sale only: capital stays within 0 to 999999999, so 999999900 + 500 gives
				// 999999999. The card is unlocked and removed from the base, the user's ships and
				// m_shipList.
				GlobalDatas.m_userdata.m_capital += this.m_shipList[m_listSelectNoNow].getDisposalCapital();
				GlobalDatas.m_userdata.m_capital = IRes.Math.Common.CLAMP(999999999, 0, GlobalDatas.m_userdata.m_capital);
				m_shipList[m_listSelectNoNow].setLock(0);
				GlobalDatas.m_userdata.lock_release_ship(m_shipList[m_listSelectNoNow].getSeverItemID());
				WSObject sold = m_shipList[m_listSelectNoNow];
				for(int i = 0;i < this.m_shipListBase.Count;i++)
				{
					if(m_shipListBase[i].getSeverItemID() == sold.getSeverItemID())
					{
						this.m_shipListBase.RemoveAt(i);
					}
				}
				// The save record is found through the sold card's own save data.
				GlobalDatas.m_userdata.m_ships.Remove(sold.getSaveData());
				m_shipList.Remove(sold);
			}
			//再処理
			this.pageReset();
			// Re-sorts and rebuilds the thumbnails without the sold card.
			this.SortManager();
			m_mode = 32;
			break;

			case 32:
			// The result dialog's OK returns to mode 0 because no detail view is open.
			m_mode = 20;
			this.setCautionSingleCapital();
			break;

			case 40:
			m_mode = 99;
			this.connect_Lock();
			break;

			// Applies the confirmed lock change locally after the server accepted it: release-all,
			// single toggle, or the bulk selection.
			case 41:
			//全解除
			if(this.m_all_lock_release)
			{
				//登録解除
				for(int i = 0;i < GlobalDatas.m_userdata.m_ships.Count;i++)
				{
					// Only ships currently locked are changed, matching the list the request sent.
					if(GlobalDatas.m_userdata.m_ships[i].lock_flag == 1) {
						GlobalDatas.m_userdata.m_ships[i].lock_flag = 0;
					}
				}
				this.m_all_lock_release = false;
				m_lock_msg = 0;
			}
			else if(m_mult_lock_flag == 0)
			{
				// Single card: the lock state flips and the matching result text is chosen.
				if(this.m_shipList[m_listSelectNoNow].isLock())
				{
					this.m_shipList[m_listSelectNoNow].setLock(0);
					GlobalDatas.m_userdata.lock_release_ship(m_shipList[m_listSelectNoNow].getSeverItemID());
					m_lock_msg = 0;
				}
				else
				{
					this.m_shipList[m_listSelectNoNow].setLock(1);
					m_lock_msg = 1;
				}
			}
			else
			{
				// Bulk lock waits here, frame after frame, until the flash is fully shown so the
				// change happens behind it.
				if(this.m_flash != 2) {
					break;
				}
				for(int i = 0;i < this.m_mult_lock_list.Count;i++)
				{
					for(int j = 0;j < GlobalDatas.m_userdata.m_ships.Count;j++)
					{
						// The first ship whose item id matches is locked.
						if(GlobalDatas.m_userdata.m_ships[j].m_item_id == this.m_mult_lock_list[i])
						{
							GlobalDatas.m_userdata.m_ships[j].lock_flag = 1;
							break;
						}
					}
				}
				m_lock_msg = 1;
			}
			//フラッシュ
			m_flash = 3;
			// Value 2 tells mode 42 to wait for the fade-out; setCautionSingleLock's OK sets it
			// back to 0.
			m_mult_lock_flag = 2;
			//一括ロックリスト
			m_mult_lock_list.Clear();
			this.m_botton_sort.m_active = true;
			this.m_botton_sort.m_object.color = new SpriteAnimetion.Color(128, 128, 128, 255);
			this.m_botton_1.m_active = true;
			this.m_botton_1.m_object.color = new SpriteAnimetion.Color(128, 128, 128, 255);
			this.m_botton_2.m_active = true;
			this.m_botton_2.m_object.ChangeSeq(55);
			this.m_botton_2.noTouchIndex = this.m_botton_2.onTouchIndex = 55;
			this.m_botton_2.m_object.color = new SpriteAnimetion.Color(128, 128, 128, 255);
			this.m_botton_3.m_active = true;
			this.m_botton_3.m_object.ChangeSeq(54);
			this.m_botton_3.noTouchIndex = this.m_botton_3.onTouchIndex = 54;
			this.m_botton_3.m_object.color = new SpriteAnimetion.Color(128, 128, 128, 255);
			// The buttons are back in browse state before the result dialog opens.
			m_mode = 42;
			break;

			// Waits until the flash has faded out, then shows the result dialog.
			case 42:
			if(this.m_mult_lock_flag == 2 && this.m_flash != 0) {
				//フラッシュ待ち
			}
			else
			{
				m_mode = 20;
				this.setCautionSingleLock(this.m_lock_msg);
			}
			break;

		}
		// Title animations are advanced here as well as in draw.
		if(this.m_title != null) {
			this.m_title.Update();
		}
		if(this.m_title_sort != null) {
			this.m_title_sort.Update();
		}
		// In browse mode outside selection, release-all is only enabled when lock_shiplist_check
		// reports true.
		if(this.m_startWork == 1 && this.m_botton_2 != null && this.m_mult_sell_flag == 0 && this.m_mult_lock_flag == 0)
		{
			this.m_botton_2.m_object.color = new SpriteAnimetion.Color(64, 64, 64, 255);
			this.m_botton_2.m_active = false;
			if(GlobalDatas.m_userdata.lock_shiplist_check())
			{
				this.m_botton_2.m_object.color = new SpriteAnimetion.Color(128, 128, 128, 255);
				this.m_botton_2.m_active = true;
			}
		}
		// During a selection, confirm is enabled once either selection list is non-empty.
		if(this.m_startWork == 1 && this.m_botton_2 != null)
		{
			if(this.m_mult_sell_flag == 1 || this.m_mult_lock_flag == 1)
			{
				if(m_mult_sell_list.Count > 0 || m_mult_lock_list.Count > 0)
				{
					this.m_botton_2.m_object.color = new SpriteAnimetion.Color(128, 128, 128, 255);
					this.m_botton_2.m_active = true;
				}
				else
				{
					this.m_botton_2.m_object.color = new SpriteAnimetion.Color(64, 64, 64, 255);
					this.m_botton_2.m_active = false;
				}
			}
		}
		ThumbnailObject.updateAnimetion();

		//新機能
		if(m_seriesNo != 0) {
			if(m_seriesName != null) {
				m_seriesName.main(input);
			}
		}
	}

	/// <summary>
	/// リスト描画処理
	/// </summary>
	public void draw()
	{
		//リスト
		this.m_listFrame.m_pos.set(30 + m_anim_offset.x, 100 + m_anim_offset.y, 0);
		// The frame draws the grid through the listDraw callback.
		this.m_listFrame.draw();
		// Buttons are moved by the slide offset on every frame.
		if(this.m_botton_sort != null) {
			this.m_botton_sort.Pos.Set(45 + m_anim_offset.x, 390, 0);
			this.m_botton_sort.draw();
		}
		//ボタン
		if(this.m_botton_1 != null) {
			this.m_botton_1.Pos.Set(385 + m_anim_offset.x, 390, 0);
			this.m_botton_1.draw();
		}
		if(this.m_botton_2 != null) {
			this.m_botton_2.Pos.Set(485 + m_anim_offset.x, 390, 0);
			this.m_botton_2.draw();
		}
		if(this.m_botton_3 != null) {
			this.m_botton_3.Pos.Set(585 + m_anim_offset.x, 390, 0);
			this.m_botton_3.draw();
		}
		if(this.m_botton_4 != null) {
			this.m_botton_4.Pos.Set(550 + m_anim_offset.x, 390, 0);
			this.m_botton_4.draw();
		}
		// Sell mode shows selected count over ALL_SALE_MAX in three digits, each drawn as sequence
		// digit + 9: 137 gives sequences 10, 12 and 16.
		if(this.m_mult_sell_flag == 1)
		{
			this.m_storage_num.drawSetSequenceAndTime((short)(81), 0, Matrix44.createTranslate(420 + m_anim_offset.x, 65, 0));
			this.m_storage_num.drawSetSequenceAndTime((short)(8), 0, Matrix44.createTranslate(555 + m_anim_offset.x, 65, 0));
			int a = m_mult_sell_list.Count;
			this.m_storage_num.drawSetSequenceAndTime((short)(a / 100 + 9), 0, Matrix44.createTranslate(510 + m_anim_offset.x, 65, 0));
			a = a % 100;
			this.m_storage_num.drawSetSequenceAndTime((short)(a / 10 + 9), 0, Matrix44.createTranslate(525 + m_anim_offset.x, 65, 0));
			a = a % 10;
			this.m_storage_num.drawSetSequenceAndTime((short)(a + 9), 0, Matrix44.createTranslate(540 + m_anim_offset.x, 65, 0));
			int b = ALL_SALE_MAX;
			this.m_storage_num.drawSetSequenceAndTime((short)(b / 100 + 9), 0, Matrix44.createTranslate(570 + m_anim_offset.x, 65, 0));
			b = b % 100;
			this.m_storage_num.drawSetSequenceAndTime((short)(b / 10 + 9), 0, Matrix44.createTranslate(585 + m_anim_offset.x, 65, 0));
			b = b % 10;
			this.m_storage_num.drawSetSequenceAndTime((short)(b + 9), 0, Matrix44.createTranslate(600 + m_anim_offset.x, 65, 0));
		}
		else
		{
			// Outside sell mode the counter shows owned ships over storage size with the same
			// digit layout.
			if(this.m_storage_num != null)
			{
				this.m_storage_num.drawSetSequenceAndTime((short)(72), 0, Matrix44.createTranslate(485 + m_anim_offset.x, 65, 0));
				this.m_storage_num.drawSetSequenceAndTime((short)(8), 0, Matrix44.createTranslate(555 + m_anim_offset.x, 65, 0));
				int a = GlobalDatas.m_userdata.m_ships.Count;
				this.m_storage_num.drawSetSequenceAndTime((short)(a / 100 + 9), 0, Matrix44.createTranslate(510 + m_anim_offset.x, 65, 0));
				a = a % 100;
				this.m_storage_num.drawSetSequenceAndTime((short)(a / 10 + 9), 0, Matrix44.createTranslate(525 + m_anim_offset.x, 65, 0));
				a = a % 10;
				this.m_storage_num.drawSetSequenceAndTime((short)(a + 9), 0, Matrix44.createTranslate(540 + m_anim_offset.x, 65, 0));
				short b = GlobalDatas.m_userdata.m_ship_storage;
				this.m_storage_num.drawSetSequenceAndTime((short)(b / 100 + 9), 0, Matrix44.createTranslate(570 + m_anim_offset.x, 65, 0));
				b = (short)(b % 100);
				this.m_storage_num.drawSetSequenceAndTime((short)(b / 10 + 9), 0, Matrix44.createTranslate(585 + m_anim_offset.x, 65, 0));
				b = (short)(b % 10);
				this.m_storage_num.drawSetSequenceAndTime((short)(b + 9), 0, Matrix44.createTranslate(600 + m_anim_offset.x, 65, 0));
			}
		}
		// The press effect advances here; main clears it once it reports its end.
		if(m_push_anim != null)
		{
			m_push_anim.Update();
			m_push_anim.Draw();
		}
		//タイトル アニメ
		if(this.m_title != null) {
			this.m_title.m_pos.Set(40 + m_anim_offset.x, 55, 0);
			this.m_title.Update();
			this.m_title.Draw();
		}
		if(this.m_title_sort != null) {
			this.m_title_sort.m_pos.Set(140 + m_anim_offset.x, 380, 0);
			this.m_title_sort.Update();
			this.m_title_sort.Draw();
		}
		if(this.m_seriesNo != 0) {
			if(m_seriesName != null) {
				m_seriesName.m_frame.m_pos.set(144 + m_anim_offset.x, 415, 0);
				m_seriesName.draw();
			}
		}

		if(m_rare_anim != null)
		{
			m_rare_anim.Update();
			m_rare_anim.Draw();
		}
		// Sub views are drawn last so they cover the grid and buttons.
		if(m_detaileObj != null) {
			m_detaileObj.draw();
		}
		if(m_blockSale2 != null) {
			m_blockSale2.draw();
		}
		if(m_sortMenu != null) {
			m_sortMenu.draw();
		}		
		// At 0.1 a frame, fade-in from 0 passes 1 after about eleven frames and clamps to 1 at
		// state 2, which stays until mode 41 sets 3; fade-out then drops to 0 and clears the
		// flash.
		if(m_flash != 0)
		{
			//ここにflashの動きを書く
			if(m_flash == 1)
			{
				m_flash_alpha += m_flash_alpha_add;
				if(m_flash_alpha > 1) {
					m_flash_alpha = 1;
					m_flash = 2;
				}
			}
			if(m_flash == 3)
			{
				m_flash_alpha -= m_flash_alpha_add;
				if(m_flash_alpha < 0) {
					m_flash_alpha = 0;
					m_flash = 0;
				}
			}
			// A full-screen 720x480 grey quad drawn with the current alpha.
			IRes2DManager.drawSprite("", 0, 0, 720, 480, 0, Matrix44.createTranslate(0, 0, 0), 0.5f, 0.5f, 0.5f, m_flash_alpha, 0, 0, 0, 0);
		}
	}

	/// <summary>
	/// リストメイン処理
	/// </summary>
	public bool fonc_list_main()
	{
		//一括売却
		if(this.m_mult_sell_flag == 1 || this.m_mult_lock_flag == 1)
		{
			// During bulk selection a tap only toggles the card in the matching list and marks its
			// thumbnail; no detail view opens, and the method returns false on every path.
			if(this.m_mult_sell_flag == 1)
			{
				// Cards whose rarity fails LocalSaveData.checkSaleRarity cannot be added; a dialog
				// explains and returns to idle.
				if(!LocalSaveData.checkSaleRarity(m_shipList[m_listSelectNoNow].getRarity()))
				{
					IResFontSystem.IResStringData[] message = {GameParameter.T("このカードは一括売却できません。",1.0f,Color.white)};
					CautionObjectOk.createAddObject(new CautionObjectOk.CallBack(() => {
						this.m_mode = 0;
						MenuScene.m_instance.m_cautionObject = null;
					}), message);
					return false;
				}
				// Membership is checked by server item id, so a second tap on the same card
				// removes it.
				bool is_hit_it_flag = false;
				for(int i = 0;i < this.m_mult_sell_list.Count;i++)
				{
					if(this.m_mult_sell_list[i] == this.m_shipList[m_listSelectNoNow].getSeverItemID())
					{
						is_hit_it_flag = true;
						break;
					}
				}
				//リストにプレイヤーが当てたい候補のデータがなかったら、売却フラグを立てられるかどうかを判定し売却フラグを立てる
				if(!is_hit_it_flag)
				{
					// The cap only stops new additions: with ALL_SALE_MAX 50 and 50 chosen, a 51st
					// card shows the limit message, while removing a chosen card still works.
					if(this.m_mult_sell_list.Count >= ALL_SALE_MAX)
					{
						IResFontSystem.IResStringData[] message = {GameParameter.T("一度に売却できるのは",1.0f,Color.white),GameParameter.T("" + ALL_SALE_MAX + "件", 1.0f, Color.red),GameParameter.T("までです。\n",1.0f,Color.white)};
						CautionObjectOk.createAddObject(new CautionObjectOk.CallBack(() => {
							this.m_mode = 0;
							MenuScene.m_instance.m_cautionObject = null;
						}), message);
						return false;
					}
					//売却候補としてリストに登録
					m_thumbnailObj[m_listSelectNoNow].setSell(true);
					// Thumbnail and list entry share the index m_listSelectNoNow, which holds in
					// browse mode because there is no remove entry.
					m_mult_sell_list.Add(this.m_shipList[m_listSelectNoNow].getSeverItemID());                    
				}
				//「既に存在している」という判定になった場合は、再度リストから当該データを排除する
				else
				{
					m_thumbnailObj[m_listSelectNoNow].setSell(false);
					this.m_mult_sell_list.Remove(m_shipList[m_listSelectNoNow].getSeverItemID());
				}
				return false;
			}
			//一括ロック
			if(this.m_mult_lock_flag == 1)
			{
				// Bulk lock has no cap; setSell is reused as the selection mark.
				bool is_hit_it_flag = false;
				for(int i = 0;i < this.m_mult_lock_list.Count;i++)
				{
					if(this.m_mult_lock_list[i] == this.m_shipList[m_listSelectNoNow].getSeverItemID())
					{
						is_hit_it_flag = true;
						break;
					}
				}
				//リストにデータがなかったら、ロック登録フラグを立てる
				if(!is_hit_it_flag)
				{
					m_thumbnailObj[m_listSelectNoNow].setSell(true);
					m_mult_lock_list.Add(this.m_shipList[m_listSelectNoNow].getSeverItemID());                    
				}
				//「既に存在している」という判定になった場合は、再度リストから当該データを排除する
				else
				{
					m_thumbnailObj[m_listSelectNoNow].setSell(false);
					this.m_mult_lock_list.Remove(m_shipList[m_listSelectNoNow].getSeverItemID());
				}
				return false;
			}
			return false;
		}

		//ステータス付きなら
		if(GameParameter.isItemStatus(2, m_shipList[m_listSelectNoNow].getSeverItemID()))
		{
			//詳細表示
			MenuScene.m_instance.addGGeneObject(
				new DetaileTest3_ID(new Vector3(0, 0, 0), DetaileObject3.START.SLIDE_RIGHT, DetaileObject3.DATATYPE.INDEX_WARSHIP,
						m_shipList[m_listSelectNoNow].getSeverItemID(),
						DetaileObject3.UP_BUTTON.END, DetaileObject3.CENTER_BUTTON.END));
		}
		else if(GlobalDatas.m_userdata.forceCheck(m_shipList[m_listSelectNoNow].getSeverItemID(), -1))
		{
			// Routing checks status, own force, second force, locked, then sellable, and the first
			// match wins. The status view is not kept in a field, so main keeps running; the
			// others are stored and hold main until they end.
			m_dataileObject = new DetaileTest3(GlobalDatas.m_userdata.forceSearchMachine(m_shipList[m_listSelectNoNow].getSeverItemID(), -1),
				DetaileObject3.START.SLIDE_RIGHT,
				DetaileObject3.DATATYPE.MASHINE_SHIP,
				(DetaileObject3.UP_BUTTON)(m_shipList[m_listSelectNoNow].isLock() ? 1 : 0),
				DetaileObject3.CENTER_BUTTON.END,
				() => {
					//ロックされていない場合
					if(!m_shipList[m_listSelectNoNow].isLock()) {
						// The lock button asks to lock or unlock based on the current state;
						// confirming calls object_connect_Lock2.
						IResFontSystem.IResStringData[] message = { GameParameter.T("このカードをロックしますが\n", 1.0f, Color.white), GameParameter.T("よろしいですか？\n", 1.0f, Color.white) };
						object_setCautionLock(message);
					}
					//ロック中の場合
					else {
						IResFontSystem.IResStringData[] message = { GameParameter.T("このカードのロックを解除しますが\n", 1.0f, Color.white), GameParameter.T("よろしいですか？\n", 1.0f, Color.white) };
						object_setCautionLock(message);
					}
				}
				);
			MenuScene.m_instance.addGGeneObject(m_dataileObject);
		}
		//V3
		else if(GlobalDatas_V3.m_userdata.forceCheck(m_shipList[m_listSelectNoNow].getSeverItemID(), -1))
		{
			m_dataileObject_id = new DetaileTest3_ID(new Vector3(0, 0, 0), DetaileObject3.START.SLIDE_RIGHT, DetaileObject3.DATATYPE.INDEX_WARSHIP,
				m_shipList[m_listSelectNoNow].getSeverItemID(),
				(DetaileObject3.UP_BUTTON)(m_shipList[m_listSelectNoNow].isLock() ? 1 : 0),
				DetaileObject3.CENTER_BUTTON.END,
				() => {
					//ロックされていない場合
					if(!m_shipList[m_listSelectNoNow].isLock()) {
						IResFontSystem.IResStringData[] message = { GameParameter.T("このカードをロックしますが\n", 1.0f, Color.white), GameParameter.T("よろしいですか？\n", 1.0f, Color.white) };
						object_setCautionLock(message);
					}
					//ロック中の場合
					else {
						IResFontSystem.IResStringData[] message = { GameParameter.T("このカードのロックを解除しますが\n", 1.0f, Color.white), GameParameter.T("よろしいですか？\n", 1.0f, Color.white) };
						object_setCautionLock(message);
					}
				}
				);
			MenuScene.m_instance.addGGeneObject(m_dataileObject_id);
		}
		//ロック中なら売却不可
		else if(m_shipList[m_listSelectNoNow].isLock())
		{
			// Locked cards get the lock button but no sell button.
			m_dataileObject_id = new DetaileTest3_ID(new Vector3(0, 0, 0), DetaileObject3.START.SLIDE_RIGHT, DetaileObject3.DATATYPE.INDEX_WARSHIP,
				m_shipList[m_listSelectNoNow].getSeverItemID(),
				(DetaileObject3.UP_BUTTON)(m_shipList[m_listSelectNoNow].isLock() ? 1 : 0),
				DetaileObject3.CENTER_BUTTON.END,
				() => {
					//ロックされていない場合
					if(!m_shipList[m_listSelectNoNow].isLock()) {
						IResFontSystem.IResStringData[] message = { GameParameter.T("このカードをロックしますが\n", 1.0f, Color.white), GameParameter.T("よろしいですか？\n", 1.0f, Color.white) };
						object_setCautionLock(message);
					}
					//ロック中の場合
					else {
						IResFontSystem.IResStringData[] message = { GameParameter.T("このカードのロックを解除しますが\n", 1.0f, Color.white), GameParameter.T("よろしいですか？\n", 1.0f, Color.white) };
						object_setCautionLock(message);
					}
				}
				);
			MenuScene.m_instance.addGGeneObject(m_dataileObject_id);
		}
		//売却可能
		else
		{
			// Only unlocked cards outside any force get the disposal button.
			m_dataileObject_id = new DetaileTest3_ID(new Vector3(0, 0, 0), DetaileObject3.START.SLIDE_RIGHT, DetaileObject3.DATATYPE.INDEX_WARSHIP,
				m_shipList[m_listSelectNoNow].getSeverItemID(),
				(DetaileObject3.UP_BUTTON)(m_shipList[m_listSelectNoNow].isLock() ? 1 : 0),
				DetaileObject3.CENTER_BUTTON.DISPOSAL,
				() => {
					//ロックされていない場合
					if(!m_shipList[m_listSelectNoNow].isLock()) {
						IResFontSystem.IResStringData[] message = { GameParameter.T("このカードをロックしますが\n", 1.0f, Color.white), GameParameter.T("よろしいですか？\n", 1.0f, Color.white) };
						object_setCautionLock(message);
					}
					//ロック中の場合
					else {
						IResFontSystem.IResStringData[] message = { GameParameter.T("このカードのロックを解除しますが\n", 1.0f, Color.white), GameParameter.T("よろしいですか？\n", 1.0f, Color.white) };
						object_setCautionLock(message);
					}
				},
				() => {
					//売却確認（RARE以上なら注意を出す）
					if(m_shipList[m_listSelectNoNow].getRarity() >= 3) {
						// Rarity 3 and above gets a red caution; both messages preview current
						// capital and the clamped total after the sale.
						IResFontSystem.IResStringData[] message = {
							GameParameter.T("※※注意※※", 1.0f, Color.red),
							GameParameter.T("\nRARE以上のカードを選択中です。", 1.0f, Color.red),
							GameParameter.T("\n" + m_shipList[m_listSelectNoNow].getDisposalCapital() + "CAPITALで、売却しますか？", 1.0f, Color.white),
							GameParameter.T("\n" + GlobalDatas.m_userdata.m_capital.ToString(), 1.0f, new Color(0, 1, 1, 1)),
							GameParameter.T("CAPITAL → ", 1.0f, Color.white),
							GameParameter.T(IRes.Math.Common.CLAMP(999999999, 0, GlobalDatas.m_userdata.m_capital + m_shipList[m_listSelectNoNow].getDisposalCapital()).ToString(), 1.0f, Color.red),
							GameParameter.T("CAPITAL", 1.0f, Color.white) };
						object_setCautionSell(message);
					}
					else {
						IResFontSystem.IResStringData[] message = {
							GameParameter.T(m_shipList[m_listSelectNoNow].getDisposalCapital() + "CAPITALで、売却しますか？\n", 1.0f, Color.white),
							GameParameter.T(GlobalDatas.m_userdata.m_capital.ToString(), 1.0f, new Color(0, 1, 1, 1)),
							GameParameter.T("CAPITAL → ", 1.0f, Color.white),
							GameParameter.T(IRes.Math.Common.CLAMP(999999999, 0, GlobalDatas.m_userdata.m_capital + m_shipList[m_listSelectNoNow].getDisposalCapital()).ToString(), 1.0f, Color.red),
							GameParameter.T("CAPITAL", 1.0f, Color.white) };
						object_setCautionSell(message);
					}
				}
				);
			MenuScene.m_instance.addGGeneObject(m_dataileObject_id);
		}
		return false;
	}
	/// <summary>
	/// Status and in-force cards only show a read-only detail; locked cards on trade-like screens 2
	/// and 5 also do; other cards get a decide button that reports the card, sets the flick flag
	/// and ends the list.
	/// </summary>
	public bool fonc_foce_main_1()
	{
		if(GameParameter.isItemStatus(2, m_shipList[m_listSelectNoNow].getSeverItemID()))
		{
			//詳細表示
			MenuScene.m_instance.addGGeneObject(
				new DetaileTest3_ID(new Vector3(0, 0, 0), DetaileObject3.START.SLIDE_RIGHT, DetaileObject3.DATATYPE.INDEX_WARSHIP,
						m_shipList[m_listSelectNoNow].getSeverItemID(),
						DetaileObject3.UP_BUTTON.END, DetaileObject3.CENTER_BUTTON.END));
		}
		else if(GlobalDatas.m_userdata.forceCheck(m_shipList[m_listSelectNoNow].getSeverItemID(), -1))
		{
			//詳細表示
			MenuScene.m_instance.addGGeneObject(
				new DetaileTest3_ID(new Vector3(0, 0, 0), DetaileObject3.START.SLIDE_RIGHT, DetaileObject3.DATATYPE.INDEX_WARSHIP,
						m_shipList[m_listSelectNoNow].getSeverItemID(),
						DetaileObject3.UP_BUTTON.END, DetaileObject3.CENTER_BUTTON.END));
		}
		else
		{
			//ロック中なら
			if(m_shipList[m_listSelectNoNow].isLock())
			{
				if(this.m_startWork == 2 || this.m_startWork == 5) {
					MenuScene.m_instance.addGGeneObject(
						new DetaileTest3_ID(new Vector3(0, 0, 0), DetaileObject3.START.SLIDE_RIGHT, DetaileObject3.DATATYPE.INDEX_WARSHIP,
						m_shipList[m_listSelectNoNow].getSeverItemID(),
						DetaileObject3.UP_BUTTON.END, DetaileObject3.CENTER_BUTTON.END));
					return false;
				}
			}
			//決定付きの詳細表示
			MenuScene.m_instance.addGGeneObject(
				new DetaileTest3_ID(new Vector3(0, 0, 0), DetaileObject3.START.SLIDE_RIGHT, DetaileObject3.DATATYPE.INDEX_WARSHIP,
						m_shipList[m_listSelectNoNow].getSeverItemID(),
						DetaileObject3.UP_BUTTON.END, DetaileObject3.CENTER_BUTTON.DECIDE,
						null,
						() => {
							this.Call();
							MenuScene.m_instance.setFlickFlag(true);
							this.m_isEnd = true;
						}));
		}
		return false;
	}
	/// <summary>
	/// Returns true for in-force cards, and for dimmed ones outside mode 5, where mode 5 shows the
	/// trade refusal message instead; otherwise it reports the card and ends. The thumbnail after
	/// m_listSelectNoNow is read because the remove entry occupies index 0 in force lists.
	/// </summary>
	public bool fonc_foce_main_2()
	{
		//部隊編成へ
		if(GlobalDatas.m_userdata.forceCheck(this.m_shipList[m_listSelectNoNow].getSeverItemID(), -1)
		) {
			return true;
		}
		if(this.m_thumbnailObj.Count > m_listSelectNoNow + 1 &&
			m_thumbnailObj[m_listSelectNoNow + 1].getDim()) {
			if(m_startWork == 5)
            {
				IResFontSystem.IResStringData[] message = {GameParameter.T("部隊編成に登録済みのカード\nＵＲＡＲＥ以上のカード\n一部の特別なカード\n超限界突破しているカードはトレード不可となります。", 1.0f, Color.white)};
				CautionObjectOk.createAddObject(new CautionObjectOk.CallBack(() => {
					this.m_mode = 0;
					MenuScene.m_instance.m_cautionObject = null;
				}), message);
				return false;
			}
			return true;
		}
		this.Call();
		this.m_isEnd = true;
		return false;
	}
	/// <summary>
	/// リストタッチ固有の処理（トレードページ）
	/// </summary>
	public void fonc_trade_main()
	{
		// Dimmed cards cannot be picked; only mode 5 explains why, other modes ignore the tap.
		if(m_thumbnailObj[m_listSelectNoNow].getDim())
		{
			if(m_startWork == 5) {
				IResFontSystem.IResStringData[] message ={GameParameter.T("部隊編成に登録済みのカード\nＵＲＡＲＥ以上のカード\n一部の特別なカード\n超限界突破しているカードはトレード不可となります。",1.0f,Color.white)};
				CautionObjectOk.createAddObject(new CautionObjectOk.CallBack(() => {
					this.m_mode = 0;
					MenuScene.m_instance.m_cautionObject = null;
				}), message);
			}
			//外から使用できる状態にしない
			return;
		}
		// The id is sent through m_callId and the list ends right after.
		this.Call();
		this.m_isEnd = true;
	}

	/// <summary>
	/// 長押し設定
	/// </summary>
	public void fonc_trade_main2()
	{
		// Long press always opens a detail view, with a decide button only for cards that are not
		// dimmed.
		if(m_thumbnailObj[m_listSelectNoNow].getDim())
		{
			MenuScene.m_instance.addGGeneObject(
				new DetaileTest3_ID(new Vector3(0, 0, 0), DetaileObject3.START.SLIDE_RIGHT, DetaileObject3.DATATYPE.INDEX_WARSHIP,
						m_shipList[m_listSelectNoNow].getSeverItemID(),
						DetaileObject3.UP_BUTTON.END, DetaileObject3.CENTER_BUTTON.END));
		}
		else
		{
			MenuScene.m_instance.addGGeneObject(
				new DetaileTest3_ID(new Vector3(0, 0, 0), DetaileObject3.START.SLIDE_RIGHT, DetaileObject3.DATATYPE.INDEX_WARSHIP,
						m_shipList[m_listSelectNoNow].getSeverItemID(),
						DetaileObject3.UP_BUTTON.END, DetaileObject3.CENTER_BUTTON.DECIDE
						, null
						,() => {
								this.Call();
								MenuScene.m_instance.setFlickFlag(true);
								this.m_isEnd = true;
							}));
		}
	}
	/// <summary>
	/// 部隊編成でのタッチ処理
	/// </summary>
	public void fonc_foce_main()
	{
		//選択不可なら何もしない
		if(m_thumbnailObj[m_listSelectNoNow + 1].getDim())
		{
			return;
		}
		// The thumbnail index is one past the ship index because of the remove entry; a card that
		// passes the dim check is reported and the list ends.
		this.Call();
		this.m_isEnd = true;
	}

	/// <summary>
	/// 長押し用
	/// </summary>
	public void fonc_foce_main2()
	{
		//選択不可なら詳細のみ
		if(m_thumbnailObj[m_listSelectNoNow + 1].getDim()
			|| GameParameter.isItemStatus(2, m_shipList[m_listSelectNoNow].getSeverItemID())
			|| GlobalDatas.m_userdata.forceCheck(m_shipList[m_listSelectNoNow].getSeverItemID(), -1)
		) {
			// Dimmed, status and in-force cards only get a read-only detail.
			MenuScene.m_instance.addGGeneObject(
				new DetaileTest3_ID(new Vector3(0, 0, 0), DetaileObject3.START.SLIDE_RIGHT, DetaileObject3.DATATYPE.INDEX_WARSHIP,
						m_shipList[m_listSelectNoNow].getSeverItemID(),
						DetaileObject3.UP_BUTTON.END, DetaileObject3.CENTER_BUTTON.END));
		}
		//それ以外
		else
		{
			MenuScene.m_instance.addGGeneObject(
				new DetaileTest3_ID(new Vector3(0, 0, 0), DetaileObject3.START.SLIDE_RIGHT, DetaileObject3.DATATYPE.INDEX_WARSHIP,
						m_shipList[m_listSelectNoNow].getSeverItemID(),
						DetaileObject3.UP_BUTTON.END, DetaileObject3.CENTER_BUTTON.DECIDE
						, null
						,() => {
								this.Call();
								MenuScene.m_instance.setFlickFlag(true);
								this.m_isEnd = true;
							}));
		}
	}
	//リストメイン処理
	//内容はコールバック部にて呼ぶ
	public int listMain(IResInput input)
	{
		// The first touched thumbnail is handled and the scan stops; the handler is chosen by
		// m_startWork and by tap versus a long press of 20.
		for(int i = 0;i < m_thumbnailObj.Count;i++)
		{
			//一覧
			if(this.m_startWork == 1 && m_thumbnailObj[i].isTouchUp(input))
			{
				//処理オーバ
				if(i > this.m_shipList.Count) {
					break;
				}
				m_listSelectNoNow = i;
				fonc_list_main();
				break;
			}
			//トレード
			if(this.m_startWork == 5 && m_thumbnailObj[i].isTouchUp(input))
			{
				//処理オーバ
				if(i > this.m_shipList.Count) {
					break;
				}
				m_listSelectNoNow = i;
				fonc_trade_main();
				break;
			}
			//長押し
			else if(this.m_startWork == 5 && m_thumbnailObj[i].isLongTouchUp(input,20))
			{
				//処理オーバ
				if(i > this.m_shipList.Count) {
					break;
				}
				m_listSelectNoNow = i;
				fonc_trade_main2();
				break;
			}
			//部隊編成へ
			else if(this.m_startWork == 0 && m_thumbnailObj[i].isTouchUp(input))
			{
				//最初は外すなので、-1して飛ばす
				if(i == 0) {
					// Thumbnail 0 is the remove entry: "0" goes through Call2 and the list ends.
					Call2();
					m_isEnd = true;
					break;
				}
				if(i > this.m_shipList.Count) {
					break;
				}
				// Converts the thumbnail index to the ship index.
				m_listSelectNoNow = i - 1;
				fonc_foce_main();
				break;
			}
			else if(this.m_startWork == 0 && m_thumbnailObj[i].isLongTouchUp(input,20))
			{
				if(i == 0) {
					Call2();
					m_isEnd = true;
					break;
				}
				if(i > this.m_shipList.Count) {
					break;
				}
				m_listSelectNoNow = i - 1;
				fonc_foce_main2();
				break;
			}
			else if(this.m_startWork == 2 && m_thumbnailObj[i].isTouchUp(input))
			{
				//処理オーバ
				if(i > this.m_shipList.Count) {
					break;
				}
				m_listSelectNoNow = i;
				fonc_trade_main();
				break;
			}
			else if(this.m_startWork == 2 && m_thumbnailObj[i].isLongTouchUp(input,20))
			{
				if(i > this.m_shipList.Count) {
					break;
				}
				m_listSelectNoNow = i;
				fonc_trade_main2();
				break;
			}
		}
		//フラグを初期化して、レアが写っているかどうかを確認してみる
		bool on_rare_flag = false;
		// Looks for a chosen bulk-sell card of rarity 5 or more among active thumbnails; the scan
		// stops at the end of the card range so empty slots are never read.
		for(int i = 0;i < this.m_thumbnailObj.Count;i++)
		{
			//表示候補でなければ
			if(!this.m_thumbnailObj[i].m_button.m_active) {
				continue;
			}
			//リストオーバ判定
			if(i >= this.m_shipList.Count) {
				break;
			}
			//一括売却中なら
			if( this.m_mult_sell_flag == 1)
			{
				//各カードが、一括売却候補リストに含まれているかどうかを確認する
				for(int j = 0;j < this.m_mult_sell_list.Count;j++)
				{
					if(this.m_mult_sell_list[j] == this.m_shipList[i].getSeverItemID())
					{
						if(m_shipList[i].getRarity() >= 5)
						{
							//一括売却候補リストに含まれているカードのレアリティが5以上だった場合はフラグを立てておく
							on_rare_flag = true;
							break;
						}
					}
				}
			}
		}
		//ループ外でレア状態を記録しているので、複数表示を行わなくて済む
		if(on_rare_flag)
		{
			// The warning animation is made once and kept while the condition holds, then dropped.
			if(m_rare_anim == null)
			{
				m_rare_anim = new SpriteAnimeObject();
				m_rare_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/rare2.bytes");
				m_rare_anim.ChangeSeq(0);
				m_rare_anim.m_pos.Set(0, 0, 0);
			}
		}
		else {
			m_rare_anim = null;
		}
		// Always returns 0.
		return 0;
	}

	//リスト描画処理
	//内容はコールバック部にて呼ぶ
	public void listDraw(IRes.Math.Vector3 scroll)
	{
		// Thumbnails are in top-to-bottom order, so drawing stops at the first one that falls
		// outside the visible range after the visible run; ones above the run are only skipped.
		bool draw = true;
		for(int i = 0; i < m_thumbnailObj.Count; ++i)
		{
			if(i >= m_thumbnailObj.Count) {
				break;
			}
			// A thumbnail counts as visible when its span from y to y + 70 overlaps the frame's
			// scope.
			if(m_listFrame.drawScope(m_thumbnailObj[i].m_pos.y, m_thumbnailObj[i].m_pos.y + 70))
			{
				draw = false;
				//サムネイル
				m_thumbnailObj[i].draw();
				m_thumbnailObj[i].drawIcon();
			}
			else
			{
				if(!draw) {
					break;
				}
			}
		}
	}

	//警告文
	public void setCautionSingleLock(byte flag = 0)
	{
		//ロック結果
		IResFontSystem.IResStringData[] message = {GameParameter.T(flag == 1 ? ("ロック登録しました。\n") : ("ロック登録を解除しました。\n"),1.0f,Color.white)};
		// OK ends lock mode (value 1 or 2), returns to idle and re-sorts, which rebuilds the
		// thumbnails with the new lock icons.
		CautionObjectOk.createAddObject(new CautionObjectOk.CallBack(() => {
			this.m_mult_lock_flag = 0;
			m_mode = 0;
			this.SortManager();
			MenuScene.m_instance.m_cautionObject = null;
		}), message);
	}

	/// <summary>
	/// or_lock 1 is lock of one or more cards, 2 is release-all. Yes moves to mode 40 to send the
	/// request, with the flash fading in for bulk lock and release-all. No returns release-all and
	/// bulk lock to idle, and a single card to its detail view through mode 22.
	/// </summary>
	public void setCautionLock(IResFontSystem.IResStringData[] message,byte or_lock)
	{
		CautionObjectYesNo.createAddObject(new CautionObjectYesNo.CallBack(() => {
			//選択ロック
			if(or_lock == 1) {
				this.m_mode = 40;
				if(this.m_mult_lock_flag == 1) {
					this.m_flash = 1;
				}
			}
			//全解除
			else {
				m_all_lock_release = true;
				this.m_mode = 40;
				this.m_flash = 1;
			}
			MenuScene.m_instance.m_cautionObject = null;
		}), new CautionObjectYesNo.CallBack(() => {
			//全解除
			if(or_lock == 2) {
				this.m_mode = 0;
			}
			//選択ロック
			else {
				if(this.m_mult_lock_flag == 0) {
					this.m_mode = 22;
				}
				else {
					this.m_mode = 0;
				}
			}
			MenuScene.m_instance.m_cautionObject = null;
		}), message);
	}
	//コールバック用
	public delegate void Callback(string id);
	/// <summary>
	/// Receives the chosen card's server item id, or "0" for the remove entry.
	/// </summary>
	public Callback m_callId;
	/// <summary>
	/// コールバック設定
	/// </summary>
	/// <param name="call"></param>
	public void setCallBack(Callback call)
	{
		m_callId = call;
	}
	/// <summary>
	/// コールバック呼び出し
	/// </summary>
	public void Call()
	{
		// Reads the card at m_listSelectNoNow, so the index must be set before this is called.
		if(this.m_callId != null) {
			this.m_callId(m_shipList[m_listSelectNoNow].getSeverItemID());
		}
	}
	public void Call2()
	{
		if(this.m_callId != null) {
			// "0" is the same value pageReset treats as an empty slot.
			this.m_callId("0");
		}
	}
	//通信
	//プロトコル発呼
	private void connect_Disposel()
	{
		// The ticket thread runs first; if it fails, mode goes back to 10.
		m_manager.connectStart(
			//チケット取得
			LocalSaveData.createGetTicketThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_SHIPLIST,
			() => { m_mode = 10; }),
			//通信データ
			createDisposelThread(NetworkSetting.IS_DUMMY_CONNECT_SHIPLIST)
		);
	}

	private NetworkThreadObject createDisposelThread(bool dummy = true)
	{
		// Id and capital are captured now, while m_listSelectNoNow still points at the card; the
		// request itself is built later and reads the ticket id at that point.
		List<string> ids = new List<string>();
		int capital = 0;
		ids.Add(m_shipList[m_listSelectNoNow].getSeverItemID());
		capital = m_shipList[m_listSelectNoNow].getDisposalCapital();
		return new NetworkThreadObject(
		() => {
			return new PrilaLio.GameConnectProt.disposal_ship_Q()
			{
				user_id = (int)GlobalDatas.m_userdata.m_userID,
				ticket_id = LocalSaveData.getTicketID(),
				num = (short)ids.Count,
				disposal_list = ids.ToArray(),
				capital = capital
			};
		},
		m_manager.createSuccessCall((PrilaLio.GameConnect.GssProtocolBase result) => {
			// A null result or a failed flag leaves m_mode as it is; on success the ticket is
			// deleted and mode 31 applies the sale locally.
			if(result == null) {
				return;
			}
			PrilaLio.GameConnectProt.disposal_ship_R r = (PrilaLio.GameConnectProt.disposal_ship_R)result;
			//エラー
			if(r.success != 1) {
				return;
			}
			LocalSaveData.deleteTicketID();
			m_mode = 31;
		}), m_manager.createErrorCall(() => {
			// A failed request returns to the detail view.
			m_mode = 10;
		}), dummy);
	}

	public void connect_Lock()
	{
		m_manager.connectStart(
			//チケット取得
			LocalSaveData.createGetTicketThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_SHIPLIST,
			() => { m_mode = 10; }),
			//通信データ
			createLockThread(NetworkSetting.IS_DUMMY_CONNECT_SHIPLIST)
		);
	}

	/// <summary>
	/// Three parallel arrays, one entry per card at the same index. Release-all sends every locked
	/// ship with flag 0; bulk lock and single lock send the opposite of each card's current state,
	/// so an unlocked card gets 1.
	/// </summary>
	private NetworkThreadObject createLockThread(bool dummy = true)
	{
		List<string> itemids = new List<string>();
		List<long> appliids = new List<long>();
		List<byte> lock_flags = new List<byte>();
		//全解除
		if(this.m_all_lock_release)
		{
			for(int i = 0;i < GlobalDatas.m_userdata.m_ships.Count;i++)
			{
				if(GlobalDatas.m_userdata.m_ships[i].lock_flag == 1) {
					itemids.Add(GlobalDatas.m_userdata.m_ships[i].item_id);
					appliids.Add((long)GlobalDatas.m_userdata.m_ships[i].id);
					lock_flags.Add((byte)0);
				}
			}
		}
		else if(this.m_mult_lock_flag == 1 && m_mult_lock_list.Count > 0)
		{
			for(int i = 0;i < this.m_mult_lock_list.Count;i++)
			{
				itemids.Add(m_mult_lock_list[i]);
				WSObject tmp = WSObject.createObject(this.m_mult_lock_list[i]);
				appliids.Add(tmp.getID());
				lock_flags.Add((byte)(!tmp.isLock() ? 1 : 0 ));
			}
		}
		else
		{
			itemids.Add(m_shipList[m_listSelectNoNow].getSeverItemID());
			appliids.Add(m_shipList[m_listSelectNoNow].getID());
			lock_flags.Add((byte)(!(m_shipList[m_listSelectNoNow].isLock()) ? 1 : 0));
		}
		return new NetworkThreadObject(
		() => {
			return new PrilaLio.GameConnectProt.save_ws_lock_flag_Q()
			{
				user_id = (int)GlobalDatas.m_userdata.m_userID,
				ticket_id = LocalSaveData.getTicketID(),
				num = (short)itemids.Count,
				user_item_id_array = itemids.ToArray(),
				appli_item_id_array = appliids.ToArray(),
				flag_array = lock_flags.ToArray()
			};
		},
		m_manager.createSuccessCall((PrilaLio.GameConnect.GssProtocolBase result) => {
			if(result == null) {
				return;
			}
			PrilaLio.GameConnectProt.save_ws_lock_flag_R r = (PrilaLio.GameConnectProt.save_ws_lock_flag_R)result;
			//エラー
			if(r.success != 1) {
				return;
			}
			LocalSaveData.deleteTicketID();
			// Mode 41 applies the change locally now that the server accepted it.
			m_mode = 41;
		}), m_manager.createErrorCall(() => {
			// On failure, bulk lock returns to idle and fades the flash out, a single card returns
			// to its detail view, and release-all overrides both with idle, fade-out and clearing
			// its flag.
			if(m_mult_lock_flag == 1) {
				m_mode = 0;
				m_flash = 3;
			}
			else {
				m_mode = 10;
			}
			if(this.m_all_lock_release) {
				m_mode = 0;
				m_flash = 3;
				this.m_all_lock_release = false;
			}
		}), dummy);
	}
	//警告文
	public void object_setCautionLock(IResFontSystem.IResStringData[] message)
	{
		// Yes closes the dialog and sends the request; No only closes it.
		CautionObjectYesNo.createAddObject(new CautionObjectYesNo.CallBack(() => {
			//削除
			MenuScene.m_instance.m_cautionObject = null;
			this.object_connect_Lock2();

		}), new CautionObjectYesNo.CallBack(() => {
			//削除
			MenuScene.m_instance.m_cautionObject = null;
		}), message);
	}
	//通信系
	public void object_connect_Lock2()
	{
		// Ticket failure returns main to idle.
		m_manager.connectStart(
			//チケット取得
			LocalSaveData.createGetTicketThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_SHIPLIST,
			() => { m_mode = 0; }),
			//通信データ
			createLockThread2(NetworkSetting.IS_DUMMY_CONNECT_SHIPLIST)
		);
	}

	private NetworkThreadObject createLockThread2(bool dummy = true)
	{
		List<string> itemids = new List<string>();
		List<long> appliids = new List<long>();
		List<byte> lock_flags = new List<byte>();
		//全解除
		if(this.m_all_lock_release)
		{
			for(int i = 0;i < GlobalDatas.m_userdata.m_units.Count;i++)
			{
				if(GlobalDatas.m_userdata.m_units[i].lock_flag == 1) {
					itemids.Add(GlobalDatas.m_userdata.m_units[i].item_id);
					appliids.Add((long)GlobalDatas.m_userdata.m_units[i].id);
					lock_flags.Add((byte)0);
				}
			}
		}
		else if(this.m_mult_lock_flag == 1 && m_mult_lock_list.Count > 0)
		{
			for(int i = 0;i < this.m_mult_lock_list.Count;i++)
			{
				itemids.Add(m_mult_lock_list[i]);
				MSObject tmp = MSObject.createObject(this.m_mult_lock_list[i]);
				appliids.Add(tmp.getID());
				lock_flags.Add((byte)(!tmp.isLock() ? 1 : 0 ));
			}
		}
		else
		{
			// Sends the selected card with the opposite of its current lock state.
			itemids.Add(m_shipList[m_listSelectNoNow].getSeverItemID());
			appliids.Add(m_shipList[m_listSelectNoNow].getID());
			lock_flags.Add((byte)(!(m_shipList[m_listSelectNoNow].isLock()) ? 1 : 0));
		}
		return new NetworkThreadObject(
		() => {
			return new PrilaLio.GameConnectProt.save_ws_lock_flag_Q()
			{
				user_id = (int)GlobalDatas.m_userdata.m_userID,
				ticket_id = LocalSaveData.getTicketID(),
				num = (short)itemids.Count,
				user_item_id_array = itemids.ToArray(),
				appli_item_id_array = appliids.ToArray(),
				flag_array = lock_flags.ToArray()
			};
		},
		m_manager.createSuccessCall((PrilaLio.GameConnect.GssProtocolBase result) => {
			if(result == null) {
				return;
			}
			PrilaLio.GameConnectProt.save_ws_lock_flag_R r = (PrilaLio.GameConnectProt.save_ws_lock_flag_R)result;
			//エラー
			if(r.success != 1) {
				return;
			}
			LocalSaveData.deleteTicketID();
			// The flag is computed before the local toggle, so it names the new state: an unlocked
			// card gives 1, "locked". object_lockEntry applies the toggle after OK.
			this.object_setCautionSingleLock((byte)(!m_shipList[m_listSelectNoNow].isLock() ? 1 : 0));
		}), m_manager.createErrorCall(() => {
			m_mode = 0;
		}), dummy, 200, 0,true);
	}

	/// <summary>
	/// Toggles the local lock, puts the buttons back in browse state and re-sorts so the thumbnail
	/// icons update.
	/// </summary>
	public void object_lockEntry()
	{
		if(this.m_shipList[m_listSelectNoNow].isLock())
		{
			this.m_shipList[m_listSelectNoNow].setLock(0);
			GlobalDatas.m_userdata.lock_release_ship(m_shipList[m_listSelectNoNow].getSeverItemID());
			m_lock_msg = 0;
		}
		else
		{
			this.m_shipList[m_listSelectNoNow].setLock(1);
			m_lock_msg = 1;
		}
		this.m_botton_sort.m_active = true;
		this.m_botton_sort.m_object.color = new SpriteAnimetion.Color(128, 128, 128, 255);
		this.m_botton_1.m_active = true;
		this.m_botton_1.m_object.color = new SpriteAnimetion.Color(128, 128, 128, 255);
		this.m_botton_2.m_active = true;
		this.m_botton_2.m_object.ChangeSeq(55);
		this.m_botton_2.noTouchIndex = this.m_botton_2.onTouchIndex = 55;
		this.m_botton_2.m_object.color = new SpriteAnimetion.Color(128, 128, 128, 255);
		this.m_botton_3.m_active = true;
		this.m_botton_3.m_object.ChangeSeq(54);
		this.m_botton_3.noTouchIndex = this.m_botton_3.onTouchIndex = 54;
		this.m_botton_3.m_object.color = new SpriteAnimetion.Color(128, 128, 128, 255);
		this.SortManager();
	}

	//警告文
	public void object_setCautionSingleLock(byte flag = 0)
	{
		//ロック結果
		IResFontSystem.IResStringData[] message = {GameParameter.T(flag == 1 ? ("ロック登録しました。\n") : ("ロック登録を解除しました。\n"),1.0f,Color.white)};
		// OK lets the open detail views take input again, then applies the lock change.
		CautionObjectOk.createAddObject(new CautionObjectOk.CallBack(() => {
			//削除
			MenuScene.m_instance.m_cautionObject = null;
			//以上のdetails処理を再度受付ける
			if(m_dataileObject != null) {
				this.m_dataileObject._returnAnimeStartFunc();
			}
			if(m_dataileObject_id != null) {
				this.m_dataileObject_id._returnAnimeStartFunc();
			}
			this.object_lockEntry();

		}), message);
	}
	//詳細ページの警告文
	public void object_setCautionSell(IResFontSystem.IResStringData[] message,string capital = "")
	{
		// Yes closes the dialog and starts the disposal request; No only closes it.
		CautionObjectYesNo.createAddObject(new CautionObjectYesNo.CallBack(() => {
			//削除
			MenuScene.m_instance.m_cautionObject = null;
			//通信前処理
			this.object_connect_Disposel2();
		}), new CautionObjectYesNo.CallBack(() => {
			//削除
			MenuScene.m_instance.m_cautionObject = null;
		}), message);
	}
	//通信系
	private void object_connect_Disposel2()
	{
		// Ticket failure sends main to mode 10.
		m_manager.connectStart(
			//チケット取得
			LocalSaveData.createGetTicketThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_SHIPLIST,
			() => { m_mode = 10; }),
			//通信データ
			createDisposelThread2(NetworkSetting.IS_DUMMY_CONNECT_SHIPLIST)
		);
	}

	/// <summary>
	/// Same request as createDisposelThread, but success adds the clamped capital here and opens
	/// the result dialog, whose OK removes the card through object_saleEntry while a detail view is
	/// open. On failure m_mode is left as it is.
	/// </summary>
	private NetworkThreadObject createDisposelThread2(bool dummy = true)
	{
		List<string> ids = new List<string>();
		int capital = 0;
		ids.Add(m_shipList[m_listSelectNoNow].getSeverItemID());
		capital = m_shipList[m_listSelectNoNow].getDisposalCapital();
		return new NetworkThreadObject(
		() => {
			return new PrilaLio.GameConnectProt.disposal_ship_Q()
			{
				user_id = (int)GlobalDatas.m_userdata.m_userID,
				ticket_id = LocalSaveData.getTicketID(),
				num = (short)ids.Count,
				disposal_list = ids.ToArray(),
				capital = capital
			};
		},
		m_manager.createSuccessCall((PrilaLio.GameConnect.GssProtocolBase result) => {
			if(result == null) {
				return;
			}
			PrilaLio.GameConnectProt.disposal_ship_R r = (PrilaLio.GameConnectProt.disposal_ship_R)result;
			//エラー
			if(r.success != 1) {
				return;
			}
			LocalSaveData.deleteTicketID();
			GlobalDatas.m_userdata.m_capital += this.m_shipList[m_listSelectNoNow].getDisposalCapital();
			GlobalDatas.m_userdata.m_capital = IRes.Math.Common.CLAMP(999999999, 0, GlobalDatas.m_userdata.m_capital);
			//ok 通信が成立したなら、本体および詳細ページに向けた通知を投げておく
			this.setCautionSingleCapital();
		}), m_manager.createErrorCall(() => {
		}), dummy, 200, 0, true);
	}

	/// <summary>
	/// Unlocks the card, removes the first base entry with its id and its save record, then
	/// SortManager rebuilds m_shipList from the base so the card disappears from the grid.
	/// </summary>
	public void object_saleEntry()
	{
		//リストから削除
		WSObject ws = WSObject.createObject(m_shipList[m_listSelectNoNow].getSeverItemID());
		ws.setLock(0);
		GlobalDatas.m_userdata.lock_release_ship(ws.getSeverItemID());
		for(int i = 0;i < this.m_shipListBase.Count;i++)
		{
			if(m_shipListBase[i].getSeverItemID() == m_shipList[m_listSelectNoNow].getSeverItemID())
			{
				this.m_shipListBase.RemoveAt(i);
				break;
			}
		}
		GlobalDatas.m_userdata.m_ships.Remove(ws.getSaveData());
		this.SortManager();
	}

	//警告文
	public void setCautionSingleCapital()
	{
		// Shows the capital after the sale; this dialog opens from mode 32 and from the
		// detail-page sale.
		IResFontSystem.IResStringData[] message = {GameParameter.T("売却しました。\n",1.0f,Color.white),
			GameParameter.T("" + GlobalDatas.m_userdata.m_capital.ToString(), 1.0f, Color.red),
			GameParameter.T("CAPITAL",1.0f,Color.white)
		};
		CautionObjectOk.createAddObject(new CautionObjectOk.CallBack(() => {
			//削除
			MenuScene.m_instance.m_cautionObject = null;
			// From mode 32 no detail view is open and mode 31 has removed the card already.
			if(m_dataileObject == null && m_dataileObject_id == null) {
				m_mode = 0;
				return;
			}
			//以上のdetails処理を再度受付ける
			if(m_dataileObject != null) {
				this.m_dataileObject._returnAnimeStartFunc();
			}
			if(m_dataileObject_id != null) {
				this.m_dataileObject_id._returnAnimeStartFunc();
			}
			// The detail-page sale removes the card only now, after the OK, while a detail view is
			// open.
			this.object_saleEntry();

		}), message);
	}
}
