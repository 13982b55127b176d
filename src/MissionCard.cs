/*
 * Two modal caution dialogs for a menu scene: one with a single confirm button, and one with yes
 * and no buttons. Each builds a tree of animated parts under a root that starts at y = 480 and
 * slides to 0 through a keyframe animation. Each also scales its message text to fit, then waits
 * for a touch release or the back key. A press plays a button effect, and when that effect
 * finishes the slide is switched to Return mode. endFunc invokes the stored callback; in the
 * yes/no dialog, the mode flag chooses which one.
 */
using UnityEngine;
using System;

//確認タグ
public class MissionCardCautionObjectOk : GGeneObjectInterface
{

    /// <summary>
    /// Set when the button is released or back is pressed. While it is true, the press effect plays
    /// and _isNormalAnime reports true; it is cleared once the effect ends.
    /// </summary>
    private bool touchflag;

    private IRes_TransAnimeObject m_anim;

	public bool m_campaige_flag;
	public bool m_rare_flag;

    /// <summary>
    /// Root of the whole dialog. m_anim moves its position, and every other part hangs below it
    /// through root, so the panel, buttons and text all follow the slide.
    /// </summary>
    public IRes_Object QuestOpenCaution = new IRes_Object(new IRes.Math.Vector3(0.0f, 480.0f, 0.0f), new IRes.Math.Vector3(1.0f, 1.0f, 1.0f), 0.0f);

    public IRes_AnimeObject m_base = new IRes_AnimeObject(new IRes.Math.Vector3(0.0f, 0.0f, 0.0f), new IRes.Math.Vector3(1.0f, 1.0f, 1.0f), 0.0f, "FrameWork/anim/caution", new Color(1, 1, 1, 1), 0, 1);

    public IRes_AnimeObject m_ok = new IRes_AnimeObject(new IRes.Math.Vector3(320.0f, 304.0f, 0.0f), new IRes.Math.Vector3(1.0f, 1.0f, 1.0f), 0.0f, "FrameWork/anim/caution", new Color(1, 1, 1, 1), 3, 1);
    public IRes_AnimeObject m_effect = new IRes_AnimeObject(new IRes.Math.Vector3(0.0f, 0.0f, 0.0f), new IRes.Math.Vector3(1.0f, 1.0f, 1.0f), 0.0f, "FrameWork/anim/caution", new Color(1, 1, 1, 1), 4, GameParameter.button_effect_speed);
    /// <summary>
    /// Hit area parented to m_ok, so it moves with the button. The polygon is a 90 by 38 rectangle
    /// whose midpoint is (45, 19).
    /// </summary>
    public IRes_UnityTouchState m_touch = new IRes_UnityTouchState(new IRes.Math.Vector3(0.0f, 0.0f, 0.0f), new IRes.Math.Vector3(1.0f, 1.0f, 1.0f), 0.0f, new Vector2(45, 19), -1, new Vector2[] { new Vector2(0, 0), new Vector2(90, 0), new Vector2(90, 38), new Vector2(0, 38) });

	public IRes_AnimeObject m_campaign = new IRes_AnimeObject(new IRes.Math.Vector3(148.0f, 50.0f, 0.0f), new IRes.Math.Vector3(1.0f, 1.0f, 1.0f), 0.0f, "menu/data/anim/campaign6.bytes", new Color(1, 1, 1, 1), 0, 1, true);
	public IRes_AnimeObject m_rare = new IRes_AnimeObject(new IRes.Math.Vector3(0.0f, 0.0f, 0.0f), new IRes.Math.Vector3(1.0f, 1.0f, 1.0f), 0.0f, "menu/data/anim/gcolo4.bytes", new Color(1, 1, 1, 1), 34, 1, true);

    //テキスト
    private IResFontSystem.IResStringData[] m_text;

    //サイズ
    private float text_size = 1.0f;
    //高さオフセット
    private float height_offset;

    public delegate void CallBack();
    //endFunc
    private CallBack m_call;

