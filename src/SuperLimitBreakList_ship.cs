/*
 * Builds and runs the ship picker for the super limit break screen in two modes chosen by the card
 * type: 0 picks the base ship and 1 picks material ships for an already chosen base. The
 * constructor seeds the selection and a comparison copy of it. init collects candidate ships from
 * user data, applies the saved sort, and builds the buttons and scroll frame. SortManager and
 * FilterManager reorder and narrow m_shipList and then call pageReset, which rebuilds the
 * thumbnail grid with its dim, icon and touch states. Each frame, main dispatches finished push
 * animations, the sort menu, the list callback and the decide button state, and drawFunc renders
 * everything shifted by m_anim_offset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The selection lists, thumbnails, frame, buttons and helpers such as cleanSelectCard,
/// checkSelectCard and addSelectCard used here are inherited from SuperLimitBreakList_unit.
/// </summary>
public class SuperLimitBreakList_ship : SuperLimitBreakList_unit {
    public SuperLimitBreakList_ship(MenuScene manager, byte cardType, int targetId, string mainCardId, List<string> selectCardList, int must_level = 0, int must_num = 0)
        : base(manager, cardType, targetId, mainCardId, selectCardList, must_level, must_num) {
        // Stores the arguments in the inherited fields that createList, pageReset, listMain and
        // drawFunc read.
        m_manager = manager;
        m_cardType = cardType;
        m_targetId = targetId;
        m_must_level = must_level;
        m_must_num = must_num;
        m_mainCardId = mainCardId;
        //--素体
        if (m_cardType == (byte)0) {
            // In base mode the slots are sized by the caller's list. The loop below reads
            // selectCardList at every index of m_selectCardList, so the caller's list must be at
            // least as long as the slot list.
            cleanSelectCard(selectCardList.Count);
            for (int i = 0; i < m_selectCardList.Count; i++) {
                m_selectCardList[i] = selectCardList[i];
                    // m_comparisonList keeps the starting selection so that main can enable the
                    // decide button only after the selection has changed.
                    m_comparisonList[i] = selectCardList[i];
            }
        }
        //--素材
        else {
            // In material mode the slots are sized by m_must_num. The copy still indexes
            // selectCardList, so the caller must pass at least that many entries or the indexer
            // throws.
            cleanSelectCard(m_must_num);
            for (int i = 0; i < m_selectCardList.Count; i++) {
                m_selectCardList[i] = selectCardList[i];
                m_comparisonList[i] = selectCardList[i];
            }
        }
    }

    /// <summary>
    /// Appends to m_shipListBase without clearing it. User ships with id 0 are skipped, and nothing
    /// is added while the ship limit-break table is empty.
    /// </summary>
    public void createList() {
        for (int i = 0; i < GlobalDatas.m_userdata.m_ships.Count; i++) {
            //--素体
            if (m_cardType == 0) {
                if (GlobalDatas.m_userdata.m_ships[i].id != 0 && DataBaseLimitBreak.m_limitBreakInfoListSHIP.Count != 0) {
                    WSObject ship = WSObject.createObject(GlobalDatas.m_userdata.m_ships[i].item_id);
                    // Base candidates are only ships whose master id has a limit-break entry found
                    // by searchInfo with category 2.
                    if (DataBaseLimitBreak.searchInfo(2, ship.getID()) != null) {
                        m_shipListBase.Add(ship);
                    }
                }
            }
            //--素材    
            else if (m_cardType == 1) {
                if (GlobalDatas.m_userdata.m_ships[i].id != 0 && DataBaseLimitBreak.m_limitBreakInfoListSHIP.Count != 0) {
                    WSObject ship = WSObject.createObject(GlobalDatas.m_userdata.m_ships[i].item_id);
                    // Material candidates are only ships with the same master id as m_targetId.
                    if (m_targetId == ship.getID()) {
                        m_shipListBase.Add(ship);
                    }
                }
            }
        }
    }

    /// <summary>
    /// This is the public entry point. It runs the whole setup once through initFunc.
    /// </summary>
    public void init() {
        initFunc();
    }

    /**
     * 初期化処理
     */
    void initFunc() {
        //--タイトル表示文字設定
        m_manager.test = "強化画面";

        m_mode = 0;
        // createList must run before SortManager, because SortManager builds m_shipList from
        // m_shipListBase.
        createList();
        //--ソートNoが隻種専用の場合は初期化
        m_sortNo = LocalSaveData.shipListSortNo;
        // A saved sort number that is a raid boss sort or negative is reset to 0, both in memory
        // and in the saved data.
        if (SortMenuObject2.checkRaidBossSort(m_sortNo) || m_sortNo < 0) {
            m_sortNo = 0;
            LocalSaveData.shipListSortNo = 0;
        }
        // SortManager ends in pageReset, so m_thumbnailObj is filled before the row count below is
        // taken from it.
        SortManager();

        //--素材選択判定
        if (m_cardType == 1) {
            //--決定ボタン
            SpriteAnimeObject AO;
            // The decide button is created only in material mode. Every later use of m_botton_3
            // checks for null, so base mode runs without it.
            AO = new SpriteAnimeObject();
            AO.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
            AO.ChangeSeq((short)59);
            m_botton_3 = new IResTouchButton();
            m_botton_3.Width = 90;
            m_botton_3.Height = 40;
            m_botton_3.setSpriteAnime(AO, 0, 0, false, false);
            m_botton_3.noTouchIndex = (short)59;
            m_botton_3.onTouchIndex = (short)59;
            m_botton_3.Pos = new Vector3(585, 390, 0);
            m_botton_3.m_touchSe = 1;
        }

        //--ソートボタンの処理
        {
            SpriteAnimeObject AO;
            AO = new SpriteAnimeObject();
            AO.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2plus.bytes");
            AO.ChangeSeq((short)9);
            m_botton_sort = new IResTouchButton();
            m_botton_sort.Width = 90;
            m_botton_sort.Height = 40;
            m_botton_sort.setSpriteAnime(AO, 0, 0, false, false);
            m_botton_sort.noTouchIndex = (short)9;
            m_botton_sort.onTouchIndex = (short)9;
            m_botton_sort.Pos = new Vector3(45, 390, 0);
            m_botton_sort.m_touchSe = 1;

            m_title_sort = new SpriteAnimeObject();
            m_title_sort.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
            // The sort label uses the row of sortType1animNo for the saved sort number. It falls
            // back to row 0 when that number is at or past m_unit_sort_tag.
            m_title_sort.ChangeSeq(SortMenuObject2.sortType1animNo[((LocalSaveData.shipListSortNo >= SortMenuObject2.m_unit_sort_tag) ? (byte)0 : LocalSaveData.shipListSortNo), 0]);
            m_title_sort.m_pos.Set(140, 380, 0);
        }

        // Clears the series filter. main and drawFunc skip the series name object while m_seriesNo
        // is 0.
        m_seriesNo = 0;
        m_seriesName = null;

        //--表示用アニメーションオブジェクト取得
        m_title = new SpriteAnimeObject();
        m_title.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
        m_title.ChangeSeq(21);
        m_title.m_pos.Set(40, 55, 0);

        m_storage_num = new SpriteAnimeObject();
        m_storage_num.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
        //--必要データを作成しリストにセット
        int total;
        // Thumbnails sit five to a row, so this is a ceiling division. For example, 23 thumbnails
        // give 4 + 1 = 5 rows, and 20 give exactly 4.
        if((m_thumbnailObj.Count % 5) == 0) {	//--アイテム数が5で割り切れるとき
            total = m_thumbnailObj.Count / 5;
        } else {
            total = m_thumbnailObj.Count / 5 + 1;
        }

        //--必要データを作成しリストにセット
        m_listFrame.addObject(new IResCallBackObject(new IResCallBackObject.MainCallBack(listMain), new IResCallBackObject.DrawCallBack(listDraw)));

        m_listFrame.m_pos = new IRes.Math.Vector3(30 + m_anim_offset.x, 100 + m_anim_offset.y, m_pos.z);
        m_listFrame.WidthMax = 650f;
        // Content height is 60 per row plus 5.5 per gap between rows, with 256.5 as the minimum.
        // Five rows give 300 + 22 = 322, while four rows give 240 + 16.5 = 256.5, which equals the
        // minimum. The visible height is 270.
        m_listFrame.HeightMax = (total * 60 + (total - 1) * 5.5f) > 256.5f
            ? (total * 60 + (total - 1) * 5.5f) : 256.5f;
        m_listFrame.Width = 650f;
        m_listFrame.Height = 270f;
        m_listFrame.drawScrollBerWidth = false;
        m_listFrame.drawScrollBerHeight = true;
        m_listFrame.m_frameColor = new Color(0.5f, 0.5f, 0.5f, 0.0f);

        // On the first call m_main does nothing except replace itself with mainFunc, so mainFunc
        // first runs on the second frame after init.
        m_main = delegate() {
            m_main = mainFunc;
        };
        m_draw = drawFunc;
    }

    /// <summary>
    /// Rebuilds one thumbnail per storage slot (m_ship_storage) from m_shipList. Slot i sits at
    /// column i % 5 and row i / 5, spaced 125.5 by 65.5. For example, slot 7 lands at column 2, row
    /// 1, x = 10 + 251 = 261.
    /// </summary>
    public void pageReset() {
        m_thumbnailObj.Clear();
        ThumbnailObject.setAnimetionTime();
        for (int count = GlobalDatas.m_userdata.m_ship_storage, i = 0; i < count; i++) {
            ThumbnailObject thumbnailObj = new ThumbnailObject();
            if (m_shipList.Count == 0 || i >= m_shipList.Count) {
                // Slots past the list get an inactive placeholder image for id 0. When a series
                // filter is active those slots are skipped, so only matching ships appear.
                if (m_seriesNo != 0) continue;
                thumbnailObj = ThumbnailObject.createObject(GameParameter.createShipThumbnailPath(0, false), true, 0);
                thumbnailObj.setImageSize(60, 60);
                thumbnailObj.m_pos = new Vector3(10 + 125.5f * (i % 5), 0 + m_pos.y
                    + m_anim_offset.y + 65.5f * (i / 5), m_pos.z);
                thumbnailObj.m_button.m_active = false;
            } else {
                thumbnailObj = ThumbnailObject.createObject(GameParameter.createShipThumbnailPath(m_shipList[i].getID(), false), true, 0);
                thumbnailObj.m_pos = new Vector3(10 + 125.5f * (i % 5), 0 + m_pos.y
                    + m_anim_offset.y + 65.5f * (i / 5), m_pos.z);
                thumbnailObj.setImageSize(60, 60);
                thumbnailObj.m_button.m_touchSe = 1;

                //--レベル表示
                thumbnailObj.addLvIcon(m_shipList[i].getLevel());

                //--艦隊に編成中の場合はアイコン表示と非表示化
                if (GlobalDatas.m_userdata.forceCheck(m_shipList[i].getSeverItemID(), -1) == true) {
                    if (m_cardType == 1) {
                        thumbnailObj.setDim(true);
                        thumbnailObj.m_button.m_active = true;
                    }
                    thumbnailObj.addUseIcon();
                    if (GlobalDatas.m_userdata.forceSearchMachine(m_shipList[i].getSeverItemID(), -1).isOp()) {
                        thumbnailObj.addOpIcon();
                    }
                }

                //--艦隊に編成中の場合はアイコン表示と非表示化
                if (GlobalDatas_V3.m_userdata.forceCheck(m_shipList[i].getSeverItemID(), -1) == true) {
                    if (m_cardType == 1) {
                        thumbnailObj.setDim(true);
                        thumbnailObj.m_button.m_active = true;
                    }
                    thumbnailObj.addUseV3Icon();
                    if (GlobalDatas_V3.m_userdata.forceSearchMachine(m_shipList[i].getSeverItemID(), -1).isOp()) {
                        thumbnailObj.addOpIcon();
                    }
                }

                //--素体の場合
                if (m_cardType == 0) {
                    //--選択済みのカードをグレーアウト
                    if (checkSelectCard(m_shipList[i].getSeverItemID()) == true) {
                        thumbnailObj.setDim(true);
                        thumbnailObj.m_button.m_active = false;
                    }

                    //--ロックがかかっているカードは表示
                    if (m_shipList[i].isLock() == true) {
                        thumbnailObj.addMyFavoritesIcon();
                    }

                    //--ステータスがかかっているカードは表示
                    if (GameParameter.isItemStatus(2, m_shipList[i].getSeverItemID()) == true) {
                        thumbnailObj.addStatusIcon(GameParameter.getItemStatus(2, m_shipList[i].getSeverItemID()));
                        thumbnailObj.setDim(true);
                        thumbnailObj.m_button.m_active = false;
                    }

                    //--限界突破素体の制限
                    if (!(GameParameter.getLimitBreakStatus(m_shipList[i].getRarity(), m_shipList[i].getLevelcap()) == 3
                        || (GameParameter.getLimitBreakStatus(m_shipList[i].getRarity(), m_shipList[i].getLevelcap()) == 2
                            && m_shipList[i].getLevel() >= GameParameter.getLimitLevel(m_shipList[i].getRarity(), m_shipList[i].getLevelcap())))) {
                        thumbnailObj.setDim(true);
                    }
                }
                //--素材の場合
                else {
                    //--素体として選ばれているカードをグレーアウト
                    if (m_mainCardId == m_shipList[i].getSeverItemID()) {
                        // The ship already chosen as the base can never also be picked as a
                        // material.
                        thumbnailObj.setDim(true);
                        thumbnailObj.m_button.m_active = false;
                    }

                    // addSell adds the marker that setSell toggles. Setting it again from the
                    // selection keeps marks correct after every rebuild.
                    thumbnailObj.addSell();

                    //--素材として選ばれている
                    if (checkSelectCard_material(m_shipList[i].getSeverItemID()) == true) {
                        thumbnailObj.setSell(true);
                    }

                    //--ロックがかかっているカードはグレーアウト
                    if (m_shipList[i].isLock() == true) {
                        thumbnailObj.addMyFavoritesIcon();
                        thumbnailObj.setDim(true);
                        thumbnailObj.m_button.m_active = false;
                    }

                    //--ステータスがかかっているカードはグレーアウト
                    if (GameParameter.isItemStatus(2, m_shipList[i].getSeverItemID()) == true) {
                        thumbnailObj.addStatusIcon(GameParameter.getItemStatus(2, m_shipList[i].getSeverItemID()));
                        thumbnailObj.setDim(true);
                        thumbnailObj.m_button.m_active = false;
                    }

                    //--目標レベルに達してないものはグレーアウト
                    if (m_shipList[i].getLevel() < m_must_level) {
                        thumbnailObj.setDim(true);
                        thumbnailObj.m_button.m_active = false;
                    }
                }
            }
            m_thumbnailObj.Add(thumbnailObj);
        }
    }

    /// <summary>
    /// Per-frame order matters. A finished push animation is dispatched by m_mode2 first, an open
    /// sort menu takes all input and returns early, and only then do m_main and the decide button
    /// update run.
    /// </summary>
    public void main(IResInput input) {
        m_input = input;

        if (m_main != null) {
            if (m_push_anim != null && m_push_anim.isEnd() == true) {
                m_push_anim = null;
                switch (m_mode2) {
                    //--ソート
                    case 1:
                        // The sort overlay's callback stores the sort, series and filter. If no
                        // series name is found for the series, the series is reset to 0. The
                        // callback then saves the sort number, updates the label, and calls
                        // SortManager before FilterManager, because SortManager rebuilds
                        // m_shipList from m_shipListBase and the filter has to narrow that fresh
                        // list.
                        MenuScene.m_instance.addGGeneObject(new SortMenuObject2_overlap(m_sortNo, m_seriesNo, delegate(int no, int series, IFilterContent filter) {
                            m_sortNo = (byte)no;
                            m_seriesNo = (byte)series;
                            m_filter = filter;

                            if (m_seriesNo != 0) {
                                //--シリーズ名オブジェクト作成
                                string s = SortMenuObject2.getSeriesName(m_seriesNo);
                                if (s != null) {
                                    m_seriesName = SeriesNameScroll.createSeriesNameScroll(new IRes.Math.Vector3(0, 0, 0), s);
                                } else {
                                    m_seriesNo = 0;
                                    m_seriesName = null;
                                }
                            }

                            LocalSaveData.shipListSortNo = m_sortNo;
                            LocalSaveData.save_file();
                            m_title_sort.ChangeSeq(SortMenuObject2.sortType1animNo[m_sortNo, 0]);

                            SortManager();
                            FilterManager();
                        }, (byte)0, 3, false, m_filter));
                        m_mode2 = 0;
                        break;
                    //--素材選択
                    case 2:
                        // In material mode the decide animation hands the selection to
                        // CBMaterialCard and ends the list. In base mode this case does nothing.
                        if (m_cardType == 1) {
                            CBMaterialCard(m_selectCardList);
                            m_mode2 = 0;
                            m_isEnd = true;
                        }
                        break;
                }
            }

            //--ソートメニュー中
            if (m_sortMenu != null) {
                // While the sort menu is open it receives the input and nothing else in main runs
                // this frame.
                m_sortMenu.main(input);
                if (m_sortMenu.isEnd() == true) {
                    m_sortMenu = null;
                }
                return;
            }

            m_main();

            //--選択カードの変更が行われていない場合は決定ボタンを無効化
            List<string> c1 = new List<string>();
            List<string> c2 = new List<string>();

            for (int i = 0; i < m_selectCardList.Count; i++) {
                c1.Add(m_selectCardList[i]);
            }
            for (int i = 0; i < m_comparisonList.Count; i++) {
                c2.Add(m_comparisonList[i]);
            }

            c1.Sort(delegate(string x, string y) {
                if (long.Parse(x) > long.Parse(y)) return -1;
                else if (long.Parse(x) < long.Parse(y)) return 1;
                else return 0;
            });
            c2.Sort(delegate(string x, string y) {
                if (long.Parse(x) > long.Parse(y)) return -1;
                else if (long.Parse(x) < long.Parse(y)) return 1;
                else return 0;
            });

            if (Enumerable.SequenceEqual(c1, c2)) {
                if (m_botton_3 != null) {
                    // Disabled is drawn at 64 grey and enabled at 128.
                    m_botton_3.m_object.color = new SpriteAnimetion.Color(64, 64, 64, 255);
                    m_botton_3.m_active = false;
                }
            } else {
                if (m_botton_3 != null) {
                    m_botton_3.m_object.color = new SpriteAnimetion.Color(128, 128, 128, 255);
                    m_botton_3.m_active = true;
                }
            }

            //--シリーズ名オブジェクトがある場合メイン処理を実行
            if (m_seriesNo != 0 && m_seriesName != null) {
                m_seriesName.main(input);
            }
        }
    }

    /// <summary>
    /// Draws in a fixed order, so the detail overlay and the series name come after the list,
    /// buttons and counters. In material mode the selection count is drawn twice, black offset by 2
    /// px under white, as a shadow.
    /// </summary>
    protected void drawFunc() {
        //--描画関数を呼び出す
        if (m_cardType == 1) {
            IRes2DManager.drawText("選択数 " + getSelectCardNum().ToString() + "／" + m_must_num.ToString()
                , 272 + m_pos.x + m_anim_offset.x, 62, 0, new Color(0, 0, 0), 12.0f, 12.0f, TextAnchor.UpperLeft);        //--素材選択数を表示
            IRes2DManager.drawText("選択数 " + getSelectCardNum().ToString() + "／" + m_must_num.ToString()
                , 270 + m_pos.x + m_anim_offset.x, 60, 0, new Color(1, 1, 1), 12.0f, 12.0f, TextAnchor.UpperLeft);        //--素材選択数を表示
        }

        m_listFrame.m_pos.set(30 + m_anim_offset.x, 100 + m_anim_offset.y, 0);
        m_listFrame.draw();

        if (m_botton_3 != null) {
            m_botton_3.Pos.Set(585 + m_anim_offset.x, 390, 0);
            m_botton_3.draw();
        }

        if (m_botton_sort != null) {
            m_botton_sort.Pos.Set(45 + m_anim_offset.x, 390, 0);
            m_botton_sort.draw();
        }

        // Draws the ship count and storage limit as three digits each. Each digit's sequence is
        // its value plus 9, and sequence 8 between them acts as the separator. For example, 137
        // ships give digits 1, 3, 7, which become sequences 10, 12, 16 at x 510, 525, 540.
        if (m_storage_num != null) {
            m_storage_num.drawSetSequenceAndTime(8, 0, IRes.Math.Matrix44.createTranslate(555 + m_anim_offset.x, 65, 0));
            int num = GlobalDatas.m_userdata.m_ships.Count;
            m_storage_num.drawSetSequenceAndTime((short)(num / 100 + 9), 0, IRes.Math.Matrix44.createTranslate(510 + m_anim_offset.x, 65, 0));
            num = num % 100;
            m_storage_num.drawSetSequenceAndTime((short)(num / 10 + 9), 0, IRes.Math.Matrix44.createTranslate(525 + m_anim_offset.x, 65, 0));
            num = num % 10;
            m_storage_num.drawSetSequenceAndTime((short)(num + 9), 0, IRes.Math.Matrix44.createTranslate(540 + m_anim_offset.x, 65, 0));

            short limit = GlobalDatas.m_userdata.m_ship_storage;
            m_storage_num.drawSetSequenceAndTime((short)(limit / 100 + 9), 0, IRes.Math.Matrix44.createTranslate(570 + m_anim_offset.x, 65, 0));
            limit = (short)(limit % 100);
            m_storage_num.drawSetSequenceAndTime((short)(limit / 10 + 9), 0, IRes.Math.Matrix44.createTranslate(585 + m_anim_offset.x, 65, 0));
            limit = (short)(limit % 10);
            m_storage_num.drawSetSequenceAndTime((short)(limit + 9), 0, IRes.Math.Matrix44.createTranslate(600 + m_anim_offset.x, 65, 0));
        }

        if (m_push_anim != null) {
            m_push_anim.Update();
            m_push_anim.Draw();
        }

        if (m_title != null) {
            m_title.m_pos.Set(40 + m_anim_offset.x, 55, 0);
            m_title.Update();
            m_title.Draw();
        }

        if (m_title_sort != null) {
            m_title_sort.m_pos.Set(140 + m_anim_offset.x, 380, 0);
            m_title_sort.Update();
            m_title_sort.Draw();
        }

        if (m_sortMenu != null) {
            m_sortMenu.draw();
        }
        //--詳細表示
        if (m_detaileObj != null) {
            //--描画一時停止
            IRes2DManager.textBufferDraw();
            IRes2DManager.clearDepth(0, 0, 720f, 480f, 100.0f);
            IRes2DManager.drawSprite(string.Empty, 0, 0, 720f, 480f, 0, 0, 0, 0, 0.75f, 0, 0, 1, 1);
            m_detaileObj.draw(0);
        }

        //--シリーズ名オブジェクトがある場合描画を実行
        if (m_seriesNo != 0 && m_seriesName != null) {
            m_seriesName.m_frame.m_pos.set(144 + m_anim_offset.x, 415, 0);
            m_seriesName.draw();
        }
    }

    /// <summary>
    /// The list frame calls this each frame. It handles at most the first touched thumbnail, maps
    /// it to m_shipList through m_listStartNum, and always returns 0.
    /// </summary>
    public int listMain(IResInput input) {
        for (int i = 0; i < m_thumbnailObj.Count; i++) {
            //--ボタンが押された
            if (m_thumbnailObj[i].isTouchUp(input) == true) {
                if (i >= m_shipList.Count) break;
                m_listSelectNoNow = i + m_listStartNum;

                if (m_cardType == 0) {
                    // Already selected base ships are ignored. Both branches open the same detail
                    // panel. Its decide callback reads m_listSelectNoNow when it fires, not when
                    // the panel is created, then calls CBBaseCard and ends the list.
                    if (checkSelectCard(m_shipList[m_listSelectNoNow].getSeverItemID()) == true) break;
                    if (GlobalDatas.m_userdata.forceCheck(m_shipList[m_listSelectNoNow].getSeverItemID(), -1) == true) {
                        MenuScene.m_instance.addGGeneObject(new DetaileTest3_ID(
                            new Vector3(0, 0, 0),
                            DetaileObject3.START.SLIDE_RIGHT,
                            DetaileObject3.DATATYPE.INDEX_WARSHIP,
                            m_shipList[m_listSelectNoNow].getSeverItemID(),
                            DetaileObject3.UP_BUTTON.END,
                            DetaileObject3.CENTER_BUTTON.DECIDE,
                            null,
                            delegate() {
                                CBBaseCard(2, m_shipList[m_listSelectNoNow].getSeverItemID());
                                MenuScene.m_instance.setFlickFlag(true);
                                m_isEnd = true;
                            },
                            null,
                            0,1,0,0
                            ));
                    } else {
                        MenuScene.m_instance.addGGeneObject(new DetaileTest3_ID(
                            new Vector3(0, 0, 0),
                            DetaileObject3.START.SLIDE_RIGHT,
                            DetaileObject3.DATATYPE.INDEX_WARSHIP,
                            m_shipList[m_listSelectNoNow].getSeverItemID(),
                            DetaileObject3.UP_BUTTON.END,
                            DetaileObject3.CENTER_BUTTON.DECIDE,
                            null,
                            delegate() {
                                CBBaseCard(2, m_shipList[m_listSelectNoNow].getSeverItemID());
                                MenuScene.m_instance.setFlickFlag(true);
                                m_isEnd = true;
                            },
                            null,
                            0, 1, 0, 0
                            ));
                    }
                    break;
                } else {
                    //--自分を除いた素材を選択
                    if (m_mainCardId == m_shipList[m_listSelectNoNow].getSeverItemID()) break;

                    //--艦隊に編成中のカードは選択禁止
                    string material_item_id = m_shipList[m_listSelectNoNow].getSeverItemID();
                    if (GlobalDatas.m_userdata.forceCheck(material_item_id, -1) == true || GlobalDatas_V3.m_userdata.forceCheck(material_item_id, -1) == true) {
                        break;
                    }
                    //--素材に選ばれているときははずす
                    else if (checkSelectCard_material(m_shipList[m_listSelectNoNow].getSeverItemID()) == true) {
                        // This removal path does not break, so the loop goes on scanning the
                        // remaining thumbnails this frame.
                        m_thumbnailObj[i].setSell(false);
                        deleteSelectCard(m_shipList[m_listSelectNoNow].getSeverItemID());
                    }
                    //--素材に選ばれていない時は選べる枚数に空きがあれば選択
                    else {
                        if (getMaterialCardNum() >= m_must_num) break;
                        m_thumbnailObj[i].setSell(true);
                        addSelectCard(m_shipList[m_listSelectNoNow].getSeverItemID());
                        break;
                    }
                }
            }
        }
        return 0;
    }

    //----ソート＆フィルター処理＆ページリセット----
    public void SortManager() {
        //--シリーズが選択されているときだけリストを作る
        if (m_seriesNo == 0) m_shipList = m_shipListBase;
        else {
            m_shipList = new List<WSObject>(m_shipListBase);
            for (int i = m_shipList.Count - 1; i >= 0; i--) {
                if (DataBaseWarShip.searchIDInfo(m_shipList[i].getID()).m_series != m_seriesNo) {
                    m_shipList.Remove(m_shipList[i]);
                }
            }
        }

        // An empty list skips sorting but still rebuilds the page, so the placeholder slots
        // appear.
        if (m_shipList.Count == 0) {
            pageReset();
            return;
        }

        // Each key uses an even number for argument 1 and an odd number for argument 0. A sort
        // number above 11 keeps the current order for this step.
        switch (m_sortNo) {
            case 0:
                SortObject.SortLv(m_shipList, (byte)1);
                break;
            case 1:
                SortObject.SortLv(m_shipList, (byte)0);
                break;
            case 2:
                SortObject.SortAttack(m_shipList, (byte)1);
                break;
            case 3:
                SortObject.SortAttack(m_shipList, (byte)0);
                break;
            case 4:
                SortObject.SortDefense(m_shipList, (byte)1);
                break;
            case 5:
                SortObject.SortDefense(m_shipList, (byte)0);
                break;
            case 6:
                SortObject.SortAbs(m_shipList, (byte)1);
                break;
            case 7:
                SortObject.SortAbs(m_shipList, (byte)0);
                break;
            case 8:
                SortObject.SortRarity(m_shipList, (byte)1);
                break;
            case 9:
                SortObject.SortRarity(m_shipList, (byte)0);
                break;
            case 10:
                SortObject.SortCost(m_shipList, (byte)1);
                break;
            case 11:
                SortObject.SortCost(m_shipList, (byte)0);
                break;
        }

        // These two sorts run after the chosen key on every call.
        SortObject.SortForce(m_shipList, (byte)0, true);
        SortObject.SortIchioshi(m_shipList, (byte)0);

        pageReset();
    }

    public void FilterManager() {
        // m_filter is cast with as, so a filter of any other type arrives at Filter as null.
        ShipFilterMenu.ShipFilterContent filter = (m_filter as ShipFilterMenu.ShipFilterContent);

        if (m_shipList.Count == 0) {
            pageReset();
            return;
        }
        // Narrows the list that SortManager just built, so the filter applies on top of the series
        // filter and the sort order.
        m_shipList = FilterObject.Filter(m_shipList, filter);
        pageReset();
    }
}
