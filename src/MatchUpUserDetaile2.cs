/*
 * Shows another player's team with a stat line and rank, and offers a friend request and a way
 * back. The derived SpQuestUserData shows a time instead and fetches the team with a different
 * request. The constructors pick the stat label: 勝利数 for the UserInfo and flag-taking forms, 討伐数
 * for the plain id form, and タイム, which the subclass sets afterward. init grays out and
 * deactivates the friend and GJ buttons when the shown user is the local user, and the friend
 * button also when the friend flag is 1. A friend request asks yes or no, then runs a ticket
 * thread and a friend-application thread, and success grays the button and shows a confirmation.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

/// <summary>
/// グレート討伐　
/// グレート討伐　（フレンド承認する場合）
/// スペシャルクエスト(GJ申請！！)
/// フレンド
/// </summary>
internal class MatchUpUserDetaile2 : MenuScene.MenuSubScene
{
    public delegate void CallBack();

    protected MenuScene m_manager;
    protected ColiseumObject.UserInfo m_matchUser = null;
    protected IResTouchButton m_return = new IResTouchButton();
    protected IResTouchButton m_gj = new IResTouchButton();
    protected IResTouchButton m_friend = new IResTouchButton();

    protected SpriteAnimeObject m_name_anim = new SpriteAnimeObject();
    protected SpriteAnimeObject m_rank_anim = new SpriteAnimeObject();
    protected IResWindowFrame m_frame = new IResWindowFrame();
    /// <summary>
    /// Set only by the id-based constructors; a value of 1 makes init disable the friend button.
    /// The UserInfo constructor leaves it at 0.
    /// </summary>
    protected byte m_friend_fg;
    protected ForceBrigade.ForceDrawObject m_detail = null;
    protected CautionObject m_caution = null;
    protected DateTime m_startTime = new DateTime();
    /// <summary>
    /// Both flags are cleared in init when the shown user is the local user, and each is cleared
    /// again by its request's success callback.
    /// </summary>
    protected bool m_gjEnable = true;
    protected bool m_friendEnable = true;

    private CallBack m_call = null;
    /// <summary>
    /// Label printed before the stat value in frame_draw; each constructor chooses it.
    /// </summary>
    public string m_need_num_name = "";

    public MatchUpUserDetaile2(MenuScene scene, ColiseumObject.UserInfo info)
    {
        m_manager = scene;
        m_matchUser = info;
        m_startTime = DateTime.Now;

        m_need_num_name = "勝利数";
    }

    public MatchUpUserDetaile2(MenuScene scene, int user_id, string name, int rank, int kill_num, byte friend)
    {
        m_manager = scene;
        m_matchUser = new ColiseumObject.UserInfo();
        m_matchUser.m_id = user_id;
        m_matchUser.m_name = name;
        m_matchUser.m_rank = rank;
        // The kill count goes into m_win, which the base frame_draw prints after the 討伐数 label.
        m_matchUser.m_win = kill_num;
        m_friend_fg = friend;
        m_startTime = DateTime.Now;

        m_need_num_name = "討伐数";
    }

    /// <summary>
    /// Same as the constructor above except for the 勝利数 label; the extra bool is not read.
    /// </summary>
    public MatchUpUserDetaile2(MenuScene scene, int user_id, string name, int rank, int kill_num, byte friend, bool dummey)
    {
        m_manager = scene;
        m_matchUser = new ColiseumObject.UserInfo();
        m_matchUser.m_id = user_id;
        m_matchUser.m_name = name;
        m_matchUser.m_rank = rank;
        m_matchUser.m_win = kill_num;
        m_friend_fg = friend;
        m_startTime = DateTime.Now;

        m_need_num_name = "勝利数";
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
        return new NetworkThreadObject[] { createMatchupForceThread(NetworkSetting.IS_DUMMY_CONNECT_COLISENUM) };
    }

    public override void init()
    {
        // On the player's own profile both actions are turned off before the buttons are built, so
        // the checks below gray them out.
        if (m_matchUser.m_id == LocalSaveData.user_id)
        {
            m_gjEnable = false;
            m_friendEnable = false;
        }

        SpriteAnimeObject a;
        a = new SpriteAnimeObject();
        a.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo.bytes");
        a.ChangeSeq(12);
        m_gj.Pos.Set(630, 80, 0);
        m_gj.setSpriteAnime(a, 0, 0, false, false);
        m_gj.noTouchIndex = 12;
        m_gj.onTouchIndex = 13;
        m_gj.Width = 80;
        m_gj.Height = 80;
        m_gj.m_touchSe = 4;

        SpriteAnimeObject b;
        b = new SpriteAnimeObject();
        b.copy(a);
        b.ChangeSeq(14);

        m_friend.Pos.Set(630, 180, 0);
        m_friend.setSpriteAnime(b, 0, 0, false, false);
        m_friend.noTouchIndex = 14;
        m_friend.onTouchIndex = 15;
        m_friend.Width = 80;
        m_friend.Height = 80;

        // A disabled button is made inactive and tinted dark grey (64, 64, 64, full alpha); the
        // success callbacks apply the same tint.
        if (m_friend_fg == 1 || !m_friendEnable)
        {
            m_friend.m_active = false;
            m_friend.m_object.color = new SpriteAnimetion.Color(64, 64, 64, 255);
        }

        if (!m_gjEnable)
        {
            m_gj.m_active = false;
            m_gj.m_object.color = new SpriteAnimetion.Color(64, 64, 64, 255);
        }

        SpriteAnimeObject c;
        c = new SpriteAnimeObject();
        c.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
        c.ChangeSeq(4);
        m_return.setSpriteAnime(c, 0, 0, false, false);
        m_return.Pos.Set(630, 380, 0);
        m_return.noTouchIndex = 4;
        m_return.onTouchIndex = 5;
        m_return.Width = 80;
        m_return.Height = 80;
        m_return.m_touchSe = 3;


        // These objects replace the ones from the field initializers, so repeating init gives
        // fresh animations.
        m_name_anim = new SpriteAnimeObject();
        m_name_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/gcolo.bytes");
        m_name_anim.ChangeSeq(19);
        m_name_anim.m_pos.Set(0, 0, 0);
        m_name_anim.Update();


        m_rank_anim = new SpriteAnimeObject();
        m_rank_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/gcolo.bytes");
        m_rank_anim.ChangeSeq(18);
        m_rank_anim.m_pos.Set(400, 45, 0);
        m_rank_anim.Update();

        m_frame.m_pos.set(0, 0, 0);
        m_frame.addObject(new IResCallBackObject(frame_main, frame_draw));

        {
            m_detail = ForceBrigade.ForceDrawObject.createObject(m_matchUser);
            m_detail.m_pos.copy(5, 80);
            m_detail.m_drawDefense = false;

            m_frame.setWindowSize(720, 480, 720, 800);
            m_frame.drawBackSprite = false;
        }
    }

    public override void main(IResInput input)
    {
        if (m_call != null)
        {
            m_call();
            return;
        }

        if (m_caution != null)
        {
            m_caution.main(input);
            return;
        }

        // The m_friendEnable check keeps the button from acting after a successful request or on
        // the player's own profile.
        if (m_friendEnable && m_friend.isTouchUp(input))
        {
            // Yes starts the ticket request and then the friend request, which sends that ticket
            // id. The dialog stays open until success swaps in the confirmation or an error clears
            // it.
            m_caution = CautionObject.createYesNoObject(m_matchUser.m_name + "さんにフレンド申請しますか？", delegate()
            {
                m_manager.connectStart(new NetworkThreadObject[] {
						LocalSaveData.createGetTicketThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_COLISENUM),
						createFriendThread(NetworkSetting.IS_DUMMY_CONNECT_COLISENUM)});
            }, delegate()
            {
                m_caution = null;
            });
            return;
        }

        // Return and the back key are checked after the friend button, so only one of them acts
        // per frame.
        if (m_return.isTouchUp(input) || input.isBackKey())
        {
            m_manager.popScene();
            return;
        }

        m_frame.main(input);
    }

    public override void draw()
    {
        IRes2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH + "bg/bg_gcolo.png", 0, 0,
            720, 480, 0, IRes.Math.Matrix44.identity(), 1);
        m_frame.draw();
        m_friend.draw();
        m_return.draw();
        if (m_caution != null)
        {
            m_caution.draw();
        }
    }

    protected int frame_main(IResInput input)
    {
        m_detail.update();
        return 0;
    }

    /// <summary>
    /// Virtual so SpQuestUserData can print its own time in place of m_win; the layout is otherwise
    /// the same.
    /// </summary>
    protected virtual void frame_draw(IRes.Math.Vector3 scroll)
    {
        m_name_anim.Draw();
        IRes2DManager.drawText(m_matchUser.m_name + "の詳細情報", 302.5f, 5, 10, Color.yellow, 12, 12, TextAnchor.UpperCenter );
        IRes2DManager.drawSprite("", 0, 0, 600, 40, 0, IRes.Math.Matrix44.createTranslate(5,40, 0), 0, 0, 0, 1, 0, 0, 0, 0);
        IRes2DManager.drawText(m_need_num_name+"： ", 10, 50, 0, Color.white, 12, 12, TextAnchor.UpperLeft);
        IRes2DManager.drawText(m_matchUser.m_win.ToString(), 110, 50, 0, Color.yellow, 12, 12, TextAnchor.UpperLeft);
        m_rank_anim.Draw();
        IRes2DManager.drawText(m_matchUser.m_rank.ToString(), 480, 50, 0, Color.yellow, 12, 12, TextAnchor.UpperLeft);
        m_detail.draw();
    }

    /// <summary>
    /// Fetches one team by the shown user's id. A null response sets up the team with setup instead
    /// of server data.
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
                    if (r == null)
                    {
                        m_matchUser.m_force.setup();
                        return;
                    }
                    var req = (PrilaLio.GameConnectProt.get_matchup_force_R)r;
                    m_matchUser.m_force.initSeverData(req);
                }),
            m_manager.createErrorCall(() => { }),
            dummy);
    }

    /// <summary>
    /// Sends a one-element id list. Success turns the GJ button off and grays it, deletes the
    /// ticket id and shows a confirmation; errors change nothing here.
    /// </summary>
    private NetworkThreadObject createGJThread(bool dummy = true)
    {
        var idx = new List<int>();
        idx.Add(m_matchUser.m_id);
        return new NetworkThreadObject(
            () =>
            {
                return new PrilaLio.GameConnectProt.gj_trans_Q
                {
                    num = 1,
                    friend_id_array = idx.ToArray(),
                    user_id = LocalSaveData.getUserID(),
                    ticket_id = LocalSaveData.getTicketID(),
                };
            },
            m_manager.createSuccessCall(
                (r) =>
                {
                    m_gjEnable = false;
                    m_gj.m_active = false;
                    m_gj.m_object.color = new SpriteAnimetion.Color(64, 64, 64, 255);
                    LocalSaveData.deleteTicketID();
                    m_caution = CautionObject.createCheckBoxObject("ＧＪしました。",
                             "OK", delegate() { m_caution = null; }, "");
                }),
            m_manager.createErrorCall(() => { }),
            dummy);
    }

    /// <summary>
    /// On success the friend button stays disabled and the ticket id is deleted. On error the
    /// dialog is cleared, so a new request can be made.
    /// </summary>
    private NetworkThreadObject createFriendThread(bool dummy = true)
    {
        return new NetworkThreadObject(
            () =>
            {
                return new PrilaLio.GameConnectProt.friend_application_Q
                {
                    friend_id = m_matchUser.m_id,
                    user_id = LocalSaveData.getUserID(),
                    ticket_id = LocalSaveData.getTicketID(),
                    friend_application_token = "",
                };
            },
            m_manager.createSuccessCall(
                (r) =>
                {
                    m_friendEnable = false;
                    m_friend.m_active = false;
                    m_friend.m_object.color = new SpriteAnimetion.Color(64, 64, 64, 255);
                    LocalSaveData.deleteTicketID();

                    m_caution = CautionObject.createCheckBoxObject(m_matchUser.m_name + "さんにフレンド申請しました。",
                             "OK", delegate() { m_caution = null; }, "");
                }),
            m_manager.createErrorCall(() => { m_caution = null; }),
            dummy);
    }
}
//スペシャルクエスト
internal class SpQuestUserData : MatchUpUserDetaile2
{
    /// <summary>
    /// Keeps the full time, because the base constructor receives (int)time: for 12.7 the base
    /// stores 12 in m_win, but frame_draw prints 12.7.
    /// </summary>
    float m_time;

    /// <summary>
    /// The base id constructor sets the 討伐数 label first; the body then overwrites it with タイム.
    /// </summary>
    public SpQuestUserData(MenuScene scene, int user_id, string name, int rank, float time, byte friend)
        : base (scene, user_id, name, rank, (int)time, friend)
    {
        m_time = time;
        m_need_num_name = "タイム";
    }

    /// <summary>
    /// Uses get_force_Q in place of the base matchup-force request to fill the same
    /// m_matchUser.m_force.
    /// </summary>
    public override NetworkThreadObject[] startConnect()
    {
        return new NetworkThreadObject[] { createGetForceThread(NetworkSetting.IS_DUMMY_CONNECT_COLISENUM) };
    }

    protected override void frame_draw(IRes.Math.Vector3 scroll)
    {
        m_name_anim.Draw();
        IRes2DManager.drawText(m_matchUser.m_name + "の詳細情報", 302.5f, 5, 10, Color.yellow, 12, 12, TextAnchor.UpperCenter);
        IRes2DManager.drawSprite("", 0, 0, 600, 40, 0, IRes.Math.Matrix44.createTranslate(5, 40, 0), 0, 0, 0, 1, 0, 0, 0, 0);
        IRes2DManager.drawText(m_need_num_name + "： ", 10, 50, 0, Color.white, 12, 12, TextAnchor.UpperLeft);
        IRes2DManager.drawText(m_time.ToString(), 110, 50, 0, Color.yellow, 12, 12, TextAnchor.UpperLeft);
        m_rank_anim.Draw();
        IRes2DManager.drawText(m_matchUser.m_rank.ToString(), 480, 50, 0, Color.yellow, 12, 12, TextAnchor.UpperLeft);
        m_detail.draw();
    }

    /// <summary>
    /// フレンド　グレート討伐
    /// </summary>
    private NetworkThreadObject createGetForceThread(bool dummy = true)
    {
        // Sends the local user id and the target id. A null response sets up the team with setup
        // instead of server data.
        return new NetworkThreadObject(
            () =>
            {
                return new PrilaLio.GameConnectProt.get_force_Q
                {
                    user_id = LocalSaveData.user_id,
                    tagrte_user_id = m_matchUser.m_id,
                };
            },
            m_manager.createSuccessCall(
                (r) =>
                {
                    if (r == null)
                    {
                        m_matchUser.m_force.setup();
                        return;
                    }
                    var req = (PrilaLio.GameConnectProt.get_force_R)r;
                    m_matchUser.m_force.initSeverData(req);
                }),
            m_manager.createErrorCall(() => { }),
            dummy);
    }
}