    /// <summary>
    /// Queues construction on IResSceneManager.m_callBack instead of building now. The dialog is
    /// created and handed to MenuScene.m_instance only when that list is run, using the captured
    /// arguments as given.
    /// </summary>
    public static void createAddObject(CallBack call ,IResFontSystem.IResStringData[] text,bool campaige_flag = false,bool rank_flag = false )
    {
        IResSceneManager.m_callBack.Add(delegate()
        {
            MissionCardCautionObjectOk cmp = new MissionCardCautionObjectOk();
            cmp.m_call = call;
            cmp.m_text = text;
			cmp.m_campaige_flag = campaige_flag;
			cmp.m_rare_flag = rank_flag;

            MenuScene.m_instance.addGGeneObject(cmp);
        });
    }

    /// <summary>
    /// Builds the same configured dialog as createAddObject, but immediately and without adding it
    /// anywhere, so the caller must register it.
    /// </summary>
    public static MissionCardCautionObjectOk createObject(CallBack call, IResFontSystem.IResStringData[] text,bool campaige_flag = false,bool rank_flag = false)
    {
        MissionCardCautionObjectOk cmp = new MissionCardCautionObjectOk();
        cmp.m_call = call;
        cmp.m_text = text;
		cmp.m_campaige_flag = campaige_flag;
		cmp.m_rare_flag = rank_flag;
        return cmp;
    }

    public override void _init()
    {
        // Wires the parent chain: the panel goes under the sliding root, the badges and button
        // under the panel, and the effect and touch area under the button so they share its
        // offset.
        m_base.root = QuestOpenCaution;
		m_campaign.root = m_base;
		m_rare.root = m_base;
        m_ok.root = m_base;
        m_effect.root = m_ok;
        m_touch.root = m_ok;

        // Two keyframes, time 0 at (0, 480) and time 10 at (0, 0), at GameParameter.move_speed.
        // Played in Normal mode this slides the panel in; Return mode later plays the same
        // keyframes again.
        m_anim = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal, GameParameter.move_speed, QuestOpenCaution, 0, new float[]{ 
    0.0f,
    10.0f
    }, new Vector3[]{
    new Vector3(0.0f, 480.0f, 0.0f),
    new Vector3(0.0f, 0.0f, 0.0f)
    });

        //TEXTのサイズを計算してから表示する
        string test_str = string.Empty;
        // Measures the message as one joined string so every segment gets the same scale. m_text
        // must be non-null, or Length throws here.
        for (int i = 0; i < m_text.Length; ++i)
        {
            test_str += m_text[i].str;
        }

        text_size = IRes2DManager.getStringSafeSize_Width(test_str, 10, 10 * 40);
        //そしてサイズを適用
        for (int i = 0; i < m_text.Length; ++i)
        {
            // Converts the measured size to a scale relative to the 10 passed above; for example,
            // a measured 8 becomes 0.8 for each segment.
            m_text[i].size = text_size * 0.1f;
        }
        //高さオフセットを計算
        height_offset = IRes2DManager.getStringHeight(test_str, text_size)*0.5f;

