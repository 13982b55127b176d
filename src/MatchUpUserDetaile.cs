/*
 * Shows an opponent's team before a coliseum battle, with the remaining time, the ticket count and
 * buttons to return, edit the player's own team or start the battle. startConnect fetches the
 * opponent's team into m_matchUser.m_force. init then builds the buttons and a scrolling frame
 * whose callbacks update and draw that team. main reads input in priority order: a pending m_call
 * first, then an open caution dialog, then the buttons, and the frame gets input only when none of
 * these acted. Starting a battle runs a ticket thread and then a matchup-start thread, and a
 * successful start swaps the whole scene stack for BattleColiseumScene.
 */
using System;
using UnityEngine;

internal class MatchUpUserDetaile : MenuScene.MenuSubScene
{
    public delegate void CallBack();

    protected MenuScene m_manager;
    private CallBack m_call = null;
    protected IResTouchButton m_return = new IResTouchButton();
    private IResTouchButton m_search = new IResTouchButton();
    protected IResTouchButton m_battle = new IResTouchButton();
    private IResTouchButton m_info = new IResTouchButton();
    /// <summary>
    /// Remaining time given by the caller; main lowers it every frame by the wall-clock time that
    /// has passed, and frame_draw prints it.
    /// </summary>
    private TimeSpan m_time = new TimeSpan();
    protected IResWindowFrame m_frame = new IResWindowFrame();

    private ColiseumObject.UserInfo m_matchUser = null;
    private SpriteAnimeObject m_ber = new SpriteAnimeObject();
    private SpriteAnimeObject m_berText = new SpriteAnimeObject();
    private SpriteAnimeObject m_useful = new SpriteAnimeObject();
    protected ForceBrigade.ForceDrawObject m_detail = null;
    private CautionObject m_caution = null;
    private DateTime m_startTime = new DateTime();
    private int m_forceOffset = 0;
    /// <summary>
    /// Computed once in init from the title text, a base size of 12 and a width of 600, and used
    /// for both axes when frame_draw prints the title.
    /// </summary>
    protected float fontSize = 0;

    public MatchUpUserDetaile(MenuScene scene, TimeSpan span, ColiseumObject.UserInfo info)
    {
        m_manager = scene;
        m_time = span;
        m_matchUser = info;
        // Start of the first elapsed-time interval that main subtracts from m_time.
        m_startTime = DateTime.Now;
    }

    public override bool isConnect()
    {
        return false;
    }

    public override bool isDrawEN()
    {
        return false;
    }

    public override bool isDrawGuide()
    {
        return false;
    }

    public override NetworkThreadObject[] startConnect()
    {
        // One request fetches the opponent's team, and its success callback fills
        // m_matchUser.m_force, which m_detail later draws.
        return new NetworkThreadObject[] { createMatchupForceThread(NetworkSetting.IS_DUMMY_CONNECT_COLISENUM) };
    }

