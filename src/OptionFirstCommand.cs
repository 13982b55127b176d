/*
 * Shows a popup of five buttons for picking the initial command mode, a value from 0 to 4 kept in
 * the static command_mode. _init gives the button of the current mode animation sequence mode+8,
 * parents every piece under FirstCommand and starts a slide-in. Each frame _main advances the
 * animations and turns touch releases into flags. _isNormalAnime reports whether any flag is set.
 * _updateNomralAnime turns a set flag into a new mode, starts the return animation and replaces
 * the last button in OptionWinObject.ButtonObj. endFunc finally hands index to the setup callback.
 */
using System;
using System.Collections.Generic;
using IRes;
using IRes.Math;
using UnityEngine;
using static IResFontSystem;
using Vector3 = IRes.Math.Vector3;
using Vector2 = UnityEngine.Vector2;

public class OptionFirstCommand : GGeneObjectInterface
{
    /// <summary>
    /// Members take the values 0 through 4, the same range that _updateNomralAnime assigns to
    /// command_mode for buttons 01 through 05.
    /// </summary>
    private enum COMMAND_MODE : short
    {
        Manual,
        Advance,
        Sankai,
        Koutai,
        Stop
    }

    /// <summary>
    /// Root of the whole popup tree. af_anime moves only this object, and every other piece follows
    /// it through the root links set in _init.
    /// </summary>
    public IRes_Object FirstCommand = new IRes_Object(new Vector3(0f, 0f, 0f), new Vector3(1f, 1f, 1f), 0f);
    public IRes_AnimeObject af_base = new IRes_AnimeObject(new Vector3(0f, 0f, 0f), new Vector3(1f, 1f, 1f), 0f, "menu/data/anim/hensei2.bytes", new Color(1f, 1f, 1f, 1f), 30, 1f, true);
    public IRes_AnimeObject af_title = new IRes_AnimeObject(new Vector3(165, 85f, 0f), new Vector3(1f, 1f, 1f), 0f, "menu/data/anim/hensei2.bytes", new Color(1f, 1f, 1f, 1f), 81, 1f, true);
    /// <summary>
    /// By default the buttons use control2 sequences 0 to 4 and sit on a five-point layout: 01 and
    /// 02 at y=130, 04 and 05 at y=240, and 03 between them at (305, 190). _init repeats these
    /// positions when it rebuilds one button with sequence mode+8.
    /// </summary>
    public IRes_AnimeObject af_button_01 = new IRes_AnimeObject(new Vector3(435f, 130, 0f), new Vector3(1f, 1f, 1f), 0f, "menu/data/anim/control2.bytes", new Color(1f, 1f, 1f, 1f), 0, 1f, true);
    public IRes_AnimeObject af_button_02 = new IRes_AnimeObject(new Vector3(175f, 130f, 0f), new Vector3(1f, 1f, 1f), 0f, "menu/data/anim/control2.bytes", new Color(1f, 1f, 1f, 1f), 1, 1f, true);
    public IRes_AnimeObject af_button_03 = new IRes_AnimeObject(new Vector3(305f, 190f, 0f), new Vector3(1f, 1f, 1f), 0f, "menu/data/anim/control2.bytes", new Color(1f, 1f, 1f, 1f), 2, 1f, true);
    public IRes_AnimeObject af_button_04 = new IRes_AnimeObject(new Vector3(175f, 240f, 0f), new Vector3(1f, 1f, 1f), 0f, "menu/data/anim/control2.bytes", new Color(1f, 1f, 1f, 1f), 3, 1f, true);
    public IRes_AnimeObject af_button_05 = new IRes_AnimeObject(new Vector3(435f, 240f, 0f), new Vector3(1f, 1f, 1f), 0f, "menu/data/anim/control2.bytes", new Color(1f, 1f, 1f, 1f), 4, 1f, true);
    /// <summary>
    /// All five touch areas share the same six-point outline and size with their own position at
    /// zero, so where each one lands depends only on the button _init assigns as its root.
    /// </summary>
    public IRes_UnityTouchState af_button_01_touch = new IRes_UnityTouchState(new Vector3(0f, 0f, 0f), new Vector3(1f, 1f, 1f), 0f, new Vector2(100f, 30f), -1, new Vector2[] { new Vector2(70f, 0f), new Vector2(130f, 0f), new Vector2(140f, 20f), new Vector2(130f, 100f), new Vector2(10f, 40f), new Vector2(0f, 20f) });
    public IRes_UnityTouchState af_button_02_touch = new IRes_UnityTouchState(new Vector3(0f, 0f, 0f), new Vector3(1f, 1f, 1f), 0f, new Vector2(100f, 30f), -1, new Vector2[] { new Vector2(70f, 0f), new Vector2(130f, 0f), new Vector2(140f, 20f), new Vector2(130f, 100f), new Vector2(10f, 40f), new Vector2(0f, 20f) });
    public IRes_UnityTouchState af_button_03_touch = new IRes_UnityTouchState(new Vector3(0f, 0f, 0f), new Vector3(1f, 1f, 1f), 0f, new Vector2(100f, 30f), -1, new Vector2[] { new Vector2(70f, 0f), new Vector2(130f, 0f), new Vector2(140f, 20f), new Vector2(130f, 100f), new Vector2(10f, 40f), new Vector2(0f, 20f) });
    public IRes_UnityTouchState af_button_04_touch = new IRes_UnityTouchState(new Vector3(0f, 0f, 0f), new Vector3(1f, 1f, 1f), 0f, new Vector2(100f, 30f), -1, new Vector2[] { new Vector2(70f, 0f), new Vector2(130f, 0f), new Vector2(140f, 20f), new Vector2(130f, 100f), new Vector2(10f, 40f), new Vector2(0f, 20f) });
    public IRes_UnityTouchState af_button_05_touch = new IRes_UnityTouchState(new Vector3(0f, 0f, 0f), new Vector3(1f, 1f, 1f), 0f, new Vector2(100f, 30f), -1, new Vector2[] { new Vector2(70f, 0f), new Vector2(130f, 0f), new Vector2(140f, 20f), new Vector2(130f, 100f), new Vector2(10f, 40f), new Vector2(0f, 20f) });
    private List<GGenePopObject.PopupButton> ButtonObj;
    public IRes_TransAnimeObject af_anime;
    /// <summary>
    /// Set by _main when a touch is released and cleared by _updateNomralAnime. Several flags can
    /// be set in the same frame.
    /// </summary>
    public bool af_button_01_flag;
    public bool af_button_02_flag;
    public bool af_button_03_flag;
    public bool af_button_04_flag;
    public bool af_button_05_flag;
    /// <summary>
    /// Static, so it is read from LocalSaveData once when the type is initialized and is then
    /// shared by every instance. A popup opened later starts from the value chosen in an earlier
    /// one.
    /// </summary>
    public static short command_mode = LocalSaveData.first_command;
    protected OptionFirstCommand.setup callback;
    protected string endtext = string.Empty;
    /// <summary>
    /// Stays at -1 unless it is changed elsewhere. endFunc passes it to the callback and shows the
    /// end text only when it differs from -1.
    /// </summary>
    protected int index = -1;
    public OptionFirstCommand(OptionFirstCommand.setup s)
    {
        this.callback = s;
    }
    public override void endFunc()
    {
        // With no callback, neither the callback call nor the caution popup happens.
        if (this.callback != null)
        {
            this.callback(this.index);
            if (this.index != -1)
            {
                // Builds a one-line message from endtext at scale 1 in white.
                CautionObjectOk.createAddObject(null, new IResStringData[1]{ IResStringData.createObject(this.endtext, 1f, Color.white) });
            }
        }
    }
    public override void _init()
    {
        // Only the button that matches the current mode is rebuilt, at its usual position but with
        // sequence mode+8. For example, mode 2 rebuilds af_button_03 with sequence 10. A mode
        // outside 0 to 4 leaves all five buttons on their defaults.
        if (OptionFirstCommand.command_mode == 0)
        {
            this.af_button_01 = new IRes_AnimeObject(new Vector3(435f, 130f, 0f), new Vector3(1f, 1f, 1f), 0f, "menu/data/anim/control2.bytes", new Color(1f, 1f, 1f, 1f), OptionFirstCommand.command_mode + 8, 1f, true);
        }
        else if (OptionFirstCommand.command_mode == 1)
        {
            this.af_button_02 = new IRes_AnimeObject(new Vector3(175f, 130f, 0f), new Vector3(1f, 1f, 1f), 0f, "menu/data/anim/control2.bytes", new Color(1f, 1f, 1f, 1f), OptionFirstCommand.command_mode + 8, 1f, true);
        }
        else if (OptionFirstCommand.command_mode == 2)
        {
            this.af_button_03 = new IRes_AnimeObject(new Vector3(305f, 190f, 0f), new Vector3(1f, 1f, 1f), 0f, "menu/data/anim/control2.bytes", new Color(1f, 1f, 1f, 1f), OptionFirstCommand.command_mode + 8, 1f, true);
        }
        else if (OptionFirstCommand.command_mode == 3)
        {
            this.af_button_04 = new IRes_AnimeObject(new Vector3(175f, 240f, 0f), new Vector3(1f, 1f, 1f), 0f, "menu/data/anim/control2.bytes", new Color(1f, 1f, 1f, 1f), OptionFirstCommand.command_mode + 8, 1f, true);
        }
        else if (OptionFirstCommand.command_mode == 4)
        {
            this.af_button_05 = new IRes_AnimeObject(new Vector3(435f, 240f, 0f), new Vector3(1f, 1f, 1f), 0f, "menu/data/anim/control2.bytes", new Color(1f, 1f, 1f, 1f), OptionFirstCommand.command_mode + 8, 1f, true);
        }
        // Roots must be assigned after the rebuild above, because the rebuilt button is a new
        // object that would otherwise have no parent.
        this.af_base.root = this.FirstCommand;
        this.af_button_03.root = this.af_base;
        this.af_button_05.root = this.af_base;
        this.af_button_04.root = this.af_base;
        this.af_title.root = this.af_base;
        this.af_button_01.root = this.af_base;
        this.af_button_02.root = this.af_base;
        this.af_button_02_touch.root = this.af_button_02;
        this.af_button_01_touch.root = this.af_button_01;
        this.af_button_05_touch.root = this.af_button_05;
        this.af_button_04_touch.root = this.af_button_04;
        this.af_button_03_touch.root = this.af_button_03;
        IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(1), 0);
        // FirstCommand is offset by x=720 at key 0 and reaches the origin at key 20, so the whole
        // tree slides in horizontally at GameParameter.move_speed.
        this.af_anime = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal, GameParameter.move_speed, this.FirstCommand, 0, new float[2]
        {
            0f,
            20f
        }, new UnityEngine.Vector3[2]
        {
            new UnityEngine.Vector3(720f, 0f, 0f),
            new UnityEngine.Vector3(0f, 0f, 0f)
        });
    }
    public override bool _isNormalAnime()
    {
        bool b = true;
        // == binds tighter than ||, so the comparison applies only to the fifth flag. Because b is
        // true, the result is still true exactly when any of the five flags is set.
        return this.af_button_01_flag || this.af_button_02_flag || this.af_button_03_flag || this.af_button_04_flag || this.af_button_05_flag == b;
    }
    public override void _main(IResInput input)
    {
        // Every animation is advanced before touches are checked, so the buttons keep animating
        // while input is read.
        this.af_base.main(null);
        this.af_title.main(null);
        this.af_button_01.main(null);
        this.af_button_02.main(null);
        this.af_button_03.main(null);
        this.af_button_05.main(null);
        this.af_button_04.main(null);
        // Touch areas are tested independently, with no else between them. Two releases in one
        // frame set two flags, and each plays sound effect 4.
        if (this.af_button_01_touch.isTouchUp(input))
        {
            this.af_button_01_flag = true;
            IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
        }
        if (this.af_button_02_touch.isTouchUp(input))
        {
            this.af_button_02_flag = true;
            IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
        }
        if (this.af_button_03_touch.isTouchUp(input))
        {
            this.af_button_03_flag = true;
            IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
        }
        if (this.af_button_04_touch.isTouchUp(input))
        {
            this.af_button_04_flag = true;
            IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
        }
        if (this.af_button_05_touch.isTouchUp(input))
        {
            this.af_button_05_flag = true;
            IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
        }
    }
    public override void _draw()
    {
        this.af_base.draw();
        this.af_title.draw();
        this.af_button_01.draw();
        this.af_button_02.draw();
        this.af_button_03.draw();
        this.af_button_04.draw();
        this.af_button_05.draw();
    }
    public override void _updateNomralAnime()
    {
        // Flags are handled in order, so if several are set, each one restarts the return
        // animation and the highest-numbered button decides the final mode. For example, flags 02
        // and 04 together end with mode 3.
        if (this.af_button_01_flag)
        {
            this.af_button_01_flag = false;
            this._returnAnimeStartFunc();
            OptionFirstCommand.command_mode = 0;
        }
        if (this.af_button_02_flag)
        {
            this.af_button_02_flag = false;
            this._returnAnimeStartFunc();
            OptionFirstCommand.command_mode = 1;
        }
        if (this.af_button_03_flag)
        {
            this.af_button_03_flag = false;
            this._returnAnimeStartFunc();
            OptionFirstCommand.command_mode = 2;
        }
        if (this.af_button_04_flag)
        {
            this.af_button_04_flag = false;
            this._returnAnimeStartFunc();
            OptionFirstCommand.command_mode = 3;
        }
        if (this.af_button_05_flag)
        {
            this.af_button_05_flag = false;
            this._returnAnimeStartFunc();
            OptionFirstCommand.command_mode = 4;
        }
        // The last entry of OptionWinObject.ButtonObj is replaced with a button for the current
        // mode, such as sequence 11 for mode 3. RemoveAt throws on an empty list, so the list must
        // already hold at least one entry.
        OptionWinObject.ButtonObj.RemoveAt(OptionWinObject.ButtonObj.Count - 1);
        OptionWinObject.ButtonObj.Add(this.create_PopButton(new UnityEngine.Vector3(398f, 918f, 0f), OptionFirstCommand.command_mode + 8));
    }
    public override void _returnAnimeStartFunc()
    {
        // After the base call, af_anime has its end flag cleared and is put into mode 1, so the
        // transition is active again.
        base._returnAnimeStartFunc();
        this.af_anime.end = false;
        this.af_anime.mode = 1;
    }
    private GGenePopObject.PopupButton create_PopButton(UnityEngine.Vector3 pos, int type)
    {
        // Builds a standalone button from the control2 animation, showing sequence type at 70%
        // scale.
        SpriteAnimeObject spriteAnimeObject = new SpriteAnimeObject();
        spriteAnimeObject.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/control2.bytes");
        spriteAnimeObject.ChangeSeq((short)type);
        spriteAnimeObject.m_scale = new UnityEngine.Vector3(0.7f, 0.7f, 1f);
        GGenePopObject.PopupButton popupButton = new GGenePopObject.PopupButton();
        popupButton.button.setSpriteAnime(spriteAnimeObject, 0f, 0f, false, false);
        // Touch size is fixed at 120 by 105 and does not follow the 0.7 sprite scale.
        popupButton.button.Width = 120f;
        popupButton.button.Height = 105f;
        popupButton.button.m_touchSe = 4;
        popupButton.button.Pos = pos;
        // Using the same index for the touched and untouched states means the button looks the
        // same whether or not it is pressed.
        popupButton.button.noTouchIndex = popupButton.button.onTouchIndex = (short)type;
        popupButton.isInForm = true;
        return popupButton;
    }
    /// <summary>
    /// Returns a fixed Japanese prompt that does not change with command_mode.
    /// </summary>
    public override string getGuidanceText()
    {
        return "初期コマンドを選んでください。";
    }
    /// <summary>
    /// Receives index from endFunc.
    /// </summary>
    public delegate void setup(int id);
}