        // m_is_gmenu_on is cleared for this dialog, and opening sound 2 plays each time _init
        // runs.
        m_is_gmenu_on = false;
        IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(2));
    }

    //終了時の処理
    override public void endFunc()
    {
        // A null callback is skipped, so the dialog can close with no follow-up action.
        if (m_call != null)
        {
            m_call();
        }
    }
    //インアウト
    override public void _inOutAnimetion()
    {
        m_anim.update();
    }

    //インアウトの判定
    override public bool _isInOutAnimetionEnd()
    {
        return m_anim.isEnd();
    }

    //通常アニメーションの判定
    override public bool _isNormalAnime()
    {
        return touchflag;
    }
    //通常アニメーションの更新
    override public void _updateNomralAnime()
    {
        // Advances the press effect each frame. When it ends, the effect is reset for reuse, the
        // flag is cleared so _isNormalAnime turns false, and the slide-out is started.
        if (touchflag)
        {
            m_effect.main(null);
            if (m_effect.isEnd())
            {
                m_effect.reset();
                touchflag = false;
                _returnAnimeStartFunc();
            }
        }
    }

    //main
    override public void _main(IResInput input)
    {
        m_base.main(null);
        m_ok.main(null);

		// Badges are advanced every frame whether or not their flags let _draw show them.
		m_campaign.main (null);
		m_rare.main (null);

        // A release inside m_touch and the back key both count as confirming. Either one sets the
        // flag that starts the press effect and plays sound 4.
        if (m_touch.isTouchUp(input) || input.isBackKey())
        {
            touchflag = true;
            IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4));
        }
    }

    //draw
    override public void _draw()
    {
        // Copies the current draw offset so it can be restored at the end. The dialog is drawn
        // with only the camera's y offset, and the shared offset must be put back for later
        // drawing.
        IRes.Math.Vector3 last_offset = new IRes.Math.Vector3(IRes2DManager.m_drawOffset);

        IRes2DManager.m_drawOffset.set(0, IResSceneManager.getCameraOffset().y, 0);

        m_base.draw();

        //tex
        {
            // Text is anchored upper-centre at x = 360 and at y = 240 minus half its measured
            // height, both moved by the sliding root. For example, a height of 60 gives an offset
            // of 30, so the top sits at 210 plus the root's y and the block spans 210 to 270.
            IRes2DManager.drawText(360.0f + QuestOpenCaution.pos.x, 240.0f - height_offset + QuestOpenCaution.pos.y, 0, TextAnchor.UpperCenter, m_text);
        }

        m_ok.draw();
        // The press effect is drawn only while touchflag is set, and after the button.
        if (touchflag)
        {
            m_effect.draw();
        }

		// Badges are drawn after everything else, each only if its flag was passed to the factory.
		if (m_campaige_flag) 
		{
			m_campaign.draw ();
		}

		if (m_rare_flag)
		{
			m_rare.draw();
		}

        //描画オフセットを元に戻す
        IRes2DManager.m_drawOffset = last_offset;
    }
    //通常アニメーションを終了する処理
    override public void _returnAnimeStartFunc()
    {
        // Clears end and puts m_anim in Return mode so the two keyframes play again in that mode
        // before the base handling runs.
        m_anim.end = false;
        m_anim.mode = (int)IRes_Animetion.PlayType.Return;
        base._returnAnimeStartFunc();
    }
    //上位にするかの判定
    override public bool _isGMenuUpperPriority()
    {
        // Always true for this dialog.
        return true;
    }
}


//確認タグ
public class MissionCardCautionObjectYesNo : GGeneObjectInterface
{

	public bool m_rare_flag;
    /// <summary>
    /// One press flag per button. Each drives its own effect, and either one makes _isNormalAnime
    /// true.
    /// </summary>
    private bool touchflag_yes;
    private bool touchflag_no;

    private IRes_TransAnimeObject m_anim;

    public IRes_Object QuestOpenCaution = new IRes_Object(new IRes.Math.Vector3(0.0f, 480.0f, 0.0f), new IRes.Math.Vector3(1.0f, 1.0f, 1.0f), 0.0f);

    public IRes_AnimeObject m_base = new IRes_AnimeObject(new IRes.Math.Vector3(0.0f, 0.0f, 0.0f), new IRes.Math.Vector3(1.0f, 1.0f, 1.0f), 0.0f, "FrameWork/anim/caution", new Color(1, 1, 1, 1), 0, 1);

	public IRes_AnimeObject m_campaign = new IRes_AnimeObject(new IRes.Math.Vector3(148.0f, 50.0f, 0.0f), new IRes.Math.Vector3(1.0f, 1.0f, 1.0f), 0.0f, "menu/data/anim/campaign06.bytes", new Color(1, 1, 1, 1), 0, 1, true);

