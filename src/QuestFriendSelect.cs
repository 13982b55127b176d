/*
 * Builds a friend or guest selection screen: a three-column scrolling list of entries plus two
 * buttons, with the two halves sliding in from opposite sides. createObject sorts the friend data,
 * makes one list entry per friend at a grid position, stores the resulting height and the caller's
 * callback, then initializes. _init links every animation to one of two slide parents, builds the
 * scroll frame with frame_main and frame_draw as callbacks, and preselects the first entry. _main
 * handles input, and each button plays an effect before m_call is invoked: -1 from fs_friend_off,
 * the selected index from m_ok. b_friend_id is static, so the last chosen id is shared by later
 * instances.
 */
using IRes;
using IRes.Math;
using System;
using UnityEngine;
using System.Collections.Generic;
using Vector3 = IRes.Math.Vector3;
using Vector2 = UnityEngine.Vector2;
using Color = UnityEngine.Color;


/** <summary>
 * フレンド選択シーンの見た目に関するクラス
 * </summary> */
public class QuestFriendSelect:GGeneObjectInterface
{
    /// <summary>
    /// Receives the chosen list index; the fs_friend_off button passes -1 instead.
    /// </summary>
    public delegate void callback(int index);


    /// <summary>
    /// When set, the next _updateNomralAnime call clears it and reports the current index through
    /// m_call once.
    /// </summary>
    public Boolean fs_friend_on_flag = false;
    //クエストに出撃でのフレンド/ゲスト表示flag
    public Boolean fs_friend_off_flag = false;
    //戻るボタンに表示のflag

    public Boolean m_ok_effect_flag = false;

    List<QuestFriendObject> list = new List<QuestFriendObject>();

    /// <summary>
    /// Selected list position: -1 until _init or frame_main picks an entry, and it stays -1 for an
    /// empty list.
    /// </summary>
    int index = -1;

    IResWindowFrame frame = null;

    //高さ
    float height = 0;

    /// <summary>
    /// Set only by createObject.
    /// </summary>
    callback m_call = null;

    /// <summary>
    /// Built in _init: fs_Anime slides FriendSelect and fs_Anime2 slides FriendSelect2.
    /// </summary>
    public IRes_TransAnimeObject fs_Anime = null;
    public IRes_TransAnimeObject fs_Anime2 = null;
    //fs_friendとfs_mapのための移動
    public IRes_Object FriendSelect = new IRes_Object(
        new Vector3(720.0f, 0.0f, 0.0f),
        new Vector3(1.0f, 1.0f, 1.0f),
        0.0f);
    /// <summary>
    /// Starts 720 to the left and carries the title, while FriendSelect starts 720 to the right and
    /// carries the buttons and the list.
    /// </summary>
    public IRes_Object FriendSelect2 = new IRes_Object(
        new Vector3(-720.0f, 0.0f, 0.0f),
        new Vector3(1.0f, 1.0f, 1.0f),
        0.0f);

    //クエストに出撃のアニメ
    public IRes_AnimeObject fs_friend_off = new IRes_AnimeObject(
        new Vector3(536.0f, 400.0f, 0.0f),
        new Vector3(1.0f, 1.0f, 1.0f),
        0.0f,
        GameResourcesRoot.ANIM_PATH + "friend4.bytes",
        new Color(1.0f, 1.0f, 1.0f, 1.0f),
        6,
        1.0f,
        true);

    //クエストに出撃のエフェクトアニメ
    public IRes_AnimeObject fs_friend_off_effect = new IRes_AnimeObject(
        new Vector3(0.0f, 0.0f, 0.0f),
        new Vector3(1.0f, 1.0f, 1.0f),
        0.0f,
        GameResourcesRoot.ANIM_PATH + "friend4.bytes",
        new Color(1.0f, 1.0f, 1.0f, 1.0f),
        7,
        GameParameter.button_effect_speed,
        true);
    //タイトルのアニメ
    public IRes_AnimeObject fs_title = new IRes_AnimeObject(
        new Vector3(0.0f, 0.0f, 0.0f),
        new Vector3(1.0f, 1.0f, 1.0f),
        0.0f,
        GameResourcesRoot.ANIM_PATH + "friend4.bytes",
        new Color(1.0f, 1.0f, 1.0f, 1.0f),
        0,
        1.0f,
        true);
    //クエストに出撃タッチ情報
    public IRes_UnityTouchState fs_friend_off_touch = new IRes_UnityTouchState(
        new Vector3(0.0f, 0.0f, 0.0f),
        new Vector3(1.0f, 1.0f, 1.0f),
        0.0f,
        new UnityEngine.Vector2(87.0f, 20.0f),
        -1,
        new Vector2[]{
            new Vector2(0.0f, 0.0f),
            new Vector2(174.0f, 0.0f),
            new Vector2(174.0f, 40.0f),
            new Vector2(0.0f, 40.0f)});


