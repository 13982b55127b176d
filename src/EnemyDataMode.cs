/*
 * Runs the same tap-to-open toggle as the cooperation button, but mode 2 opens a scrolling frame
 * of enemy icons instead of a window. Init wires the root links and configures m_info_frame with
 * listMain and listDraw as its callbacks. Here the frame's main and draw run only in mode 2. The
 * tap that starts the effect also zeroes the frame's scroll, so the list reopens at the top.
 * Through listMain the frame keeps its position relative to m_base and locks vertical scrolling
 * while input lies outside it.
 */
using IRes;
using IRes.Math;
using System;
using Vector2 = UnityEngine.Vector2;
using Color = UnityEngine.Color;

/** <summary>
 * 敵データモードの見た目に関するクラス
 * </summary> */
public class EnemyDataMode
{
    public IRes_Object m_base = new IRes_Object(
        new Vector3(0.0f, 0.0f, 0.0f),
        new Vector3(1.0f, 1.0f, 1.0f),
        0.0f);

    //モードON・OFFエフェクトのフラグ
    public Boolean m_effect_flag = false;

    //0 = OFFモード 1 = OFFからONへ切り替え中 2 = ONモード
    public int m_mode = 0;

    //ON　OFFアニメ
    public IRes_AnimeObject m_effect_anim = new IRes_AnimeObject
    (
           new Vector3(0.0f, 0.0f, 0.0f),
           new Vector3(1.0f, 1.0f, 1.0f),
           0.0f,
           GameResourcesRoot.ANIM_PATH + "quest_info.bytes",
           new Color(1.0f, 1.0f, 1.0f, 1.0f),
           41,
           GameParameter.button_effect_speed,
           true
    );

    //ボタンのアニメ
    public IRes_AnimeObject m_button_anim = new IRes_AnimeObject
    (
           new Vector3(290.0f, 112.0f, 0.0f),
           new Vector3(1.0f, 1.0f, 1.0f),
           0.0f,
           GameResourcesRoot.ANIM_PATH + "quest_info.bytes",
           new Color(1.0f, 1.0f, 1.0f, 1.0f),
           79,
           1.0f,
           true
    );

    //タイトルのアニメ
    public IRes_AnimeObject m_title_anim = new IRes_AnimeObject
    (
           new Vector3(60.0f, 112.0f, 0.0f),
           new Vector3(1.0f, 1.0f, 1.0f),
           0.0f,
           GameResourcesRoot.ANIM_PATH + "quest_info.bytes",
           new Color(1.0f, 1.0f, 1.0f, 1.0f),
           80,
           1.0f,
           true
    );

    //ボタンのタッチ情報
    public IRes_UnityTouchState m_button_touch = new IRes_UnityTouchState(
        new Vector3(0.0f, 0.0f, 0.0f),
        new Vector3(1.0f, 1.0f, 1.0f),
        0.0f,
        new UnityEngine.Vector2(45.0f, 20.0f),
        -1,
        new Vector2[]{
        new Vector2(10.0f, 0.0f),
            new Vector2(80.0f, 0.0f),
            new Vector2(90.0f, 20.0f),
            new Vector2(80.0f, 38.0f),
            new Vector2(10.0f, 38.0f),
            new Vector2(0.0f, 20.0f)}
    );

    /// <summary>
    /// A single icon object reused for every row: listDraw changes its sequence and position before
    /// each draw.
    /// </summary>
    public IRes_AnimeObject m_icon_anim = new IRes_AnimeObject
    (
        new Vector3(0.0f, 0.0f, 0.0f),
        new Vector3(1.0f, 1.0f, 1.0f),
        0.0f,
        GameResourcesRoot.ANIM_PATH + "enemy_info.bytes",
        new Color(1.0f, 1.0f, 1.0f, 1.0f),
        0,
        1.0f,
        true
    );

    /// <summary>
    /// Not public and configured entirely in Init, so its size and callbacks are set once per
    /// instance.
    /// </summary>
    IResWindowFrame m_info_frame = new IResWindowFrame();

    /** <summary>
     * 作成
     * </summary> */
    public static EnemyDataMode createObject()
    {
        EnemyDataMode ret = new EnemyDataMode();
        ret.Init();
        return ret;
    }