    /// <summary>
    /// The no button sits at x 370 and the yes button at 270, 100 apart on the panel. Each has its
    /// own effect and its own 90 by 38 touch area parented to it.
    /// </summary>
    public IRes_AnimeObject m_ng = new IRes_AnimeObject(new IRes.Math.Vector3(370.0f, 304.0f, 0.0f), new IRes.Math.Vector3(1.0f, 1.0f, 1.0f), 0.0f, "FrameWork/anim/caution", new Color(1, 1, 1, 1), 2, 1);
    public IRes_AnimeObject m_noeffect = new IRes_AnimeObject(new IRes.Math.Vector3(0.0f, 0.0f, 0.0f), new IRes.Math.Vector3(1.0f, 1.0f, 1.0f), 0.0f, "FrameWork/anim/caution", new Color(1, 1, 1, 1), 4, GameParameter.button_effect_speed);
    public IRes_UnityTouchState m_notouch = new IRes_UnityTouchState(new IRes.Math.Vector3(0.0f, 0.0f, 0.0f), new IRes.Math.Vector3(1.0f, 1.0f, 1.0f), 0.0f, new Vector2(45, 19), -1, new Vector2[] { new Vector2(0, 0), new Vector2(90, 0), new Vector2(90, 38), new Vector2(0, 38) });

    public IRes_AnimeObject m_ok = new IRes_AnimeObject(new IRes.Math.Vector3(270, 304.0f, 0.0f), new IRes.Math.Vector3(1.0f, 1.0f, 1.0f), 0.0f, "FrameWork/anim/caution", new Color(1, 1, 1, 1), 1, 1);
    public IRes_AnimeObject m_yeseffect = new IRes_AnimeObject(new IRes.Math.Vector3(0.0f, 0.0f, 0.0f), new IRes.Math.Vector3(1.0f, 1.0f, 1.0f), 0.0f, "FrameWork/anim/caution", new Color(1, 1, 1, 1), 4, GameParameter.button_effect_speed);
    public IRes_UnityTouchState m_yestouch = new IRes_UnityTouchState(new IRes.Math.Vector3(0.0f, 0.0f, 0.0f), new IRes.Math.Vector3(1.0f, 1.0f, 1.0f), 0.0f, new Vector2(45, 19), -1, new Vector2[] { new Vector2(0, 0), new Vector2(90, 0), new Vector2(90, 38), new Vector2(0, 38) });

	public IRes_AnimeObject m_rare = new IRes_AnimeObject(new IRes.Math.Vector3(0.0f, 0.0f, 0.0f), new IRes.Math.Vector3(1.0f, 1.0f, 1.0f), 0.0f, "menu/data/anim/gcolo4.bytes", new Color(1, 1, 1, 1), 34, 1, true);

    //テキスト
    private IResFontSystem.IResStringData[] m_text;

    //サイズ
    private float text_size = 1.0f;
    //高さオフセット
    private float height_offset;

    public delegate void CallBack();
    //yes関数
    private CallBack m_yes;
    //no関数
    private CallBack m_no;

    //true =　yes false = no
    private bool mode;

    private bool m_campaige_flag;

    /// <summary>
    /// Same deferred creation as the single-button dialog, but it stores one callback per answer.
    /// </summary>
    public static void createAddObject(CallBack yes, CallBack no, IResFontSystem.IResStringData[] text,bool campaige_flag = false,bool rank_flag = false)
    {
        IResSceneManager.m_callBack.Add(delegate()
        {
            MissionCardCautionObjectYesNo cmp = new MissionCardCautionObjectYesNo();
            cmp.m_yes = yes;
            cmp.m_no = no;
            cmp.m_text = text;
            cmp.m_campaige_flag = campaige_flag;
			cmp.m_rare_flag = rank_flag;
            MenuScene.m_instance.addGGeneObject(cmp);
        });
    }

    #region IResSceneObject の実装

    override public void _init()
    {
        m_base.root = QuestOpenCaution;
		m_campaign.root = m_base;
		m_rare.root = m_base;
        m_ng.root = m_base;
        m_ok.root = m_base;
        m_noeffect.root = m_ng;
        m_notouch.root = m_ng;
        m_yeseffect.root = m_ok;
        m_yestouch.root = m_ok;

        m_anim = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal, GameParameter.move_speed, QuestOpenCaution, 0, new float[]{ 
    0.0f,
    10.0f
    }, new Vector3[]{
    new Vector3(0.0f, 480.0f, 0.0f),
    new Vector3(0.0f, 0.0f, 0.0f)
    });

