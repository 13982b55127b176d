/*
 * Shows the detail view for one mission card and drives the buttons that let the player discard
 * it, start it as a challenge, or open related screens. The constructor picks one of three data
 * views from the card's state and the view type, and that choice sets which row of buttons exists.
 * The host calls _init, then _main and _draw each frame, while the in/out and normal-animation
 * hooks run the slide-in and the button effect. A button tap only sets a flag; when its effect
 * animation ends, _updateNomralAnime opens a dialog or starts a network request. Request callbacks
 * set m_connect, m_delete_flag and the scene-move flags, and later _main frames act on them.
 */
using System;
using System.Collections.Generic;
using PrilaLio.GameConnect;
using static PrilaLio.GameConnectProt;
using static IResFontSystem;
using IRes;
using IRes.Math;
using UnityEngine;

/// <summary>
/// Owns exactly one data view (or none when the card data is null), the two rows of under buttons
/// and their effect animations, and the network request builders for card info, challenge start and
/// discard.
/// </summary>
public class MissionDetaile : GGeneObjectInterface {

    /// <summary>
    /// Kind of detail view. RESULT hides and disables challenge button 1, and HISTORY_LIST only
    /// changes the guidance text. END is the default left in place when the constructor returns
    /// early.
    /// </summary>
    public enum MISSION_DETAILE : int {
        MISSION_LIST,
        CHARENGE_LIST,
        HISTORY_LIST,
        RESULT,
        END
    }

    /// <summary>
    /// Stays END when the constructor gets null card data, so none of the type checks below match.
    /// </summary>
    private MissionDetaile.MISSION_DETAILE m_type = MissionDetaile.MISSION_DETAILE.END;

    /// <summary>
    /// Slide animation for whichever under-button row is active; _init builds it and the in/out
    /// hooks drive it. It stays null until _init runs past the fast-connect branch.
    /// </summary>
    public IRes_TransAnimeObject mission_list_under_button2_move;

    /// <summary>
    /// Parent of mission_list_under_button2_base; _init makes it the root of that base so the base
    /// and its buttons sit under it.
    /// </summary>
    public IRes_Object mission_list_under_button2 = new IRes_Object(
        new IRes.Math.Vector3(0f, 0f, 0f),
        new IRes.Math.Vector3(1f, 1f, 1f),
        0f
    );

    /// <summary>
    /// Set when button 2_1 is tapped; it makes _draw show that button's effect and makes
    /// _updateNomralAnime run the effect and then open the discard dialog.
    /// </summary>
    public bool mission_list_under_button2_1_flag;

    /// <summary>
    /// Set when button 2_2 is tapped; cleared once its effect ends, after which the challenge
    /// request or the full-list caution runs.
    /// </summary>
    public bool mission_list_under_button2_2_flag;

    /// <summary>
    /// Tap area for button 2_1. The size (45, 20) is half of the 90 by 40 polygon below, and the
    /// same ratio holds for every touch area in this class.
    /// </summary>
    public IRes_UnityTouchState mission_list_under_button2_1_touch = new IRes_UnityTouchState(
        new IRes.Math.Vector3(0f, 0f, 0f),
        new IRes.Math.Vector3(1f, 1f, 1f),
        0f,
        new UnityEngine.Vector2(45f, 20f),
        -1,
        new UnityEngine.Vector2[]
        {
            new UnityEngine.Vector2(0f, 0f),
            new UnityEngine.Vector2(90f, 0f),
            new UnityEngine.Vector2(90f, 40f),
            new UnityEngine.Vector2(0f, 40f)
        }
    );

    /// <summary>
    /// Base that both normal-row buttons hang from; the normal-row slide animation moves it. It is
    /// updated in _main but not drawn in _draw.
    /// </summary>
    public IRes_AnimeObject mission_list_under_button2_base = new IRes_AnimeObject(
        new IRes.Math.Vector3(0f, 0f, 0f),
        new IRes.Math.Vector3(1f, 1f, 1f),
        0f,
        "menu/data/anim/gcolo3.bytes",
        new UnityEngine.Color(1f, 1f, 1f, 1f),
        21,
        1f,
        true
    );

    public IRes_AnimeObject mission_list_under_button2_1 = new IRes_AnimeObject(
        new IRes.Math.Vector3(40f, 15f, 0f),
        new IRes.Math.Vector3(1f, 1f, 1f),
        0f,
        "menu/data/anim/gcolo3.bytes",
        new UnityEngine.Color(1f, 1f, 1f, 1f),
        75,
        1f,
        true
    );

    public IRes_AnimeObject mission_list_under_button2_2 = new IRes_AnimeObject(
        new IRes.Math.Vector3(570f, 15f, 0f),
        new IRes.Math.Vector3(1f, 1f, 1f),
        0f,
        "menu/data/anim/gcolo3.bytes",
        new UnityEngine.Color(1f, 1f, 1f, 1f),
        83,
        1f,
        true
    );

    /// <summary>
    /// Effect played after button 2_1 is tapped; it runs at GameParameter.button_effect_speed
    /// instead of 1, and its end is the trigger for the discard dialog.
    /// </summary>
    public IRes_AnimeObject mission_list_under_button2_1_effect = new IRes_AnimeObject(
        new IRes.Math.Vector3(0f, 0f, 0f),
        new IRes.Math.Vector3(1f, 1f, 1f),
        0f,
        "menu/data/anim/gcolo3.bytes",
        new UnityEngine.Color(1f, 1f, 1f, 1f),
        92,
        GameParameter.button_effect_speed,
        true
    );

    public IRes_AnimeObject mission_list_under_button2_2_effect = new IRes_AnimeObject(
        new IRes.Math.Vector3(0f, 0f, 0f),
        new IRes.Math.Vector3(1f, 1f, 1f),
        0f,
        "menu/data/anim/gcolo3.bytes",
        new UnityEngine.Color(1f, 1f, 1f, 1f),
        93,
        GameParameter.button_effect_speed,
        true
    );

    /// <summary>
    /// Tap area for button 2_2, wider than the 2_1 area: a 110 by 40 polygon with half size (55,
    /// 20).
    /// </summary>
    public IRes_UnityTouchState mission_list_under_button2_2_touch = new IRes_UnityTouchState(
        new IRes.Math.Vector3(0f, 0f, 0f),
        new IRes.Math.Vector3(1f, 1f, 1f),
        0f,
        new UnityEngine.Vector2(55f, 20f),
        -1,
        new UnityEngine.Vector2[]
        {
            new UnityEngine.Vector2(0f, 0f),
            new UnityEngine.Vector2(110f, 0f),
            new UnityEngine.Vector2(110f, 40f),
            new UnityEngine.Vector2(0f, 40f)
        }
    );

    /// <summary>
    /// Data view used when the card is not in state 2 or 5 and the type is not MISSION_LIST; no
    /// under buttons exist in this case.
    /// </summary>
    private MissionDetaileDataNormal m_mission_list_normal;

    /// <summary>
    /// Data view used for MISSION_LIST cards that are not in state 2 or 5; its presence goes with
    /// m_under_button.
    /// </summary>
    private MissionDetaileDataNormal2 m_mission_list_normal2;

    /// <summary>
    /// Set when challenge button 1 is tapped; its effect end opens the discard dialog for a
    /// challenge card.
    /// </summary>
    public bool challenge_list_under_button_1_flag;

