/*
 * Tutorial guide overlay: an operator picture slides in, a list of text pages types out one
 * character at a time, and a full-screen invisible button advances the pages, after which the
 * overlay slides out. main runs a small state machine in m_mode (0 slide-in, 1 text, 2 slide-out,
 * 9 finished), and draw renders from the same fields. Callers therefore call main and draw once
 * per frame and stop both once getEndCheck returns true. The slides are IResAnimetionObject tracks
 * in m_animManager that write their current position into the three TransObject fields, which draw
 * reads as offsets and fade values.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using IRes;

class TutorialNaviObject
{
    /// <summary>
    /// Frames each slide-in and slide-out track takes.
    /// </summary>
    public const int FRAME = 15;
    /// <summary>
    /// Frames per typed character: every sixth frame of mode 1 shows one more character, so a
    /// 12-character page finishes typing after 72 frames.
    /// </summary>
    public const int FONT_SPEED = 6;

    public IResTouchButton m_push;
    public byte m_text_no;
    public List<List<IResFontSystem.IResStringData>> m_text;
    private byte m_mode;
    private int m_wait;
    public bool m_noAlpha;
    /// <summary>
    /// Total character count of each page, summed over its string pieces in init; typing stops at
    /// this count.
    /// </summary>
    private int[] m_strLength;
    private bool m_touch_next;
    private int m_draw_count;
    private int m_frame_count;
    /// <summary>
    /// Per-page flags read in draw; a true entry raises the guide animation and the text by 200
    /// units while that page shows.
    /// </summary>
    private List<bool> m_upperflag;
    private bool m_left;
    private bool m_changepos;

    /// <summary>
    /// Screen position of the operator picture; its x is offset by m_movePos during the slides.
    /// </summary>
    public Vector2 OP_Potion = new Vector2(191.2f, 480f);

    private SpriteAnimeObject m_anim = new SpriteAnimeObject();
    private IResAnimObjManager m_animManager = new IResAnimObjManager();
    /// <summary>
    /// Its x slides from -800 to 0 (or -200 when m_left) on entry and back to -800 on exit, moving
    /// the operator picture.
    /// </summary>
    private TutorialNaviObject.TransObject m_movePos = new TutorialNaviObject.TransObject();
    /// <summary>
    /// Its x runs from 0 to 1 on entry and back on exit, and is used as the guide animation's
    /// alpha.
    /// </summary>
    private TutorialNaviObject.TransObject m_movePos2 = new TutorialNaviObject.TransObject();
    /// <summary>
    /// Its x runs from 0 to 8 and back; scaled by 0.1 it gives the backdrop value 0 to 0.8.
    /// </summary>
    private TutorialNaviObject.TransObject m_movePos3 = new TutorialNaviObject.TransObject();

    /// <summary>
    /// Waits 60 frames before anything runs or draws; m_mode keeps its default 0, so the slide-in
    /// follows.
    /// </summary>
    public TutorialNaviObject(List<List<IResFontSystem.IResStringData>> text, bool left = false, bool changepos = false)
    {
        this.m_wait = 60;
        this.m_text = text;
        this.m_left = left;
        this.m_changepos = changepos;
        this.init();
    }

    /// <summary>
    /// A wait of 0 puts the object straight into mode 9, so getEndCheck is true at once and callers
    /// skip it. Any other wait starts the slide-in after that many frames.
    /// </summary>
    public TutorialNaviObject(int wait, List<List<IResFontSystem.IResStringData>> text, bool left = false, bool changepos = false)
    {
        this.m_wait = wait;
        if (wait == 0)
        {
            this.m_mode = 9;
        }
        else
        {
            this.m_mode = 0;
        }
        this.m_left = left;
        this.m_text = text;
        this.m_changepos = changepos;
        this.init();
    }

    /// <summary>
    /// Sets no wait, so the slide-in starts on the first main call; upper supplies the per-page
    /// raise flags.
    /// </summary>
    public TutorialNaviObject(List<List<IResFontSystem.IResStringData>> text, List<bool> upper, bool left = false, bool changepos = false)
    {
        this.m_text = text;
        this.m_left = left;
        this.m_upperflag = upper;
        this.m_changepos = changepos;
        this.init();
    }

    /// <summary>
    /// Shared set-up for all constructors. It needs m_text and m_left assigned first, because it
    /// sizes m_strLength from m_text and picks the slide-in start from m_left.
    /// </summary>
    private void init()
    {
        // The button covers the whole 720x480 screen with no texture or label, so a touch anywhere
        // counts.
        this.m_push = new IResTouchButton();
        this.m_push.Text = string.Empty;
        this.m_push.Width = 720f;
        this.m_push.Height = 480f;
        this.m_push.EnableTexture = false;
        this.m_push.Pos = new Vector3(this.m_push.Width / 2f, this.m_push.Height / 2f, -10f);
        this.m_push.ImageColor = new Color(0f, 0f, 0f, 1f);
        this.m_text_no = 0;

        // Queues the three slide-in tracks; mode 0 in main plays them until all have ended.
        if (this.m_left)
        {
            this.setAnimetionObject_pos(this.m_movePos, -800f, 0f, 0f, FRAME, -200f, 0f, 0f);
        }
        else
        {
            this.setAnimetionObject_pos(this.m_movePos, -800f, 0f, 0f, FRAME, 0f, 0f, 0f);
        }
        this.setAnimetionObject_pos(this.m_movePos2, 0f, 0f, 0f, FRAME, 1f, 0f, 0f);
        this.setAnimetionObject_pos(this.m_movePos3, 0f, 0f, 0f, FRAME, 8f, 0f, 0f);

        this.m_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/main2.bytes");
        this.m_anim.ChangeSeq(74);

        this.m_strLength = new int[this.m_text.Count];
        for (int i = 0; i < this.m_text.Count; i++)
        {
            this.m_strLength[i] = 0;
            for (int j = 0; j < this.m_text[i].Count; j++)
            {
                this.m_strLength[i] += this.m_text[i][j].str.Length;
            }
        }
    }

    public void main(IResInput input)
    {
        // While the wait counts down nothing else updates, and draw returns early, so the overlay
        // stays hidden.
        if (this.m_wait >= 1)
        {
            this.m_wait--;
            if (this.m_wait <= 0)
            {
                this.m_wait = 0;
            }
            return;
        }

        // Modes 0 and 2 only play the slide tracks. When all have ended, mode 0 moves on to typing
        // (1) and mode 2 to finished (9).
        if (this.m_mode == 0 || this.m_mode == 2)
        {
            this.m_animManager.update();
            if (this.m_animManager.isAllEnd())
            {
                this.m_mode = (this.m_mode == 0) ? (byte)1 : (byte)9;
            }
            return;
        }

        if (!this.m_touch_next)
        {
            this.m_frame_count++;
            // A touch while text is typing shows the whole text at once. isTouchUp clears the
            // button's hit, so the check below does not take the same touch.
            if (this.m_push.isTouchUp(input))
            {
                this.m_draw_count = this.m_strLength[this.m_text_no];
                this.m_touch_next = true;
            }
            else if (this.m_frame_count >= FONT_SPEED)
            {
                this.m_frame_count = 0;
                this.m_draw_count++;
                if (this.m_draw_count >= this.m_strLength[this.m_text_no])
                {
                    this.m_touch_next = true;
                }
            }
        }

        // A touch advances once the text has fully typed out.
        if (this.m_push.isTouchUp(input))
        {
            this.m_text_no++;
            this.m_draw_count = 0;
            this.m_frame_count = 0;
            this.m_touch_next = false;
            // Past the last page the index is held at m_text.Count, so draw shows no text, and the
            // reverse tracks are queued for mode 2.
            if (this.m_text_no >= this.m_text.Count)
            {
                this.m_text_no = (byte)this.m_text.Count;
                this.m_mode = 2;
                if (this.m_left)
                {
                    this.setAnimetionObject_pos(this.m_movePos, -200f, 0f, 0f, FRAME, -800f, 0f, 0f);
                }
                else
                {
                    this.setAnimetionObject_pos(this.m_movePos, 0f, 0f, 0f, FRAME, -800f, 0f, 0f);
                }
                this.setAnimetionObject_pos(this.m_movePos2, 1f, 0f, 0f, FRAME, 0f, 0f, 0f);
                this.setAnimetionObject_pos(this.m_movePos3, 8f, 0f, 0f, FRAME, 0f, 0f, 0f);
            }
        }
    }

    public void draw()
    {
        if (this.m_wait != 0)
        {
            return;
        }

        // Flushes the buffered sprites and clears depth across the screen at 500, so the overlay
        // is not hidden behind earlier scene drawing.
        IRes2DManager.sendBuffer();
        IRes2DManager.clearDepth(0f, 0f, 720f, 480f, 500f);

        if (!this.m_noAlpha)
        {
            // Full-screen backdrop whose value ramps with m_movePos3 (0 to 0.8); m_noAlpha leaves
            // it out.
            IRes2DManager.drawSprite(string.Empty, 0f, 0f, 720f, 480f, 0f, IRes.Math.Matrix44.createTranslate(0f, 0f, -10f), 0f, 0f, 0f, this.m_movePos3.m_pos.x * 0.1f, 0f, 0f, 1f, 1f);
        }

        IRes2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH + "menu/operator/ope_001.png", 0f, -272f, 256f, 0f, -10f, IRes.Math.Matrix44.createScale(1.35f, 1.35f, 1f) * IRes.Math.Matrix44.createTranslate(this.OP_Potion.x + this.m_movePos.m_pos.x, this.OP_Potion.y, 0f), 0.5f, 0.5f, 0.5f, 1f, 0f, 0f, 1f, 1f);

        // The button is put back at the screen centre each frame before it draws.
        this.m_push.Pos = new Vector3(this.m_push.Width / 2f, this.m_push.Height / 2f, -10f);
        this.m_push.draw();

        // Without m_changepos the animation returns to the origin every frame, undoing
        // setMainPostion.
        if (!this.m_changepos)
        {
            this.m_anim.m_pos.Set(0f, 0f, -10f);
        }

        // Upper flags take over the animation position from setMainPostion, and are indexed by
        // m_text_no while it is within the flag list.
        if (this.m_upperflag != null && this.m_text_no < this.m_upperflag.Count)
        {
            if (this.m_upperflag[this.m_text_no])
            {
                this.m_anim.m_pos.Set(0f, -200f, -10f);
            }
            else
            {
                this.m_anim.m_pos.Set(0f, 0f, -10f);
            }
        }

        this.m_anim.color.set(1f, 1f, 1f, this.m_movePos2.m_pos.x);
        this.m_anim.Update();
        this.m_anim.Draw();

        // drawText shows only the first m_draw_count characters of the page. The text y follows
        // the animation's y, so a raised page (-200) draws at y 70 instead of 270.
        if (this.m_text.Count > this.m_text_no)
        {
            IRes2DManager.drawText(this.m_draw_count, 95f, 270f + this.m_anim.m_pos.y, -10f, TextAnchor.UpperLeft, this.m_text[this.m_text_no].ToArray());
        }
    }

    public byte getTextNoNow()
    {
        return this.m_text_no;
    }

    public bool getEndCheck()
    {
        if (this.m_mode == 9)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// The position only lasts if m_changepos was set, because draw otherwise resets it; an upper
    /// flag for the current page overrides it either way.
    /// </summary>
    public void setMainPostion(Vector3 pos)
    {
        this.m_anim.m_pos.Set(pos.x, pos.y, pos.z);
    }

    /// <summary>
    /// Adds one non-looping track that starts at (px, py, pz) and has a single key at frame with
    /// (ex, ey, ez). The track is linked to obj, so each update writes its position there, and
    /// linkUpdate then applies it.
    /// </summary>
    private void setAnimetionObject_pos(TutorialNaviObject.TransObject obj, float px, float py, float pz, int frame, float ex, float ey, float ez)
    {
        IResAnimetionObject animObject = new IResAnimetionObject(new IRes.Math.Vector4(px, py, pz, 1f), new IRes.Math.Vector4(0f, 0f, 0f, 0f), new IRes.Math.Vector4(1f, 1f, 1f, 1f), new IRes.Math.Vector4(0.5f, 0.5f, 0.5f, 1f));
        animObject.addTransAnim(new IResAnimetionObject.KeyState(frame, new IRes.Math.Vector4(ex, ey, ez, 0f)));
        animObject.m_linkObject = obj;
        animObject.isLoop = false;
        this.m_animManager.addObject(new IResAnimObjManager.ListObject(animObject, true));
        this.m_animManager.linkUpdate();
    }

    /// <summary>
    /// Receives position updates from a linked track; updateAnim copies the track's vector 0 into
    /// m_pos.
    /// </summary>
    private class TransObject : IResAnimetionObject.IResAnimObjLinkInterface
    {
        public IRes.Math.Vector3 m_pos = default(IRes.Math.Vector3);

        public TransObject()
        {
        }

        public void updateAnim(IResAnimetionObject obj)
        {
            this.m_pos = obj.getIResVector3(0);
        }
    }
}