    public override void init()
    {
        m_useful.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/gcolo.bytes");

        SpriteAnimeObject a;
        a = new SpriteAnimeObject();
        a.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");

        a.ChangeSeq(4);
        m_return.setSpriteAnime(a, 0, 0, false, false);
        m_return.Pos.Set(630, 380, 0);
        m_return.noTouchIndex = 4;
        m_return.onTouchIndex = 5;
        m_return.Width = 80;
        m_return.Height = 80;
        m_return.m_touchSe = 3;

        SpriteAnimeObject b;
        b = new SpriteAnimeObject();
        b.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo.bytes");
        b.ChangeSeq(8);

        m_search.Pos.Set(630, 180, 0);
        m_search.setSpriteAnime(b, 0, 0, false, false);
        m_search.noTouchIndex = 8;
        m_search.onTouchIndex = 9;
        m_search.Width = 80;
        m_search.Height = 80;
        m_search.m_touchSe = 4;


        SpriteAnimeObject c;
        c = new SpriteAnimeObject();
        // c starts from b's loaded halo.bytes animation instead of loading the file again, then
        // switches to its own sequence; d below does the same.
        c.copy(b);
        c.ChangeSeq(4);
        m_battle.Pos.Set(630, 80, 0);
        m_battle.setSpriteAnime(c, 0, 0, false, false);
        m_battle.noTouchIndex = 4;
        m_battle.onTouchIndex = 5;
        m_battle.Width = 80;
        m_battle.Height = 80;

        SpriteAnimeObject d;
        d = new SpriteAnimeObject();
        d.copy(b);
        d.ChangeSeq(10);
        m_info.Pos.Set(630, 280, 0);
        m_info.setSpriteAnime(d, 0, 0, false, false);
        m_info.noTouchIndex = 10;
        m_info.onTouchIndex = 11;
        m_info.Width = 80;
        m_info.Height = 80;
        m_info.m_touchSe = 4;

        m_frame.m_pos.set(0, 0, 0);
        // The frame calls frame_main and frame_draw, so the page title, timer and team detail are
        // updated and drawn inside the scrolling frame.
        m_frame.addObject(new IResCallBackObject(frame_main, frame_draw));

        // The draw object reads the opponent's team filled in by the startConnect request; update
        // lays it out before its first draw.
        m_detail = ForceBrigade.ForceDrawObject.createObject(m_matchUser);
        m_detail.m_pos.copy(5, 90);
        m_detail.m_drawDefense = false;
        m_detail.update();

        m_frame.setWindowSize(720, 480, 720, 800);
        m_frame.drawBackSprite = false;
        m_ber.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/page_title.bytes");
        // The label shares page_title.bytes with the bar and differs only in its sequence, 44
        // against 0.
        m_berText.copy(m_ber);

        m_ber.ChangeSeq(0);
        m_berText.ChangeSeq(44);
        m_ber.m_pos.Set(0, 0, -1);
        m_berText.m_pos.Set(0, 0, -1);
        m_ber.Update();
        m_berText.Update();

        fontSize = IRes2DManager.getStringSafeSize_Width(m_matchUser.m_name + "の詳細情報", 12, 600);
    }
    public override void main(IResInput input)
    {
        // Subtracting only the time since the last frame and then resetting the start keeps the
        // countdown exact; at 60 fps about 16 ms comes off m_time each frame.
        m_time -= DateTime.Now - m_startTime;
        m_startTime = DateTime.Now;

        // Once the battle-start success sets m_call, it runs on every frame in place of all input
        // handling, until the scene stack is replaced.
        if (m_call != null)
        {
            m_call();
            return;
        }

        // An open caution dialog is modal: it takes all input, and the buttons stay inert until
        // its callback sets m_caution back to null.
        if (m_caution != null)
        {
            m_caution.main(input);
            return;
        }

        if (m_return.isTouchUp(input) || input.isBackKey())
        {
            m_manager.popScene();
            return;
        }

        if (m_search.isTouchUp(input))
        {
            // Pushes the team editor for the team at LocalSaveData.m_selectForceOffset on top of
            // this scene. The early return keeps a single touch from firing a second button.
            m_manager.addSubScene(new MenuScene.MenuSubScene[] { new ForceBrigade(m_manager, false, 0, true, LocalSaveData.m_selectForceOffset) });
            return;
        }

        if (m_battle.isTouchUp(input))
        {
            // The storage check comes before the cost and ticket checks, so a full storage is
            // reported even when a ticket is at hand.
            if (OverStorage.isAll())
            {
                m_caution = CautionObject.createCheckBoxObject(delegate() { m_caution = null; }, OverStorage.comment_all);
                return;
            }

            // Checks the same team that the battle request reads, LocalSaveData.m_selectForceOffset.
            if (ForceBrigade.ErrorChecker.isCostError(LocalSaveData.m_selectForceOffset))
            {
                m_caution = CautionObject.createCheckBoxObject("搭載コストがオーバーしています。",
                    "", delegate() { m_caution = null; }, "");
            }
            else if (GlobalDatas.m_userdata.m_coliseum <= 0)
            {
                m_caution = CautionObject.createCheckBoxObject("Gコロシアムチケットがありません。", "OK", delegate() { m_caution = null; }, "");
            }
            else
            {
                // Yes does not close the dialog: it starts the ticket request and then the battle
                // request, which reads the ticket id that the first one stored. The prompt shows
                // the count before and after, for example 3 → 2.
                m_caution = CautionObject.createYesNoObject(delegate()
                {
                    m_manager.connectStart(new NetworkThreadObject[] {
						LocalSaveData.createGetTicketThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_COLISENUM),
						createBattleStartThread(NetworkSetting.IS_DUMMY_CONNECT_COLISENUM)});
                },
                delegate() { m_caution = null; },
                  new IResFontSystem.IResStringData[]{
                      GameParameter.T("チケットを消費して、バトルを行いますか？\nチケット数：",1, Color.black),
                  GameParameter.T(GlobalDatas.m_userdata.m_coliseum.ToString(),1,Color.blue),
                  GameParameter.T(" → ",1,Color.black),
                  GameParameter.T((GlobalDatas.m_userdata.m_coliseum-1).ToString(),1,Color.red)});
            }
            return;
        }