    /// <summary>
    /// Tap area for challenge button 1; it is checked only when m_type is not RESULT.
    /// </summary>
    public IRes_UnityTouchState challenge_list_under_button_1_touch = new IRes_UnityTouchState(
        new IRes.Math.Vector3(0f, 0f, 0f),
        new IRes.Math.Vector3(1f, 1f, 1f),
        0f,
        new UnityEngine.Vector2(45f, 20f),
        -1,
        new UnityEngine.Vector2[]
        {
            new UnityEngine.Vector2(0f, 0f),
            new UnityEngine.Vector2(90f, 0f),
            new UnityEngine.Vector2(90f, 40f),
            new UnityEngine.Vector2(0f, 40f)
        }
    );

    /// <summary>
    /// Set by a tap on challenge button 3; when the effect ends, a time-limit check runs, and it
    /// differs for RESULT.
    /// </summary>
    public bool challenge_list_under_button_3_flag;

    public bool challenge_list_under_button_5_flag;

    public IRes_UnityTouchState challenge_list_under_button_5_touch = new IRes_UnityTouchState(
        new IRes.Math.Vector3(0f, 0f, 0f),
        new IRes.Math.Vector3(1f, 1f, 1f),
        0f,
        new UnityEngine.Vector2(45f, 20f),
        -1,
        new UnityEngine.Vector2[]
        {
            new UnityEngine.Vector2(0f, 0f),
            new UnityEngine.Vector2(90f, 0f),
            new UnityEngine.Vector2(90f, 40f),
            new UnityEngine.Vector2(0f, 40f)
        }
    );

    /// <summary>
    /// Parent of challenge_list_under_button_base, wired in _init when m_under_button2 is set.
    /// </summary>
    public IRes_Object challenge_list_under_button = new IRes_Object(
        new IRes.Math.Vector3(0f, 0f, 0f),
        new IRes.Math.Vector3(1f, 1f, 1f),
        0f
    );

    /// <summary>
    /// Not assigned anywhere in the shown code; the challenge row slides through
    /// mission_list_under_button2_move, which _init points at challenge_list_under_button_base.
    /// </summary>
    public IRes_TransAnimeObject challenge_list_under_button_move;

    /// <summary>
    /// Base for the challenge row; buttons 1, 3, 4 and 5 all take it as their root.
    /// </summary>
    public IRes_AnimeObject challenge_list_under_button_base = new IRes_AnimeObject(
        new IRes.Math.Vector3(0f, 0f, 0f),
        new IRes.Math.Vector3(1f, 1f, 1f),
        0f,
        "menu/data/anim/gcolo3.bytes",
        new UnityEngine.Color(1f, 1f, 1f, 1f),
        21,
        1f,
        true
    );

    public IRes_AnimeObject challenge_list_under_button_4 = new IRes_AnimeObject(
        new IRes.Math.Vector3(455f, 15f, 0f),
        new IRes.Math.Vector3(1f, 1f, 1f),
        0f,
        "menu/data/anim/gcolo3.bytes",
        new UnityEngine.Color(1f, 1f, 1f, 1f),
        79,
        1f,
        true
    );

    /// <summary>
    /// Challenge button 5 is the only button loaded from gcolo4.bytes; every other object here
    /// loads gcolo3.bytes.
    /// </summary>
    public IRes_AnimeObject challenge_list_under_button_5 = new IRes_AnimeObject(
        new IRes.Math.Vector3(590f, 15f, 0f),
        new IRes.Math.Vector3(1f, 1f, 1f),
        0f,
        "menu/data/anim/gcolo4.bytes",
        new UnityEngine.Color(1f, 1f, 1f, 1f),
        36,
        1f,
        true
    );

    public IRes_AnimeObject challenge_list_under_button_3 = new IRes_AnimeObject(
        new IRes.Math.Vector3(260f, 5f, 0f),
        new IRes.Math.Vector3(1f, 1f, 1f),
        0f,
        "menu/data/anim/gcolo3.bytes",
        new UnityEngine.Color(1f, 1f, 1f, 1f),
        20,
        1f,
        true
    );

    public IRes_AnimeObject challenge_list_under_button_1 = new IRes_AnimeObject(
        new IRes.Math.Vector3(40f, 15f, 0f),
        new IRes.Math.Vector3(1f, 1f, 1f),
        0f,
        "menu/data/anim/gcolo3.bytes",
        new UnityEngine.Color(1f, 1f, 1f, 1f),
        75,
        1f,
        true
    );

    public IRes_AnimeObject challenge_list_under_button_1_effect = new IRes_AnimeObject(
        new IRes.Math.Vector3(0f, 0f, 0f),
        new IRes.Math.Vector3(1f, 1f, 1f),
        0f,
        "menu/data/anim/gcolo3.bytes",
        new UnityEngine.Color(1f, 1f, 1f, 1f),
        92,
        GameParameter.button_effect_speed,
        true
    );

    private MissionDetaileDataCharenge m_mission_list_charenge;

    /// <summary>
    /// Tap area for challenge button 3, larger than the others: a 166 by 60 polygon with half size
    /// (83, 30).
    /// </summary>
    public IRes_UnityTouchState challenge_list_under_button_3_touch = new IRes_UnityTouchState(
        new IRes.Math.Vector3(0f, 0f, 0f),
        new IRes.Math.Vector3(1f, 1f, 1f),
        0f,
        new UnityEngine.Vector2(83f, 30f),
        -1,
        new UnityEngine.Vector2[]
        {
            new UnityEngine.Vector2(0f, 0f),
            new UnityEngine.Vector2(166f, 0f),
            new UnityEngine.Vector2(166f, 60f),
            new UnityEngine.Vector2(0f, 60f)
        }
    );

    public IRes_AnimeObject challenge_list_under_button_5_effect = new IRes_AnimeObject(
        new IRes.Math.Vector3(0f, 0f, 0f),
        new IRes.Math.Vector3(1f, 1f, 1f),
        0f,
        "menu/data/anim/gcolo3.bytes",
        new UnityEngine.Color(1f, 1f, 1f, 1f),
        92,
        GameParameter.button_effect_speed,
        true
    );

    public IRes_AnimeObject challenge_list_under_button_3_effect = new IRes_AnimeObject(
        new IRes.Math.Vector3(5f, 5f, 0f),
        new IRes.Math.Vector3(1f, 1f, 1f),
        0f,
        "menu/data/anim/gcolo3.bytes",
        new UnityEngine.Color(1f, 1f, 1f, 1f),
        97,
        GameParameter.button_effect_speed,
        true
    );

    public IRes_AnimeObject challenge_list_under_button_4_effect = new IRes_AnimeObject(
        new IRes.Math.Vector3(0f, 0f, 0f),
        new IRes.Math.Vector3(1f, 1f, 1f),
        0f,
        "menu/data/anim/gcolo3.bytes",
        new UnityEngine.Color(1f, 1f, 1f, 1f),
        93,
        GameParameter.button_effect_speed,
        true
    );

    /// <summary>
    /// Set by a tap on challenge button 4; when its effect ends, a WebMenu opens, and for RESULT
    /// the scene stack is cleared first.
    /// </summary>
    public bool challenge_list_under_button_4_flag;

