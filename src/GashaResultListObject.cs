/*
 * Shows the mission cards obtained from a gasha as a row of 720-wide pages that can be swiped
 * sideways, with a bottom button bar. The buttons discard the shown card, retry it as a challenge,
 * or leave for the mission list, the gasha web menu or the colosseum top. The constructor builds
 * one MissionDetaileDataGashaResult per server record, and _init links the object tree and creates
 * the bar's slide-in. After that, the base class hooks drive _main, _updateNomralAnime, _draw and
 * the in/out animation methods. Button presses only set flags, and each action runs when its press
 * effect has ended. Network replies set flags (m_connect, m_scene_move_check_flag, m_delete_flag,
 * m_delete_index) that _main and _updateNomralAnime consume on later frames.
 */
using IRes;
using System;
using System.Collections.Generic;
using UnityEngine;
using Vector3 = IRes.Math.Vector3;


/// <summary>
/// Each card page sits at a multiple of 720 on x; the page at x = 0 is the one shown, and m_index
/// names it.
/// </summary>
class GashaResultListObject : GGeneObjectInterface
{
    /// <summary>
    /// Root of the header and premium display; Gcolo_top and Gcolo_mision_premium_base are parented
    /// to it in _init.
    /// </summary>
    public IRes_Object Gcolo_gasha_result = new IRes_Object(new Vector3(0, 0, 0), new Vector3(1, 1, 1), 0);//メイン背景

    /// <summary>
    /// Placeholder text; _main rewrites it every frame as "index/count", or as a dash once no card
    /// is left.
    /// </summary>
    public IRes_TextObject Gcolo_page_num = new IRes_TextObject(new Vector3(52, 15, 0), new Vector3(1, 1, 1), 0, "1/1", new Color(1, 1, 1, 1), new Vector2(10, 10), TextAnchor.MiddleCenter);
    /// <summary>
    /// Header animation; _init parents the page base and the mission count base to it.
    /// </summary>
    public IRes_AnimeObject Gcolo_top = new IRes_AnimeObject(new Vector3(0, 0, 0), new Vector3(1, 1, 1), 0, "menu/data/anim/gcolo3.bytes", new Color(1, 1, 1, 1), 59, 1, true);

    /// <summary>
    /// Drawn by _draw only when more than one card exists.
    /// </summary>
    public IRes_AnimeObject Gcolo_page = new IRes_AnimeObject(new Vector3(52, 15, 0), new Vector3(1, 1, 1), 0, "menu/data/anim/gcolo3.bytes", new Color(1, 1, 1, 1), 62, 1, true);
    public IRes_AnimeObject Gcolo_page_base = new IRes_AnimeObject(new Vector3(300, 68, 0), new Vector3(1, 1, 1), 0, "menu/data/anim/gcolo3.bytes", new Color(1, 1, 1, 1), 23, 1, true);
    public IRes_AnimeObject Gcolo_mision_num_base = new IRes_AnimeObject(new Vector3(500, 68, 0), new Vector3(1, 1, 1), 0, "menu/data/anim/gcolo3.bytes", new Color(1, 1, 1, 1), 42, 1, true);
    /// <summary>
    /// Placeholder; _main replaces it with the card count and resizes the text box to the measured
    /// width of that string.
    /// </summary>
    public IRes_TextObject Gcolo_mision_num = new IRes_TextObject(new Vector3(65, 15, 0), new Vector3(1, 1, 1), 0, "99999", new Color(1, 1, 1, 1), new Vector2(10, 10), TextAnchor.MiddleCenter);

    public IRes_AnimeObject Gcolo_mision_premium_base = new IRes_AnimeObject(new Vector3(330, 0, 0), new Vector3(1, 1, 1), 0, "menu/data/anim/gcolo4.bytes", new Color(1, 1, 1, 1), 38, 1, true);
    /// <summary>
    /// Both premium texts are replaced in the constructor with objects built from its arguments, so
    /// _init parents the replacements, not these initial ones.
    /// </summary>
    public IRes_TextObject Gcolo_mision_total_premium = new IRes_TextObject(new Vector3(0, 0, 0), new Vector3(1, 1, 1), 0, "99999", new Color(1, 1, 1, 1), new Vector2(10, 10), TextAnchor.MiddleRight);
    public IRes_TextObject Gcolo_mision_get_premium = new IRes_TextObject(new Vector3(0, 0, 0), new Vector3(1, 1, 1), 0, "+0", new Color(1, 1, 1, 1), new Vector2(10, 10), TextAnchor.MiddleCenter);

    //下のメニュー
    public IRes_Object Gcolo_gasha_result_button = new IRes_Object(new Vector3(0, 0, 0), new Vector3(1, 1, 1), 0);

    /// <summary>
    /// Bar holding all five buttons; _init gives it a move from y 480 to y 375, and every button,
    /// press effect and touch area hangs off it.
    /// </summary>
    public IRes_AnimeObject Gcolo_gasha_result_under_button = new IRes_AnimeObject(new Vector3(0, 0, 0), new Vector3(1, 1, 1), 0, "menu/data/anim/gcolo3.bytes", new Color(1, 1, 1, 1), 21, 1, true);

    public IRes_AnimeObject Gcolo_button_gasha = new IRes_AnimeObject(new Vector3(425, 15, 0), new Vector3(1, 1, 1), 0, "menu/data/anim/gcolo3.bytes", new Color(1, 1, 1, 1), 79, 1, true);
    public IRes_AnimeObject Gcolo_button_delete = new IRes_AnimeObject(new Vector3(55, 15, 0), new Vector3(1, 1, 1), 0, "menu/data/anim/gcolo3.bytes", new Color(1, 1, 1, 1), 75, 1, true);
    public IRes_AnimeObject Gcolo_button_charange = new IRes_AnimeObject(new Vector3(165, 15, 0), new Vector3(1, 1, 1), 0, "menu/data/anim/gcolo3.bytes", new Color(1, 1, 1, 1), 83, 1, true);
    public IRes_AnimeObject Gcolo_button_mision_list = new IRes_AnimeObject(new Vector3(295, 15, 0), new Vector3(1, 1, 1), 0, "menu/data/anim/gcolo3.bytes", new Color(1, 1, 1, 1), 78, 1, true);
    public IRes_AnimeObject Gcolo_button_top = new IRes_AnimeObject(new Vector3(555, 15, 0), new Vector3(1, 1, 1), 0, "menu/data/anim/gcolo3.bytes", new Color(1, 1, 1, 1), 81, 1, true);