        // The frame scrolls and updates the detail only when no button or dialog took this frame's
        // input.
        m_frame.main(input);
    }

    public override void draw()
    {
        // Draw order runs background, frame, buttons and then the dialog, so an open dialog covers
        // everything else.
        IRes2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH + "bg/bg_gcolo.png", 0, 0,
            720, 480, 0, IRes.Math.Matrix44.identity(), 1);
        m_frame.draw();
        m_battle.draw();
        m_search.draw();
        m_return.draw();

        if (m_caution != null)
        {
            m_caution.draw();
        }
    }

    private int frame_main(IResInput input)
    {
        m_detail.update();
        return 0;
    }

    public virtual void frame_draw(IRes.Math.Vector3 scroll)
    {

        m_ber.Draw();
        m_berText.Draw();
        IRes2DManager.drawText("チケット:" + GlobalDatas.m_userdata.m_coliseum, 345, 10, 0, Color.white, 11, 11, TextAnchor.UpperLeft);
        // Each part is clamped to 0..99. For 1 day, 2 h, 5 min and 7 s, TotalHours gives 26, so
        // the text is "26:05:07". A negative remainder shows as 0:00:00.
        IRes2DManager.drawText("残り時間 " + IRes.Math.Common.CLAMP(99, 0, (int)m_time.TotalHours) + ":" +
            string.Format("{0:00}", IRes.Math.Common.CLAMP(99, 0, m_time.Minutes)) + ":" +
            string.Format("{0:00}", IRes.Math.Common.CLAMP(99, 0, m_time.Seconds))
            , 710, 10, 0, Color.white, 11, 11, TextAnchor.UpperRight);
        // Sequence 19 of gcolo.bytes is drawn 50 pixels down as the plate behind the title text.
        m_useful.drawSetSequenceAndTime(19, 0, IRes.Math.Matrix44.createTranslate(0, 50, 0));
        IRes2DManager.drawText(m_matchUser.m_name + "の詳細情報", 302.5f, 55, 0, Color.yellow, fontSize, fontSize, TextAnchor.UpperCenter);
        m_detail.draw();
    }

    /// <summary>
    /// Asks for one team, the opponent's. A null response sets up the team with setup instead of
    /// server data. Exceptions in the callback are caught and dropped.
    /// </summary>
    private NetworkThreadObject createMatchupForceThread(bool dummy = true)
    {
        return new NetworkThreadObject(
            () =>
            {
                return new PrilaLio.GameConnectProt.get_matchup_force_Q
                {
                    user_id_array = new int[] { m_matchUser.m_id },
                    num = 1,
                };
            },
            m_manager.createSuccessCall(
                (r) =>
                {
                    try
                    {
                        if (r == null)
                        {
                            m_matchUser.m_force.setup();
                            return;
                        }
                        var req = (PrilaLio.GameConnectProt.get_matchup_force_R)r;
                        m_matchUser.m_force.initSeverData(req);
                    }
                    catch (Exception)
                    {
                    }
                }),
            m_manager.createErrorCall(() => { }),
            dummy);
    }

    private NetworkThreadObject createBattleStartThread(bool dummy = true)
    {
        return new NetworkThreadObject(
        () =>
        {
            var req = new PrilaLio.GameConnectProt.matchup_start_Q();
            try
            {
                req.user_id = LocalSaveData.getUserID();
                req.matchup_user_id = m_matchUser.m_id;
                req.ticket_id = LocalSaveData.getTicketID();
                // make_force(1) creates the single team entry. Its leader, unit count and attack
                // start at zero because the loop below builds them up.
                req.make_force(1);
                req.force[0].leader_id = 0;
                req.force[0].unit_num = 0;
                req.force[0].attack = 0;

                req.force_id = GlobalDatas.m_userdata.m_force_id[LocalSaveData.m_selectForceOffset];
                req.user_force_id = GlobalDatas.m_userdata.m_force_item_id[LocalSaveData.m_selectForceOffset];
                // Slots 0 to 5 are machines, and a slot whose unit id is 0 or less is skipped. If
                // slot 0 is empty and slots 1 and 3 are filled, slot 1's unit becomes leader_id
                // and unit_num ends at 2.
                for (int i = 0; i < 6; i++)
                {
                    var machine = MachineParameter.createObject(i, LocalSaveData.m_selectForceOffset);
                    if (machine.m_unit.getID() <= 0)
                        continue;

                    if (req.force[0].leader_id == 0)
                        req.force[0].leader_id = machine.m_unit.getID();
                    req.force[0].unit_ids[i] = machine.m_unit.getID();
                    req.force[0].unit_level[i] = (byte)machine.m_unit.getLevel();
                    req.force[0].character_ids[i] = machine.m_chara.getID();
                    req.force[0].character_level[i] = (byte)machine.m_chara.getLevel();
                    req.force[0].option_part_ids[i] = machine.m_part.getID();
                    req.force[0].unit_num++;
                    req.force[0].attack += machine.getPower(null);
                    // The index 7 + i + 2 equals i + 9, so machine slots 0..5 put their first sub
                    // character at 9..14, after the ship's three sub characters at 6..8.
                    req.force[0].character_ids[(7) + (i) + (2)] = machine.m_chara_sub1.getID();
                }
                // Slot 6 holds the ship, and its power is added to the same attack total as the
                // machines.
                var ship = MachineParameter.createObject(6, LocalSaveData.m_selectForceOffset);
                req.force[0].ship_id = ship.m_unit.getID();
                req.force[0].ship_level = (byte)ship.m_unit.getLevel();
                req.force[0].ship_character_id = ship.m_chara.getID();
                req.force[0].ship_character_level = (byte)ship.m_chara.getLevel();
                req.force[0].ship_option_part_id = ship.m_part.getID();
                req.force[0].attack += ship.getPower(null);
                req.force[0].character_ids[(6)] = ship.m_chara_sub1.getID();
                req.force[0].character_ids[(7)] = ship.m_chara_sub2.getID();
                req.force[0].character_ids[(8)] = ship.m_chara_sub3.getID();
            }
            catch (Exception)
            {
            }
            // Any exception while filling is caught, and the request is sent as far as it was
            // filled.
            return req;
        },
        m_manager.createSuccessCall(
            (r) =>
            {
                try
                {
                    // Replacing the scene stack is left to the next main call through m_call
                    // rather than done inside this network callback.
                    m_call = () => { m_manager.clearAddScene(new MenuScene.MenuSubScene[] { new BattleColiseumScene(m_manager, m_matchUser, null) }); };
                    LocalSaveData.deleteTicketID();
                }
                catch (Exception)
                {
                }
            }),
        m_manager.createErrorCall(() =>
        {
            // On failure the stored ticket id is deleted and the dialog is closed, so the buttons
            // respond again.
            LocalSaveData.deleteTicketID();
            m_caution = null;
        }),
        dummy);
    }
}