    public IRes_UnityTouchState challenge_list_under_button_4_touch = new IRes_UnityTouchState(
        new IRes.Math.Vector3(0f, 0f, 0f),
        new IRes.Math.Vector3(1f, 1f, 1f),
        0f,
        new UnityEngine.Vector2(55f, 20f),
        -1,
        new UnityEngine.Vector2[]
        {
            new UnityEngine.Vector2(0f, 0f),
            new UnityEngine.Vector2(110f, 0f),
            new UnityEngine.Vector2(110f, 40f),
            new UnityEngine.Vector2(0f, 40f)
        }
    );

    /// <summary>
    /// When true, startConnect returns the time and card-info requests and _init skips its setup;
    /// the card-info callbacks clear it.
    /// </summary>
    public bool m_fast_connect;
    /// <summary>
    /// Hides and disables both button rows in _main and _draw, although the data view still updates
    /// and draws.
    /// </summary>
    public bool m_no_button;
    /// <summary>
    /// True while a discard or challenge request is in flight; _main returns at its first check, so
    /// no input is handled until a callback clears it.
    /// </summary>
    private bool m_connect;
    /// <summary>
    /// Set by a successful discard response; the next _main runs deleteMode once and clears it.
    /// </summary>
    private bool m_delete_flag;
    /// <summary>
    /// Set when the discard response's G point total is lower than before, which deleteMode treats
    /// as a ticket exchange.
    /// </summary>
    private bool m_g_point_flag;
    /// <summary>
    /// Ticket count from just before the discard response overwrote it, used as the "before" number
    /// in the exchange dialog.
    /// </summary>
    private short m_coliseum_work;
    /// <summary>
    /// Set after a successful challenge request; the next _main calls changeCheck, which hands over
    /// to m_scene_move_flag.
    /// </summary>
    public bool m_scene_move_check_flag;

    /// <summary>
    /// Set by changeCheck; the frame after, _main calls changeMode to push the challenge list
    /// scene.
    /// </summary>
    public bool m_scene_move_flag;
    /// <summary>
    /// Normal row (buttons 2_1 and 2_2) is active; set only for MISSION_LIST cards not in state 2
    /// or 5.
    /// </summary>
    public bool m_under_button;
    /// <summary>
    /// Challenge row (buttons 1, 3, 4, 5) is active; set for cards in state 2 or 5 of any type.
    /// </summary>
    public bool m_under_button2;
    public int m_index;
    /// <summary>
    /// Called with true by deleteMode after a discard succeeds; nothing calls it when the discard
    /// is cancelled or fails.
    /// </summary>
    public MissionDetaile.Callback m_callback;

    public delegate void Callback(bool delete);

    /// <summary>
    /// Sets exactly one data view from the card state and view type. Example: state 2 with type
    /// RESULT gives the challenge view and m_under_button2; state 0 with HISTORY_LIST gives
    /// MissionDetaileDataNormal and neither button row.
    /// </summary>
    public MissionDetaile(gcm_colosseum_data d, MISSION_DETAILE type = MISSION_DETAILE.MISSION_LIST, bool fast_connect = false, Callback call = null, bool no_button = false)
    {
        // With null data nothing is set, not even MenuScene.on_menu, so every view field stays
        // null and m_type stays END.
        if (d == null)
        {
            return;
        }
        MenuScene.m_instance.on_menu = true;
        m_fast_connect = fast_connect;
        m_callback = call;
        m_type = type;
        m_no_button = no_button;
        // State is tested before type, so a state-2 or state-5 card always gets the challenge view
        // even when type is MISSION_LIST.
        if (d.state == 2 || d.state == 5)
        {
            m_under_button2 = true;
            m_mission_list_charenge = new MissionDetaileDataCharenge(d, type, no_button);
        }
        else if (type == MISSION_DETAILE.MISSION_LIST)
        {
            m_under_button = true;
            m_mission_list_normal2 = new MissionDetaileDataNormal2(d, type);
        }
        else
        {
            m_mission_list_normal = new MissionDetaileDataNormal(d, type);
        }
    }

    /// <summary>
    /// Runs only in fast-connect mode and sends a time request followed by a card-info request for
    /// the shown card.
    /// </summary>
    public override NetworkThreadObject[] startConnect()
    {
        if (!m_fast_connect)
        {
            return null;
        }
        // Takes the card id from whichever view exists; the constructor builds at most one, so at
        // most one of these branches assigns.
        string gcm_user_card_id = string.Empty;
        if (m_mission_list_normal != null)
        {
            gcm_user_card_id = m_mission_list_normal.m_data.gcm_user_card_id;
        }
        if (m_mission_list_normal2 != null)
        {
            gcm_user_card_id = m_mission_list_normal2.m_data.gcm_user_card_id;
        }
        if (m_mission_list_charenge != null)
        {
            gcm_user_card_id = m_mission_list_charenge.m_data.gcm_user_card_id;
        }
        // With no view or an empty id, no request is made.
        if (gcm_user_card_id == string.Empty)
        {
            return null;
        }
        return new NetworkThreadObject[]
        {
            createTimeThread(false),
            getGMissionIntoThread(gcm_user_card_id, false)
        };
    }

    /// <summary>
    /// In fast-connect mode, only m_init_flag is set here, so the slide animation, the root wiring
    /// and the view init are all skipped.
    /// </summary>
    public override void _init()
    {
        if (m_fast_connect)
        {
            m_init_flag = true;
            return;
        }

        // Both branches slide from y 480 to y 375 between keyframes 0 and 20; only the base being
        // moved differs, so the shared field serves whichever row is active.
        if (m_under_button2)
        {
            mission_list_under_button2_move = new IRes_TransAnimeObject(
                IRes_Animetion.PlayType.Normal, GameParameter.move_speed,
                challenge_list_under_button_base, 0, new float[]
                {
                    0f,
                    20f
                }, new UnityEngine.Vector3[]
                {
                    new UnityEngine.Vector3(0f, 480f, 0f),
                    new UnityEngine.Vector3(0f, 375f, 0f)
                });
        }
        else
        {
            // This branch also runs when neither row is active, such as HISTORY_LIST; the move
            // then exists, so _isInOutAnimetionEnd can return true for that view.
            mission_list_under_button2_move = new IRes_TransAnimeObject(
                IRes_Animetion.PlayType.Normal, GameParameter.move_speed,
                mission_list_under_button2_base, 0, new float[]
                {
                    0f,
                    20f
                }, new UnityEngine.Vector3[]
                {
                    new UnityEngine.Vector3(0f, 480f, 0f),
                    new UnityEngine.Vector3(0f, 375f, 0f)
                });
        }
        // Root chain: touch area to button, button to base, base to the container object. Moving
        // the base therefore carries the buttons, their effects and their tap areas together.
        if (m_under_button)
        {
            mission_list_under_button2_1_touch.root = mission_list_under_button2_1;
            mission_list_under_button2_base.root = mission_list_under_button2;
            mission_list_under_button2_1.root = mission_list_under_button2_base;
            mission_list_under_button2_2.root = mission_list_under_button2_base;
            mission_list_under_button2_1_effect.root = mission_list_under_button2_1;
            mission_list_under_button2_2_effect.root = mission_list_under_button2_2;
            mission_list_under_button2_2_touch.root = mission_list_under_button2_2;
        }
        // Same chain for the challenge row; all four buttons share
        // challenge_list_under_button_base.
        if (m_under_button2)
        {
            challenge_list_under_button_1_touch.root = challenge_list_under_button_1;
            challenge_list_under_button_5_touch.root = challenge_list_under_button_5;
            challenge_list_under_button_base.root = challenge_list_under_button;
            challenge_list_under_button_4.root = challenge_list_under_button_base;
            challenge_list_under_button_5.root = challenge_list_under_button_base;
            challenge_list_under_button_3.root = challenge_list_under_button_base;
            challenge_list_under_button_1.root = challenge_list_under_button_base;
            challenge_list_under_button_1_effect.root = challenge_list_under_button_1;
            challenge_list_under_button_3_touch.root = challenge_list_under_button_3;
            challenge_list_under_button_5_effect.root = challenge_list_under_button_5;
            challenge_list_under_button_3_effect.root = challenge_list_under_button_3;
            challenge_list_under_button_4_effect.root = challenge_list_under_button_4;
            challenge_list_under_button_4_touch.root = challenge_list_under_button_4;
        }
        // At most one view is non-null, so only one init runs.
        if (m_mission_list_normal != null)
        {
            m_mission_list_normal.init();
        }
        if (m_mission_list_normal2 != null)
        {
            m_mission_list_normal2.init();
        }
        if (m_mission_list_charenge != null)
        {
            // Only the challenge view needs create before init.
            m_mission_list_charenge.create();
            m_mission_list_charenge.init();
        }
    }