    /// <summary>
    /// Press effects run at GameParameter.button_effect_speed and are drawn only while the matching
    /// *_bool flag is set.
    /// </summary>
    public IRes_AnimeObject Gcolo_button_delete_effect = new IRes_AnimeObject(new Vector3(0, 0, 0), new Vector3(1, 1, 1), 0, "menu/data/anim/gcolo3.bytes", new Color(1, 1, 1, 1), 92, GameParameter.button_effect_speed, true);
    public IRes_AnimeObject Gcolo_button_charange_effect = new IRes_AnimeObject(new Vector3(0, 0, 0), new Vector3(1, 1, 1), 0, "menu/data/anim/gcolo3.bytes", new Color(1, 1, 1, 1), 93, GameParameter.button_effect_speed, true);

    /// <summary>
    /// Created in _init; _isInOutAnimetionEnd, _inOutAnimetion and _returnAnimeStartFunc
    /// dereference it, so _init must run before them.
    /// </summary>
    public IRes_TransAnimeObject Gcolo_gasha_result_button_move = null;

    /// <summary>
    /// When non-null, _draw flushes pending text, dims the whole 720×480 screen and draws this
    /// animation on top.
    /// </summary>
    public IRes_AnimeObject Gcolo_mision_start_anim = null;
    public IRes_UnityTouchState Gcolo_mision_start_touch = null;

    //タッチ
    public IRes_UnityTouchState Gcolo_button_delete_touch = new IRes_UnityTouchState(new Vector3(0, 0, 0), new Vector3(1, 1, 1), 0, new Vector2(45, 20), -1, new Vector2[]
    {
        new Vector2(0, 0),
        new Vector2(90, 0),
        new Vector2(90, 40),
        new Vector2(0, 40),
    });

    /// <summary>
    /// Touch areas are polygons of 90×40 for delete and 110×40 for the others; _init parents each
    /// one to its button, so they follow the bar as it slides.
    /// </summary>
    public IRes_UnityTouchState Gcolo_button_mision_list_touch = new IRes_UnityTouchState(new Vector3(0, 0, 0), new Vector3(1, 1, 1), 0, new Vector2(55, 20), -1, new Vector2[]
    {
        new Vector2(0, 0),
        new Vector2(110, 0),
        new Vector2(110, 40),
        new Vector2(0, 40),
    });

    public IRes_UnityTouchState Gcolo_button_charange_touch = new IRes_UnityTouchState(new Vector3(0, 0, 0), new Vector3(1, 1, 1), 0, new Vector2(55, 20), -1, new Vector2[]
    {
        new Vector2(0, 0),
        new Vector2(110, 0),
        new Vector2(110, 40),
        new Vector2(0, 40),
    });

    public IRes_AnimeObject Gcolo_button_gasha_effect = new IRes_AnimeObject(new Vector3(0, 0, 0), new Vector3(1, 1, 1), 0, "menu/data/anim/gcolo3.bytes", new Color(1, 1, 1, 1), 93, GameParameter.button_effect_speed, true);
    public IRes_AnimeObject Gcolo_button_top_effect = new IRes_AnimeObject(new Vector3(0, 0, 0), new Vector3(1, 1, 1), 0, "menu/data/anim/gcolo3.bytes", new Color(1, 1, 1, 1), 93, GameParameter.button_effect_speed, true);

    public IRes_UnityTouchState Gcolo_button_top_touch = new IRes_UnityTouchState(new Vector3(0, 0, 0), new Vector3(1, 1, 1), 0, new Vector2(55, 20), -1, new Vector2[]
    {
        new Vector2(0, 0),
        new Vector2(110, 0),
        new Vector2(110, 40),
        new Vector2(0, 40),
    });

    public IRes_AnimeObject Gcolo_button_mision_list_effect = new IRes_AnimeObject(new Vector3(0, 0, 0), new Vector3(1, 1, 1), 0, "menu/data/anim/gcolo3.bytes", new Color(1, 1, 1, 1), 93, GameParameter.button_effect_speed, true);

    public IRes_UnityTouchState Gcolo_button_gasha_touch = new IRes_UnityTouchState(new Vector3(0, 0, 0), new Vector3(1, 1, 1), 0, new Vector2(55, 20), -1, new Vector2[]
    {
        new Vector2(0, 0),
        new Vector2(110, 0),
        new Vector2(110, 40),
        new Vector2(0, 40),
    });

    /// <summary>
    /// Swipe hint, drawn only once the in/out animation has ended and more than one card exists.
    /// </summary>
    public IRes_AnimeObject Gcolo_button_gasha_list_slide = new IRes_AnimeObject(new Vector3(0, 0, 0), new Vector3(1, 1, 1), 0, "menu/data/anim/gcolo3.bytes", new Color(1, 1, 1, 1), 63, 1, true);

    /// <summary>
    /// One entry per received card, in server order; the constructor lays them out at x = 720·i.
    /// </summary>
    public List<MissionDetaileDataGashaResult> m_mission_data = new List<MissionDetaileDataGashaResult>();

    /// <summary>
    /// Each *_bool is set on touch-up in _main and keeps _isNormalAnime true. _updateNomralAnime
    /// clears it when the effect ends, just before the button's action runs.
    /// </summary>
    public bool Gcolo_button_charange_bool = false;      // ミッション再挑戦
    public bool Gcolo_button_gasha_bool = false;      // Gガシャ
    public bool Gcolo_button_top_bool = false;      // Gコロシアム
    public bool Gcolo_button_mision_list_bool = false;      // ミッションリスト
    public bool Gcolo_button_delete_bool = false;      // 破棄

    /// <summary>
    /// Index of the card currently shown at x = 0; swipes wrap it around both ends of the list.
    /// </summary>
    public int m_index = 0;

    /// <summary>
    /// True while a challenge or discard request is in flight; _main returns at once until a reply
    /// or an error clears it.
    /// </summary>
    public bool m_connect = false;
    /// <summary>
    /// Set on challenge success. _main then calls changeCheck, which sets m_scene_move_flag, so the
    /// next frame calls changeMode.
    /// </summary>
    public bool m_scene_move_check_flag = false;
    public bool m_scene_move_flag = false;

    /// <summary>
    /// Set by a successful discard reply and consumed once by deleteMode from _main.
    /// </summary>
    private bool m_delete_flag = false;
    /// <summary>
    /// Set when the reply's G point total is lower than the local one; deleteMode then shows the
    /// ticket exchange message.
    /// </summary>
    private bool m_g_point_flag = false;
    /// <summary>
    /// Ticket count saved before the discard reply overwrites it; deleteMode shows it as the
    /// "before" value.
    /// </summary>
    private short m_coliseum_work = 0;
    /// <summary>
    /// Card to remove once the delete slide finishes; -1 means no removal is pending.
    /// </summary>
    public int m_delete_index = -1;

