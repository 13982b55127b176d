/*
 * Plays a queue of logo animations one at a time, then switches to a VersionUpScene. LogoScene
 * keeps the queue in m_logos and only runs, draws and initialises its head entry; when that entry
 * reports isEnd, it is dropped and the next one is initialised. Each LogoObjectBase steps a
 * frame-counted state machine (fade in, hold, fade out, done) in main and exposes the current
 * opacity in alpha.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

internal class LogoScene : MenuScene.MenuSubScene
{
    private MenuScene m_manager;
    private Texture frame_tex;
    /// <summary>
    /// Queue of logos to show; index 0 is the active one, and each entry is removed once it
    /// finishes.
    /// </summary>
    private List<LogoObjectBase> m_logos = new List<LogoObjectBase>();

    public LogoScene(MenuScene manager)
    {
        this.m_manager = manager;
    }

    public override bool isDrawGuide()
    {
        return false;
    }

    public override void init()
    {
        IRes2DManager.loadTextureResouce("Image/dummeyFrame");
        this.frame_tex = IRes2DManager.getTexture("Image/dummeyFrame");
        this.m_logos.Add(new GARRIREXLogo());
        if (this.m_logos.Count > 0)
        {
            this.m_logos[0].init();
        }
        IResSceneManager.frameDraw = false;
    }

    public override void main(IResInput input)
    {
        // Reached only after the last logo was removed on an earlier call; the scene then switches
        // to VersionUpScene through clearAddScene.
        if (this.m_logos.Count == 0)
        {
            this.m_manager.clearAddScene(new MenuScene.MenuSubScene[]
            {
                new VersionUpScene(this.m_manager)
            });
            return;
        }
        this.m_logos[0].main(input);
        if (this.m_logos[0].isEnd())
        {
            // A finished logo is removed at once, so the empty-queue check above fires on the
            // following call, not this one.
            this.m_logos.RemoveAt(0);
            if (this.m_logos.Count > 0)
            {
                this.m_logos[0].init();
                // While touch 0 is active, the newly started logo is also stepped this frame with
                // the same input, so a skip gesture can carry into its first step.
                if (input.isTouch(0))
                {
                    this.m_logos[0].main(input);
                }
            }
        }
    }

    public override void draw()
    {
        if (this.m_logos.Count > 0)
        {
            this.m_logos[0].draw();
        }
    }

    public override void onGui()
    {
    }

    /// <summary>
    /// Base for a single logo: subclasses supply the texture path, timings and skip flags through
    /// setingState, and m_mode moves from 0 (fade in) to 1 (hold) to 2 (fade out) to 3 (done).
    /// </summary>
    public class LogoObjectBase
    {
        protected string m_path = string.Empty;
        protected int m_fade_in_time;
        protected int m_fade_out_time;
        protected int m_draw_time;
        protected bool m_fade_in_skip = true;
        protected bool m_fade_out_skip = true;
        protected bool m_draw_skip = true;
        protected int m_mode;
        protected int m_time;
        public float alpha;

        public LogoObjectBase()
        {
        }

        /// <summary>
        /// Each skip flag decides whether a touch release cuts its phase short; init loads m_path,
        /// so this must run before init.
        /// </summary>
        protected void setingState(string texture_path, int in_time, int draw_time, int out_time, bool in_skip, bool draw_skip, bool out_skip)
        {
            this.m_path = texture_path;
            this.m_fade_in_time = in_time;
            this.m_draw_time = draw_time;
            this.m_fade_out_time = out_time;
            this.m_fade_in_skip = in_skip;
            this.m_fade_out_skip = out_skip;
            this.m_draw_skip = draw_skip;
        }

        public virtual void init()
        {
            this.m_mode = 0;
            this.m_time = 0;
            DateTime utcNow = DateTime.UtcNow;
            // Each time a logo starts, the current UTC time is stored in LocalSaveData as Unix
            // time text.
            LocalSaveData.logoSceneTime = LocalSaveData.GetUnixTime(utcNow).ToString();
            if (!TitleSceneManager_V3.GoToVer2Home)
            {
                IResSceneManager.m_soundManager.stopBGM();
            }
            IResTextureManager.loadResouce(this.m_path);
        }

        public virtual void main(IResInput input)
        {
            switch (this.m_mode)
            {
                case 0:
                    // A touch release pushes m_time past the limit, so the check below fails and
                    // the logo enters the hold phase in this same frame at full opacity.
                    if (this.m_fade_in_skip && input.m_state == IResInput.InputTouchState.INPUT_STATE_UP)
                    {
                        this.m_time = this.m_fade_in_time + 1;
                    }
                    if (this.m_time <= this.m_fade_in_time)
                    {
                        this.m_time++;
                        // Example: with m_fade_in_time 30, alpha goes 1/30, 2/30 and reaches 1
                        // when m_time hits 30; one more clamped step follows before the switch to
                        // mode 1.
                        this.alpha = IRes.Math.Common.CLAMP(1f, 0f, (float)this.m_time / (float)this.m_fade_in_time);
                        return;
                    }
                    this.m_mode = 1;
                    this.alpha = 1f;
                    this.m_time = 0;
                    return;
                case 1:
                    // Skipping during the hold jumps straight to the done state with alpha 0,
                    // bypassing the fade-out entirely.
                    if (this.m_draw_skip && input.m_state == IResInput.InputTouchState.INPUT_STATE_UP)
                    {
                        this.m_time = this.m_draw_time + 1;
                        this.m_mode = 3;
                        this.alpha = 0f;
                        return;
                    }
                    if (this.m_time <= this.m_draw_time)
                    {
                        this.m_time++;
                        return;
                    }
                    this.m_mode = 2;
                    this.alpha = 1f;
                    this.m_time = 0;
                    return;
                case 2:
                    if (this.m_fade_out_skip && input.m_state == IResInput.InputTouchState.INPUT_STATE_UP)
                    {
                        this.m_time = this.m_fade_out_time + 1;
                    }
                    if (this.m_time <= this.m_fade_out_time)
                    {
                        this.m_time++;
                        this.alpha = IRes.Math.Common.CLAMP(1f, 0f, 1f - (float)this.m_time / (float)this.m_fade_out_time);
                        return;
                    }
                    this.m_mode = 3;
                    this.alpha = 0f;
                    this.m_time = 0;
                    return;
                case 3:
                    return;
                default:
                    return;
            }
        }

        public virtual void draw()
        {
        }

        public virtual bool isEnd()
        {
            return this.m_mode == 3;
        }
    }
}