    /** <summary>
     * 初期化
     * </summary> */
    public void Init()
    {
        m_button_anim.root = m_base;
        m_title_anim.root = m_base;
        m_effect_anim.root = m_button_anim;
        m_button_touch.root = m_button_anim;

        m_info_frame.clear();
        m_info_frame.m_scroll = new IRes.Math.Vector3(0.0f, 0.0f, 0.0f);
        // Registers listMain and listDraw as the frame's content callbacks, so they run inside the
        // frame's own main and draw.
        m_info_frame.addObject(new IResCallBackObject(listMain, listDraw));
        m_info_frame.m_pos = new IRes.Math.Vector3(70.0f, 150.0f, 0.0f);
        // Content is 570 by 990 while the visible area is 570 by 230, so only vertical scrolling
        // applies, matching the height-only scrollbar below.
        m_info_frame.WidthMax = 570;
        m_info_frame.HeightMax = 990;
        m_info_frame.Width = 570;
        m_info_frame.Height = 230;
        m_info_frame.drawScrollBerWidth = false;
        m_info_frame.drawScrollBerHeight = true;
        // The frame colour has alpha 0.
        m_info_frame.m_frameColor = new UnityEngine.Color(0.5f, 0.5f, 0.5f, 0.0f);
    }

    /** <summary>
     * メイン処理
     * </summary> */
    public void main(IResInput input)
    {
        m_button_anim.main(null);
        if (m_effect_flag)
        {
            m_effect_anim.main(null);
            m_button_anim.setColor(1.0f, 1.0f, 1.0f, 1.0f);
            if (m_effect_anim.isEnd() == true)
            {
                m_effect_anim.reset();
                m_effect_flag = false;
                m_mode = 2;
            }
        }
        else
        {
            if (m_mode == 2)
            {
                m_title_anim.main(null);
                m_info_frame.main(input);
            }
            else
            {
                m_button_anim.setColor(0.3f, 0.3f, 0.3f, 1.0f);
                if (m_button_touch.isTouchUp(input))
                {
                    m_effect_flag = true;
                    // Scroll is zeroed as the list is about to open, so it always starts at the
                    // top.
                    m_info_frame.m_scroll = new Vector3(0, 0, 0);
                    m_mode = 1;
                    IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
                }
            }
        }
    }

    /** <summary>
     * 描画処理
     * </summary> */
    public void draw()
    {
        m_button_anim.draw();
        if (m_effect_flag) m_effect_anim.draw();

        if (m_mode == 2)
        {
            m_title_anim.draw();
            m_info_frame.draw();
        }
    }

    /** <summary>
     * listframeのメイン処理
     * </summary> */
    public int listMain(IResInput input)
    {
        // In mode 0 the content does nothing until the button has been tapped.
        if (m_mode == 0)
        {
            return 0;
        }

        // Scrolling is unlocked only while the input lies inside the frame area, so drags
        // elsewhere on screen do not move the list.
        if (m_info_frame.isArea(input))
        {
            m_info_frame.scroll_lock_y(false);
        }
        else
        {
            m_info_frame.scroll_lock_y(true);
        }

        // Recomputed on every call so the frame follows m_base. For m_base at (10, 20) the frame
        // sits at (80, 170).
        m_info_frame.m_pos = new Vector3(70 + m_base.getPos().x, 150 + m_base.getPos().y, m_base.getPos().z);

        return 0;
    }
    /** <summary>
     * listframeの描画処理
     * </summary> */
    public void listDraw(Vector3 scroll)
    {
        if (m_mode == 0)
        {
            return;
        }
        int seq_num = 0; ;
        // Draws 22 rows spaced 45 apart. Row i uses sequence i and y = 10 + 45i, so row 0 is at 10
        // and row 21 at 955, inside the 990 content height.
        for (int i = 0; i < 22; ++i)
        {
            m_icon_anim.pos = new Vector3(100, 10 + i * 45, 0);
            m_icon_anim.anim.ChangeSeq((short)(seq_num + i));
            m_icon_anim.main(null);
            m_icon_anim.draw();
        }
    }
}
