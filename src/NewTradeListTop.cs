/*
 * Shows a popup with two trade lists: tab 0 holds trades in progress and tab 1 holds finished
 * ones, and both pull their rows from the server page by page. startConnect moves the screen out
 * of INI and returns the network threads. _init then builds the popup, SetAllObject creates its
 * sprites, buttons and texts, and pageReset turns the loaded TradeInfo data for the current tab
 * into row objects. _main does nothing while m_connect is set. m_connect is set when a reload
 * starts and cleared by the save-data callback or by any error callback, and reset_flage defers
 * the row rebuild until that reload has finished.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using PrilaLio;
using PrilaLio.GameConnect;
using static PrilaLio.GameConnectProt;

public class NewTradeListTop : GGeneObjectInterface
{
    /// <summary>
    /// Scratch objects that SetAllObject reassigns for each sprite and button it builds.
    /// </summary>
    SpriteAnimeObject tempsb = new SpriteAnimeObject();
    GGenePopObject.PopupSprite temppopupsprite = new GGenePopObject.PopupSprite();
    GGenePopObject.PopupButton tempbutton = new GGenePopObject.PopupButton();
    //画面遷移用
    GGenePopObject popup = null;
    /// <summary>
    /// These three lists are rebuilt on each SetAllObject call and handed to the popup; draw and
    /// pageReset then reach their entries by fixed index.
    /// </summary>
    List<GGenePopObject.PopupButton> ButtonObj = null;
    List<GGenePopObject.PopupSprite> SpriteObj = null;
    List<GGenePopObject.PopTextInf> TextObj = null;		//表示するテキストオブジェクト
    GGenePopObject.PopTextInf temptextinf = null;
    /// <summary>
    /// True from the moment threads are queued until a callback clears it; while it is set, _main
    /// returns at once and ReloadAll returns null.
    /// </summary>
    bool m_connect = false;
    /// <summary>
    /// Asks _main to run pageReset on its first frame after the connection ends.
    /// </summary>
    bool reset_flage = false;
    /// <summary>
    /// Number of pages loaded per tab, indexed by m_tab and starting at 1.
    /// </summary>
    short[] m_pageNumNow = new short[] { 1, 1 };
    /// <summary>
    /// Blocks new button presses while a button effect animation is playing.
    /// </summary>
    bool wait_anime = false;
    /// <summary>
    /// Rows requested per page.
    /// </summary>
    private const int ListViweMax = 20;
    /// <summary>
    /// Total row count reported by the server per tab; pageReset compares it with the loaded count
    /// to enable the next-page button.
    /// </summary>
    int[] m_all_num = new int[2] { 0, 0 };
    /// <summary>
    /// When not empty, getGuidanceText returns this instead of the tab text.
    /// </summary>
    string extratext = string.Empty;
    /// <summary>
    /// Loaded trades for each tab; index 0 is the in-progress tab and index 1 the finished tab.
    /// </summary>
    List<List<TradeInfo>> m_tradeInfoList = new List<List<TradeInfo>>()
    {
        new List<TradeInfo>(), new List<TradeInfo>()
    };

    /// <summary>
    /// Screen setup progresses INI, then SETUP in startConnect, then SETUPFINISH in SetAllObject.
    /// </summary>
    private enum STATE
    {
        INI, SETUP, RESETUP, SETUPFINISH
    }

    STATE view_state = STATE.INI;
    /// <summary>
    /// Row objects for the current tab, drawn and hit-tested inside the list frame.
    /// </summary>
    List<NEWTradeListBaseObject> m_list = new List<NEWTradeListBaseObject>();

    int m_present_num = 0;

    /// <summary>
    /// The three right-side buttons are hit areas without sprites; the matching flags record which
    /// one is waiting for its effect animation to end.
    /// </summary>
    IResTouchButton U_SideButton = null;
    IResTouchButton D_SideButton = null;
    IResTouchButton Next_Button = null;
    IRes_AnimeObject sideButtonEffect = null;
    bool U_SideButton_Flage = false;
    bool D_SideButton_Flage = false;
    bool Next_Button_Flage = false;

    bool m_showanime = true;
    /// <summary>
    /// Set by ResetAll; after it is set, switching to a tab that already has rows also refetches
    /// that tab.
    /// </summary>
    bool tab_change_reload = false;

    public NewTradeListTop(bool showanime)
    {
        m_showanime = showanime;
    }

    /// <summary>
    /// Static, so it is shared by all instances; _init resets it to tab 0.
    /// </summary>
    public static byte m_tab = 0;

    /// <summary>
    /// The popup is built only after startConnect has set SETUP and while no connection is pending.
    /// Otherwise m_init_flag is set, which makes _startAnimeStartFunc skip the slide-in.
    /// </summary>
    public override void _init()
    {
        m_tab = 0;
        if (view_state == STATE.SETUP && !m_connect)
        {
            if (m_showanime)
            {
                popup = GGenePopObject.createObject(GGenePopObject.SLIDETYPE.UtoD, GGenePopObject.SLIDETYPE.DtoU, 1.5f, null, null, null, null, null);
            }
            else
            {
                // Without m_showanime the popup appears with no entry slide but still uses the
                // same exit slide.
                popup = GGenePopObject.createObject(GGenePopObject.SLIDETYPE.NOthing, GGenePopObject.SLIDETYPE.DtoU, 1.5f, null, null, null, null, null);
            }
            // SetAllObject must come first, because pageReset reads popup.sprites[2], Next_Button
            // and popup.m_listFrame, all of which it creates.
            SetAllObject();
            pageReset();
            popup.init();
        }
        else
        {
            m_init_flag = true;
            return;
        }
    }

    public override void _startAnimeStartFunc()
    {
        if (m_init_flag)
        {
            return;
        }
        popup.startPopUP();
        base._startAnimeStartFunc();
    }

    public override void _main(IResInput input)
    {
        // Input is ignored until a reload finishes and setup is complete.
        if (m_connect || view_state != STATE.SETUPFINISH)
        {
            return;
        }
        // Rows are rebuilt from freshly loaded data on this frame only; input handling resumes on
        // the next frame.
        if (reset_flage && (m_connect == false))
        {
            pageReset();
            reset_flage = false;
            return;
        }
        // A side-button action runs only after its effect animation ends, and the frame returns so
        // no other input is handled meanwhile.
        if (U_SideButton_Flage || D_SideButton_Flage)
        {
            sideButtonEffect.main(null);
            if (sideButtonEffect.isEnd())
            {
                sideButtonEffect = null;
                wait_anime = false;
                if (U_SideButton_Flage)
                {
                    U_SideButton_Flage = false;
                    //新規ボタン
                    if (TradeCommonData.m_tradeSendNum >= TradeCommonData.m_tradeSendNumMax)
                    {
                        extratext = "画面をタッチしてください。";
                        CautionObjectOk.createAddObject(
                            delegate
                            {
                                extratext = string.Empty;
                            },
                                IResFontSystem.IResStringData.createObject("１日にできるトレード申請回数を超えています。\n翌朝以降に再度確認してください。", 1.0f, Color.white));
                        return;
                    }
                    // Whatever the selection screen reports, closing it triggers a full reload
                    // through ResetAll.
                    NewTradSelect sel = new NewTradSelect();
                    sel.setCallBack(delegate(bool update) 
                    {
                        ResetAll();
                    });
                    MenuScene.m_instance.addGGeneObject(sel);
                }
                if (D_SideButton_Flage)
                {
                    D_SideButton_Flage = false;
                    // Replaces this scene with the trade list scene plus the presents list, using
                    // no exit slide for this popup.
                    popup.end_slide_type = GGenePopObject.SLIDETYPE.NOthing;
                    MenuScene.m_instance.clearAddScene(new NewTradeListScene(false),new PresentsListScene(GGenePopObject.SLIDETYPE.RtoL,GGenePopObject.SLIDETYPE.LtoR,1.5f));
                    _returnAnimeStartFunc();
                }
            }
            return;
        }
        // Unlike the side buttons, this branch does not return, so touches are still processed on
        // the frame the effect ends.
        if (Next_Button_Flage)
        {
            sideButtonEffect.main(null);
            if (sideButtonEffect.isEnd())
            {
                sideButtonEffect = null;
                Next_Button_Flage = false;
                wait_anime = false;
                // Advances to the next page; for example, page 1 becomes 2, and the non-clean
                // reload requests page 2 with 20 rows and appends them.
                m_pageNumNow [m_tab]++;
                reset_flage = true;
                MenuScene.m_instance.connectStart(ReloadAll());
            }
        }
        if (U_SideButton.isTouchUp(input) && wait_anime == false)
        {
            U_SideButton_Flage = true;
            wait_anime = true;
            // The effect is placed 65 to the left of and 30 above the touched button's position.
            sideButtonEffect = new IRes_AnimeObject(new IRes.Math.Vector3(U_SideButton.Pos.x - 65, U_SideButton.Pos.y - 30,0),
            new IRes.Math.Vector3(1.0f, 1.0f, 1.0f), 0.0f, "menu/data/anim/trade2.bytes", new Color(1.0f, 1.0f, 1.0f, 1.0f), (short)15,GameParameter.button_effect_speed, true);
        }
        if (D_SideButton.isTouchUp(input) && wait_anime == false)
        {
            D_SideButton_Flage = true;
            wait_anime = true;
            sideButtonEffect = new IRes_AnimeObject(new IRes.Math.Vector3(D_SideButton.Pos.x - 65, D_SideButton.Pos.y - 30, 0),
            new IRes.Math.Vector3(1.0f, 1.0f, 1.0f), 0.0f, "menu/data/anim/trade2.bytes", new Color(1.0f, 1.0f, 1.0f, 1.0f), (short)15, GameParameter.button_effect_speed, true);
        }
        
        //リストの表示変更
        if (popup.buttons[0].button.isTouchUp(input) && !wait_anime && m_tab!=0)
        {
            m_tab = 0;
            tab_change();
        }
        if (popup.buttons[1].button.isTouchUp(input) && !wait_anime && m_tab != 1)
        {
            m_tab = 1;
            tab_change();
        }
        if (Next_Button.isTouchUp(input) && wait_anime == false)
        {
            Next_Button_Flage = true;
            wait_anime = true;
            // This effect uses a fixed speed of 1.0 instead of GameParameter.button_effect_speed.
            sideButtonEffect = new IRes_AnimeObject(new IRes.Math.Vector3(Next_Button.Pos.x - 65, Next_Button.Pos.y - 30, 0),
            new IRes.Math.Vector3(1.0f, 1.0f, 1.0f), 0.0f, "menu/data/anim/trade2.bytes", new Color(1.0f, 1.0f, 1.0f, 1.0f), (short)15, 1.0f, true);
        }
        popup.main(input);
    }

    public override void draw()
    {
        // Counter texts are refreshed every frame from TradeCommonData, so they follow any reload
        // without a rebuild.
        popup.texts[0].text = TradeCommonData.m_tradeNum.ToString()+ "/" + TradeCommonData.m_tradeNumMax.ToString();
        popup.texts[1].text = TradeCommonData.m_tradeSendNum.ToString()+ "/" + TradeCommonData.m_tradeSendNumMax.ToString();
        // A three-character run count, such as 100 to 999, is drawn at size 10 so it fits; shorter
        // counts use 13.
        if (TradeCommonData.m_tradeRunNum.ToString().Length == 3)
        {
            popup.texts[2].sx = 10.0f;
            popup.texts[2].sy = 10.0f;
            popup.texts[2].text = TradeCommonData.m_tradeRunNum.ToString();
        }
        else
        {
            popup.texts[2].sx = 13.0f;
            popup.texts[2].sy = 13.0f;
            popup.texts[2].text = TradeCommonData.m_tradeRunNum.ToString();
        }

        // Only the in-progress tab shows loaded over total, for example "20/57".
        if (m_tab == 0)
        {
            popup.texts[3].text = string.Format("{0}/{1}", m_tradeInfoList[m_tab].Count, TradeCommonData.m_tradeRunNum);
        }
        else
        {
            popup.texts[3].text = string.Empty;
        }

        popup.draw();
        if (sideButtonEffect != null)
        {
            sideButtonEffect.draw();
        }
    }

    public override void _addSceneAnimeStartFunc()
    {
        base._addSceneAnimeStartFunc();
    }

    public override void _returnAnimeEndFunc()
    {
        base._returnAnimeEndFunc();
    }

    public override void _returnAnimeStartFunc()
    {
        // Defers _returnAnimeEndFunc until the popup's exit slide finishes.
        popup.setEndMode(() => 
        {
            _returnAnimeEndFunc();
        });
        base._returnAnimeStartFunc();
    }

    public override int getDrawState()
    {
        return (int)GGeneObjectInterface.DRAW_CALL_TYPE.NO_ACTIVE_DRAW;
    }

    public override NetworkThreadObject[] startConnect()
    {
        // Only the first call starts the load; later calls return null and leave the state
        // unchanged.
        if (view_state != STATE.INI)
        {
            return null;
        }
        view_state = STATE.SETUP;
        return ReloadAll();
    }

    public override string getGuidanceText()
    {
        // A pending caution message takes priority over the per-tab guidance.
        if (!string.IsNullOrEmpty(extratext))
        {
            return extratext;
        }

        if (m_tab==0)
        {
            return "現在トレード進行中の一覧です。並ぶ項目をタップするとトレード詳細を確認できます｡期限を超えると｢トレード履歴｣に移動します｡";
        }
        return "成立/非成立に関わらず､終了したトレードの一覧です｡トレード開始から7日間保存されます｡";
    }

    /// <summary>
    /// Rebuilds the popup objects so the tab buttons reflect the new m_tab, and sets reset_flage so
    /// rows are rebuilt once any load finishes.
    /// </summary>
    void tab_change()
    {
        reset_flage = true;
        m_list.Clear();
        SetAllObject();
        // An empty tab has never been loaded, so only its current page is fetched (not a clean
        // reload) and the scroll position is reset to the top.
        if (m_tradeInfoList[m_tab].Count == 0)
        {
            popup.m_listFrame.m_scroll = new IRes.Math.Vector3(0, 0,0);
            m_connect = true;
            MenuScene.m_instance.connectStart
                (
                    NetworkThread.createTimeThread(MenuScene.m_instance,NetworkSetting.IS_DUMMY_CONNECT_TRADE),
                    createLoadTradeStateThread(NetworkSetting.IS_DUMMY_CONNECT_TRADE),
                    createLoadSaveDataThread(NetworkSetting.IS_DUMMY_CONNECT_TRADE)
                );
        }
        else if (tab_change_reload)
        {
            // After any ResetAll, a tab switch refetches every page loaded so far for that tab in
            // one request.
            MenuScene.m_instance.connectStart(ReloadAll(true));
        }
    }

    /// <summary>
    /// Builds a 570 by 380 list frame at y 60, whose callback object routes updates to
    /// list_callMain and list_drawMain. It also builds sprites, the two tab buttons, the three side
    /// buttons and four texts, then marks setup finished.
    /// </summary>
    void SetAllObject()
    {
        IResWindowFrame temppold = new IResWindowFrame();
        temppold.m_pos = new IRes.Math.Vector3(0, 60, 0);
        temppold.addObject(new IResCallBackObject(new IResCallBackObject.MainCallBack(list_callMain), new IResCallBackObject.DrawCallBack(list_drawMain)));
        temppold.WidthMax = 570.0f;
        temppold.Width = 570.0f;
        temppold.HeightMax = 380.0f;
        temppold.Height = 380.0f;
        temppold.drawScrollBerWidth = false;
        temppold.drawScrollBerHeight = false;
        temppold.m_frameColor = new Color(0, 0, 0, 0);
        popup.m_listFrame = temppold;

        ButtonObj = new List<GGenePopObject.PopupButton>();
        SpriteObj = new List<GGenePopObject.PopupSprite>();
        TextObj = new List<GGenePopObject.PopTextInf>();

        // スプライト
        //タブ見た目
        tempsb = new SpriteAnimeObject();
        tempsb.LoadFromFile(GameResourcesRoot.MENU_PATH + @"data/anim/trade2" + ".bytes");
        tempsb.ChangeSeq(0);
        tempsb.m_scale = new Vector3(1.0f, 1.0f, 1.0f);
        tempsb.m_pos = new Vector3(0, 0, 0);
        temppopupsprite = new GGenePopObject.PopupSprite();
        temppopupsprite.sprites = tempsb; temppopupsprite.isInForm = false;
        SpriteObj.Add(temppopupsprite);
        //リスト見た目
        tempsb = new SpriteAnimeObject();
        tempsb.LoadFromFile(GameResourcesRoot.MENU_PATH + @"data/anim/trade2" + ".bytes");
        tempsb.ChangeSeq(10);
        tempsb.m_scale = new Vector3(1.0f, 1.0f, 1.0f);
        tempsb.m_pos = new Vector3(0, 0, 0);
        temppopupsprite = new GGenePopObject.PopupSprite();
        temppopupsprite.sprites = tempsb; temppopupsprite.isInForm = false;
        SpriteObj.Add(temppopupsprite);
        //ボタン有効背景
        tempsb = new SpriteAnimeObject();
        tempsb.LoadFromFile(GameResourcesRoot.MENU_PATH + @"data/anim/trade2" + ".bytes");
        // Sprite index 2 is the next-page button background; pageReset switches its colour between
        // full and dimmed.
        tempsb.ChangeSeq((short)42);
        tempsb.color = new SpriteAnimetion.Color(0.3f, 0.3f, 0.3f, 0.7f);
        tempsb.m_scale = new Vector3(1.0f, 1.0f, 1.0f);
        tempsb.m_pos = new Vector3(0, 0, 0);
        temppopupsprite = new GGenePopObject.PopupSprite();
        temppopupsprite.sprites = tempsb; temppopupsprite.isInForm = false;
        SpriteObj.Add(temppopupsprite);

        // ボタン
        //トレード申請中・トレード終了ボタン
        for (int i = 0; i < 2; i++)
        {
            tempsb = new SpriteAnimeObject();
            tempsb.LoadFromFile(GameResourcesRoot.MENU_PATH + @"data/anim/trade2" + ".bytes");
            tempsb.m_scale = new Vector3(1.0f, 1.0f, 1.0f);
            tempsb.ChangeSeq((short)(i + 1));
            tempbutton = new GGenePopObject.PopupButton();
            tempbutton.button.setSpriteAnime(tempsb,0,0);
            tempbutton.button.Width = 180;
            tempbutton.button.Height = 45;
            tempbutton.button.Pos = new Vector3(i* 180, 0, 0);
            tempbutton.button.noTouchIndex = tempbutton.button.onTouchIndex = (short)(i+1);
            tempbutton.button.m_touchSe = 4;tempbutton.isInForm = false;
            // The current tab's button is inactive and drawn at full colour; the other is active
            // and dimmed.
            if (i==m_tab)
            {
                tempbutton.button.m_active = false;
                tempbutton.button.m_object.color = new SpriteAnimetion.Color(1.0f, 1.0f, 1.0f, 1.0f);
            }else
            {
                tempbutton.button.m_active = true;
                tempbutton.button.m_object.color = new SpriteAnimetion.Color(0.3f, 0.3f, 0.3f, 0.7f);
            }

            ButtonObj.Add(tempbutton);
        }

        //サイドのボタン
        U_SideButton = new IResTouchButton();
        U_SideButton.Pos = new Vector3(655.0f, 160.0f, 0);
        U_SideButton.Width = 130.0f;
        U_SideButton.Height = 60.0f;
        U_SideButton.m_touchSe = 4;
        U_SideButton.isSpriteAnime = false;
        D_SideButton = new IResTouchButton();
        D_SideButton.Pos = new Vector3(655.0f, 255.0f, 0);
        D_SideButton.Width = 130.0f;
        D_SideButton.Height = 60.0f;
        D_SideButton.m_touchSe = 4;
        D_SideButton.isSpriteAnime = false;
        Next_Button = new IResTouchButton();
        Next_Button.Pos = new Vector3(655.0f, 350, 0);
        Next_Button.Width = 130.0f;
        Next_Button.Height = 60.0f;
        Next_Button.m_touchSe = 4;
        Next_Button.isSpriteAnime = false;

        // テキスト
        TextObj.Add(new GGenePopObject.PopTextInf(TradeCommonData.m_tradeNum.ToString() + "/" + TradeCommonData.m_tradeNumMax.ToString(), new Vector3(573.0f, 10.0f, 0), Color.white, 11.0f, 11.0f, TextAnchor.UpperCenter, false));
        TextObj.Add(new GGenePopObject.PopTextInf(TradeCommonData.m_tradeSendNum.ToString() + "/" + TradeCommonData.m_tradeSendNumMax.ToString(), new Vector3(466.0f, 10.0f, 0), Color.white, 11.0f, 11.0f, TextAnchor.UpperCenter, false));
        TextObj.Add(new GGenePopObject.PopTextInf(TradeCommonData.m_tradeRunNum.ToString(), new Vector3(158.0f, 22.0f, 0), Color.white, 13.0f, 13.0f, TextAnchor.MiddleCenter, false));
        TextObj.Add(new GGenePopObject.PopTextInf(string.Empty, new Vector3(710.0f, 410.0f, 0), Color.white, 12.0f, 12.0f, TextAnchor.UpperRight, false));
        popup.sprites = SpriteObj;
        popup.buttons = ButtonObj;
        popup.texts = TextObj;
        // _main depends on this state to start handling input.
        view_state = STATE.SETUPFINISH;
    }

    // リストビューを表示する場合は以下の関数を参考にして作成してください
    public int list_callMain(IResInput input)
    {
        // Rows respond only on tab 0. A tap opens the trade detail, and a full reload runs only if
        // the detail reports an update.
        foreach (NEWTradeListBaseObject info in m_list)
        {
            if (info.isbaseTouchup(input) && m_tab == 0)
            {
                TradeListDetail sel = new TradeListDetail(info.m_tradeData.m_state, info.m_tradeData.m_controlIndex, "0", info.m_tradeData.m_friendInfo,true);
                sel.setCallBack(delegate(bool updated) 
                {
                    if (updated)
                    {
                        ResetAll();
                    }
                });
                MenuScene.m_instance.addGGeneObject(sel);
            }
        }
        return 0;
    }

    public void list_drawMain(IRes.Math.Vector3 scroll)
    {
        // The scroll argument is not used here; each row draws at its own stored position.
        foreach (NEWTradeListBaseObject info in m_list)
        {
            info.draw();
        }
    }

    public void pageReset()
    {
        m_list.Clear();
        // Rows are 100 apart starting at y 5. With more than 3 rows the frame height becomes count
        // × 100 + 5, so 5 rows gives 505; otherwise it stays at 380.
        for (int i = 0; i < m_tradeInfoList[m_tab].Count; i++)
        {
            NEWTradeListBaseObject temp = new NEWTradeListBaseObject();
            // Each row shows the other party: the friend entry unless that is the current user, in
            // which case it shows the requester.
            if (m_tradeInfoList[m_tab][i].m_friendInfo.user_id != GlobalDatas.m_userdata.m_userID)
            {
                temp = NEWTradeListBaseObject.createObject(m_tradeInfoList[m_tab][i].m_friendInfo, m_tradeInfoList[m_tab][i].m_controlIndex, m_tradeInfoList[m_tab][i].m_state, m_tradeInfoList[m_tab][i].m_time);
            }
            else
            {
                temp = NEWTradeListBaseObject.createObject(m_tradeInfoList[m_tab][i].m_requestInfo, m_tradeInfoList[m_tab][i].m_controlIndex, m_tradeInfoList[m_tab][i].m_state, m_tradeInfoList[m_tab][i].m_time);
            }
            temp.m_pos = new UnityEngine.Vector2(5, (5 + i * 100));
            m_list.Add(temp);
            popup.m_listFrame.HeightMax = (m_list.Count > 3 ? m_list.Count * 100 + 5 : 380);
        }
        // More rows exist on the server than are loaded, for example 45 against 40, so the
        // next-page button is enabled and its background is drawn at full colour.
        if (m_all_num[m_tab] > m_tradeInfoList[m_tab].Count)
        {
            popup.sprites[2].sprites.color = new SpriteAnimetion.Color(1f,1f,1f, 1f);
            popup.sprites[2].sprites.Update();

            Next_Button.m_active = true;
        }
        else
        {
            popup.sprites[2].sprites.color = new SpriteAnimetion.Color(0.3f, 0.3f, 0.3f, 0.7f);
            popup.sprites[2].sprites.Update();
            Next_Button.m_active = false;
        }
    }

    /// <summary>
    /// The full refresh rebuilds the objects and then reloads every page loaded so far, replacing
    /// the current tab's list.
    /// </summary>
    private void ResetAll()
    {
        tab_change_reload = true;
        reset_flage = true;
        m_list.Clear();
        SetAllObject();
        MenuScene.m_instance.connectStart(ReloadAll(true));
    }

    private NetworkThreadObject[] ReloadAll(bool cleanAll = false)
    {
        // Returns null while a connection is pending; in that case no new load is started.
        if (m_connect)
        {
            return null;
        }
        m_connect = true;
        // The save-data thread is listed last because its success callback is what clears
        // m_connect and ends the load.
        return new NetworkThreadObject[]
        {
            NetworkThread.createTimeThread(MenuScene.m_instance, NetworkSetting.IS_DUMMY_CONNECT_TRADE),
            createLoadTradeNumThread(NetworkSetting.IS_DUMMY_CONNECT_TRADE),
            createBaseInfoeThread(NetworkSetting.IS_DUMMY_CONNECT_TRADE),
            createLoadTradeStateThread(NetworkSetting.IS_DUMMY_CONNECT_TRADE,cleanAll),
            createLoadSaveDataThread(NetworkSetting.IS_DUMMY_CONNECT_TRADE)
        };
    }

    private NetworkThreadObject createLoadTradeNumThread(bool dummy = true)
    {
        // Asks for trade counts; on success the current counts are clamped to their maximums, so
        // now 12 with max 10 is stored as 10.
        return new NetworkThreadObject(() =>
        {
            get_trade_count_Q q = new get_trade_count_Q();
            q.user_id = (int)GlobalDatas.m_userdata.m_userID;
            return q;
        },
        MenuScene.m_instance.createSuccessCall(delegate(GssProtocolBase r)
        {
            if (r == null)
            {
                return;
            }

            get_trade_count_R sr = (get_trade_count_R)r;
            if (sr.success == 0)
            {
                return;
            }
            TradeCommonData.m_tradeNum = (sr.now >= sr.max ? sr.max : sr.now);
            TradeCommonData.m_tradeNumMax = sr.max;
            TradeCommonData.m_tradeSendNum = (sr.send_now >= sr.send_max ? sr.send_max : sr.send_now);
            TradeCommonData.m_tradeSendNumMax = sr.send_max;
        }),
        MenuScene.m_instance.createErrorCall(delegate()
        {
            LocalSaveData.deleteTicketID();
            m_connect = false;
        }),
        dummy, 200);
    }

    private NetworkThreadObject createLoadTradeStateThread(bool dummy = true,bool reloadall = false)
    {
        // The query is built when the thread runs, so it uses m_tab and the page count at that
        // time.
        return new NetworkThreadObject(() =>
        {
            get_trade_state_list_Q q = new get_trade_state_list_Q();
            q.user_id = (int)GlobalDatas.m_userdata.m_userID;
            // The request type is the tab index plus one: 1 for in progress, 2 for finished.
            q.type = (byte)(m_tab + 1);
            if (reloadall)
            {
                // A clean reload asks for page 1 sized to everything loaded so far; for example, 3
                // pages gives one_num 60.
                q.page_number = 1;
                q.one_num = (byte)(ListViweMax*m_pageNumNow[m_tab]);
            }
            else
            {
                q.page_number = m_pageNumNow[m_tab];
                q.one_num = ListViweMax;
            }
            return q;
        },
        MenuScene.m_instance.createSuccessCall(delegate(GssProtocolBase r)
        {
            if (r == null)
            {
                return;
            }
            get_trade_state_list_R sr = (get_trade_state_list_R)r;
            if (sr.success == 0)
            {
                return;
            }

            //リストの最大値を表示
            TradeCommonData.m_dataNumMax = sr.all_num;
            if (m_tab == 0)
            {
                // Only the in-progress tab updates the run count, capped at 999 to fit the
                // three-character display in draw.
                TradeCommonData.m_tradeRunNum = sr.all_num;
                if (TradeCommonData.m_tradeRunNum >= 999)
                {
                    TradeCommonData.m_tradeRunNum = 999;
                }
            }
            m_all_num[m_tab] = sr.all_num;
            // A clean reload replaces the list; otherwise the new page is appended after the
            // existing rows.
            if (reloadall)
            {
                m_tradeInfoList[m_tab].Clear();
            }
            for (int i = 0; i < sr.num; i++)
            {
                TradeInfo temptradeinfo = new TradeInfo();
                temptradeinfo.m_friendInfo = ALVEDEX_FriendInfo.createObject(sr.friend_array[i]);
                temptradeinfo.m_requestInfo = ALVEDEX_FriendInfo.createObject(sr.request_array[i]);
                temptradeinfo.m_controlIndex = sr.admin_id_array[i];
                temptradeinfo.m_state = sr.state_array[i];
                temptradeinfo.m_time = sr.time_array[i];

                //自身の状態が1,2なら持ち替える
                if (temptradeinfo.m_state == 1 && temptradeinfo.m_friendInfo.user_id == (int)GlobalDatas.m_userdata.m_userID)
                {
                    temptradeinfo.m_state = 7;
                }
                //自身の状態が1,2なら持ち替える
                if (temptradeinfo.m_state == 2 && temptradeinfo.m_requestInfo.user_id == (int)GlobalDatas.m_userdata.m_userID)
                {
                    temptradeinfo.m_state = 8;
                }
                m_tradeInfoList[m_tab].Add(temptradeinfo);
            }
            //処理中の場合、ソートをかける
            if (m_tab == 0)
            {
                m_tradeInfoList[m_tab].Sort((info1, info2) =>
                {
                    if (info1.m_state < info2.m_state)
                    {
                        return 1;
                    }
                    else if (info1.m_state > info2.m_state)
                    {
                        return -1;
                    }
                    return 0;
                });
            }

        }),
        MenuScene.m_instance.createErrorCall(delegate()
        {
            LocalSaveData.deleteTicketID();
            m_connect = false;
        }),
        dummy, 200);
    }

    private NetworkThreadObject createBaseInfoeThread(bool dummy = true)
    {
        // Fetches base info and stores its present flag in m_present_num.
        return new NetworkThreadObject(() => 
        {
            return new get_bases_info_Q()
            {
                user_id = LocalSaveData.getUserID(),
            };
        },
        MenuScene.m_instance.createSuccessCall(delegate(GssProtocolBase r)
        {
            if (r == null)
            {
                return;
            }
            get_bases_info_R sr = (get_bases_info_R)r;
            if (sr.success == 0)
            {
                return;
            }
            m_present_num = sr.present_flag;
        }),
        MenuScene.m_instance.createErrorCall(delegate()
        {
            m_connect = false;
            LocalSaveData.deleteTicketID();
        }),
        dummy, 200);
    }

    private NetworkThreadObject createLoadSaveDataThread(bool dummy = true)
    {
        // Applies the first save-data entry to the user data. Any exception is printed and does
        // not escape, and then the ticket ID and m_connect are cleared.
        return new NetworkThreadObject(() => 
        {
            return new load_save_data_Q()
            {
                user_id = LocalSaveData.getUserID()
            };
        },
        MenuScene.m_instance.createSuccessCall(delegate(GssProtocolBase r)
        {
            try
            {
                if (r == null)
                {
                    // On a null response m_connect is cleared but the ticket ID is kept, because
                    // this return skips the code below.
                    m_connect = false;
                    return;
                }
                load_save_data_R sr = (load_save_data_R)r;
                GlobalDatas.m_userdata.createDataToServer(sr.save_data[0]);
            }catch(Exception e)
            {
                ZenleVo.PsUtility.PrintStackTrace(e);
            }
            LocalSaveData.deleteTicketID();
            m_connect = false;
        }),
        MenuScene.m_instance.createErrorCall(delegate()
        {
            m_connect = false;
            LocalSaveData.deleteTicketID();
        }),
        dummy, 200);
    }
}
