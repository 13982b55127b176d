/*
 * Runs a three-state toggle: a dimmed button that, once tapped, plays an effect and then opens a
 * title and a participation window. m_mode starts at 0. A tap sets m_effect_flag and mode 1, the
 * effect advances on each main call until it ends, and then mode becomes 2, where the title and
 * window are updated and drawn. Init hangs every piece off m_base through root links, so moving
 * m_base moves the whole group. createObject builds the window and roots it before Init, and main
 * and draw both use it in mode 2.
 */
using IRes;
using IRes.Math;
using System;
using Vector2 = UnityEngine.Vector2;
using Color = UnityEngine.Color;

/** <summary>
 * 協力モードの見た目関係のクラス
 * </summary> */
public class CooperationMode
{
    /// <summary>
    /// Shared parent of the button, title and window, so its position offsets everything in the
    /// group.
    /// </summary>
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
        3,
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
        6,
        1.0f,
        true
    );

    //ボタンのタッチ情報
    public IRes_UnityTouchState m_button_touch = new IRes_UnityTouchState
    (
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

    private RaidBoss_ParticipationWindow m_window = null;

    /** <summary>
     * 作成
     * </summary> */
    public static CooperationMode createObject(params RaidBoss_ParticipationObject[] p)
    {
        CooperationMode ret = new CooperationMode();
        ret.m_window = RaidBoss_ParticipationWindow.createObject(p);
        // Parents the window to m_base so it moves together with the button and title.
        ret.m_window.node.root = ret.m_base;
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
        // The effect and the hexagonal touch area follow the button animation rather than m_base,
        // so they stay aligned with the button wherever it is placed.
        m_effect_anim.root = m_button_anim;
        m_button_touch.root = m_button_anim;
    }

    /** <summary>
     * メイン処理
     * </summary> */
    public void main(IResInput input)
    {
        m_button_anim.main(null);
        if (m_effect_flag)
        {
            // The button shows at full brightness while the effect plays, and at 0.3 grey in mode
            // 0.
            m_button_anim.setColor(1.0f, 1.0f, 1.0f, 1.0f);
            m_effect_anim.main(null);
            if (m_effect_anim.isEnd() == true)
            {
                // Resetting before leaving lets the effect start again from its first frame the
                // next time it plays.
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
                m_window.main(input);
            }
            else
            {
                m_button_anim.setColor(0.3f, 0.3f, 0.3f, 1.0f);
                // A tap is tested only here, outside mode 2 and while no effect runs, so input is
                // ignored during the effect and once mode 2 is reached.
                if (m_button_touch.isTouchUp(input))
                {
                    m_effect_flag = true;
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
        // Title and window are drawn only in mode 2, never while the switching effect is still
        // playing.
        if (m_mode == 2)
        {
            m_title_anim.draw();
            m_window.draw();
        }
    }
};
