using System.Collections.Generic;
using UnityEngine;

public class CharaList2
{
    //パラメーター系
    /// <summary>"一括売却できるカードの最大ＭＡＸ枚数"</summary>
    public int ALL_SALE_MAX = LocalSaveData.m_present_box_disposal_num;
    /// <summary>位置サイズ情報</summary>
    public Vector3 m_pos = new Vector3(0, 0, 0);
    /// <summary>演出同期兼用情報</summary>
    public Vector2 m_anim_offset = new Vector2(0, 0);
    /// <summary>シリーズ指定情報</summary>
    public byte m_seriesNo = 0;
    /// <summary>シリーズ名情報</summary>
    public SeriesNameScroll m_seriesName = null;

    /// <summary>サブ編成系</summary>
    private byte m_sub_seat_attach = 0;
    /// <summary>フィルター状況情報</summary>
    private CharaFilterMenu.CharaFilterContent m_filter = new CharaFilterMenu.CharaFilterContent();
    /// <summary>リソース系</summary>
    private List<ThumbnailObject> m_thumbnailObj = new List<ThumbnailObject>();
    /// <summary>
    /// Scroll container for the grid; create registers listMain and listDraw on it, and its
    /// HeightMax sets how far it can scroll.
    /// </summary>
    private IResWindowFrame m_listFrame = new IResWindowFrame();
    /// <summary>
    /// Single animation object used to draw every digit and label of the storage and bulk-sale
    /// counters in draw, one drawSetSequenceAndTime call per glyph.
    /// </summary>
    private SpriteAnimeObject m_storage_num = new SpriteAnimeObject();
    private SpriteAnimeObject m_title = new SpriteAnimeObject();
    private SpriteAnimeObject m_title_sort = new SpriteAnimeObject();
    /// <summary>
    /// Opens the sort and filter menu through m_mode2 7. It is disabled and darkened while a bulk
    /// mode is active and restored when that mode ends.
    /// </summary>
    private IResTouchButton m_botton_sort = new IResTouchButton();
    /// <summary>
    /// Buttons 1 to 3 live at x 385, 485 and 585 and are only usable in the LIST call type. In
    /// browse mode 1 starts bulk sale, 2 asks to release every lock and 3 starts bulk lock; inside
    /// a bulk mode 2 confirms and 3 cancels.
    /// </summary>
    private IResTouchButton m_botton_1 = null;
    private IResTouchButton m_botton_2 = null;
    private IResTouchButton m_botton_3 = null;
    /// <summary>
    /// Cycles the suicide mark display mode through m_mode2 8; create leaves it active only for the
    /// FORCE call type opened with the quest flag.
    /// </summary>
    private IResTouchButton m_botton_4 = null;
    /// <summary>終了系</summary>
    public bool m_isEnd = false;
    /// <summary>
    /// When true, the end of the detail object handled in mode 10 also sets m_isEnd, so the list
    /// closes only after the detail view has finished.
    /// </summary>
    public bool m_idEndWait = false;
    /// <summary>マネジメント系</summary>
    private MenuScene m_manager;
    private CallMain m_main;
    private CallMain m_draw;
    /// <summary>サブ機能系</summary>
    public int m_mode = 0;
    /// <summary>
    /// Action picked by the last button press and run only when m_push_anim has finished: 1 enter a
    /// bulk mode, 3 ask to release all locks, 4 open bulk sale confirmation, 5 leave a bulk mode, 6
    /// ask to lock the selection, 7 open sort menu, 8 cycle suicide display.
    /// </summary>
    private int m_mode2 = 0;
    /// <summary>
    /// Receives the server item id of the chosen card from Call, or the string "0" from Call2 when
    /// the remove button is chosen.
    /// </summary>
    public CharaList2.Callback m_callId = null;
    public DetaileObject3 m_detaileObj = null;
    private SortMenuObject2 m_sortMenu = null;
    private BlockSale2 m_blockSale2 = null;
    public BlockSale2_overlap m_blockSale2_overlap = null;
    public DetaileTest3 m_dataileObject = null;
    public DetaileTest3_ID m_dataileObject_id = null;
    /// <summary>基本選択値</summary>
    private int m_listSelectNoNow = 0;
    /// <summary>編成情報</summary>
    private int m_force_offset = -1;
    private int m_force_index = 0;
    /// <summary>
    /// Cards already placed in a formation get setDim(!m_selectable) in pageReset, which overrides
    /// any earlier dim decision for that thumbnail.
    /// </summary>
    private bool m_selectable = false;
    /// <summary>ソート番号</summary>
    private byte m_sortNo = 0;
    /// <summary>呼び出し種別</summary>
    private int m_startWork = 0;
    private int m_startWork_save = 0;
    /// <summary>リスト情報</summary>
    private List<CharaObject> m_charaList = new List<CharaObject>();
    private List<string> m_itemIdlist = new List<string>();
    /// <summary>
    /// 1 while bulk sale selection is active; m_mult_sell_list then holds the server item ids of
    /// the chosen cards, with no duplicates because fonc_list_main toggles them.
    /// </summary>
    public byte m_mult_sell_flag = 0;
    private List<string> m_mult_sell_list = new List<string>();
    /// <summary>
    /// 0 when not locking in bulk, 1 while choosing cards, and 2 after the lock change was applied
    /// in mode 41 until the OK dialog of setCautionSingleLock resets it.
    /// </summary>
    public byte m_mult_lock_flag = 0;
    private List<string> m_mult_lock_list = new List<string>();
    /// <summary>フラッシュ演出情報</summary>
    private byte m_flash = 0;
    private float m_flash_alpha = 0.0f;
    private float m_flash_alpha_add = 0.1f;
    /// <summary>
    /// Set when the user confirms releasing every lock and cleared when mode 41 applies the release
    /// or the lock request fails; while true createLockThread sends every locked card with flag 0.
    /// </summary>
    private bool m_all_lock_release = false;
    /// <summary>
    /// Chooses the message setCautionSingleLock shows in mode 42: 1 for newly locked, 0 for
    /// released.
    /// </summary>
    private byte m_lock_msg = 0;
    /// <summary>メインオブジェクト情報</summary>
    private byte m_detaile_flag = 0;
    /// <summary>
    /// Warning animation that listMain creates while the bulk sale selection contains a card of
    /// rarity 5 or more and clears otherwise; draw shows it when present.
    /// </summary>
    private SpriteAnimeObject m_rare_anim = null;
    /// <summary>
    /// Every owned card with a non-zero id, built once in create. Sales remove cards from it, and
    /// SortManager always derives m_charaList from it.
    /// </summary>
    protected List<CharaObject> m_charaListBase = new List<CharaObject>();
    /// <summary>
    /// While non-null, main does nothing else each frame except wait for it to end, then runs the
    /// action in m_mode2. draw updates and draws it, which is what advances it to its end.
    /// </summary>
    private SpriteAnimeObject m_push_anim = new SpriteAnimeObject();
    /// <summary>クエスト用表示フラグ</summary>
    bool m_suicide_flag = false;
    /// <summary>
    /// 帰還可能性を報告する
    /// </summary>
    /// <returns></returns>
    public bool isListEnd()
    {
        if (m_detaileObj != null)
            return false;
        if (m_sortMenu != null)
            return false;
        if (m_blockSale2 != null)
            return false;
        if (m_mult_lock_flag == 1)
            return false;
        if (m_mult_sell_flag == 1)
            return false;

        return true;
    }
    /// <summary>
    /// 一括売却モード
    /// </summary>
    /// <returns></returns>
    public bool isAllSelectMode()
    {
        if (m_mult_sell_flag == 1)
            return true;

        return false;
    }
    /// <summary>
    /// 編集と関係ないフラグ取得
    /// </summary>
    /// <returns></returns>
    public bool isNoChange()
    {
        if (m_mult_sell_flag == 1 || m_mult_lock_flag == 1 || m_mode == 5)
            return true;

        return false;
    }
    #region "構造"
    /// <summary>
    /// 基盤
    /// </summary>
    /// <param name="manager">メニューシーン</param>
    /// <param name="calltype">呼び出し種別</param>
    /// <param name="itemIdlist">アイテムIDリスト</param>
    /// <returns></returns>
    public static CharaList2 create(MenuScene manager, int calltype, List<string> itemIdlist = null, int force_offset = -1, int force_index = 0, byte sub_seat_attach = 0, bool suicide_flag = false)
    {
        CharaList2 result = new CharaList2();
        result.m_manager = manager;
        result.m_startWork = calltype;
        result.m_startWork_save = calltype;
        result.m_itemIdlist = itemIdlist;
        result.m_force_offset = force_offset;
        result.m_force_index = force_index;
        result.m_sub_seat_attach = sub_seat_attach;
        result.m_suicide_flag = suicide_flag;

        // Call type 6 (OPERATOR) keeps only cards whose character id appears in the m_charaid
        // lists of DataBaseOperator entries 1 to InfoNum() - 1; entry 0 is never read because the
        // loop reads arai + 1. With InfoNum() = 4, entries 1, 2 and 3 are collected. Zero ids are
        // skipped.
        if (calltype == 6)
        {
            List<int> go = new List<int>();
            for (int arai = 0; arai < DataBaseOperator.InfoNum() - 1; arai++)
            {
                for (int i = 0; i < DataBaseOperator.getInfo(arai + 1).m_charaid.Count; i++)
                {
                    if (DataBaseOperator.getInfo(arai + 1).m_charaid[i] == 0) continue;
                    go.Add(DataBaseOperator.getInfo(arai + 1).m_charaid[i]);
                }
            }

            // Each owned card is searched linearly in the collected ids, so the cost grows with
            // cards times operator ids; cards with id 0 are skipped before the search.
            for (int i = 0; i < GlobalDatas.m_userdata.m_chars.Count; i++)
            {
                if (GlobalDatas.m_userdata.m_chars[i].id == 0) continue;
                bool found_bult = false;
                for (int a = 0; a < go.Count; a++)
                {
                    if (go[a] == GlobalDatas.m_userdata.m_chars[i].id)
                    {
                        found_bult = true;
                        break;
                    }
                }
                if (found_bult == false) continue;

                CharaObject co = CharaObject.createObject(GlobalDatas.m_userdata.m_chars[i].item_id);

                result.m_charaListBase.Add(co);
            }
        }
        else
        {
            // Every other call type takes all cards with a non-zero id. In quest context each card
            // also gets the type of its suicide point as a byte, and cards without a point keep
            // their existing value.
            for (int i = 0; i < GlobalDatas.m_userdata.m_chars.Count; i++)
            {
                if (GlobalDatas.m_userdata.m_chars[i].id == 0) continue;
                CharaObject co = CharaObject.createObject(GlobalDatas.m_userdata.m_chars[i].item_id);
                if (result.m_suicide_flag == true)
                {
                    QuestSuicidePoint sp = QuestDetailsObject.searchSuicidePoint(co.getID());
                    if (sp != null)
                        co.m_suicide_point = (byte)sp.type;
                }
                result.m_charaListBase.Add(co);
            }
        }

        // ソート状態をローカルから入れておく
        result.m_sortNo = ((result.m_suicide_flag == false) ? LocalSaveData.charaListSortNo : LocalSaveData.m_quest_charaListSortNo);
        if (result.m_sortNo < 0)
        {
            result.m_sortNo = 0;
        }

        // クエスト以外では使えないソートならリセット
        byte temp = LocalSaveData.charaListSortNo;
        if (result.m_suicide_flag == false)
        {
            if (temp == 16 || temp == 17
                || temp == 18 || temp == 19)
            {
                result.m_sortNo = 0;
                LocalSaveData.charaListSortNo = 0;
            }
        }

        // シリーズ指定の初期化
        result.m_seriesNo = 0;
        result.m_seriesName = null;

        // SortManager calls pageReset, so the thumbnails exist before the frame is configured
        // below; m_listFrame already exists from its field initializer, and the HeightMax set here
        // is computed again below with the same formula.
        result.SortManager();

        // Each button gets its own animation object loaded from the same file, with the touched
        // and untouched sequence set equal, so pressing changes no frame and the press feedback
        // comes from m_push_anim in main instead.
        SpriteAnimeObject fonc = new SpriteAnimeObject();
        fonc.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
        fonc.ChangeSeq(56);
        result.m_botton_1 = new IResTouchButton();
        result.m_botton_1.Width = 90;
        result.m_botton_1.Height = 40;
        result.m_botton_1.setSpriteAnime(fonc, 0, 0);
        result.m_botton_1.noTouchIndex = 56;
        result.m_botton_1.onTouchIndex = 56;
        result.m_botton_1.Pos = new Vector3(385, 390, 0);
        result.m_botton_1.m_touchSe = 1;

        SpriteAnimeObject trade = new SpriteAnimeObject();
        trade.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
        trade.ChangeSeq(55);
        result.m_botton_2 = new IResTouchButton();
        result.m_botton_2.Width = 90;
        result.m_botton_2.Height = 40;
        result.m_botton_2.setSpriteAnime(trade, 0, 0);
        result.m_botton_2.noTouchIndex = 55;
        result.m_botton_2.onTouchIndex = 55;
        result.m_botton_2.Pos = new Vector3(485, 390, 0);
        result.m_botton_2.m_touchSe = 1;

        SpriteAnimeObject s_lock = new SpriteAnimeObject();
        s_lock.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
        s_lock.ChangeSeq(54);
        result.m_botton_3 = new IResTouchButton();
        result.m_botton_3.Width = 90;
        result.m_botton_3.Height = 40;
        result.m_botton_3.setSpriteAnime(s_lock, 0, 0);
        result.m_botton_3.noTouchIndex = 54;
        result.m_botton_3.onTouchIndex = 54;
        result.m_botton_3.Pos = new Vector3(585, 390, 0);
        result.m_botton_3.m_touchSe = 1;

        SpriteAnimeObject suischide = new SpriteAnimeObject();
        suischide.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/hensei2.bytes");
        // The button face sequence is offset by the saved suicide display state, which main keeps
        // in 0 to 2 with its modulo, so it shows one of three faces.
        suischide.ChangeSeq((short)(57 + LocalSaveData.m_chara_suicide_state));
        result.m_botton_4 = new IResTouchButton();
        result.m_botton_4.Width = 122;
        result.m_botton_4.Height = 38;
        result.m_botton_4.setSpriteAnime(suischide, 0, 0);
        result.m_botton_4.noTouchIndex = (short)(57 + LocalSaveData.m_chara_suicide_state);
        result.m_botton_4.onTouchIndex = (short)(57 + LocalSaveData.m_chara_suicide_state);
        result.m_botton_4.Pos = new Vector3(550, 390, 0);
        result.m_botton_4.m_touchSe = 1;

        // ソートボタンを追加させる
        SpriteAnimeObject soar = new SpriteAnimeObject();
        soar.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2plus.bytes");
        soar.ChangeSeq(9);
        result.m_botton_sort = new IResTouchButton();
        result.m_botton_sort.Width = 90;
        result.m_botton_sort.Height = 40;
        result.m_botton_sort.setSpriteAnime(soar, 0, 0);
        result.m_botton_sort.noTouchIndex = 9;
        result.m_botton_sort.onTouchIndex = 9;
        result.m_botton_sort.Pos = new Vector3(45, 390, 0);
        result.m_botton_sort.m_touchSe = 1;
        result.m_title_sort = new SpriteAnimeObject();
        result.m_title_sort.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
        // The label row is the sort number itself, except that numbers at or above m_unit_sort_tag
        // fall back to row 0.
        result.m_title_sort.ChangeSeq(SortMenuObject2.sortType1animNo[(result.m_sortNo >= SortMenuObject2.m_unit_sort_tag) ? 0 : result.m_sortNo, 0]);
        result.m_title_sort.m_pos.Set(140, 380, 0);


        result.m_title = new SpriteAnimeObject();
        result.m_title.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
        result.m_title.ChangeSeq(20);
        result.m_title.m_pos.Set(40, 55, 0);
        result.m_storage_num = new SpriteAnimeObject();
        result.m_storage_num.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");

        //row_num:入る最大行数
        int row_num;
        // Row count is the thumbnail count divided by 8 rounded up: 21 thumbnails give 21 / 8 = 2
        // plus 1 for the remainder, 3 rows; 16 give exactly 2.
        row_num = ((result.m_thumbnailObj.Count % 8 == 0) ? ((result.m_thumbnailObj.Count / 8)) : ((result.m_thumbnailObj.Count / 8) + 1));
        result.m_listFrame.addObject(new IResCallBackObject(result.listMain, result.listDraw));
        result.m_listFrame.m_pos = new IRes.Math.Vector3(30 + result.m_anim_offset.x, 100 + result.m_anim_offset.y, result.m_pos.z);
        result.m_listFrame.WidthMax = 650;
        // Scrollable height is rows times 75 plus 5.5 for each gap, matching the 80.5 pitch of
        // pageReset, but never below 316.5: 3 rows give 225 + 11 = 236, so 316.5 is used; 5 rows
        // give 375 + 22 = 397.
        result.m_listFrame.HeightMax = (row_num * 75 + (row_num - 1) * 5.5f > 316.5f ? row_num * 75 + (row_num - 1) * 5.5f : 316.5f);
        result.m_listFrame.Width = 650;
        result.m_listFrame.Height = 270;
        result.m_listFrame.drawScrollBerWidth = false;
        result.m_listFrame.drawScrollBerHeight = true;
        result.m_listFrame.m_frameColor = new Color(0.5f, 0.5f, 0.5f, 0);

        // Outside the LIST call type buttons 1 to 3 are made inactive and fully transparent, so
        // they are neither drawn visibly nor meant to react.
        if (result.m_startWork != 1)
        {
            result.m_botton_1.m_active = false;
            result.m_botton_1.m_object.color = new SpriteAnimetion.Color(0, 0, 0, 0);
            result.m_botton_2.m_active = false;
            result.m_botton_2.m_object.color = new SpriteAnimetion.Color(0, 0, 0, 0);
            result.m_botton_3.m_active = false;
            result.m_botton_3.m_object.color = new SpriteAnimetion.Color(0, 0, 0, 0);
        }

        // Button 4 stays usable only for the FORCE call type opened in quest context; every other
        // combination hides it the same way.
        if (result.m_startWork != 0 || result.m_suicide_flag == false)
        {
            result.m_botton_4.m_active = false;
            result.m_botton_4.m_object.color = new SpriteAnimetion.Color(0, 0, 0, 0);
        }

        return result;
    }
    /// <summary>
    /// View管理
    /// </summary>
    /// <param name="scroll">スクロール位置をリセットするか</param>
    public void SortManager(bool scroll = false)
    {
        // Without a series the display list becomes the base list object itself, so the sorts
        // below reorder m_charaListBase in place.
        if (m_seriesNo == 0)
        {
            m_charaList = m_charaListBase;
        }
        else
        {
            // A series works on a copy; iterating from the end keeps the indices of unvisited
            // entries valid while cards of other series are removed.
            m_charaList = new List<CharaObject>(m_charaListBase);
            for (int i = m_charaList.Count - 1; i >= 0; i--)
            {
                if (DataBaseChara.searchIDInfo(m_charaList[i].getID()).series != m_seriesNo)
                {
                    m_charaList.Remove(m_charaList[i]);
                }
            }
        }
        // An empty list skips sorting but still rebuilds the thumbnails, so the grid shows only
        // blank slots and, in FORCE mode, the remove button.
        if (m_charaList.Count == 0)
        {
            //メニュー表示リセットルーチン
            this.pageReset();
            if (scroll)
                m_listFrame.m_scroll = new IRes.Math.Vector3(0, 0, 0);

            return;
        }
        // Sort numbers come in pairs per key: even numbers pass 1 and odd numbers pass 0 to the
        // same sort. Numbers without a case here, such as 12, 13, 16 and 17, leave the key order
        // unchanged before the two sorts below.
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
            case 18:
                SortObject.SortSuicidePoint(m_charaList, 1);
                break;
            case 19:
                SortObject.SortSuicidePoint(m_charaList, 0);
                break;
        }