    /// <summary>
    /// Per-frame logic. A pending request or a pending state change takes the whole frame;
    /// otherwise the view updates and the active button row handles taps.
    /// </summary>
    public override void _main(IResInput input)
    {
        // Blocks all input while a request started by this class is in flight.
        if (m_connect)
        {
            return;
        }
        // The order matters: a scene-move check, then the scene move, then the delete result each
        // take one frame, so a successful challenge plays ColiseumAnim one frame before
        // ChallengeListScene is pushed.
        if (m_scene_move_check_flag)
        {
            changeCheck(input);
            return;
        }
        if (m_scene_move_flag)
        {
            changeMode();
            return;
        }

        if (m_delete_flag)
        {
            deleteMode();
            return;
        }

        // The view's main runs even when m_no_button is set.
        if (m_mission_list_normal != null)
        {
            m_mission_list_normal.main(input);
        }
        if (m_mission_list_normal2 != null)
        {
            m_mission_list_normal2.main(input);
        }
        if (m_mission_list_charenge != null)
        {
            m_mission_list_charenge.main(input);
        }

        if (m_under_button)
        {
            // Only the button visuals update here; the touch areas are tested directly against
            // input.
            if (!m_no_button)
            {
                mission_list_under_button2_base.main(null);
                mission_list_under_button2_1.main(null);
                mission_list_under_button2_2.main(null);
                // Tapping 2_1 sets its flag and right away requests a ticket and the campaign
                // state; the discard dialog waits until the effect ends.
                if (mission_list_under_button2_1_touch.isTouchUp(input))
                {
                    mission_list_under_button2_1_flag = true;
                    IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
                    MenuScene.m_instance.connectStart(new NetworkThreadObject[]
                    {
                        LocalSaveData.createGetTicketThread(MenuScene.m_instance, false, null, false, string.Empty),
                        ColiseumDefine.createCampaignStateThread(false)
                    });
                }
                // Dims button 2_2 to 25% brightness when the challenge count has reached its
                // maximum. The tap is still accepted, and _updateNomralAnime shows the full-list
                // caution instead.
                if (GlobalDatas.m_userdata.m_challengMissionNum >= GlobalDatas.m_userdata.m_chaligeMax)
                {
                    mission_list_under_button2_2.setColor(0.25f, 0.25f, 0.25f, 1f);
                }
                else
                {
                    mission_list_under_button2_2.setColor(1f, 1f, 1f, 1f);
                }
                // No request starts here; the challenge request is sent from _updateNomralAnime
                // after the effect.
                if (mission_list_under_button2_2_touch.isTouchUp(input))
                {
                    mission_list_under_button2_2_flag = true;
                    IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
                }
            }
        }

        // Buttons 3, 4 and 5 stay active in every view type, while button 1 depends on the type.
        if (m_under_button2)
        {
            if (!m_no_button)
            {
                challenge_list_under_button_base.main(null);
                challenge_list_under_button_4.main(null);
                challenge_list_under_button_5.main(null);
                challenge_list_under_button_3.main(null);
                if (challenge_list_under_button_3_touch.isTouchUp(input))
                {
                    challenge_list_under_button_3_flag = true;
                    IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
                }
                if (challenge_list_under_button_4_touch.isTouchUp(input))
                {
                    challenge_list_under_button_4_flag = true;
                    IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
                }
                if (challenge_list_under_button_5_touch.isTouchUp(input))
                {
                    challenge_list_under_button_5_flag = true;
                    IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
                }
                // In RESULT, challenge button 1 is neither updated, tapped nor drawn (see _draw).
                if (m_type != MissionDetaile.MISSION_DETAILE.RESULT)
                {
                    if (challenge_list_under_button_1_touch.isTouchUp(input))
                    {
                        challenge_list_under_button_1_flag = true;
                        IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
                        // Same early ticket and campaign-state request as for button 2_1.
                        MenuScene.m_instance.connectStart(new NetworkThreadObject[]
                        {
                            LocalSaveData.createGetTicketThread(MenuScene.m_instance, false, null, false, string.Empty),
                            ColiseumDefine.createCampaignStateThread(false)
                        });
                    }
                    challenge_list_under_button_1.main(null);
                }
            }
        }
    }

    /// <summary>
    /// Draws the view first and then the active buttons, so the buttons and their effects appear
    /// over it; an effect is drawn only while its flag is set.
    /// </summary>
    public override void _draw()
    {
        if (m_mission_list_normal != null)
        {
            m_mission_list_normal.draw();
        }
        if (m_mission_list_normal2 != null)
        {
            m_mission_list_normal2.draw();
        }
        if (m_mission_list_charenge != null)
        {
            m_mission_list_charenge.draw();
        }

        // The two bases are not drawn; only the buttons and effects that hang from them are.
        if (m_under_button)
        {
            if (!m_no_button)
            {
                mission_list_under_button2_1.draw();
                mission_list_under_button2_2.draw();

                if (mission_list_under_button2_1_flag)
                {
                    mission_list_under_button2_1_effect.draw();
                }
                if (mission_list_under_button2_2_flag)
                {
                    mission_list_under_button2_2_effect.draw();
                }
            }
        }

        if (m_under_button2)
        {
            if (!m_no_button)
            {
                challenge_list_under_button_4.draw();
                challenge_list_under_button_5.draw();
                challenge_list_under_button_3.draw();
                if (challenge_list_under_button_5_flag)
                {
                    challenge_list_under_button_5_effect.draw();
                }
                if (challenge_list_under_button_3_flag)
                {
                    challenge_list_under_button_3_effect.draw();
                }
                if (challenge_list_under_button_4_flag)
                {
                    challenge_list_under_button_4_effect.draw();
                }
                // Matches the RESULT check in _main so that button 1 is neither shown nor active.
                if (m_type != MissionDetaile.MISSION_DETAILE.RESULT)
                {
                    challenge_list_under_button_1.draw();
                    if (challenge_list_under_button_1_flag)
                    {
                        challenge_list_under_button_1_effect.draw();
                    }
                }
            }
        }
    }