    //戻るボタンのアニメ
    public IRes_AnimeObject m_ok_anim = new IRes_AnimeObject(
        new Vector3(276.5f, 400.0f, 0.0f),
        new Vector3(1.0f, 1.0f, 1.0f),
        0.0f,
        GameResourcesRoot.ANIM_PATH + "option2.bytes",
        new Color(1.0f, 1.0f, 1.0f, 1.0f),
        41,
        1.0f,
        true);

    //戻るボタンのエフェクトアニメ
    public IRes_AnimeObject m_ok_effect = new IRes_AnimeObject(
        new Vector3(0.0f, 0.0f, 0.0f),
        new Vector3(1.0f, 1.0f, 1.0f),
        0.0f,
        GameResourcesRoot.ANIM_PATH + "option2.bytes",
        new Color(1.0f, 1.0f, 1.0f, 1.0f),
        42,
        GameParameter.button_effect_speed,
        true);
    //戻るボタンのタッチ情報
    public IRes_UnityTouchState m_ok_touch = new IRes_UnityTouchState(
        new Vector3(0.0f, 0.0f, 0.0f),
        new Vector3(1.0f, 1.0f, 1.0f),
        0.0f,
        new UnityEngine.Vector2(83.5f, 21.5f),
        -1,
        new Vector2[]{
            new Vector2(0.0f, 0.0f),
            new Vector2(167.0f, 0.0f),
            new Vector2(167.0f, 43.0f),
            new Vector2(0.0f, 43.0f)});


    public QuestFriendSelect()
    {
    }

    /** <summary>
     * ソート用仕様
     * </summary> */
    private static System.Comparison<FriendData_Quest> edj;

    /// <summary>
    /// User id stored when the m_ok effect ends. createObject moves the friend whose m_friend_id
    /// equals it to the front of the list, and the value 0 turns this off.
    /// </summary>
    public static int b_friend_id = 0;

    /** <summary> 初期化処理 </summary> */
    public override void _init()
    {
        fs_friend_off.root = FriendSelect;
        fs_friend_off_effect.root = fs_friend_off;
        fs_title.root = FriendSelect2;
        // The fs_friend_off touch area is rooted on its effect animation, which in turn follows
        // fs_friend_off.
        fs_friend_off_touch.root = fs_friend_off_effect;

        m_ok_anim.root = FriendSelect;
        m_ok_effect.root = m_ok_anim;
        m_ok_touch.root = m_ok_anim;

        frame = new IResWindowFrame();
        frame.drawScrollBerWidth = false;
        frame.drawBackSprite = false;
        // Uses the height computed in createObject, so that value must be stored before
        // initialization runs.
        frame.setWindowSize(700, 300, 700, height);
        frame.m_pos.set(5, 90, 0);
        // The vertical scrollbar is drawn only when the maximum height and the visible height
        // differ.
        frame.drawScrollBerHeight = (frame.HeightMax == frame.Height) ? false : true;
        frame.addObject(new IResCallBackObject(frame_main, frame_draw));

        //クエストに出撃/戻るアニメ
        fs_Anime = new IRes_TransAnimeObject(
            IRes_Animetion.PlayType.Normal,
            GameParameter.move_speed,
            FriendSelect,
            0,
            new float[]{
            0.0f,
                20.0f
            },
            new UnityEngine.Vector3[]{
            new UnityEngine.Vector3(720.0f, 0.0f, 0.0f),
                new UnityEngine.Vector3(0.0f, 0.0f, 0.0f)});

        // Both slides run over keyframes 0 to 20: FriendSelect goes from x=720 to 0 and
        // FriendSelect2 from x=-720 to 0, so the two halves meet from opposite sides.
        fs_Anime2 = new IRes_TransAnimeObject(
            IRes_Animetion.PlayType.Normal,
            GameParameter.move_speed,
            FriendSelect2,
            0,
            new float[]{
            0.0f,
                20.0f
            },
            new UnityEngine.Vector3[]{
            new UnityEngine.Vector3(-720.0f, 0.0f, 0.0f),
                new UnityEngine.Vector3(0.0f, 0.0f, 0.0f)});

        // Preselects the first entry so that index points into the list whenever it is not empty.
        if (list != null && list.Count > 0)
        {
            list[0].setFlag(true);
            index = 0;
        }
    }

    /** <summary> ユニットセレクトシーンの開始アニメ、終了アニメの動作 </summary> */
    public override void _inOutAnimetion()
    {
        fs_Anime.update();
        fs_Anime2.update();
    }

