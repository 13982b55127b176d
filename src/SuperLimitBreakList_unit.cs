/*
 * Shows a scrollable grid of the player's owned units for a limit-break flow and lets the player
 * pick from it. With card type 0 it lists units that have limit-break data; tapping one opens a
 * detail view whose decide callback reports that unit's server item id through CBBaseCard and ends
 * the list. With card type 1 it lists only units matching m_targetId; taps toggle up to m_must_num
 * materials in a fixed-length slot list padded with "-1". A confirm button, enabled only while the
 * selection differs from the one passed in, hands that list to CBMaterialCard. The owner calls
 * init once, then main(input) and draw() every frame; SortManager then FilterManager rebuild
 * m_unitList, and pageReset rebuilds the thumbnails that listMain and listDraw work on.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class SuperLimitBreakList_unit {
	/// <summary>
	/// Receives a tag and the server item id of the chosen base unit; CBBaseCard is only called
	/// with tag 0 here.
	/// </summary>
	public delegate void CB_BaseCard(int tag,string id);
	/// <summary>
	/// Receives the whole selection slot list, including any "-1" empty slots.
	/// </summary>
	public delegate void CB_MaterialCard(List<string> idlist);

	/// <summary>
	/// Set true once a base unit is decided, the materials are sent, or the detail view closes
	/// while m_idEndWait is set.
	/// </summary>
	public bool m_isEnd = false;
	protected bool m_idEndWait = false;


	protected delegate void CallMain();

	protected int ALL_SALE_MAX = 50;

	public Vector3 m_pos = new Vector3(0f, 0f, 0f);
	/// <summary>
	/// Added to the x (and for the list frame also y) of every drawn element each frame, so
	/// changing it slides the whole screen.
	/// </summary>
	public Vector2 m_anim_offset = new Vector2(0, 0);

	protected MenuScene m_manager = null;

	/// <summary>
	/// State for mainFunc: 0 and 1 each advance one step, 2 is the interactive state, 3 and 4 lead
	/// back to 0, and 10 drives the detail view.
	/// </summary>
	protected int m_mode = 0;
	/// <summary>
	/// Which button's press animation is playing: 1 for sort, 2 for confirm; main acts on it once
	/// that animation ends.
	/// </summary>
	protected int m_mode2 = 0;

	/// <summary>
	/// Server item id of the base unit. Type 0 treats it as already selected; type 1 dims it and
	/// refuses it as a material.
	/// </summary>
	protected string m_mainCardId = "0";


	/// <summary>
	/// Index into m_unitList of the last tapped thumbnail; the detail-view callbacks read it when
	/// they fire, not when they are created.
	/// </summary>
	protected int m_listSelectNoNow = 0;

	protected bool m_selectable = false;
	protected byte m_sortNo = 0;
	/// <summary>
	/// Filter returned by the sort overlay and applied by FilterManager after each re-sort.
	/// </summary>
	protected IFilterContent m_filter = null;
	/// <summary>
	/// 0 means all series; any other value makes SortManager keep only units of that series and
	/// pageReset skip empty placeholder slots.
	/// </summary>
	protected byte m_seriesNo = 0;

	protected byte m_cardType = 0;

	/// <summary>
	/// Fixed-length slot list of selected server item ids, with "-1" marking an empty slot; its
	/// length is set only by cleanSelectCard.
	/// </summary>
	protected List<string> m_selectCardList = new List<string>();
	/// <summary>
	/// Snapshot of the selection passed to the constructor, compared every frame to decide whether
	/// the confirm button is enabled.
	/// </summary>
	protected List<string> m_comparisonList = new List<string>();
	/// <summary>
	/// One thumbnail per storage slot, index-aligned with m_unitList when m_listStartNum is 0.
	/// </summary>
	protected List<ThumbnailObject> m_thumbnailObj = new List<ThumbnailObject>();
	protected List<MSObject> m_unitList = new List<MSObject>();			// 武装のリスト
	protected List<CharaObject> m_charaList = new List<CharaObject>();		// 僚機のリスト
	protected List<WSObject> m_shipList = new List<WSObject>();			// 戦艦のリスト

	// 入手してなくても見れるリスト
	protected List<MSObject> m_unitListBase = new List<MSObject>();		// 武装のリスト
	protected List<CharaObject> m_charaListBase = new List<CharaObject>();	// 僚機のリスト
	protected List<WSObject> m_shipListBase = new List<WSObject>();		// 戦艦のリスト

	/// <summary>
	/// Added to a tapped thumbnail index to get the m_unitList index.
	/// </summary>
	protected int m_listStartNum = 0;									// 何番目を頭に出すか
	protected int m_listStartNumPrev = 0;								// 直前に頭にだしていたのはどこか
	/// <summary>
	/// Scroll frame that hosts listMain and listDraw through an IResCallBackObject.
	/// </summary>
	protected IResWindowFrame m_listFrame = new IResWindowFrame();

	protected SpriteAnimeObject m_storage_num = new SpriteAnimeObject();

	protected SpriteAnimeObject m_title = new SpriteAnimeObject();								// タイトル
	protected SpriteAnimeObject m_title_sort = new SpriteAnimeObject();							// タイトル

	protected IResTouchButton m_botton_sort = new IResTouchButton();	// ボタン

	/// <summary>
	/// Created only for card type 1, so every use is null-checked.
	/// </summary>
	protected IResTouchButton m_botton_3 = null;	// 最終ボタン（マテリアルの場合のみ）

	protected SpriteAnimeObject m_push_anim = new SpriteAnimeObject();
	protected IResInput m_input = null;


	protected int m_targetId = 0;


	/// <summary>
	/// Units below this level are dimmed and disabled as materials.
	/// </summary>
	protected int m_must_level = 0;
	/// <summary>
	/// Number of materials allowed, and the length of the selection slot list for card type 1.
	/// </summary>
	protected int m_must_num = 0;

	/// <summary>
	/// isListEnd reports false while this, m_caution or m_sortMenu is non-null.
	/// </summary>
	public DetaileObject3 m_detaileObj = null;
	public CautionObject m_caution = null;

	public SortMenuObject2 m_sortMenu = null;



	// 直接イベント関数をたたくのはここだけにして下さい
	protected CallMain m_main = null;
	protected CallMain m_draw = null;


	protected int m_storage = 0;

	public SeriesNameScroll m_seriesName = null;


	public CB_BaseCard m_callback = null;
	public CB_MaterialCard m_callback2 = null;



	//*************************************************
	//
	//	初期化
	//
	//*************************************************
	public SuperLimitBreakList_unit(MenuScene manager, byte cardType, int targetId, string mainCardId, List<string> selectCardList, int must_level = 0, int must_num = 0) {
		// For type 0 both lists take the caller's list length; for type 1 they take m_must_num
		// slots and copy that many entries, so selectCardList must have at least m_must_num items
		// or indexing throws. Example: must_num 3 with ["-1","-1","-1"] gives three empty slots in
		// both lists.
		m_manager = manager;

		m_cardType = cardType;

		m_targetId = targetId;
		m_must_level = must_level;
		m_must_num = must_num;

		m_mainCardId = mainCardId;


		if(m_cardType == 0) {
			cleanSelectCard(selectCardList.Count);
			for(int i = 0; i < m_selectCardList.Count; i++) {
				m_selectCardList[i] = selectCardList[i];
				m_comparisonList[i] = selectCardList[i];
			}
		}
		else{
			cleanSelectCard(m_must_num);
			for(int i = 0; i < m_selectCardList.Count; i++) {
				m_selectCardList[i] = selectCardList[i];
				m_comparisonList[i] = selectCardList[i];
			}
		}
	}

	/// <summary>
	/// True only when no detail view, caution or sort menu is open.
	/// </summary>
	public bool isListEnd() {
		if(m_detaileObj != null) {
			return false;
		}

		if(m_caution != null) {
			return false;
		}

		if(m_sortMenu != null) {
			return false;
		}

		return true;
	}


	/// <summary>
	/// Appends to m_unitListBase without clearing it; initFunc calls it once per instance.
	/// </summary>
	public void createList(){
		//指定した機体情報をもとに表示するかどうか判定する
		for(int i = 0; i < GlobalDatas.m_userdata.m_units.Count; ++i){
			if(m_cardType == 0) {
				// Skips empty user slots (id 0) and shows nothing at all while the MS limit-break
				// table is empty.
				if(GlobalDatas.m_userdata.m_units[i].id != 0 && DataBaseLimitBreak.m_limitBreakInfoListMS.Count != 0) {
					MSObject msObj = MSObject.createObject(GlobalDatas.m_userdata.m_units[i].item_id);

					// 限界突破データがなければ出さない。
					if(DataBaseLimitBreak.searchInfo(0,msObj.getID()) == null) {
						continue;
					}

					m_unitListBase.Add(msObj);
				}
			}
			else if(m_cardType == 1) {
				// Type 1 keeps only units whose master id equals m_targetId and does no
				// limit-break lookup, but still needs the MS limit-break table to be non-empty.
				if(GlobalDatas.m_userdata.m_units[i].id != 0 && DataBaseLimitBreak.m_limitBreakInfoListMS.Count != 0) {
					MSObject msObj = MSObject.createObject(GlobalDatas.m_userdata.m_units[i].item_id);

					if(m_targetId == msObj.getID()) {
						m_unitListBase.Add(msObj);
					}
				}
			}
		}
	}


	/// <summary>
	/// Must run before main and draw do anything, because m_main and m_draw stay null until
	/// initFunc sets them.
	/// </summary>
	public void init() {
		initFunc();
	}

	private void initFunc() {
		m_manager.test = "強化画面";

		m_mode = 0;

		createList();

		// Restores the saved sort order, falling back to 0 (and saving that) when the saved value
		// is a raid-boss sort.
		m_sortNo = LocalSaveData.msListSortNo;
		if(SortMenuObject2.checkRaidBossSort(m_sortNo) || m_sortNo<0){
			m_sortNo = 0;
			LocalSaveData.msListSortNo = 0;
		}

		// Runs before the frame sizing below, because maxY is derived from the thumbnail count
		// that SortManager produces through pageReset.
		SortManager();


		if(m_cardType == 1) {
			SpriteAnimeObject send_button = new SpriteAnimeObject();
			send_button.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
			send_button.ChangeSeq(59);

			m_botton_3 = new IResTouchButton();
			m_botton_3.Width = 90;
			m_botton_3.Height = 40;
			m_botton_3.setSpriteAnime(send_button, 0, 0, false, false);
			m_botton_3.noTouchIndex = m_botton_3.onTouchIndex = 59;
			m_botton_3.Pos = new Vector3(585, 390, 0);
			m_botton_3.m_touchSe = 1;
		}

		SpriteAnimeObject edit_button = new SpriteAnimeObject();
		edit_button.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2plus.bytes");
		edit_button.ChangeSeq(9);
		m_botton_sort = new IResTouchButton();
		m_botton_sort.Width = 90;
		m_botton_sort.Height = 40;
		m_botton_sort.setSpriteAnime(edit_button, 0, 0, false, false);
		m_botton_sort.noTouchIndex = m_botton_sort.onTouchIndex = 9;
		m_botton_sort.Pos = new Vector3(45, 390, 0);
		m_botton_sort.m_touchSe = 1; 

		m_title_sort = new SpriteAnimeObject();
		m_title_sort.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
		// Uses the saved sort row only when it is below m_unit_sort_tag, otherwise row 0.
		m_title_sort.ChangeSeq(SortMenuObject2.sortType1animNo[LocalSaveData.msListSortNo < SortMenuObject2.m_unit_sort_tag ? LocalSaveData.msListSortNo : 0, 0]);
		m_title_sort.m_pos.Set(140, 380, 0);

		m_seriesNo = 0;
		m_seriesName = null;

		m_title = new SpriteAnimeObject();
		m_title.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
		m_title.ChangeSeq(19);
		m_title.m_pos.Set(40, 55, 0);

		m_storage_num = new SpriteAnimeObject();
		m_storage_num.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");

		{
			// Rows of 8, rounded up. Example: 50 thumbnails give 7 rows and a HeightMax of
			// 7*75+6*5.5 = 558; 24 thumbnails give 3 rows, 236, so the 316.5 floor is used.
			int maxY = (m_thumbnailObj.Count % 8 == 0) ? (m_thumbnailObj.Count / 8) : (m_thumbnailObj.Count / 8 + 1);
			m_listFrame.addObject(new IResCallBackObject(listMain, listDraw));
			m_listFrame.m_pos = new IRes.Math.Vector3(30 + m_anim_offset.x, 100 + m_anim_offset.y, m_pos.z);
			m_listFrame.WidthMax = 650;
			m_listFrame.HeightMax = (maxY * 75 + (maxY - 1) * 5.5f > 316.5f) ? (maxY * 75 + (maxY - 1) * 5.5f) : 316.5f;
			m_listFrame.Width = 650;
			m_listFrame.Height = 270;
			m_listFrame.drawScrollBerWidth = false;
			m_listFrame.drawScrollBerHeight = true;
			m_listFrame.m_frameColor = new Color(0.5f, 0.5f, 0.5f, 0.0f);
		}

		// The first main call only swaps in mainFunc, so mainFunc starts running on the second
		// frame.
		m_main = delegate () {
			m_main = mainFunc;
		};

		m_draw = drawFunc;
	}

	/// <summary>
	/// Rebuilds one thumbnail per storage slot (m_unit_storage). Slots past m_unitList become
	/// inactive blank placeholders, or are skipped while a series filter is active. Positions use 8
	/// columns at an 80.5 pitch: counter 10 sits at column 2, row 1, offset (161, 80.5).
	/// </summary>
	public void pageReset() {
		m_thumbnailObj.Clear();
		ThumbnailObject.setAnimetionTime();
		// The loop is bounded by storage capacity, not by m_unitList.Count, so units beyond the
		// capacity get no thumbnail.
		for(int i=GlobalDatas.m_userdata.m_unit_storage, counter = 0; counter < i; counter++) {
			ThumbnailObject cards = new ThumbnailObject();
			if(m_unitList.Count==0 || counter>=m_unitList.Count) {
				if(m_seriesNo != 0)
					continue;

				cards = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath(0, false), false);
				cards.setImageSize(75, 75);
				cards.m_pos = new Vector3(0f + m_pos.x + m_anim_offset.x + 80.5f * (counter % 8), 0f + m_pos.y + m_anim_offset.y + 80.5f * (counter / 8), m_pos.z);
				cards.m_button.m_active = false;
			} else {
				cards = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath(m_unitList[counter].getID(), false), false);
				cards.m_pos = new Vector3(0f + m_pos.x + m_anim_offset.x + 80.5f * (counter % 8), 0f + m_pos.y + m_anim_offset.y + 80.5f * (counter / 8), m_pos.z);
				cards.setImageSize(75, 75);
				cards.m_button.m_touchSe = 1;
				cards.addLvIcon(m_unitList[counter].getLevel());
				// A unit in a force gets a use icon; in type 1 it is dimmed but its button stays
				// active, and listMain rejects the tap instead.
				if(GlobalDatas.m_userdata.forceCheck(m_unitList[counter].getSeverItemID()) == true) {
					if(m_cardType == 1) {
						cards.setDim(true);
						cards.m_button.m_active = true;
					}
					cards.addUseIcon();
					if(GlobalDatas.m_userdata.forceSearchMachine(m_unitList[counter].getSeverItemID()).isOp()) {
						cards.addOpIcon();
					}
				}
				// Same check against the second user data set, using the V3 use icon.
				if(GlobalDatas_V3.m_userdata.forceCheck(m_unitList[counter].getSeverItemID()) == true) {
					if(m_cardType == 1) {
						cards.setDim(true);
						cards.m_button.m_active = true;
					}
					cards.addUseV3Icon();
					if(GlobalDatas_V3.m_userdata.forceSearchMachine(m_unitList[counter].getSeverItemID()).isOp()) {
						cards.addOpIcon();
					}
				}
				if(GlobalDatas.m_userdata.forceLeaderCheck(m_unitList[counter].getSeverItemID()) == true) {
					cards.addLeaderIcon();
				}

				// Type 0: the base card and already selected cards are dimmed and disabled, as are
				// units with an item status.
				if(m_cardType == 0) {					
					if(checkSelectCard(m_unitList[counter].getSeverItemID())) {
						cards.setDim(true);
						cards.m_button.m_active = false;
					}

					// お気に入りチェック
					if(m_unitList[counter].isLock() == true) {
						cards.addMyFavoritesIcon();
					}

					if(GameParameter.isItemStatus(0, m_unitList[counter].getSeverItemID()) == true) {
						cards.addStatusIcon(GameParameter.getItemStatus(0, m_unitList[counter].getSeverItemID()));
						cards.setDim(true);
						cards.m_button.m_active = false;
					}

					// Only status 3, or status 2 with the level at least getLimitLevel, leave the
					// card bright; any other status dims it but leaves it tappable.
					if(GameParameter.getLimitBreakStatus(m_unitList[counter].getRarity(), m_unitList[counter].getLevelcap()) == 3) {
						//何もしない
					} else if(GameParameter.getLimitBreakStatus(m_unitList[counter].getRarity(), m_unitList[counter].getLevelcap()) == 2 && m_unitList[counter].getLevel() >= GameParameter.getLimitLevel(m_unitList[counter].getRarity(), m_unitList[counter].getLevelcap())) {
						//何もしない
					} else {
						cards.setDim(true);
					}
				} else{
					// Type 1: the base unit cannot be its own material.
					if(m_mainCardId == m_unitList[counter].getSeverItemID()) {
						cards.setDim(true);
						cards.m_button.m_active = false;
					}

					// Adds the selection marker; setSell(true) shows it for units already in the
					// selection.
					cards.addSell();

					if(checkSelectCard_material(m_unitList[counter].getSeverItemID())) {
						cards.setSell(true);
					}

					// お気に入りチェック
					if(m_unitList[counter].isLock() == true) {
						cards.addMyFavoritesIcon();
						cards.setDim(true);
						cards.m_button.m_active = false;
					}

					if(GameParameter.isItemStatus(0, m_unitList[counter].getSeverItemID()) == true) {
						cards.addStatusIcon(GameParameter.getItemStatus(0, m_unitList[counter].getSeverItemID()));
						cards.setDim(true);
						cards.m_button.m_active = false;
					}

					if(m_unitList[counter].getLevel()<m_must_level) {
						cards.setDim(true);
						cards.m_button.m_active = false;
					}
				}

			}

			m_thumbnailObj.Add(cards);
		}
	}

	//*************************************************
	//
	//	制御前処理
	//
	//*************************************************
	public void main(IResInput input) {
		// Stored because mainFunc takes no parameter and reads input from this field.
		m_input = input;

		if(m_main != null) {
			if(m_push_anim != null) {
				// The press animation has finished, so the action chosen by m_mode2 runs; nulling
				// it makes this happen once per press.
				if(m_push_anim.isEnd()) {
					m_push_anim = null;

					switch(m_mode2) {
					// ソート、シリーズ変更
					case 1:

						// The overlay callback stores sort, series and filter, and resets to all
						// series if the series has no name. SortManager must run before
						// FilterManager, because it rebuilds m_unitList from the base list and
						// drops any earlier filter.
						MenuScene.m_instance.addGGeneObject(new SortMenuObject2_overlap(m_sortNo, m_seriesNo, delegate (int no, int series, IFilterContent filter) {
							m_sortNo = (byte)no;
							m_seriesNo = (byte)series;
							m_filter = filter;

							if(m_seriesNo != 0) {
								string serisename = SortMenuObject2.getSeriesName(m_seriesNo);

								if(serisename != null) {
									m_seriesName = SeriesNameScroll.createSeriesNameScroll(new IRes.Math.Vector3(0, 0, 0), serisename);
								} else {
									m_seriesNo = 0;
									m_seriesName = null;
								}
							}

							LocalSaveData.msListSortNo = m_sortNo;
							LocalSaveData.save_file();

							m_title_sort.ChangeSeq(SortMenuObject2.sortType1animNo[m_sortNo, 0]);
							SortManager();
							FilterManager();
						}, 0, 1, false, m_filter));

						m_mode2 = 0;
						break;

					// リリース機体選択
					case 2:
						// Only card type 1 has the confirm button, so only it sends the slot list
						// and ends.
						if(m_cardType == 1) {
							CBMaterialCard(m_selectCardList);
							m_mode2 = 0;
							m_isEnd = true;
						}
						break;
					}
				}
			}

			// While the sort menu is open it takes the input, and the rest of main is skipped.
			if(m_sortMenu != null) {
				m_sortMenu.main(input);
				if(m_sortMenu.isEnd() == true) {
					m_sortMenu = null;
				}

				return;
			}

			m_main();

			// Sorts copies of both lists numerically in descending order so that slot positions
			// don't matter. Example: ["-1","5"] and ["5","-1"] both become ["5","-1"] and compare
			// equal. Every entry must parse as a long.
			List<string> list1 = new List<string>();
			List<string> list2 = new List<string>();

			for(int i = 0; i < m_selectCardList.Count; i++) {
				list1.Add(m_selectCardList[i]);
			}
			for(int i = 0; i < m_comparisonList.Count; i++) {
				list2.Add(m_comparisonList[i]);
			}

			list1.Sort((string x, string y) =>{
				if(long.Parse(x) > long.Parse(y)) {
					return -1;
				} else if(long.Parse(x) < long.Parse(y)) {
					return 1;
				}

				return 0;
			});

			list2.Sort((string x, string y) => {
				if(long.Parse(x) > long.Parse(y)) {
					return -1;
				} else if(long.Parse(x) < long.Parse(y)) {
					return 1;
				}

				return 0;
			});

			// The confirm button is greyed and disabled while the selection equals its initial
			// state.
			if(Enumerable.SequenceEqual(list1, list2)) {
				if(m_botton_3 != null) {
					m_botton_3.m_object.color = new SpriteAnimetion.Color(64, 64, 64, 255);
					m_botton_3.m_active = false;
				}
			} else {
				if(m_botton_3 != null) {
					m_botton_3.m_object.color = new SpriteAnimetion.Color(128, 128, 128, 255);
					m_botton_3.m_active = true;
				}
			}


			// シリーズ名の更新
			if(m_seriesNo != 0 && m_seriesName != null) {
				m_seriesName.main(input);
			}
		}
	}

	//*************************************************
	//
	//	制御用
	//
	//*************************************************
	protected void mainFunc() {
		// Mode 2 handles at most one of sort button, confirm button or list input per frame, in
		// that priority.
		switch(m_mode) {
		case 0:
			m_mode		= 1;

			break;

		case 1:
			m_mode		= 2;
			break;

		case 2:
			// 並び替え
			if(m_botton_sort != null && m_botton_sort.isTouchUp(m_input)) {
				// Only starts the press animation; the sort overlay opens from main once the
				// animation ends.
				m_push_anim = new SpriteAnimeObject();
				m_push_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
				m_push_anim.ChangeSeq(1);
				m_push_anim.m_speed = GameParameter.button_effect_speed;
				m_push_anim.m_pos.Set(45, 390, 0);
				m_mode2 = 1;
			}
			// 一括解約（マテリアル選択時のみ）
			else if(m_botton_3 != null && m_botton_3.isTouchUp(m_input)) {
				m_push_anim = new SpriteAnimeObject();
				m_push_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
				m_push_anim.ChangeSeq(1);
				m_push_anim.m_speed = GameParameter.button_effect_speed;
				m_push_anim.m_pos.Set(585, 390, 0);
				m_mode2 = 2;
			}
			// リスト
			else {
				// Lets the scroll frame handle input, which calls listMain for thumbnail taps.
				m_listFrame.main(m_input);
			}

			break;

		case 3:
			m_mode		= 4;
			break;


		case 4:
			m_mode		= 0;


			break;

			//**********
			// 右下ボタン
		case 10:
			// Drives the detail view, forcing it closed while the flick menu is active, and
			// returns to mode 0 once it reports the end.
			if(m_detaileObj == null) {
			} else {
				m_detaileObj.exec(m_input, false);

				if(MenuScene.m_instance.isFlickMenu()) {
					m_detaileObj.exitForcing();
				}

				if(m_detaileObj.endCheck()) {
					m_detaileObj = null;
					m_mode = 0;

					if(m_idEndWait) {
						m_idEndWait = false;
						m_isEnd = true;
					}
				}
			}
			break;
		}
	}


	//*************************************************
	//
	//	描画
	//
	//*************************************************
	public void draw() {
		if(m_draw != null) {
			m_draw();
		}
	}

	//*************************************************
	//
	//	描画用
	//
	//*************************************************
	protected void drawFunc() {
		if(m_cardType == 1) {
			// Drawn twice, black offset by 2 pixels and then white, to give the text a shadow.
			IRes2DManager.drawText("選択数 " + getSelectCardNum().ToString() + "／" + m_must_num.ToString(), 272 + m_pos.x + m_anim_offset.x, 62, 0f, new Color(0, 0, 0), 12, 12, TextAnchor.UpperLeft);
			IRes2DManager.drawText("選択数 " + getSelectCardNum().ToString() + "／" + m_must_num.ToString(), 270 + m_pos.x + m_anim_offset.x, 60, 0f, new Color(1, 1, 1), 12, 12, TextAnchor.UpperLeft);
		}

		// Positions are reapplied every frame so that m_anim_offset changes take effect.
		m_listFrame.m_pos.set(30 + m_anim_offset.x, 100 + m_anim_offset.y, 0);
		m_listFrame.draw();

		if(m_botton_3 != null) {
			m_botton_3.Pos.Set(585 + m_anim_offset.x, 390, 0);
			m_botton_3.draw();
		}

		if(m_botton_sort != null) {
			m_botton_sort.Pos.Set(45 + m_anim_offset.x, 390, 0);
			m_botton_sort.draw();
		}

		if(m_storage_num != null) {
			// Sequence 8 is drawn between the owned count and the capacity.
			m_storage_num.drawSetSequenceAndTime(8, 0, IRes.Math.Matrix44.createTranslate(555 + m_anim_offset.x, 65, 0));

			// Each count is drawn as three digits, hundreds, tens and ones, using sequence
			// digit+9. Example: 123 draws sequences 10, 11 and 12 at x 510, 525 and 540. A count
			// of 1000 or more gives a hundreds digit above 9.
			int storage_num = GlobalDatas.m_userdata.m_units.Count;

			// 数字（所持数）
			m_storage_num.drawSetSequenceAndTime((short)((storage_num / 100) + 9), 0, IRes.Math.Matrix44.createTranslate(510 + m_anim_offset.x, 65, 0));
			storage_num %= 100;
			m_storage_num.drawSetSequenceAndTime((short)((storage_num / 10) + 9), 0, IRes.Math.Matrix44.createTranslate(525 + m_anim_offset.x, 65, 0));
			storage_num %= 10;
			m_storage_num.drawSetSequenceAndTime((short)((storage_num) + 9), 0, IRes.Math.Matrix44.createTranslate(540 + m_anim_offset.x, 65, 0));


			// 数字（最大数）
			short max_num = GlobalDatas.m_userdata.m_unit_storage;
			m_storage_num.drawSetSequenceAndTime((short)((max_num / 100) + 9), 0, IRes.Math.Matrix44.createTranslate(570 + m_anim_offset.x, 65, 0));
			max_num %= 100;
			m_storage_num.drawSetSequenceAndTime((short)((max_num / 10) + 9), 0, IRes.Math.Matrix44.createTranslate(585 + m_anim_offset.x, 65, 0));
			max_num %= 10;
			m_storage_num.drawSetSequenceAndTime((short)((max_num) + 9), 0, IRes.Math.Matrix44.createTranslate(600 + m_anim_offset.x, 65, 0));
		}

		if(m_push_anim != null) {
			m_push_anim.Update();
			m_push_anim.Draw();
		}

		//-- タイトル
		if(m_title != null) {
			m_title.m_pos.Set(40 + m_anim_offset.x, 55, 0);
			m_title.Update();
			m_title.Draw();
		}

		//-- タイトル
		if(m_title_sort != null) {
			m_title_sort.m_pos.Set(140 + m_anim_offset.x, 380, 0);
			m_title_sort.Update();
			m_title_sort.Draw();
		}


		// ソートメニュー表示中なら
		if(m_sortMenu != null) {
			m_sortMenu.draw();
		}


		// 合成リスト
		if(m_detaileObj != null) {
			// Flushes pending text, clears depth over the 720 by 480 screen and draws a
			// full-screen sprite before the detail view, so the view sits above the list.
			IRes2DManager.textBufferDraw();

			IRes2DManager.clearDepth(0, 0, 720, 480, 100);
			IRes2DManager.drawSprite(string.Empty,
									0, 0, 720, 480,
									0, 0,
									0, 0,
									0.75f,
									0, 0, 1, 1
									);

			m_detaileObj.draw(0);
		}


		//-- エージ表記
		if(m_seriesNo != 0 && m_seriesName != null) {
			m_seriesName.m_frame.m_pos.set(144 + m_anim_offset.x, 415, 0);
			m_seriesName.draw();
		}
	}


	//*************************************************
	//
	//	制御用
	//
	//*************************************************
	public int listMain(IResInput input) {
		// The index check stops on a tap of a placeholder slot; the method always returns 0.
		for(int i=0; i < m_thumbnailObj.Count; ++i) {
			if(m_thumbnailObj[i].isTouchUp(input)) {
				if(i>=m_unitList.Count) {
					break;
				}
				m_listSelectNoNow = i + m_listStartNum;

				if(m_cardType == 0) {
					// Type 0 ignores taps on the base card or on a card that is already selected.
					if(checkSelectCard(m_unitList[m_listSelectNoNow].getSeverItemID())) {
						break;
					}

					// A unit in a force shows its force machine data, and any other unit shows a
					// normal parameter object; either way decide reports the id with tag 0,
					// re-enables flick and ends the list.
					if(GlobalDatas.m_userdata.forceCheck(m_unitList[m_listSelectNoNow].getSeverItemID(),-1) == true) {
						MenuScene.m_instance.addGGeneObject(new DetaileTest3(GlobalDatas.m_userdata.forceSearchMachine(m_unitList[m_listSelectNoNow].getSeverItemID(),-1), DetaileObject3.START.SLIDE_RIGHT, DetaileObject3.DATATYPE.MASHINE_UNIT, DetaileObject3.UP_BUTTON.END, DetaileObject3.CENTER_BUTTON.DECIDE, null, delegate () {	// 決定か戻りボタン押された時
							CBBaseCard(0, m_unitList[m_listSelectNoNow].getSeverItemID());

							MenuScene.m_instance.setFlickFlag(true);
							m_isEnd = true;
						}, null));
					} else {
						MachineParameter mp = MachineParameter.createObjectNormal(MSObject.createObject(m_unitList[m_listSelectNoNow].getSeverItemID()));

						MenuScene.m_instance.addGGeneObject(new DetaileTest3(mp, DetaileObject3.START.SLIDE_RIGHT, DetaileObject3.DATATYPE.MASHINE_UNIT, DetaileObject3.UP_BUTTON.END, DetaileObject3.CENTER_BUTTON.DECIDE, null, delegate () {	// 決定か戻りボタン押された時
							CBBaseCard(0, m_unitList[m_listSelectNoNow].getSeverItemID());

							MenuScene.m_instance.setFlickFlag(true);
							m_isEnd = true;
						}, null));
					}
					break;
				}
				// 限界突破
				else {
					// Type 1 ignores the base unit and any unit used in a force of either data
					// set.
					if(m_mainCardId == m_unitList[m_listSelectNoNow].getSeverItemID()) {
						break;
					}

					string severItemID = m_unitList[m_listSelectNoNow].getSeverItemID();
					if(GlobalDatas.m_userdata.forceCheck(severItemID) == true ||
						GlobalDatas_V3.m_userdata.forceCheck(severItemID) == true) {
						break;
					}

					// Tapping toggles the unit. A selected unit is removed; otherwise it is added
					// only while fewer than m_must_num are selected. Example: with must_num 2 and
					// two selected, a third tap is ignored.
					if(checkSelectCard_material(m_unitList[m_listSelectNoNow].getSeverItemID())) {
						m_thumbnailObj[i].setSell(false);
						deleteSelectCard(m_unitList[m_listSelectNoNow].getSeverItemID());
					}
					else {
						if(getMaterialCardNum() >= m_must_num) {
							break;
						}

						m_thumbnailObj[i].setSell(true);
						addSelectCard(m_unitList[m_listSelectNoNow].getSeverItemID());
						break;
					}
				}
			}
		}

		return 0;
	}

	public void listDraw(IRes.Math.Vector3 scroll) {
		ThumbnailObject.updateAnimetion();
		for(int i = 0; i < m_thumbnailObj.Count; ++i) {
			if(m_listFrame.drawScope(m_thumbnailObj[i].m_pos.y, m_thumbnailObj[i].m_pos.y + 70)) {
				m_thumbnailObj[i].draw();
				m_thumbnailObj[i].drawIcon();
			}
		}
	}

	//*************************************************
	//
	//	機体並び替え
	//
	//*************************************************
	public void SortManager() {
		// シリーズ選択チェック
		if(m_seriesNo == 0) {
			// With no series, m_unitList is the same object as m_unitListBase, so sorting also
			// reorders the base list; otherwise a copy is filtered from the end backwards.
			m_unitList = m_unitListBase;
		} else {
			m_unitList = new List<MSObject>(m_unitListBase);

			for(int i = m_unitList.Count - 1; i >= 0; i--) {
				if(DataBaseUnit.searchIDInfo(m_unitList[i].getID()).m_series != m_seriesNo) {
					m_unitList.Remove(m_unitList[i]); // リストからデータを削除。
				}
			}
		}

		//0件だったら更新して終了
		if(m_unitList.Count == 0) {
			// Even an empty list calls pageReset, so the grid still shows placeholders.
			pageReset();
			return;
		}

		// 指定の並び順があれば、それで並び替え
		switch(m_sortNo) {
		case 0:		// LV降順
			SortObject.SortLv(m_unitList, 1);
			break;
		case 1:		// LV昇順
			SortObject.SortLv(m_unitList, 0);
			break;
		case 2:		// 格闘降順
			SortObject.SortAttack(m_unitList, 1);
			break;
		case 3:		// 格闘昇順
			SortObject.SortAttack(m_unitList, 0);
			break;
		case 4:		// 射撃降順
			SortObject.SortDefense(m_unitList, 1);
			break;
		case 5:		// 射撃昇順
			SortObject.SortDefense(m_unitList, 0);
			break;
		case 6:		// 耐久降順
			SortObject.SortAbs(m_unitList, 1);
			break;
		case 7:		// 耐久昇順
			SortObject.SortAbs(m_unitList, 0);
			break;
		case 8:		// レア度降順
			SortObject.SortRarity(m_unitList, 1);
			break;
		case 9:		// レア度昇順
			SortObject.SortRarity(m_unitList, 0);
			break;
		case 10:		// コスト降順
			SortObject.SortCost(m_unitList, 1);
			break;
		case 11:		// コスト昇順
			SortObject.SortCost(m_unitList, 0);
			break;
		case 12:		// 取得した順番降順
			SortObject.SortWake(m_unitList, 1);
			break;
		case 13:		// 取得した順番昇順
			SortObject.SortWake(m_unitList, 0);
			break;
		}

		// 補正付きならそれも利用
		SortObject.SortForce(m_unitList, 0, true);
		SortObject.SortIchioshi(m_unitList, 0);
		SortObject.SortLeader(m_unitList, 0);

		pageReset();
	}


	//*************************************************
	//
	//	ユニットフィルター
	//
	//*************************************************
	public void FilterManager() {
		// Narrows the m_unitList that SortManager just rebuilt, then rebuilds the thumbnails.
		UnitFilterMenu.UnitFilterContent filter = m_filter as UnitFilterMenu.UnitFilterContent;

		//0件だったら終了
		if(m_unitList.Count == 0) {
			pageReset();
			return;
		}

		//フィルターかける
		m_unitList = FilterObject.Filter(m_unitList, filter);
		pageReset();
	}



	//
	//	コールバック関係
	//
	public void setCBBaseCard(CB_BaseCard call) {
		m_callback = call;
	}

	public void CBBaseCard(int tag, string id) {
		// Does nothing when no callback is set.
		if(m_callback != null) {
			m_callback(tag, id);
		}
	}

	public void setCBMaterialCard(CB_MaterialCard call) {
		m_callback2 = call;
	}

	public void CBMaterialCard(List<string> idlist) {
		if(m_callback2 != null) {
			m_callback2(idlist);
		}
	}




	/// <summary>
	/// Type 0 counts the base card as selected as well as the slot entries.
	/// </summary>
	public bool checkSelectCard(string index) {
		if(m_mainCardId == index) {
			return true;
		}

		for(int i = 0; i < m_selectCardList.Count; i++) {
			if(m_selectCardList[i] == index) {
				return true;
			}
		}

		return false;
	}

	public bool checkSelectCard_material(string index) {
		for(int i = 0; i < m_selectCardList.Count; i++) {
			if(m_selectCardList[i] == index) {
				return true;
			}
		}

		return false;
	}

	public void deleteSelectCard(string index) {
		// Keeps the slot count constant by appending an empty slot; callers check membership
		// first, because the append happens either way.
		m_selectCardList.Remove(index);
		m_selectCardList.Add("-1");
	}

	public void addSelectCard(string index) {
		// Fills the first empty slot; when every slot is taken, nothing changes.
		for(int i = 0; i < m_selectCardList.Count; i++) {
			if(m_selectCardList[i] == "-1") {
				m_selectCardList[i] = index;
				break;
			}
		}
	}

	/// <summary>
	/// Counts the non-empty slots; the result is the same as getMaterialCardNum.
	/// </summary>
	public byte getSelectCardNum() {
		byte counter = 0;

		for(int i = 0; i < m_selectCardList.Count; i++) {
			if(m_selectCardList[i] != "-1") {
				counter++;
			}
		}

		return counter;
	}

	public byte getMaterialCardNum() {
		byte counter = 0;

		for(int i = 0; i < m_selectCardList.Count; i++) {
			if(m_selectCardList[i] != "-1") {
				counter++;
			}
		}

		return counter;
	}

	/// <summary>
	/// Resets both lists to num empty slots, which fixes the capacity used by add and delete.
	/// </summary>
	public void cleanSelectCard(int num) {
		m_selectCardList.Clear();
		m_comparisonList.Clear();

		for(int i = 0; i < num; i++) {
			m_selectCardList.Add("-1");
			m_comparisonList.Add("-1");
		}
	}
}