    /// <summary>
    /// HISTORY_LIST gets its own text; all other types, END included, get the default set on the
    /// first assignment.
    /// </summary>
    public override string getGuidanceText()
    {
        string ret_text = string.Empty;
        ret_text = "ミッションの詳細です。";
        if (m_type == MISSION_DETAILE.MISSION_LIST)
        {
            ret_text = "ミッションの詳細です。";
        }
        else if (m_type == MISSION_DETAILE.CHARENGE_LIST)
        {
            ret_text = "ミッションの詳細です。";
        }
        else if (m_type == MISSION_DETAILE.HISTORY_LIST)
        {
            ret_text = "すでに終了しているミッションの詳細です。";
        }
        else if (m_type == MISSION_DETAILE.RESULT)
        {
            ret_text = "ミッションの詳細です。";
        }
        return ret_text;
    }

    /// <summary>
    /// True while any tap effect of the active row is pending; the host presumably then runs
    /// _updateNomralAnime.
    /// </summary>
    public override bool _isNormalAnime()
    {
        bool ret_b = true;
        if (m_under_button2)
        {
            // == binds tighter than ||, so the last flag is compared with ret_b; because ret_b is
            // true that comparison equals the flag, and the result is true when any of the four
            // flags is set.
            return
                challenge_list_under_button_1_flag ||
                challenge_list_under_button_3_flag ||
                challenge_list_under_button_4_flag ||
                challenge_list_under_button_5_flag
                == ret_b;
        }

        // Same reading for the normal row: true if either 2_1 or 2_2 is flagged.
        return
            mission_list_under_button2_1_flag ||
            mission_list_under_button2_2_flag
            == ret_b;
    }

    /// <summary>
    /// True only when the view's slide and the under-button slide have both finished. If no view
    /// has a move, the result is false.
    /// </summary>
    public override bool _isInOutAnimetionEnd()
    {
        bool ret_b = true;
        if (m_mission_list_normal != null && m_mission_list_normal.mission_detaile_base_move != null)
        {
            // Again == binds first: the parenthesised check compared with true is itself, so a
            // null under-button move makes the result false.
            return m_mission_list_normal.mission_detaile_base_move.isEnd() &&
                (mission_list_under_button2_move != null && mission_list_under_button2_move.isEnd())
                == ret_b;
        }
        if (m_mission_list_normal2 != null && m_mission_list_normal2.mission_detaile2_base_move != null)
        {
            return m_mission_list_normal2.mission_detaile2_base_move.isEnd() &&
                (mission_list_under_button2_move != null && mission_list_under_button2_move.isEnd())
                == ret_b;
        }
        if (m_mission_list_charenge != null && m_mission_list_charenge.mission_detaile_base_move != null)
        {
            return m_mission_list_charenge.mission_detaile_base_move.isEnd() &&
                (mission_list_under_button2_move != null && mission_list_under_button2_move.isEnd())
                == ret_b;
        }
        return false;
    }