        // These two sorts follow the chosen key on every call; SortForce is also told whether the
        // list was opened outside the FORCE call type.
        SortObject.SortIchioshi(m_charaList, 0);
        SortObject.SortForce(m_charaList, 0, (m_startWork != 0));

        //メニュー表示リセットルーチン
        this.pageReset();
        if (scroll == true)
            m_listFrame.m_scroll = new IRes.Math.Vector3(0, 0, 0);
    }
    /// <summary>
    /// View管理
    /// </summary>
    /// <param name="scroll">スクロール位置をリセットするか</param>
    public void FilterManager(bool scroll = false)
    {
        // An empty list is not passed to the filter; only the thumbnails and, when asked, the
        // scroll position are reset.
        if (m_charaList.Count == 0)
        {
            //メニュー表示リセットルーチン
            this.pageReset();
            if (scroll == true)
                m_listFrame.m_scroll = new IRes.Math.Vector3(0, 0, 0);

            return;
        }
        m_charaList = FilterObject.Filter(m_charaList, m_filter);
        //メニュー表示リセットルーチン
        this.pageReset();
        if (scroll == true)
            m_listFrame.m_scroll = new IRes.Math.Vector3(0, 0, 0);
    }
    /// <summary>
    /// サムネイル管理
    /// </summary>
    public void pageReset()
    {
        m_thumbnailObj.Clear();

        ThumbnailObject.setAnimetionTime();
        MachineParameter[] f_machineprm = null;
        // When picking for a formation, parameters for all seven slots 0 to 6 of the target
        // formation are built once, so the target slot's sub skills can be updated with them
        // below.
        if (m_force_offset != -1)
        {
            f_machineprm = new MachineParameter[7];

            for (int m = 0; m < 7; m++)
            {
                f_machineprm[m] = MachineParameter.createObject(m, m_force_offset);
            }
        }
        // Built lazily from the target slot at most once per rebuild and only when a card reaches
        // the wake comparison, so the same values are used for every card.
        MachineParameter machine_mem = null;
        int storage_num = GlobalDatas.m_userdata.m_char_storage;
        // The loop runs over storage capacity, not over cards: with capacity 100 and 37 cards
        // there are 37 card thumbnails and 63 blank slots with inactive buttons, and with a series
        // restriction the blanks are left out.
        for (int i = 0; i < storage_num; i++)
        {
            ThumbnailObject o = new ThumbnailObject();
            // Any slot past the last card becomes a blank placeholder with its button disabled.
            if (m_charaList.Count == 0 || i >= m_charaList.Count)
            {
                if (m_seriesNo != 0) continue;
                o = ThumbnailObject.createObject(GameParameter.createCharaThumbnailPath(0, false), false, 0);
                o.setImageSize(75, 75);
                // Slots are laid out in columns of i % 8 and rows of i / 8 at an 80.5 pixel pitch:
                // slot 19 lands in column 3 at x 241.5 and row 2 at y 161, before the offsets are
                // added.
                o.m_pos = new Vector3(0 + m_pos.x + m_anim_offset.x + (80.5f * (i % 8)), 0 + m_pos.y + m_anim_offset.y + (80.5f * (i / 8)), m_pos.z);
                o.m_button.m_active = false;
            }
            else
            {
                o = ThumbnailObject.createObject(GameParameter.createCharaThumbnailPath(m_charaList[i].getID(), false), false, 0);
                o.m_pos = new Vector3(0 + m_pos.x + m_anim_offset.x + (80.5f * (i % 8)), 0 + m_pos.y + m_anim_offset.y + (80.5f * (i / 8)), m_pos.z);
                o.setImageSize(75, 75);
                o.m_button.m_touchSe = 1;
                // The checks below run in order and each setDim can overwrite an earlier one; for
                // example a sub-seat card without a sub ability is dimmed even after passing the
                // wake comparison.
                if (m_force_offset != -1)
                {
                    // The same character already in the target formation is always dimmed first.
                    if (GlobalDatas.m_userdata.forceCheck_chara(m_charaList[i].getID(), m_force_offset, m_force_index))
                    {
                        o.setDim(true);
                    }
                    else if (GlobalDatas.m_userdata.m_force[m_force_offset][m_force_index].UnitNumber != "0")
                    {
                        if (machine_mem == null)
                        {
                            machine_mem = MachineParameter.createObject(m_force_index, m_force_offset);
                            if (f_machineprm != null)
                                machine_mem.updateSubSkill(f_machineprm);
                        }
                        if (m_sub_seat_attach != 0)
                        {
                            o.setDim(false);
                        }
                        else if (m_charaList[i].getArousal() + machine_mem.getAddChara_Wake() >= machine_mem.m_unit.getNeedWake())
                        {
                            o.setDim(false);
                        }
                        else
                        {
                            o.setDim(true);
                        }
                    }
                    else
                    {
                        if (m_force_index == 6)
                        {
                            if (GlobalDatas.m_userdata.m_force[m_force_offset][6].UnitNumber != "0")
                            {
                                o.setDim(false);
                            }
                            else
                            {
                                o.setDim(true);
                            }
                        }
                    }

                    // A card with item status 1 is dimmed when picking for a formation, whatever
                    // the earlier checks decided.
                    if (GameParameter.isItemStatus(1, m_charaList[i].getSeverItemID()))
                    {
                        o.setDim(true);
                    }

                    // Sub seats require a sub ability whose type passes isCheckSubSkillType with
                    // the seat value; ordinary slots instead dim any card whose cost is zero or
                    // negative.
                    if (m_sub_seat_attach != 0)
                    {
                        if (m_charaList[i].getSubAbility() == 0)
                        {
                            o.setDim(true);
                        }
                        else if (m_sub_seat_attach == 1)
                        {
                            if (CharacterSubSkill.isCheckSubSkillType(m_charaList[i].getSubAbility(), 1) == false)
                            {
                                o.setDim(true);
                            }
                        }
                        else if (m_sub_seat_attach == 2)
                        {
                            if (CharacterSubSkill.isCheckSubSkillType(m_charaList[i].getSubAbility(), 2) == false)
                            {
                                o.setDim(true);
                            }
                        }
                    }
                    else
                    {
                        if (m_charaList[i].getCost() <= 0)
                        {
                            o.setDim(true);
                        }
                    }
                }

                // In the TRADE call type the dim state means the card cannot be traded: rarity 6
                // or more, disposal value 0, a name containing the special word when that word is
                // not empty, or a super limit break; fonc_trade_main refuses dimmed cards.
                if (m_startWork == 5)
                {

                    if (m_charaList[i].getRarity() >= 6 || m_charaList[i].getDisposal() == 0
                        || (SpecialWordDataBase.getWord(0) != string.Empty && m_charaList[i].getName().IndexOf(SpecialWordDataBase.getWord(0)) >= 0))
                    {
                        o.setDim(true);
                    }

                    if (GameParameter.isSuperLimitBreak(m_charaList[i].getRarity(), m_charaList[i].getLevelcap()))
                    {
                        o.setDim(true);
                    }
                }

                // Level and new marks are added to every card thumbnail regardless of call type or
                // mode.
                o.addLvIcon(m_charaList[i].getLevel());

                if (m_charaList[i].getNewFlag() == 1)
                {
                    o.addNewIcon();
                }

                // The OPERATOR call type shows no in-use marks. For the others, a card in a
                // formation gets the in-use icon and its dim state is set from m_selectable alone,
                // replacing earlier decisions; in bulk sale it is dimmed and disabled so it cannot
                // be chosen.
                if (m_startWork != 6)
                {
                    if (GlobalDatas.m_userdata.forceCheck(m_charaList[i].getSeverItemID()) == true)
                    {
                        o.addUseIcon();
                        if (m_mult_sell_flag != 1)
                        {
                            o.setDim(!m_selectable);
                            o.m_button.m_active = true;
                        }
                        else
                        {
                            o.setDim(true);
                            o.m_button.m_active = false;
                        }
                    }

                    // Formations held in GlobalDatas_V3 are marked only outside the FORCE call
                    // type, with the same dim and button rules as above.
                    if (GlobalDatas_V3.m_userdata.forceCheck(m_charaList[i].getSeverItemID()) == true && m_startWork != 0)
                    {
                        o.addUseV3Icon();
                        if (m_mult_sell_flag != 1)
                        {
                            o.setDim(!m_selectable);
                            o.m_button.m_active = true;
                        }
                        else
                        {
                            o.setDim(true);
                            o.m_button.m_active = false;
                        }
                    }
                }

                // Locked cards get the favourite icon and cannot be picked in bulk sale or bulk
                // lock; in TRADE they are only dimmed, which makes fonc_trade_main refuse them.
                if (m_charaList[i].isLock() == true)
                {
                    o.addMyFavoritesIcon();
                    if (m_mult_sell_flag == 1)
                    {
                        o.setDim(true);
                        o.m_button.m_active = false;
                    }
                    if (m_mult_lock_flag == 1)
                    {
                        o.setDim(true);
                        o.m_button.m_active = false;
                    }
                    if (m_startWork == 5)
                    {
                        o.setDim(true);
                    }
                }

                if (GlobalDatas.m_userdata.forceLeaderCheck(m_charaList[i].getSeverItemID(), 1) == true)
                {
                    o.addLeaderIcon();
                }

                // Both bulk modes add the selection mark to every card; outside them the mark is
                // set off, so no card looks selected in browse mode.
                if (m_mult_sell_flag == 1 || m_mult_lock_flag == 1)
                {
                    o.addSell();
                }
                if (m_mult_sell_flag == 0 && m_mult_lock_flag == 0)
                {
                    o.setSell(false);
                }

                // The card set as operator cannot be chosen for bulk sale and counts as
                // untradeable in TRADE.
                if (LocalSaveData.isOpratorCheck(m_charaList[i].getSeverItemID()) == true)
                {
                    o.addOperator();

                    if (m_mult_sell_flag == 1)
                    {
                        o.setDim(true);
                        o.m_button.m_active = false;
                    }
                    if (m_startWork == 5)
                    {
                        o.setDim(true);
                    }
                }

                // In bulk sale, cards whose rarity fails checkSaleRarity are disabled, matching
                // the refusal message in fonc_list_main.
                if (m_mult_sell_flag == 1)
                {
                    if (!LocalSaveData.checkSaleRarity(m_charaList[i].getRarity()))
                    {
                        o.setDim(true);
                        o.m_button.m_active = false;
                    }
                }

                // Item status 1 blocks both bulk modes and trade; the status icon is added for any
                // call type.
                if (GameParameter.isItemStatus(1, m_charaList[i].getSeverItemID()))
                {
                    if (m_mult_sell_flag == 1)
                    {
                        o.setDim(true);
                        o.m_button.m_active = false;
                    }
                    if (m_mult_lock_flag == 1)
                    {
                        o.setDim(true);
                        o.m_button.m_active = false;
                    }
                    if (m_startWork == 5)
                    {
                        o.setDim(true);
                    }
                    o.addStatusIcon(GameParameter.getItemStatus(1, m_charaList[i].getSeverItemID()));
                }

                // Unless the saved setting allows it, cards that pass haloCheck cannot be chosen
                // for bulk sale.
                if (m_mult_sell_flag == 1)
                {
                    if (LocalSaveData.m_sale_haro == false)
                    {
                        if (GameParameter.haloCheck(m_charaList[i].getID()))
                        {
                            o.setDim(true);
                            o.m_button.m_active = false;
                        }
                    }
                }

                // The cost check compares this card's cost with the cost of the card currently in
                // the target slot, or the sub costs for a sub seat; the cost-over mark is only
                // added to undimmed cards, so this must stay after all dim decisions above.
                if (m_force_offset != -1)
                {
                    CharaObject co = CharaObject.createObject(GlobalDatas.m_userdata.m_force[m_force_offset][m_force_index].CharNumber);
                    short cost = m_charaList[i].getCost();
                    short com_cost = co.getCost();
                    if (m_sub_seat_attach != 0)
                    {
                        cost = m_charaList[i].getSubCost();
                        com_cost = co.getSubCost();
                    }
                    if (ForceBrigade.ErrorChecker.isCostError(m_force_offset, cost, com_cost) == true && o.getDim() == false)
                    {
                        o.addCostOver();
                        o.setCostOver(true);
                    }
                    else
                    {
                        o.setCostOver(false);
                    }

                    if (m_charaList[i].m_suicide_point != 0)
                    {
                        o.addSuicideIcon(0, m_charaList[i].m_suicide_point);
                    }
                    // Outside quest context the mark mode is always 0, so saved suicide display
                    // settings affect only quest formations.
                    o.SetSuisideMarkSkipMode(m_suicide_flag == false ? 0 : LocalSaveData.m_chara_suicide_state);
                }
            }

            m_thumbnailObj.Add(o);
        }

        //強制外し指示
        if (m_startWork == 0)
        {
            ThumbnailObject o = ThumbnailObject.createObject(GameParameter.createCharaThumbnailPath(2, false), false, 0);
            o.setImageSize(75, 75);
            o.m_button.m_touchSe = 1;
            //編成枠が空なら外しボタンは無効
            if (m_force_index != -1 && m_force_offset != -1)
            {
                if (GlobalDatas.m_userdata.m_force[m_force_offset][m_force_index].CharNumber == "0")
                {
                    o.setDim(true);
                    o.m_button.m_active = false;
                }
            }

            m_thumbnailObj.Insert(0, o);

            for (int i = 0; i < m_thumbnailObj.Count; i++)
            {
                m_thumbnailObj[i].m_pos = new Vector3(0 + m_pos.x + m_anim_offset.x + (80.5f * (i % 8)), 0 + m_pos.y + m_anim_offset.y + (80.5f * (i / 8)), m_pos.z);
            }
        }

        // The scroll height is recomputed from the final count, including the remove button, with
        // the same rounding and 316.5 minimum as create.
        int row_num = ((m_thumbnailObj.Count % 8 == 0) ? (m_thumbnailObj.Count / 8) : (m_thumbnailObj.Count / 8 + 1));

        m_listFrame.HeightMax = (row_num * 75 + (row_num - 1) * 5.5f > 316.5f ? row_num * 75 + (row_num - 1) * 5.5f : 316.5f);
    }
    #endregion
    #region "基幹制御"
    /// <summary>
    /// メイン処理
    /// </summary>
    /// <param name="input">入力系統</param>
    /// <returns></returns>
    public void main(IResInput input)
    {
        //詳細への御返答(詳細クラス系は全部)
        if (m_dataileObject != null)
        {
            if (m_dataileObject.isEnd() == true || m_dataileObject.m_end == true)
                m_dataileObject = null;
            return;
        }
        if (m_dataileObject_id != null)
        {
            if (m_dataileObject_id.isEnd() == true || m_dataileObject_id.m_end == true)
                m_dataileObject_id = null;
            return;
        }
        // A menu flick during bulk selection or the sort menu ends the list outright, without
        // leaving the bulk mode first.
        if (this.isNoChange() == true && MenuScene.m_instance.isFlickMenu() == true)
        {
            m_isEnd = true;
            return;
        }
        // When the bulk sale confirmation closes with end type 0 only the reference is dropped, so
        // bulk sale mode and the current selection stay active. Any other end type drops the sold
        // ids from both lists, leaves bulk sale mode, restores the browse buttons and rebuilds the
        // grid.
        if (m_blockSale2_overlap != null)
        {
            if (m_blockSale2_overlap.isEnd() == true || m_blockSale2_overlap.m_end == true)
            {
                if (m_blockSale2_overlap.obj.m_end_type == 0)
                {
                    //キャンセル処理
                }
                else
                {
                    for (int i = 0; i < m_mult_sell_list.Count; i++)
                    {
                        for (int m = 0; m < m_charaList.Count; m++)
                        {
                            if (m_charaList[m].getSeverItemID() == m_mult_sell_list[i])
                            {
                                m_charaList.RemoveAt(m);
                            }
                        }
                        for (int m = 0; m < m_charaListBase.Count; m++)
                        {
                            if (m_charaListBase[m].getSeverItemID() == m_mult_sell_list[i])
                            {
                                m_charaListBase.RemoveAt(m);
                            }
                        }
                    }
                    m_mult_sell_flag = 0;
                    m_mult_sell_list.Clear();
                    m_botton_sort.m_active = true;
                    m_botton_sort.m_object.color = new SpriteAnimetion.Color(128, 128, 128, 255);
                    m_botton_1.m_active = true;
                    m_botton_1.m_object.color = new SpriteAnimetion.Color(128, 128, 128, 255);
                    m_botton_2.m_active = true;
                    m_botton_2.m_object.ChangeSeq(55);
                    m_botton_2.onTouchIndex = m_botton_2.noTouchIndex = 55;
                    m_botton_2.m_object.color = new SpriteAnimetion.Color(128, 128, 128, 255);
                    m_botton_3.m_active = true;
                    m_botton_3.m_object.ChangeSeq(54);
                    m_botton_3.onTouchIndex = m_botton_3.noTouchIndex = 54;
                    m_botton_3.m_object.color = new SpriteAnimetion.Color(128, 128, 128, 255);
                    // SortManager ends with its own pageReset, so the grid is rebuilt from the
                    // reduced list.
                    pageReset();
                    this.SortManager();
                }
                m_blockSale2_overlap = null;
                return;
            }
        }

        // Input is ignored while the press animation plays; the action in m_mode2 runs on the
        // first frame after it ends and then returns, so nothing else happens in that frame.
        if (m_push_anim != null)
        {
            if (m_push_anim.isEnd() == true)
            {
                m_push_anim = null;
                #region "押下演出制御"
                switch (m_mode2)
                {
                    // Entering a bulk mode: the flags were already set when the button was
                    // pressed, so pageReset now applies the bulk dim rules. Sort and button 1 are
                    // disabled, button 2 becomes a darkened decide button that the end of main
                    // enables once something is selected, and button 3 becomes cancel.
                    case 1:
                        {
                            this.pageReset();
                            m_botton_sort.m_active = false;
                            m_botton_sort.m_object.color = new SpriteAnimetion.Color(64, 64, 64, 255);
                            //売却
                            m_botton_1.m_active = false;
                            m_botton_1.m_object.color = new SpriteAnimetion.Color(128, 128, 128, 0);
                            //決定
                            m_botton_2.m_active = false;
                            m_botton_2.m_object.ChangeSeq(59);
                            m_botton_2.onTouchIndex = m_botton_2.noTouchIndex = 59;
                            m_botton_2.m_object.color = new SpriteAnimetion.Color(64, 64, 64, 255);
                            //キャンセル
                            m_botton_3.m_active = true;
                            m_botton_3.m_object.ChangeSeq(57);
                            m_botton_3.onTouchIndex = m_botton_3.noTouchIndex = 57;
                            m_botton_3.m_object.color = new SpriteAnimetion.Color(128, 128, 128, 255);
                            m_mode2 = 0;
                        }
                        break;
                    //全解除
                    case 3:
                        {
                            IResFontSystem.IResStringData[] ary = {    GameParameter.T("ロック登録カードを全解除しますが\n", 1,Color.white),
                                                                        GameParameter.T("よろしいですか？\n", 1,Color.white)};
                            setCautionLock(ary, 2);
                            m_mode2 = 0;
                        }
                        break;
                    //決定
                    case 4:
                        {
                            this.m_blockSale2_overlap = new BlockSale2_overlap(this.m_manager, 1, m_mult_sell_list);
                            MenuScene.m_instance.addGGeneObject(this.m_blockSale2_overlap);
                        }
                        break;
                    //キャンセル
                    case 5:
                        {
                            this.pageReset();
                            m_botton_sort.m_active = true;
                            m_botton_sort.m_object.color = new SpriteAnimetion.Color(128, 128, 128, 255);
                            //売却
                            m_botton_1.m_active = true;
                            m_botton_1.m_object.color = new SpriteAnimetion.Color(128, 128, 128, 255);
                            //決定
                            m_botton_2.m_active = true;
                            m_botton_2.m_object.ChangeSeq(55);
                            m_botton_2.onTouchIndex = m_botton_2.noTouchIndex = 55;
                            m_botton_2.m_object.color = new SpriteAnimetion.Color(128, 128, 128, 255);
                            //キャンセル
                            m_botton_3.m_active = true;
                            m_botton_3.m_object.ChangeSeq(54);
                            m_botton_3.onTouchIndex = m_botton_3.noTouchIndex = 54;
                            m_botton_3.m_object.color = new SpriteAnimetion.Color(128, 128, 128, 255);
                            m_mode2 = 0;
                        }
                        break;
                    //決定
                    case 6:
                        {
                            IResFontSystem.IResStringData[] ary = {    GameParameter.T("選択したカードをロックしますが\n", 1,Color.white),
                                                                        GameParameter.T("よろしいですか？\n", 1,Color.white)};
                            setCautionLock(ary, 1);
                            m_mode2 = 0;
                        }
                        break;
                    //ソートメニュー
                    case 7:
                        {
                            MenuScene.m_instance.addGGeneObject(new SortMenuObject2_overlap(m_sortNo, m_seriesNo, (no, series, filter) =>
                            {
                                m_sortNo = (byte)no;
                                m_seriesNo = (byte)series;
                                m_filter = (CharaFilterMenu.CharaFilterContent)filter;
                                // Here the label row is taken straight from the new sort number,
                                // without the fallback to 0 that create applies.
                                m_title_sort.ChangeSeq(SortMenuObject2.sortType1animNo[m_sortNo, 0]);

                                if (m_seriesNo != 0)
                                {
                                    string serName = SortMenuObject2.getSeriesName(m_seriesNo);
                                    if (serName != null)
                                    {
                                        m_seriesName = SeriesNameScroll.createSeriesNameScroll(new IRes.Math.Vector3(0, 0, 0), serName);
                                    }
                                    else
                                    {
                                        m_seriesNo = 0;
                                        m_seriesName = null;
                                    }
                                }

                                if (m_suicide_flag == false)
                                {
                                    LocalSaveData.charaListSortNo = m_sortNo;
                                }
                                else
                                {
                                    LocalSaveData.m_quest_charaListSortNo = m_sortNo;
                                }
                                LocalSaveData.save_file();

                                this.SortManager(true);
                                this.FilterManager(true);
                            }, 0, 2, m_suicide_flag, m_filter));
                            m_mode = 0;
                        }
                        break;
                    // Cycles the suicide display state 0, 1, 2, 0 and applies it to the button
                    // face and to every thumbnail at once, without rebuilding the grid.
                    case 8:
                        {
                            LocalSaveData.m_chara_suicide_state++;
                            LocalSaveData.m_chara_suicide_state %= 3;
                            m_botton_4.m_object.ChangeSeq((short)(57 + LocalSaveData.m_chara_suicide_state));
                            for (int i = 0; i < m_thumbnailObj.Count; i++)
                            {
                                m_thumbnailObj[i].SetSuisideMarkSkipMode(LocalSaveData.m_chara_suicide_state);
                            }
                            m_mode2 = 0;
                        }
                        break;
                }
                #endregion
            }
            // Returning here means no list scrolling or taps are processed while the press
            // animation plays.
            return;
        }

        // Idle state: button presses are checked first and each starts a press animation at the
        // button's position and returns; the grid itself is handled through m_listFrame.main
        // further down.
        if (m_mode == 0)
        {
            // In browse mode button 1 wins over 3 and 3 over 2 if several report a touch; the mode
            // flags are set at once but the button faces change only when the animation ends in
            // case 1.
            if (m_mult_sell_flag == 0 && m_mult_lock_flag == 0)
            {
                if (m_botton_1 != null)
                {
                    if (m_botton_1.isTouchUp(input))
                    {
                        m_push_anim = new SpriteAnimeObject();
                        m_push_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
                        m_push_anim.ChangeSeq(1);
                        m_push_anim.m_speed = GameParameter.button_effect_speed;
                        m_push_anim.m_pos.Set(385, 390, 0);
                        m_mode2 = 1;
                        m_mult_sell_flag = 1;
                        m_mult_sell_list.Clear();
                        m_mult_lock_flag = 0;
                        m_mult_lock_list.Clear();
                        return;
                    }
                }
                if (m_botton_3 != null)
                {
                    if (m_botton_3.isTouchUp(input))
                    {
                        m_push_anim = new SpriteAnimeObject();
                        m_push_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
                        m_push_anim.ChangeSeq(1);
                        m_push_anim.m_speed = GameParameter.button_effect_speed;
                        m_push_anim.m_pos.Set(585, 390, 0);
                        m_mode2 = 1;
                        m_mult_sell_flag = 0;
                        m_mult_sell_list.Clear();
                        m_mult_lock_flag = 1;
                        m_mult_lock_list.Clear();
                        return;
                    }
                }
                if (m_botton_2 != null)
                {
                    if (m_botton_2.isTouchUp(input))
                    {
                        m_push_anim = new SpriteAnimeObject();
                        m_push_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
                        m_push_anim.ChangeSeq(1);
                        m_push_anim.m_speed = GameParameter.button_effect_speed;
                        m_push_anim.m_pos.Set(485, 390, 0);
                        // In browse mode button 2 asks to release every lock; the end of main
                        // enables it only when lock_charlist_check reports true.
                        m_mode2 = 3;
                        return;
                    }
                }
            }
            else if (m_mult_sell_flag == 1)
            {
                if (m_botton_2 != null)
                {
                    if (m_botton_2.isTouchUp(input))
                    {
                        m_push_anim = new SpriteAnimeObject();
                        m_push_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
                        m_push_anim.ChangeSeq(1);
                        m_push_anim.m_speed = GameParameter.button_effect_speed;
                        m_push_anim.m_pos.Set(485, 390, 0);
                        m_mode2 = 4;
                        return;
                    }
                }
                if (m_botton_3 != null)
                {
                    // The back key cancels bulk sale like button 3, and clears the selection
                    // before the animation finishes.
                    if (m_botton_3.isTouchUp(input) == true || input.isBackKey() == true)
                    {
                        m_push_anim = new SpriteAnimeObject();
                        m_push_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
                        m_push_anim.ChangeSeq(1);
                        m_push_anim.m_speed = GameParameter.button_effect_speed;
                        m_push_anim.m_pos.Set(585, 390, 0);
                        m_mult_sell_flag = 0;
                        m_mult_sell_list.Clear();
                        m_mode2 = 5;
                        return;
                    }
                }
            }
            else if (m_mult_lock_flag == 1)
            {
                if (m_botton_2 != null)
                {
                    if (m_botton_2.isTouchUp(input))
                    {
                        m_push_anim = new SpriteAnimeObject();
                        m_push_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
                        m_push_anim.ChangeSeq(1);
                        m_push_anim.m_speed = GameParameter.button_effect_speed;
                        m_push_anim.m_pos.Set(485, 390, 0);
                        m_mode2 = 6;
                        return;
                    }
                }
                if (m_botton_3 != null)
                {
                    if (m_botton_3.isTouchUp(input) == true || input.isBackKey() == true)
                    {
                        m_push_anim = new SpriteAnimeObject();
                        m_push_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
                        m_push_anim.ChangeSeq(1);
                        m_push_anim.m_speed = GameParameter.button_effect_speed;
                        m_push_anim.m_pos.Set(585, 390, 0);
                        m_mult_lock_flag = 0;
                        m_mult_lock_list.Clear();
                        m_mode2 = 5;
                        return;
                    }
                }
            }

            // Unlike the other buttons this press does not return, so the list frame still
            // processes input in the same frame.
            if (m_botton_4 != null)
            {
                if (m_botton_4.isTouchUp(input))
                {
                    m_push_anim = new SpriteAnimeObject();
                    m_push_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/hensei2.bytes");
                    m_push_anim.ChangeSeq(60);
                    m_push_anim.m_speed = GameParameter.button_effect_speed;
                    m_push_anim.m_pos.Set(550, 390, 0);
                    m_mode2 = 8;
                }
            }

            // Runs listMain through the frame's callback, which handles taps on thumbnails.
            m_listFrame.main(input);
            if (m_botton_sort != null)
            {
                if (m_botton_sort.isTouchUp(input))
                {
                    m_push_anim = new SpriteAnimeObject();
                    m_push_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
                    m_push_anim.ChangeSeq(1);
                    m_push_anim.m_speed = GameParameter.button_effect_speed;
                    m_push_anim.m_pos.Set(45, 390, 0);
                    m_mode2 = 7;
                }
            }
        }
        else if (m_mode == 5)
        {
            if (m_sortMenu != null)
            {
                m_sortMenu.main(input);
                if (m_sortMenu.isEnd() == true)
                {
                    m_sortMenu = null;
                    m_mode = 0;
                }
                return;
            }
        }
        else if (m_mode == 10)
        {
            if (m_detaileObj != null)
            {
                m_detaileObj.exec(input, false);
                if (MenuScene.m_instance.isFlickMenu() == true)
                {
                    m_detaileObj.exitForcing();
                    MenuScene.m_instance.setFlickFlag(false);
                }
                if (m_detaileObj.endCheck() == true)
                {
                    m_detaileObj = null;
                    m_mode = 0;
                    if (m_idEndWait == true)
                    {
                        m_idEndWait = false;
                        m_isEnd = true;
                    }
                }
            }
        }
        else if (m_mode == 15)
        {
            if (m_blockSale2 != null)
            {
                m_blockSale2.main(input);
                if (m_blockSale2.isEnd() == true)
                {
                    m_blockSale2 = null;
                    m_mode = 0;
                }
            }
        }
        else if (m_mode == 22)
        {
            m_mode = 10;
        }
        else if (m_mode == 24)
        {
            if (m_detaileObj != null)
                m_detaileObj.exitForcing();
            m_mode = 10;
        }
        else if (m_mode == 30)
        {
            //破棄実行前確認
            m_mode = 99;
            connect_Disposel();
        }
        else if (m_mode == 31)
        {
            if (m_mult_sell_flag == 0)
            {
                GlobalDatas.m_userdata.m_capital += m_charaList[m_listSelectNoNow].getDisposalCapital();
                GlobalDatas.m_userdata.m_capital = IRes.Math.Common.CLAMP(999999999, 0, GlobalDatas.m_userdata.m_capital);
                m_charaList[m_listSelectNoNow].setLock(0);
                GlobalDatas.m_userdata.lock_release_char(m_charaList[m_listSelectNoNow].getSeverItemID());
                CharaObject sold = m_charaList[m_listSelectNoNow];
                for (int i = 0; i < m_charaListBase.Count; i++)
                {
                    if (m_charaListBase[i].getSeverItemID() == sold.getSeverItemID())
                    {
                        m_charaListBase.RemoveAt(i);
                    }
                }
                // The save entry and the list entry are removed through the card captured before
                // any removal, so shifted indices do not matter.
                GlobalDatas.m_userdata.m_chars.Remove(sold.getSaveData());
                m_charaList.Remove(sold);
            }
            // SortManager ends with its own pageReset, so the grid reflects the removal after both
            // calls.
            this.pageReset();
            SortManager();
            m_mode = 32;
        }
        else if (m_mode == 32)
        {
            m_mode = 20;
            setCautionSingleCapital();
        }
        else if (m_mode == 40)
        {
            //ロック通信開始
            m_mode = 99;
            connect_Lock();
        }
        else if (m_mode == 41 && (m_all_lock_release || m_mult_lock_flag == 0 || m_flash == 2))
        {
            if (m_all_lock_release)
            {
                // Release-all unlocks every locked card except the one set as operator, which
                // stays locked.
                for (int i = 0; i < GlobalDatas.m_userdata.m_chars.Count; i++)
                {
                    if (GlobalDatas.m_userdata.m_chars[i].lock_flag == 1)
                        if (LocalSaveData.isOpratorCheck(GlobalDatas.m_userdata.m_chars[i].item_id) == false)
                            GlobalDatas.m_userdata.m_chars[i].lock_flag = 0;
                }

                m_all_lock_release = false;
                m_lock_msg = 0;
            }
            else
            {

                // A single change toggles the selected card: locked becomes unlocked and its lock
                // record is released, otherwise it becomes locked, and m_lock_msg picks the
                // matching message.
                if (m_mult_lock_flag == 0)
                {

                    if (m_charaList[m_listSelectNoNow].isLock() == true)
                    {
                        m_charaList[m_listSelectNoNow].setLock(0);
                        GlobalDatas.m_userdata.lock_release_char(m_charaList[m_listSelectNoNow].getSeverItemID());
                        m_lock_msg = 0;
                    }
                    else
                    {
                        m_charaList[m_listSelectNoNow].setLock(1);
                        m_lock_msg = 1;
                    }
                }
                else if (m_flash == 2)
                {

                    for (int i = 0; i < m_mult_lock_list.Count; i++)
                    {
                        for (int m = 0; m < GlobalDatas.m_userdata.m_chars.Count; m++)
                        {
                            if (GlobalDatas.m_userdata.m_chars[m].m_item_id == m_mult_lock_list[i])
                            {
                                GlobalDatas.m_userdata.m_chars[m].lock_flag = 1;
                                break;
                            }
                        }
                    }

                    m_lock_msg = 1;
                }
            }

            // The flash starts fading out and m_mult_lock_flag 2 marks the change as applied. For
            // a single change the alpha is 0, so the next draw already turns the flash off.
            m_flash = 3;

            m_mult_lock_flag = 2;
            m_mult_lock_list.Clear();

            m_botton_sort.m_active = true;
            m_botton_sort.m_object.color = new SpriteAnimetion.Color(128, 128, 128, 255);
            m_botton_1.m_active = true;
            m_botton_1.m_object.color = new SpriteAnimetion.Color(128, 128, 128, 255);
            m_botton_2.m_active = true;
            m_botton_2.m_object.ChangeSeq(55);
            m_botton_2.onTouchIndex = m_botton_2.noTouchIndex = 55;
            m_botton_2.m_object.color = new SpriteAnimetion.Color(128, 128, 128, 255);
            m_botton_3.m_active = true;
            m_botton_3.m_object.ChangeSeq(54);
            m_botton_3.onTouchIndex = m_botton_3.noTouchIndex = 54;
            m_botton_3.m_object.color = new SpriteAnimetion.Color(128, 128, 128, 255);

            // The browse buttons are restored before moving on, so they are usable again once the
            // result dialog closes.
            m_mode = 42;

        }
        else if (m_mode == 42)
        {
            // After mode 41 m_mult_lock_flag is always 2, so this waits until draw has faded the
            // flash out to 0 before showing the result dialog.
            if (m_mult_lock_flag != 2 || m_flash == 0)
            {
                m_mode = 20;
                setCautionSingleLock(m_lock_msg);
            }
        }

        if (m_title != null)
            m_title.Update();
        if (m_title_sort != null)
            m_title_sort.Update();

        // In LIST browse mode button 2 (release all) is enabled only while lock_charlist_check
        // reports true; this runs every frame, so it follows lock changes without a rebuild.
        if (m_startWork == 1 && m_botton_2 != null)
        {
            if (m_mult_sell_flag == 0 && m_mult_lock_flag == 0)
            {
                m_botton_2.m_object.color = new SpriteAnimetion.Color(64, 64, 64, 255);
                m_botton_2.m_active = false;
                if (GlobalDatas.m_userdata.lock_charlist_check() == true)
                {
                    m_botton_2.m_object.color = new SpriteAnimetion.Color(128, 128, 128, 255);
                    m_botton_2.m_active = true;
                }
            }
        }

        // Inside a bulk mode the decide button is enabled only while at least one card is selected
        // in either list.
        if (m_startWork == 1 && m_botton_2 != null)
        {
            if (m_mult_sell_flag == 1 || m_mult_lock_flag == 1)
            {
                if (m_mult_sell_list.Count > 0 || m_mult_lock_list.Count > 0)
                {
                    m_botton_2.m_object.color = new SpriteAnimetion.Color(128, 128, 128, 255);
                    m_botton_2.m_active = true;
                }
                else
                {
                    m_botton_2.m_object.color = new SpriteAnimetion.Color(64, 64, 64, 255);
                    m_botton_2.m_active = false;
                }
            }
        }
        // Thumbnail animations are advanced here on every frame that reaches the end of main,
        // which excludes frames spent waiting for a detail object or a press animation.
        ThumbnailObject.updateAnimetion();
        if (m_seriesNo != 0 && m_seriesName != null)
        {
            m_seriesName.main(input);
        }
    }
    /// <summary>
    /// 描画
    /// </summary>
    /// <returns></returns>
    public void draw()
    {
        m_listFrame.m_pos.set(30 + m_anim_offset.x, 100 + m_anim_offset.y, 0);
        m_listFrame.draw();
        if (m_botton_sort != null)
        {
            m_botton_sort.Pos.Set(45 + m_anim_offset.x, 390, 0);
            m_botton_sort.draw();
        }
        if (m_botton_1 != null)
        {
            m_botton_1.Pos.Set(385 + m_anim_offset.x, 390, 0);
            m_botton_1.draw();
        }
        if (m_botton_2 != null)
        {
            m_botton_2.Pos.Set(485 + m_anim_offset.x, 390, 0);
            m_botton_2.draw();
        }
        if (m_botton_3 != null)
        {
            m_botton_3.Pos.Set(585 + m_anim_offset.x, 390, 0);
            m_botton_3.draw();
        }
        if (m_botton_4 != null)
        {
            m_botton_4.Pos.Set(550 + m_anim_offset.x, 390, 0);
            m_botton_4.draw();
        }
        // Bulk sale shows selected count over ALL_SALE_MAX as three digits each, with each digit
        // added to 9 to pick the glyph: 37 selected gives digits 0, 3 and 7 and sequences 9, 12
        // and 16. A value of 1000 or more would give a first digit above 9.
        if (m_mult_sell_flag == 1)
        {
            m_storage_num.drawSetSequenceAndTime(81, 0, IRes.Math.Matrix44.createTranslate(420 + m_anim_offset.x, 65, 0));
            m_storage_num.drawSetSequenceAndTime(8, 0, IRes.Math.Matrix44.createTranslate(555 + m_anim_offset.x, 65, 0));
            int mult_num = m_mult_sell_list.Count;
            m_storage_num.drawSetSequenceAndTime((short)(mult_num / 100 + 9), 0, IRes.Math.Matrix44.createTranslate(510 + m_anim_offset.x, 65, 0)); mult_num %= 100;
            m_storage_num.drawSetSequenceAndTime((short)(mult_num / 10 + 9), 0, IRes.Math.Matrix44.createTranslate(525 + m_anim_offset.x, 65, 0)); mult_num %= 10;
            m_storage_num.drawSetSequenceAndTime((short)(mult_num + 9), 0, IRes.Math.Matrix44.createTranslate(540 + m_anim_offset.x, 65, 0));
            int mult_num2 = ALL_SALE_MAX;
            m_storage_num.drawSetSequenceAndTime((short)(mult_num2 / 100 + 9), 0, IRes.Math.Matrix44.createTranslate(570 + m_anim_offset.x, 65, 0)); mult_num2 %= 100;
            m_storage_num.drawSetSequenceAndTime((short)(mult_num2 / 10 + 9), 0, IRes.Math.Matrix44.createTranslate(585 + m_anim_offset.x, 65, 0)); mult_num2 %= 10;
            m_storage_num.drawSetSequenceAndTime((short)(mult_num2 + 9), 0, IRes.Math.Matrix44.createTranslate(600 + m_anim_offset.x, 65, 0));
        }
        else
        {
            if (m_storage_num != null)
            {
                m_storage_num.drawSetSequenceAndTime(72, 0, IRes.Math.Matrix44.createTranslate(485 + m_anim_offset.x, 65, 0));
                m_storage_num.drawSetSequenceAndTime(8, 0, IRes.Math.Matrix44.createTranslate(555 + m_anim_offset.x, 65, 0));
                int i_char_num = GlobalDatas.m_userdata.m_chars.Count;
                m_storage_num.drawSetSequenceAndTime((short)(i_char_num / 100 + 9), 0, IRes.Math.Matrix44.createTranslate(510 + m_anim_offset.x, 65, 0)); i_char_num %= 100;
                m_storage_num.drawSetSequenceAndTime((short)(i_char_num / 10 + 9), 0, IRes.Math.Matrix44.createTranslate(525 + m_anim_offset.x, 65, 0)); i_char_num %= 10;
                m_storage_num.drawSetSequenceAndTime((short)(i_char_num + 9), 0, IRes.Math.Matrix44.createTranslate(540 + m_anim_offset.x, 65, 0));
                short i_char_num2 = GlobalDatas.m_userdata.m_char_storage;
                m_storage_num.drawSetSequenceAndTime((short)(i_char_num2 / 100 + 9), 0, IRes.Math.Matrix44.createTranslate(570 + m_anim_offset.x, 65, 0)); i_char_num2 %= 100;
                m_storage_num.drawSetSequenceAndTime((short)(i_char_num2 / 10 + 9), 0, IRes.Math.Matrix44.createTranslate(585 + m_anim_offset.x, 65, 0)); i_char_num2 %= 10;
                m_storage_num.drawSetSequenceAndTime((short)(i_char_num2 + 9), 0, IRes.Math.Matrix44.createTranslate(600 + m_anim_offset.x, 65, 0));
            }
        }
        // Updating the press animation here is what eventually lets main see it as ended and run
        // the pending m_mode2 action.
        if (m_push_anim != null)
        {
            m_push_anim.Update();
            m_push_anim.Draw();
        }
        if (m_title != null)
        {
            m_title.m_pos.Set(40 + m_anim_offset.x, 55, 0);
            m_title.Update();
            m_title.Draw();
        }
        if (m_title_sort != null)
        {
            m_title_sort.m_pos.Set(140 + m_anim_offset.x, 380, 0);
            m_title_sort.Update();
            m_title_sort.Draw();
        }
        if (m_seriesNo != 0 && m_seriesName != null)
        {
            m_seriesName.m_frame.m_pos.set(144 + m_anim_offset.x, 415, 0);
            m_seriesName.draw();
        }
        if (m_rare_anim != null)
        {
            m_rare_anim.Update();
            m_rare_anim.Draw();
        }
        //詳細描画
        if (m_detaileObj != null)
            m_detaileObj.draw(0);
        if (m_blockSale2 != null)
            m_blockSale2.draw();
        if (m_sortMenu != null)
            m_sortMenu.draw();
        // The flash state advances here rather than in main, so its timing follows drawn frames;
        // state 2 holds the alpha at 1 until mode 41 switches it to 3.
        if (m_flash != 0)
        {
            if (m_flash == 1)
            {
                m_flash_alpha += m_flash_alpha_add;
                if(m_flash_alpha > 1)
                {
                    m_flash_alpha = 1;
                    m_flash = 2;
                }
            }
            if (m_flash == 3)
            {
                m_flash_alpha -= m_flash_alpha_add;
                if (m_flash_alpha < 0)
                {
                    m_flash_alpha = 0;
                    m_flash = 0;
                }
            }
            // The flash is a full-screen 720 by 480 sprite drawn with grey colour at the current
            // alpha.
            IRes2DManager.drawSprite(string.Empty, 0, 0, 720, 480, 0, IRes.Math.Matrix44.createTranslate(0, 0, 0),
                                            0.5f, 0.5f, 0.5f, m_flash_alpha, 0, 0, 0, 0);
        }
    }
    #endregion

    #region "タッチ処理"
    /// <summary>
    /// リストボタン押す
    /// </summary>
    /// <returns></returns>
    public bool fonc_list_main()
    {
        // In either bulk mode a tap only toggles selection and never opens details.
        if (m_mult_sell_flag == 1 || m_mult_lock_flag == 1)
        {
            if (m_mult_sell_flag == 1)
            {
                // Cards whose rarity fails checkSaleRarity are refused with a message; the grid
                // already disables them, so this covers taps that still arrive.
                if (LocalSaveData.checkSaleRarity(m_charaList[m_listSelectNoNow].getRarity()) == false)
                {
                    IResFontSystem.IResStringData[] ary = {    GameParameter.T("ＳＲＡＲＥ以上のカードは一括売却できません。", 1,Color.white)
                                                            };
                    CautionObjectOk.createAddObject(delegate()
                    {
                        m_mode = 0;
                        MenuScene.m_instance.m_cautionObject = null;
                    }, ary);
                    return false;
                }

                // Linear search by server item id: a card already chosen is removed and its mark
                // cleared, otherwise it is added.
                bool found = false;
                for (int i = 0; i < m_mult_sell_list.Count; i++)
                {
                    if (m_mult_sell_list[i] == m_charaList[m_listSelectNoNow].getSeverItemID())
                    {
                        found = true;
                        break;
                    }
                }
                if (found == false)
                {
                    // The limit applies only when adding, so removing a card is always allowed;
                    // with a limit of 50 the 51st card is refused.
                    if (m_mult_sell_list.Count >= ALL_SALE_MAX)
                    {
                        IResFontSystem.IResStringData[] ary = {    GameParameter.T("一度に売却できるのは", 1,Color.white),
                                                                GameParameter.T(ALL_SALE_MAX + "件", 1,Color.red),
                                                                GameParameter.T("までです。\n", 1,Color.white)
                        };
                        CautionObjectOk.createAddObject(delegate()
                        {
                            m_mode = 0;
                            MenuScene.m_instance.m_cautionObject = null;
                        }, ary);
                        return false;
                    }
                    // In the LIST call type thumbnail and card indices match, so the same index
                    // marks the thumbnail.
                    m_thumbnailObj[m_listSelectNoNow].setSell(true);
                    m_mult_sell_list.Add(m_charaList[m_listSelectNoNow].getSeverItemID());
                }
                else
                {
                    m_thumbnailObj[m_listSelectNoNow].setSell(false);
                    m_mult_sell_list.Remove(m_charaList[m_listSelectNoNow].getSeverItemID());
                }
            }
            else if (m_mult_lock_flag == 1)
            {
                bool found = false;
                for (int i = 0; i < m_mult_lock_list.Count; i++)
                {
                    if (m_mult_lock_list[i] == m_charaList[m_listSelectNoNow].getSeverItemID())
                    {
                        found = true;
                        break;
                    }
                }
                if (found == false)
                {
                    m_thumbnailObj[m_listSelectNoNow].setSell(true);
                    m_mult_lock_list.Add(m_charaList[m_listSelectNoNow].getSeverItemID());
                }
                else
                {
                    m_thumbnailObj[m_listSelectNoNow].setSell(false);
                    m_mult_lock_list.Remove(m_charaList[m_listSelectNoNow].getSeverItemID());
                }
            }
            return false;
        }

        // The detail view is chosen in priority order: a card with item status 1 gets a view with
        // end buttons only; a card in a formation, one in a V3 formation, a locked or operator
        // card, and finally any other card each get their own button set, and only the last two V3
        // and free cases offer disposal.
        if (GameParameter.isItemStatus(1, m_charaList[m_listSelectNoNow].getSeverItemID()) == true)
        {
            // 状態異常　詳細
            MenuScene.m_instance.addGGeneObject(new DetaileTest3_ID(new Vector3(0, 0, 0),
                                                DetaileObject3.START.SLIDE_RIGHT, DetaileObject3.DATATYPE.INDEX_CHARA,
                                                m_charaList[m_listSelectNoNow].getSeverItemID(),
                                                DetaileObject3.UP_BUTTON.END,
                                                DetaileObject3.CENTER_BUTTON.END));
        }
        else if (GlobalDatas.m_userdata.forceCheck(m_charaList[m_listSelectNoNow].getSeverItemID()) == true)
        {
            //使用中情報に飛ぶ
            m_dataileObject = new DetaileTest3(GlobalDatas.m_userdata.forceSearchMachine(m_charaList[m_listSelectNoNow].getSeverItemID()),
                                    DetaileObject3.START.SLIDE_RIGHT,
                                    DetaileObject3.DATATYPE.MASHINE_CHARA,
                                    (m_charaList[m_listSelectNoNow].isLock() == false ? DetaileObject3.UP_BUTTON.ICHIOSHI_ENTRY : DetaileObject3.UP_BUTTON.ICHIOSHI_RELEASE), DetaileObject3.CENTER_BUTTON.END,
                                    delegate
            {
                //ロック切り替え
                if (m_charaList[m_listSelectNoNow].isLock() == false)
                {
                    IResFontSystem.IResStringData[] ary = {    GameParameter.T("このカードをロックしますが\n", 1,Color.white),
                                                                        GameParameter.T("よろしいですか？\n", 1,Color.white)};
                    object_setCautionLock(ary);
                }
                else if (LocalSaveData.isOpratorCheck(m_charaList[m_listSelectNoNow].getSeverItemID()) == true)
                {
                    IResFontSystem.IResStringData[] ary = {    GameParameter.T("オペレーターに設定されているためロック解除できません。", 1,Color.white)};
                    CautionObjectOk.createAddObject(delegate()
                    {
                        m_mode = 0;
                        MenuScene.m_instance.m_cautionObject = null;
                    }, ary);
                }
                else
                {
                    IResFontSystem.IResStringData[] ary = {    GameParameter.T("このカードのロックを解除しますが\n", 1,Color.white),
                                                                        GameParameter.T("よろしいですか？\n", 1,Color.white)};
                    object_setCautionLock(ary);
                }
            }, null, null);
            MenuScene.m_instance.addGGeneObject(m_dataileObject);
        }
        else if (GlobalDatas_V3.m_userdata.forceCheck(m_charaList[m_listSelectNoNow].getSeverItemID()) == true)
        {
            //使用中情報に飛ぶ
            m_dataileObject_id = new DetaileTest3_ID(new Vector3(0, 0, 0),
                                                DetaileObject3.START.SLIDE_RIGHT, DetaileObject3.DATATYPE.INDEX_CHARA,
                                                m_charaList[m_listSelectNoNow].getSeverItemID(),
                                                (m_charaList[m_listSelectNoNow].isLock() == false ? DetaileObject3.UP_BUTTON.ICHIOSHI_ENTRY : DetaileObject3.UP_BUTTON.ICHIOSHI_RELEASE), DetaileObject3.CENTER_BUTTON.DISPOSAL,
                                delegate
            {
                //ロック切り替え
                if (m_charaList[m_listSelectNoNow].isLock() == false)
                {
                    IResFontSystem.IResStringData[] ary = {    GameParameter.T("このカードをロックしますが\n", 1,Color.white),
                                                                        GameParameter.T("よろしいですか？\n", 1,Color.white)};
                    object_setCautionLock(ary);
                }
                else if (LocalSaveData.isOpratorCheck(m_charaList[m_listSelectNoNow].getSeverItemID()) == true)
                {
                    IResFontSystem.IResStringData[] ary = {    GameParameter.T("オペレーターに設定されているためロック解除できません。", 1,Color.white)};
                    CautionObjectOk.createAddObject(delegate()
                    {
                        m_mode = 0;
                        MenuScene.m_instance.m_cautionObject = null;
                    }, ary);
                }
                else
                {
                    IResFontSystem.IResStringData[] ary = {    GameParameter.T("このカードのロックを解除しますが\n", 1,Color.white),
                                                                        GameParameter.T("よろしいですか？\n", 1,Color.white)};
                    object_setCautionLock(ary);
                }
            });
            MenuScene.m_instance.addGGeneObject(m_dataileObject_id);
        }
        else if (m_charaList[m_listSelectNoNow].isLock() == true || LocalSaveData.isOpratorCheck(m_charaList[m_listSelectNoNow].getSeverItemID()))
        {
            m_dataileObject_id = new DetaileTest3_ID(new Vector3(0, 0, 0),
                                                DetaileObject3.START.SLIDE_RIGHT, DetaileObject3.DATATYPE.INDEX_CHARA,
                                                m_charaList[m_listSelectNoNow].getSeverItemID(),
                                                (m_charaList[m_listSelectNoNow].isLock() == false ? DetaileObject3.UP_BUTTON.ICHIOSHI_ENTRY : DetaileObject3.UP_BUTTON.ICHIOSHI_RELEASE), DetaileObject3.CENTER_BUTTON.END,
                                delegate
            {
                //ロック切り替え
                if (m_charaList[m_listSelectNoNow].isLock() == false)
                {
                    IResFontSystem.IResStringData[] ary = {    GameParameter.T("このカードをロックしますが\n", 1,Color.white),
                                                                        GameParameter.T("よろしいですか？\n", 1,Color.white)};
                    object_setCautionLock(ary);
                }
                else if (LocalSaveData.isOpratorCheck(m_charaList[m_listSelectNoNow].getSeverItemID()) == true)
                {
                    IResFontSystem.IResStringData[] ary = {    GameParameter.T("オペレーターに設定されているためロック解除できません。", 1,Color.white)};
                    CautionObjectOk.createAddObject(delegate()
                    {
                        m_mode = 0;
                        MenuScene.m_instance.m_cautionObject = null;
                    }, ary);
                }
                else
                {
                    IResFontSystem.IResStringData[] ary = {    GameParameter.T("このカードのロックを解除しますが\n", 1,Color.white),
                                                                        GameParameter.T("よろしいですか？\n", 1,Color.white)};
                    object_setCautionLock(ary);
                }
            });
            MenuScene.m_instance.addGGeneObject(m_dataileObject_id);
        }
        else
        {
            m_dataileObject_id = new DetaileTest3_ID(new Vector3(0, 0, 0),
                                                DetaileObject3.START.SLIDE_RIGHT, DetaileObject3.DATATYPE.INDEX_CHARA,
                                                m_charaList[m_listSelectNoNow].getSeverItemID(),
                                                (m_charaList[m_listSelectNoNow].isLock() == false ? DetaileObject3.UP_BUTTON.ICHIOSHI_ENTRY : DetaileObject3.UP_BUTTON.ICHIOSHI_RELEASE), DetaileObject3.CENTER_BUTTON.DISPOSAL,
                                delegate
            {
                //ロック切り替え
                if (m_charaList[m_listSelectNoNow].isLock() == false)
                {
                    IResFontSystem.IResStringData[] ary = {    GameParameter.T("このカードをロックしますが\n", 1,Color.white),
                                                                        GameParameter.T("よろしいですか？\n", 1,Color.white)};
                    object_setCautionLock(ary);
                }
                else if (LocalSaveData.isOpratorCheck(m_charaList[m_listSelectNoNow].getSeverItemID()) == true)
                {
                    IResFontSystem.IResStringData[] ary = {    GameParameter.T("オペレーターに設定されているためロック解除できません。", 1,Color.white)};
                    CautionObjectOk.createAddObject(delegate()
                    {
                        m_mode = 0;
                        MenuScene.m_instance.m_cautionObject = null;
                    }, ary);
                }
                else
                {
                    IResFontSystem.IResStringData[] ary = {    GameParameter.T("このカードのロックを解除しますが\n", 1,Color.white),
                                                                        GameParameter.T("よろしいですか？\n", 1,Color.white)};
                    object_setCautionLock(ary);
                }
            },
            delegate
            {
                if (m_charaList[m_listSelectNoNow].getRarity() >= 3)
                {
                    IResFontSystem.IResStringData[] ary = {    GameParameter.T("※※注意※※", 1,Color.red),
                                                                GameParameter.T("\nRARE以上のカードを選択中です。", 1,Color.red),
                                                                GameParameter.T("\n" + m_charaList[m_listSelectNoNow].getDisposalCapital() + "CAPITALで、売却しますか？", 1,Color.white),
                                                                GameParameter.T("\n" + GlobalDatas.m_userdata.m_capital.ToString(), 1,new Color(0, 1, 1, 1)),
                                                                GameParameter.T("CAPITAL → ", 1,Color.white),
                                                                GameParameter.T(IRes.Math.Common.CLAMP(999999999, 0, GlobalDatas.m_userdata.m_capital + m_charaList[m_listSelectNoNow].getDisposalCapital()).ToString(), 1,Color.red),
                                                                GameParameter.T("CAPITAL", 1,Color.white)};
                    object_setCautionSell(ary);
                }
                else
                {
                    IResFontSystem.IResStringData[] ary = {    GameParameter.T(m_charaList[m_listSelectNoNow].getDisposalCapital() + "CAPITALで、売却しますか？\n", 1,Color.white),
                                                                GameParameter.T(GlobalDatas.m_userdata.m_capital.ToString(), 1,new Color(0, 1, 1, 1)),
                                                                GameParameter.T("CAPITAL → ", 1,Color.white),
                                                                GameParameter.T(IRes.Math.Common.CLAMP(999999999, 0, GlobalDatas.m_userdata.m_capital + m_charaList[m_listSelectNoNow].getDisposalCapital()).ToString(), 1,Color.red),
                                                                GameParameter.T("CAPITAL", 1,Color.white)};
                    object_setCautionSell(ary);
                }
            });
            MenuScene.m_instance.addGGeneObject(m_dataileObject_id);
        }
        return false;
    }
    //編成選択１
    public bool fonc_foce_main_1()
    {
        if (GameParameter.isItemStatus(1, m_charaList[m_listSelectNoNow].getSeverItemID()) == true)
        {
            // 状態異常　詳細
            MenuScene.m_instance.addGGeneObject(new DetaileTest3_ID(new Vector3(0, 0, 0),
                                                DetaileObject3.START.SLIDE_RIGHT, DetaileObject3.DATATYPE.INDEX_CHARA,
                                                m_charaList[m_listSelectNoNow].getSeverItemID(),
                                                DetaileObject3.UP_BUTTON.END,
                                                DetaileObject3.CENTER_BUTTON.END));
        }
        else if (GlobalDatas.m_userdata.forceCheck(m_charaList[m_listSelectNoNow].getSeverItemID()) == true)
        {
            MenuScene.m_instance.addGGeneObject(new DetaileTest3_ID(new Vector3(0, 0, 0),
                                                DetaileObject3.START.SLIDE_RIGHT, DetaileObject3.DATATYPE.INDEX_CHARA,
                                                m_charaList[m_listSelectNoNow].getSeverItemID(),
                                                DetaileObject3.UP_BUTTON.END,
                                                DetaileObject3.CENTER_BUTTON.END));
        }
        else
        {
            if (m_charaList[m_listSelectNoNow].isLock() == true &&
                (m_startWork == 2 || m_startWork == 5))
            {
                MenuScene.m_instance.addGGeneObject(new DetaileTest3_ID(new Vector3(0, 0, 0),
                                                DetaileObject3.START.SLIDE_RIGHT, DetaileObject3.DATATYPE.INDEX_CHARA,
                                                m_charaList[m_listSelectNoNow].getSeverItemID(),
                                                DetaileObject3.UP_BUTTON.END,
                                                DetaileObject3.CENTER_BUTTON.END));
            }
            else
            {
                MenuScene.m_instance.addGGeneObject(new DetaileTest3_ID(new Vector3(0, 0, 0),
                                                DetaileObject3.START.SLIDE_RIGHT, DetaileObject3.DATATYPE.INDEX_CHARA,
                                                m_charaList[m_listSelectNoNow].getSeverItemID(),
                                                DetaileObject3.UP_BUTTON.END, DetaileObject3.CENTER_BUTTON.DECIDE,
                                                null,
                                                delegate
                                                {
                                                    Call();
                                                    MenuScene.m_instance.setFlickFlag(true);
                                                    m_isEnd = true;
                                                }));
            }
        }
        return false;
    }
    //編成選択2
    public bool fonc_foce_main_2()
    {
        if (GlobalDatas.m_userdata.forceCheck(m_charaList[m_listSelectNoNow].getSeverItemID()) == true)
        {
            return true;
        }
        if (m_startWork == 0 && m_thumbnailObj.Count > m_listSelectNoNow + 1 && m_thumbnailObj[m_listSelectNoNow + 1].getDim() == true)
        {
            if (GlobalDatas.m_userdata.forceCheck_chara(m_charaList[m_listSelectNoNow + 1].getID(), m_force_offset, m_force_index) == true)
            {
                IResFontSystem.IResStringData[] ary = {    GameParameter.T("同じキャラクターが、すでに編成されています。", 1,Color.white)
                                                        };
                CautionObjectOk.createAddObject(delegate()
                {
                    m_mode = 0;
                    MenuScene.m_instance.m_cautionObject = null;
                }, ary);
            }
            return true;
        }
        if (m_startWork == 5 && m_thumbnailObj.Count > m_listSelectNoNow && m_thumbnailObj[m_listSelectNoNow].getDim() == true)
        {
            IResFontSystem.IResStringData[] ary = {    GameParameter.T("部隊編成に登録済みのカード\nＵＲＡＲＥ以上のカード\n一部の特別なカード\n超限界突破しているカードはトレード不可となります。", 1,Color.white)
                                                        };
            CautionObjectOk.createAddObject(delegate()
            {
                m_mode = 0;
                MenuScene.m_instance.m_cautionObject = null;
            }, ary);
            return true;
        }
        Call();
        m_isEnd = true;
        return false;
    }
    //トレード選択
    public void fonc_trade_main()
    {
        if (m_thumbnailObj[m_listSelectNoNow].getDim() == true)
        {
            //トレード不可の案内
            if (m_startWork == 5)
            {
                IResFontSystem.IResStringData[] ary = {    GameParameter.T("部隊編成に登録済みのカード\nＵＲＡＲＥ以上のカード\n一部の特別なカード\n超限界突破しているカードはトレード不可となります。", 1,Color.white)
                                                        };
                CautionObjectOk.createAddObject(delegate()
                {
                    m_mode = 0;
                    MenuScene.m_instance.m_cautionObject = null;
                }, ary);
            }
            return;
        }
        Call();
        m_isEnd = true;
    }
    //トレード詳細
    public void fonc_trade_main2()
    {
        if (m_thumbnailObj[m_listSelectNoNow].getDim() == true)
        {
            MenuScene.m_instance.addGGeneObject(new DetaileTest3_ID(new Vector3(0, 0, 0),
                                            DetaileObject3.START.SLIDE_RIGHT, DetaileObject3.DATATYPE.INDEX_CHARA,
                                            m_charaList[m_listSelectNoNow].getSeverItemID(),
                                            DetaileObject3.UP_BUTTON.END,
                                            DetaileObject3.CENTER_BUTTON.END));
        }
        else
        {
            MenuScene.m_instance.addGGeneObject(new DetaileTest3_ID(new Vector3(0, 0, 0),
                                                DetaileObject3.START.SLIDE_RIGHT, DetaileObject3.DATATYPE.INDEX_CHARA,
                                                m_charaList[m_listSelectNoNow].getSeverItemID(),
                                                DetaileObject3.UP_BUTTON.END, DetaileObject3.CENTER_BUTTON.DECIDE,
                                                null,
                                                delegate
                                                {
                                                    Call();
                                                    MenuScene.m_instance.setFlickFlag(true);
                                                    m_isEnd = true;
                                                }));
        }
    }

    //編成選択
    public void fonc_foce_main()
    {
        if (m_thumbnailObj[m_listSelectNoNow + 1].getDim() == true)
        {
            if (GlobalDatas.m_userdata.forceCheck_chara(m_charaList[m_listSelectNoNow].getID(), m_force_offset, m_force_index) == true)
            {
                IResFontSystem.IResStringData[] ary = {    GameParameter.T("同じキャラクターが、すでに編成されています。", 1,Color.white)
                                                        };
                CautionObjectOk.createAddObject(delegate()
                {
                    m_mode = 0;
                    MenuScene.m_instance.m_cautionObject = null;
                }, ary);
            }
        }
        else
        {
            Call();
            m_isEnd = true;
        }
    }
    //編成詳細
    public void fonc_foce_main2()
    {
        if (m_thumbnailObj[m_listSelectNoNow + 1].getDim() == true || GameParameter.isItemStatus(1, m_charaList[m_listSelectNoNow].getSeverItemID()) == true ||
            GlobalDatas.m_userdata.forceCheck(m_charaList[m_listSelectNoNow].getSeverItemID()) == true)
        {
            MenuScene.m_instance.addGGeneObject(new DetaileTest3_ID(new Vector3(0, 0, 0),
                                            DetaileObject3.START.SLIDE_RIGHT, DetaileObject3.DATATYPE.INDEX_CHARA,
                                            m_charaList[m_listSelectNoNow].getSeverItemID(),
                                            DetaileObject3.UP_BUTTON.END,
                                            DetaileObject3.CENTER_BUTTON.END));
        }
        else
        {
            MenuScene.m_instance.addGGeneObject(new DetaileTest3_ID(new Vector3(0, 0, 0),
                                                DetaileObject3.START.SLIDE_RIGHT, DetaileObject3.DATATYPE.INDEX_CHARA,
                                                m_charaList[m_listSelectNoNow].getSeverItemID(),
                                                DetaileObject3.UP_BUTTON.END, DetaileObject3.CENTER_BUTTON.DECIDE,
                                                null,
                                                delegate
                                                {
                                                    Call();
                                                    MenuScene.m_instance.setFlickFlag(true);
                                                    m_isEnd = true;
                                                }));
        }
    }

    //OP
    public void fonc_operator_main()
    {
        m_dataileObject_id = new DetaileTest3_ID(new Vector3(0, 0, 0),
                                        DetaileObject3.START.SLIDE_RIGHT, DetaileObject3.DATATYPE.INDEX_CHARA,
                                        m_charaList[m_listSelectNoNow].getSeverItemID(),
                                        DetaileObject3.UP_BUTTON.END, DetaileObject3.CENTER_BUTTON.DECIDE,
                                        null,
        delegate
        {
            IResFontSystem.IResStringData[] ary = {    GameParameter.T("※※注意※※", 1,Color.red),
                                                                GameParameter.T("\nオペレーターに設定したカードはロック登録され", 1,Color.red),
                                                                GameParameter.T("\n売却・トレード・強化素材", 1,Color.red),
                                                                GameParameter.T("\nで選択できなくなります。", 1,Color.red),
                                                                GameParameter.T("\nオペレーターに設定しますがよろしいですか？", 1,Color.white)};
            object_setOperatorLock(ary, 1);
        });
        MenuScene.m_instance.addGGeneObject(m_dataileObject_id);
    }
    #endregion
    #region "リスト"
    /// <summary>
    /// リスト時のメイン
    /// </summary>
    /// <param name="input">入力系</param>
    /// <returns></returns>
    public int listMain(IResInput input)
    {
        for (int i = 0; i < m_thumbnailObj.Count; i++)
        {
            //通常ルーチン
            if (m_startWork == 1)
            {
                if (m_thumbnailObj[i].isTouchUp(input))
                {
                    if (i > m_charaList.Count) break;
                    m_listSelectNoNow = i;
                    this.fonc_list_main();
                    break;
                }
            }
            //呼び出し種別ごとのルーチン
            if (m_startWork == (int)CALL.TRADE)
            {
                if (m_thumbnailObj[i].isTouchUp(input))
                {
                    if (i > m_charaList.Count) break;
                    m_listSelectNoNow = i;
                    fonc_trade_main();
                    break;
                }
                else if (m_thumbnailObj[i].isLongTouchUp(input, 20))
                {
                    if (i > m_charaList.Count) break;
                    m_listSelectNoNow = i;
                    fonc_trade_main2();
                    break;
                }
            }
            if (m_startWork == (int)CALL.FORCE)
            {
                if (m_thumbnailObj[i].isTouchUp(input))
                {
                    // Index 0 in the FORCE call type is the remove button: Call2 reports "0" and
                    // the list ends, for a short tap or a long press alike.
                    if (i == 0)
                    {
                        Call2();
                        m_isEnd = true;
                        break;
                    }
                    if (i > m_charaList.Count) break;
                    // The remove button shifts every card one place, so thumbnail i shows card i -
                    // 1.
                    m_listSelectNoNow = i - 1;
                    fonc_foce_main();
                    break;
                }
                else if (m_thumbnailObj[i].isLongTouchUp(input, 20))
                {
                    if (i == 0)
                    {
                        Call2();
                        m_isEnd = true;
                        break;
                    }
                    if (i > m_charaList.Count) break;
                    m_listSelectNoNow = i - 1;
                    fonc_foce_main2();
                    break;
                }
            }
            if (m_startWork == (int)CALL.OPERATOR)
            {
                if (m_thumbnailObj[i].isTouchUp(input))
                {
                    if (i > m_charaList.Count) break;
                    m_listSelectNoNow = i;
                    fonc_operator_main();
                    break;
                }
                else if (m_thumbnailObj[i].isLongTouchUp(input, 20))
                {
                    if (i > m_charaList.Count) break;
                    m_listSelectNoNow = i;
                    fonc_operator_main();
                }
            }
        }

        // Scans only enabled thumbnails that have a card; in bulk sale, any selected card of
        // rarity 5 or more turns on the warning animation, which is created once and kept while
        // the condition holds.
        bool foundRare = false;
        for (int i = 0; i < m_thumbnailObj.Count; i++)
        {
            if (m_thumbnailObj[i].m_button.m_active == false)
                continue;
            if (i >= m_charaList.Count) break;
            if (m_mult_sell_flag == 1)
            {
                for (int m = 0; m < m_mult_sell_list.Count; m++)
                {
                    if (m_mult_sell_list[m] == m_charaList[i].getSeverItemID())
                    {
                        if (m_charaList[i].getRarity() >= 5)
                        {
                            foundRare = true;
                            break;
                        }
                    }
                }
            }
        }
        if (foundRare == true)
        {
            if (m_rare_anim == null)
            {
                m_rare_anim = new SpriteAnimeObject();
                m_rare_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/rare2.bytes");
                m_rare_anim.ChangeSeq(0);
                m_rare_anim.m_pos.Set(0, 0, 0);
            }
        }
        else
        {
            m_rare_anim = null;
        }
        return 0;
    }
    /// <summary>
    /// リストの表示
    /// </summary>
    /// <param name="scroll">スクロール量</param>
    public void listDraw(IRes.Math.Vector3 scroll)
    {
        bool find = true;
        for (int i = 0; i < m_thumbnailObj.Count; i++)
        {
            if (i >= m_thumbnailObj.Count) break;
            if (m_listFrame.drawScope(m_thumbnailObj[i].m_pos.y, m_thumbnailObj[i].m_pos.y + 70) == true)
            {
                find = false;
                m_thumbnailObj[i].draw();
                m_thumbnailObj[i].drawIcon();
            }
            else if (find == false)
            {
                break;
            }
        }
    }

    #endregion

    #region "ロック"
    /// <summary>
    /// Shows the lock result and, on OK, leaves the bulk lock state, returns to idle and re-sorts,
    /// which also rebuilds the marks; flag 1 selects the locked message, anything else the released
    /// one.
    /// </summary>
    public void setCautionSingleLock(byte flag = 0)
    {
        IResFontSystem.IResStringData[] ary = {    GameParameter.T(flag == 1 ? "ロック登録しました。\n" : "ロック登録を解除しました。\n", 1,Color.white)
        };
        CautionObjectOk.createAddObject(delegate()
        {
            m_mult_lock_flag = 0;
            m_mode = 0;
            SortManager();
            MenuScene.m_instance.m_cautionObject = null;
        }, ary);
    }
    /// <summary>
    /// Yes/No dialog for lock changes started from the bulk buttons. or_lock 1 locks, with the
    /// flash only when bulk lock is active; any other value releases every lock and always flashes.
    /// Both start the request through mode 40.
    /// </summary>
    public void setCautionLock(IResFontSystem.IResStringData[] message, byte or_lock)
    {
        CautionObjectYesNo.createAddObject(
        delegate()
        {
            if (or_lock == 1)
            {
                m_mode = 40;
                if (m_mult_lock_flag == 1)
                    m_flash = 1;
            }
            else
            {
                m_all_lock_release = true;
                m_mode = 40;
                m_flash = 1;
            }
            MenuScene.m_instance.m_cautionObject = null;
        }, delegate()
        {
            // No after release-all returns to idle; otherwise a single change returns to the
            // detail state through mode 22 and a bulk lock stays in selection at mode 0.
            if (or_lock == 2)
            {
                m_mode = 0;
            }
            else
            {
                if (m_mult_lock_flag == 0)
                    m_mode = 22;
                else
                    m_mode = 0;
            }
            MenuScene.m_instance.m_cautionObject = null;
        }, message);
    }

    /// <summary>
    /// 選択結果の御返答コール設定
    /// </summary>
    /// <param name="call"></param>
    public void setCallBack(CharaList2.Callback call)
    {
        m_callId = call;
    }
    /// <summary>
    /// 回答
    /// </summary>
    public void Call()
    {
        if (m_callId != null)
        {
            m_callId(m_charaList[m_listSelectNoNow].getSeverItemID());
        }
    }
    /// <summary>
    /// 回答2号
    /// </summary>
    public void Call2()
    {
        if (m_callId != null)
        {
            m_callId("0");
        }
    }
    /// <summary>
    /// 破棄時の通信開始
    /// </summary>
    private void connect_Disposel()
    {
        List<NetworkThreadObject> threadLists = new List<NetworkThreadObject>();
        threadLists.Add(LocalSaveData.createGetTicketThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_CHARALIST, delegate() { m_mode = 10; }, false));
        threadLists.Add(this.createDisposelThread(NetworkSetting.IS_DUMMY_CONNECT_CHARALIST));

        m_manager.connectStart(threadLists.ToArray());
    }
    /// <summary>
    /// 破棄時の通信スレッド作成
    /// </summary>
    /// <param name="dummy"></param>
    /// <returns></returns>
    private NetworkThreadObject createDisposelThread(bool dummy = true)
    {

        List<string> ids = new List<string>();
        int capital = 0;

        ids.Add(m_charaList[m_listSelectNoNow].getSeverItemID());
        capital = m_charaList[m_listSelectNoNow].getDisposalCapital();

        NetworkThreadObject result = new NetworkThreadObject(
               delegate()
               {
                   return new PrilaLio.GameConnectProt.disposal_character_Q() {
                       user_id = (int)GlobalDatas.m_userdata.m_userID,
                       ticket_id = LocalSaveData.getTicketID(),
                       num = (short)ids.Count,
                       disposal_list = ids.ToArray(),
                       capital = capital
                   };
               },
               m_manager.createSuccessCall(
                  delegate(PrilaLio.GameConnect.GssProtocolBase r)
                  {
                      if (r == null) return;
                      PrilaLio.GameConnectProt.disposal_character_R q = (PrilaLio.GameConnectProt.disposal_character_R)r;
                      if (q.success != 1) return;
                      LocalSaveData.deleteTicketID();
                      m_mode = 31;
                  }
                   ),
               m_manager.createErrorCall(
                   delegate()
                   {
                       m_mode = 10;
                   }
                   ),
               dummy
        );
        return result;
    }
    #region "connectLock"
    /// <summary>
    /// Requests a ticket and then the lock change built by createLockThread; a failure in the
    /// ticket step returns the list to the detail state.
    /// </summary>
    public void connect_Lock()
    {
        List<NetworkThreadObject> threadLists = new List<NetworkThreadObject>();
        threadLists.Add(LocalSaveData.createGetTicketThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_CHARALIST, delegate() { m_mode = 10; }, false));
        threadLists.Add(this.createLockThread(NetworkSetting.IS_DUMMY_CONNECT_CHARALIST));

        m_manager.connectStart(threadLists.ToArray());
    }
    /// <summary>
    /// Builds the lock request as three parallel arrays of equal length: server item ids, card ids
    /// and new flags. Release-all sends every locked card with 0; bulk lock sends each chosen card;
    /// otherwise only the selected card. Each flag is 1 when the card is currently unlocked and 0
    /// when locked, so it requests a toggle.
    /// </summary>
    private NetworkThreadObject createLockThread(bool dummy = true)
    {

        List<string> itemids = new List<string>();
        List<long> appliids = new List<long>();
        List<byte> lock_flags = new List<byte>();

        if (m_all_lock_release)
        {
            for (int i = 0; i < GlobalDatas.m_userdata.m_chars.Count; i++)
            {
                if (GlobalDatas.m_userdata.m_chars[i].lock_flag == 1)
                {
                    itemids.Add(GlobalDatas.m_userdata.m_chars[i].item_id);
                    appliids.Add(GlobalDatas.m_userdata.m_chars[i].id);
                    lock_flags.Add(0);
                }
            }
        }
        else if (m_mult_lock_flag == 1 && m_mult_lock_list.Count > 0)
        {
            for (int i = 0; i < m_mult_lock_list.Count; i++)
            {
                itemids.Add(m_mult_lock_list[i]);
                CharaObject co = CharaObject.createObject(m_mult_lock_list[i]);
                appliids.Add(co.getID());
                lock_flags.Add(((co.isLock() == false) ? (byte)1 : (byte)0));
            }
        }
        else
        {
            itemids.Add(m_charaList[m_listSelectNoNow].getSeverItemID());
            appliids.Add(m_charaList[m_listSelectNoNow].getID());
            lock_flags.Add(((m_charaList[m_listSelectNoNow].isLock() == false) ? (byte)1 : (byte)0));
        }

        NetworkThreadObject result = new NetworkThreadObject(
               delegate()
               {
                   return new PrilaLio.GameConnectProt.save_character_lock_flag_Q() {
                       user_id = (int)GlobalDatas.m_userdata.m_userID,
                       ticket_id = LocalSaveData.getTicketID(),
                       num = (short)itemids.Count,
                       user_item_id_array = itemids.ToArray(),
                       appli_item_id_array = appliids.ToArray(),
                       flag_array = lock_flags.ToArray()
                   };
               },
               m_manager.createSuccessCall(
                   delegate(PrilaLio.GameConnect.GssProtocolBase r)
                   {
                       if (r == null) return;
                       PrilaLio.GameConnectProt.save_character_lock_flag_R q = (PrilaLio.GameConnectProt.save_character_lock_flag_R)r;
                       if (q.success != 1) return;
                       LocalSaveData.deleteTicketID();
                       m_mode = 41;
                   }
                   ),
               m_manager.createErrorCall(
                   delegate()
                   {
                       // On error a bulk lock returns to selection and starts the flash fade; a
                       // single change returns to the detail state; release-all overrides both
                       // with idle, fades the flash and clears its flag.
                       if (m_mult_lock_flag == 1)
                       {
                           m_mode = 0;
                           m_flash = 3;
                       }
                       else
                       {
                           m_mode = 10;
                       }
                       if (m_all_lock_release)
                       {
                           m_mode = 0;
                           m_flash = 3;
                           m_all_lock_release = false;
                       }
                   }
                   ),
               dummy
        );
        return result;
    }
    #endregion
    #region "詳細ロック"
    /// <summary>
    /// 詳細画面からのロック確認
    /// </summary>
    /// <param name="message"></param>
    public void object_setCautionLock(IResFontSystem.IResStringData[] message)
    {
        CautionObjectYesNo.createAddObject(
        delegate()
        {
            MenuScene.m_instance.m_cautionObject = null;
            object_connect_Lock2();
        }, delegate()
        {
            MenuScene.m_instance.m_cautionObject = null;
        }, message);
    }

    //webと繋げよう
    public void object_connect_Lock2()
    {
        List<NetworkThreadObject> threadLists = new List<NetworkThreadObject>();
        threadLists.Add(LocalSaveData.createGetTicketThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_CHARALIST, delegate() { m_mode = 0; }, false));
        threadLists.Add(this.createLockThread2(NetworkSetting.IS_DUMMY_CONNECT_CHARALIST));

        m_manager.connectStart(threadLists.ToArray());
    }
    /// <summary>
    /// Builds the lock request for a change started in a detail view, with the same three parallel
    /// arrays as createLockThread. On success the local lock is still unchanged, so a card that is
    /// unlocked now yields the locked message; object_lockEntry applies the change when that dialog
    /// is closed.
    /// </summary>
    private NetworkThreadObject createLockThread2(bool dummy = true)
    {

        List<string> itemids = new List<string>();
        List<long> appliids = new List<long>();
        List<byte> lock_flags = new List<byte>();

        if (m_all_lock_release)
        {
            for (int i = 0; i < GlobalDatas.m_userdata.m_units.Count; i++)
            {
                if (GlobalDatas.m_userdata.m_units[i].lock_flag == 1)
                {
                    itemids.Add(GlobalDatas.m_userdata.m_units[i].item_id);
                    appliids.Add(GlobalDatas.m_userdata.m_units[i].id);
                    lock_flags.Add(0);
                }
            }
        }
        else if (m_mult_lock_flag == 1 && m_mult_lock_list.Count > 0)
        {
            for (int i = 0; i < m_mult_lock_list.Count; i++)
            {
                itemids.Add(m_mult_lock_list[i]);
                MSObject ms = MSObject.createObject(m_mult_lock_list[i]);
                appliids.Add(ms.getID());
                lock_flags.Add(((ms.isLock() == false) ? (byte)1 : (byte)0));
            }
        }
        else
        {
            itemids.Add(m_charaList[m_listSelectNoNow].getSeverItemID());
            appliids.Add(m_charaList[m_listSelectNoNow].getID());
            lock_flags.Add(((m_charaList[m_listSelectNoNow].isLock() == false) ? (byte)1 : (byte)0));
        }

        NetworkThreadObject result = new NetworkThreadObject(
               delegate()
               {
                   return new PrilaLio.GameConnectProt.save_character_lock_flag_Q() {
                       user_id = (int)GlobalDatas.m_userdata.m_userID,
                       ticket_id = LocalSaveData.getTicketID(),
                       num = (short)itemids.Count,
                       user_item_id_array = itemids.ToArray(),
                       appli_item_id_array = appliids.ToArray(),
                       flag_array = lock_flags.ToArray()
                   };
               },
               m_manager.createSuccessCall(
                   delegate(PrilaLio.GameConnect.GssProtocolBase r)
                   {
                       if (r == null) return;
                       PrilaLio.GameConnectProt.save_character_lock_flag_R q = (PrilaLio.GameConnectProt.save_character_lock_flag_R)r;
                       if (q.success != 1) return;
                       LocalSaveData.deleteTicketID();
                       object_setCautionSingleLock((m_charaList[m_listSelectNoNow].isLock() == false ? (byte)1 : (byte)0));
                   }
                   ),
               m_manager.createErrorCall(
                   delegate()
                   {
                       m_mode = 0;
                   }
                   ),
               dummy, 200, 0, true
        );
        return result;
    }

    /// <summary>
    /// Applies a lock toggle confirmed by the server to the selected card, restores the browse
    /// buttons and re-sorts so the marks and dim states follow.
    /// </summary>
    public void object_lockEntry()
    {
        if (m_charaList[m_listSelectNoNow].isLock() == true)
        {
            m_charaList[m_listSelectNoNow].setLock(0);
            GlobalDatas.m_userdata.lock_release_char(m_charaList[m_listSelectNoNow].getSeverItemID());
            m_lock_msg = 0;
        }
        else
        {
            m_charaList[m_listSelectNoNow].setLock(1);
            m_lock_msg = 1;
        }

        m_botton_sort.m_active = true;
        m_botton_sort.m_object.color = new SpriteAnimetion.Color(128, 128, 128, 255);
        m_botton_1.m_active = true;
        m_botton_1.m_object.color = new SpriteAnimetion.Color(128, 128, 128, 255);
        m_botton_2.m_active = true;
        m_botton_2.m_object.ChangeSeq(55);
        m_botton_2.onTouchIndex = m_botton_2.noTouchIndex = 55;
        m_botton_2.m_object.color = new SpriteAnimetion.Color(128, 128, 128, 255);
        m_botton_3.m_active = true;
        m_botton_3.m_object.ChangeSeq(54);
        m_botton_3.onTouchIndex = m_botton_3.noTouchIndex = 54;
        m_botton_3.m_object.color = new SpriteAnimetion.Color(128, 128, 128, 255);

        SortManager();
    }
    /// <summary>
    /// On OK the open detail view starts its return animation before the lock change is applied
    /// locally by object_lockEntry.
    /// </summary>
    public void object_setCautionSingleLock(byte flag = 0)
    {
        IResFontSystem.IResStringData[] ary = {    GameParameter.T(flag == 1 ? "ロック登録しました。\n" : "ロック登録を解除しました。\n", 1,Color.white)
        };
        CautionObjectOk.createAddObject(delegate()
        {

            MenuScene.m_instance.m_cautionObject = null;

            if (this.m_dataileObject != null)
                m_dataileObject._returnAnimeStartFunc();
            //object2が来たときはこっちに戻る
            if (this.m_dataileObject_id != null)
            {
                this.m_dataileObject_id._returnAnimeStartFunc();
            }

            object_lockEntry();

        }, ary);
    }
    #endregion
    #region "売却"
    /// <summary>
    /// Yes/No dialog for a sale started from a detail view; Yes starts the disposal request, No
    /// only closes the dialog.
    /// </summary>
    public void object_setCautionSell(IResFontSystem.IResStringData[] message, string capital = "")
    {
        CautionObjectYesNo.createAddObject(
        delegate()
        {
            MenuScene.m_instance.m_cautionObject = null;
            //ここからセーブ
            object_connect_Disposel2();
        }, delegate()
        {
            MenuScene.m_instance.m_cautionObject = null;
        }, message);
    }

    //webと繋げよう
    private void object_connect_Disposel2()
    {
        List<NetworkThreadObject> threadLists = new List<NetworkThreadObject>();
        threadLists.Add(LocalSaveData.createGetTicketThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_CHARALIST, delegate() { m_mode = 10; }, false));
        threadLists.Add(this.createDisposelThread2(NetworkSetting.IS_DUMMY_CONNECT_CHARALIST));

        m_manager.connectStart(threadLists.ToArray());
    }
    /// <summary>
    /// 詳細画面からの売却通信スレッド作成
    /// </summary>
    /// <param name="dummy"></param>
    /// <returns></returns>
    private NetworkThreadObject createDisposelThread2(bool dummy = true)
    {

        List<string> ids = new List<string>();
        int capital = 0;

        ids.Add(m_charaList[m_listSelectNoNow].getSeverItemID());
        capital = m_charaList[m_listSelectNoNow].getDisposalCapital();

        NetworkThreadObject result = new NetworkThreadObject(
               delegate()
               {
                   return new PrilaLio.GameConnectProt.disposal_character_Q() {
                       user_id = (int)GlobalDatas.m_userdata.m_userID,
                       ticket_id = LocalSaveData.getTicketID(),
                       num = (short)ids.Count,
                       disposal_list = ids.ToArray(),
                       capital = capital
                   };
               },
               m_manager.createSuccessCall(
                  delegate(PrilaLio.GameConnect.GssProtocolBase r)
                  {
                      if (r == null) return;
                      PrilaLio.GameConnectProt.disposal_character_R q = (PrilaLio.GameConnectProt.disposal_character_R)r;
                      if (q.success != 1) return;
                      LocalSaveData.deleteTicketID();

                      GlobalDatas.m_userdata.m_capital += m_charaList[m_listSelectNoNow].getDisposalCapital();
                      GlobalDatas.m_userdata.m_capital = IRes.Math.Common.CLAMP(999999999, 0, GlobalDatas.m_userdata.m_capital);
                      setCautionSingleCapital();
                  }
                   ),
               m_manager.createErrorCall(
                   delegate()
                   {
                   }
                   ),
               dummy, 200, 0, true
        );
        return result;
    }
    /// <summary>
    /// Removes the sold card: clears its lock, removes the first match from m_charaListBase and its
    /// save entry from m_chars, then re-sorts. m_charaList needs no separate removal because
    /// SortManager rebuilds it from the base list.
    /// </summary>
    public void object_saleEntry()
    {
        CharaObject o = CharaObject.createObject(m_charaList[m_listSelectNoNow].getSeverItemID());
        o.setLock(0);
        GlobalDatas.m_userdata.lock_release_char(o.getSeverItemID());
        for (int i = 0; i < m_charaListBase.Count; i++)
        {
            if (m_charaListBase[i].getSeverItemID() == m_charaList[m_listSelectNoNow].getSeverItemID())
            {
                m_charaListBase.RemoveAt(i);
                break;
            }
        }
        GlobalDatas.m_userdata.m_chars.Remove(o.getSaveData());
        SortManager();
    }
    /// <summary>
    /// Shows the capital already updated by the caller. When a detail view is open, OK also starts
    /// its return animation and removes the card through object_saleEntry.
    /// </summary>
    public void setCautionSingleCapital()
    {
        IResFontSystem.IResStringData[] ary = {    GameParameter.T("売却しました。\n", 1,Color.white),
                                                GameParameter.T(GlobalDatas.m_userdata.m_capital.ToString(), 1,Color.red),
                                                GameParameter.T("CAPITAL", 1,Color.white)
        };
        CautionObjectOk.createAddObject(delegate()
        {

            MenuScene.m_instance.m_cautionObject = null;
            // From mode 32 no detail view is open and mode 31 has removed the card already.
            if (this.m_dataileObject == null && this.m_dataileObject_id == null)
            {
                m_mode = 0;
                return;
            }

            if (this.m_dataileObject != null)
                m_dataileObject._returnAnimeStartFunc();
            //object2が来たときはこっちに戻る
            if (this.m_dataileObject_id != null)
            {
                this.m_dataileObject_id._returnAnimeStartFunc();
            }

            object_saleEntry();
        }, ary);
    }
    #endregion
    #region "オペレーター展開"
    /// <summary>
    /// Yes/No dialog for choosing an operator; Yes starts OperatorSetting and No only closes the
    /// dialog.
    /// </summary>
    public void object_setOperatorLock(IResFontSystem.IResStringData[] message, byte or_lock)
    {
        CautionObjectYesNo.createAddObject(
        delegate()
        {
            MenuScene.m_instance.m_cautionObject = null;
            OperatorSetting();
        }, delegate()
        {
            MenuScene.m_instance.m_cautionObject = null;
        }, message);
    }
    /// <summary>
    /// Requests a ticket and then the operator change; any failure returns the list to idle.
    /// </summary>
    public void OperatorSetting()
    {
        List<NetworkThreadObject> threadLists = new List<NetworkThreadObject>();
        threadLists.Add(LocalSaveData.createGetTicketThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_CHARALIST, delegate() { m_mode = 0; }, false));
        threadLists.Add(this.createLoadOperatorDataThread(NetworkSetting.IS_DUMMY_CONNECT_CHARALIST));

        m_manager.connectStart(threadLists.ToArray());
    }
    /// <summary>
    /// Builds the operator request. The operator id and item id come from the selected card when
    /// the thread is created; any non-null reply deletes the ticket and goes on to
    /// setCautionOperator.
    /// </summary>
    private NetworkThreadObject createLoadOperatorDataThread(bool dummy = true)
    {
        int id = (byte)DataBaseOperator.getOperatorid_IN_charaid(m_charaList[m_listSelectNoNow].getID());
        string itemid = m_charaList[m_listSelectNoNow].getSeverItemID();

        NetworkThreadObject result = new NetworkThreadObject(
              delegate()
              {
                  return new PrilaLio.GameConnectProt.set_operator_id_Q()
                  {
                      user_id = (int)GlobalDatas.m_userdata.m_userID,
                      ticket_id = LocalSaveData.getTicketID(),
                      operator_id = id,
                      operator_item_id = itemid
                  };
              },
              m_manager.createSuccessCall(
                  delegate(PrilaLio.GameConnect.GssProtocolBase r)
                  {
                      if (r == null) return;
                      PrilaLio.GameConnectProt.set_operator_id_R pr = (PrilaLio.GameConnectProt.set_operator_id_R)r;
                      LocalSaveData.deleteTicketID();
                      setCautionOperator();
                  }),
              m_manager.createErrorCall(
                  delegate()
                  {
                      m_mode = 0;
                  }
              ), dummy, 200
           );
        return result;
    }
    /// <summary>
    /// Applies the new operator locally: locks the card, stores the operator id and item id in
    /// local save data, writes the file, and copies both into the user data.
    /// </summary>
    public void object_operatorEntry()
    {
        m_charaList[m_listSelectNoNow].setLock(1);
        LocalSaveData.setOperator((short)DataBaseOperator.getOperatorid_IN_charaid(m_charaList[m_listSelectNoNow].getID()));
        LocalSaveData.operator_itemid = m_charaList[m_listSelectNoNow].getSeverItemID().ToString();
        LocalSaveData.save_file();
        GlobalDatas.m_userdata.m_operator_id = DataBaseOperator.getOperatorid_IN_charaid(m_charaList[m_listSelectNoNow].getID());
        GlobalDatas.m_userdata.m_operator_item_id = m_charaList[m_listSelectNoNow].getSeverItemID();

    }
    /// <summary>
    /// The change is applied before the dialog appears. OK closes the detail view, removes all menu
    /// objects and replaces the scene with the main window, so this list is not used again after an
    /// operator is set.
    /// </summary>
    public void setCautionOperator()
    {
        object_operatorEntry();

        IResFontSystem.IResStringData[] ary = {    GameParameter.T("オペレーター設定しました。", 1,Color.white)
        };
        CautionObjectOk.createAddObject(delegate()
        {
            MenuScene.m_instance.m_cautionObject = null;
            if (this.m_dataileObject != null)
                m_dataileObject._returnAnimeStartFunc();
            //object2が来たときはこっちに戻る
            if (this.m_dataileObject_id != null)
            {
                this.m_dataileObject_id._returnAnimeStartFunc();
            }
            MenuScene.m_instance.m_ggeneObjManager.removeObjectAll(0, true);
            MenuScene.m_instance.clearAddScene(new MainWindow(MenuScene.m_instance, false, true));
        }, ary);
    }
    #endregion
    #endregion

    /// <summary>
    /// Call type values given to create and kept in m_startWork; listMain compares with TRADE,
    /// FORCE and OPERATOR here, while other places use the numbers directly, such as 1 for LIST and
    /// 6 for OPERATOR.
    /// </summary>
    private enum CALL : int
    {
        FORCE = 0,
        LIST = 1,
        DESIGN = 2,
        DEVLOP_MAIN = 3,
        DEVLOP = 4,
        TRADE = 5,
        OPERATOR = 6,
        END = 7,
    }
    private delegate void CallMain();
    /// <summary>
    /// Receives the server item id of the chosen card, or "0" when the formation slot should be
    /// emptied.
    /// </summary>
    public delegate void Callback(string id);
}