    /// <summary>
    /// Set when the last card has been removed; _main then shows a notice and returns to the
    /// colosseum top.
    /// </summary>
    public bool m_return_call = false;

    /// <summary>
    /// Turns each server record into a card, then creates, positions and initialises each card in
    /// that order. It also builds the two premium texts with box widths measured from their
    /// strings. An empty data_list gives an empty row, which _main labels with dashes.
    /// </summary>
    public GashaResultListObject(List<PrilaLio.GameConnectProt.gcm_colosseum_data> data_list, int get_premium, int total_premium)
    {
        m_mission_data.Clear();
        for (int i = 0; i < data_list.Count; ++i)
        {
            m_mission_data.Add(new MissionDetaileDataGashaResult(data_list[i], MissionDetaile.MISSION_DETAILE.MISSION_LIST));
        }
        for (int i = 0; i < m_mission_data.Count; ++i)
        {
            m_mission_data[i].create();
            // Card i starts at x = 720·i, e.g. the third card at 1440, so card 0 is the page shown
            // first; pos is set after create() and before init().
            m_mission_data[i].Gcolo_gasha_result_object_base.pos.set(720 * i, 0, 0);
            m_mission_data[i].init();
        }

        // get_premium gains a leading plus, so 5 shows as "+5"; the total shows without a sign.
        string get_g_string = "+" + get_premium.ToString();
        string total_g_string = total_premium.ToString();

        float poss = 0;
        // The width measured for the string becomes the text box width (third argument 90 here,
        // 125 for the total below), so each box follows its own string.
        poss = IRes2DManager.getStringSafeSize_Width(get_g_string, 10, 90);

        Gcolo_mision_get_premium = new IRes_TextObject(new Vector3(240, 30, 0), new Vector3(1, 1, 1), 0, get_g_string, new Color(1, 1, 1, 1), new Vector2(poss, 10), TextAnchor.MiddleCenter);

        poss = IRes2DManager.getStringSafeSize_Width(total_g_string, 10, 125);

        Gcolo_mision_total_premium = new IRes_TextObject(new Vector3(130, 30, 0), new Vector3(1, 1, 1), 0, total_g_string, new Color(1, 1, 1, 1), new Vector2(poss, 10), TextAnchor.MiddleRight);
    }

    //初期化処理
    public override void _init()
    {

        // Keyframes at times 0 and 20 move the button bar from y 480 to y 375 at
        // GameParameter.move_speed; page slides reuse the same timing.
        float[] m_time_set = { 0, 20 };
        UnityEngine.Vector3[] mueve_set = {
            new UnityEngine.Vector3(0,480,0),
            new UnityEngine.Vector3(0,375,0),
        };
        Gcolo_gasha_result_button_move = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal, GameParameter.move_speed, Gcolo_gasha_result_under_button, 0, m_time_set, mueve_set);

        //座標設定
        Gcolo_page_num.root = Gcolo_page_base;
        // Builds the parent tree through root: header parts go under Gcolo_top, premium texts
        // under their base, and the buttons, effects and touch areas under the sliding bar.
        Gcolo_top.root = Gcolo_gasha_result;

        Gcolo_page.root = Gcolo_page_base;
        Gcolo_page_base.root = Gcolo_top;

        Gcolo_mision_num_base.root = Gcolo_top;
        Gcolo_mision_num.root = Gcolo_mision_num_base;


        Gcolo_mision_premium_base.root = Gcolo_gasha_result;
        Gcolo_mision_get_premium.root = Gcolo_mision_premium_base;
        Gcolo_mision_total_premium.root = Gcolo_mision_premium_base;

        Gcolo_gasha_result_under_button.root = Gcolo_gasha_result_button;

        Gcolo_button_gasha.root = Gcolo_gasha_result_under_button;
        Gcolo_button_delete.root = Gcolo_gasha_result_under_button;
        Gcolo_button_charange.root = Gcolo_gasha_result_under_button;
        Gcolo_button_mision_list.root = Gcolo_gasha_result_under_button;
        Gcolo_button_top.root = Gcolo_gasha_result_under_button;

        Gcolo_button_delete_effect.root = Gcolo_button_delete;
        Gcolo_button_charange_effect.root = Gcolo_button_charange;

        //タッチ
        Gcolo_button_delete_touch.root = Gcolo_button_delete;
        Gcolo_button_mision_list_touch.root = Gcolo_button_mision_list;
        Gcolo_button_charange_touch.root = Gcolo_button_charange;

        Gcolo_button_gasha_effect.root = Gcolo_button_gasha;
        Gcolo_button_top_effect.root = Gcolo_button_top;