    /// <summary>
    /// Advances each flagged button's effect. When an effect ends, it is reset, its flag is
    /// cleared, and its action runs. Since the flags are cleared on that same frame, each tap runs
    /// its action once.
    /// </summary>
    public override void _updateNomralAnime()
    {
        // Button 2_1 exists only with m_under_button, which also guarantees that
        // m_mission_list_normal2 is non-null for the lines below.
        if (mission_list_under_button2_1_flag)
        {
            mission_list_under_button2_1_effect.main(null);
            if (mission_list_under_button2_1_effect.isEnd())
            {
                mission_list_under_button2_1_effect.reset();
                mission_list_under_button2_1_flag = false;
                // Cards with gcm_rank_id of 3 or more pass true to the dialog.
                bool mission_flag = false;
                if (m_mission_list_normal2.m_data.gcm_rank_id >= 3)
                {
                    mission_flag = true;
                }
                // The last segment is the predicted G point total: current points plus 1f times
                // the event parameter, so 7 points with a parameter of 2 shows 9. It is a float
                // sum converted to text.
                IResFontSystem.IResStringData[] data = new IResFontSystem.IResStringData[]
                {
                    GameParameter.T("「ミッションカード」と引き換えにGポイントを獲得できます。\n", 1f, Color.yellow),
                    GameParameter.T("Gポイントが１０たまると、Gコロチケットを獲得できます。\n", 1f, Color.yellow),
                    GameParameter.T("\nこのミッションカードを破棄しますか？\n", 1f, Color.white),
                    GameParameter.T("\nGポイント ", 1f, Color.white),
                    GameParameter.T(GlobalDatas.m_userdata.m_gpoint.ToString(), 1f, Color.yellow),
                    GameParameter.T(" → ", 1f, Color.white),
                    GameParameter.T((GlobalDatas.m_userdata.m_gpoint + 1f * ColiseumDefine.m_gpointEventParam).ToString(), 1f, Color.red)
                };
                // The first delegate is the confirm action, and the second does nothing, so
                // cancelling only closes the dialog.
                MissionCardCautionObjectYesNo2.createAddObject(delegate
                {
                    // If the validity check returns true, confirming ends here and no request is
                    // sent.
                    if (ColiseumDefine.setCaution_validityTimeLimit(this.m_mission_list_normal2.m_data.validity_time, "有効期限が過ぎています。", false))
                    {
                        return;
                    }
                    // Setting m_connect before connectStart freezes _main until the discard
                    // callback clears it.
                    this.m_connect = true;
                    MenuScene.m_instance.connectStart(new NetworkThreadObject[]
                    {
                        LocalSaveData.createGetTicketThread(MenuScene.m_instance, NetworkSetting.IS_DUMMY_CONNECT_FRIEND, null, false, string.Empty),
                        this.createDestructionThread(false)
                    });
                }, delegate
                {
                    return;
                }, data, ColiseumDefine.m_gpointEvent, mission_flag, false);
            }
        }

        // The challenge count is checked again when the effect ends, not only when the button was
        // tapped.
        if (mission_list_under_button2_2_flag)
        {
            mission_list_under_button2_2_effect.main(null);
            if (mission_list_under_button2_2_effect.isEnd())
            {
                mission_list_under_button2_2_effect.reset();
                mission_list_under_button2_2_flag = false;
                // When the list is full, only an OK caution is shown and nothing is sent.
                if (GlobalDatas.m_userdata.m_challengMissionNum >= GlobalDatas.m_userdata.m_chaligeMax)
                {
                    IResFontSystem.IResStringData[] data = new IResFontSystem.IResStringData[]
                    {
                        GameParameter.T("チャレンジリストに空きがありません！\n\n", 1f, Color.yellow),
                        GameParameter.T("ミッションを終了させるか、ミッションを破棄して\n", 1f, Color.white),
                        GameParameter.T("チャレンジリストに空きを作ってください。", 1f, Color.white)
                    };
                    CautionObjectOk.createAddObject(delegate
                    {
                        return;
                    }, data);
                }
                else
                {
                    // The validity check runs before the challenge request; an expired card stops
                    // here.
                    if (ColiseumDefine.setCaution_validityTimeLimit(this.m_mission_list_normal2.m_data.validity_time, "有効期限が過ぎています。", false))
                    {
                        return;
                    }
                    // It sets m_connect and sends the ticket and challenge requests together.
                    challengeMission_connectStart();
                }
            }
        }

        // Challenge button 1 exists only with m_under_button2, so m_mission_list_charenge is
        // non-null here.
        if (challenge_list_under_button_1_flag)
        {
            challenge_list_under_button_1_effect.main(null);
            if (challenge_list_under_button_1_effect.isEnd())
            {
                challenge_list_under_button_1_effect.reset();
                challenge_list_under_button_1_flag = false;
                bool mission_flag = false;
                if (m_mission_list_charenge.m_data.gcm_rank_id >= 3)
                {
                    mission_flag = true;
                }
                // Only the third line differs by state: cards in state 2 get their own
                // confirmation text, and state 5 gets the same one as the normal row.
                IResFontSystem.IResStringData[] data = new IResFontSystem.IResStringData[]
                {
                GameParameter.T("「ミッションカード」と引き換えにGポイントを獲得できます。\n", 1f, Color.yellow),
                GameParameter.T("Gポイントが１０たまると、Gコロチケットを獲得できます。\n", 1f, Color.yellow),
                (m_mission_list_charenge.m_data.state == 2) ? GameParameter.T("\nチャレンジ中のミッションカードですが破棄しますか？\n", 1f, Color.white) : GameParameter.T("\nこのミッションカードを破棄しますか？\n", 1f, Color.white),
                GameParameter.T("\nGポイント ", 1f, Color.white),
                GameParameter.T(GlobalDatas.m_userdata.m_gpoint.ToString(), 1f, Color.yellow),
                GameParameter.T(" → ", 1f, Color.white),
                GameParameter.T((GlobalDatas.m_userdata.m_gpoint + 1f * ColiseumDefine.m_gpointEventParam).ToString(), 1f, Color.red)
                };
                MissionCardCautionObjectYesNo2.createAddObject(delegate
                {
                    // This overload of the validity check also takes the card state and the view's
                    // m_time.
                    if (ColiseumDefine.setCaution_validityTimeLimit(this.m_mission_list_charenge.m_data.validity_time, this.m_mission_list_charenge.m_data.state, this.m_mission_list_charenge.m_time, "有効期限が過ぎています。"))
                    {
                        return;
                    }
                    // Retries left = max_retry_num − retry_num; for example 3 − 3 gives 0, which
                    // is passed to the retry check.
                    int num = this.m_mission_list_charenge.m_data.max_retry_num - this.m_mission_list_charenge.m_data.retry_num;
                    // If the retry check returns true, confirming ends without a request.
                    if (ColiseumDefine.setCaution_retryOver(num, this.m_mission_list_charenge.m_time, "このミッションカードは失敗しています。"))
                    {
                        return;
                    }

                    this.m_connect = true;
                    MenuScene.m_instance.connectStart(new NetworkThreadObject[]
                    {
                        LocalSaveData.createGetTicketThread(MenuScene.m_instance, NetworkSetting.IS_DUMMY_CONNECT_FRIEND, null, false, string.Empty),
                        this.createDestructionThread(false)
                    });
                }, delegate
                {
                    return;
                }, data, ColiseumDefine.m_gpointEvent, mission_flag, false);
            }
        }

        // Button 3 only runs the time-limit check, handing over the next scenes for the non-RESULT
        // case.
        if (challenge_list_under_button_3_flag)
        {
            challenge_list_under_button_3_effect.main(null);
            if (challenge_list_under_button_3_effect.isEnd())
            {
                challenge_list_under_button_3_effect.reset();
                challenge_list_under_button_3_flag = false;
                if (m_type == MissionDetaile.MISSION_DETAILE.RESULT)
                {
                    ColiseumDefine.setCaution_timeLimit_result(m_mission_list_charenge.m_time, "ミッションの制限時間が過ぎています。");
                }
                else
                {
                    ColiseumDefine.setCaution_timeLimit(m_mission_list_charenge.m_time, "ミッションの制限時間が過ぎています。", new ChallengeListScene(MenuScene.m_instance), new ColiseumOpponentScene(MenuScene.m_instance), true);
                }
            }
        }

        if (challenge_list_under_button_4_flag)
        {
            challenge_list_under_button_4_effect.main(null);
            if (challenge_list_under_button_4_effect.isEnd())
            {
                challenge_list_under_button_4_effect.reset();
                challenge_list_under_button_4_flag = false;
                // In RESULT, the scene stack is cleared and ColiseumScene then WebMenu are pushed;
                // in other views WebMenu is added on top of the current scenes.
                if (m_type == MissionDetaile.MISSION_DETAILE.RESULT)
                {
                    MenuScene.m_instance.clearAddScene(new MenuScene.MenuSubScene[]
                    {
                        new ColiseumScene(MenuScene.m_instance, true, false),
                        new WebMenu(false, MenuScene.m_instance, NetworkConnectList.MISSION_GASHA, 0, null, null, false)
                    });
                }
                else
                {
                    MenuScene.m_instance.addSubScene(new MenuScene.MenuSubScene[]
                    {
                        new WebMenu(false, MenuScene.m_instance, NetworkConnectList.MISSION_GASHA, 0, null, null, false)
                    });
                }
            }
        }

        // Button 5 opens ForceEidt with the locally saved selection offset.
        if (challenge_list_under_button_5_flag)
        {
            challenge_list_under_button_5_effect.main(null);
            if (challenge_list_under_button_5_effect.isEnd())
            {
                challenge_list_under_button_5_effect.reset();
                challenge_list_under_button_5_flag = false;
                MenuScene.m_instance.addGGeneObject(new ForceEidt(LocalSaveData.m_selectForceOffset, true, true, false, 0, null, false, 0));
            }
        }
    }

    /// <summary>
    /// Steps the slide of whichever view exists, together with the under-button slide;
    /// _isInOutAnimetionEnd reads their end states.
    /// </summary>
    public override void _inOutAnimetion()
    {
        if (m_mission_list_normal != null && m_mission_list_normal.mission_detaile_base_move != null)
        {
            m_mission_list_normal.mission_detaile_base_move.update();
        }
        if (m_mission_list_normal2 != null && m_mission_list_normal2.mission_detaile2_base_move != null)
        {
            m_mission_list_normal2.mission_detaile2_base_move.update();
        }
        if (m_mission_list_charenge != null && m_mission_list_charenge.mission_detaile_base_move != null)
        {
            m_mission_list_charenge.mission_detaile_base_move.update();
        }
        if (mission_list_under_button2_move != null)
        {
            mission_list_under_button2_move.update();
        }
    }

    /// <summary>
    /// Starts the slide-out: for the existing view, base handling runs, then the view's move and
    /// the under-button move are reset (end false) and set to mode 1.
    /// </summary>
    public override void _returnAnimeStartFunc()
    {
        // Each branch also requires the under-button move, so nothing is started when _init never
        // built it, as in fast-connect mode.
        if (m_mission_list_normal != null && m_mission_list_normal.mission_detaile_base_move != null && mission_list_under_button2_move != null)
        {
            // Only one view exists, so base._returnAnimeStartFunc runs at most once.
            base._returnAnimeStartFunc();
            m_mission_list_normal.mission_detaile_base_move.end = false;
            m_mission_list_normal.mission_detaile_base_move.mode = 1;
            mission_list_under_button2_move.end = false;
            mission_list_under_button2_move.mode = 1;
        }
        if (m_mission_list_normal2 != null && m_mission_list_normal2.mission_detaile2_base_move != null && mission_list_under_button2_move != null)
        {
            base._returnAnimeStartFunc();
            m_mission_list_normal2.mission_detaile2_base_move.end = false;
            m_mission_list_normal2.mission_detaile2_base_move.mode = 1;
            mission_list_under_button2_move.end = false;
            mission_list_under_button2_move.mode = 1;
        }
        if (m_mission_list_charenge != null && m_mission_list_charenge.mission_detaile_base_move != null && mission_list_under_button2_move != null)
        {
            base._returnAnimeStartFunc();
            m_mission_list_charenge.mission_detaile_base_move.end = false;
            m_mission_list_charenge.mission_detaile_base_move.mode = 1;
            mission_list_under_button2_move.end = false;
            mission_list_under_button2_move.mode = 1;
        }
    }