        //TEXTのサイズを計算してから表示する
        string test_str = string.Empty;
        for (int i = 0; i < m_text.Length; ++i)
        {
            test_str += m_text[i].str;
        }


        text_size = IRes2DManager.getStringSafeSize_Width(test_str, 10, 10 * 40);
        //そしてサイズを適用
        for (int i = 0; i < m_text.Length; ++i)
        {
            m_text[i].size = text_size * 0.1f;
        }
        //高さオフセットを計算
        height_offset = IRes2DManager.getStringHeight(test_str, text_size)*0.5f;

        m_is_gmenu_on = false;
        IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(2));
    }

    //終了時の処理
    override public void endFunc()
    {
        // mode picks the callback: true runs m_yes and false runs m_no. A null delegate for the
        // chosen answer is skipped.
        if (mode)
        {
            if (m_yes != null)
            {
                m_yes();
            }
        }else
        {
            if (m_no != null)
            {
                m_no();
            }
        }
    }
    //インアウト
    override public void _inOutAnimetion()
    {
        m_anim.update();
    }

    //インアウトの判定
    override public bool _isInOutAnimetionEnd()
    {
        return m_anim.isEnd();
    }

    //通常アニメーションの判定
    override public bool _isNormalAnime()
    {
        return touchflag_yes || touchflag_no;
    }
    //通常アニメーションの更新
    override public void _updateNomralAnime()
    {
        // Each effect is advanced on its own. Whichever finishes records its answer in mode before
        // starting the slide-out, so endFunc sees the matching value.
        if (touchflag_yes)
        {
            m_yeseffect.main(null);
            if (m_yeseffect.isEnd())
            {
                m_yeseffect.reset();
                touchflag_yes = false;
                mode = true;
                _returnAnimeStartFunc();
            }
        }
        if (touchflag_no)
        {
            m_noeffect.main(null);
            if (m_noeffect.isEnd())
            {
                m_noeffect.reset();
                touchflag_no = false;
                mode = false;
                _returnAnimeStartFunc();
            }
        }
    }

    //main
    override public void _main(IResInput input)
    {
        m_base.main(null);
        m_ok.main(null);

		m_campaign.main (null);
		m_rare.main (null);

        // Yes plays sound 4, while no, which the back key also triggers, plays sound 3.
        if (m_yestouch.isTouchUp(input))
        {
            touchflag_yes = true;
            IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4));
        }
        if (m_notouch.isTouchUp(input) || input.isBackKey())
        {
            touchflag_no = true;
            IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(3));
        }
    }

    //draw
    override public void _draw()
    {
        IRes.Math.Vector3 last_offset = new IRes.Math.Vector3(IRes2DManager.m_drawOffset);

        IRes2DManager.m_drawOffset.set(0, IResSceneManager.getCameraOffset().y, 0);

        m_base.draw();

        //tex
        {
            IRes2DManager.drawText(360.0f + QuestOpenCaution.pos.x, 240.0f - height_offset + QuestOpenCaution.pos.y, 0, TextAnchor.UpperCenter, m_text);
        }

        // Each button's effect is drawn right after that button, and only while its flag is set.
        m_ok.draw();
        if (touchflag_yes)
        {
            m_yeseffect.draw();
        }
        m_ng.draw();
        if (touchflag_no)
        {
            m_noeffect.draw();
        }

		// Badges are drawn after the buttons, each only if its flag was passed to createAddObject.
		if (m_campaige_flag)
		{
			m_campaign.draw();
		}

		if (m_rare_flag) 
		{
			m_rare.draw ();
		}

        //描画オフセットを元に戻す

        IRes2DManager.m_drawOffset = last_offset;
    }
    //通常アニメーションを終了する処理
    override public void _returnAnimeStartFunc()
    {
        // Same switch to Return mode as the single-button dialog, after mode has already been set
        // by _updateNomralAnime.
        m_anim.end = false;
        m_anim.mode = (int)IRes_Animetion.PlayType.Return;
        base._returnAnimeStartFunc();
    }
    //上位にするかの判定
    override public bool _isGMenuUpperPriority()
    {
        return true;
    }

    #endregion
}