        Gcolo_button_top_touch.root = Gcolo_button_top;
        Gcolo_button_mision_list_effect.root = Gcolo_button_mision_list;
        Gcolo_button_gasha_touch.root = Gcolo_button_gasha;
    }

    //メイン処理
    public override void _main(IResInput input)
    {
        // Nothing updates while a request is in flight, so no second press can start another
        // request.
        if(m_connect)
        {
            return;
        }

        // These flags are checked in order and each one ends the frame, so a pending scene change
        // takes precedence over a pending delete.
        if(m_scene_move_check_flag)
        {
            changeCheck(input);
            return;
        }

        if(m_scene_move_flag)
        {
            changeMode();
            return;
        }

        // A successful discard reply leads here; deleteMode shows the G point message if needed
        // and starts the slide that removes the card.
        if(m_delete_flag)
        {
            deleteMode();
            return;
        }

        // Runs after the last card is removed. The flag is cleared at once so only one notice
        // opens, and its OK callback clears the caution and replaces the scenes with the colosseum
        // top.
        if( m_return_call == true && _isInOutAnimetionEnd() == true )
        {
            CautionObjectOk.createAddObject(new CautionObjectOk.CallBack(() =>
            {
                MenuScene.m_instance.m_cautionObject = null;
                MenuScene.m_instance.clearAddScene(new MenuScene.MenuSubScene[] { new ColiseumScene(MenuScene.m_instance) });
            }), new IResFontSystem.IResStringData[]
            {
                IResFontSystem.IResStringData.createObject("ミッションカードはありません。\nGコロシアムTOPに戻ります。",1.0f,Color.white)
            });
            m_return_call = false;
            return;
        }

        // Anime objects advance here with no input; only the touch areas below read input.
        Gcolo_top.main(null);

        Gcolo_page.main(null);
        Gcolo_page_base.main(null);

        Gcolo_mision_num_base.main(null);

        Gcolo_mision_premium_base.main(null);


        Gcolo_gasha_result_under_button.main(null);

        Gcolo_button_gasha.main(null);
        Gcolo_button_delete.main(null);
        Gcolo_button_charange.main(null);
        Gcolo_button_mision_list.main(null);
        Gcolo_button_top.main(null);



        Gcolo_button_gasha_list_slide.main(null);


        // A delete press also starts a ticket fetch and a campaign state request at once; the
        // confirmation dialog opens later, when the press effect ends.
        if (Gcolo_button_delete_touch.isTouchUp(input))
        {
            Gcolo_button_delete_bool = true;
            IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);

            MenuScene.m_instance.connectStart(new NetworkThreadObject[] {
                LocalSaveData.createGetTicketThread(MenuScene.m_instance),
                ColiseumDefine.createCampaignStateThread(false),
            });
        }

        if (Gcolo_button_mision_list_touch.isTouchUp(input))
        {
            Gcolo_button_mision_list_bool = true;
            IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
        }
        // When the challenge list is full, the retry button is dimmed to 0.25. The press is still
        // accepted, and _updateNomralAnime then shows a list-full notice.
        if (GlobalDatas.m_userdata.m_challengMissionNum >= GlobalDatas.m_userdata.m_chaligeMax)
        {
            //リストはカンストしているので、ガッツリ暗くする
            Gcolo_button_charange.setColor(0.25f, 0.25f, 0.25f);
        }
        else
        {
            Gcolo_button_charange_touch.setColor(1f, 1f, 1f, 1.0f);
        }
        if (Gcolo_button_charange_touch.isTouchUp(input))
        {
            Gcolo_button_charange_bool = true;
            IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
        }
        if (Gcolo_button_top_touch.isTouchUp(input))
        {
            Gcolo_button_top_bool = true;
            IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
        }

        if (Gcolo_button_gasha_touch.isTouchUp(input))
        {
            Gcolo_button_gasha_bool = true;
            IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
        }

        // onTouchcheck returns 0 for no swipe, 1 for a swipe right (previous card) and 2 for a
        // swipe left (next card); with one card or none, no swipe is read.
        byte touch_flag = 0;

        //タッチ
        if (m_mission_data.Count > 1)
        {
            touch_flag = onTouchcheck(input);
        }
        // Previous card: every card shifts right by 720. Example with 3 cards at -720, 0 and 720
        // and m_index 1: m_index becomes 0, and the cards slide to 0, 720 and 1440.
        if (touch_flag == 1)
        {
            //デクリメント
            m_index--;

            // Wrapping back from the first card moves the last card to x = -720, so it slides in
            // from the left to 0.
            if (m_index < 0)
            {
                m_index = m_mission_data.Count - 1;
                m_mission_data[m_mission_data.Count - 1].Gcolo_gasha_result_object_base.pos.x = -720;
            }

            // If card 0 is at 720 or beyond, the cards before the last are moved to the left. With
            // 3 cards, card 0 goes to -1440 and card 1 to -720, and the last card keeps its
            // position.
            if (m_mission_data[0].Gcolo_gasha_result_object_base.pos.x >= 720)
            {
                for (int i = m_mission_data.Count - 1; i > 0; --i)
                {
                    int now_pos = (m_mission_data.Count - 1) - i;
                    m_mission_data[now_pos].Gcolo_gasha_result_object_base.pos.x = -(i * 720);
                }
            }


            //スライド
            for (int i = 0; i < m_mission_data.Count; ++i)
            {

                // Each card gets a fresh move from its current x to x + 720 over times 0 to 20,
                // armed with end false and mode 0. m_move_slide makes _updateNomralAnime update it
                // until it ends.
                float now_x = m_mission_data[i].Gcolo_gasha_result_object_base.pos.x;

                float[] m_time_set = { 0, 20 };
                UnityEngine.Vector3[] mueve_set = {
				    new UnityEngine.Vector3(now_x,0,0),
				    new UnityEngine.Vector3(now_x + 720,0,0),
			    };
                m_mission_data[i].Gcolo_gasha_result_object_base_move = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal, GameParameter.move_speed, m_mission_data[i].Gcolo_gasha_result_object_base, 0, m_time_set, mueve_set);

                m_mission_data[i].Gcolo_gasha_result_object_base_move.end = false;
                m_mission_data[i].Gcolo_gasha_result_object_base_move.mode = 0;
                m_mission_data[i].m_move_slide = true;

            }
        }
        else if (touch_flag == 2)
        {
            //インクリメント
            m_index++;

            // Wrapping past the last card places card 0 at 720, so it slides in from the right.
            if (m_index > m_mission_data.Count - 1)
            {
                m_index = 0;
                m_mission_data[0].Gcolo_gasha_result_object_base.pos.x = 720;
            }

            // If the last card lies left of the screen, cards 1 onward are laid out at 720·i and
            // card 0 keeps its place; with 3 cards, card 1 goes to 720 and card 2 to 1440.
            if (m_mission_data[m_mission_data.Count - 1].Gcolo_gasha_result_object_base.pos.x < 0)
            {
                for (int i = 1; i < m_mission_data.Count; ++i)
                {
                    m_mission_data[i].Gcolo_gasha_result_object_base.pos.x = (i * 720);
                }
            }


            //スライド
            for (int i = 0; i < m_mission_data.Count; ++i)
            {
                // Same move as for the previous card, but toward x - 720.
                float now_x = m_mission_data[i].Gcolo_gasha_result_object_base.pos.x;

                float[] m_time_set = { 0, 20 };
                UnityEngine.Vector3[] mueve_set = {
				    new UnityEngine.Vector3(now_x,0,0),
				    new UnityEngine.Vector3(now_x - 720,0,0),
			    };
                m_mission_data[i].Gcolo_gasha_result_object_base_move = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal, GameParameter.move_speed, m_mission_data[i].Gcolo_gasha_result_object_base, 0, m_time_set, mueve_set);

                m_mission_data[i].Gcolo_gasha_result_object_base_move.end = false;
                m_mission_data[i].Gcolo_gasha_result_object_base_move.mode = 0;
                m_mission_data[i].m_move_slide = true;

            }
        }



        // Only cards with x from -720 to 1440 are updated; _draw uses the same window.
        for(int i = 0; i < m_mission_data.Count; ++i)
        {
            if(m_mission_data[i].Gcolo_gasha_result_object_base.pos.x >= -720 && m_mission_data[i].Gcolo_gasha_result_object_base.pos.x <= 720 + 720)
            {
                m_mission_data[i].main(input);
            }
        }

        if (m_mission_data.Count == 0)
        {
            // Dash once the last card is gone.
            Gcolo_page_num.text = "‐";
        }
        else
        {
            // 1-based page label, e.g. m_index 0 of 3 cards shows "1/3".
            Gcolo_page_num.text = (m_index + 1) + "/" + m_mission_data.Count;
        }



        if (m_mission_data.Count == 0)
        {
            Gcolo_mision_num.text = "‐";
        }
        else
        {
            // The count text box is resized to the measured width of the count string before the
            // text is set.
            float poss = IRes2DManager.getStringSafeSize_Width(m_mission_data.Count.ToString(), 10, 60);
            Gcolo_mision_num.font.x = poss;

            Gcolo_mision_num.text = m_mission_data.Count.ToString();
        }
    }

    //描画処理
    public override void _draw()
    {
        // Same visibility window as in _main.
        for (int i = 0; i < m_mission_data.Count; ++i)
        {
            if(m_mission_data[i].Gcolo_gasha_result_object_base.pos.x >= -720 && m_mission_data[i].Gcolo_gasha_result_object_base.pos.x <= 720 + 720)
            {
                m_mission_data[i].draw();
            }
        }

        Gcolo_button_gasha.draw();
        Gcolo_button_delete.draw();
        Gcolo_button_charange.draw();
        Gcolo_button_mision_list.draw();
        Gcolo_button_top.draw();

        // Each effect draws only while its button's flag is set, that is, from the press until the
        // effect ends.
        if (Gcolo_button_delete_bool == true)
        {
            Gcolo_button_delete_effect.draw();
        }
        if (Gcolo_button_charange_bool == true)
        {
            Gcolo_button_charange_effect.draw();
        }
        if (Gcolo_button_gasha_bool == true)
        {
            Gcolo_button_gasha_effect.draw();
        }
        if (Gcolo_button_top_bool == true)
        {
            Gcolo_button_top_effect.draw();
        }
        if (Gcolo_button_mision_list_bool == true)
        {
            Gcolo_button_mision_list_effect.draw();
        }
        // Swipe hint only when paging is possible and the entry animation has finished.
        if (_isInOutAnimetionEnd() == true && m_mission_data.Count > 1)
        {
            Gcolo_button_gasha_list_slide.draw();
        }

        Gcolo_page_num.draw();
        Gcolo_top.draw();
        
        if(m_mission_data.Count > 1)
        {
            Gcolo_page.draw();
        }

        Gcolo_page_base.draw();

        Gcolo_mision_num_base.draw();
        Gcolo_mision_num.draw();

        Gcolo_mision_premium_base.draw();

        Gcolo_mision_total_premium.draw();
        Gcolo_mision_get_premium.draw();

        // Pending text is flushed first; then depth is cleared over the full 720×480 area and a
        // sprite with alpha 0.75 covers it before the start animation is drawn.
        if (Gcolo_mision_start_anim != null)
        {
            IRes2DManager.textBufferDraw();

            IRes2DManager.clearDepth(0, 0, 720, 480, 100);
            IRes2DManager.drawSprite("", 0, 0, 720, 480, 0, 0, 0, 0, 0.75f, 0,0,1, 1);

            Gcolo_mision_start_anim.draw();
        }
    }

    /// <summary>
    /// True while any button press effect or a page slide is running.
    /// </summary>
    public override bool _isNormalAnime()
    {
        bool flag = false;


        bool not_page_move = false;

        if (m_mission_data.Count > 0 && m_index < m_mission_data.Count)
        {
            for (int i = 0; i < m_mission_data.Count; ++i)
            {
                // The loop keeps only the last card's m_move_slide. Every slide sets the flag on
                // all cards together, and the cleanup clears it on all cards, so that value
                // matches the rest.
                not_page_move = m_mission_data[i].m_move_slide;
            }
        }

        if (Gcolo_button_charange_bool == true || Gcolo_button_gasha_bool == true ||
            Gcolo_button_top_bool == true || Gcolo_button_mision_list_bool == true ||
            Gcolo_button_delete_bool == true || not_page_move == true)
        {
            flag = true;
        }

        return flag;
    }

    /// <summary>
    /// Drives each pressed button's effect to its end, then runs that button's action; afterwards
    /// it advances page slides and finishes a pending delete. The retry branch can return early,
    /// which skips the slide step for that frame.
    /// </summary>
    public override void _updateNomralAnime()
    {
        if (Gcolo_button_delete_bool == true)
        {
            Gcolo_button_delete_effect.main(null);

            if (Gcolo_button_delete_effect.isEnd() == true)
            {
                Gcolo_button_delete_effect.reset();
                Gcolo_button_delete_bool = false;

                bool top_color = false;
                // A rank id of 3 or higher sets top_color for the dialog.
                if (m_mission_data[m_index].m_data.gcm_rank_id >= 3)
                {
                    top_color = true;
                }

                // The "after" G point value is the current value plus m_gpointEventParam, e.g. 7
                // and 2 show 7 → 9. It is only a preview, because the discard reply sets the real
                // value.
                IResFontSystem.IResStringData[] messeage =
                    {
                    GameParameter.T("「ミッションカード」と引き換えにGポイントを獲得できます。\n",1.0f,Color.yellow),
                    GameParameter.T("Gポイントが１０たまると、Gコロチケットを獲得できます。\n",1.0f,Color.yellow),

                    GameParameter.T("\nこのミッションカードを破棄しますか？\n",1.0f,Color.white),
                    GameParameter.T("\nGポイント ",1.0f,Color.white),
                    GameParameter.T(GlobalDatas.m_userdata.m_gpoint.ToString(),1.0f,Color.yellow),
                    GameParameter.T(" → ",1.0f,Color.white),
                    GameParameter.T((GlobalDatas.m_userdata.m_gpoint+(1 * ColiseumDefine.m_gpointEventParam)).ToString(),1.0f,Color.red),
                };

                // Yes callback: if setCaution_validityTimeLimit returns false for the card's
                // validity time, m_connect is set and a ticket fetch and the discard request
                // start. The card id is read from m_index when the thread is built; the No
                // callback does nothing.
                MissionCardCautionObjectYesNo2.createAddObject(new MissionCardCautionObjectYesNo2.CallBack(() =>
                {
                    if (!ColiseumDefine.setCaution_validityTimeLimit(m_mission_data[m_index].m_data.validity_time, "有効期限が過ぎています。", false))
                    {
                        m_connect = true;
                        MenuScene.m_instance.connectStart(new NetworkThreadObject[] {
							LocalSaveData.createGetTicketThread(MenuScene.m_instance, NetworkSetting.IS_DUMMY_CONNECT_FRIEND),
							createDestructionThread(false)
						});
                    }
                }), new MissionCardCautionObjectYesNo2.CallBack(() =>
                {
                }), messeage, ColiseumDefine.m_gpointEvent, top_color);
            }
        }

        if (Gcolo_button_charange_bool == true)
        {
            Gcolo_button_charange_effect.main(null);

            if (Gcolo_button_charange_effect.isEnd() == true)
            {
                Gcolo_button_charange_effect.reset();
                Gcolo_button_charange_bool = false;
                //再挑戦の演出

                if (GlobalDatas.m_userdata.m_challengMissionNum >= GlobalDatas.m_userdata.m_chaligeMax)
                {
                    // List full: only an OK notice opens and no request is sent.
                    IResFontSystem.IResStringData[] messeage =
                    {
                        GameParameter.T("チャレンジリストに空きがありません！\n\n",1.0f,Color.yellow),
                        GameParameter.T("ミッションを終了させるか、ミッションを破棄して\n",1.0f,Color.white),
                        GameParameter.T("チャレンジリストに空きを作ってください。",1.0f,Color.white),
                    };

                    CautionObjectOk.createAddObject(new CautionObjectOk.CallBack(() =>
                    {
                    }), messeage);
                }
                else
                {
                    // A true result from the validity check ends _updateNomralAnime here, so the
                    // challenge request does not start.
                    if (ColiseumDefine.setCaution_validityTimeLimit(m_mission_data[m_index].m_data.validity_time, "有効期限が過ぎています。", false))
                    {
                        return;
                    }
                    challengeMission_connectStart();
                }


            }
        }

        if (Gcolo_button_mision_list_bool == true)
        {
            Gcolo_button_mision_list_effect.main(null);

            if (Gcolo_button_mision_list_effect.isEnd() == true)
            {
                Gcolo_button_mision_list_effect.reset();
                Gcolo_button_mision_list_bool = false;

                // The scene stack becomes the colosseum followed by the mission list.
                MenuScene.m_instance.clearAddScene(new MenuScene.MenuSubScene[] { new ColiseumScene(MenuScene.m_instance), new MissionListScene(MenuScene.m_instance) });
            }
        }
        if (Gcolo_button_gasha_bool == true)
        {
            Gcolo_button_gasha_effect.main(null);

            if (Gcolo_button_gasha_effect.isEnd() == true)
            {
                Gcolo_button_gasha_effect.reset();
                Gcolo_button_gasha_bool = false;

                // The scene stack becomes the colosseum followed by the gasha web menu.
                MenuScene.m_instance.clearAddScene(new MenuScene.MenuSubScene[] { new ColiseumScene(MenuScene.m_instance), new WebMenu(false, MenuScene.m_instance, NetworkConnectList.MISSION_GASHA) });
            }
        }
        if (Gcolo_button_top_bool == true)
        {
            Gcolo_button_top_effect.main(null);

            if (Gcolo_button_top_effect.isEnd() == true)
            {
                Gcolo_button_top_effect.reset();
                Gcolo_button_top_bool = false;

                // Only the colosseum scene remains.
                MenuScene.m_instance.clearAddScene(new MenuScene.MenuSubScene[] { new ColiseumScene(MenuScene.m_instance) });
            }
        }

        //ページ移動計算
        bool move_check = true;
        // move_check stays true unless some sliding card's move has not ended; with no card
        // sliding it is true every frame, so the cleanup below also runs then.
        for (int i = 0; i < m_mission_data.Count; ++i)
        {
            if(m_mission_data[i].m_move_slide == true)
            {
                // Each sliding card's move is updated every frame until all of them have ended.
                m_mission_data[i].Gcolo_gasha_result_object_base_move.update();

                if (m_mission_data[i].Gcolo_gasha_result_object_base_move.isEnd() == false)
                {
                    move_check = false;
                }
            }
        }

        if(move_check == true)
        {
            for (int i = 0; i < m_mission_data.Count; ++i)
            {
                m_mission_data[i].m_move_slide = false;
            }

            // The removal waits for the slide, so the card leaves the screen first. Example with 3
            // cards, deleting card 1: delete_move set m_index to 2 and slid every card left. Now
            // card 1 is removed, m_index drops to 1 (the old card 2), that card is placed at 0 and
            // card 0 at -720.
            if (m_delete_index > -1)
            {
                m_mission_data.Remove(m_mission_data[m_delete_index]);
                m_delete_index = -1;


                // Removing the card shifts later cards down one index, so m_index is lowered to
                // keep pointing at the card that slid in. If the index had wrapped to 0, the floor
                // keeps it at 0.
                m_index--;

                if(m_index < 0)
                {
                    m_index = 0;
                }

                for(int i = m_index; i < m_mission_data.Count; ++i)
                {
                    // Cards from m_index onward are laid out at (i - m_index)·720, so the current
                    // card sits at 0.
                    m_mission_data[i].Gcolo_gasha_result_object_base.pos.x = ( (i == m_index) ? 0 : i - m_index) * 720;
                }

                for(int i = 0; i < m_index; ++i)
                {
                    // Earlier cards go to the left; m_index 2 puts card 0 at -1440 and card 1 at
                    // -720.
                    m_mission_data[i].Gcolo_gasha_result_object_base.pos.x = (m_index - i) * -720;
                }

                if(m_mission_data.Count == 0)
                {
                    // No card left: _main raises the return notice once the in/out animation has
                    // ended.
                    m_return_call = true;
                }
            }
        }
    }

    public override string getGuidanceText()
    {
        return "獲得物はミッションリストへ送られました。";
    }

    /// <summary>
    /// True when either the bar's move or the shown card's move has ended. This needs _init to have
    /// created the bar move, and the shown card must have a move object.
    /// </summary>
    public override bool _isInOutAnimetionEnd()
    {
        bool flag = false;

        bool not_page_move = false;

        if (m_mission_data.Count > 0 && m_index < m_mission_data.Count)
        {
            not_page_move = m_mission_data[m_index].Gcolo_gasha_result_object_base_move.isEnd();
        }

        if (Gcolo_gasha_result_button_move.isEnd() == true || not_page_move == true)
        {
            flag = true;
        }

        return flag;
    }

    /// <summary>
    /// Advances the bar's slide and the shown card's move; other cards are not updated here.
    /// </summary>
    public override void _inOutAnimetion()
    {
        Gcolo_gasha_result_button_move.update();

        if (m_mission_data.Count > 0 && m_index < m_mission_data.Count)
        {
            m_mission_data[m_index].Gcolo_gasha_result_object_base_move.update();
        }
    }

    /// <summary>
    /// After the base class's own step, both the bar move and the shown card's move are set to end
    /// false and mode 1, whereas page slides start in mode 0.
    /// </summary>
    public override void _returnAnimeStartFunc()
    {
        base._returnAnimeStartFunc();

        Gcolo_gasha_result_button_move.end = false;
        Gcolo_gasha_result_button_move.mode = 1;

        if (m_mission_data.Count > 0 && m_index < m_mission_data.Count)
        {
            m_mission_data[m_index].Gcolo_gasha_result_object_base_move.end = false;
            m_mission_data[m_index].Gcolo_gasha_result_object_base_move.mode = 1;
        }
    }

    /// <summary>
    /// Swipe tracking: fasetTouch marks that lastTouchX holds a start point, and a horizontal
    /// travel of more than move_hit_size (200) counts as a swipe.
    /// </summary>
    bool fasetTouch = false;
    float lastTouchX = 0.0f;

    float currentX = 0.0f;

    const float move_hit_size = 200.0f;

    /// <summary>
    /// Reads only touch 0 and returns 1 for a swipe right, 2 for a swipe left and 0 otherwise.
    /// Example: a touch at x 500 released at 250 gives 500 - 250 = 250 &gt; 200, so it returns 2
    /// and the next card slides in.
    /// </summary>
    public byte onTouchcheck(IResInput input)
    {
        switch (input.getState(0))
        {
            case IResInput.InputTouchState.INPUT_STATE_TOUCH:
                {
                    lastTouchX = input.getTouchPos().x;

                    fasetTouch = true;
                }
                break;

            // On release, a travel of 200 or less returns 0 and leaves fasetTouch set; the next
            // touch overwrites the start point anyway.
            case IResInput.InputTouchState.INPUT_STATE_UP:
                {
                    if (fasetTouch == true)
                    {
                        currentX = input.getTouchPos().x;

                        if (lastTouchX - currentX < -move_hit_size)//右に行く
                        {
                            lastTouchX = currentX;
                            fasetTouch = false;
                            return 1;
                        }
                        else if (lastTouchX - currentX > move_hit_size)//左に行く
                        {
                            lastTouchX = currentX;
                            fasetTouch = false;
                            return 2;
                        }
                    }
                }
                break;

            case IResInput.InputTouchState.INPUT_STATE_MOVE:
                {
                    // While moving, the swipe is judged early once the pointer leaves 0..720,
                    // without checking fasetTouch; inside that range, a move only sets the start
                    // point if none is held.
                    if (input.getTouchPos().x < 0 || input.getTouchPos().x > 720)
                    {

                        currentX = input.getTouchPos().x;

                        if (lastTouchX - currentX < -move_hit_size)//右に行く
                        {
                            lastTouchX = currentX;
                            fasetTouch = false;
                            return 1;
                        }
                        else if (lastTouchX - currentX > move_hit_size)//左に行く
                        {
                            lastTouchX = currentX;
                            fasetTouch = false;
                            return 2;
                        }
                    }
                    else
                    {
                        if (fasetTouch == false)
                        {
                            lastTouchX = input.getTouchPos().x;

                            fasetTouch = true;
                        }
                    }
                }
                break;
        }
        return 0;
    }


    /// <summary>
    /// First step of the scene change after a challenge: it queues a ColiseumAnim object and hands
    /// over to changeMode on the next _main call.
    /// </summary>
    public void changeCheck(IResInput input)
    {
        m_scene_move_check_flag = false;
        m_scene_move_flag = true;

        MenuScene.m_instance.addGGeneObject(new ColiseumAnim());
    }

    /// <summary>
    /// Replaces the scenes with the colosseum followed by the challenge list.
    /// </summary>
    public void changeMode()
    {
        m_scene_move_flag = false;

        MenuScene.m_instance.clearAddScene(new MenuScene.MenuSubScene[] { new ColiseumScene(MenuScene.m_instance), new ChallengeListScene(MenuScene.m_instance) });
    }

    /// <summary>
    /// Consumes m_delete_flag. If the reply lowered the G point total, the exchange message opens
    /// first and its OK callback starts delete_move; otherwise delete_move starts at once.
    /// </summary>
    public void deleteMode()
    {
        m_delete_flag = false;

        if (m_g_point_flag == true)
        {
            m_g_point_flag = false;
            short coliseum = m_coliseum_work;

            short colosemu = coliseum;
            // The shown new ticket count is the saved count plus one, held at 9999: 41 shows 41 →
            // 42, and 9999 shows 9999 → 9999. It is computed here, not taken from the reply.
            coliseum = (colosemu < 9999) ? (short)(colosemu + 1) : (short)9999;
            IResFontSystem.IResStringData[] messege =
            {
				GameParameter.T("Gポイント ", 1.0f, Color.yellow),
				GameParameter.T("10", 1.0f, new Color(0, 1, 1, 1)),
				GameParameter.T(" 獲得！\n", 1.0f, Color.yellow),
				GameParameter.T("Gコロシアムチケット ", 1.0f, Color.yellow),
				GameParameter.T("1", 1.0f, new Color(0, 1, 1, 1)),
				GameParameter.T(" 枚と交換しました！\n", 1.0f, Color.yellow),
				GameParameter.T("Gコロシアムチケット\n", 1.0f, Color.white),
				GameParameter.T(colosemu.ToString(), 1.0f, Color.yellow),
				GameParameter.T(" → ", 1.0f, Color.white),
				GameParameter.T(coliseum.ToString() + "\n", 1.0f, Color.red),
				GameParameter.T(9999 + "枚を超えた場合は、受取BOXへ送られます。", 1.0f, Color.white)
			};
            MissionCardCautionObjectOk.createAddObject(new MissionCardCautionObjectOk.CallBack(() => {
                delete_move();
            }), messege, false, false);
        }
        else
        {
            delete_move();
        }
    }

    /// <summary>
    /// Starts the slide that comes before removal: the next card comes in from the right while
    /// every card moves left by 720. The discard reply set m_delete_index, and _updateNomralAnime
    /// removes that card once all moves end.
    /// </summary>
    public void delete_move()
    {
        m_index++;

        if (m_index > m_mission_data.Count - 1)
        {
            m_index = 0;
            m_mission_data[0].Gcolo_gasha_result_object_base.pos.x = 720;

            // With one card, the index wraps to itself and the card stays at 0, so it slides out
            // to -720.
            if (m_mission_data.Count == 1)
            {
                m_mission_data[0].Gcolo_gasha_result_object_base.pos.x = 0;
            }
        }

        // If the last card lies left of the screen, cards 1 onward are laid out at 720·i; a single
        // card is put back at 0.
        if (m_mission_data[m_mission_data.Count - 1].Gcolo_gasha_result_object_base.pos.x < 0)
        {
            for (int i = 1; i < m_mission_data.Count; ++i)
            {
                m_mission_data[i].Gcolo_gasha_result_object_base.pos.x = (i * 720);
            }

            if (m_mission_data.Count == 1)
            {
                m_mission_data[0].Gcolo_gasha_result_object_base.pos.x = 0;
            }
        }


        //スライド
        for (int i = 0; i < m_mission_data.Count; ++i)
        {
            float now_x = m_mission_data[i].Gcolo_gasha_result_object_base.pos.x;

            float[] m_time_set = { 0, 20 };
            UnityEngine.Vector3[] mueve_set = {
				    new UnityEngine.Vector3(now_x,0,0),
				    new UnityEngine.Vector3(now_x - 720,0,0),
			    };
            m_mission_data[i].Gcolo_gasha_result_object_base_move = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal, GameParameter.move_speed, m_mission_data[i].Gcolo_gasha_result_object_base, 0, m_time_set, mueve_set);

            m_mission_data[i].Gcolo_gasha_result_object_base_move.end = false;
            m_mission_data[i].Gcolo_gasha_result_object_base_move.mode = 0;
            m_mission_data[i].m_move_slide = true;

        }
    }

    /// <summary>
    ///  チャレンジ
    /// </summary>
    private void challengeMission_connectStart()
    {
        // Marks a request as in flight, then starts a ticket fetch and the challenge request for
        // the shown card.
        m_connect = true;

        MenuScene.m_instance.connectStart(new NetworkThreadObject[] {
            LocalSaveData.createGetTicketThread(MenuScene.m_instance,NetworkSetting.IS_DUMMY_CONNECT_COLISENUM),
            challengeMission(NetworkSetting.IS_DUMMY_CONNECT_COLISENUM),
        });
    }

    /// <summary>
    /// チャレンジ。
    /// </summary>
    /// <returns>通信スレッド。</returns>
    private NetworkThreadObject challengeMission(bool dummy = true)
    {
        // The shown card's id is read when the thread is built. On a reply m_connect clears first;
        // a null reply or a success other than 1 stops there and keeps the ticket id. Success 1
        // deletes the ticket id and sets m_scene_move_check_flag, and errors delete the ticket id
        // and clear m_connect.
        List<string> ids = new List<string>();
        ids.Add(m_mission_data[m_index].m_data.gcm_user_card_id);

        string log_text = "【challenge_g_mission】通信\n";
        for (int i = 0; i < ids.Count; i++)
        {
            log_text += "[" + i + "]gcm_card_id_list:" + ids[i];
        }

        return new NetworkThreadObject(

            () => // General.
            {
                return new PrilaLio.GameConnectProt.challenge_g_mission_Q()
                {
                    user_id = LocalSaveData.getUserID(),
                    ticket_id = LocalSaveData.getTicketID(),
                    gcm_card_num = (byte)ids.Count,
                    gcm_card_id_list = ids.ToArray(),
                };
            },
            MenuScene.m_instance.createSuccessCall(
                (PrilaLio.GameConnect.GssProtocolBase r) =>
                {
                    m_connect = false;
                    if (r == null)
                    {
                        return;
                    }
                    PrilaLio.GameConnectProt.challenge_g_mission_R result = (PrilaLio.GameConnectProt.challenge_g_mission_R)r;
                    if (result.success != 1)
                    {
                        // Faile.
                        return;
                    }
                    // Success.
                    LocalSaveData.deleteTicketID();

                    m_scene_move_check_flag = true;
                }
            ),
            MenuScene.m_instance.createErrorCall(
                () =>
                {
                    LocalSaveData.deleteTicketID();
                    m_connect = false;
                }
            ),
            dummy
        );
    }

    /// <summary>
    /// Builds the discard request for the shown card. A successful reply updates the user's
    /// tickets, G points and challenge count, then hands over to deleteMode through m_delete_flag
    /// and m_delete_index.
    /// </summary>
    private NetworkThreadObject createDestructionThread(bool dummy = true)
    {
        List<string> ids = new List<string>();
        ids.Add(m_mission_data[m_index].m_data.gcm_user_card_id);

        string log_text = string.Empty;

        log_text = "【discard_g_mission】通信 ------------------------\n";
        log_text += "[gcm_card_num]:" + ids.Count + "\n";
        for (int i = 0; i < ids.Count; i++)
        {
            log_text += "---" + i + "[gcm_card_id_list]:" + ids[i] + "\n";
        }

        return new NetworkThreadObject(

            () => // General.
            {
                return new PrilaLio.GameConnectProt.discard_g_mission_Q()
                {
                    user_id = LocalSaveData.getUserID(),
                    ticket_id = LocalSaveData.getTicketID(),
                    gcm_card_num = (byte)ids.Count,
                    gcm_card_id_list = ids.ToArray(),
                };
            },
            MenuScene.m_instance.createSuccessCall(
                (PrilaLio.GameConnect.GssProtocolBase r) =>
                {
                    if (r == null)
                    {
                        return;
                    }
                    PrilaLio.GameConnectProt.discard_g_mission_R recv_data = (PrilaLio.GameConnectProt.discard_g_mission_R)r;

                    // The flag is set only when the reply's total is below the local one, e.g. 9
                    // locally and 0 in the reply sets it, while 3 and 4 does not.
                    if (GlobalDatas.m_userdata.m_gpoint > recv_data.gcm_g_point)
                    {
                        m_g_point_flag = true;
                    }

                    // The ticket count is saved before it is overwritten, for deleteMode's
                    // message.
                    m_coliseum_work = GlobalDatas.m_userdata.m_coliseum;

                    GlobalDatas.m_userdata.m_coliseum = recv_data.gc_ticket;
                    GlobalDatas.m_userdata.m_gpoint = recv_data.gcm_g_point;
                    // One fewer card in the challenge count, never below 0.
                    --GlobalDatas.m_userdata.m_chaliging;

                    if (GlobalDatas.m_userdata.m_chaliging < 0)
                    {
                        GlobalDatas.m_userdata.m_chaliging = 0;
                    }

                    LocalSaveData.deleteTicketID();
                    m_connect = false;

                    m_delete_flag = true;
                    // m_index at reply time marks the card to remove; delete_move then moves
                    // m_index on.
                    m_delete_index = m_index;
                }
            ),
            MenuScene.m_instance.createErrorCall(
                () =>
                {
                    LocalSaveData.deleteTicketID();
                    m_connect = false;
                }
            ),
            dummy,
			timeOut: 200,
			isDateEndDevNull: true
        );
    }

}