    /// <summary>
    /// The first step after a successful challenge: it queues ColiseumAnim and arms changeMode for
    /// the next frame. The input argument is not used.
    /// </summary>
    public void changeCheck(IResInput input)
    {
        m_scene_move_check_flag = false;
        m_scene_move_flag = true;
        MenuScene.m_instance.addGGeneObject(new ColiseumAnim());
    }

    /// <summary>
    /// Pushes the challenge list scene once, since the flag is cleared first.
    /// </summary>
    public void changeMode()
    {
        m_scene_move_flag = false;
        MenuScene.m_instance.addSubScene(new MenuScene.MenuSubScene[]
        {
            new ChallengeListScene(MenuScene.m_instance)
        });
    }

    /// <summary>
    /// Runs once after a successful discard, because the flag is cleared first. It shows the
    /// ticket-exchange dialog when G points dropped, then invokes the callback and starts the
    /// slide-out.
    /// </summary>
    public void deleteMode()
    {
        m_delete_flag = false;
        if (m_g_point_flag)
        {
            m_g_point_flag = false;
            // Example: 42 tickets before gives "42 → 43", and 9999 or more gives 9999. The "after"
            // value comes from the saved count plus one, not from the server's new ticket total.
            int num = m_coliseum_work;
            int num2 = (num >= 9999) ? 9999 : (num + 1);
            IResFontSystem.IResStringData[] text = new IResFontSystem.IResStringData[]
            {
                GameParameter.T("Gポイント ", 1f, Color.yellow),
                GameParameter.T("10", 1f, new Color(0f, 1f, 1f, 1f)),
                GameParameter.T(" 獲得！\n", 1f, Color.yellow),
                GameParameter.T("Gコロシアムチケット ", 1f, Color.yellow),
                GameParameter.T("1", 1f, new Color(0f, 1f, 1f, 1f)),
                GameParameter.T(" 枚と交換しました！\n", 1f, Color.yellow),
                GameParameter.T("Gコロシアムチケット\n", 1f, Color.white),
                GameParameter.T(num.ToString(), 1f, Color.yellow),
                GameParameter.T(" → ", 1f, Color.white),
                GameParameter.T(num2 + "\n", 1f, Color.red),
                GameParameter.T(9999 + "枚を超えた場合は、受取BOXへ送られます。", 1f, Color.white)
            };
            // In the exchange path, the callback and the slide-out wait for the OK press and run
            // only when a callback was given.
            MissionCardCautionObjectOk.createAddObject(delegate
            {
                if (this.m_callback != null)
                {
                    this.m_callback.Invoke(true);
                    this._returnAnimeStartFunc();
                }
            }, text, false, false);
            return;
        }

        // Without an exchange, the callback and slide-out run at once, but again only when a
        // callback was given.
        if (m_callback != null)
        {
            m_callback.Invoke(true);
            _returnAnimeStartFunc();
        }
    }

    /// <summary>
    /// Builds a server-time request; on success the parsed time updates the user data, and errors
    /// are ignored.
    /// </summary>
    private NetworkThreadObject createTimeThread(bool dummy = true)
    {
        return new NetworkThreadObject(
            delegate()
            {
                return new get_time_Q()
                {
                    user_id = LocalSaveData.getUserID()
                };
            },
            MenuScene.m_instance.createSuccessCall(delegate(GssProtocolBase r)
            {
                get_time_R get_time_R = (get_time_R)r;
                DateTime time = GameParameter.createTime(get_time_R.time);
                GlobalDatas.m_userdata.updateMathTime(time);
            }),
            MenuScene.m_instance.createErrorCall(delegate()
            {
            }),
            dummy, 200, 0, true, string.Empty
        );
    }

    /// <summary>
    /// Marks a request in flight and sends a ticket request followed by the challenge request, both
    /// using the coliseum dummy-connect setting.
    /// </summary>
    private void challengeMission_connectStart()
    {
        m_connect = true;
        MenuScene.m_instance.connectStart(new NetworkThreadObject[]
        {
            LocalSaveData.createGetTicketThread(MenuScene.m_instance, NetworkSetting.IS_DUMMY_CONNECT_COLISENUM, null, false, string.Empty),
            challengeMission(NetworkSetting.IS_DUMMY_CONNECT_COLISENUM)
        });
    }

    /// <summary>
    /// Sends the single normal-row card id as a one-element list. The count is cast to byte, so the
    /// list must stay at or below 255 entries.
    /// </summary>
    private NetworkThreadObject challengeMission(bool dummy = true)
    {
        List<string> ids = new List<string>();
        ids.Add(m_mission_list_normal2.m_data.gcm_user_card_id);
        string d_text = "【challenge_g_mission】通信\n";
        for (int i = 0; i < ids.Count; i++)
        {
            d_text += "[" + i + "]gcm_card_id_list:" + ids[i];
        }
        return new NetworkThreadObject(new NetworkThreadObject.connectSetup(delegate()
        {
            return new challenge_g_mission_Q
            {
                user_id = LocalSaveData.getUserID(),
                ticket_id = LocalSaveData.getTicketID(),
                gcm_card_num = (byte)ids.Count,
                gcm_card_id_list = ids.ToArray()
            };
        }), MenuScene.m_instance.createSuccessCall(delegate(GssProtocolBase r)
        {
            // m_connect is cleared on every response, including a null or failed one, so _main
            // resumes either way.
            m_connect = false;
            if (r == null)
            {
                return;
            }
            challenge_g_mission_R challenge_g_mission_R = (challenge_g_mission_R)r;
            // Any success value other than 1 leaves the ticket ID stored and does not change
            // scenes.
            if (challenge_g_mission_R.success != 1)
            {
                return;
            }
            LocalSaveData.deleteTicketID();
            // The scene change is deferred to _main: changeCheck on the next frame, changeMode on
            // the one after.
            m_scene_move_check_flag = true;
        }), MenuScene.m_instance.createErrorCall(delegate()
        {
            // On error, the ticket ID is removed and input is unblocked.
            LocalSaveData.deleteTicketID();
            m_connect = false;
        }), dummy, 200, 0, false, string.Empty);
    }

