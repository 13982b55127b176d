/*
 * Runs the present-box popup. It loads entries from the server one page at a time, sorts them into
 * seven tab lists, and lets the user receive or sell them one at a time or in bulk. Network
 * handlers store their results and push list changes onto m_eventQueue, and _main runs that queue
 * at the start of each frame before it reads input. A button touch only starts an effect and sets
 * a flag; the action runs on a later frame, once the effect ends. Capacity checks add reserved
 * amounts from the m_saveSpace counters, so pending selections count against each limit before the
 * update request is sent.
 */
using ZenleVo;
using PrilaLio.GameConnect;
using static PrilaLio.GameConnectProt;
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Popup driven through the GGeneObjectInterface overrides (_init, _main, _draw and the animation
/// hooks). All state lives in the fields below. The per-frame loop and the network callbacks share
/// that state, and the callbacks reach the lists only through m_eventQueue or the flags they clear.
/// </summary>
public class PresentsListPopup : GGeneObjectInterface
{
    /// <summary>
    /// Signature of the optional close notification. It is stored in m_callback by setCallBack and
    /// invoked by endFunc just before the base end handling.
    /// </summary>
    public delegate void CallBack();

    // 可変リストの最大表示数
    private const int ListViweMax = 10;

    // 共用関数
    public GGenePopObject popup;

    // タブモード
    private PAGETAG m_tag;
    // リストモード
    private PAGESTATE m_state;

    /// <summary>
    /// remove() keeps the scroll position while this is 0 and jumps to the top otherwise. Each path
    /// that changes the page mode sets it back to 0, and remove resets it after use.
    /// </summary>
    private byte m_mult_flag2;

    // リスト表示フラグ
    private int m_listStartNum;

    private int m_listStartNumPrev;

    // 選択カテゴリーのリスト用ソートフラグ
    private byte m_sort_flag;

    /// <summary>
    /// True while a request started by this popup is in flight. _main returns right after draining
    /// the event queue while it is set, and _draw stops refreshing the tab counts. The success,
    /// failure and error handlers below clear it.
    /// </summary>
    private bool m_connect;

    // リストに遷移
    private bool m_goList;

    // 受け取り上限数
    private int m_limit_num;

    // テキスト
    private string extraText = string.Empty;

    // 呼び出し数
    public int ALL_SALE_MAX = LocalSaveData.m_present_box_disposal_num;
    // 残限界
    private int m_offset_num;

    /// <summary>
    /// Number of entries in m_presentData before the latest page was appended. While it is
    /// positive, createTypeList(true) builds objects only for entries from this index on, then sets
    /// it back to 0.
    /// </summary>
    private int m_beforeItem_num;

    // 受け取り数_次へより呼び出す数
    private int m_present_num;

    // 期限
    private int m_timelimit_num;
    /// <summary>
    /// Lets _main show the near-expiry notice only on the first frame that gets past the connection
    /// check. That frame clears it whether or not the notice was shown.
    /// </summary>
    private bool m_timelimit_draw = true;

    /// <summary>
    /// Entries selected in bulk-sell or bulk-receive mode, one per present id.
    /// receiptPresentsReservation also reads its count to stop selection at m_update_limit_num.
    /// </summary>
    private List<simplePresentData> m_mult_list = new List<simplePresentData>();

    // 更新くん
    private List<int> m_sort_ud_flag = new List<int>();
    // ソート
    private List<int> m_sort_type_flag = new List<int>();
    // レア
    private List<int> m_sort_rare_flag = new List<int>();

    /// <summary>
    /// Row index in the current tab's list used by detail, single receive and single sale. -1 means
    /// no row, and pageReset sets it back to -1.
    /// </summary>
    private int m_listSelectNoNow = -1;

    /// <summary>
    /// Row whose receive button was touched and is waiting for its touch effect to finish before
    /// the receive runs. It is -1 otherwise.
    /// </summary>
    private int m_list_touch_index = -1;

    /// <summary>
    /// Present ids handed to the next update or sale request. Afterwards remove() deletes the same
    /// ids from every list and then clears it.
    /// </summary>
    private List<string> m_receiveIndexList = new List<string>();

    /// <summary>
    /// Reserved counts per owned item, parallel by index to GlobalDatas.m_userdata.m_items as sized
    /// in _init, so an item reservation and its release use the same slot.
    /// </summary>
    private List<int> m_saveSpaceItem = new List<int>();

    /// <summary>
    /// The m_saveSpace counters hold amounts already reserved by pending selections. Capacity
    /// checks add them to the owned amount, so two selections cannot both claim the last free slot.
    /// init_work_save zeroes them, and receiptPresentsReservation_release lowers them but never
    /// below 0.
    /// </summary>
    private int m_saveSpaceMS;

    private int m_saveSpaceChara;

    private int m_saveSpaceWS;

    private int m_saveSpaceOP;

    /// <summary>
    /// Reserved amounts for V3 items, keyed by the card id as text. Keys are added with 0 on first
    /// use by either the reservation or the release.
    /// </summary>
    private Dictionary<string, int> m_saveSpaceV3Item = new Dictionary<string, int>();

    private int m_saveSpaceCapital;

    private int m_saveSpaceMoney;

    private int m_saveSpaceColiseum;

    private int m_saveSpaceFreeticket;

    private int m_saveSpaceNormalticket;

    private int m_saveSpaceGoldticket;

    private int m_saveSpaceDesign;

    private int m_saveSpaceQuest;

    private int m_saveSpaceFleaMarketFree;

    private int m_saveSpaceFleaMarketPay;

    private int m_saveSpacePlatinumticket;

    /// <summary>
    /// Seven display lists filled by createTypeList. Index 0 holds every entry, 1 to 5 hold entries
    /// of types 1 to 5, and 6 holds the types in FLAG_OTHER. The tab index m_tag selects the list
    /// that is drawn, touched, received from and sold from.
    /// </summary>
    private List<List<PresentsObject>> m_presentObjList = new List<List<PresentsObject>>();

    /// <summary>
    /// Raw entries in load order, without duplicate ids. Every rebuild of m_presentObjList, the
    /// expiry count and the loaded count shown in text 6 come from this list.
    /// </summary>
    private List<PresentData> m_presentData = new List<PresentData>();

    // 詳細画面
    private DetaileTest3_ID m_detaileObj;
    /// <summary>
    /// detail() sets at most one of the two detail popups. After a receive or a sale, their
    /// _returnAnimeStartFunc is called to close whichever one is open.
    /// </summary>
    private DetaileTest4 m_detaileObj2;

    // ボタン演出中
    private bool wait_anime;
    /// <summary>
    /// Set together with wait_anime while a row's receive effect plays. It lets popup.main keep
    /// running during that effect, unlike the button effects, which block it.
    /// </summary>
    private bool no_touch;
    /// <summary>
    /// Effect animation of the last touched button. _draw plays it, and the matching flag branch in
    /// _main waits for isEnd before acting and then drops it.
    /// </summary>
    private SpriteAnimeObject buttoneffect;

    // ボタン押下フラグ
    private bool slot_button_flage;
    /// <summary>
    /// Each flag records which button's effect is playing. A button touch is accepted only while
    /// wait_anime is false, so at most one of these is set at a time.
    /// </summary>
    private bool next_button_flage;
    private bool g_sell_button_flage;
    private bool g_get_button_flage;
    private bool g_ok_button_flage;
    private bool g_cancel_button_flage;
    private bool g_all_button_flage;
    private bool list_get_button_flage;
    private bool list_flage;

    // 取得順の通し番号
    private int m_serialCounter;

    // 一度に受け取れる上限数
    private short m_update_limit_num;

    /// <summary>
    /// Called by endFunc when the popup finishes, if it was set with setCallBack.
    /// </summary>
    public CallBack m_callback;

    /// <summary>
    /// Invisible touch area at the bottom right, created by singleOBJ. setObj sets it to null
    /// first, so it exists only in single mode.
    /// </summary>
    private IResTouchButton list_button = new IResTouchButton();

    /// <summary>
    /// Network success handlers enqueue list updates here instead of running them in the callback.
    /// _main executes the queue at the top of the next frame, before any other logic.
    /// </summary>
    private SafeEventQueue m_eventQueue = new SafeEventQueue();

    /// <summary>
    /// Only creates the popup shell with the given slide animations and speed. The buttons, sprites
    /// and list frame are added later by setObj, first from _init.
    /// </summary>
    public PresentsListPopup(GGenePopObject.SLIDETYPE _startAnim, GGenePopObject.SLIDETYPE _endAnim, float _speed)
    {
        popup = GGenePopObject.createObject(_startAnim, _endAnim, _speed, null, null, null, null, null);
    }

    /// <summary>
    /// Bit n is set for each PresentsType value n that belongs on the last tab, and the code tests
    /// it as (FLAG_OTHER &amp; (1 &lt;&lt; type)) != 0. For example CAPITAL is 6, so bit 6 (value
    /// 64) is set. MONEY (7) and PREMIUM_POINT (18) are not in the mask, so entries of those types
    /// are placed only in the all list. The highest bit used is 28, which fits in 32 bits.
    /// </summary>
    private static readonly uint FLAG_OTHER = (uint)(1 << (int)PresentsType.CAPITAL |
                                                     1 << (int)PresentsType.G_COLOSSEUM |
                                                     1 << (int)PresentsType.GASHA_FREE |
                                                     1 << (int)PresentsType.GASHA_NORMAL |
                                                     1 << (int)PresentsType.GASHA_GOLD |
                                                     1 << (int)PresentsType.DESIGN |
                                                     1 << (int)PresentsType.QUEST |
                                                     1 << (int)PresentsType.REBUILD |
                                                     1 << (int)PresentsType.FLEA_MARKET_FREE |
                                                     1 << (int)PresentsType.FLEA_MARKET_PAY |
                                                     1 << (int)PresentsType.GASHA_PLATINUM |
                                                     1 << (int)PresentsType.UNIT_LEVELUP |
                                                     1 << (int)PresentsType.CHARA_LEVELUP |
                                                     1 << (int)PresentsType.UNIT_CORE |
                                                     1 << (int)PresentsType.CHARA_CORE |
                                                     1 << (int)PresentsType.DEVELOP_ITEM |
                                                     1 << (int)PresentsType.CALL_ITEM |
                                                     1 << (int)PresentsType.CRUNCH_ITEM |
                                                     1 << (int)PresentsType.RECOVER_ITEM);


    // 売却選択禁止リスト
    public static int[] not_select_list = new int[]
	{
        40031501,
		40031502,
		40031503,
		40031504,
		10000134,
		10000135,
        10000136,
		80001132,
		80001133,
		80001134,
        80001135,
    };

    // ボタン　グラフィック
    private List<GGenePopObject.PopupButton> ButtonObj = new List<GGenePopObject.PopupButton>();

    // スプライト　グラフィック
    private List<GGenePopObject.PopupSprite> SpriteObj = new List<GGenePopObject.PopupSprite>();

    // テキスト　グラフィック
    private List<GGenePopObject.PopTextInf> TextObj = new List<GGenePopObject.PopTextInf>();

    // スプライト搭載ボタングラフィック
    private SpriteAnimeObject tempsb = new SpriteAnimeObject();

    // 制作したボタングラフィックを保存
    private GGenePopObject.PopupSprite temppopupsprite = new GGenePopObject.PopupSprite();

    // 登録用ボタン
    private GGenePopObject.PopupButton tempbutton = new GGenePopObject.PopupButton();

    /// <summary>
    /// Server time parsed by createTimeThread. checkTimeLimit compares each entry's expiry against
    /// it. The field is static, so every instance of the popup shares it.
    /// </summary>
    static public DateTime m_timeTmep = new DateTime();

    /// <summary>
    /// Zeroes the scalar reservation counters and every slot of m_saveSpaceItem, so the next
    /// capacity checks start from the owned amounts again. It is called before each single receive,
    /// on bulk cancel and after a receive or sale completes.
    /// </summary>
    private void init_work_save()
    {
        m_saveSpaceMS = 0;
        m_saveSpaceChara = 0;
        m_saveSpaceWS = 0;
        m_saveSpaceOP = 0;

        for (int i = 0; i < m_saveSpaceItem.Count; ++i)
        {
            m_saveSpaceItem[i] = 0;
        }

        m_saveSpaceCapital = 0;
        m_saveSpaceMoney = 0;
        m_saveSpaceColiseum = 0;
        m_saveSpaceFreeticket = 0;
        m_saveSpaceNormalticket = 0;
        m_saveSpaceGoldticket = 0;
        m_saveSpaceDesign = 0;
        m_saveSpaceQuest = 0;
        m_saveSpaceFleaMarketFree = 0;
        m_saveSpaceFleaMarketPay = 0;
        m_saveSpacePlatinumticket = 0;
        m_saveSpaceV3Item.Select(x => x.Value).ToList().ForEach(x => x = 0);
    }

    /// <summary>
    /// Stores the close notification; endFunc calls it if it is not null.
    /// </summary>
    public void setCallBack(CallBack _cb)
    {
        m_callback = _cb;
    }

    /// <summary>
    /// Creates the seven empty tab lists before setObj(true), because setObj reads
    /// m_presentObjList.Count when it builds the tab badge texts. createTypeList and _draw later
    /// index these seven slots directly.
    /// </summary>
    public override void _init()
    {
        // 登録していたObjの再設定
        for (int i = 0; i < 7; ++i)
        {
            m_presentObjList.Add(new List<PresentsObject>());
        }
        setObj(true);

        // Sizes m_saveSpaceItem to the user's item list, so an ITEM reservation can use the same
        // index as the matching owned item.
        for (int i = 0; i < GlobalDatas.m_userdata.m_items.Count; ++i)
        {
            m_saveSpaceItem.Add(0);
        }

        // Starts the V3 reservation dictionary empty; keys appear as V3 entries are reserved or
        // released.
        m_saveSpaceV3Item = new Dictionary<string, int>();

        for (int i = 0; i < 7; ++i)
        {
            // Restores the saved sort direction, sort key and rarity filter for each of the seven
            // tabs, in the order used by SortManager and SortandFilterPopup.
            m_sort_ud_flag.Add((int)LocalSaveData.m_presentSort_ud[i]);
            m_sort_type_flag.Add((int)LocalSaveData.m_presentSort_type[i]);
            m_sort_rare_flag.Add(LocalSaveData.m_presentSort_rare[i]);
        }

        // No pending move to the list scene when the popup opens.
        m_goList = false;
    }

    /// <summary>
    /// Per-frame input handling, in a fixed order. Queued network results are applied first; if a
    /// request is still in flight, nothing else runs; then a pending move to the list scene; then
    /// the expiry notice, tab switching and the button logic for the current mode. A button touch
    /// only starts an effect and sets a flag, and the flag's branch does the work on a later frame
    /// after the effect ends.
    /// </summary>
    public override void _main(IResInput input)
    {
        // Runs the list updates queued by network callbacks on this thread before any input is
        // read, so touches always see the merged lists.
        m_eventQueue.exec();

        if (m_connect)
        {
            return;
        }

        // 「次へ」が押さたらリストにいく用
        if (m_goList)
        {
            // Cleared before the scene is added, so the subscene is added only once.
            m_goList = false;

            MenuScene.m_instance.addSubScene(new MenuScene.MenuSubScene[]
				{
					new ListSence(MenuScene.m_instance, false)
				});

            return;
        }

        // In bulk modes button 8 is the confirm button, and it is enabled only while something is
        // selected. Single mode sets the same button's state further down from the loaded count
        // instead.
        if (m_mult_list.Count > 0)
        {
            if (m_state != PAGESTATE.SINGEL)
            {
                popup.buttons[8].button.m_active = true;
                popup.buttons[8].button.m_object.color = new SpriteAnimetion.Color(128f, 128f, 128f, 255f);
                popup.buttons[8].button.m_object.Update();
            }
        }
        else
        {
            if (m_state != PAGESTATE.SINGEL)
            {
                popup.buttons[8].button.m_active = false;
                popup.buttons[8].button.m_object.color = new SpriteAnimetion.Color(64f, 64f, 64f, 255f);
                popup.buttons[8].button.m_object.Update();
            }
        }

        // 期限間近の通知
        if (m_timelimit_draw && m_timelimit_num > 0)
        {
            // The flag is cleared in both branches, so the notice can appear at most once per
            // opening of the popup.
            m_timelimit_draw = false;
            extraText = "画面をタッチしてください。";
            IResFontSystem.IResStringData[] strArray = new IResFontSystem.IResStringData[]
			{
				GameParameter.T("受け取り期限間近のアイテムが\n", 1f, Color.white),
				GameParameter.T(m_timelimit_num.ToString() + "件", 1f, Color.yellow),
				GameParameter.T("あります。", 1f, Color.white)
			};
            // extraText replaces the guidance text until the notice is dismissed, when the
            // callback clears it.
            CautionObjectOk.createAddObject(delegate
            {
                this.extraText = string.Empty;
                return;
            }, strArray);
        }
        else
        {
            m_timelimit_draw = false;
        }

        // Base sprite sequence of each tab button. The selected tab shows its base sequence and
        // the others show base + 1; setObj uses the same table.
        short[] buttoneffectsb = new short[]
		{
			60,
			62,
			66,
			64,
			68,
			70,
			72
		};
        // Tabs are buttons 0 to 6. A switch calls pageReset(false, true), which moves the scroll
        // to the top and refreshes the button states and sell marks. It rebuilds lists only if a
        // rarity change left m_recreateList pending.
        for (int i = 0; i < 7; i++)
        {
            if (popup.buttons[i].button.isTouchUp(input) && !wait_anime)
            {
				// Switching is refused while a bulk selection is active. Reservations and
				// selection marks belong to rows of the current tab, and their release uses row
				// indices in that tab.
				if (m_state != PAGESTATE.SINGEL) {
					setCautionPossessionLimit ("一括選択中は、切り替えできません。");
					return;
				}

                m_tag = (PAGETAG)i;
                pageReset(false, true);
                for (int j = 0; j < 7; j++)
                {
                    // Example: when tab 2 is selected it gets sequence 66 and tab 3 gets 64 + 1 =
                    // 65. Sequences are changed only when they differ, which avoids a needless
                    // sprite update.
                    short seq = (short)((j == (int)m_tag) ? buttoneffectsb[j] : (buttoneffectsb[j] + 1));
                    if (popup.buttons[j].button.m_object.GetSeqIndex() != seq)
                    {
                        popup.buttons[j].button.m_object.ChangeSeq(seq);
                        popup.buttons[j].button.m_object.Update();
                    }

                    if (j == (int)m_tag)
                    {
                        // The current tab's button is made inactive, so touching it again does
                        // nothing.
                        popup.buttons[j].button.m_active = false;
                    }
                    else
                    {
                        popup.buttons[j].button.m_active = true;
                    }
                }
                return;
            }
        }

        // Single mode. After the tabs, buttons 7 to 10 come from singleOBJ: 7 opens sort and
        // filter, 8 loads more, 9 starts bulk sell and 10 starts bulk receive. list_button is
        // separate from the popup's button list.
        if (m_state == PAGESTATE.SINGEL)
        {
            // Load more is disabled once every server entry has been loaded. For example, 50
            // loaded of m_present_num 50 grays it out, while 50 of 120 keeps it active.
            if (m_present_num == m_presentData.Count)
            {
                popup.buttons[8].button.m_active = false;
                popup.buttons[8].button.m_object.color = new SpriteAnimetion.Color(64f, 64f, 64f, 255f);
            }
            else
            {
                popup.buttons[8].button.m_active = true;
                popup.buttons[8].button.m_object.color = new SpriteAnimetion.Color(128f, 128f, 128f, 255f);
            }

            // Load more, once its effect ends. The count is checked again because a load may have
            // completed while the effect played.
            if (next_button_flage && buttoneffect.isEnd())
            {
                next_button_flage = false;
                wait_anime = false;
                buttoneffect = null;

                if (m_present_num == m_presentData.Count)
                {
                    return;
                }

                // 残り限界数の初回受け取り
                m_offset_num = m_presentData.Count;

                // Set before the requests start, so _main ignores input until they finish. The
                // time request's success handler does not clear it; the chained presents request
                // does, so input stays blocked through both.
                m_connect = true;

                // The time request is listed first and chains the presents request in its success
                // handler, so expiry marks on the new page use a fresh server time. The storage
                // request refreshes the capacities used by receive checks.
                MenuScene.m_instance.connectStart(new NetworkThreadObject[]
				{
                    // サーバー接続
					createTimeThread(NetworkSetting.IS_DUMMY_CONNECT_PRESENTS),
					createLoadStorage(NetworkSetting.IS_DUMMY_CONNECT_PRESENTS)
				});
                return;
            }

            // After the list-button effect, save data is reloaded with golist true. On success
            // createLoadSaveDataThread sets m_goList, and the next _main opens the list scene.
            if (list_button != null)
            {
                if (list_flage && buttoneffect.isEnd())
                {
                    buttoneffect = null;
                    wait_anime = false;
                    list_flage = false;
                    this.SaveDateToLocal(true);
                }
            }

            // 受信箱の一覧部分
            if (popup.buttons[8].button.isTouchUp(input) && !wait_anime)
            {
                // 右下ボタン
                next_button_flage = true;

                // wait_anime blocks every other button and popup.main until the flag branch above
                // clears it once the effect ends.
                wait_anime = true;

                buttoneffect = new SpriteAnimeObject();

                buttoneffect.LoadFromFile(
                    GameResourcesRoot.MENU_PATH + "data/anim/" + "uketori2"
                    + ".bytes");

                buttoneffect.m_scale = new UnityEngine.Vector3(1f, 1f, 1f);

                buttoneffect.ChangeSeq(49);

                buttoneffect.m_pos = popup.buttons[8].button.Pos;

                buttoneffect.m_speed = GameParameter.button_effect_speed;

                buttoneffect.Update();
            }

            // Opens the sort and filter popup with this tab's current settings. sortEndCall
            // receives the chosen values when it closes.
            if (slot_button_flage && buttoneffect.isEnd())
            {
                slot_button_flage = false;
                wait_anime = false;
                buttoneffect = null;

                MenuScene.m_instance.addGGeneObject(new SortandFilterPopup(GGenePopObject.SLIDETYPE.UtoD, GGenePopObject.SLIDETYPE.DtoU, 2f, (int)m_tag, m_sort_ud_flag[(int)m_tag], m_sort_type_flag[(int)m_tag], m_sort_rare_flag[(int)m_tag], new SortandFilterPopup.EndCall(sortEndCall)));
            }

            if (popup.buttons[7].button.isTouchUp(input) && !wait_anime)
            {
                slot_button_flage = true;

                wait_anime = true;

                buttoneffect = new SpriteAnimeObject();

                buttoneffect.LoadFromFile(
                    GameResourcesRoot.MENU_PATH + "data/anim/" + "uketori2"
                    + ".bytes");

                buttoneffect.m_scale = new UnityEngine.Vector3(1f, 1f, 1f);

                buttoneffect.ChangeSeq(49);

                buttoneffect.m_pos = popup.buttons[7].button.Pos;

                buttoneffect.m_speed = GameParameter.button_effect_speed;

                buttoneffect.Update();
            }

            // Enters bulk sell. m_state changes before setObj, so allOBJ builds the bulk layout.
            // pageReset(false, false) keeps the scroll and runs set_nosell_flage with the new
            // state, so unsellable rows get their marker.
            if (g_sell_button_flage && buttoneffect.isEnd())
            {
                buttoneffect = null;
                wait_anime = false;
                g_sell_button_flage = false;
                m_state = PAGESTATE.ALLSELL;
                m_mult_flag2 = 0;
                m_mult_list.Clear();
                setObj(false);
                pageReset(false, false);
                return;
            }

            // Button 9 starts bulk sell only here in single mode. The same index is the cancel
            // button in bulk mode, handled after the mode branches.
            if (popup.buttons[9].button.isTouchUp(input) && !wait_anime)
            {
                wait_anime = true;
                g_sell_button_flage = true;

                buttoneffect = new SpriteAnimeObject();

                buttoneffect.LoadFromFile(
                    GameResourcesRoot.MENU_PATH + "data/anim/" + "uketori2"
                    + ".bytes");

                buttoneffect.m_scale = new UnityEngine.Vector3(1f, 1f, 1f);

                buttoneffect.ChangeSeq(49);

                buttoneffect.m_pos = popup.buttons[9].button.Pos;

                buttoneffect.m_speed = GameParameter.button_effect_speed;

                buttoneffect.Update();
            }

            // Bulk receive starts only if at least one row of the current tab could be received.
            // The check passes allselect and advance_check, so it neither reserves space nor shows
            // a message for each row.
            if (g_get_button_flage && buttoneffect.isEnd())
            {
                wait_anime = false;
                buttoneffect = null;
                g_get_button_flage = false;

                bool _enable_f = false;
                for (int i = 0; i < m_presentObjList[(int)m_tag].Count; ++i)
                {
                    if (receiptPresentsReservation(i, true, true))
                    {
                        _enable_f = true;
                        break;
                    }
                }

                if (!_enable_f)
                {
                    // Every row is blocked by a capacity or the selection cap, so the mode stays
                    // single and one message is shown.
                    setCautionPossessionLimit("上限に達しているため受け取れません。");
                    return;
                }

                m_state = PAGESTATE.ALLGET;

                m_mult_flag2 = 0;
                m_mult_list.Clear();
                setObj(false);
                pageReset(false, false);
                return;
            }

            // Button 10 (ListViweMax) is bulk receive in single mode. Its effect uses sequence 51,
            // where the other popup buttons use 49.
            if (popup.buttons[ListViweMax].button.isTouchUp(input) && !wait_anime)
            {
                g_get_button_flage = true;

                wait_anime = true;

                buttoneffect = new SpriteAnimeObject();

                buttoneffect.LoadFromFile(
                    GameResourcesRoot.MENU_PATH + "data/anim/" + "uketori2"
                    + ".bytes");

                buttoneffect.m_scale = new UnityEngine.Vector3(1f, 1f, 1f);

                buttoneffect.ChangeSeq(51);

                buttoneffect.m_pos = popup.buttons[ListViweMax].button.Pos;

                buttoneffect.m_speed = GameParameter.button_effect_speed;

                buttoneffect.Update();
            }

            // リスト画面へ移動するボタン
            if (list_button.isTouchUp(input) && !wait_anime)
            {
                list_flage = true;

                wait_anime = true;

                buttoneffect = new SpriteAnimeObject();

                buttoneffect.LoadFromFile(
                    GameResourcesRoot.MENU_PATH + "data/anim/" + "kyouka2"
                    + ".bytes");

                buttoneffect.ChangeSeq(42);

                buttoneffect.m_scale = new UnityEngine.Vector3(1f, 1f, 1f);

                buttoneffect.m_pos = list_button.Pos - new UnityEngine.Vector3(22f, 37f, 0f);

                buttoneffect.m_speed = GameParameter.button_effect_speed;

                buttoneffect.Update();

                // Sound effect 4 is played here for the list touch area.
                IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4));
            }
        }
        else
        {
            // Select all walks the current tab in display order and adds every entry that passes
            // the checks. Entries already in m_mult_list are skipped, so pressing it twice neither
            // duplicates entries nor reserves space twice.
            if (g_all_button_flage && buttoneffect.isEnd())
            {
                wait_anime = false;
                buttoneffect = null;
                g_all_button_flage = false;

                simplePresentData sdata;
                for (int i = 0; i < m_presentObjList[(int)m_tag].Count; ++i)
                {
                    sdata = new simplePresentData();
                    sdata.id = m_presentObjList[(int)m_tag][i].m_presentData.m_id;
                    sdata.type = m_presentObjList[(int)m_tag][i].m_presentData.m_type;

                    // A row cannot be sold if its rarity is not allowed by the sale setting,
                    // PresentsList.search_not_selectid matches its id, or its sale cost is 0. Such
                    // rows are skipped in sell mode and stay unmarked.
                    if (m_state == PAGESTATE.ALLSELL && (!LocalSaveData.checkSaleRarity
                                     (m_presentObjList[(int)m_tag][i].m_rarity)
                                     || PresentsList.search_not_selectid
                                     (m_presentObjList[(int)m_tag][i].getID())
                    // cost0リスト
                                     || m_presentObjList[(int)m_tag][i].m_sale_cost == 0))
                    {
                        continue;
                    }

                    // IDの重複排除
                    bool _skip_f = false;
                    for (int j = 0; j < m_mult_list.Count; ++j)
                    {
                        if (m_mult_list[j].id == m_presentObjList[(int)m_tag][i].m_presentData.m_id)
                        {
                            _skip_f = true;
                            break;
                        }
                    }
                    if (_skip_f)
                    {
                        continue;
                    }

                    // allselect true suppresses the failure message for each row; the single
                    // message after the loop covers the case where nothing fit.
                    if (m_state == PAGESTATE.ALLGET)
                    {
                        // 受け取り可能チェック ( idx / 現在予約数 ) (保有数 + 予約数 + そのカード数)
                        // 予約の(カード種)数が受け取り上限だったら、仮設定していない時だけチェックする。
                        if (!receiptPresentsReservation(i, true))
                        {
                            continue;
                        }
                    }
                    else if (m_state == PAGESTATE.ALLSELL && m_mult_list.Count >= ALL_SALE_MAX)
                    {
                        continue;
                    }

                    // Sell mode marks only the thumbnail. Receive mode also switches the row's
                    // receive button to its selected sequence.
                    if (m_state == PAGESTATE.ALLSELL)
                    {
                        m_presentObjList[(int)m_tag][i].m_thumbnailObj.setSell(true);
                    }
                    else
                    {
                        m_presentObjList[(int)m_tag][i].Set_Button_Select(true, true);
                    }
                    m_mult_list.Add(sdata);
                }

                // With no entry reserved the mode stays ALLGET, and the user sees the limit
                // message.
                if (m_state == PAGESTATE.ALLGET && m_mult_list.Count == 0)
                {
                    setCautionPossessionLimit("上限に達しているため受け取れません。");
                    return;
                }

                return;
            }

            if (popup.buttons[7].button.isTouchUp(input) && !wait_anime)
            {
                g_all_button_flage = true;

                wait_anime = true;

                buttoneffect = new SpriteAnimeObject();

                buttoneffect.LoadFromFile(
                    GameResourcesRoot.MENU_PATH + "data/anim/" + "uketori2"
                    + ".bytes");

                buttoneffect.m_scale = new UnityEngine.Vector3(1f, 1f, 1f);

                buttoneffect.ChangeSeq(49);

                buttoneffect.m_pos = popup.buttons[7].button.Pos;

                buttoneffect.m_speed = GameParameter.button_effect_speed;

                buttoneffect.Update();
            }

            // Confirm. Sell mode goes straight to the sale confirmation popup. Receive mode
            // collects the ids and asks before sending.
            if (g_ok_button_flage && buttoneffect.isEnd())
            {
                g_ok_button_flage = false;
                wait_anime = false;
                buttoneffect = null;

                if (m_state == PAGESTATE.ALLSELL)
                {
                    sellconfirm();
                }
                else
                {
                    // 一度の受け取り上限
                    bool _limitOver = false;
                    m_receiveIndexList.Clear();
                    // Copies selected ids into m_receiveIndexList in selection order, stopping at
                    // m_update_limit_num. For example, with a limit of 20 and 25 selected, 20 ids
                    // are kept and _limitOver adds a note to the dialog. Each id is looked up in
                    // the current tab, so only entries still listed are sent.
                    for (int i = 0; i < m_mult_list.Count; ++i)
                    {
                        if (i >= m_update_limit_num)
                        {
                            _limitOver = true;
                            break;
                        }

                        for (int j = 0; j < m_presentObjList[(int)m_tag].Count; ++j)
                        {
                            if (m_mult_list[i].id == m_presentObjList[(int)m_tag][j].m_presentData.m_id)
                            {
                                m_receiveIndexList.Add(m_presentObjList[(int)m_tag][j].m_presentData.m_id);
                                break;
                            }
                        }
                    }


                    extraText = "受け取る場合は[決定]を、受け取らない場合は[キャンセル]を選択してください。";
                    IResFontSystem.IResStringData[] strArray = new IResFontSystem.IResStringData[]
						{
							GameParameter.T("選択したカードを受け取りますが\n", 1f, Color.white),
							GameParameter.T("よろしいですか？\n", 1f, Color.white),
                            _limitOver ? GameParameter.T(string.Format("※一度の受け取り上限を超えているため、\n{0}件まで受け取ります。\n", m_update_limit_num), 1f, Color.white)
                                       : GameParameter.T(string.Empty, 0f, Color.white)
						};
                    // Yes sends the update request through endSave. No only clears the guidance
                    // text and leaves the selection and reservations as they are.
                    CautionObjectYesNo.createAddObject(delegate
                    {
                        extraText = string.Empty;
                        endSave();
                    },
                    delegate
                    {
                        extraText = string.Empty;
                        return;
                    }, strArray);
                }
                return;
            }

            if (popup.buttons[8].button.isTouchUp(input) && !wait_anime)
            {
                g_ok_button_flage = true;

                wait_anime = true;

                buttoneffect = new SpriteAnimeObject();

                buttoneffect.LoadFromFile(
                    GameResourcesRoot.MENU_PATH + "data/anim/" + "uketori2"
                    + ".bytes");

                buttoneffect.m_scale = new UnityEngine.Vector3(1f, 1f, 1f);

                buttoneffect.ChangeSeq(49);

                buttoneffect.m_pos = popup.buttons[8].button.Pos;

                buttoneffect.m_speed = GameParameter.button_effect_speed;

                buttoneffect.Update();
            }

            // Cancel, or the current tab becoming empty (for example after a bulk receive took
            // every row), returns to single mode. Selection marks, the bulk list and reservations
            // are cleared, and the single layout is rebuilt without moving the scroll.
            if ((g_cancel_button_flage && buttoneffect.isEnd()) || m_presentObjList[(int)m_tag].Count == 0)
            {
                g_cancel_button_flage = false;
                wait_anime = false;
                buttoneffect = null;

                m_state = PAGESTATE.SINGEL;

                m_mult_flag2 = 0;
                m_mult_list.Clear();
                for (int i = 0; i < m_presentObjList[(int)m_tag].Count; ++i)
                {
                    m_presentObjList[(int)m_tag][i].m_thumbnailObj.setSell(false);
                    m_presentObjList[(int)m_tag][i].Set_Button_Select(false, true);
                }

                init_work_save();
                setObj(false);
                pageReset(false, false);
                return;
            }
        }

        // Button 9 is bulk sell in single mode and cancel in bulk mode. In single mode the
        // bulk-sell check above has already set wait_anime on the same touch, so this branch does
        // not fire then.
        if (popup.buttons[9].button.isTouchUp(input) && !wait_anime)
        {
            g_cancel_button_flage = true;

            wait_anime = true;

            buttoneffect = new SpriteAnimeObject();

            buttoneffect.LoadFromFile(
                GameResourcesRoot.MENU_PATH + "data/anim/" + "uketori2"
                + ".bytes");

            buttoneffect.m_scale = new UnityEngine.Vector3(1f, 1f, 1f);

            buttoneffect.ChangeSeq(49);

            buttoneffect.m_pos = popup.buttons[9].button.Pos;

            buttoneffect.m_speed = GameParameter.button_effect_speed;

            buttoneffect.Update();
        }


        // While a button effect plays, popup.main is skipped, so no other touch reaches the popup
        // or its list frame. no_touch lets it run during a row's receive effect.
        if (!wait_anime || no_touch)
        {
            popup.main(input);
        }
    }

    /// <summary>
    /// Refreshes the count texts only when the tab lists exist and no request is running. It then
    /// draws the popup, the single-mode overlay sprite and any button effect on top.
    /// </summary>
    public override void _draw()
    {
        if (popup.texts != null && m_presentObjList.Count > 1 && m_connect == false)
        {
            // Texts 0 to 5 are the badges of tabs 1 to 6 and show the sizes of lists 1 to 6.
            // getStringSafeSize_Width gives each a width-limited size for 66 units.
            for (int i = 0; i < 6; ++i)
            {
                if (m_presentObjList.Count - 1 > i)
                {
                    popup.texts[i].text = m_presentObjList[i + 1].Count.ToString();
                    popup.texts[i].sx = IRes2DManager.getStringSafeSize_Width(m_presentObjList[i + 1].Count.ToString(), 9f, 66f);
                }
            }

            // Text 6 shows loaded/total. For example, 50 loaded of 120 on the server shows 50/120.
            popup.texts[6].text = string.Format("{0}/{1}", m_presentData.Count, m_present_num);
            popup.texts[6].sx = IRes2DManager.getStringSafeSize_Width(popup.texts[6].text, 10f, 100f);

            // In sell mode the selection count is shown against the disposal cap from
            // LocalSaveData. In receive mode only the count is shown, at a different x position.
            if (m_state == PAGESTATE.ALLSELL)
            {
                popup.texts[7].text = string.Format("{0}/{1}", m_mult_list.Count, LocalSaveData.m_present_box_disposal_num);
                popup.texts[7].sx = IRes2DManager.getStringSafeSize_Width(popup.texts[7].text, 10f, 100f);
                popup.texts[7].pos = new Vector3(520f, 87f, 0f);
            }
            else if (m_state == PAGESTATE.ALLGET)
            {
                popup.texts[7].text = string.Format("{0}", m_mult_list.Count);
                popup.texts[7].sx = IRes2DManager.getStringSafeSize_Width(popup.texts[7].text, 10f, 100f);
                popup.texts[7].pos = new Vector3(542f, 87f, 0f);
            }
        }

        popup.draw();

        if (m_state == PAGESTATE.ALLSELL)
        {
            set_Sell_No();
        }

        if (m_state == PAGESTATE.SINGEL)
        {
            // sprites[3] is the overlay added by singleOBJ. It is placed 37 units below the
            // background sprite every frame, so it moves with that sprite.
            popup.sprites[3].sprites.m_pos = popup.sprites[0].sprites.m_pos + new Vector3(0f, 37f, 0f);
            popup.sprites[3].sprites.Update();
            popup.sprites[3].sprites.Draw();
        }

        // The button effect is updated and drawn last, over the popup. _main checks isEnd on it.
        if (buttoneffect != null)
        {
            buttoneffect.Update();
            buttoneffect.Draw();
        }

    }

    public override void _startAnimeStartFunc()
    {
        // Starts the popup's own in-animation before the base handling.
        popup.startPopUP();
        base._startAnimeStartFunc();
    }

    /// <summary>
    /// Closing does not start the out-animation here. It shows the expiry notice if any, writes
    /// local settings with save_file, and then reloads save data. The success handler in
    /// createLoadSaveDataThread starts the base close animation.
    /// </summary>
    public override void _returnAnimeStartFunc()
    {
        // 期限
        if (m_timelimit_num > 0)
        {
            m_timelimit_draw = false;
            extraText = "画面をタッチしてください。";
            IResFontSystem.IResStringData[] strArray = new IResFontSystem.IResStringData[]
			{
				GameParameter.T("受け取り期限間近のアイテムが\n", 1f, Color.white),
				GameParameter.T(m_timelimit_num.ToString() + "件", 1f, Color.yellow),
				GameParameter.T("あります。", 1f, Color.white)
			};
            CautionObjectOk.createAddObject(delegate
            {
                this.extraText = string.Empty;
                // Local settings, including the per-tab sort flags from sortEndCall, are written
                // before the save-data reload starts.
                LocalSaveData.save_file();
                this.SaveDateToLocal(false);
                return;
            }, strArray);
        }
        else
        {
            LocalSaveData.save_file();
            this.SaveDateToLocal(false);
        }
    }

    public override void endFunc()
    {
        // Dropping the shared sprite template makes the next PresentsObject creation load it
        // again.
        PresentsObject.SharedResource = null;
        if (m_callback != null)
        {
            m_callback();
        }
        base.endFunc();
    }

    /// <summary>
    /// The transition is finished when the popup shell reports its in or out animation has ended.
    /// </summary>
    public override bool _isInOutAnimetionEnd()
    {
        return popup.isInOutEnd();
    }

    public override string getGuidanceText()
    {
        // テキストメッセージを返却
        // 一時メッセージを優先表示
        if (extraText != string.Empty)
        {
            return extraText;
        }

        if (m_state == PAGESTATE.SINGEL)
        {
            return "受け取りBOXは30日間保存されます。30日以上経過したアイテムは削除されますので注意してください。";
        }
        if (m_state == PAGESTATE.ALLSELL)
        {
            return "一括売却するアイテムを選択してください。";
        }
        if (m_state == PAGESTATE.ALLGET)
        {
            return "一括受け取りするアイテムを選択してください。";
        }
        return string.Empty;
    }

    // ここは=0であるべき
    public override int getDrawState()
    {
        return 0;
    }

    /// <summary>
    /// Initial requests for opening the popup: ticket, server time (which chains the first presents
    /// page at m_offset_num), storage capacities, user info, V3 item counts and the V3 item master.
    /// m_connect stays set until a handler clears it.
    /// </summary>
    public override NetworkThreadObject[] startConnect()
    {
        m_connect = true;

        return new NetworkThreadObject[]
		{
            // サーバー接続
			LocalSaveData.createGetTicketThread(MenuScene.m_instance, NetworkSetting.IS_DUMMY_CONNECT_PRESENTS),
			createTimeThread(NetworkSetting.IS_DUMMY_CONNECT_PRESENTS),
			createLoadStorage(NetworkSetting.IS_DUMMY_CONNECT_PRESENTS),
            createBaseTopLoadUserInfoThread(NetworkSetting.IS_DUMMY_CONNECT_PRESENTS),
            createV3LoadItemListThread(NetworkSetting.IS_DUMMY_CONNECT_PRESENTS),
            createGetAllMasterItemThread(NetworkSetting.IS_DUMMY_CONNECT_PRESENTS)
		};
    }

    /// <summary>
    /// Rebuilds the popup's button, sprite and text lists for the current tab and mode, then calls
    /// popup.init. With true it also replaces the scrolling list frame and wires it to
    /// list_callMain and list_drawMain; _init does this once. Mode changes pass false and keep the
    /// existing frame. Button order is fixed, tabs 0 to 6 and then the mode's buttons from 7, and
    /// _main relies on those indices.
    /// </summary>
    private void setObj(bool scroll_reset = true)
    {
        // 別グラフィックを指示
        if (!scroll_reset)
        {
            // 初期化
            ButtonObj = new List<GGenePopObject.PopupButton>();
            SpriteObj = new List<GGenePopObject.PopupSprite>();
            TextObj = new List<GGenePopObject.PopTextInf>();
            // setObj clears the list touch area, and singleOBJ creates it again only in single
            // mode.
            list_button = null;

            // 背景
            tempsb.LoadFromFile(
                GameResourcesRoot.MENU_PATH + "data/anim/" + "uketori2"
                + ".bytes");
            tempsb.ChangeSeq(0);
            tempsb.m_scale = new UnityEngine.Vector3(1f, 1f, 1f);
            tempsb.m_pos = new UnityEngine.Vector3(0f, 0f, 0f);
            temppopupsprite = new GGenePopObject.PopupSprite();
            temppopupsprite.sprites = tempsb;
            temppopupsprite.isInForm = false;
            SpriteObj.Add(temppopupsprite);

            // ビジュアル
            tempsb = new SpriteAnimeObject();
            tempsb.LoadFromFile(
                GameResourcesRoot.MENU_PATH + "data/anim/" + "uketori2"
                + ".bytes");
            tempsb.ChangeSeq(3);
            tempsb.m_scale = new UnityEngine.Vector3(1f, 1f, 1f);
            tempsb.m_pos = new UnityEngine.Vector3(40f, 62f, 0f);
            temppopupsprite = new GGenePopObject.PopupSprite();
            temppopupsprite.sprites = tempsb;
            temppopupsprite.isInForm = false;
            SpriteObj.Add(temppopupsprite);

            // サーチと戻る
            tempsb = new SpriteAnimeObject();
            tempsb.LoadFromFile(
                GameResourcesRoot.MENU_PATH + "data/anim/" + "uketori2"
                + ".bytes");
            tempsb.ChangeSeq(15);
            tempsb.m_scale = new UnityEngine.Vector3(1f, 1f, 1f);
            tempsb.m_pos = new UnityEngine.Vector3(430f, 65f, 0f);
            temppopupsprite = new GGenePopObject.PopupSprite();
            temppopupsprite.sprites = tempsb;
            temppopupsprite.isInForm = false;
            SpriteObj.Add(temppopupsprite);

            // カテゴリー用ボタン
            short[] buttoneffectsb = new short[]
			{
				60,
				62,
				66,
				64,
				68,
				70,
				72
			};
            // Tabs are 85 units wide starting at x 15, so tab n sits at 15 + 85n. The same
            // sequence is used for the touched and untouched states.
            short tabNo = 0;
            while (tabNo < 7)
            {
                short seq = (tabNo == (short)m_tag) ? buttoneffectsb[tabNo] : ((short)(buttoneffectsb[tabNo] + 1));
                tempsb = new SpriteAnimeObject();
                tempsb.LoadFromFile(
                    GameResourcesRoot.MENU_PATH + "data/anim/" + "uketori2"
                    + ".bytes");
                tempsb.m_scale = new UnityEngine.Vector3(1f, 1f, 1f);
                tempsb.ChangeSeq(seq);
                tempbutton = new GGenePopObject.PopupButton();
                tempbutton.button.setSpriteAnime(tempsb);

                // ウィンドウ外にボタン
                tempbutton.button.Width = 85f;
                tempbutton.button.Height = 40f;
                tempbutton.button.Pos = new UnityEngine.Vector3((float)(int)tabNo * 85f + 15f, 6f, 0f);
                tempbutton.button.noTouchIndex = seq;
                tempbutton.button.onTouchIndex = seq;
                // タッチ時のSEを指定
                tempbutton.button.m_touchSe = 4;
                tempbutton.isInForm = false;

                // 初回呼出位置にボタン非表示
                if (tabNo == (short)m_tag)
                {
                    tempbutton.button.m_active = false;
                }
                else
                {
                    tempbutton.button.m_active = true;
                }
                ButtonObj.Add(tempbutton);
                tabNo += 1;
            }

            // 流用部分
            if (m_state == PAGESTATE.SINGEL)
            {
                singleOBJ();
            }
            else
            {
                allOBJ();
            }

            // テキスト
            for (int i = 0; i < 6; i++)
            {
                if (m_presentObjList.Count - 1 > i)
                {
                    TextObj.Add(new GGenePopObject.PopTextInf(m_presentObjList[i + 1].Count.ToString(), new UnityEngine.Vector3((float)(144 + i * 84), 33f, 0f), Color.white, 9f, 9f, UnityEngine.TextAnchor.UpperCenter));
                }
                else
                {
                    TextObj.Add(new GGenePopObject.PopTextInf(string.Empty, new UnityEngine.Vector3((float)(144 + i * 84), 33f, 0f), Color.white, 9f, 9f, UnityEngine.TextAnchor.UpperCenter));
                }
            }

            // Text 6 (loaded/total) and text 7 (bulk selection count, filled in by _draw) follow
            // the six badges, and _draw addresses them by these indices.
            TextObj.Add(new GGenePopObject.PopTextInf(string.Format("{0}/{1}", m_presentData.Count, m_present_num), new UnityEngine.Vector3(503f, 67f, 0f), Color.white, 10f, 10f, UnityEngine.TextAnchor.UpperLeft));

            TextObj.Add(new GGenePopObject.PopTextInf(string.Format("", new object[0]), new UnityEngine.Vector3(520, 87, 0), Color.white, 10f, 10f, UnityEngine.TextAnchor.UpperLeft));

            // The popup takes the new lists, and popup.init sets them up for drawing and touch
            // handling.
            popup.buttons = ButtonObj;
            popup.sprites = SpriteObj;
            popup.texts = TextObj;
            popup.init();
        }
        // 別リスト情報にて表示
        else
        {
            // 初期化
            ButtonObj = new List<GGenePopObject.PopupButton>();
            SpriteObj = new List<GGenePopObject.PopupSprite>();
            TextObj = new List<GGenePopObject.PopTextInf>();
            list_button = null;

            // 初期化
            popup.m_listFrame = null;
            popup.m_listFrame = new IResWindowFrame();
            popup.m_listFrame.addObject(new IResCallBackObject(this.list_callMain, this.list_drawMain));
            popup.m_listFrame.m_pos = new IRes.Math.Vector3(40f, 105f, 0f);
            // Visible area is 640 by 280. pageReset and remove later set HeightMax from the row
            // count, so the scroll range matches the list.
            popup.m_listFrame.WidthMax = 640f;
            popup.m_listFrame.Width = 640f;
            popup.m_listFrame.HeightMax = 280f;
            popup.m_listFrame.Height = 280f;
            // Only a vertical scroll bar is drawn, since rows stack vertically at 150 units each.
            popup.m_listFrame.drawScrollBerWidth = false;
            popup.m_listFrame.drawScrollBerHeight = true;
            // The frame colour has alpha 0, so the frame itself is fully transparent and only the
            // rows show.
            popup.m_listFrame.m_frameColor = new Color(0.5f, 0.5f, 0.5f, 0f);

            // 背景
            tempsb.LoadFromFile(
                GameResourcesRoot.MENU_PATH + "data/anim/" + "uketori2"
                + ".bytes");
            tempsb.ChangeSeq(0);
            tempsb.m_scale = new UnityEngine.Vector3(1f, 1f, 1f);
            tempsb.m_pos = new UnityEngine.Vector3(0f, 0f, 0f);
            temppopupsprite = new GGenePopObject.PopupSprite();
            temppopupsprite.sprites = tempsb;
            temppopupsprite.isInForm = false;
            SpriteObj.Add(temppopupsprite);

            // ビジュアル
            tempsb = new SpriteAnimeObject();
            tempsb.LoadFromFile(
                GameResourcesRoot.MENU_PATH + "data/anim/" + "uketori2"
                + ".bytes");
            tempsb.ChangeSeq(3);
            tempsb.m_scale = new UnityEngine.Vector3(1f, 1f, 1f);
            tempsb.m_pos = new UnityEngine.Vector3(40f, 62f, 0f);
            temppopupsprite = new GGenePopObject.PopupSprite();
            temppopupsprite.sprites = tempsb;
            temppopupsprite.isInForm = false;
            SpriteObj.Add(temppopupsprite);

            // サーチと戻る
            tempsb = new SpriteAnimeObject();
            tempsb.LoadFromFile(
                GameResourcesRoot.MENU_PATH + "data/anim/" + "uketori2"
                + ".bytes");
            tempsb.ChangeSeq(15);
            tempsb.m_scale = new UnityEngine.Vector3(1f, 1f, 1f);
            tempsb.m_pos = new UnityEngine.Vector3(430f, 65f, 0f);
            temppopupsprite = new GGenePopObject.PopupSprite();
            temppopupsprite.sprites = tempsb;
            temppopupsprite.isInForm = false;
            SpriteObj.Add(temppopupsprite);

            // カテゴリー用ボタン
            short[] buttoneffectsb = new short[]
			{
				60,
				62,
				66,
				64,
				68,
				70,
				72
			};
            short tabNo = 0;
            while (tabNo < 7)
            {
                short seq = (tabNo == (short)m_tag) ? buttoneffectsb[tabNo] : ((short)(buttoneffectsb[tabNo] + 1));
                tempsb = new SpriteAnimeObject();
                tempsb.LoadFromFile(
                    GameResourcesRoot.MENU_PATH + "data/anim/" + "uketori2"
                    + ".bytes");
                tempsb.m_scale = new UnityEngine.Vector3(1f, 1f, 1f);
                tempsb.ChangeSeq(seq);
                tempbutton = new GGenePopObject.PopupButton();
                tempbutton.button.setSpriteAnime(tempsb);

                // ウィンドウ外にボタン
                tempbutton.button.Width = 85f;
                tempbutton.button.Height = 40f;
                tempbutton.button.Pos = new UnityEngine.Vector3((float)(int)tabNo * 85f + 15f, 6f, 0f);
                tempbutton.button.noTouchIndex = seq;
                tempbutton.button.onTouchIndex = seq;
                // タッチ時のSEを指定
                tempbutton.button.m_touchSe = 4;
                tempbutton.isInForm = false;

                // 初回呼出位置にボタン非表示
                if (tabNo == (short)m_tag)
                {
                    tempbutton.button.m_active = false;
                }
                else
                {
                    tempbutton.button.m_active = true;
                }
                ButtonObj.Add(tempbutton);
                tabNo += 1;
            }

            // 流用部分
            if (m_state == PAGESTATE.SINGEL)
            {
                singleOBJ();
            }
            else
            {
                allOBJ();
            }

            // テキスト
            for (int i = 0; i < 6; i++)
            {
                if (m_presentObjList.Count - 1 > i)
                {
                    TextObj.Add(new GGenePopObject.PopTextInf(m_presentObjList[i + 1].Count.ToString(), new UnityEngine.Vector3((float)(144 + i * 84), 33f, 0f), Color.white, 9f, 9f, UnityEngine.TextAnchor.UpperCenter));
                }
                else
                {
                    TextObj.Add(new GGenePopObject.PopTextInf(string.Empty, new UnityEngine.Vector3((float)(144 + i * 84), 33f, 0f), Color.white, 9f, 9f, UnityEngine.TextAnchor.UpperCenter));
                }
            }

            TextObj.Add(new GGenePopObject.PopTextInf(string.Format("{0}/{1}", m_presentData.Count, m_present_num), new UnityEngine.Vector3(503f, 67f, 0f), Color.white, 10f, 10f, UnityEngine.TextAnchor.UpperLeft));
            TextObj.Add(new GGenePopObject.PopTextInf(string.Format("", new object[0]), new UnityEngine.Vector3(520, 87, 0), Color.white, 10f, 10f, UnityEngine.TextAnchor.UpperLeft));

            popup.buttons = ButtonObj;
            popup.sprites = SpriteObj;
            popup.texts = TextObj;
            popup.init();
        }
    }

    /// <summary>
    /// Adds the four single-mode buttons in the order _main expects (indices 7 to 10 after the
    /// tabs), the overlay sprite that _draw reads as sprites[3], and the list_button touch area.
    /// </summary>
    private void singleOBJ()
    {
        // 一括処理ボタンの上
        tempsb = new SpriteAnimeObject();
        tempsb.LoadFromFile(
            GameResourcesRoot.MENU_PATH + "data/anim/" + "uketori2"
            + ".bytes");
        tempsb.m_scale = new UnityEngine.Vector3(1f, 1f, 1f);
        // The sprite sequence here equals ListViweMax; noTouchIndex and onTouchIndex use the same
        // value, so the look does not change on touch.
        tempsb.ChangeSeq(ListViweMax);
        tempbutton = new GGenePopObject.PopupButton();
        tempbutton.button.setSpriteAnime(tempsb);

        // 上位ウィンドウの下
        tempbutton.button.Width = 90f;
        tempbutton.button.Height = 40f;
        tempbutton.button.Pos = new UnityEngine.Vector3(50f, 390f, 0f);
        tempbutton.button.noTouchIndex = ListViweMax;
        tempbutton.button.onTouchIndex = ListViweMax;
        // タッチ時のSEを指定
        tempbutton.button.m_touchSe = 1;

        tempbutton.isInForm = false;

        ButtonObj.Add(tempbutton);

        // スロットボタンの上
        tempsb = new SpriteAnimeObject();
        tempsb.LoadFromFile(
            GameResourcesRoot.MENU_PATH + "data/anim/" + "uketori2"
            + ".bytes");
        tempsb.m_scale = new UnityEngine.Vector3(1f, 1f, 1f);
        tempsb.ChangeSeq(9);
        tempbutton = new GGenePopObject.PopupButton();
        tempbutton.button.setSpriteAnime(tempsb);

        // 上位ウィンドウの下
        tempbutton.button.Width = 90f;
        tempbutton.button.Height = 40f;
        tempbutton.button.Pos = new UnityEngine.Vector3(150f, 390f, 0f);

        // ボタンで使われるIndex
        tempbutton.button.noTouchIndex = 9;
        tempbutton.button.onTouchIndex = 9;
        // タッチ時のSEを指定
        tempbutton.button.m_touchSe = 1;

        tempbutton.isInForm = false;

        ButtonObj.Add(tempbutton);

        // 一括処理ボタン下
        tempsb = new SpriteAnimeObject();
        tempsb.LoadFromFile(
            GameResourcesRoot.MENU_PATH + "data/anim/" + "uketori2"
            + ".bytes");
        tempsb.m_scale = new UnityEngine.Vector3(1f, 1f, 1f);
        tempsb.ChangeSeq(11);
        tempbutton = new GGenePopObject.PopupButton();
        tempbutton.button.setSpriteAnime(tempsb);

        // 上位ウィンドウの下
        tempbutton.button.Width = 90f;
        tempbutton.button.Height = 40f;
        tempbutton.button.Pos = new UnityEngine.Vector3(320f, 390f, 0f);

        // ボタンで使われるIndex
        tempbutton.button.noTouchIndex = tempbutton.button.onTouchIndex = 11;
        // タッチ時のSEを指定
        tempbutton.button.m_touchSe = 1;

        tempbutton.isInForm = false;

        ButtonObj.Add(tempbutton);

        // 受取ボタン
        tempsb = new SpriteAnimeObject();
        tempsb.LoadFromFile(
            GameResourcesRoot.MENU_PATH + "data/anim/" + "uketori2"
            + ".bytes");
        tempsb.m_scale = new UnityEngine.Vector3(1f, 1f, 1f);
        tempsb.ChangeSeq(8);
        tempbutton = new GGenePopObject.PopupButton();
        tempbutton.button.setSpriteAnime(tempsb);

        // 上位ウィンドウの下
        tempbutton.button.Width = 100f;
        tempbutton.button.Height = 40f;
        tempbutton.button.Pos = new UnityEngine.Vector3(550f, 390f, 0f);
        tempbutton.button.onTouchIndex = tempbutton.button.noTouchIndex = 8;
        // タッチ時のSEを指定
        tempbutton.button.m_touchSe = 1;

        tempbutton.isInForm = false;

        ButtonObj.Add(tempbutton);

        tempsb = new SpriteAnimeObject();
        tempsb.LoadFromFile(
            GameResourcesRoot.MENU_PATH + "data/anim/" + "uketori2"
            + ".bytes");
        tempsb.ChangeSeq(85);
        tempsb.m_scale = new UnityEngine.Vector3(1f, 1f, 1f);
        tempsb.m_pos = new UnityEngine.Vector3(0f, 0f, 0f);
        temppopupsprite = new GGenePopObject.PopupSprite();
        temppopupsprite.sprites = tempsb;
        temppopupsprite.isInForm = true;
        SpriteObj.Add(temppopupsprite);

        // A plain touch area with no sprite of its own, 40 by 70 at (702, 425). _main starts its
        // effect offset from this position.
        list_button = new IResTouchButton();
        list_button.Pos = new Vector3(702f, 425f, 0f);
        list_button.isSpriteAnime = false;
        list_button.Width = 40f;
        list_button.Height = 70f;
    }

    /// <summary>
    /// Adds two header sprites that depend on the bulk mode, then the select-all, confirm and
    /// cancel buttons at indices 7, 8 and 9.
    /// </summary>
    private void allOBJ()
    {
        // The receive and sell layouts differ only in these two header sprites; the three buttons
        // below are shared.
        if (m_state == PAGESTATE.ALLGET)
        {
            tempsb = new SpriteAnimeObject();
            tempsb.LoadFromFile(
                GameResourcesRoot.MENU_PATH + "data/anim/" + "uketori2"
                + ".bytes");
            tempsb.ChangeSeq(53);
            tempsb.m_scale = new UnityEngine.Vector3(1f, 1f, 1f);
            tempsb.m_pos = new UnityEngine.Vector3(220f, 62f, 0f);
            temppopupsprite = new GGenePopObject.PopupSprite();
            temppopupsprite.sprites = tempsb;
            temppopupsprite.isInForm = false;
            SpriteObj.Add(temppopupsprite);

            tempsb = new SpriteAnimeObject();
            tempsb.LoadFromFile(
                GameResourcesRoot.MENU_PATH + "data/anim/" + "uketori2"
                + ".bytes");
            tempsb.ChangeSeq(89);
            tempsb.m_scale = new UnityEngine.Vector3(1f, 1f, 1f);
            tempsb.m_pos = new UnityEngine.Vector3(430f, 86f, 0f);
            temppopupsprite = new GGenePopObject.PopupSprite();
            temppopupsprite.sprites = tempsb;
            temppopupsprite.isInForm = false;
            SpriteObj.Add(temppopupsprite);
        }
        else
        {
            tempsb = new SpriteAnimeObject();
            tempsb.LoadFromFile(
                GameResourcesRoot.MENU_PATH + "data/anim/" + "uketori2"
                + ".bytes");
            tempsb.ChangeSeq(52);
            tempsb.m_scale = new UnityEngine.Vector3(1f, 1f, 1f);
            tempsb.m_pos = new UnityEngine.Vector3(220f, 62f, 0f);
            temppopupsprite = new GGenePopObject.PopupSprite();
            temppopupsprite.sprites = tempsb;
            temppopupsprite.isInForm = false;
            SpriteObj.Add(temppopupsprite);

            tempsb = new SpriteAnimeObject();
            tempsb.LoadFromFile(
                GameResourcesRoot.MENU_PATH + "data/anim/" + "uketori2"
                + ".bytes");
            tempsb.ChangeSeq(16);
            tempsb.m_scale = new UnityEngine.Vector3(1f, 1f, 1f);
            tempsb.m_pos = new UnityEngine.Vector3(430f, 86f, 0f);
            temppopupsprite = new GGenePopObject.PopupSprite();
            temppopupsprite.sprites = tempsb;
            temppopupsprite.isInForm = false;
            SpriteObj.Add(temppopupsprite);
        }

        // 戻る
        tempsb = new SpriteAnimeObject();
        tempsb.LoadFromFile(
            GameResourcesRoot.MENU_PATH + "data/anim/" + "uketori2"
            + ".bytes");
        tempsb.m_scale = new UnityEngine.Vector3(1f, 1f, 1f);
        tempsb.ChangeSeq(13);
        tempbutton = new GGenePopObject.PopupButton();
        tempbutton.button.setSpriteAnime(tempsb);

        // 足元
        tempbutton.button.Width = 90f;
        tempbutton.button.Height = 40f;
        tempbutton.button.Pos = new UnityEngine.Vector3(360f, 390f, 0f);

        // ボタンで使われる
        tempbutton.button.noTouchIndex = tempbutton.button.onTouchIndex = 13;
        // タッチ時のSEを指定
        tempbutton.button.m_touchSe = 4;

        tempbutton.isInForm = false;

        ButtonObj.Add(tempbutton);

        tempsb = new SpriteAnimeObject();
        tempsb.LoadFromFile(
            GameResourcesRoot.MENU_PATH + "data/anim/" + "uketori2"
            + ".bytes");
        tempsb.m_scale = new UnityEngine.Vector3(1f, 1f, 1f);
        tempsb.ChangeSeq(14);
        tempbutton = new GGenePopObject.PopupButton();
        tempbutton.button.setSpriteAnime(tempsb);

        // 足元
        tempbutton.button.Width = 90f;
        tempbutton.button.Height = 40f;
        tempbutton.button.Pos = new UnityEngine.Vector3(460f, 390f, 0f);

        // ボタンで使われる
        tempbutton.button.noTouchIndex = tempbutton.button.onTouchIndex = 14;
        // タッチ時のSEを指定
        tempbutton.button.m_touchSe = 4;

        tempbutton.isInForm = false;

        ButtonObj.Add(tempbutton);

        tempsb = new SpriteAnimeObject();
        tempsb.LoadFromFile(
            GameResourcesRoot.MENU_PATH + "data/anim/" + "uketori2"
            + ".bytes");
        tempsb.m_scale = new UnityEngine.Vector3(1f, 1f, 1f);
        tempsb.ChangeSeq(12);
        tempbutton = new GGenePopObject.PopupButton();
        tempbutton.button.setSpriteAnime(tempsb);

        // 足元
        tempbutton.button.Width = 90f;
        tempbutton.button.Height = 40f;
        tempbutton.button.Pos = new UnityEngine.Vector3(560f, 390f, 0f);

        // ボタンで使われる
        tempbutton.button.noTouchIndex = tempbutton.button.onTouchIndex = 12;
        // タッチ時のSEを指定
        tempbutton.button.m_touchSe = 4;

        tempbutton.isInForm = false;

        ButtonObj.Add(tempbutton);
    }

    private void set_Sell_No()
    {
    }

    /// <summary>
    /// Input callback of the list frame. It looks only at the rows that can be on screen and always
    /// returns 0. In single mode a touch on a row's receive button starts that row's effect and
    /// defers the receive, and a touch elsewhere on the row opens its details. In bulk modes a
    /// touch on either button toggles the row's selection.
    /// </summary>
    public int list_callMain(IResInput input)
    {
        // Deferred single receive. It waits until the row's draw clears waitanime at the end of
        // its effect, then releases the input block, resets reservations, reserves this one entry
        // and sends it. A failed reservation shows its message and sends nothing.
        if (list_get_button_flage)
        {
            if (!m_presentObjList[(int)m_tag][m_list_touch_index].waitanime)
            {
                m_listSelectNoNow = m_list_touch_index;
                m_list_touch_index = -1;
                list_get_button_flage = false;
                // Releases both locks set when the receive button was touched, so the popup
                // accepts input again.
                no_touch = wait_anime = false;
                init_work_save();
                m_receiveIndexList.Clear();
                if (receiptPresentsReservation(m_listSelectNoNow))
                {
                    m_receiveIndexList.Add(m_presentObjList[(int)m_tag][m_listSelectNoNow].m_presentData.m_id);
                    endSave();
                }
            }
            return 0;
        }

        // Rows are read from the current tab's list, the same list list_drawMain draws.
        var list = m_presentObjList[(int)m_tag];

        // Rows are 150 units tall, so the first visible row is scroll.y / 150 and at most three
        // rows are checked. For example, scroll.y 460 gives rows 3, 4 and 5, or fewer near the end
        // of the list.
        int idx = Mathf.Max((int)popup.m_listFrame.m_scroll.y / 150, 0);
        for (int i = idx, count = Mathf.Min(idx + 3, list.Count) ; i < count ; i++)
        {
            if (!(i < list.Count))
            {
                break;
            }

            var present = list[i];

            // The first row hit ends the scan, so one touch never acts on two rows.
            if (m_state == PAGESTATE.SINGEL)
            {
                // The effect flag is passed so that the row plays its touch effect and marks
                // itself busy.
                if (present.is_m_receivebutton_TouchUP(input, true))
                {
                    list_get_button_flage = true;
                    m_list_touch_index = i;
                    wait_anime = no_touch = true;
                    return 0;
                }
                else if (present.is_m_selectbutton_TouchUP(input))
                {
                    // Details use m_listSelectNoNow, which remains valid only until the next
                    // pageReset.
                    m_listSelectNoNow = i;
                    detail();
                    return 0;
                }
            }
            else if (present.is_m_receivebutton_TouchUP(input) || present.is_m_selectbutton_TouchUP(input))
            {
				// sdata is compared by value (id and type) when it is later removed from
				// m_mult_list.
				simplePresentData sdata = new simplePresentData();
				sdata.id = present.m_presentData.m_id;
				sdata.type = present.m_presentData.m_type;

				// A row that cannot be sold ends the scan without changing the selection.
				bool sale_fail = m_state == PAGESTATE.ALLSELL && 
					(!LocalSaveData.checkSaleRarity(present.m_rarity) || PresentsList.search_not_selectid(present.getID()) || present.m_sale_cost == 0);
				if (sale_fail) {
					break;
				}

				// Not yet selected, so it gets selected. In receive mode the reservation runs with
				// messages enabled, so a full box shows why it failed.
				if (!m_mult_list.Exists(delegate(simplePresentData v) { return v.id == present.m_presentData.m_id; })) {
					if (m_state == PAGESTATE.ALLGET) {
						// 受け取り可能チェック ( idx / 現在予約数 ) (保有数 + 予約数 + そのカード数)
						// 予約の(カード種)数が受け取り上限だったら、仮設定していない時だけチェックする。
						if (!receiptPresentsReservation (i)) {
							break;
						}
					} else if (m_state == PAGESTATE.ALLSELL){
						// At the sell cap the row is not added. Instead the user is offered the
						// sale confirmation with the current selection.
						if (m_mult_list.Count >= ALL_SALE_MAX) {
							extraText = "一括売却の最終確認画面へ進む場合は[決定]を、売却しない場合は[キャンセル]を選択してください。";
							var strArray = new IResFontSystem.IResStringData[]
							{
								GameParameter.T("一度に売却できるのは", 1f, Color.white),
								GameParameter.T(ALL_SALE_MAX.ToString() + "件",1f, Color.red),
								GameParameter.T("までです。\n",1f, Color.white),
								GameParameter.T("売却確認画面へ進みますか？",1f, Color.white)
							};
							CautionObjectYesNo.createAddObject(
								delegate { sellconfirm(); },
								delegate { extraText = string.Empty; return; },
                                strArray);
							break;
						}
					}

					if (m_state == PAGESTATE.ALLSELL) {
						present.m_thumbnailObj.setSell (true);
					} else {
						present.Set_Button_Select (true, true);
					}
					m_mult_list.Add (sdata);
				} else {
					if (m_state == PAGESTATE.ALLGET) {
						receiptPresentsReservation_release (i);
					}

					if (m_state == PAGESTATE.ALLSELL) {
						present.m_thumbnailObj.setSell (false);
					} else {
						present.Set_Button_Select (false, true);
					}
					// Removes the entry with equal id and type; the row's mark is cleared above.
					m_mult_list.Remove (sdata);
				}
				break;
			}
				
		}

		return 0;
	}

	/// <summary>
	/// Draws the same window of up to three rows as list_callMain, each at its own m_pos inside the
	/// frame, using the current page mode.
	/// </summary>
	public void list_drawMain(IRes.Math.Vector3 scroll)
	{
        // Before _init has created the tab lists there is nothing to draw.
        if (m_presentObjList.Count == 0)
        {
            return;
        }

        var list = m_presentObjList[(int)m_tag];

        int idx = Mathf.Max((int)popup.m_listFrame.m_scroll.y / 150, 0);
        if (idx < 0)
        {
            return;
        }

        for (int i = idx, count = Mathf.Min(idx + 3, list.Count); i < count; i++)
        {
            if (!(i < list.Count))
            {
                break;
            }

            var present = list[i];

            present.draw(m_state);
        }
	}

    // 一括売却時、「売却非推奨品」に印を付ける
    private void set_nosell_flage()
    {
		var list = m_presentObjList[(int)m_tag];

        // The mode is passed as its enum number. mult_sale marks rows only when it equals ALLSELL
        // and clears the marks otherwise.
        int mult = (int)m_state;

		int count = list.Count;
		// Every row of the current tab is checked, including rows outside the visible window, so
		// the markers are ready when the user scrolls.
		for (int i = 0; i < count; ++i) {
			list [i].mult_sale (mult);
		}
    }

    // listを作り直してソートを行うのは、ここからソートから呼び出す。
    public void pageReset(bool create = false, bool scroll_reset = true)
    {
        // Reapplies list state after a sort, tab switch or mode change. It rebuilds lists if
        // asked, clears the row selection, resets or keeps the scroll, updates button states,
        // resizes the scroll range and refreshes the sell marks.
        createTypeList(create);

        // リストで選択したアイテム
        m_listSelectNoNow = -1;

        // スクロールバー、リスト枠位置の初期化
        if (scroll_reset)
        {
            // Scroll goes back to the top; otherwise setScrollAdjust keeps the current position,
            // adjusted by the frame.
            popup.m_listFrame.m_scroll.set(0f, 0f, 0f);
        }
        else
        {
            popup.m_listFrame.setScrollAdjust();
        }

        // In single mode, bulk sell and bulk receive are grayed and inactive while the tab is
        // empty.
        if (m_state == PAGESTATE.SINGEL)
        {
            if (m_presentObjList[(int)m_tag].Count == 0)
            {
                popup.buttons[9].button.m_object.color = new SpriteAnimetion.Color(64f, 64f, 64f, 255f);
                popup.buttons[9].button.m_active = false;
                popup.buttons[ListViweMax].button.m_object.color = new SpriteAnimetion.Color(64f, 64f, 64f, 255f);
                popup.buttons[ListViweMax].button.m_active = false;
            }
            else
            {
                popup.buttons[9].button.m_object.color = new SpriteAnimetion.Color(255f, 255f, 255f, 255f);
                popup.buttons[9].button.m_active = true;
                popup.buttons[ListViweMax].button.m_object.color = new SpriteAnimetion.Color(255f, 255f, 255f, 255f);
                popup.buttons[ListViweMax].button.m_active = true;
            }
        }

        // Scroll height is 150 per row, or 280 (the visible height) when there are 0 or 1 rows.
        // For example, 5 rows give 750.
        popup.m_listFrame.HeightMax = m_presentObjList[(int)m_tag].Count > 1 ? m_presentObjList[(int)m_tag].Count * 150 : 280;

        // Runs after positions are final, since mult_sale places each marker relative to its row's
        // m_pos.
        set_nosell_flage();
    }

    /// <summary>
    /// The same single-mode button rule as in pageReset, for callers that need it without a full
    /// reset. It is used after receives and removals.
    /// </summary>
    public void setSellorGetButtonColor()
    {
        if (m_state == PAGESTATE.SINGEL)
        {
            if (m_presentObjList[(int)m_tag].Count == 0)
            {
                popup.buttons[9].button.m_object.color = new SpriteAnimetion.Color(64f, 64f, 64f, 255f);
                popup.buttons[9].button.m_active = false;
                popup.buttons[ListViweMax].button.m_object.color = new SpriteAnimetion.Color(64f, 64f, 64f, 255f);
                popup.buttons[ListViweMax].button.m_active = false;
            }
            else
            {
                popup.buttons[9].button.m_object.color = new SpriteAnimetion.Color(255f, 255f, 255f, 255f);
                popup.buttons[9].button.m_active = true;
                popup.buttons[ListViweMax].button.m_object.color = new SpriteAnimetion.Color(255f, 255f, 255f, 255f);
                popup.buttons[ListViweMax].button.m_active = true;
            }
        }
    }

    /// <summary>
    /// Set by sortEndCall when a rarity bit is newly turned on, because rows removed by the earlier
    /// filter must come back from m_presentData. The next createTypeList call rebuilds and clears
    /// it.
    /// </summary>
    private bool m_recreateList;

    // リストタイプの作り直し
    public void createTypeList(bool create = false, int resetNo = -1)
    {
        // 再作成要因
        // ・フィルター情報の変更後
        // ・アイテムの受け取り

        // ソートのみ、ページ切りかえのみ
        // 再生成無し
        if (!m_recreateList && resetNo != -1 && m_presentObjList[resetNo].Count != 0 && m_beforeItem_num == 0)
        {
            return;
        }

        if (m_recreateList || (create && m_beforeItem_num == 0))
        {
            // 初回
            // 自動削除が入った後用
            m_recreateList = false;

            if (resetNo == -1)
            {
                // リストタイプ毎
                var lists = new List<PresentsObject>[6];
                for (int i = 0; i < lists.Length; i++)
                {
                    lists[i] = new List<PresentsObject>();
                }

                // The all list and each type list get separate PresentsObject instances built from
                // the same data, so selection marks on one list do not show on the other.
                var allList = m_presentData.ConvertAll(v => PresentsObject.createObject(v));
                allList.RemoveAll(v => v == null);

                m_presentObjList[0] = allList;
                // いったんここで位置を１回決定しておく
                for (int i = 0; i < allList.Count; i++)
                {
                    // Row i sits at y = 150i + 5; for example row 2 is at 305. sort_category and
                    // remove reassign these after reordering.
                    allList[i].m_pos.Set(10, i * 150 + 5);
                }

                m_presentData.ForEach(v =>
                {
                    var obj = PresentsObject.createObject(v);
                    if (obj == null)
                    {
                        return;
                    }

                    // obj.getType() already reflects the ID-based type override applied inside
                    // createObject.
                    var type = obj.getType();
                    List<PresentsObject> list;
                    if (1 <= type && type < 6)
                    {
                        list = lists[type - 1];
                    }
                    else if ((FLAG_OTHER & (1 << type)) != 0)
                    {
                        list = lists[5];
                    }
                    else
                    {
                        return;
                    }

                    // Each type list numbers its rows on its own, from 0.
                    obj.m_pos.Set(10, list.Count  * 150 + 5);
                    list.Add(obj);
                });

                for (int i = 0; i < lists.Length; i++)
                {
                    m_presentObjList[i + 1] = lists[i];
                }
            }
            else
            {
                // リストタイプ毎
                List<PresentsObject> list;
                if (resetNo == 0)
                {
                    // リストURLからデータ作成
                    list = m_presentData.ConvertAll(v => PresentsObject.createObject(v));
                    // List 0 takes every entry, whatever its type.
                    list.RemoveAll(v => v == null);
                }
                else if (resetNo == 6)
                {
                    list = new List<PresentsObject>();
                    m_presentData.ForEach(v =>
                    {
                        // The last tab uses the static getType, which applies the same ID
                        // overrides before the FLAG_OTHER test; types below 6 are excluded.
                        var type = PresentsObject.getType(v);
                        // リストタイプで確認
                        if (type < 6 ||
                            (FLAG_OTHER & (1 << type)) == 0)
                        {
                            return;
                        }

                        PresentsObject obj = PresentsObject.createObject(v);
                        if (obj != null)
                        {
                            list.Add(obj);
                        }
                    });
				}
				else
				{
                    // Tabs 1 to 5 compare the stored m_type with the tab number directly. m_type
                    // may already carry an override written by an earlier createObject call.
                    list = new List<PresentsObject>();
                    m_presentData.ForEach(v =>
                    {
                        // リストタイプで確認
                        if (v.m_type != resetNo)
                        {
                            return;
                        }

                        PresentsObject obj = PresentsObject.createObject(v);
                        if (obj != null)
                        {
                            list.Add(obj);
                        }
                    });
				}

                for (int i = 0; i < list.Count; i++)
                {
                    list[i].m_pos.Set(10f, i * 150 + 5);
                }

                // The rebuilt list replaces the old one, so earlier selection marks on that tab
                // are gone.
                m_presentObjList[resetNo] = list;
            }
        }
        else if (create && m_beforeItem_num > 0)
        {
            // 展開先管理リストのコピー
            List<PresentsObject>[] lists = new List<PresentsObject>[7];
            for (int i = 0; i < lists.Length; ++i)
            {
                lists[i] = new List<PresentsObject>(m_presentObjList[i]);
            }

            // リストの続きのみ
            for (int i = m_beforeItem_num; i < m_presentData.Count; ++i)
            {
                PresentData d = m_presentData[i];
                PresentsObject k = PresentsObject.createObject(d);
                if (k == null)
                {
                    return;
                }

                byte type = k.getType();

                // ALL リスト
                lists[0].Add(PresentsObject.createObject(d));

                List<PresentsObject> list;
                if (1 <= type && type < 6)
                {
                    // The copies include list 0 at index 0, so here type lists are indexed by type
                    // directly (lists[type]), and FLAG_OTHER types go to lists[6].
                    list = lists[type];
                }
                else if ((FLAG_OTHER & (1 << type)) != 0)
                {
                    list = lists[6];
                }
                else
                {
                    continue;
                }

                // Position continues after the rows already in that list; for example, with 4 rows
                // the new one gets y 605.
                k.m_pos.Set(10, list.Count * 150 + 5);
                list.Add(k);
            }

            for (int i = 0; i < lists.Length; i++)
            {
                m_presentObjList[i] = lists[i];
            }

            // Reset here, so the remaining calls for each list in the same SortManager(true) pass
            // take the keep-existing path and only sort the appended lists.
            m_beforeItem_num = 0;
        }
    }

    /// <summary>
    /// Counts the entries whose expiry is less than three days after the server time and flags them
    /// so draw shows the time in red. The test is server time later than expiry minus 3 days: 2
    /// days before expiry counts, 4 days before does not. The count restarts from 0 on each call;
    /// flags are only ever set here.
    /// </summary>
    private void checkTimeLimit()
    {
        m_timelimit_num = 0;
        for (int i = 0; i < m_presentData.Count; i++)
        {
            if (PresentsListPopup.m_timeTmep.CompareTo(m_presentData[i].m_time_extra.AddDays(-3.0)) > 0)
            {
                m_presentData[i].m_time_limit = true;
                m_timelimit_num++;
            }
        }
    }

    /// <summary>
    /// Applies a successful receive to the local user data, shows the result, then clears the
    /// selection and removes the received entries from every list. It runs from the event queue
    /// after the update request, or directly from endSave when there was nothing to send.
    /// </summary>
    private void receivedataToLocal()
    {
        // 受け取り数が制限以上の場合
        if (m_limit_num != 0 && m_limit_num < m_receiveIndexList.Count)
        {
            m_receiveIndexList.RemoveRange(m_limit_num, m_receiveIndexList.Count - m_limit_num);
        }
        else
        {
            m_limit_num = 0;
        }

        for (int i = 0; i < m_receiveIndexList.Count; i++)
        {
            // ここでデータの受け渡し
            for (int j = 0; j < m_presentObjList[(int)m_tag].Count; j++)
            {
                // Entries are looked up in the current tab's list; ids not found there are not
                // applied here.
                if (m_receiveIndexList[i] == m_presentObjList[(int)m_tag][j].m_presentData.m_id)
                {
                    switch (m_presentObjList[(int)m_tag][j].getType())
                    {
                        case (byte)PresentsType.UNIT:
                            {
                                UnitData data = UnitData.createObject((int)m_presentObjList[(int)m_tag][j].m_presentData.m_cord_id, (byte)m_presentObjList[(int)m_tag][j].m_presentData.m_lv,
                                                                      m_presentObjList[(int)m_tag][j].m_presentData.m_exp, "0", m_presentObjList[(int)m_tag][j].m_presentData.m_level_cap);

                                GlobalDatas.m_userdata.m_units.Add(data);
                            }
                            break;
                        case (byte)PresentsType.SHIP:
                            {
                                ShipData data = ShipData.createObject((int)m_presentObjList[(int)m_tag][j].m_presentData.m_cord_id, (byte)m_presentObjList[(int)m_tag][j].m_presentData.m_lv,
                                                                      m_presentObjList[(int)m_tag][j].m_presentData.m_exp, "0", m_presentObjList[(int)m_tag][j].m_presentData.m_level_cap);

                                GlobalDatas.m_userdata.m_ships.Add(data);
                            }
                            break;
                        case (byte)PresentsType.CHARA:
                            {
                                CharData data = CharData.createObject((int)m_presentObjList[(int)m_tag][j].m_presentData.m_cord_id, (byte)m_presentObjList[(int)m_tag][j].m_presentData.m_lv,
                                                                      m_presentObjList[(int)m_tag][j].m_presentData.m_exp, "0", m_presentObjList[(int)m_tag][j].m_presentData.m_level_cap);

                                GlobalDatas.m_userdata.m_chars.Add(data);
                            }
                            break;
                        case (byte)PresentsType.OP:
                            {
                                OpData data = OpData.createObject((int)m_presentObjList[(int)m_tag][j].m_presentData.m_cord_id, "0");

                                GlobalDatas.m_userdata.m_ops.Add(data);
                            }
                            break;
                        // An item raises the count of the owned entry with the same id by one. The
                        // new ItemData serves only to supply that id, and an item not already
                        // owned changes nothing here.
                        case (byte)PresentsType.ITEM:
                            {
                                ItemData data = ItemData.createObject((int)m_presentObjList[(int)m_tag][j].m_presentData.m_cord_id, 1, (byte)0);
                                for (int _inbox2 = 0; _inbox2 < GlobalDatas.m_userdata.m_items.Count; _inbox2++)
                                {
                                    if (GlobalDatas.m_userdata.m_items[_inbox2].id == data.id)
                                    {
                                        GlobalDatas.m_userdata.m_items[_inbox2].m_num++;
                                        break;
                                    }
                                }
                            }
                            break;
                        case (byte)PresentsType.CAPITAL:
							// Types with an empty case, or no case, change nothing locally. The
							// save-data reload when the popup closes brings in the server's values
							// for those.
							GlobalDatas.m_userdata.m_capital += m_presentObjList[(int)m_tag][j].m_presentData.m_value;
							break;
                        case (byte)PresentsType.MONEY:
                            break;
                        case (byte)PresentsType.G_COLOSSEUM:
                            GlobalDatas.m_userdata.m_coliseum += (short)m_presentObjList[(int)m_tag][j].m_presentData.m_value;
                            break;
                        case (byte)PresentsType.GASHA_FREE:
                            GlobalDatas.m_userdata.m_free_ticket += (short)m_presentObjList[(int)m_tag][j].m_presentData.m_value;
                            break;
                        case (byte)PresentsType.GASHA_NORMAL:
                            break;
                        case (byte)PresentsType.GASHA_GOLD:
                            GlobalDatas.m_userdata.m_gold_ticket += (short)m_presentObjList[(int)m_tag][j].m_presentData.m_value;
                            break;
                        case (byte)PresentsType.DESIGN:
                            GlobalDatas.m_userdata.m_design_num += (short)m_presentObjList[(int)m_tag][j].m_presentData.m_value;
                            break;
                        case (byte)PresentsType.QUEST:
                            GlobalDatas.m_userdata.m_coin += (short)m_presentObjList[(int)m_tag][j].m_presentData.m_value;
                            break;
                        case (byte)PresentsType.REBUILD:
                            break;
                        case (byte)PresentsType.FLEA_MARKET_FREE:
                            GlobalDatas.m_userdata.m_flea_market_free += (short)m_presentObjList[(int)m_tag][j].m_presentData.m_value;
                            break;
                        case (byte)PresentsType.FLEA_MARKET_PAY:
                            GlobalDatas.m_userdata.m_flea_market_pay += (short)m_presentObjList[(int)m_tag][j].m_presentData.m_value;
                            break;
                        case (byte)PresentsType.GASHA_PLATINUM:
                            GlobalDatas.m_userdata.m_platinum_ticket += (short)m_presentObjList[(int)m_tag][j].m_presentData.m_value;
                            break;
                    }
                }
            }
        }

        // 受け取り結果の表示
        if (m_receiveIndexList.Count == 1)
        {
            for (int i = 0; i < m_presentObjList[(int)m_tag].Count; i++)
            {
                if (m_presentObjList[(int)m_tag][i].m_presentData.m_id == m_receiveIndexList[0])
                {
                    setCautionAcceptance(m_presentObjList[(int)m_tag][i].m_cardName);
                    break;
                }
            }
        }
        else if (m_receiveIndexList.Count >= 2)
        {
            setCautionMultipleAcceptance(m_receiveIndexList.Count);
        }
        else
        {
            setCautionMultipleAcceptance(0);
        }

        // Selection marks, reservations and the bulk list are cleared before remove(), so the
        // remaining rows start unselected.
        for (int i = 0; i < m_presentObjList[(int)m_tag].Count; ++i)
        {
            m_presentObjList[(int)m_tag][i].Set_Button_Select(false, true);
        }
        init_work_save();
        m_mult_list.Clear();
        // Removes the received ids from every list and recounts expiries; m_receiveIndexList is
        // empty afterwards.
        this.remove();
        setSellorGetButtonColor();
    }

    /// <summary>
    /// Turns the bulk selection into a sale list. Each selected id is checked again against the
    /// sale rules used during selection, then marked, added to m_receiveIndexList for later
    /// removal, and packed with its card id, level, rarity, sale cost and type. The list is sorted
    /// by type and then card id, and handed to the BlockSale2_present popup, which reports back
    /// through sellresult.
    /// </summary>
    private void sellconfirm()
    {
		// m_mult_listにあるm_idを分離する。
        m_receiveIndexList.Clear();

        List<BlockSale2_present.BlockSale_present_data> _list = new List<BlockSale2_present.BlockSale_present_data>();

		for (int m = 0; m < m_mult_list.Count; ++m)
		{
			for (int i = 0; i < m_presentObjList[(int)m_tag].Count; ++i) 
			{
				// Only the first row with a matching id is used, whether or not it passes the
				// checks.
				if (m_mult_list[m].id == m_presentObjList[(int)m_tag][i].m_presentData.m_id)
				{
                    // レアリティチェック
                    if (LocalSaveData.checkSaleRarity(m_presentObjList[(int)m_tag][i].m_rarity)
					    && !PresentsList.search_not_selectid(m_presentObjList[(int)m_tag][i].getID())   // cost0リスト
					    && m_presentObjList[(int)m_tag][i].m_sale_cost > 0) {
						m_presentObjList[(int)m_tag][i].m_thumbnailObj.setSell(true);

						m_receiveIndexList.Add(m_presentObjList[(int)m_tag][i].m_presentData.m_id);
                        _list.Add(BlockSale2_present.BlockSale_present_data.create(
                                m_presentObjList[(int)m_tag][i].m_presentData.m_id,
                                (int)m_presentObjList[(int)m_tag][i].m_presentData.m_cord_id,
                                m_presentObjList[(int)m_tag][i].m_presentData.m_lv,
                                m_presentObjList[(int)m_tag][i].m_rarity,
                                m_presentObjList[(int)m_tag][i].m_sale_cost,
                                m_presentObjList[(int)m_tag][i].m_presentData.m_type));
					}
					break;
				}
			}
		}

        // 売却リスト
        _list.Sort((x, y) =>
        {
            var xr = x;
            var yr = y;
            if (xr.m_type < yr.m_type)
            {
                return -1;
            }
            else if (xr.m_type > yr.m_type)
            {
                return 1;
            }
            else if (xr.m_type == yr.m_type)
            {
                if (xr.m_card_id < yr.m_card_id)
                {
                    return -1;
                }
                else if (xr.m_card_id > yr.m_card_id)
                {
                    return 1;
                }
            }
            return 0;
        }
        );


        // The sale itself happens in BlockSale2_present; this popup only learns the outcome
        // through sellresult.
        MenuScene.m_instance.addGGeneObject(new BlockSale2_present(_list, new BlockSale2_present.Callback(sellresult)));
    }

    /// <summary>
    /// After a completed sale, the sold ids still held in m_receiveIndexList are removed from the
    /// lists and the popup returns to single mode. On cancel the bulk selection stays as it was.
    /// </summary>
    private void sellresult(bool _issell)
    {
		if (_issell) 
		{
            for (int i = 0; i < m_presentObjList[(int)m_tag].Count; ++i)
            {
				m_presentObjList[(int)m_tag][i].m_thumbnailObj.setSell(false);
			}
            init_work_save();
            m_mult_list.Clear();
			this.remove();
			// The mode is set before setObj, so singleOBJ builds the single layout.
			m_state = PAGESTATE.SINGEL;
            setObj(false);
            this.pageReset(false, false);
		}
    }

    /// <summary>
    /// Opens a detail popup for the selected row, chosen by type: items and OP use DetaileTest4,
    /// and characters, units and ships use DetaileTest3_ID. Other types open nothing. Each popup
    /// gets a sell callback that confirms and then calls connect_dispose, and a receive callback
    /// that reserves space for this one row and sends it with endSave.
    /// </summary>
    private void detail()
    {
        // Both references are cleared first, so the close calls after a receive or sale reach only
        // the popup opened now.
        m_detaileObj = null;
        m_detaileObj2 = null;

        if (m_listSelectNoNow < 0)
        {
            return;
        }

        if (m_presentObjList[(int)m_tag][m_listSelectNoNow].getType() == (byte)PresentsType.ITEM)
        {
            m_detaileObj2 = new DetaileTest4(new Vector3(0f, 0f, 0f),
                                        DetaileObject4.START.SLIDE_RIGHT,
                                        DetaileObject4.DATATYPE.INDEX_ITEM,
                                        m_presentObjList[(int)m_tag][m_listSelectNoNow].m_presentData.m_cord_id.ToString(),
                                        DetaileObject4.LEFT_BUTTON.END,
                                        DetaileObject4.CENTER_BUTTON.SALE,
                                        DetaileObject4.RIGHT_BUTTON.RECEIVE,
                                        null,
                                        delegate
                                        {
                                            extraText = "売却する場合は[決定]を、売却しない場合は[キャンセル]を選択してください。";
                                            IResFontSystem.IResStringData[] strArray = null;
                                            // Rarity 5 or higher adds a red warning to the
                                            // confirmation. The last line shows the capital after
                                            // the sale, passed through IRes.Math.Common.CLAMP with
                                            // 999999999 and 0.
                                            if (m_presentObjList[(int)m_tag][m_listSelectNoNow].m_rarity >= 5)
                                            {
                                                strArray = new IResFontSystem.IResStringData[]
                                                {
                                                GameParameter.T("※※注意※※", 1f, Color.red),
                                                GameParameter.T("\nSRARE以上のカードを選択中です。",1f, Color.red ),
                                                GameParameter.T("\n" + m_presentObjList[(int)m_tag][m_listSelectNoNow].m_sale_cost + "CAPITALで、売却しますか？",1f, Color.white),
                                                GameParameter.T("\n" + GlobalDatas.m_userdata.m_capital,1f, Color.yellow),
                                                GameParameter.T("CAPITAL → ",1f, Color.white),
                                                GameParameter.T(IRes.Math.Common.CLAMP(999999999, 0, GlobalDatas.m_userdata.m_capital + m_presentObjList[(int)m_tag][m_listSelectNoNow].m_sale_cost).ToString(),1f, Color.red),
                                                GameParameter.T("CAPITAL",1f, Color.white)
                                                };
                                            }
                                            else
                                            {
                                                strArray = new IResFontSystem.IResStringData[]
                                                {
                                                GameParameter.T(m_presentObjList[(int)m_tag][m_listSelectNoNow].m_sale_cost + "CAPITALで、売却しますか？\n",1f, Color.white),
                                                GameParameter.T(GlobalDatas.m_userdata.m_capital.ToString(),1f, Color.yellow),
                                                GameParameter.T("CAPITAL → ",1f, Color.white),
                                                GameParameter.T(IRes.Math.Common.CLAMP(999999999, 0, GlobalDatas.m_userdata.m_capital + m_presentObjList[(int)m_tag][m_listSelectNoNow].m_sale_cost).ToString(),1f, Color.red ),
                                                GameParameter.T("CAPITAL",1f, Color.white)
                                                };
                                            }

                                            // Yes sends the single sale; both answers clear the
                                            // guidance text.
                                            CautionObjectYesNo.createAddObject(
                                                delegate {
                                                    connect_dispose();
                                                    extraText = string.Empty;
                                                },
                                                delegate {
                                                    extraText = string.Empty;
                                                },
                                                strArray);
                                        },
                                        delegate
                                        {
                                            // Reservations are reset first, so this single receive
                                            // is checked against the owned amounts and no leftover
                                            // bulk reservation.
                                            init_work_save();
                                            m_receiveIndexList.Clear();
                                            if (receiptPresentsReservation(m_listSelectNoNow))
                                            {
                                                m_receiveIndexList.Add(m_presentObjList[(int)m_tag][m_listSelectNoNow].m_presentData.m_id);
                                                endSave();
                                            }
                                        }
                                    );
        }
        else if (m_presentObjList[(int)m_tag][m_listSelectNoNow].getType() == (byte)PresentsType.CHARA)
        {
            m_detaileObj = new DetaileTest3_ID(new Vector3(0f, 0f, 0f),
                                      DetaileObject3.START.SLIDE_RIGHT,
                                      DetaileObject3.DATATYPE.ID_CHARA,
                                      m_presentObjList[(int)m_tag][m_listSelectNoNow].m_presentData.m_cord_id.ToString(),
                                      DetaileObject3.UP_BUTTON.DISPOSAL,
                                      DetaileObject3.CENTER_BUTTON.RECEIVE,
                                      delegate
                                      {
                                          extraText = "売却する場合は[決定]を、売却しない場合は[キャンセル]を選択してください。";
                                          IResFontSystem.IResStringData[] strArray = null;
                                          if (m_presentObjList[(int)m_tag][m_listSelectNoNow].m_rarity >= 5)
                                          {
                                              strArray = new IResFontSystem.IResStringData[]
                                              {
                                            GameParameter.T("※※注意※※", 1f, Color.red),
                                            GameParameter.T("\nSRARE以上のカードを選択中です。",1f, Color.red ),
                                            GameParameter.T("\n" + m_presentObjList[(int)m_tag][m_listSelectNoNow].m_sale_cost + "CAPITALで、売却しますか？",1f, Color.white),
                                            GameParameter.T("\n" + GlobalDatas.m_userdata.m_capital,1f, Color.yellow),
                                            GameParameter.T("CAPITAL → ",1f, Color.white),
                                            GameParameter.T(IRes.Math.Common.CLAMP(999999999, 0, GlobalDatas.m_userdata.m_capital + m_presentObjList[(int)m_tag][m_listSelectNoNow].m_sale_cost).ToString(),1f, Color.red),
                                            GameParameter.T("CAPITAL",1f, Color.white)
                                              };
                                          }
                                          else
                                          {
                                              strArray = new IResFontSystem.IResStringData[]
                                              {
                                            GameParameter.T(m_presentObjList[(int)m_tag][m_listSelectNoNow].m_sale_cost + "CAPITALで、売却しますか？\n",1f, Color.white),
                                            GameParameter.T(GlobalDatas.m_userdata.m_capital.ToString(),1f, Color.yellow),
                                            GameParameter.T("CAPITAL → ",1f, Color.white),
                                            GameParameter.T(IRes.Math.Common.CLAMP(999999999, 0, GlobalDatas.m_userdata.m_capital + m_presentObjList[(int)m_tag][m_listSelectNoNow].m_sale_cost).ToString(),1f, Color.red ),
                                            GameParameter.T("CAPITAL",1f, Color.white)
                                              };
                                          }

                                          CautionObjectYesNo.createAddObject(
                                              delegate { connect_dispose();
                                                  extraText = string.Empty; },
                                              delegate { extraText = string.Empty; },
                                              strArray);
                                      },
                                      delegate
                                      {
                                          init_work_save();
                                          m_receiveIndexList.Clear();
                                          if (receiptPresentsReservation(m_listSelectNoNow))
                                          {
                                              m_receiveIndexList.Add(m_presentObjList[(int)m_tag][m_listSelectNoNow].m_presentData.m_id);
                                              endSave();
                                          }
                                      }
                                  ,
                                      null,
                                      0,
                                      m_presentObjList[(int)m_tag][m_listSelectNoNow].m_presentData.m_lv,
                                      m_presentObjList[(int)m_tag][m_listSelectNoNow].m_presentData.m_exp,
                                      m_presentObjList[(int)m_tag][m_listSelectNoNow].m_presentData.m_level_cap,
                                      m_is_illust: false,
                                      m_roop_enable: true,
                                      m_usingItemButtonMute: true
                                  );
        }
        else if (m_presentObjList[(int)m_tag][m_listSelectNoNow].getType() == (byte)PresentsType.UNIT)
        {
            m_detaileObj = new DetaileTest3_ID(new Vector3(0f, 0f, 0f),
                                      DetaileObject3.START.SLIDE_RIGHT,
                                      DetaileObject3.DATATYPE.ID_UNIT,
                                      m_presentObjList[(int)m_tag][m_listSelectNoNow].m_presentData.m_cord_id.ToString(),
                                      DetaileObject3.UP_BUTTON.DISPOSAL,
                                      DetaileObject3.CENTER_BUTTON.RECEIVE,
                                      delegate
                                      {
                                          extraText = "売却する場合は[決定]を、売却しない場合は[キャンセル]を選択してください。";
                                          IResFontSystem.IResStringData[] strArray = null;
                                          if (m_presentObjList[(int)m_tag][m_listSelectNoNow].m_rarity >= 5)
                                          {
                                              strArray = new IResFontSystem.IResStringData[]
                                              {
                                            GameParameter.T("※※注意※※", 1f, Color.red),
                                            GameParameter.T("\nSRARE以上のカードを選択中です。",1f, Color.red ),
                                            GameParameter.T("\n" + m_presentObjList[(int)m_tag][m_listSelectNoNow].m_sale_cost + "CAPITALで、売却しますか？",1f, Color.white),
                                            GameParameter.T("\n" + GlobalDatas.m_userdata.m_capital,1f, Color.yellow),
                                            GameParameter.T("CAPITAL → ",1f, Color.white),
                                            GameParameter.T(IRes.Math.Common.CLAMP(999999999, 0, GlobalDatas.m_userdata.m_capital + m_presentObjList[(int)m_tag][m_listSelectNoNow].m_sale_cost).ToString(),1f, Color.red),
                                            GameParameter.T("CAPITAL",1f, Color.white)
                                              };
                                          }
                                          else
                                          {
                                              strArray = new IResFontSystem.IResStringData[]
                                              {
                                            GameParameter.T(m_presentObjList[(int)m_tag][m_listSelectNoNow].m_sale_cost + "CAPITALで、売却しますか？\n",1f, Color.white),
                                            GameParameter.T(GlobalDatas.m_userdata.m_capital.ToString(),1f, Color.yellow),
                                            GameParameter.T("CAPITAL → ",1f, Color.white),
                                            GameParameter.T(IRes.Math.Common.CLAMP(999999999, 0, GlobalDatas.m_userdata.m_capital + m_presentObjList[(int)m_tag][m_listSelectNoNow].m_sale_cost).ToString(),1f, Color.red ),
                                            GameParameter.T("CAPITAL",1f, Color.white)
                                              };
                                          }

                                          CautionObjectYesNo.createAddObject(
                                              delegate { connect_dispose();
                                                  extraText = string.Empty; },
                                              delegate { extraText = string.Empty; },
                                              strArray);
                                      },
                                      delegate
                                      {
                                          init_work_save();
                                          m_receiveIndexList.Clear();
                                          if (receiptPresentsReservation(m_listSelectNoNow))
                                          {
                                              m_receiveIndexList.Add(m_presentObjList[(int)m_tag][m_listSelectNoNow].m_presentData.m_id);
                                              endSave();
                                          }
                                      },
                                      null,
                                      0,
                                      m_presentObjList[(int)m_tag][m_listSelectNoNow].m_presentData.m_lv,
                                      m_presentObjList[(int)m_tag][m_listSelectNoNow].m_presentData.m_exp,
                                      m_presentObjList[(int)m_tag][m_listSelectNoNow].m_presentData.m_level_cap,
                                      m_is_illust: false,
                                      m_roop_enable: true,
                                      m_usingItemButtonMute: true
                                  );
        }
        else if (m_presentObjList[(int)m_tag][m_listSelectNoNow].getType() == (byte)PresentsType.SHIP)
        {
            m_detaileObj = new DetaileTest3_ID(new Vector3(0f, 0f, 0f),
                                      DetaileObject3.START.SLIDE_RIGHT,
                                      DetaileObject3.DATATYPE.ID_WARSHIP,
                                      m_presentObjList[(int)m_tag][m_listSelectNoNow].m_presentData.m_cord_id.ToString(),
                                      DetaileObject3.UP_BUTTON.DISPOSAL,
                                      DetaileObject3.CENTER_BUTTON.RECEIVE,
                                      delegate
                                      {
                                          extraText = "売却する場合は[決定]を、売却しない場合は[キャンセル]を選択してください。";
                                          IResFontSystem.IResStringData[] strArray = null;
                                          if (m_presentObjList[(int)m_tag][m_listSelectNoNow].m_rarity >= 5)
                                          {
                                              strArray = new IResFontSystem.IResStringData[]
                                              {
                                            GameParameter.T("※※注意※※", 1f, Color.red),
                                            GameParameter.T("\nSRARE以上のカードを選択中です。",1f, Color.red ),
                                            GameParameter.T("\n" + m_presentObjList[(int)m_tag][m_listSelectNoNow].m_sale_cost + "CAPITALで、売却しますか？",1f, Color.white),
                                            GameParameter.T("\n" + GlobalDatas.m_userdata.m_capital,1f, Color.yellow),
                                            GameParameter.T("CAPITAL → ",1f, Color.white),
                                            GameParameter.T(IRes.Math.Common.CLAMP(999999999, 0, GlobalDatas.m_userdata.m_capital + m_presentObjList[(int)m_tag][m_listSelectNoNow].m_sale_cost).ToString(),1f, Color.red),
                                            GameParameter.T("CAPITAL",1f, Color.white)
                                              };
                                          }
                                          else
                                          {
                                              strArray = new IResFontSystem.IResStringData[]
                                              {
                                            GameParameter.T(m_presentObjList[(int)m_tag][m_listSelectNoNow].m_sale_cost + "CAPITALで、売却しますか？\n",1f, Color.white),
                                            GameParameter.T(GlobalDatas.m_userdata.m_capital.ToString(),1f, Color.yellow),
                                            GameParameter.T("CAPITAL → ",1f, Color.white),
                                            GameParameter.T(IRes.Math.Common.CLAMP(999999999, 0, GlobalDatas.m_userdata.m_capital + m_presentObjList[(int)m_tag][m_listSelectNoNow].m_sale_cost).ToString(),1f, Color.red ),
                                            GameParameter.T("CAPITAL",1f, Color.white)
                                              };
                                          }

                                          CautionObjectYesNo.createAddObject(
                                              delegate { connect_dispose();
                                                  extraText = string.Empty; },
                                              delegate { extraText = string.Empty; },
                                              strArray);
                                      },
                                      delegate
                                      {
                                          init_work_save();
                                          m_receiveIndexList.Clear();
                                          if (receiptPresentsReservation(m_listSelectNoNow))
                                          {
                                              m_receiveIndexList.Add(m_presentObjList[(int)m_tag][m_listSelectNoNow].m_presentData.m_id);
                                              endSave();
                                          }
                                      },
                                      null,
                                      0,
                                      m_presentObjList[(int)m_tag][m_listSelectNoNow].m_presentData.m_lv,
                                      m_presentObjList[(int)m_tag][m_listSelectNoNow].m_presentData.m_exp,
                                      m_presentObjList[(int)m_tag][m_listSelectNoNow].m_presentData.m_level_cap,
                                      m_is_illust: false,
                                      m_roop_enable: true,
                                      m_usingItemButtonMute: true
                                     );
        }
        else if (m_presentObjList[(int)m_tag][m_listSelectNoNow].getType() == (byte)PresentsType.OP)
        {
            m_detaileObj2 = new DetaileTest4(new Vector3(0f, 0f, 0f),
                                        DetaileObject4.START.SLIDE_RIGHT,
                                        DetaileObject4.DATATYPE.INDEX_OP,
                                        (m_presentObjList[(int)m_tag][m_listSelectNoNow].m_presentData.m_cord_id).ToString(),
                                        DetaileObject4.LEFT_BUTTON.END,
                                        DetaileObject4.CENTER_BUTTON.SALE,
                                        DetaileObject4.RIGHT_BUTTON.RECEIVE,
                                        null,
                                        delegate
                                        {
                                            extraText = "売却する場合は[決定]を、売却しない場合は[キャンセル]を選択してください。";
                                            IResFontSystem.IResStringData[] strArray = null;
                                            if (m_presentObjList[(int)m_tag][m_listSelectNoNow].m_rarity >= 5)
                                            {
                                                strArray = new IResFontSystem.IResStringData[]
                                                {
                                                GameParameter.T("※※注意※※", 1f, Color.red),
                                                GameParameter.T("\nSRARE以上のカードを選択中です。",1f, Color.red ),
                                                GameParameter.T("\n" + m_presentObjList[(int)m_tag][m_listSelectNoNow].m_sale_cost + "CAPITALで、売却しますか？",1f, Color.white),
                                                GameParameter.T("\n" + GlobalDatas.m_userdata.m_capital,1f, Color.yellow),
                                                GameParameter.T("CAPITAL → ",1f, Color.white),
                                                GameParameter.T(IRes.Math.Common.CLAMP(999999999, 0, GlobalDatas.m_userdata.m_capital + m_presentObjList[(int)m_tag][m_listSelectNoNow].m_sale_cost).ToString(),1f, Color.red),
                                                GameParameter.T("CAPITAL",1f, Color.white)
                                                };
                                            }
                                            else
                                            {
                                                strArray = new IResFontSystem.IResStringData[]
                                                { 
                                                GameParameter.T(m_presentObjList[(int)m_tag][m_listSelectNoNow].m_sale_cost + "CAPITALで、売却しますか？\n",1f, Color.white),
                                                GameParameter.T(GlobalDatas.m_userdata.m_capital.ToString(),1f, Color.yellow),
                                                GameParameter.T("CAPITAL → ",1f, Color.white),
                                                GameParameter.T(IRes.Math.Common.CLAMP(999999999, 0, GlobalDatas.m_userdata.m_capital + m_presentObjList[(int)m_tag][m_listSelectNoNow].m_sale_cost).ToString(),1f, Color.red ),
                                                GameParameter.T("CAPITAL",1f, Color.white)
                                                };
                                            }

                                            CautionObjectYesNo.createAddObject(
                                                delegate { connect_dispose();
                                                    extraText = string.Empty;},
                                                delegate { extraText = string.Empty; },
                                                strArray);

                                        },
                                        delegate
                                        {
                                            init_work_save();
                                            m_receiveIndexList.Clear();
                                            if (receiptPresentsReservation(m_listSelectNoNow))
                                            {
                                                m_receiveIndexList.Add(m_presentObjList[(int)m_tag][m_listSelectNoNow].m_presentData.m_id);
                                                endSave();
                                            }
                                        }
                                    );
        }


        // Only the popup created above is added to the scene.
        if (m_detaileObj != null)
        {
            MenuScene.m_instance.addGGeneObject(m_detaileObj);
        }
        if (m_detaileObj2 != null)
        {
            MenuScene.m_instance.addGGeneObject(m_detaileObj2);
        }
    }

    /// <summary>
    /// Reloads save data from the server with a fresh ticket. golist decides whether success opens
    /// the list scene or closes this popup.
    /// </summary>
    private void SaveDateToLocal(bool golist = false)
    {
        // Input stays blocked until the reload's handler clears the flag.
        m_connect = true;

        MenuScene.m_instance.connectStart(new NetworkThreadObject[]
		{
            // サーバー接続
			LocalSaveData.createGetTicketThread(MenuScene.m_instance, NetworkSetting.IS_DUMMY_CONNECT_PRESENTS),
			createLoadSaveDataThread(golist, NetworkSetting.IS_DUMMY_CONNECT_PRESENTS)
		});
    }

    // ソート判定
    public void SortManager(bool all = false)
    {
        // With all true every tab is sorted with its own settings; this is used after a page load.
        // Otherwise only the current tab is sorted. The scroll returns to the top in both cases.
        if (all)
        {
            for (int i = 0; i < 7; i++)
            {
                sort_category(i, m_sort_ud_flag[i], m_sort_type_flag[i], m_sort_rare_flag[i]);
            }
        }
        else
        {
            sort_category((int)m_tag, m_sort_ud_flag[(int)m_tag], m_sort_type_flag[(int)m_tag], m_sort_rare_flag[(int)m_tag]);
        }

        pageReset(false, true);
    }

    /// <summary>
    /// Rebuilds one tab list if needed, filters it by rarity, sorts it and reassigns row positions.
    /// sort_base 0 sorts ascending and any other value descending, while the serial tie-break stays
    /// ascending. sort_type 0 sorts by expiry time, 1 by m_orderNormal, 2 by m_orderCost, 3 by
    /// m_orderRarity and 4 by m_orderRange; other values leave the order as built.
    /// </summary>
    public void sort_category(int category_no, int sort_base, int sort_type, int sort_rare)
    {
        // A category outside the seven lists is ignored.
        if (category_no >= m_presentObjList.Count)
        {
            return;
        }

        // Rebuilds or appends only when createTypeList's conditions call for it; otherwise the
        // existing list is sorted as it stands.
        createTypeList(true, category_no);

        // レアだけ変わった時に共通で使おう。
        if (m_presentObjList[category_no].Count > 0)
        {
            List<PresentsObject> category_list = m_presentObjList[category_no];

            // レア指定箇所の初期化
            if ((sort_rare & (int)RARE_TYPE.RESET) == 0)
            {
                category_list.Clear();
            }

        }

        // 日付基準
        if (sort_type == 0)
        {
            // rev flips only the primary key. For example, sort_base 1 puts later expiry first,
            // while two entries with the same time stay in load order.
            int rev = sort_base == 0 ? 1 : -1;

            Comparison<PresentsObject> lc = (x, y) =>
            {
                int tc = rev * DateTime.Compare(x.m_presentData.m_time_extra, y.m_presentData.m_time_extra);
                if (tc != 0)
                {
                    return tc;
                }
                return x.m_presentData.m_serialNumber.CompareTo(y.m_presentData.m_serialNumber);
            };

            m_presentObjList[category_no].Sort(lc);
        }
        // ノーマル基準
        else if (sort_type == 1)
        {
            int rev = sort_base == 0 ? 1 : -1;

            Comparison<PresentsObject> lc = (x, y) =>
            {
                int tc = rev * x.m_orderNormal.CompareTo(y.m_orderNormal);
                if (tc != 0)
                {
                    return tc;
                }
                return x.m_presentData.m_serialNumber.CompareTo(y.m_presentData.m_serialNumber);
            };

            // ここでソート
            m_presentObjList[category_no].Sort(lc);
        }
        // コスト基準
        else if (sort_type == 2)
        {
            int rev = sort_base == 0 ? 1 : -1;

            Comparison<PresentsObject> lc = (x, y) =>
            {
                int tc = rev * x.m_orderCost.CompareTo(y.m_orderCost);
                if (tc != 0)
                {
                    return tc;
                }
                return x.m_presentData.m_serialNumber.CompareTo(y.m_presentData.m_serialNumber);
            };

            m_presentObjList[category_no].Sort(lc);
        }
        // RARITY
        else if (sort_type == 3)
        {
            int rev = sort_base == 0 ? 1 : -1;

            Comparison<PresentsObject> lc = (x, y) =>
            {
                int tc = rev * x.m_orderRarity.CompareTo(y.m_orderRarity);
                if (tc != 0)
                {
                    return tc;
                }
                return x.m_presentData.m_serialNumber.CompareTo(y.m_presentData.m_serialNumber);
            };

            m_presentObjList[category_no].Sort(lc);
        }
        // 武器射程基準
        else if (sort_type == 4)
        {
            int rev = sort_base == 0 ? 1 : -1;

            Comparison<PresentsObject> lc = (x, y) =>
            {
                int tc = rev * x.m_orderRange.CompareTo(y.m_orderRange);
                if (tc != 0)
                {
                    return tc;
                }
                return x.m_presentData.m_serialNumber.CompareTo(y.m_presentData.m_serialNumber);
            };

            m_presentObjList[category_no].Sort(lc);
        }

        // レアの判定
        if ((sort_rare & (int)RARE_TYPE.RESET) != 0)
        {
            if (category_no == 1 || category_no == 2 || category_no == 3)
            {
                // 適用出来ない奴を消す
                m_presentObjList[category_no].RemoveAll(v => !isRareCheck(sort_rare, v.m_rarity));
            }
        }

        // ポジション補正
        var list = m_presentObjList[category_no];
        // Positions are reassigned after sorting and filtering because drawing and touch tests use
        // m_pos, not the list index.
        for (int i = 0; i < list.Count; ++i)
        {
            list[i].m_pos = new Vector2(10, 5 + i * 150);
        }
    }

    /// <summary>
    /// Maps rarity n (1 to 8) to bit 1 &lt;&lt; (n - 1) of sort_rare. For example, sort_rare 20 (16
    /// + 4) accepts rarity 3 and 5 only. Rarity 0, or any value above 8, never passes.
    /// </summary>
    public bool isRareCheck(int sort_rare, byte card_rare)
    {
        if ((sort_rare & (int)RARE_TYPE.NORMAL) != 0 && card_rare == 1)
        {
            return true;
        }
        if ((sort_rare & (int)RARE_TYPE.NORMAL_P) != 0 && card_rare == 2)
        {
            return true;
        }
        if ((sort_rare & (int)RARE_TYPE.RARE) != 0 && card_rare == 3)
        {
            return true;
        }
        if ((sort_rare & (int)RARE_TYPE.RARE_P) != 0 && card_rare == 4)
        {
            return true;
        }
        if ((sort_rare & (int)RARE_TYPE.SRARE) != 0 && card_rare == 5)
        {
            return true;
        }
        if ((sort_rare & (int)RARE_TYPE.URARE) != 0 && card_rare == 6)
        {
            return true;
        }

		if ((sort_rare & (int)RARE_TYPE.LEGEND) != 0 && card_rare == 7)
		{
			return true;
		}

		if ((sort_rare & (int)RARE_TYPE.SLEGEND) != 0 && card_rare == 8)
		{
			return true;
		}
        return false;
    }

    // ソート設定画面の終了時に呼び出される
    // sort_ud,sort_tyep,sort_rareの更新くんソート　レア
    private void sortEndCall(int sort_ud, int sort_tyep, int sort_rare)
    {
        // Compares each returned value with the current tab's stored one, so reopening and closing
        // the filter without changes triggers no re-sort.
        bool sort_change = false;

        // 更新くんソートの更新
        if (m_sort_ud_flag[(int)m_tag] != sort_ud)
        {
            m_sort_ud_flag[(int)m_tag] = sort_ud;
            sort_change = true;
        }

        // その他ソートの更新
        if (m_sort_type_flag[(int)m_tag] != sort_tyep)
        {
            m_sort_type_flag[(int)m_tag] = sort_tyep;
            sort_change = true;
        }

        // レアリティソートの更新
        int before_rare_flag = m_sort_rare_flag[(int)m_tag];
        if (before_rare_flag != sort_rare)
        {
            m_sort_rare_flag[(int)m_tag] = sort_rare;
            // A rebuild is needed only when the new flags turn on a bit that was off: a narrower
            // filter can be applied to the current list, but a wider one needs the removed rows
            // back. For example, 0b0011 to 0b0111 gives ~before & new = 0b0100, so a rebuild;
            // 0b0111 to 0b0011 gives 0.
            m_recreateList = (~before_rare_flag & sort_rare) != 0;
            sort_change = true;
        }

        // ソートの変更があった場合はソートし直しとSave
        if (sort_change)
        {
            // Sorts with the updated flags, then stores them in LocalSaveData;
            // _returnAnimeStartFunc writes that out with save_file.
            SortManager();
            LocalSaveData.m_presentSort_ud[(int)m_tag] = (byte)m_sort_ud_flag[(int)m_tag];
            LocalSaveData.m_presentSort_type[(int)m_tag] = (byte)m_sort_type_flag[(int)m_tag];
            LocalSaveData.m_presentSort_rare[(int)m_tag] = m_sort_rare_flag[(int)m_tag];
        }
    }

    // プレゼント一覧の取得
    private NetworkThreadObject createLoadPresentsThread(bool dummy = true)
    {
        // Requests one page of presents starting at m_offset_num. The success handler queues the
        // merge for the main thread: it skips ids already loaded, converts the time string, stamps
        // serial numbers, recounts expiries and sorts all tabs again. Failure responses and errors
        // only clear m_connect.
        return new NetworkThreadObject(
            new NetworkThreadObject.connectSetup(delegate
            {
                return new get_present_list_Q() { user_id = (int)GlobalDatas.m_userdata.m_userID, offset = m_offset_num };
            }),
            MenuScene.m_instance.createSuccessCall(new NetworkThreadObject.connectSuccess(delegate (GssProtocolBase r)
            {
                if (r == null)
                {
                    m_connect = false;
                    return;
                }

                get_present_list_R temp = (get_present_list_R)r;
                if (temp.success == 0)
                {
                    m_connect = false;
                    return;
                }

                // Work that touches the lists is queued, so it runs inside _main and not in the
                // network callback.
                m_eventQueue.enqueue(new Action(delegate
                {
                    m_present_num = temp.all_num;
                    // Remembering the earlier count lets createTypeList append only this page.
                    m_beforeItem_num = m_presentData.Count;
                    m_update_limit_num = temp.update_limit_num;

                    // 取得済みIDの重複排除
                    HashSet<string> idSet = new HashSet<string>();
                    // The set starts with every loaded id, so repeats both against earlier pages
                    // and within this page are caught.
                    for (int i = 0; i < m_presentData.Count; i++)
                    {
                        idSet.Add(m_presentData[i].m_id);
                    }

                    for (int i = 0; i < temp.num; i++)
                    {
                        PresentData d = PresentData.createObject(temp.present_list[i]);
                        // A duplicate is skipped and also taken off the total, so loaded/total can
                        // still become equal. For example, all_num 120 with 3 duplicates leaves
                        // 117.
                        if (!idSet.Add(d.m_id))
                        {
                            m_present_num--;
                            continue;
                        }

                        // The time string is read as ten digits, YYMMDDhhmm, and the year gets a
                        // 20 prefix. Non-digit characters make int.Parse throw. m_time is then
                        // replaced by the display form with year, month and day markers.
                        string year = "20" + d.m_time[0].ToString() + d.m_time[1].ToString();
                        string month = d.m_time[2].ToString() + d.m_time[3].ToString();
                        string day = d.m_time[4].ToString() + d.m_time[5].ToString();
                        string hour = d.m_time[6].ToString() + d.m_time[7].ToString();
                        string minute = d.m_time[8].ToString() + d.m_time[9].ToString();

                        d.m_time_extra = new DateTime(int.Parse(year), int.Parse(month), int.Parse(day), int.Parse(hour), int.Parse(minute), 0);
                        d.m_time = year + "年" + month + "月" + day + "日 " + hour + ":" + minute;
                        // Serial numbers keep increasing across pages, so the sort tie-break
                        // follows load order over the whole list.
                        d.m_serialNumber = m_serialCounter++;
                        m_presentData.Add(d);
                    }

                    checkTimeLimit();
                    m_offset_num = m_presentData.Count;
                    // Sorting every tab also runs createTypeList, which appends the new page to
                    // each list before sorting.
                    SortManager(true);
                }));

                LocalSaveData.deleteTicketID();
                // Cleared here, before the queued merge runs. Because _main executes the queue
                // before it reads input, no touch sees the lists without the merged page.
                m_connect = false;
            })),
            MenuScene.m_instance.createErrorCall(new MenuScene.addCallback(delegate
            {
                m_connect = false;
            })),
            dummy, 200, 0, false, string.Empty);
    }

    // 所持枠の取得
    private NetworkThreadObject createLoadStorage(bool dummy = true)
    {
        return new NetworkThreadObject(
            new NetworkThreadObject.connectSetup(delegate
            {
                return new get_storage_info_Q() { user_id = LocalSaveData.getUserID() };
            }),
            MenuScene.m_instance.createSuccessCall(new NetworkThreadObject.connectSuccess(delegate (GssProtocolBase r)
            {
                // Stores the four storage capacities used by receiptPresentsReservation. A cast or
                // assignment failure is logged and clears m_connect.
                try
                {
                    if (r == null)
                    {
                        m_connect = false;
                        return;
                    }

                    get_storage_info_R res = (get_storage_info_R)r;
                    GlobalDatas.m_userdata.m_unit_storage = res.unit_storage;
                    GlobalDatas.m_userdata.m_ship_storage = res.ship_storage;
                    GlobalDatas.m_userdata.m_char_storage = res.character_storage;
                    GlobalDatas.m_userdata.m_op_storage = res.option_part_storage;
                }
                catch (Exception e)
                {
                    m_connect = false;
                    PsUtility.PrintStackTrace(e);
                }
            })),
            MenuScene.m_instance.createErrorCall(new MenuScene.addCallback(delegate
            {
                m_connect = false;
            })),
            dummy, 200, 0, false, string.Empty);
    }

    // サーバー時刻の取得後、プレゼント一覧を取得
    private NetworkThreadObject createTimeThread(bool dummy = true)
    {
        return new NetworkThreadObject(
            new NetworkThreadObject.connectSetup(delegate
            {
                return new get_time_Q() { user_id = LocalSaveData.getUserID() };
            }),
            MenuScene.m_instance.createSuccessCall(new NetworkThreadObject.connectSuccess(delegate (GssProtocolBase r)
            {
                get_time_R res = (get_time_R)r;
                string year = "20" + res.time[0].ToString() + res.time[1].ToString();
                string month = res.time[2].ToString() + res.time[3].ToString();
                string day = res.time[4].ToString() + res.time[5].ToString();
                string hour = res.time[6].ToString() + res.time[7].ToString();
                string minute = res.time[8].ToString() + res.time[9].ToString();
                // Parsed the same YYMMDDhhmm way as present times. The presents request is queued
                // only after this succeeds, so checkTimeLimit uses the server time from the same
                // load.
                m_timeTmep = new DateTime(int.Parse(year), int.Parse(month), int.Parse(day), int.Parse(hour), int.Parse(minute), 0);

                MenuScene.m_instance.addConnectObject(new NetworkThreadObject[]
                {
                    createLoadPresentsThread(dummy)
                });
            })),
            MenuScene.m_instance.createErrorCall(new MenuScene.addCallback(delegate
            {
                m_connect = false;
            })),
            dummy, 200, 0, false, string.Empty);
    }

    // ユーザー情報の取得
    private NetworkThreadObject createBaseTopLoadUserInfoThread(bool dummy = true)
    {
        // The term id is read once, when the thread is built, and used when the request is set up.
        string termIDTemp = LocalSaveData.getTermID();
        NetworkThreadObject thread = new NetworkThreadObject(
            new NetworkThreadObject.connectSetup(delegate
            {
                return new load_user_data_Q() { user_id = LocalSaveData.getUserID(), term_id = termIDTemp };
            }),
            MenuScene.m_instance.createSuccessCall(new NetworkThreadObject.connectSuccess(delegate (GssProtocolBase r)
            {
                // Updates EN through updateTime, plus m_maxEN, m_colonyLevel, m_friend_max,
                // m_coin, m_coliseum and LocalSaveData.m_present_box_disposal_num. Any exception
                // in this handler is ignored, and m_connect is left to the other requests.
                try
                {
                    if (r == null)
                    {
                        return;
                    }

                    load_user_data_R res = (load_user_data_R)r;
                    GlobalDatas.m_userdata.updateTime(res.en_num, GlobalDatas.m_userdata.m_baseTime);
                    GlobalDatas.m_userdata.m_maxEN = res.en_max;
                    GlobalDatas.m_userdata.m_colonyLevel = res.base_lv;
                    GlobalDatas.m_userdata.m_friend_max = res.friend_max;
                    GlobalDatas.m_userdata.m_coin = res.quest_key;
                    GlobalDatas.m_userdata.m_coliseum = res.gc_ticket;
                    LocalSaveData.m_present_box_disposal_num = res.present_box_disposal_num;
                }
                catch (Exception)
                {
                }
            })),
            MenuScene.m_instance.createErrorCall(new MenuScene.addCallback(delegate
            {
            })),
            dummy, 200, 0, false, string.Empty);
        return thread;
    }

    // 受け取りの送信
    private void endSave()
    {
        // In dummy mode nothing is sent and nothing is applied locally.
        if (NetworkSetting.IS_DUMMY_CONNECT_PRESENTS)
        {
            m_connect = false;
            return;
        }

        // With no ids the local step runs at once and reports that nothing could be received.
        if (m_receiveIndexList.Count == 0)
        {
            receivedataToLocal();
            return;
        }

        m_connect = true;
        // The ticket request is listed before the update request, which reads the ticket id when
        // its request is set up. The ticket callback clears m_connect and deletes the ticket id.
        MenuScene.m_instance.connectStart(new NetworkThreadObject[]
        {
            LocalSaveData.createGetTicketThread(MenuScene.m_instance, NetworkSetting.IS_DUMMY_CONNECT_PRESENTS, new LocalSaveData.Callback(delegate
            {
                m_connect = false;
                LocalSaveData.deleteTicketID();
            })),
            createReceivePresentsThread(NetworkSetting.IS_DUMMY_CONNECT_PRESENTS)
        });
    }

    private NetworkThreadObject createReceivePresentsThread(bool dummy = true)
    {
        // ids refers to m_receiveIndexList itself, so the request sends whatever the list holds
        // when the setup delegate runs. On success the server's limit is stored,
        // receivedataToLocal is queued for the main thread, and any open detail popup is closed.
        List<string> ids = m_receiveIndexList;

        return new NetworkThreadObject(
            new NetworkThreadObject.connectSetup(delegate
            {
                // The id count is sent as a short, next to the ids themselves.
                return new update_present_Q()
                {
                    user_id = (int)GlobalDatas.m_userdata.m_userID,
                    ticket_id = LocalSaveData.getTicketID(),
                    num = (short)ids.Count,
                    catch_array = ids.ToArray()
                };
            }),
            MenuScene.m_instance.createSuccessCall(new NetworkThreadObject.connectSuccess(delegate (GssProtocolBase r)
            {
                if (r == null)
                {
                    return;
                }

                update_present_R res = (update_present_R)r;
                // A failed update applies nothing; the selection and reservations stay until the
                // user cancels.
                if (res.success == 0)
                {
                    m_connect = false;
                    LocalSaveData.deleteTicketID();
                    return;
                }

                m_limit_num = res.limit_num;
                m_connect = false;
                LocalSaveData.deleteTicketID();
                // Queued so that the local data and the lists change on the main thread, after
                // m_limit_num is already set.
                m_eventQueue.enqueue(new Action(receivedataToLocal));

                if (m_detaileObj != null)
                {
                    m_detaileObj._returnAnimeStartFunc();
                }
                if (m_detaileObj2 != null)
                {
                    m_detaileObj2._returnAnimeStartFunc();
                }
            })),
            MenuScene.m_instance.createErrorCall(new MenuScene.addCallback(delegate
            {
                m_connect = false;
                LocalSaveData.deleteTicketID();
            })),
            dummy, 200, 0, true, string.Empty);
    }

    // 単体売却の送信
    private void connect_dispose()
    {
        m_connect = true;
        MenuScene.m_instance.connectStart(new NetworkThreadObject[]
        {
            LocalSaveData.createGetTicketThread(MenuScene.m_instance, NetworkSetting.IS_DUMMY_CONNECT_PRESENTS),
            createDisposelThread(NetworkSetting.IS_DUMMY_CONNECT_PRESENTS)
        });
    }

    private NetworkThreadObject createDisposelThread(bool dummy = true)
    {
        // Captures the selected row's id and sale cost when the thread is built, so later changes
        // to the selection do not affect the request. On success the server's capital replaces the
        // local value, the row is queued for removal, and a result dialog closes any open detail
        // popup when dismissed.
        List<string> ids = new List<string>();
        int capital = 0;
        ids.Add(m_presentObjList[(int)m_tag][m_listSelectNoNow].m_presentData.m_id);
        capital = m_presentObjList[(int)m_tag][m_listSelectNoNow].m_sale_cost;

        return new NetworkThreadObject(
            new NetworkThreadObject.connectSetup(delegate
            {
                return new disposal_present_Q()
                {
                    user_id = (int)GlobalDatas.m_userdata.m_userID,
                    ticket_id = LocalSaveData.getTicketID(),
                    num = ids.Count,
                    disposal_list = ids.ToArray(),
                    capital = capital
                };
            }),
            MenuScene.m_instance.createSuccessCall(new NetworkThreadObject.connectSuccess(delegate (GssProtocolBase r)
            {
                if (r == null)
                {
                    return;
                }

                disposal_present_R res = (disposal_present_R)r;
                // Anything other than 1 counts as failure; the row stays in the list.
                if (res.success != 1)
                {
                    m_connect = false;
                    LocalSaveData.deleteTicketID();
                    return;
                }

                // The server's capital is used as-is, not added locally, so the local value
                // matches the server.
                GlobalDatas.m_userdata.m_capital = res.capital;
                LocalSaveData.deleteTicketID();
                // m_receiveIndexList is set to just the sold id, because remove() works from that
                // list.
                m_receiveIndexList.Clear();
                m_receiveIndexList.Add(m_presentObjList[(int)m_tag][m_listSelectNoNow].m_presentData.m_id);
                m_eventQueue.enqueue(new Action(remove));
                m_connect = false;

                IResFontSystem.IResStringData[] strArray = new IResFontSystem.IResStringData[]
                {
                    GameParameter.T("売却しました。\n", 1f, Color.white),
                    GameParameter.T(GlobalDatas.m_userdata.m_capital.ToString(), 1f, Color.red),
                    GameParameter.T("CAPITAL", 1f, Color.white)
                };
                extraText = "画面をタッチしてください。";
                CautionObjectOk.createAddObject(delegate
                {
                    if (m_detaileObj != null)
                    {
                        m_detaileObj._returnAnimeStartFunc();
                    }
                    if (m_detaileObj2 != null)
                    {
                        m_detaileObj2._returnAnimeStartFunc();
                    }
                    extraText = string.Empty;
                }, strArray);
            })),
            MenuScene.m_instance.createErrorCall(new MenuScene.addCallback(delegate
            {
                m_connect = false;
            })),
            dummy, 200, 0, false, string.Empty);
    }

    // セーブデータの再取得
    private NetworkThreadObject createLoadSaveDataThread(bool golist, bool dummy = true)
    {
        return new NetworkThreadObject(
            new NetworkThreadObject.connectSetup(delegate
            {
                return new load_save_data_Q() { user_id = LocalSaveData.getUserID() };
            }),
            MenuScene.m_instance.createSuccessCall(new NetworkThreadObject.connectSuccess(delegate (GssProtocolBase r)
            {
                if (r == null)
                {
                    m_connect = false;
                    return;
                }

                load_save_data_R res = (load_save_data_R)r;
                if (res.success == 0)
                {
                    m_connect = false;
                    return;
                }

                // The server copy replaces the local user data before the popup either navigates
                // or closes.
                GlobalDatas.m_userdata.createDataToServer(res.save_data[0]);
                m_connect = false;
                LocalSaveData.deleteTicketID();

                if (golist)
                {
                    m_goList = true;
                }
                else
                {
                    // The close animation ends in _returnAnimeEndFunc, and
                    // base._returnAnimeStartFunc starts it.
                    popup.setEndMode(new GGenePopObject.CALLBACK(delegate
                    {
                        _returnAnimeEndFunc();
                    }));
                    base._returnAnimeStartFunc();
                }
            })),
            MenuScene.m_instance.createErrorCall(new MenuScene.addCallback(delegate
            {
                m_connect = false;
            })),
            dummy, 200, 0, false, string.Empty);
    }

    /// <summary>
    /// Refreshes the V3 item counts that the capacity check reads for V3 item types. Exceptions and
    /// errors are ignored.
    /// </summary>
    public NetworkThreadObject createV3LoadItemListThread(bool dummy = true)
    {
        return new NetworkThreadObject(
            new NetworkThreadObject.connectSetup(delegate
            {
                return new v3_load_all_item_list_Q() { user_id = LocalSaveData.getUserID() };
            }),
            MenuScene.m_instance.createSuccessCall(new NetworkThreadObject.connectSuccess(delegate (GssProtocolBase r)
            {
                try
                {
                    if (r == null)
                    {
                        return;
                    }

                    v3_load_all_item_list_R res = (v3_load_all_item_list_R)r;
                    GlobalDatas_V3.m_userdata.createDataToServer(res);
                }
                catch (Exception)
                {
                }
            })),
            MenuScene.m_instance.createErrorCall(new MenuScene.addCallback(delegate
            {
            })),
            dummy, 200, 0, false, string.Empty);
    }

    /// <summary>
    /// Replaces the V3 item master list, which supplies the names for V3 entries and their limit
    /// messages, and records the master version for the V3 item database.
    /// </summary>
    public NetworkThreadObject createGetAllMasterItemThread(bool dummy = true)
    {
        return new NetworkThreadObject(
            new NetworkThreadObject.connectSetup(delegate
            {
                return new v3_get_all_master_item_Q() { dummy = 1 };
            }),
            MenuScene.m_instance.createSuccessCall(new NetworkThreadObject.connectSuccess(delegate (GssProtocolBase r)
            {
                if (r == null)
                {
                    return;
                }

                v3_get_all_master_item_R res = (v3_get_all_master_item_R)r;

                // The list is cleared before refilling, so entries dropped from the master do not
                // remain.
                DataBaseV3Item.m_itemInfoList.Clear();
                DataBaseManager_V3.updateVersion(LocalSaveData.master_version, DataBaseManager_V3.DB_TYPE.V3ITEM_DB);
                for (int i = 0; i < res.num; i++)
                {
                    DataBaseV3Item.m_itemInfoList.Add(DataBaseV3Item.V3ItemInfo.createObject(res.item_master[i]));
                }
            })),
            MenuScene.m_instance.createErrorCall(new MenuScene.addCallback(delegate
            {
                m_connect = false;
            })),
            dummy, 200, 0, false, string.Empty);
    }

    /// <summary>
    /// Shows a one-button notice with the given message. The guidance text asks for a touch until
    /// the notice is dismissed.
    /// </summary>
    public void setCautionPossessionLimit(string message)
    {
        extraText = "画面をタッチしてください。";
        CautionObjectOk.createAddObject(delegate
        {
            extraText = string.Empty;
        }, new IResFontSystem.IResStringData[]
        {
            IResFontSystem.IResStringData.createObject(message, 1f, Color.white)
        });
    }

    /// <summary>
    /// Result dialog for zero or several received entries. Dismissing it returns to single mode,
    /// closes any detail popup and rebuilds the layout without moving the scroll.
    /// </summary>
    public void setCautionMultipleAcceptance(int num)
    {
        extraText = "画面をタッチしてください。";
        if (num == 0)
        {
            CautionObjectOk.createAddObject(delegate
            {
                extraText = string.Empty;
                m_state = PAGESTATE.SINGEL;
                if (m_detaileObj != null)
                {
                    m_detaileObj._returnAnimeStartFunc();
                }
                if (m_detaileObj2 != null)
                {
                    m_detaileObj2._returnAnimeStartFunc();
                }
                setObj(false);
                pageReset(false, false);
            }, new IResFontSystem.IResStringData[]
            {
                IResFontSystem.IResStringData.createObject("受け取れるものがありませんでした。", 1f, Color.white)
            });
        }
        else
        {
            IResFontSystem.IResStringData[] strArray = null;
            // A nonzero m_limit_num selects the message that the bulk receive was limited to num
            // entries, and the dismissal clears it.
            if (m_limit_num == 0)
            {
                strArray = new IResFontSystem.IResStringData[]
                {
                    GameParameter.T(string.Format("{0}件", num), 1f, Color.yellow),
                    GameParameter.T("受け取りました。", 1f, Color.white)
                };
            }
            else
            {
                strArray = new IResFontSystem.IResStringData[]
                {
                    GameParameter.T("現在、サーバー混雑中により\n", 1f, Color.white),
                    GameParameter.T("一括受け取りを", 1f, Color.white),
                    GameParameter.T(string.Format("{0}件", num), 1f, Color.yellow),
                    GameParameter.T("に制限しております。", 1f, Color.white)
                };
            }

            CautionObjectOk.createAddObject(delegate
            {
                m_limit_num = 0;
                extraText = string.Empty;
                m_state = PAGESTATE.SINGEL;
                if (m_detaileObj != null)
                {
                    m_detaileObj._returnAnimeStartFunc();
                }
                if (m_detaileObj2 != null)
                {
                    m_detaileObj2._returnAnimeStartFunc();
                }
                setObj(false);
                pageReset(false, false);
            }, strArray);
        }
    }

    /// <summary>
    /// Result dialog for one received entry. Dismissing it closes any open detail popup but does
    /// not change the mode or layout.
    /// </summary>
    public void setCautionAcceptance(string name)
    {
        extraText = "画面をタッチしてください。";
        IResFontSystem.IResStringData[] strArray = new IResFontSystem.IResStringData[]
        {
            GameParameter.T(name, 1f, Color.yellow),
            GameParameter.T("\nを受け取りました。", 1f, Color.white)
        };
        CautionObjectOk.createAddObject(delegate
        {
            extraText = string.Empty;
            if (m_detaileObj != null)
            {
                m_detaileObj._returnAnimeStartFunc();
            }
            if (m_detaileObj2 != null)
            {
                m_detaileObj2._returnAnimeStartFunc();
            }
        }, strArray);
    }

    // 受け取り可能チェックと予約
    public bool receiptPresentsReservation(int index, bool allselect = false, bool advance_check = false)
    {
        // Checks whether one more entry of this row's type fits: the owned amount plus the
        // reserved amount, plus the entry's value for counted resources, must stay within the cap.
        // On success the amount is reserved unless advance_check is set. For any type the result
        // is false once m_mult_list holds m_update_limit_num entries. A failure shows message
        // unless allselect is set.
        bool result = false;
        string message = string.Empty;
        PresentsObject present = m_presentObjList[(int)m_tag][index];

        switch (present.getType())
        {
            case (byte)PresentsType.UNIT:
                // Example: storage 100 with 98 owned and 1 reserved gives 100 > 99, so the check
                // passes and 2 are reserved. The next check has 100 > 100 and fails.
                if (GlobalDatas.m_userdata.m_unit_storage > GlobalDatas.m_userdata.m_units.Count + m_saveSpaceMS)
                {
                    if (!advance_check)
                    {
                        m_saveSpaceMS++;
                    }
                    result = true;
                }
                else
                {
                    message = "ＭＳリスト\nが上限に達しているため受け取れません。";
                }
                break;
            case (byte)PresentsType.SHIP:
                if (GlobalDatas.m_userdata.m_ship_storage > GlobalDatas.m_userdata.m_ships.Count + m_saveSpaceWS)
                {
                    if (!advance_check)
                    {
                        m_saveSpaceWS++;
                    }
                    result = true;
                }
                else
                {
                    message = "戦艦リスト\nが上限に達しているため受け取れません。";
                }
                break;
            case (byte)PresentsType.CHARA:
                if (GlobalDatas.m_userdata.m_char_storage > GlobalDatas.m_userdata.m_chars.Count + m_saveSpaceChara)
                {
                    if (!advance_check)
                    {
                        m_saveSpaceChara++;
                    }
                    result = true;
                }
                else
                {
                    message = "キャラクターリスト\nが上限に達しているため受け取れません。";
                }
                break;
            case (byte)PresentsType.OP:
                if (GlobalDatas.m_userdata.m_op_storage > GlobalDatas.m_userdata.m_ops.Count + m_saveSpaceOP)
                {
                    if (!advance_check)
                    {
                        m_saveSpaceOP++;
                    }
                    result = true;
                }
                else
                {
                    message = "ＯＰリスト\nが上限に達しているため受け取れません。";
                }
                break;
            case (byte)PresentsType.ITEM:
                // An item the user does not already hold matches no owned entry, so result stays
                // false with an empty message.
                for (int i = 0; i < GlobalDatas.m_userdata.m_items.Count; i++)
                {
                    if (present.getID() == GlobalDatas.m_userdata.m_items[i].id)
                    {
                        // The cap for each item comes from QuestItemController.GetMaxItemNumber;
                        // this is a one-unit check, since an item present adds one.
                        int max = ALVEDEX.Scene.Common.Quest.QuestItemController.GetMaxItemNumber(GlobalDatas.m_userdata.m_items[i].id);
                        if (max > GlobalDatas.m_userdata.m_items[i].m_num + m_saveSpaceItem[i])
                        {
                            if (!advance_check)
                            {
                                m_saveSpaceItem[i]++;
                            }
                            result = true;
                            break;
                        }
                        message = "このアイテムは上限に達しているため受け取れません。";
                        break;
                    }
                }
                break;
            case (byte)PresentsType.CAPITAL:
                // Counted resources compare the total after adding this entry's value. Example:
                // capital 999,990,000 with 5,000 reserved and a 10,000 entry gives 1,000,005,000,
                // over the 999999999 cap, so the check fails.
                if (999999999 >= GlobalDatas.m_userdata.m_capital + m_saveSpaceCapital + present.getValue())
                {
                    if (!advance_check)
                    {
                        m_saveSpaceCapital += present.getValue();
                    }
                    result = true;
                }
                else
                {
                    message = "CAPITAL\nが上限に達しているため受け取れません。";
                }
                break;
            case (byte)PresentsType.MONEY:
                // MONEY, GASHA_NORMAL and REBUILD have no cap here and always pass the type check.
                result = true;
                break;
            case (byte)PresentsType.G_COLOSSEUM:
                if (9999 >= GlobalDatas.m_userdata.m_coliseum + m_saveSpaceColiseum + present.getValue())
                {
                    if (!advance_check)
                    {
                        m_saveSpaceColiseum += present.getValue();
                    }
                    result = true;
                }
                else
                {
                    message = "Ｇコロシアムチケット\nが上限に達しているため受け取れません。";
                }
                break;
            case (byte)PresentsType.GASHA_FREE:
                // The ticket checks compare owned plus reserved, without the entry's value, with a
                // strict less-than against 999; the value is still added to the reservation.
                if (999 > GlobalDatas.m_userdata.m_free_ticket + m_saveSpaceFreeticket)
                {
                    if (!advance_check)
                    {
                        m_saveSpaceFreeticket += present.getValue();
                    }
                    result = true;
                }
                else
                {
                    message = "フリーガシャ券\nが上限に達しているため受け取れません。";
                }
                break;
            case (byte)PresentsType.GASHA_NORMAL:
                result = true;
                break;
            case (byte)PresentsType.GASHA_GOLD:
                if (999 > GlobalDatas.m_userdata.m_gold_ticket + m_saveSpaceGoldticket)
                {
                    if (!advance_check)
                    {
                        m_saveSpaceGoldticket += present.getValue();
                    }
                    result = true;
                }
                else
                {
                    message = "ゴールドガシャ券\nが上限に達しているため受け取れません。";
                }
                break;
            case (byte)PresentsType.DESIGN:
                if (9999 >= GlobalDatas.m_userdata.m_design_num + m_saveSpaceDesign + present.getValue())
                {
                    if (!advance_check)
                    {
                        m_saveSpaceDesign += present.getValue();
                    }
                    result = true;
                }
                else
                {
                    message = "設計図\nが上限に達しているため受け取れません。";
                }
                break;
            case (byte)PresentsType.QUEST:
                if (30000 >= GlobalDatas.m_userdata.m_coin + m_saveSpaceQuest + present.getValue())
                {
                    if (!advance_check)
                    {
                        m_saveSpaceQuest += present.getValue();
                    }
                    result = true;
                }
                else
                {
                    message = "クエストキー\nが上限に達しているため受け取れません。";
                }
                break;
            case (byte)PresentsType.REBUILD:
                result = true;
                break;
            case (byte)PresentsType.FLEA_MARKET_FREE:
                if (6 >= GlobalDatas.m_userdata.m_flea_market_free + m_saveSpaceFleaMarketFree + present.getValue())
                {
                    if (!advance_check)
                    {
                        m_saveSpaceFleaMarketFree += present.getValue();
                    }
                    result = true;
                }
                else
                {
                    message = "無料フリマチケット\nが上限に達しているため受け取れません。";
                }
                break;
            case (byte)PresentsType.FLEA_MARKET_PAY:
                if (100 >= GlobalDatas.m_userdata.m_flea_market_pay + m_saveSpaceFleaMarketPay + present.getValue())
                {
                    if (!advance_check)
                    {
                        m_saveSpaceFleaMarketPay += present.getValue();
                    }
                    result = true;
                }
                else
                {
                    message = "フリマチケット\nが上限に達しているため受け取れません。";
                }
                break;
            case (byte)PresentsType.GASHA_PLATINUM:
                if (999 > GlobalDatas.m_userdata.m_platinum_ticket + m_saveSpacePlatinumticket)
                {
                    if (!advance_check)
                    {
                        m_saveSpacePlatinumticket += present.getValue();
                    }
                    result = true;
                }
                else
                {
                    message = "プラチナガシャ券\nが上限に達しているため受け取れません。";
                }
                break;
            case (byte)PresentsType.UNIT_LEVELUP:
            case (byte)PresentsType.CHARA_LEVELUP:
            case (byte)PresentsType.UNIT_CORE:
            case (byte)PresentsType.CHARA_CORE:
            case (byte)PresentsType.DEVELOP_ITEM:
            case (byte)PresentsType.CALL_ITEM:
            case (byte)PresentsType.CRUNCH_ITEM:
            case (byte)PresentsType.RECOVER_ITEM:
                {
                    // V3 items are keyed by the card id as text; a missing key is added with 0
                    // reserved before it is read.
                    string key = present.m_presentData.m_cord_id.ToString();
                    if (!m_saveSpaceV3Item.ContainsKey(key))
                    {
                        m_saveSpaceV3Item.Add(key, 0);
                    }

                    // The V3 cap is compared with owned + reserved + value using a strict
                    // less-than against 100000.
                    if (100000 > GlobalDatas_V3.m_userdata.m_v3ItemDatas[key].m_num + m_saveSpaceV3Item[key] + present.getValue())
                    {
                        if (!advance_check)
                        {
                            m_saveSpaceV3Item[key] += present.getValue();
                        }
                        result = true;
                    }
                    else
                    {
                        message = DataBaseV3Item.searchIDInfo(key).name + "\nが上限に達しているため受け取れません。";
                    }
                }
                break;
        }

        // Applied after the type check, so the selection cap overrides a capacity pass.
        if (m_mult_list.Count >= m_update_limit_num)
        {
            result = false;
            message = "受け取り可能数\nの上限に達しているため選択できません。";
        }

        if (!result && !allselect)
        {
            setCautionPossessionLimit(message);
        }

        return result;
    }

    // 受け取り予約の解除
    public void receiptPresentsReservation_release(int index)
    {
        // Undoes one reservation of this row's type by the amount receiptPresentsReservation
        // added, with each counter clamped at 0. MONEY, GASHA_NORMAL, REBUILD and unlisted types
        // change nothing.
        PresentsObject present = m_presentObjList[(int)m_tag][index];

        switch (present.getType())
        {
            case (byte)PresentsType.UNIT:
                m_saveSpaceMS--;
                if (m_saveSpaceMS < 0)
                {
                    m_saveSpaceMS = 0;
                }
                break;
            case (byte)PresentsType.SHIP:
                m_saveSpaceWS--;
                if (m_saveSpaceWS < 0)
                {
                    m_saveSpaceWS = 0;
                }
                break;
            case (byte)PresentsType.CHARA:
                m_saveSpaceChara--;
                if (m_saveSpaceChara < 0)
                {
                    m_saveSpaceChara = 0;
                }
                break;
            case (byte)PresentsType.OP:
                m_saveSpaceOP--;
                if (m_saveSpaceOP < 0)
                {
                    m_saveSpaceOP = 0;
                }
                break;
            case (byte)PresentsType.ITEM:
                // Items release the slot whose id matches the row, the same index used when
                // reserving.
                for (int i = 0; i < GlobalDatas.m_userdata.m_items.Count; i++)
                {
                    if (present.getID() == GlobalDatas.m_userdata.m_items[i].id)
                    {
                        m_saveSpaceItem[i]--;
                        if (m_saveSpaceItem[i] < 0)
                        {
                            m_saveSpaceItem[i] = 0;
                        }
                    }
                }
                break;
            case (byte)PresentsType.CAPITAL:
                m_saveSpaceCapital -= present.getValue();
                if (m_saveSpaceCapital < 0)
                {
                    m_saveSpaceCapital = 0;
                }
                break;
            case (byte)PresentsType.MONEY:
                break;
            case (byte)PresentsType.G_COLOSSEUM:
                m_saveSpaceColiseum -= present.getValue();
                if (m_saveSpaceColiseum < 0)
                {
                    m_saveSpaceColiseum = 0;
                }
                break;
            case (byte)PresentsType.GASHA_FREE:
                m_saveSpaceFreeticket -= present.getValue();
                if (m_saveSpaceFreeticket < 0)
                {
                    m_saveSpaceFreeticket = 0;
                }
                break;
            case (byte)PresentsType.GASHA_NORMAL:
                break;
            case (byte)PresentsType.GASHA_GOLD:
                m_saveSpaceGoldticket -= present.getValue();
                if (m_saveSpaceGoldticket < 0)
                {
                    m_saveSpaceGoldticket = 0;
                }
                break;
            case (byte)PresentsType.DESIGN:
                m_saveSpaceDesign -= present.getValue();
                if (m_saveSpaceDesign < 0)
                {
                    m_saveSpaceDesign = 0;
                }
                break;
            case (byte)PresentsType.QUEST:
                m_saveSpaceQuest -= present.getValue();
                if (m_saveSpaceQuest < 0)
                {
                    m_saveSpaceQuest = 0;
                }
                break;
            case (byte)PresentsType.REBUILD:
                break;
            case (byte)PresentsType.FLEA_MARKET_FREE:
                m_saveSpaceFleaMarketFree -= present.getValue();
                if (m_saveSpaceFleaMarketFree < 0)
                {
                    m_saveSpaceFleaMarketFree = 0;
                }
                break;
            case (byte)PresentsType.FLEA_MARKET_PAY:
                m_saveSpaceFleaMarketPay -= present.getValue();
                if (m_saveSpaceFleaMarketPay < 0)
                {
                    m_saveSpaceFleaMarketPay = 0;
                }
                break;
            case (byte)PresentsType.GASHA_PLATINUM:
                m_saveSpacePlatinumticket -= present.getValue();
                if (m_saveSpacePlatinumticket < 0)
                {
                    m_saveSpacePlatinumticket = 0;
                }
                break;
            case (byte)PresentsType.UNIT_LEVELUP:
            case (byte)PresentsType.CHARA_LEVELUP:
            case (byte)PresentsType.UNIT_CORE:
            case (byte)PresentsType.CHARA_CORE:
            case (byte)PresentsType.DEVELOP_ITEM:
            case (byte)PresentsType.CALL_ITEM:
            case (byte)PresentsType.CRUNCH_ITEM:
            case (byte)PresentsType.RECOVER_ITEM:
                {
                    string key = present.m_presentData.m_cord_id.ToString();
                    if (!m_saveSpaceV3Item.ContainsKey(key))
                    {
                        m_saveSpaceV3Item.Add(key, 0);
                    }

                    m_saveSpaceV3Item[key] -= present.getValue();
                    if (m_saveSpaceV3Item[key] < 0)
                    {
                        m_saveSpaceV3Item[key] = 0;
                    }
                }
                break;
        }
    }

    // 受け取り・売却済みのデータをリストから除去
    public void remove()
    {
        // For each id, removes it from m_presentData, from its type list and from the all list,
        // and re-spaces both lists at 150 per row. The type list follows the type stored in
        // m_presentData; a type not handled by the switch leaves listNo at 0.
        for (int i = 0; i < m_receiveIndexList.Count; i++)
        {
            int listNo = 0;
            for (int j = 0; j < m_presentData.Count; j++)
            {
                if (m_receiveIndexList[i] == m_presentData[j].m_id)
                {
                    switch (m_presentData[j].m_type)
                    {
                        case (byte)PresentsType.UNIT:
                            listNo = 1;
                            break;
                        case (byte)PresentsType.SHIP:
                            listNo = 2;
                            break;
                        case (byte)PresentsType.CHARA:
                            listNo = 3;
                            break;
                        case (byte)PresentsType.OP:
                            listNo = 4;
                            break;
                        case (byte)PresentsType.ITEM:
                            listNo = 5;
                            break;
                        case (byte)PresentsType.CAPITAL:
                        case (byte)PresentsType.G_COLOSSEUM:
                        case (byte)PresentsType.GASHA_FREE:
                        case (byte)PresentsType.GASHA_NORMAL:
                        case (byte)PresentsType.GASHA_GOLD:
                        case (byte)PresentsType.DESIGN:
                        case (byte)PresentsType.QUEST:
                        case (byte)PresentsType.REBUILD:
                        case (byte)PresentsType.FLEA_MARKET_FREE:
                        case (byte)PresentsType.FLEA_MARKET_PAY:
                        case (byte)PresentsType.GASHA_PLATINUM:
                        case (byte)PresentsType.UNIT_LEVELUP:
                        case (byte)PresentsType.CHARA_LEVELUP:
                        case (byte)PresentsType.UNIT_CORE:
                        case (byte)PresentsType.CHARA_CORE:
                        case (byte)PresentsType.DEVELOP_ITEM:
                        case (byte)PresentsType.CALL_ITEM:
                        case (byte)PresentsType.CRUNCH_ITEM:
                        case (byte)PresentsType.RECOVER_ITEM:
                            listNo = 6;
                            break;
                    }
                    // listNo is worked out before the entry is removed. The entry is found by id,
                    // so its position in m_presentData does not matter.
                    m_presentData.RemoveAt(j);
                    break;
                }
            }

            for (int j = 0; j < m_presentObjList[listNo].Count; j++)
            {
                if (m_receiveIndexList[i] == m_presentObjList[listNo][j].m_presentData.m_id)
                {
                    m_presentObjList[listNo].RemoveAt(j);
                    break;
                }
            }

            for (int j = 0; j < m_presentObjList[listNo].Count; j++)
            {
                m_presentObjList[listNo][j].m_pos = new Vector2(10f, 5 + j * 150);
            }

            for (int j = 0; j < m_presentObjList[0].Count; j++)
            {
                if (m_receiveIndexList[i] == m_presentObjList[0][j].m_presentData.m_id)
                {
                    m_presentObjList[0].RemoveAt(j);
                    break;
                }
            }

            for (int j = 0; j < m_presentObjList[0].Count; j++)
            {
                m_presentObjList[0][j].m_pos = new Vector2(10f, 5 + j * 150);
            }
        }

        // Scroll range recomputed for the current tab, as in pageReset.
        popup.m_listFrame.HeightMax = m_presentObjList[(int)m_tag].Count > 1 ? m_presentObjList[(int)m_tag].Count * 150 : 280;

        if (m_mult_flag2 == 0)
        {
            popup.m_listFrame.setScrollAdjust();
        }
        else
        {
            popup.m_listFrame.m_scroll.set(0f, 0f, 0f);
        }
        m_mult_flag2 = 0;

        // The expiry count is recomputed because removed entries may have been near expiry.
        checkTimeLimit();

        // Example: a total of 120 with 3 removed leaves 117; it never goes below 0.
        m_present_num -= m_receiveIndexList.Count;
        if (m_present_num < 0)
        {
            m_present_num = 0;
        }

        // Cleared so that a later request or removal starts from an empty id list.
        m_receiveIndexList.Clear();
        setSellorGetButtonColor();
    }

    /// <summary>
    /// One present entry as received from the server, plus fields set on the client: the parsed
    /// time, the near-expiry flag and the load-order serial number.
    /// </summary>
    public class PresentData
    {
        public string m_id;
        public byte m_type;
        public long m_cord_id;
        public short m_lv;
        public int m_exp;
        public int m_value;
        public string m_time;
        public string m_text;
        public byte m_level_cap;
        // extra code, not in server's response
        public DateTime m_time_extra;
        /// <summary>
        /// Set by checkTimeLimit; draw shows the expiry text in red when it is true.
        /// </summary>
        public bool m_time_limit;
        /// <summary>
        /// Load-order number set on merge and used as the sort tie-break.
        /// </summary>
        public int m_serialNumber;

        // 例外値を設定しておき、エラーが起きていれば例外データを入力できるようにする
        public PresentData()
        {
            m_id = "0";
            m_type = 0;
            m_cord_id = 0;
            m_lv = 0;
            m_exp = 0;
            m_value = 0;
            m_time = string.Empty;
            m_text = string.Empty;
            m_level_cap = 0;
            m_time_extra = new DateTime();
            m_time_limit = false;
        }

        // 引数を他のクラスに読み取らせる
        public static PresentData createObject(present_data d)
        {
            PresentData data = new PresentData();

            data.m_id = d.id;
            data.m_type = d.type;
            data.m_cord_id = d.card_id;
            data.m_lv = d.lv;
            data.m_exp = d.exp;
            data.m_value = d.value;

            // バグ監修サーバーから　Valueが0
            if (data.m_type == (int)PresentsType.CAPITAL)
            {
                // For CAPITAL entries with card id 90000101 to 90000128, the value comes from the
                // id instead of the response. Offsets 0 to 9 give 1000 to 10000 in steps of 1000,
                // and offsets 10 to 27 give 15000 to 100000 in steps of 5000. For example,
                // 90000112 is offset 11 and gives 20000. Other CAPITAL ids keep the response
                // value.
                long val = d.card_id;
                if (val >= 90000101 && val <= 90000128)
                {
                    switch (val - 90000101)
                    {
                        case 0: { data.m_value = 1000; } break;
                        case 1: { data.m_value = 2000; } break;
                        case 2: { data.m_value = 3000; } break;
                        case 3: { data.m_value = 4000; } break;
                        case 4: { data.m_value = 5000; } break;
                        case 5: { data.m_value = 6000; } break;
                        case 6: { data.m_value = 7000; } break;
                        case 7: { data.m_value = 8000; } break;
                        case 8: { data.m_value = 9000; } break;
                        case 9: { data.m_value = 10000; } break;
                        case 10: { data.m_value = 15000; } break;
                        case 11: { data.m_value = 20000; } break;
                        case 12: { data.m_value = 25000; } break;
                        case 13: { data.m_value = 30000; } break;
                        case 14: { data.m_value = 35000; } break;
                        case 15: { data.m_value = 40000; } break;
                        case 16: { data.m_value = 45000; } break;
                        case 17: { data.m_value = 50000; } break;
                        case 18: { data.m_value = 55000; } break;
                        case 19: { data.m_value = 60000; } break;
                        case 20: { data.m_value = 65000; } break;
                        case 21: { data.m_value = 70000; } break;
                        case 22: { data.m_value = 75000; } break;
                        case 23: { data.m_value = 80000; } break;
                        case 24: { data.m_value = 85000; } break;
                        case 25: { data.m_value = 90000; } break;
                        case 26: { data.m_value = 95000; } break;
                        case 27: { data.m_value = 100000; } break;
                        default: { data.m_value = d.value; } break;
                    }
                }
                else
                {
                    data.m_value = d.value;
                }
            }

            data.m_time = d.time;
            data.m_text = d.text;
            data.m_level_cap = d.level_cap;

            return data;
        }
    }

    // 受け取りBOXの1件分
    public class PresentsObject
    {
        /// <summary>
        /// Display and sort data for one list row, built by createObject from a PresentData that it
        /// keeps as m_presentData and may change in place.
        /// </summary>
        public PresentData m_presentData;
        public string m_texpath = string.Empty;
        public string m_cardName = string.Empty;
        public string m_weaponName = string.Empty;
        public ThumbnailObject m_thumbnailObj;
        public IResTouchButton m_receivebutton;
        public IResTouchButton m_selectbutton;
        public string m_time = string.Empty;
        public string m_explanatoryText = string.Empty;
        public string m_explanatoryText2 = string.Empty;
        public SpriteAnimeObject m_touch_button_anim;
        public SpriteAnimeObject m_not_select;
        public Vector2 m_pos;
        public short m_level;
        public byte m_rarity;
        public int m_value;
        public DateTime m_time_extra;
        public int m_sale_cost;
        public int m_mult_sale_flag;
		/// <summary>
		/// True while the row's touch effect plays. draw clears it when the effect ends, and
		/// list_callMain waits for that before it receives.
		/// </summary>
		public bool waitanime;

        /// <summary>
        /// Sort keys computed once in createObject and read by sort_category; the calc methods
        /// below show how each packs its fields.
        /// </summary>
        public long m_orderNormal;
        public long m_orderCost;
        public long m_orderRarity;
        public long m_orderRange;

        // 描画用に使われている使い回しリソース
        private static SpriteAnimeObject c_shared;
        /// <summary>
        /// Loads the sprite sheet once into c_shared and hands out a fresh copy on every get, so
        /// each button can change its own sequence without affecting the others. Setting it to
        /// null, as endFunc does, forces a reload on next use.
        /// </summary>
        public static SpriteAnimeObject SharedResource
        {
            get
            {
                if (c_shared == null)
                {
                    // 新規作成
                    c_shared = new SpriteAnimeObject();
                    c_shared.LoadFromFile(
                        GameResourcesRoot.MENU_PATH + "data/anim/" + "uketori2"
                        + ".bytes");
                }

                SpriteAnimeObject v = new SpriteAnimeObject();
                v.copy(c_shared);
                return v;
            }
            set
            {
                c_shared = value;
            }
        }

		// IDによる種別の上書き
        public static int getType(PresentData data)
        {
            // Uses the same ID ranges as the override in createObject but does not change the
            // data. 50040001 to 50040010 become 15 (FLEA_MARKET_FREE), 50050001 to 50050010 become
            // 16 (FLEA_MARKET_PAY), and 60000005 becomes GASHA_PLATINUM. All other ids keep
            // m_type.
            if (data.m_cord_id >= 50040001 && data.m_cord_id <= 50040010)
            {
                return 15;
            }
            else if (data.m_cord_id >= 50050001 && data.m_cord_id <= 50050010)
            {
                return 16;
            }
            else if (data.m_cord_id == 60000005)
            {
                return (int)PresentsType.GASHA_PLATINUM;
            }
            else
            {
                return data.m_type;
            }
        }


		/// <summary>
		/// Inserts the rarity between the id's prefix and its last two digits: id / 100 * 1000 +
		/// rarity * 100 + id % 100. For example, id 12345678 with rarity 3 gives 123456000 + 300 +
		/// 78 = 123456378. The fields stay apart only while rarity is below 10.
		/// </summary>
		private static long calcNormalOrder(long id, byte rarirty)
		{
            return id / 100 * 1000 + rarirty * 100 + id % 100;
		}

        /// <summary>
        /// cost * 10^9 + rarity * 10^8 + id, so cost sorts first, then rarity, then id, as long as
        /// ids stay below 10^8. For example, cost 12, rarity 3 and id 12345678 give 12312345678.
        /// </summary>
        private static long calcCostOrder(short cost, long id, byte rarity)
		{
            return cost * 1000000000L + rarity * 100000000L + id;
		}

        /// <summary>
        /// Same packing as calcCostOrder, with the weapon type in place of cost.
        /// </summary>
        private static long calcRangeOrder(short type, long id, byte rarity)
		{
            return type * 1000000000L + rarity * 100000000L + id;
		}

        /// <summary>
        /// Rarity first, then id: rarity * 10^8 + id. For example, rarity 3 and id 12345678 give
        /// 312345678.
        /// </summary>
        private static long calcRarityOrder(long id, byte rarity)
		{
            return rarity * 100000000L + id;
		}

        // 引数を他のクラスに読み取らせる
        // Types毎のリソース取得
        public static PresentsObject createObject(PresentData presentData)
        {
            // Builds both touch buttons from copies of the shared sheet, applies the ID-based type
            // override to the PresentData itself, then fills in name, rarity, thumbnail, sale cost
            // and sort keys by type. Only unit, ship, chara, OP and item entries can have a sale
            // cost above 0.
            PresentsObject obj = new PresentsObject();

            // 受取ボタン
            SpriteAnimeObject sb = SharedResource;
            // The receive button uses sequence 5 when unselected; Set_Button_Select switches it to
            // 6 when selected.
            sb.ChangeSeq(5);
            obj.m_receivebutton = new IResTouchButton();
            obj.m_receivebutton.setSpriteAnime(sb);

            obj.m_receivebutton.onTouchIndex = 5;
            obj.m_receivebutton.noTouchIndex = 5;
            obj.m_receivebutton.Width = 95;
            obj.m_receivebutton.Height = 50;
            // タッチ時のSEを指定
            obj.m_receivebutton.m_touchSe = 4;

            // 選択枠
            SpriteAnimeObject sb2 = SharedResource;
            sb2.ChangeSeq(4);
            obj.m_selectbutton = new IResTouchButton();
            obj.m_selectbutton.setSpriteAnime(sb2);

            obj.m_selectbutton.noTouchIndex = obj.m_selectbutton.onTouchIndex = 4;
            // The select frame covers nearly the whole 150-unit row; is_m_selectbutton_TouchUP
            // excludes the receive button's area from it.
            obj.m_selectbutton.Width = 620;
            obj.m_selectbutton.Height = 140;
            // タッチ時のSEを指定
            obj.m_selectbutton.m_touchSe = 4;

			// IDによる種別の上書き
			if (presentData.m_cord_id >= 50040001 && presentData.m_cord_id <= 50040010)
			{
				presentData.m_type = 15;
			}
			else if (presentData.m_cord_id >= 50050001 && presentData.m_cord_id <= 50050010)
			{
				presentData.m_type = 16;
			}
			else if (presentData.m_cord_id == 60000005)
			{
				presentData.m_type = (int)PresentsType.GASHA_PLATINUM;
			}

			switch (presentData.m_type)
            {
                case (int)PresentsType.UNIT:
                    {
                        obj.m_presentData = presentData;

                        MSObject ms = MSObject.createObjectNoSave(presentData.m_cord_id, presentData.m_lv, 0, GameParameter.UNIT_TYPE.NORMAL_UNIT);
                        obj.m_cardName = ms.getName();
                        obj.m_weaponName = ms.getWeaponName();
                        obj.m_level = ms.getLevel();
                        obj.m_rarity = ms.getRarity();
                        obj.m_time = presentData.m_time;

                        // The text is split on commas. The first part is drawn in yellow at the
                        // top of the row and the second at the bottom, so "A,B" shows A above and
                        // B below. Fewer than two parts give placeholder texts, and a null text
                        // leaves both empty.
                        if (presentData.m_text != null)
                        {
                            string[] strArray = presentData.m_text.Split(new char[] { ',' });
                            if (strArray.Length >= 2)
                            {
                                obj.m_explanatoryText2 = strArray[0];
                                obj.m_explanatoryText = strArray[1];
                            }
                            else
                            {
                                // テキストデータが無い場合の仮表示
                                obj.m_explanatoryText2 = "運営より(ダミー)";
                                obj.m_explanatoryText = "説明(ダミー)";
                            }
                        }
                        obj.m_texpath = GameParameter.createUnitThumbnailPath(ms.getID(), false);
                        obj.m_thumbnailObj = ThumbnailObject.createObject(obj.m_texpath);
                        obj.m_thumbnailObj.addSell();

                        // Unit, ship and chara costs come from the card object; a cost of 0 keeps
                        // the row out of bulk sell.
                        obj.m_sale_cost = ms.getDisposalCapital();

                        obj.m_orderNormal = calcNormalOrder(presentData.m_cord_id, obj.m_rarity);
                        obj.m_orderCost = calcCostOrder(ms.getCost(), presentData.m_cord_id, obj.m_rarity);
                        obj.m_orderRange = calcRangeOrder(ms.getWeaponType(), presentData.m_cord_id, obj.m_rarity);
                        obj.m_orderRarity = calcRarityOrder(presentData.m_cord_id, obj.m_rarity);
                    }
                    break;
                case (int)PresentsType.SHIP:
                    {
                        obj.m_presentData = presentData;

                        WSObject ws = WSObject.createObjectNoSave(presentData.m_cord_id, presentData.m_lv, 0, GameParameter.UNIT_TYPE.NORMAL_UNIT);
                        obj.m_cardName = ws.getName();
                        obj.m_weaponName = ws.getWeaponName();
                        obj.m_level = ws.getLevel();
                        obj.m_rarity = ws.getRarity();
                        obj.m_time = presentData.m_time;

                        if (presentData.m_text != null)
                        {
                            string[] strArray = presentData.m_text.Split(new char[] { ',' });
                            if (strArray.Length >= 2)
                            {
                                obj.m_explanatoryText2 = strArray[0];
                                obj.m_explanatoryText = strArray[1];
                            }
                            else
                            {
                                obj.m_explanatoryText2 = "運営より(ダミー)";
                                obj.m_explanatoryText = "説明(ダミー)";
                            }
                        }
                        obj.m_texpath = GameParameter.createShipThumbnailPath(ws.getID(), false);
                        // Ship thumbnails are created with extra arguments, and draw places them
                        // differently (getisShip).
                        obj.m_thumbnailObj = ThumbnailObject.createObject(obj.m_texpath, true, 1);
                        obj.m_thumbnailObj.addSell();

                        obj.m_sale_cost = ws.getDisposalCapital();

                        obj.m_orderNormal = calcNormalOrder(presentData.m_cord_id, obj.m_rarity);
                        obj.m_orderCost = calcCostOrder(ws.getCost(), presentData.m_cord_id, obj.m_rarity);
                        obj.m_orderRange = calcRangeOrder(ws.getWeaponType(), presentData.m_cord_id, obj.m_rarity);
                        obj.m_orderRarity = calcRarityOrder(presentData.m_cord_id, obj.m_rarity);
                    }
                    break;
                case (int)PresentsType.CHARA:
                    {
                        obj.m_presentData = presentData;

                        CharaObject c = CharaObject.createObjectNoSave(presentData.m_cord_id, presentData.m_lv, 0);
                        obj.m_cardName = c.getName();
                        obj.m_weaponName = string.Empty;
                        obj.m_level = c.getLevel();
                        obj.m_rarity = c.getRarity();
                        obj.m_time = presentData.m_time;

                        if (presentData.m_text != null)
                        {
                            string[] strArray = presentData.m_text.Split(new char[] { ',' });
                            if (strArray.Length >= 2)
                            {
                                obj.m_explanatoryText2 = strArray[0];
                                obj.m_explanatoryText = strArray[1];
                            }
                            else
                            {
                                obj.m_explanatoryText2 = "運営より(ダミー)";
                                obj.m_explanatoryText = "説明(ダミー)";
                            }
                        }
                        obj.m_texpath = GameParameter.createCharaThumbnailPath(c.getID(), false);
                        obj.m_thumbnailObj = ThumbnailObject.createObject(obj.m_texpath);
                        obj.m_thumbnailObj.addSell();

                        obj.m_sale_cost = c.getDisposalCapital();

                        obj.m_orderNormal = calcNormalOrder(presentData.m_cord_id, obj.m_rarity);
                        obj.m_orderCost = calcCostOrder(c.getCost(), presentData.m_cord_id, obj.m_rarity);
                        obj.m_orderRange = calcRangeOrder(0, presentData.m_cord_id, obj.m_rarity);
                        obj.m_orderRarity = calcRarityOrder(presentData.m_cord_id, obj.m_rarity);
                    }
                    break;
                case (int)PresentsType.OP:
                    {
                        obj.m_presentData = presentData;

                        OpObject op = OpObject.createObjectNoSave((int)presentData.m_cord_id, 0);
                        obj.m_cardName = op.getName();
                        obj.m_weaponName = string.Empty;
                        obj.m_level = 0;
                        // OP entries get rarity 0, which is what checkSaleRarity sees for them.
                        obj.m_rarity = 0;
                        obj.m_time = presentData.m_time;

                        if (presentData.m_text != null)
                        {
                            string[] strArray = presentData.m_text.Split(new char[] { ',' });
                            if (strArray.Length >= 2)
                            {
                                obj.m_explanatoryText2 = strArray[0];
                                obj.m_explanatoryText = strArray[1];
                            }
                            else
                            {
                                obj.m_explanatoryText2 = "運営より(ダミー)";
                                obj.m_explanatoryText = "説明(ダミー)";
                            }
                        }
                        obj.m_texpath = GameParameter.createOptionPartThumbnailPath(op.getID(), false);
                        obj.m_thumbnailObj = ThumbnailObject.createObject(obj.m_texpath);
                        obj.m_thumbnailObj.addSell();

                        obj.m_sale_cost = op.getDisposal();

                        obj.m_orderNormal = calcNormalOrder(presentData.m_cord_id, obj.m_rarity);
                        obj.m_orderCost = calcCostOrder(op.getCost(), presentData.m_cord_id, obj.m_rarity);
                        obj.m_orderRange = calcRangeOrder(0, presentData.m_cord_id, obj.m_rarity);
                        obj.m_orderRarity = calcRarityOrder(presentData.m_cord_id, obj.m_rarity);
                    }
                    break;
                // ITEMリスト
                case (int)PresentsType.ITEM:
                    {
                        obj.m_presentData = presentData;

                        DataBaseItem.ItemInfo item = new DataBaseItem.ItemInfo();
                        // The item's name, thumbnail id and sale price all come from this database
                        // lookup.
                        item = DataBaseItem.searchIDInfo((int)presentData.m_cord_id);

                        obj.m_cardName = item.Name;
                        obj.m_weaponName = string.Empty;
                        obj.m_level = 0;
                        obj.m_rarity = (byte)0;
                        obj.m_time = presentData.m_time;

                        if (presentData.m_text != null)
                        {
                            string[] strArray = presentData.m_text.Split(new char[] { ',' });
                            if (strArray.Length >= 2)
                            {
                                obj.m_explanatoryText2 = strArray[0];
                                obj.m_explanatoryText = strArray[1];
                            }
                            else
                            {
                                obj.m_explanatoryText2 = "運営より(ダミー)";
                                obj.m_explanatoryText = "説明(ダミー)";
                            }
                        }

                        obj.m_texpath = GameParameter.createItemThumbnailPath(item.ID);

                        obj.m_thumbnailObj = ThumbnailObject.createObject(obj.m_texpath);
                        obj.m_thumbnailObj.addSell();

                        obj.m_sale_cost = item.disaposal_price;

                        obj.m_orderNormal = calcNormalOrder(presentData.m_cord_id, obj.m_rarity);
                        obj.m_orderCost = calcCostOrder(0, presentData.m_cord_id, obj.m_rarity);
                        obj.m_orderRange = calcRangeOrder(0, presentData.m_cord_id, obj.m_rarity);
                        obj.m_orderRarity = calcRarityOrder(presentData.m_cord_id, obj.m_rarity);
                    }
                    break;
                case (int)PresentsType.CAPITAL:
                    {
                        obj.m_presentData = presentData;

                        obj.m_cardName = "キャピタル";
                        obj.m_weaponName = string.Empty;
                        obj.m_level = 0;
                        obj.m_rarity = (byte)0;
                        obj.m_value = presentData.m_value;
                        obj.m_time = presentData.m_time;

                        if (presentData.m_text != null)
                        {
                            string[] strArray = presentData.m_text.Split(new char[] { ',' });

                            if (strArray.Length >= 2)
                            {
                                obj.m_explanatoryText2 = strArray[0];
                                obj.m_explanatoryText = strArray[1];
                            }
                            else
                            {
                                obj.m_explanatoryText2 = "運営より(ダミー)";
                                obj.m_explanatoryText = "説明(ダミー)";
                            }
                        }

                        // Resource entries use a special thumbnail chosen by a fixed index and
                        // have no sale cost.
                        obj.m_texpath = GameParameter.createSpecialThumbnailPath(7L);
                        obj.m_thumbnailObj = ThumbnailObject.createObject(obj.m_texpath);
                        obj.m_thumbnailObj.addSell();

                        obj.m_sale_cost = 0;

                        obj.m_orderNormal = calcNormalOrder(presentData.m_cord_id, obj.m_rarity);
                        obj.m_orderCost = calcCostOrder(0, presentData.m_cord_id, obj.m_rarity);
                        obj.m_orderRange = calcRangeOrder(0, presentData.m_cord_id, obj.m_rarity);
                        obj.m_orderRarity = calcRarityOrder(presentData.m_cord_id, obj.m_rarity);
                    }
                    break;
                case (int)PresentsType.MONEY:
                    {
                        obj.m_presentData = presentData;

                        obj.m_cardName = "GP";
                        obj.m_weaponName = string.Empty;
                        obj.m_level = 0;
                        obj.m_rarity = 0;
                        obj.m_value = presentData.m_value;
                        obj.m_time = presentData.m_time;

                        if (presentData.m_text != null)
                        {
                            string[] strArray = presentData.m_text.Split(new char[] { ',' });

                            if (strArray.Length >= 2)
                            {
                                obj.m_explanatoryText2 = strArray[0];
                                obj.m_explanatoryText = strArray[1];
                            }
                            else
                            {
                                obj.m_explanatoryText2 = "運営より(ダミー)";
                                obj.m_explanatoryText = "説明(ダミー)";
                            }
                        }

                        obj.m_texpath = GameParameter.createSpecialThumbnailPath(8L);

                        obj.m_thumbnailObj = ThumbnailObject.createObject(obj.m_texpath);
                        obj.m_thumbnailObj.addSell();

                        obj.m_sale_cost = 0;

                        obj.m_orderNormal = calcNormalOrder(presentData.m_cord_id, obj.m_rarity);
                        obj.m_orderCost = calcCostOrder(0, presentData.m_cord_id, obj.m_rarity);
                        obj.m_orderRange = calcRangeOrder(0, presentData.m_cord_id, obj.m_rarity);
                        obj.m_orderRarity = calcRarityOrder(presentData.m_cord_id, obj.m_rarity);
                    }
                    break;
                case (int)PresentsType.G_COLOSSEUM:
                    {
                        obj.m_presentData = presentData;

                        
                        // The count comes from the last four digits of the card id and is written
                        // back into the data, so receive and capacity checks use it. For example,
                        // an id ending in 0005 gives 5 tickets.
                        obj.m_value = obj.getID() % 10000;
                        obj.m_presentData.m_value = obj.m_value;
                        obj.m_cardName = "Gコロシアムチケット" + obj.m_value + "枚";
                        obj.m_weaponName = string.Empty;
                        obj.m_level = 0;
                        obj.m_rarity = 0;
                        obj.m_time = presentData.m_time;

                        if (presentData.m_text != null)
                        {
                            string[] strArray = presentData.m_text.Split(new char[] { ',' });

                            if (strArray.Length >= 2)
                            {
                                obj.m_explanatoryText2 = strArray[0];
                                obj.m_explanatoryText = strArray[1];
                            }
                            else
                            {
                                obj.m_explanatoryText2 = "運営より(ダミー)";
                                obj.m_explanatoryText = "説明(ダミー)";
                            }
                        }

                        obj.m_texpath = GameParameter.createSpecialThumbnailPath(2L);

                        obj.m_thumbnailObj = ThumbnailObject.createObject(obj.m_texpath);
                        obj.m_thumbnailObj.addSell();

                        obj.m_sale_cost = 0;

                        obj.m_orderNormal = calcNormalOrder(presentData.m_cord_id, obj.m_rarity);
                        obj.m_orderCost = calcCostOrder(0, presentData.m_cord_id, obj.m_rarity);
                        obj.m_orderRange = calcRangeOrder(0, presentData.m_cord_id, obj.m_rarity);
                        obj.m_orderRarity = calcRarityOrder(presentData.m_cord_id, obj.m_rarity);
                    }
                    break;
                case (int)PresentsType.GASHA_FREE:
                    {
                        obj.m_presentData = presentData;

                        
                        obj.m_value = presentData.m_value;
                        obj.m_presentData.m_value = presentData.m_value;
                        obj.m_cardName = "フリーガシャ券";
                        obj.m_weaponName = string.Empty;
                        obj.m_level = 0;
                        obj.m_rarity = 0;
                        obj.m_time = presentData.m_time;

                        if (presentData.m_text != null)
                        {
                            string[] strArray = presentData.m_text.Split(new char[] { ',' });

                            if (strArray.Length >= 2)
                            {
                                obj.m_explanatoryText2 = strArray[0];
                                obj.m_explanatoryText = strArray[1];
                            }
                            else
                            {
                                obj.m_explanatoryText2 = "運営より(ダミー)";
                                obj.m_explanatoryText = "説明(ダミー)";
                            }
                        }

                        obj.m_texpath = GameParameter.createSpecialThumbnailPath(3L);

                        obj.m_thumbnailObj = ThumbnailObject.createObject(obj.m_texpath);
                        obj.m_thumbnailObj.addSell();

                        obj.m_sale_cost = 0;

                        obj.m_orderNormal = calcNormalOrder(presentData.m_cord_id, obj.m_rarity);
                        obj.m_orderCost = calcCostOrder(0, presentData.m_cord_id, obj.m_rarity);
                        obj.m_orderRange = calcRangeOrder(0, presentData.m_cord_id, obj.m_rarity);
                        obj.m_orderRarity = calcRarityOrder(presentData.m_cord_id, obj.m_rarity);
                    }
                    break;
                case (int)PresentsType.GASHA_NORMAL:
                    {
                        obj.m_presentData = presentData;

                        
                        obj.m_value = presentData.m_value;
                        obj.m_presentData.m_value = presentData.m_value;
                        obj.m_cardName = "ノーマルガシャ券";
                        obj.m_weaponName = string.Empty;
                        obj.m_level = 0;
                        obj.m_rarity = 0;
                        obj.m_time = presentData.m_time;

                        if (presentData.m_text != null)
                        {
                            string[] strArray = presentData.m_text.Split(new char[] { ',' });

                            if (strArray.Length >= 2)
                            {
                                obj.m_explanatoryText2 = strArray[0];
                                obj.m_explanatoryText = strArray[1];
                            }
                            else
                            {
                                obj.m_explanatoryText2 = "運営より(ダミー)";
                                obj.m_explanatoryText = "説明(ダミー)";
                            }
                        }

                        obj.m_texpath = GameParameter.createSpecialThumbnailPath(0L);

                        obj.m_thumbnailObj = ThumbnailObject.createObject(obj.m_texpath);
                        obj.m_thumbnailObj.addSell();

                        obj.m_sale_cost = 0;

                        obj.m_orderNormal = calcNormalOrder(presentData.m_cord_id, obj.m_rarity);
                        obj.m_orderCost = calcCostOrder(0, presentData.m_cord_id, obj.m_rarity);
                        obj.m_orderRange = calcRangeOrder(0, presentData.m_cord_id, obj.m_rarity);
                        obj.m_orderRarity = calcRarityOrder(presentData.m_cord_id, obj.m_rarity);
                    }
                    break;
                case (int)PresentsType.GASHA_GOLD:
                    {
                        obj.m_presentData = presentData;

                        
                        obj.m_value = presentData.m_value;
                        obj.m_presentData.m_value = presentData.m_value;
                        obj.m_cardName = "ゴールドガシャ券";
                        obj.m_weaponName = string.Empty;
                        obj.m_level = 0;
                        obj.m_rarity = 0;
                        obj.m_time = presentData.m_time;

                        if (presentData.m_text != null)
                        {
                            string[] strArray = presentData.m_text.Split(new char[] { ',' });

                            if (strArray.Length >= 2)
                            {
                                obj.m_explanatoryText2 = strArray[0];
                                obj.m_explanatoryText = strArray[1];
                            }
                            else
                            {
                                obj.m_explanatoryText2 = "運営より(ダミー)";
                                obj.m_explanatoryText = "説明(ダミー)";
                            }
                        }

                        obj.m_texpath = GameParameter.createSpecialThumbnailPath(4L);

                        obj.m_thumbnailObj = ThumbnailObject.createObject(obj.m_texpath);
                        obj.m_thumbnailObj.addSell();

                        obj.m_sale_cost = 0;

                        obj.m_orderNormal = calcNormalOrder(presentData.m_cord_id, obj.m_rarity);
                        obj.m_orderCost = calcCostOrder(0, presentData.m_cord_id, obj.m_rarity);
                        obj.m_orderRange = calcRangeOrder(0, presentData.m_cord_id, obj.m_rarity);
                        obj.m_orderRarity = calcRarityOrder(presentData.m_cord_id, obj.m_rarity);
                    }
                    break;
                case (int)PresentsType.DESIGN:
                    {
                        obj.m_presentData = presentData;

                        obj.m_value = obj.getID() % 10000;
                        obj.m_presentData.m_value = obj.m_value;
                        obj.m_cardName = "設計図" + obj.m_value + "枚";
                        obj.m_weaponName = string.Empty;
                        obj.m_level = 0;
                        obj.m_rarity = 0;
                        obj.m_time = presentData.m_time;

                        if (presentData.m_text != null)
                        {
                            string[] strArray = presentData.m_text.Split(new char[] { ',' });

                            if (strArray.Length >= 2)
                            {
                                obj.m_explanatoryText2 = strArray[0];
                                obj.m_explanatoryText = strArray[1];
                            }
                            else
                            {
                                obj.m_explanatoryText2 = "運営より(ダミー)";
                                obj.m_explanatoryText = "説明(ダミー)";
                            }
                        }

                        obj.m_texpath = GameParameter.createSpecialThumbnailPath(5L);

                        obj.m_thumbnailObj = ThumbnailObject.createObject(obj.m_texpath);
                        obj.m_thumbnailObj.addSell();

                        obj.m_sale_cost = 0;

                        obj.m_orderNormal = calcNormalOrder(presentData.m_cord_id, obj.m_rarity);
                        obj.m_orderCost = calcCostOrder(0, presentData.m_cord_id, obj.m_rarity);
                        obj.m_orderRange = calcRangeOrder(0, presentData.m_cord_id, obj.m_rarity);
                        obj.m_orderRarity = calcRarityOrder(presentData.m_cord_id, obj.m_rarity);
                    }
                    break;
                case (int)PresentsType.QUEST:
                    {
                        obj.m_presentData = presentData;

                        obj.m_value = obj.getID() % 10000;
                        obj.m_presentData.m_value = obj.m_value;
                        obj.m_cardName = "クエストキー" + obj.m_value + "個";
                        obj.m_weaponName = string.Empty;
                        obj.m_level = 0;
                        obj.m_rarity = 0;
                        obj.m_time = presentData.m_time;

                        if (presentData.m_text != null)
                        {
                            string[] strArray = presentData.m_text.Split(new char[] { ',' });

                            if (strArray.Length >= 2)
                            {
                                obj.m_explanatoryText2 = strArray[0];
                                obj.m_explanatoryText = strArray[1];
                            }
                            else
                            {
                                obj.m_explanatoryText2 = "運営より(ダミー)";
                                obj.m_explanatoryText = "説明(ダミー)";
                            }
                        }

                        obj.m_texpath = GameParameter.createSpecialThumbnailPath(1L);

                        obj.m_thumbnailObj = ThumbnailObject.createObject(obj.m_texpath);
                        obj.m_thumbnailObj.addSell();

                        obj.m_sale_cost = 0;

                        obj.m_orderNormal = calcNormalOrder(presentData.m_cord_id, obj.m_rarity);
                        obj.m_orderCost = calcCostOrder(0, presentData.m_cord_id, obj.m_rarity);
                        obj.m_orderRange = calcRangeOrder(0, presentData.m_cord_id, obj.m_rarity);
                        obj.m_orderRarity = calcRarityOrder(presentData.m_cord_id, obj.m_rarity);
                    }
                    break;
                case (int)PresentsType.REBUILD:
                    {
                        obj.m_presentData = presentData;

                        
                        obj.m_value = presentData.m_value;
                        obj.m_presentData.m_value = presentData.m_value;
                        obj.m_cardName = "リビルドガシャ券";
                        obj.m_weaponName = string.Empty;
                        obj.m_level = 0;
                        obj.m_rarity = 0;
                        obj.m_time = presentData.m_time;

                        if (presentData.m_text != null)
                        {
                            string[] strArray = presentData.m_text.Split(new char[] { ',' });

                            if (strArray.Length >= 2)
                            {
                                obj.m_explanatoryText2 = strArray[0];
                                obj.m_explanatoryText = strArray[1];
                            }
                            else
                            {
                                obj.m_explanatoryText2 = "運営より(ダミー)";
                                obj.m_explanatoryText = "説明(ダミー)";
                            }
                        }

                        obj.m_texpath = GameParameter.createSpecialThumbnailPath(6L);

                        obj.m_thumbnailObj = ThumbnailObject.createObject(obj.m_texpath);
                        obj.m_thumbnailObj.addSell();

                        obj.m_sale_cost = 0;

                        obj.m_orderNormal = calcNormalOrder(presentData.m_cord_id, obj.m_rarity);
                        obj.m_orderCost = calcCostOrder(0, presentData.m_cord_id, obj.m_rarity);
                        obj.m_orderRange = calcRangeOrder(0, presentData.m_cord_id, obj.m_rarity);
                        obj.m_orderRarity = calcRarityOrder(presentData.m_cord_id, obj.m_rarity);
                    }
                    break;
                case (int)PresentsType.FLEA_MARKET_FREE:
                    {
                        obj.m_presentData = presentData;

                        obj.m_value = obj.getID() % 10000;
                        obj.m_presentData.m_value = obj.m_value;
                        obj.m_cardName = "無料フリマチケット" + obj.m_value + "枚";
                        obj.m_weaponName = string.Empty;
                        obj.m_level = 0;
                        obj.m_rarity = 0;
                        obj.m_time = presentData.m_time;

                        if (presentData.m_text != null)
                        {
                            string[] strArray = presentData.m_text.Split(new char[] { ',' });

                            if (strArray.Length >= 2)
                            {
                                obj.m_explanatoryText2 = strArray[0];
                                obj.m_explanatoryText = strArray[1];
                            }
                            else
                            {
                                obj.m_explanatoryText2 = "運営より(ダミー)";
                                obj.m_explanatoryText = "説明(ダミー)";
                            }
                        }

                        obj.m_texpath = GameParameter.createSpecialThumbnailPath(9L);

                        obj.m_thumbnailObj = ThumbnailObject.createObject(obj.m_texpath);
                        obj.m_thumbnailObj.addSell();

                        obj.m_sale_cost = 0;

                        obj.m_orderNormal = calcNormalOrder(presentData.m_cord_id, obj.m_rarity);
                        obj.m_orderCost = calcCostOrder(0, presentData.m_cord_id, obj.m_rarity);
                        obj.m_orderRange = calcRangeOrder(0, presentData.m_cord_id, obj.m_rarity);
                        obj.m_orderRarity = calcRarityOrder(presentData.m_cord_id, obj.m_rarity);
                    }
                    break;
                case (int)PresentsType.FLEA_MARKET_PAY:
                    {
                        obj.m_presentData = presentData;

                        obj.m_value = obj.getID() % 10000;
                        obj.m_presentData.m_value = obj.m_value;
                        obj.m_cardName = "フリマチケット" + obj.m_value + "枚";
                        obj.m_weaponName = string.Empty;
                        obj.m_level = 0;
                        obj.m_rarity = 0;
                        obj.m_time = presentData.m_time;

                        if (presentData.m_text != null)
                        {
                            string[] strArray = presentData.m_text.Split(new char[] { ',' });

                            if (strArray.Length >= 2)
                            {
                                obj.m_explanatoryText2 = strArray[0];
                                obj.m_explanatoryText = strArray[1];
                            }
                            else
                            {
                                obj.m_explanatoryText2 = "運営より(ダミー)";
                                obj.m_explanatoryText = "説明(ダミー)";
                            }
                        }

                        obj.m_texpath = GameParameter.createSpecialThumbnailPath(10L);

                        obj.m_thumbnailObj = ThumbnailObject.createObject(obj.m_texpath);
                        obj.m_thumbnailObj.addSell();

                        obj.m_sale_cost = 0;

                        obj.m_orderNormal = calcNormalOrder(presentData.m_cord_id, obj.m_rarity);
                        obj.m_orderCost = calcCostOrder(0, presentData.m_cord_id, obj.m_rarity);
                        obj.m_orderRange = calcRangeOrder(0, presentData.m_cord_id, obj.m_rarity);
                        obj.m_orderRarity = calcRarityOrder(presentData.m_cord_id, obj.m_rarity);
                    }
                    break;
                case (int)PresentsType.GASHA_PLATINUM:
                    {
                        obj.m_presentData = presentData;

                        
                        obj.m_value = presentData.m_value;
                        obj.m_presentData.m_value = presentData.m_value;
                        obj.m_cardName = "プラチナガシャ券";
                        obj.m_weaponName = string.Empty;
                        obj.m_level = 0;
                        obj.m_rarity = 0;
                        obj.m_time = presentData.m_time;

                        if (presentData.m_text != null)
                        {
                            string[] strArray = presentData.m_text.Split(new char[] { ',' });

                            if (strArray.Length >= 2)
                            {
                                obj.m_explanatoryText2 = strArray[0];
                                obj.m_explanatoryText = strArray[1];
                            }
                            else
                            {
                                obj.m_explanatoryText2 = "運営より(ダミー)";
                                obj.m_explanatoryText = "説明(ダミー)";
                            }
                        }

                        obj.m_texpath = GameParameter.createSpecialThumbnailPath(11L);

                        obj.m_thumbnailObj = ThumbnailObject.createObject(obj.m_texpath);
                        obj.m_thumbnailObj.addSell();

                        obj.m_sale_cost = 0;

                        obj.m_orderNormal = calcNormalOrder(presentData.m_cord_id, obj.m_rarity);
                        obj.m_orderCost = calcCostOrder(0, presentData.m_cord_id, obj.m_rarity);
                        obj.m_orderRange = calcRangeOrder(0, presentData.m_cord_id, obj.m_rarity);
                        obj.m_orderRarity = calcRarityOrder(presentData.m_cord_id, obj.m_rarity);
                    }
                    break;
                case (int)PresentsType.PREMIUM_POINT:
                    {
                        obj.m_presentData = presentData;

                        obj.m_value = presentData.m_value;
                        obj.m_presentData.m_value = presentData.m_value;
                        // The premium point entry's name and thumbnail both come from its card id.
                        obj.m_cardName = GameParameter.getItemName(obj.getID());
                        obj.m_weaponName = string.Empty;
                        obj.m_level = 0;
                        obj.m_rarity = 0;
                        obj.m_time = presentData.m_time;

                        if (presentData.m_text != null)
                        {
                            string[] strArray = presentData.m_text.Split(new char[] { ',' });

                            if (strArray.Length >= 2)
                            {
                                obj.m_explanatoryText2 = strArray[0];
                                obj.m_explanatoryText = strArray[1];
                            }
                            else
                            {
                                obj.m_explanatoryText2 = "運営より(ダミー)";
                                obj.m_explanatoryText = "説明(ダミー)";
                            }
                        }

                        obj.m_texpath = GameParameter.createPremiumPointItemThumbnailPath(obj.getID());

                        obj.m_thumbnailObj = ThumbnailObject.createObject(obj.m_texpath);
                        obj.m_thumbnailObj.addSell();

                        obj.m_sale_cost = 0;

                        obj.m_orderNormal = calcNormalOrder(presentData.m_cord_id, obj.m_rarity);
                        obj.m_orderCost = calcCostOrder(0, presentData.m_cord_id, obj.m_rarity);
                        obj.m_orderRange = calcRangeOrder(0, presentData.m_cord_id, obj.m_rarity);
                        obj.m_orderRarity = calcRarityOrder(presentData.m_cord_id, obj.m_rarity);
                    }
                    break;
                case (int)PresentsType.UNIT_LEVELUP:
                case (int)PresentsType.CHARA_LEVELUP:
                case (int)PresentsType.UNIT_CORE:
                case (int)PresentsType.CHARA_CORE:
                case (int)PresentsType.DEVELOP_ITEM:
                case (int)PresentsType.CALL_ITEM:
                case (int)PresentsType.CRUNCH_ITEM:
                case (int)PresentsType.RECOVER_ITEM:
                    {
                        obj.m_presentData = presentData;

                        obj.m_value = presentData.m_value;
                        obj.m_presentData.m_value = presentData.m_value;
                        // The name comes from the V3 item master loaded by
                        // createGetAllMasterItemThread.
                        obj.m_cardName = DataBaseV3Item.searchIDInfo(presentData.m_cord_id.ToString()).name;
                        obj.m_weaponName = string.Empty;
                        obj.m_level = 0;
                        obj.m_rarity = 0;
                        obj.m_time = presentData.m_time;

                        if (presentData.m_text != null)
                        {
                            string[] strArray = presentData.m_text.Split(new char[] { ',' });

                            if (strArray.Length >= 2)
                            {
                                obj.m_explanatoryText2 = strArray[0];
                                obj.m_explanatoryText = strArray[1];
                            }
                            else
                            {
                                obj.m_explanatoryText2 = "運営より(ダミー)";
                                obj.m_explanatoryText = "説明(ダミー)";
                            }
                        }

                        // V3 item thumbnails are found by card id in the item texture folder.
                        obj.m_texpath = GameResourcesRoot.TEXTURE_PATH + "tip/item/it_" + presentData.m_cord_id + ".png";

                        obj.m_thumbnailObj = ThumbnailObject.createObject(obj.m_texpath);
                        obj.m_thumbnailObj.addSell();

                        obj.m_sale_cost = 0;

                        obj.m_orderNormal = calcNormalOrder(presentData.m_cord_id, obj.m_rarity);
                        obj.m_orderCost = calcCostOrder(0, presentData.m_cord_id, obj.m_rarity);
                        obj.m_orderRange = calcRangeOrder(0, presentData.m_cord_id, obj.m_rarity);
                        obj.m_orderRarity = calcRarityOrder(presentData.m_cord_id, obj.m_rarity);
                    }
                    break;
                default:
                    {
                        // 推定ユニットカードのあれ
                        obj.m_presentData = presentData;
                        // Types not handled above get an empty row with a unit thumbnail for the
                        // card id, rarity 1 and no sale cost.
                        MSObject ms = MSObject.createObjectNoSave(presentData.m_cord_id, presentData.m_lv, 0, GameParameter.UNIT_TYPE.NORMAL_UNIT);
                        obj.m_cardName = string.Empty;
                        obj.m_weaponName = string.Empty;
                        obj.m_level = 0;
                        obj.m_rarity = (byte)1;
                        obj.m_time = string.Empty;
                        obj.m_explanatoryText = string.Empty;
                        obj.m_explanatoryText2 = string.Empty;
                        obj.m_thumbnailObj = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath(ms.getID()));
                        obj.m_texpath = string.Empty;
                        obj.m_sale_cost = 0;

                        obj.m_orderNormal = calcNormalOrder(presentData.m_cord_id, obj.m_rarity);
                        obj.m_orderCost = calcCostOrder(0, presentData.m_cord_id, obj.m_rarity);
                        obj.m_orderRange = calcRangeOrder(0, presentData.m_cord_id, obj.m_rarity);
                        obj.m_orderRarity = calcRarityOrder(presentData.m_cord_id, obj.m_rarity);
                    }
                    break;
            }

            return obj;
        }

		/// <summary>
		/// These accessors return 0, or null for the time, when no data is attached. getID narrows
		/// the long card id to int.
		/// </summary>
		public int getID()
		{
			if (this.m_presentData == null)
			{
				return 0;
			}
			return (int)this.m_presentData.m_cord_id;
		}

		public short getLevel()
		{
			if (this.m_presentData == null)
			{
				return 0;
			}
			return this.m_presentData.m_lv;
		}

		public byte getType()
		{
			if (this.m_presentData == null)
			{
				return 0;
			}
			return this.m_presentData.m_type;
		}

		public int getExp()
		{
			if (this.m_presentData == null)
			{
				return 0;
			}
			return this.m_presentData.m_exp;
		}

		public int getValue()
		{
			if (this.m_presentData == null)
			{
				return 0;
			}
			return this.m_presentData.m_value;
		}

		public string getTime()
		{
			if (this.m_presentData == null)
			{
				return null;
			}
			return this.m_presentData.m_time;
		}

        /// <summary>
        /// Shows or clears the selected state. With _setbutton the receive button switches between
        /// sequence 6 (selected) and 5; the thumbnail's sell mark follows _switch in every case.
        /// </summary>
        public void Set_Button_Select(bool _switch, bool _setbutton)
        {
            if (_setbutton)
            {
                if (_switch)
                {
                    m_receivebutton.m_object.ChangeSeq(6);
                    m_receivebutton.onTouchIndex = m_receivebutton.noTouchIndex = 6;
                }
                else
                {
                    m_receivebutton.m_object.ChangeSeq(5);
                    m_receivebutton.onTouchIndex = m_receivebutton.noTouchIndex = 5;
                }
            }
            m_thumbnailObj.setSell(_switch);
        }

        // 売却非推奨ならば、ref値を入力
        public void mult_sale(int mult)
        {
            // In bulk sell, a row is flagged and given the marker sprite if its rarity cannot be
            // sold, its sale cost is 0 or its card id is on the blocked list. The marker sits at
            // m_pos + (20, 100) as of this call. In any other mode the flag and marker are
            // cleared.
            if (mult == (int)PAGESTATE.ALLSELL)
            {
                if (!LocalSaveData.checkSaleRarity(m_rarity))
                {
                    m_mult_sale_flag = 1;
                    m_not_select = new SpriteAnimeObject();
                    m_not_select.LoadFromFile(
                            GameResourcesRoot.MENU_PATH + "data/anim/" + "uketori2"
                        + ".bytes");
                    m_not_select.ChangeSeq(78);
                    m_not_select.m_pos = new Vector3(m_pos.x + 20f, m_pos.y + 100f, 0f);
                }
                else if (m_sale_cost == 0 || PresentsList.search_not_selectid(m_presentData.m_cord_id))
                {
                    m_mult_sale_flag = 1;
                    m_not_select = new SpriteAnimeObject();
                    m_not_select.LoadFromFile(
                            GameResourcesRoot.MENU_PATH + "data/anim/" + "uketori2"
                        + ".bytes");
                    m_not_select.ChangeSeq(78);
                    m_not_select.m_pos = new Vector3(m_pos.x + 20f, m_pos.y + 100f, 0f);
                }
            }
            else
            {
                m_mult_sale_flag = 0;
                m_not_select = null;
            }
        }

        // 1件分の描画
        public void draw(PAGESTATE m_state)
        {
            // レンダラー用ポジション指定
            m_selectbutton.Pos = new Vector3(m_pos.x, m_pos.y, 0f);

            // 選択枠の描画
            m_selectbutton.draw();

            IRes2DManager.drawText(
                m_explanatoryText2, m_pos.x + 10,
                m_pos.y + 6, 0f, new Color(1f, 1f, 0f),
                11f, 11f);

            // Entries flagged by checkTimeLimit show their expiry time in red.
            if (m_presentData.m_time_limit)
            {
                IResFontSystem.IResStringData[] data = new IResFontSystem.IResStringData[]
				{
				    GameParameter.T("期限：", 1.1f, Color.white),
                    GameParameter.T(m_time, 1.1f, Color.red)
				};
                IRes2DManager.drawText(
                    m_pos.x + 610, m_pos.y + 6,
                    0f, TextAnchor.UpperRight
                    , data);
            }
            else
            {
                IRes2DManager.drawText(
                    "期限：" + m_time, m_pos.x + 610f,
                    m_pos.y + 6, 0f,
                    new Color(1f, 1f, 1f), 11f, 11f, UnityEngine.TextAnchor.UpperRight);
            }

            // The thumbnail is drawn at 60 by 60. Ships are placed 30 units further left than
            // other types.
            m_thumbnailObj.m_size_of_present = true;
            m_thumbnailObj.setImageSize(60, 60);
            if (m_thumbnailObj.getisShip())
            {
                m_thumbnailObj.m_pos = new Vector2(m_pos.x + 20, m_pos.y + 39);
            }
            else
            {
                m_thumbnailObj.m_pos = new Vector2(m_pos.x + 50, m_pos.y + 40);
            }
            m_thumbnailObj.draw();
            m_thumbnailObj.drawIcon();

            // Text sizes are limited by width: names within 340, weapon names within 270 and
            // descriptions within 570.
            float nameScale = IRes2DManager.getStringSafeSize_Width(m_cardName, 10f, 340f);
            IRes2DManager.drawText(
                m_cardName, m_pos.x + 155,
                m_pos.y + 42f, 0f,
                Color.white, nameScale, 10f);

            // WS/MS/Charaは名称と武装
            // ※ゲーム内では武装固定なのでこの形式
            if (this.getType() == (int)PresentsType.UNIT || this.getType() == (int)PresentsType.CHARA || this.getType() == (int)PresentsType.SHIP)
            {
                if (this.getType() == (int)PresentsType.UNIT || this.getType() == (int)PresentsType.SHIP)
                {
                    IRes2DManager.drawText(
                        "武装：", m_pos.x + 155,
                        m_pos.y + 80f, 0f,
                        Color.white, 10f, 10f);
                    nameScale = IRes2DManager.getStringSafeSize_Width(m_weaponName, 10f, 270f);
                    IRes2DManager.drawText(m_weaponName, m_pos.x + 215, m_pos.y + 80f, 0f, Color.white,
                         nameScale, 10f);
                }
            }

            // Capital and GP entries show their amount under the name; other resource counts
            // appear in the name itself.
            if (this.getType() == (int)PresentsType.CAPITAL)
            {
                IRes2DManager.drawText(
                    m_value + " CAPITAL", m_pos.x + 155,
                    m_pos.y + 75f, 0f,
                    Color.white, 12f, 12f);
            }

            if (this.getType() == (int)PresentsType.MONEY)
            {
                IRes2DManager.drawText(
                    m_value + " GP", m_pos.x + 155,
                    m_pos.y + 75f, 0f,
                    Color.white, 12f, 12f);
            }

            nameScale = IRes2DManager.getStringSafeSize_Width(m_explanatoryText, 11f, 570f);
            IRes2DManager.drawText(
                m_explanatoryText, m_pos.x + 10f, m_pos.y + 115f,
                0f, Color.white, nameScale, 11f);

            // The receive button is hidden and inactive in bulk sell. In other modes it is
            // reactivated and placed at m_pos + (500, 45) each frame, which is where its touch
            // test happens.
            if (m_state != PAGESTATE.ALLSELL)
            {
                // 受取ボタンの有効化
                if (!m_receivebutton.m_active)
                {
                    m_receivebutton.m_active = true;
                }
                m_receivebutton.Pos = new Vector3(500 + m_pos.x, 45 + m_pos.y, 0f);
                // 一括売却モードではない
                m_receivebutton.draw();
            }
            else
            {
                // 受取ボタンの無効化
                if (m_receivebutton.m_active)
                {
                    m_receivebutton.m_active = false;
                }
            }

            // テキストバッファの描画
            IRes2DManager.textBufferDraw();
            IRes2DManager.clearDepth(0f, 0f, 720f, 200f, 0f);

            // 「売却非推奨」を表示
            if (m_not_select != null)
            {
                // The marker set by mult_sale is drawn only while the row's flag is set.
                if (m_mult_sale_flag == 1)
                {
                    m_not_select.Update();
                    m_not_select.Draw();
                }
            }

            // ボタンタッチエフェクト
            if (m_touch_button_anim != null)
            {
                m_touch_button_anim.Update();
                m_touch_button_anim.Draw();
                // When the effect ends, waitanime is cleared; list_callMain relies on this to run
                // a deferred receive.
                if (m_touch_button_anim.isEnd())
                {
                    waitanime = false;
                    m_touch_button_anim = null;
                }
            }
        }

        // 単画像押された判定
        public bool is_m_receivebutton_TouchUP(IResInput input, bool effect = false)
        {
            // With effect set, the touch also starts the row's effect at the button and marks the
            // row busy until draw sees it end.
            if (m_receivebutton.isTouchUp(input))
            {
                if (effect)
                {
                    m_touch_button_anim = new SpriteAnimeObject();
                    m_touch_button_anim.LoadFromFile(
                            GameResourcesRoot.MENU_PATH + "data/anim/" + "uketori2"
                        + ".bytes");
                    m_touch_button_anim.m_scale = Vector3.one;
                    m_touch_button_anim.ChangeSeq(50);
                    m_touch_button_anim.m_speed = GameParameter.button_effect_speed;
                    m_touch_button_anim.m_pos = m_receivebutton.Pos;
					waitanime = true;
                }
                return true;
            }
            return false;
        }

        public bool is_m_selectbutton_TouchUP(IResInput input)
        {
            // A touch inside the receive button does not count as a row touch, so one tap cannot
            // both receive and open the details.
            if (m_receivebutton.isTouch(input.getTouchPos()))
            {
                return false;
            }
            return m_selectbutton.isTouchUp(input);
        }
    }

    /// <summary>
    /// Page mode. Its numeric value is passed to mult_sale, where only ALLSELL marks rows.
    /// </summary>
    public enum PAGESTATE
    {
        SINGEL,
        ALLSELL,
        ALLGET
    }

    /// <summary>
    /// Names for tab indices 0 to 5. m_tag is also cast from 6 for the last tab button, since _main
    /// and setObj create seven tabs.
    /// </summary>
    private enum PAGETAG
    {
        ALL,
        MS,
        SHIP,
        CHARACTER,
        ITEM,
        ETC
    }

    // 一括選択用
    public struct simplePresentData
    {
        // ID文字列を保持
        public string id;
        // リストタイプ（ALL フィルター用）
        public byte type;
    }

    /// <summary>
    /// Values are compared with the server's type byte and used as bit positions in FLAG_OTHER, so
    /// they must not be renumbered.
    /// </summary>
    public enum PresentsType
    {
        DUMMY = 0,
        UNIT = 1,
        SHIP = 2,
        CHARA = 3,
        OP = 4,
        ITEM = 5,
        CAPITAL = 6,
        MONEY = 7,
        G_COLOSSEUM = 8,
        GASHA_FREE = 9,
        GASHA_NORMAL = 10,
        GASHA_GOLD = 11,
        DESIGN = 12,
        QUEST = 13,
        REBUILD = 14,
        FLEA_MARKET_FREE = 15,
        FLEA_MARKET_PAY = 16,
        GASHA_PLATINUM = 17,
        PREMIUM_POINT = 18,
        DUMMY_19 = 19,
        DUMMY_20 = 20,
        UNIT_LEVELUP = 21,
        CHARA_LEVELUP = 22,
        UNIT_CORE = 23,
        CHARA_CORE = 24,
        DEVELOP_ITEM = 25,
        CALL_ITEM = 26,
        CRUNCH_ITEM = 27,
        RECOVER_ITEM = 28,
    };

    /// <summary>
    /// Bit flags for the rarity filter: rarity n uses bit 1 &lt;&lt; (n - 1), and RESET has all
    /// eight bits set.
    /// </summary>
    public enum RARE_TYPE
    {
        RESET = 255,    //0オール
        NORMAL = 1,     //1ノーマル
        NORMAL_P = 2,   //2ノーマルプラス
        RARE = 4,       //3レア
        RARE_P = 8,     //4レアプラス
        SRARE = 16,     //5Sレア
        URARE = 32,     //6Uレア
        LEGEND = 64,    //7レジェンド
		SLEGEND = 128,	//8Sレジェンド
    };
}