    /** <summary> ユニットセレクトシーンの開始アニメ、終了アニメの終了判定 </summary> */
    public override Boolean _isInOutAnimetionEnd()
    {
        // The in/out transition counts as finished only when both halves have stopped sliding.
        return fs_Anime.isEnd() && fs_Anime2.isEnd() ? true : false;
    }

    /** <summary> ユニットセレクトシーンのアニメの動作 </summary> */
    public override void _updateNomralAnime()
    {
        // クエストに出撃アニメ
        if (fs_friend_off_flag)
        {
            // Plays the fs_friend_off effect to its end, then resets it and reports -1 through the
            // callback.
            fs_friend_off_effect.main(null);
            if (fs_friend_off_effect.isEnd() == true)
            {
                fs_friend_off_effect.reset();
                fs_friend_off_flag = false;

                // ここからフレンドセレクトシーンを閉じるように
                m_call(-1);
            }
        }

        if (fs_friend_on_flag)
        {
            fs_friend_on_flag = false;
            // ここからフレンドセレクトシーンを閉じるように
            m_call(index);
        }
    }

    /** <summary> ユニットセレクトシーンの動作 </summary> */
    public override void _main(IResInput input)
    {
        // While the m_ok effect plays, neither the list nor the buttons get input. When the effect
        // ends, the selection is stored and reported.
        if (m_ok_effect_flag)
        {
            m_ok_effect.main(null);
            if (m_ok_effect.isEnd() == true)
            {
                m_ok_effect_flag = false;
                m_ok_effect.reset();
                // The range check keeps an index of -1 from reading the list, but m_call still
                // receives that index.
                if (index >= 0 && index < list.Count) b_friend_id = list[index].m_user_id;
                m_call(index);
            }
        }
        else
        {
            // Re-placed from FriendSelect every frame so the list slides with the buttons, at the
            // same (5, 90) offset used in _init.
            frame.m_pos.set(
                FriendSelect.pos.x + 5,
                FriendSelect.pos.y + 90,
                FriendSelect.pos.z);

            fs_title.main(null);
            fs_friend_off.main(null);

            // Runs frame_main through the callback, which may change index before the buttons are
            // tested.
            frame.main(input);

            // クエストに出撃
            if (fs_friend_off_touch.isTouchUp(input))
            {
                fs_friend_off_flag = true;
                IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(3), 0);
            }
            m_ok_anim.main(null);
            if (m_ok_touch.isTouchUp(input))
            {
                m_ok_effect_flag = true;
                IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
            }
        }
    }

    /** <summary> クエストに出撃、戻るのアニメをしているどうか判定する </summary> */
    //戻るとクエストに出撃のアニメが行っているかどうかの判定
    public override Boolean _isNormalAnime()
    {
        return (fs_friend_on_flag || fs_friend_off_flag == true ? true : false);
    }

    /** <summary> ユニットセレクトシーンの描画 </summary> */
    public override void _draw()
    {
        fs_title.draw();
        fs_friend_off.draw();
        if (fs_friend_off_flag) fs_friend_off_effect.draw();

        m_ok_anim.draw();
        if (m_ok_effect_flag) m_ok_effect.draw();

        IRes2DManager.clearDepth(0, 0, 720, 480, 100);

        frame.draw();
    }

    /** <summary>
     * 元に戻ってくるアニメの初期位置指定
     * </summary> */
    public override void _restoreAnimeStartFunc()
    {
        base._restoreAnimeStartFunc();
        // Restore sets mode 0 and calls the base first, while add and return set mode 1 and call
        // the base last. Clearing end makes _isInOutAnimetionEnd false until both slides finish
        // again.
        fs_Anime.end = false;
        fs_Anime.mode = 0;
        fs_Anime2.end = false;
        fs_Anime2.mode = 0;
    }

    /** <summary>
     * シーンを加える時のアニメの初期位置指定
     * </summary> */
    public override void _addSceneAnimeStartFunc()
    {
        fs_Anime.end = false;
        fs_Anime.mode = 1;
        fs_Anime2.end = false;
        fs_Anime2.mode = 1;
        base._addSceneAnimeStartFunc();
    }

    /** <summary>
     * シーンを終了する時のアニメの初期位置指定
     * </summary> */
    public override void _returnAnimeStartFunc()
    {
        fs_Anime.end = false;
        fs_Anime.mode = 1;
        fs_Anime2.end = false;
        fs_Anime2.mode = 1;
        base._returnAnimeStartFunc();
    }

    /* <summary>
     * フレンド/ゲストリストのメイン処理
     * </summary> */
    int frame_main(IResInput input)
    {
        // Keeps a single selection. When an entry other than the current one reports its flag, it
        // becomes index and all others are cleared. Example: with index 0 and entry 2 tapped,
        // index becomes 2 and entries 0 and 1 are unflagged.
        for (int i = 0; i < list.Count; ++i)
        {
            list[i].main(input);
            if (list[i].isFlag() == true && i != index)
            {
                index = i;
                for (int j = 0; j < list.Count; ++j)
                {
                    if (j == index) continue;
                    list[j].setFlag(false);
                }
            }
        }
        return 0;
    }

    /* <summary>
     * フレンド/ゲストリストの描画処理
     * </summary> */
    void frame_draw(Vector3 scroll)
    {
        for (int i = 0; i < list.Count; ++i)
        {
            list[i].draw();
        }
    }

    /** <summary>
     * フレンドセレクトシーンの作成
     * @param friend フレンド/ゲストデータ
     * </summary> */
    public static QuestFriendSelect createObject(List<FriendData_Quest> friend, byte loc, callback call)
    {
        QuestFriendSelect ret = new QuestFriendSelect();
        ret.m_call = call;
        float pos_x = 0.0f;
        float pos_y = 5.0f;
        // Reordering runs only for two or more entries; a null list or a single entry is used as
        // given.
        if (friend != null && friend.Count > 1)
        {
            FriendData_Quest save = null;
            for (int i = 0; i < friend.Count; ++i)
            {
                // Finds the entry matching b_friend_id; if several match, the last one is kept.
                if (b_friend_id != 0 && b_friend_id == friend[i].m_friend_id)
                {
                    save = new FriendData_Quest();
                    save = friend[i];
                }
            }
            // Sorts newest m_time_extra first, and equal times fall back to ascending m_friend_id,
            // so the order is fully determined by the data.
            friend.Sort(
                delegate(FriendData_Quest x, FriendData_Quest y)
                {
                    int ret1 = DateTime.Compare(y.m_time_extra, x.m_time_extra);
                    // もし、時間が同じだったらID同士で比較してみる
                    if (ret1 == 0)
                    {
                        if (x.m_friend_id < y.m_friend_id) return -1;
                        if (x.m_friend_id > y.m_friend_id) return 1;
                        return 0;
                    }
                    return ret1;
                }
            );

            if (b_friend_id != 0 && save != null)
            {
                // The saved entry is inserted at the front, then the occurrence nearest the end is
                // removed. That is its old sorted position, so the net effect is a move to index
                // 0.
                friend.Insert(0, save);
                for (int i = friend.Count - 1; i >= 0; --i)
                {
                    if (friend[i] == save)
                    {
                        friend.RemoveAt(i);
                        break;
                    }
                }
            }
        }


        // Each friend's leader, character, sub-seat and op ids form a MachineParameter, which is
        // wrapped with the name and flags into a list entry.
        for (int i = 0; friend != null && i < friend.Count; ++i)
        {

            MachineParameter temp = MachineParameter.createObjectNormal(
                friend[i].m_leader_id,
                friend[i].m_leader_level,
                false,
                friend[i].m_chara_id,
                friend[i].m_chara_level,
                friend[i].m_subseat_chara_id,
                0,
                0,
                friend[i].m_op_id,
                GameParameter.UNIT_TYPE.NORMAL_UNIT,
                0,0);

            ret.list.Add(QuestFriendObject.createObject(
                temp,
                friend[i].m_friend_id,
                friend[i].m_friend_name,
                loc,
                friend[i].m_gj_flag,
                friend[i].m_wakaba_flag,
                friend[i].m_guest));

            // Grid layout: x steps by 234, and after every third entry x resets to 0 while y grows
            // by 97. Entries 1 to 3 sit at y=5 with x = 0, 234 and 468, and entry 4 at (0, 102).
            ret.list[ret.list.Count - 1].FriendSelectObject.pos.x = pos_x;
            ret.list[ret.list.Count - 1].FriendSelectObject.pos.y = pos_y;
            pos_x += 234;
            if (ret.list.Count % 3 == 0)
            {
                pos_x = 0f;
                pos_y += 97;
            }
        }

        //高さ調整
        if (ret.list.Count % 3 != 0)
        {
            // A partly filled last row still needs its 97 units. For 4 entries pos_y is 102 after
            // the loop and becomes 199, while for 3 entries it stays 102.
            pos_y += 97;
        }
        // _init reads this for the frame's window size.
        ret.height = pos_y;

        // 初期化
        ret.init();

        return ret;
    }

    /** <summary> シーン説明テキスト取得 </summary> */
    public override string getGuidanceText()
    {
        return "クエスト攻略に協力してもらうフレンド/ゲストを選択してください。選択したフレンド/ゲストをタップすると出撃します。";
    }
};