    /// <summary>
    /// Requests info for one card by id; used only by startConnect in fast-connect mode.
    /// </summary>
    private NetworkThreadObject getGMissionIntoThread(string card_id, bool dummy = true)
    {
        List<string> ids = new List<string>();
        ids.Add(card_id);
        string d_text = string.Empty;
        d_text = "【discard_g_mission】通信 ------------------------\n";
        d_text += "[gcm_card_num]:" + ids.Count + "\n";
        for (int i = 0; i < ids.Count; i++)
        {
            d_text += "---" + i + "[gcm_card_id_list]:" + ids[i] + "\n";
        }
        // The request has no ticket ID, unlike the challenge and discard requests.
        return new NetworkThreadObject(new NetworkThreadObject.connectSetup(delegate()
        {
            return new get_g_mission_info_Q
            {
                user_id = LocalSaveData.getUserID(),
                gcm_card_num = (byte)ids.Count,
                gcm_card_id_list = ids.ToArray()
            };
        }), MenuScene.m_instance.createSuccessCall(delegate(GssProtocolBase r)
        {
            // A null response returns without clearing m_fast_connect.
            if (r == null)
            {
                return;
            }
            get_g_mission_info_R get_g_mission_info_R = (get_g_mission_info_R)r;
            for (int i = 0; i < get_g_mission_info_R.gcm_card_num; ++i)
            {
                d_text = string.Empty;
                d_text = string.Concat(new object[]
                {
                "i:",
                i,
                "\ngcm_user_card_id:",
                get_g_mission_info_R.gcm_card_data_list[i].gcm_user_card_id,
                "\nstate:",
                get_g_mission_info_R.gcm_card_data_list[i].state,
                "\nvalidity_time:",
                get_g_mission_info_R.gcm_card_data_list[i].validity_time,
                "\nlimit_time:",
                get_g_mission_info_R.gcm_card_data_list[i].limit_time,
                "\nend_time:",
                get_g_mission_info_R.gcm_card_data_list[i].end_time,
                "\nmax_retry_num:",
                get_g_mission_info_R.gcm_card_data_list[i].max_retry_num,
                "\nretry_num:",
                get_g_mission_info_R.gcm_card_data_list[i].retry_num,
                "\n-----r_num:",
                get_g_mission_info_R.gcm_card_data_list[i].r_num,
                "\n"
                });
                for (int j = 0; j < get_g_mission_info_R.gcm_card_data_list[i].r_num; j++)
                {
                    d_text = d_text + "reward_appli_item_id[" + j + "]:" + get_g_mission_info_R.gcm_card_data_list[i].reward_appli_item_id[j] + "\nreward_item_num[" + j + "]:" + get_g_mission_info_R.gcm_card_data_list[i].reward_item_num[j] + "\nreward_item_name[" + j + "]:" + get_g_mission_info_R.gcm_card_data_list[i].reward_item_name[j] + "\n";
                }
                d_text += "-----d_num:" + get_g_mission_info_R.gcm_card_data_list[i].d_num + "\n";
                for (int j = 0; j < get_g_mission_info_R.gcm_card_data_list[i].d_num; j++)
                {
                    d_text = d_text + "max_win[" + j + "]:" + get_g_mission_info_R.gcm_card_data_list[i].max_win[j] + "\nwin[" + j + "]:" + get_g_mission_info_R.gcm_card_data_list[i].win[j] + "\ntext[" + j + "]:" + get_g_mission_info_R.gcm_card_data_list[i].text[j] + "\n";
                    d_text = d_text + "-----designation_array[" + j + "].num:" + get_g_mission_info_R.gcm_card_data_list[i].designation_array[j].num + "\n";
                    for (int k = 0; k < get_g_mission_info_R.gcm_card_data_list[i].designation_array[j].num; k++)
                    {
                        d_text = d_text + "designation_array[" + j + "].appli_item_id:" + get_g_mission_info_R.gcm_card_data_list[i].designation_array[j].appli_item_id[k] + "\n";
                    }
                }
            }
            // Clearing m_fast_connect ends fast-connect mode for the next startConnect or _init
            // call.
            m_fast_connect = false;
        }), MenuScene.m_instance.createErrorCall(delegate()
        {
            // On error both flags are cleared, so fast-connect mode also ends on failure.
            m_connect = false;
            m_fast_connect = false;
        }), dummy, 200, 0, true, string.Empty);
    }

    /// <summary>
    /// Discards the shown card. The id comes from the active row, and since the constructor sets at
    /// most one row flag, the list holds one id.
    /// </summary>
    private NetworkThreadObject createDestructionThread(bool dummy = true)
    {
        List<string> ids = new List<string>();
        if (m_under_button)
        {
            ids.Add(m_mission_list_normal2.m_data.gcm_user_card_id);
        }
        if (m_under_button2)
        {
            ids.Add(m_mission_list_charenge.m_data.gcm_user_card_id);
        }
        string d_text = string.Empty;
        d_text = "【discard_g_mission】通信 ------------------------\n";
        d_text += "[gcm_card_num]:" + ids.Count + "\n";
        for (int i = 0; i < ids.Count; i++)
        {
            d_text += "---" + i + "[gcm_card_id_list]:" + ids[i] + "\n";
        }
        // The count is sent as a byte together with the stored ticket ID.
        return new NetworkThreadObject(new NetworkThreadObject.connectSetup(delegate()
        {
            return new discard_g_mission_Q
            {
                user_id = LocalSaveData.getUserID(),
                ticket_id = LocalSaveData.getTicketID(),
                gcm_card_num = (byte)ids.Count,
                gcm_card_id_list = ids.ToArray()
            };
        }), MenuScene.m_instance.createSuccessCall(delegate(GssProtocolBase r)
        {
            // A null response only unblocks input, and the ticket ID stays stored.
            if (r == null)
            {
                m_connect = false;
                return;
            }
            discard_g_mission_R discard_g_mission_R = (discard_g_mission_R)r;
            // The response values overwrite the local G points and tickets, so the compare and
            // save below must come before those writes.
            LocalSaveData.deleteTicketID();
            // A lower server G point total means points were used up, for example 9 before and 0
            // after, so deleteMode shows the ticket-exchange dialog.
            if (GlobalDatas.m_userdata.m_gpoint > discard_g_mission_R.gcm_g_point)
            {
                m_g_point_flag = true;
            }
            // Saves the old ticket count for the dialog's "before" number.
            m_coliseum_work = GlobalDatas.m_userdata.m_coliseum;
            GlobalDatas.m_userdata.m_coliseum = discard_g_mission_R.gc_ticket;
            GlobalDatas.m_userdata.m_gpoint = discard_g_mission_R.gcm_g_point;
            // Only a challenge card lowers the challenge count; it is clamped so it never goes
            // below 0.
            if (m_under_button2)
            {
                GlobalDatas.m_userdata.m_challengMissionNum--;
                if (GlobalDatas.m_userdata.m_challengMissionNum < 0)
                {
                    GlobalDatas.m_userdata.m_challengMissionNum = 0;
                }
            }
            // The m_chaliging counter drops for either row and is also clamped at 0.
            GlobalDatas.m_userdata.m_chaliging--;
            if (GlobalDatas.m_userdata.m_chaliging < 0)
            {
                GlobalDatas.m_userdata.m_chaliging = 0;
            }
            m_connect = false;
            // deleteMode runs on the next _main frame now that m_connect is cleared.
            m_delete_flag = true;
        }), MenuScene.m_instance.createErrorCall(delegate()
        {
            // On error the ticket ID is removed and input is unblocked, but m_delete_flag is not
            // set, so the callback is not called.
            LocalSaveData.deleteTicketID();
            m_connect = false;
        }), dummy, 200, 0, true, string.Empty);
    }
}
