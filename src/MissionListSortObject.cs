/*
 * A sliding sort panel for the mission list. It holds two choices: a direction value,
 * m_challenge_sort, that a tap applies at once, and a sort key, m_index, that changes only after a
 * press effect ends. A tap in _main only sets a flag and plays a sound. While a key, close or
 * kettei flag is set, _isNormalAnime returns true and _updateNomralAnime plays the matching
 * effect, then acts. Kettei saves both values to LocalSaveData. Both kettei and close start the
 * return slide, and endFunc reports the result to the callback. Close or a menu flick reports (-1,
 * -1).
 */
using IRes;
using System;

internal class MissionListSortObject : GGeneObjectInterface
{
    /// <summary>
    /// Receives the final direction value and sort key from endFunc, or (-1, -1) when the panel was
    /// closed or flicked away.
    /// </summary>
    public delegate void setup(int up_down, int index);

    /// <summary>
    /// Top of the transform tree. _init parents mission_list_sort_base to it, and the slide
    /// animation moves that base beneath it.
    /// </summary>
    public IRes_Object mission_list_sort = new IRes_Object(new IRes.Math.Vector3(0f, 0f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f);

    public IRes_AnimeObject mission_list_sort_base = new IRes_AnimeObject(new IRes.Math.Vector3(0f, 0f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/gcolo4.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), 29, 1f, true);

    /// <summary>
    /// In every touch area here, the polygon corners are double the size vector, for example (80,
    /// 21) with a box of 160 by 42. Keep the two in step when resizing.
    /// </summary>
    public IRes_UnityTouchState mission_list_sort_rank_up_button_touch = new IRes_UnityTouchState(new IRes.Math.Vector3(190f, 300f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, new UnityEngine.Vector2(80f, 21f), -1, new UnityEngine.Vector2[]
    {
        new UnityEngine.Vector2(0f, 0f),
        new UnityEngine.Vector2(160f, 0f),
        new UnityEngine.Vector2(160f, 42f),
        new UnityEngine.Vector2(0f, 42f)
    });

    public IRes_UnityTouchState mission_list_sort_new_down_button_touch = new IRes_UnityTouchState(new IRes.Math.Vector3(374f, 234f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, new UnityEngine.Vector2(80f, 21f), -1, new UnityEngine.Vector2[]
    {
        new UnityEngine.Vector2(0f, 0f),
        new UnityEngine.Vector2(160f, 0f),
        new UnityEngine.Vector2(160f, 42f),
        new UnityEngine.Vector2(0f, 42f)
    });

    public IRes_AnimeObject mission_list_sort_close_button = new IRes_AnimeObject(new IRes.Math.Vector3(547f, 36f, 0f), new IRes.Math.Vector3(0.75f, 0.75f, 1f), 0f, "menu/data/anim/close.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), 0, 1f, true);

    /// <summary>
    /// Marker for the current m_challenge_sort. Its field position (408, 88) equals the up touch
    /// area, and _init or _main moves it to the down area at (408, 147) for value 1.
    /// </summary>
    public IRes_AnimeObject mission_list_sort_up_down_botton = new IRes_AnimeObject(new IRes.Math.Vector3(408f, 88f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/gcolo3.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), 88, 1f, true);

    public IRes_UnityTouchState mission_list_sort_down_button_touch = new IRes_UnityTouchState(new IRes.Math.Vector3(408f, 147f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, new UnityEngine.Vector2(46f, 21f), -1, new UnityEngine.Vector2[]
    {
        new UnityEngine.Vector2(0f, 0f),
        new UnityEngine.Vector2(92f, 0f),
        new UnityEngine.Vector2(92f, 42f),
        new UnityEngine.Vector2(0f, 42f)
    });

    /// <summary>
    /// One-shot press effect placed over whichever sort-key area was tapped. It is advanced by
    /// _updateNomralAnime and reset when it ends.
    /// </summary>
    public IRes_AnimeObject mission_list_sort_botton_effect = new IRes_AnimeObject(new IRes.Math.Vector3(190f, 234f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/gcolo3.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), 94, GameParameter.button_effect_speed, true);

    public IRes_UnityTouchState mission_list_sort_up_button_touch = new IRes_UnityTouchState(new IRes.Math.Vector3(408f, 88f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, new UnityEngine.Vector2(46f, 21f), -1, new UnityEngine.Vector2[]
    {
        new UnityEngine.Vector2(0f, 0f),
        new UnityEngine.Vector2(92f, 0f),
        new UnityEngine.Vector2(92f, 42f),
        new UnityEngine.Vector2(0f, 42f)
    });

    public IRes_UnityTouchState mission_list_sort_rank_down_button_touch = new IRes_UnityTouchState(new IRes.Math.Vector3(374f, 300f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, new UnityEngine.Vector2(80f, 21f), -1, new UnityEngine.Vector2[]
    {
        new UnityEngine.Vector2(0f, 0f),
        new UnityEngine.Vector2(160f, 0f),
        new UnityEngine.Vector2(160f, 42f),
        new UnityEngine.Vector2(0f, 42f)
    });

    /// <summary>
    /// The offset is (0, 0, 0) because _init parents this area to the close button, so it sits
    /// wherever that button is drawn. The close effect below works the same way.
    /// </summary>
    public IRes_UnityTouchState mission_list_sort_close_button_touch = new IRes_UnityTouchState(new IRes.Math.Vector3(0f, 0f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, new UnityEngine.Vector2(30f, 30f), -1, new UnityEngine.Vector2[]
    {
        new UnityEngine.Vector2(0f, 0f),
        new UnityEngine.Vector2(60f, 0f),
        new UnityEngine.Vector2(60f, 60f),
        new UnityEngine.Vector2(0f, 60f)
    });

    public IRes_AnimeObject mission_list_sort_close_button_effect = new IRes_AnimeObject(new IRes.Math.Vector3(0f, 0f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/close.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), 1, GameParameter.button_effect_speed, true);

    public IRes_UnityTouchState mission_list_sort_new_up_button_touch = new IRes_UnityTouchState(new IRes.Math.Vector3(190f, 234f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, new UnityEngine.Vector2(80f, 21f), -1, new UnityEngine.Vector2[]
    {
        new UnityEngine.Vector2(0f, 0f),
        new UnityEngine.Vector2(160f, 0f),
        new UnityEngine.Vector2(160f, 42f),
        new UnityEngine.Vector2(0f, 42f)
    });

    /// <summary>
    /// Lasting highlight of the selected sort key, drawn every frame, unlike the one-shot press
    /// effect.
    /// </summary>
    public IRes_AnimeObject mission_list_sort_botton_effect2 = new IRes_AnimeObject(new IRes.Math.Vector3(190f, 234f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/gcolo4.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), 48, 1f, true);

    public IRes_AnimeObject mission_list_sort_kettei_button_effect = new IRes_AnimeObject(new IRes.Math.Vector3(278f, 377f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/gcolo4.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), 47, GameParameter.button_effect_speed, true);

    public IRes_UnityTouchState mission_list_sort_kettei_button_touch = new IRes_UnityTouchState(new IRes.Math.Vector3(278f, 377f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, new UnityEngine.Vector2(85f, 22.5f), -1, new UnityEngine.Vector2[]
    {
        new UnityEngine.Vector2(0f, 0f),
        new UnityEngine.Vector2(170f, 0f),
        new UnityEngine.Vector2(170f, 45f),
        new UnityEngine.Vector2(0f, 45f)
    });

    public IRes_AnimeObject mission_list_sort_kettei_button = new IRes_AnimeObject(new IRes.Math.Vector3(278f, 377f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/gcolo4.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), 46, 1f, true);

    /// <summary>
    /// Each flag is set by a touch release in _main. _updateNomralAnime clears the key, close and
    /// kettei flags when the matching effect finishes.
    /// </summary>
    public bool mission_list_sort_up_button_flag;

    public bool mission_list_sort_new_down_button_flag;

    public bool mission_list_sort_close_button_flag;

    public bool mission_list_sort_down_button_flag;

    public bool mission_list_sort_new_up_button_flag;

    public IRes_TransAnimeObject mission_list_sort_move;

    public bool mission_list_sort_rank_down_button_flag;

    public bool mission_list_sort_rank_up_button_flag;

    public bool mission_list_sort_kettei_button_flag;

    /// <summary>
    /// Direction value. 0 selects the up area and marker sequence 88; 1 selects the down area and
    /// sequence 90.
    /// </summary>
    public int m_challenge_sort;

    /// <summary>
    /// Sort key 0 to 3, matching the new-up, new-down, rank-up and rank-down touch areas, or -1 if
    /// the constructor passed it. It changes only after the press effect ends.
    /// </summary>
    public int m_index;

    protected MissionListSortObject.setup callback;

    private int m_work_challenge_sort;

    private int m_work_index_sort;

    /// <summary>
    /// Set by a close tap or a menu flick. Only the constructor sets it back to false, so once set,
    /// endFunc reports (-1, -1).
    /// </summary>
    private bool m_cancel;

    /// <summary>
    /// Stores the starting direction and key, which _init uses to place the marker and highlight,
    /// and the callback that endFunc calls.
    /// </summary>
    public MissionListSortObject(int up_down, int type, MissionListSortObject.setup s)
    {
        this.m_challenge_sort = up_down;
        this.m_work_challenge_sort = this.m_challenge_sort;
        this.m_index = type;
        this.m_work_index_sort = this.m_index;
        this.callback = s;
        this.m_cancel = false;
    }

    public override void endFunc()
    {
        // With no callback nothing is reported, though a confirmed choice has already been saved
        // by _updateNomralAnime.
        if (this.callback != null)
        {
            if (this.m_cancel)
            {
                this.callback(-1, -1);
            }
            else
            {
                this.callback(this.m_challenge_sort, this.m_index);
            }
        }
    }

    public override void _init()
    {
        // Slide keyframes: at time 0 the base sits at offset (0, 480, 0), and at time 20 it
        // reaches (0, 0, 0), advancing at GameParameter.move_speed.
        this.mission_list_sort_move = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal, GameParameter.move_speed, this.mission_list_sort_base, 0, new float[]
        {
            0f,
            20f
        }, new UnityEngine.Vector3[]
        {
            new UnityEngine.Vector3(0f, 480f, 0f),
            new UnityEngine.Vector3(0f, 0f, 0f)
        });
        // Most parts hang off the base, so the slide carries the whole panel. Only the close touch
        // area and the close effect hang off the close button.
        this.mission_list_sort_base.root = this.mission_list_sort;
        this.mission_list_sort_rank_up_button_touch.root = this.mission_list_sort_base;
        this.mission_list_sort_new_down_button_touch.root = this.mission_list_sort_base;
        this.mission_list_sort_close_button.root = this.mission_list_sort_base;
        this.mission_list_sort_up_down_botton.root = this.mission_list_sort_base;
        this.mission_list_sort_down_button_touch.root = this.mission_list_sort_base;
        this.mission_list_sort_botton_effect.root = this.mission_list_sort_base;
        this.mission_list_sort_botton_effect2.root = this.mission_list_sort_base;
        this.mission_list_sort_up_button_touch.root = this.mission_list_sort_base;
        this.mission_list_sort_rank_down_button_touch.root = this.mission_list_sort_base;
        this.mission_list_sort_close_button_touch.root = this.mission_list_sort_close_button;
        this.mission_list_sort_close_button_effect.root = this.mission_list_sort_close_button;
        this.mission_list_sort_new_up_button_touch.root = this.mission_list_sort_base;
        this.mission_list_sort_kettei_button.root = this.mission_list_sort_base;
        this.mission_list_sort_kettei_button_touch.root = this.mission_list_sort_base;
        this.mission_list_sort_kettei_button_effect.root = this.mission_list_sort_base;
        // Any non-zero starting value is shown as the down choice here, though m_challenge_sort
        // keeps the value passed in.
        if (this.m_challenge_sort == 0)
        {
            this.mission_list_sort_up_down_botton.anim.ChangeSeq(88);
            this.mission_list_sort_up_down_botton.pos = this.mission_list_sort_up_button_touch.pos;
        }
        else
        {
            this.mission_list_sort_up_down_botton.anim.ChangeSeq(90);
            this.mission_list_sort_up_down_botton.pos = this.mission_list_sort_down_button_touch.pos;
        }
        // Values other than 0 to 3, including -1, leave the highlight at its field position (190,
        // 234), which is also the new-up area.
        if (this.m_index != -1)
        {
            if (this.m_index == 0)
            {
                this.mission_list_sort_botton_effect2.pos = this.mission_list_sort_new_up_button_touch.pos;
            }
            else if (this.m_index == 1)
            {
                this.mission_list_sort_botton_effect2.pos = this.mission_list_sort_new_down_button_touch.pos;
            }
            else if (this.m_index == 2)
            {
                this.mission_list_sort_botton_effect2.pos = this.mission_list_sort_rank_up_button_touch.pos;
            }
            else if (this.m_index == 3)
            {
                this.mission_list_sort_botton_effect2.pos = this.mission_list_sort_rank_down_button_touch.pos;
            }
        }
    }

    public override void _main(IResInput input)
    {
        // A menu flick marks the result cancelled and skips all animation and touch checks for the
        // frame.
        if (MenuScene.m_instance.isFlickMenu())
        {
            this.m_cancel = true;
            return;
        }
        // The marker is advanced later, after the direction checks, so it runs with any sequence
        // change made this frame.
        this.mission_list_sort_base.main(null);
        this.mission_list_sort_close_button.main(null);
        this.mission_list_sort_botton_effect2.main(null);
        if (this.mission_list_sort_up_button_touch.isTouchUp(input))
        {
            // Tapping the direction already selected returns from _main at once, so no later
            // button is checked in that frame.
            if (this.m_challenge_sort == 0)
            {
                return;
            }
            this.m_challenge_sort = 0;
            this.mission_list_sort_up_button_flag = true;
            IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
            this.mission_list_sort_up_down_botton.anim.ChangeSeq(88);
            this.mission_list_sort_up_down_botton.pos = this.mission_list_sort_up_button_touch.pos;
        }
        if (this.mission_list_sort_down_button_touch.isTouchUp(input))
        {
            if (this.m_challenge_sort == 1)
            {
                return;
            }
            this.m_challenge_sort = 1;
            this.mission_list_sort_down_button_flag = true;
            IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
            this.mission_list_sort_up_down_botton.anim.ChangeSeq(90);
            this.mission_list_sort_up_down_botton.pos = this.mission_list_sort_down_button_touch.pos;
        }
        this.mission_list_sort_up_down_botton.main(null);
        // A key tap moves both the press effect and the highlight to the tapped area at once. If
        // several keys are released in one frame, new-up is checked last and wins the positions.
        if (this.mission_list_sort_rank_up_button_touch.isTouchUp(input))
        {
            this.mission_list_sort_rank_up_button_flag = true;
            IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
            this.mission_list_sort_botton_effect.pos = this.mission_list_sort_rank_up_button_touch.pos;
            this.mission_list_sort_botton_effect2.pos = this.mission_list_sort_rank_up_button_touch.pos;
        }
        if (this.mission_list_sort_new_down_button_touch.isTouchUp(input))
        {
            this.mission_list_sort_new_down_button_flag = true;
            IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
            this.mission_list_sort_botton_effect.pos = this.mission_list_sort_new_down_button_touch.pos;
            this.mission_list_sort_botton_effect2.pos = this.mission_list_sort_new_down_button_touch.pos;
        }
        if (this.mission_list_sort_rank_down_button_touch.isTouchUp(input))
        {
            this.mission_list_sort_rank_down_button_flag = true;
            IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
            this.mission_list_sort_botton_effect.pos = this.mission_list_sort_rank_down_button_touch.pos;
            this.mission_list_sort_botton_effect2.pos = this.mission_list_sort_rank_down_button_touch.pos;
        }
        if (this.mission_list_sort_new_up_button_touch.isTouchUp(input))
        {
            this.mission_list_sort_new_up_button_flag = true;
            IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
            this.mission_list_sort_botton_effect.pos = this.mission_list_sort_new_up_button_touch.pos;
            this.mission_list_sort_botton_effect2.pos = this.mission_list_sort_new_up_button_touch.pos;
        }
        // Close and kettei only set flags here; their results follow in _updateNomralAnime after
        // their effects end.
        if (this.mission_list_sort_close_button_touch.isTouchUp(input))
        {
            this.mission_list_sort_close_button_flag = true;
            IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
        }
        if (this.mission_list_sort_kettei_button_touch.isTouchUp(input))
        {
            this.mission_list_sort_kettei_button_flag = true;
            IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
        }
    }

    public override void _draw()
    {
        this.mission_list_sort_base.draw();
        this.mission_list_sort_close_button.draw();
        this.mission_list_sort_up_down_botton.draw();
        this.mission_list_sort_kettei_button.draw();
        this.mission_list_sort_botton_effect2.draw();
        // The press effect is drawn only for key flags, although _updateNomralAnime also advances
        // it for kettei.
        if (this.mission_list_sort_new_up_button_flag || this.mission_list_sort_new_down_button_flag || this.mission_list_sort_rank_up_button_flag || this.mission_list_sort_rank_down_button_flag)
        {
            this.mission_list_sort_botton_effect.draw();
        }
        if (this.mission_list_sort_close_button_flag)
        {
            this.mission_list_sort_close_button_effect.draw();
        }
        if (this.mission_list_sort_kettei_button_flag)
        {
            this.mission_list_sort_kettei_button_effect.draw();
        }
    }

    public override bool _isNormalAnime()
    {
        // The two direction flags are left out, so direction taps never enter this press-animation
        // state.
        return this.mission_list_sort_rank_up_button_flag || this.mission_list_sort_rank_down_button_flag || this.mission_list_sort_new_up_button_flag || this.mission_list_sort_new_down_button_flag || this.mission_list_sort_close_button_flag || this.mission_list_sort_kettei_button_flag;
    }

    public override void _updateNomralAnime()
    {
        // The kettei flag also drives the shared press effect. With only kettei set, the effect
        // runs and resets without changing m_index.
        if (this.mission_list_sort_new_up_button_flag || this.mission_list_sort_new_down_button_flag || this.mission_list_sort_rank_up_button_flag || this.mission_list_sort_rank_down_button_flag || this.mission_list_sort_kettei_button_flag)
        {
            this.mission_list_sort_botton_effect.main(null);
            if (this.mission_list_sort_botton_effect.isEnd())
            {
                this.mission_list_sort_botton_effect.reset();
                // If several key flags are set, the first in this order decides m_index, and all
                // four are then cleared together.
                if (this.mission_list_sort_new_up_button_flag)
                {
                    this.m_index = 0;
                }
                else if (this.mission_list_sort_new_down_button_flag)
                {
                    this.m_index = 1;
                }
                else if (this.mission_list_sort_rank_up_button_flag)
                {
                    this.m_index = 2;
                }
                else if (this.mission_list_sort_rank_down_button_flag)
                {
                    this.m_index = 3;
                }
                this.mission_list_sort_new_up_button_flag = (this.mission_list_sort_new_down_button_flag = (this.mission_list_sort_rank_up_button_flag = (this.mission_list_sort_rank_down_button_flag = false)));
            }
        }
        if (this.mission_list_sort_close_button_flag)
        {
            this.mission_list_sort_close_button_effect.main(null);
            if (this.mission_list_sort_close_button_effect.isEnd())
            {
                this.mission_list_sort_close_button_effect.reset();
                this.mission_list_sort_close_button_flag = false;
                // Close marks the result cancelled before the return slide starts, so the callback
                // gets (-1, -1).
                this.m_cancel = true;
                this._returnAnimeStartFunc();
            }
        }
        if (this.mission_list_sort_kettei_button_flag)
        {
            this.mission_list_sort_kettei_button_effect.main(null);
            if (this.mission_list_sort_kettei_button_effect.isEnd())
            {
                this.mission_list_sort_kettei_button_effect.reset();
                this.mission_list_sort_kettei_button_flag = false;
                // The choice is narrowed to byte and saved before the return slide. endFunc later
                // passes m_challenge_sort and m_index to the callback.
                LocalSaveData.m_gc_missionSort_ud = (byte)this.m_challenge_sort;
                LocalSaveData.m_gc_missionSort_type = (byte)this.m_index;
                LocalSaveData.save_file();
                this._returnAnimeStartFunc();
            }
        }
    }

    public override string getGuidanceText()
    {
        // Returns fixed guidance text for this panel.
        return "リストの並び順を変更できます。ソート方法を指定してください。";
    }

    public override bool _isInOutAnimetionEnd()
    {
        // The in/out state is the slide animation alone: _inOutAnimetion steps it, and this
        // reports when it has finished.
        return this.mission_list_sort_move.isEnd();
    }

    public override void _inOutAnimetion()
    {
        this.mission_list_sort_move.update();
    }

    public override void _returnAnimeStartFunc()
    {
        // Clearing end makes _isInOutAnimetionEnd report false again, and mode 1 sets how the
        // slide runs on its next pass.
        base._returnAnimeStartFunc();
        this.mission_list_sort_move.end = false;
        this.mission_list_sort_move.mode = 1;
    }
}
