/*
 * Runs the battle mission briefing panel as an event object: createObject builds it from win, lose
 * and trigger text, and exec and draw are then called each frame. Two keyframed transitions slide
 * the panel body and its buttons in from opposite sides, and modes 1 on those transitions play
 * them again to take the panel away. A release after a touch, or exec_MultiBattle, starts endMode;
 * after that isEnd reports true once the body transition finishes. When a skill viewer is set, the
 * second button hands the screen to it through changeMode and changeModeEnd, and the first button
 * closes whichever view is active.
 */
using UnityEngine;
using IRes;
using IRes.Math;
using System;
using Vector3 = UnityEngine.Vector3;

public class BattleInformationV3 : EventManager.EventObjectInterface
{
    /// <summary>
    /// Compared against m_mode, not used as a speed: 10 is the mode reset() assigns, and exec
    /// accepts button presses only in that mode.
    /// </summary>
    private const int SPEED = 10;
    public IRes_TransAnimeObject move_base_anim;
    public IRes_TransAnimeObject move_button_anim;
    /// <summary>
    /// Non-null while a button's press animation plays; draw advances it, and exec blocks all other
    /// input until it reports its end.
    /// </summary>
    SpriteAnimeObject m_push_anim = null;
    IResTouchButton m_botton_1;
    IResTouchButton m_botton_2;

    SkillConbiObject2 m_skillConbiObj = null;

    /// <summary>
    /// m_hasBreak is false only when the trigger text is exactly "なし"; m_breakTime stays 0 if the
    /// trigger has no second comma field or that field fails to parse.
    /// </summary>
    bool m_hasBreak;
    int m_breakTime;
    /// <summary>
    /// Set only by reset(), so the break gauge stays hidden on a fresh panel until reset() has run.
    /// </summary>
    bool m_waitMode;
    /// <summary>
    /// Two digit characters of the remaining break time, filled by reset() and drawn one sprite per
    /// character.
    /// </summary>
    char[] m_array;

    SpriteAnimeObject m_anim = new SpriteAnimeObject();
    SpriteAnimeObject m_anim_breakTime = new SpriteAnimeObject();

    SpriteAnimeObject m_touch = new SpriteAnimeObject();

    public IRes_AnimeObject move_base = new IRes_AnimeObject(new IRes.Math.Vector3(0, 0, 0), new IRes.Math.Vector3(1, 1, 1), 0, string.Empty, new Color(1, 1, 1, 1), 0, 1, true);
    public IRes_AnimeObject move_button = new IRes_AnimeObject(new IRes.Math.Vector3(0, 0, 0), new IRes.Math.Vector3(1, 1, 1), 0, string.Empty, new Color(1, 1, 1, 1), 0, 1, true);

    string m_win = string.Empty;
    string m_lose = string.Empty;
    string m_trigger = string.Empty;
    /// <summary>
    /// Phase of the touch hint pulse; exec steps it from -1 toward 1 and wraps it back to -1.
    /// </summary>
    float m_color = -1;
    /// <summary>
    /// Set by any touch in exec; a release only dismisses the panel if this is already set, so a
    /// release without a touch seen here is ignored.
    /// </summary>
    bool m_touchFlag;
    bool m_anim_end = false;
    float m_anim_offset;
    /// <summary>
    /// When set, the break gauge is not drawn even if a break trigger exists.
    /// </summary>
    bool m_isGBreak;
    public void setGBkreak(bool flag)
    {
        m_isGBreak = flag;
    }
    byte m_anim_move = 0;
    /// <summary>
    /// 0 waits for the dismissing touch, 1 means dismissal has begun, and reset() turns any value
    /// above 0 into 10; both buttons need a value above 1.
    /// </summary>
    int m_mode = 0;
    /// <summary>
    /// Records which button was pressed (0 for m_botton_1, 1 for m_botton_2) so the action runs
    /// only after the press animation ends.
    /// </summary>
    int m_button_mode = 0;
    /// <summary>
    /// m_end_mode stops input handling in exec and is the flag isEnd waits on; m_change_mode marks
    /// a slide-out that hands over to the skill viewer.
    /// </summary>
    bool m_end_mode;
    bool m_change_mode;

    /// <summary>
    /// draw reads mission_text[0] to [2] from this, so it must be set with get_command_obj before
    /// the first draw.
    /// </summary>
    public Command_mission com_mis;
    public void get_command_obj(Command_mission cmis)
    {
        com_mis = cmis;
    }
    public static BattleInformationV3 createObject(string win, string lose, string trigger, Vector3 viewOfs = default(Vector3))
    {
        BattleInformationV3 infor_obj = new BattleInformationV3();
        infor_obj.load();

        infor_obj.m_win = win;
        infor_obj.m_lose = lose;
        infor_obj.m_hasBreak = trigger != "なし";
        // For example "X,30" gives trigger "X" and break time 30; a trigger without a comma leaves
        // the break time at 0.
        var tmp = trigger.Split(',');
        infor_obj.m_trigger = tmp[0];
        if (tmp.Length > 1)
        {
            try
            {
                infor_obj.m_breakTime = int.Parse(tmp[1]);
            }
            catch (Exception ex)
            {
                ZenleVo.PsUtility.PrintStackTrace(ex);
            }
        }

        infor_obj.m_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/jouken2.bytes");

        infor_obj.m_anim.m_pos.Set(100, 100, -20);
        infor_obj.m_anim.ChangeSeq(0);
        infor_obj.m_anim.Update();

        infor_obj.m_anim_breakTime.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/jouken2.bytes");
        infor_obj.m_anim_breakTime.m_pos.Set(100, 100, -20);
        infor_obj.m_anim_breakTime.ChangeSeq(3);
        infor_obj.m_anim_breakTime.Update();

        infor_obj.m_touch.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/touch.bytes");
        infor_obj.m_touch.m_scale.Set(2, 2, 1);
        infor_obj.m_touch.m_pos.Set(200, 380, 0);
        infor_obj.m_touch.ChangeSeq(0);
        infor_obj.m_touch.Update();

        infor_obj.m_anim_end = false;
        infor_obj.m_anim_offset = -720;
        infor_obj.m_anim_move = 0;

        // The slide starts 1.5 screen widths away, matching the start keyframe below.
        infor_obj.m_anim_offset = -BattleInformationV3.v3_anim_offset;

        float ofsX = viewOfs.x;
        // Keyframes 0 and 30 move the body from -v3_anim_offset to 0 on x; the immediate update
        // places it at its start before the first draw.
        infor_obj.move_base_anim = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal, 1.0f, infor_obj.move_base, 0,
                                                            new float[2] { 0, 30 },
                                                            new Vector3[2] { new Vector3(-BattleInformationV3.v3_anim_offset, 0, 0), new Vector3(0, 0, 0) }
                                                            );
        infor_obj.move_base_anim.update();

        // The buttons enter from the opposite side and stop at the view offset x instead of at 0.
        infor_obj.move_button_anim = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal, 1.0f, infor_obj.move_button, 0,
                                                                new float[2] { 0 , 30 },
                                                                new Vector3[2] { new Vector3(BattleInformationV3.v3_anim_offset + ofsX, 0, 0), new Vector3(ofsX, 0, 0) }
                                                                );
        infor_obj.move_button_anim.update();

        {
            SpriteAnimeObject anim = new SpriteAnimeObject();
            anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/jouken2.bytes");
            anim.ChangeSeq(1);

            // The first button uses sequence 1 for both touch states, so pressing it shows no
            // change on the button itself; feedback comes from m_push_anim.
            infor_obj.m_botton_1 = new IResTouchButton();
            infor_obj.m_botton_1.Width = 100;
            infor_obj.m_botton_1.Height = 30;
            infor_obj.m_botton_1.setSpriteAnime(anim, 0, 0, false, false);
            infor_obj.m_botton_1.noTouchIndex = 1;
            infor_obj.m_botton_1.onTouchIndex = 1;
            infor_obj.m_botton_1.Pos = new Vector3(610, 440, 0);
            infor_obj.m_botton_1.m_touchSe = 1;
        }
        {
            SpriteAnimeObject anim = new SpriteAnimeObject();
            anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/jouken2.bytes");
            anim.ChangeSeq(14);

            // The second button starts on sequence 14; changeModeEnd swaps it to 15 while the
            // skill viewer is shown and back to 14 afterwards.
            infor_obj.m_botton_2 = new IResTouchButton();
            infor_obj.m_botton_2.Width = 100;
            infor_obj.m_botton_2.Height = 60;
            infor_obj.m_botton_2.setSpriteAnime(anim, 0, 0, false, false);
            infor_obj.m_botton_2.noTouchIndex = 14;
            infor_obj.m_botton_2.onTouchIndex = 14;
            infor_obj.m_botton_2.Pos = new Vector3(570, 0, 0);
            infor_obj.m_botton_2.m_touchSe = 1;
        }
        return infor_obj;
    }

    public void reset()
    {
        m_color = -1;
        m_touchFlag = false;
        m_waitMode = true;

        // Example: break time 30 with BattleChecker.getTime() at 12 gives 18, formatted as "18"
        // and split into '1' and '8'.
        string t = string.Format("{0:00}", Common.CLAMP(99, 0, m_breakTime - BattleChecker.getTime()));
        m_array = t.ToCharArray();

        resetEnd();
        // Only a panel that has been used is rewound: mode becomes 10 so the buttons work, both
        // transitions replay from mode 0, and button 2 is rebuilt on sequence 14 in case it was
        // left on 15.
        if (m_mode > 0)
        {
            m_mode = 10;

            move_base_anim.mode = 0;
            move_base_anim.end = false;

            move_button_anim.mode = 0;
            move_button_anim.end = false;

            m_end_mode = false;
            m_change_mode = false;

            {
                SpriteAnimeObject anim = new SpriteAnimeObject();
                anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/jouken2.bytes");
                anim.ChangeSeq(14);

                m_botton_2 = new IResTouchButton();
                m_botton_2.Width = 100;
                m_botton_2.Height = 60;
                m_botton_2.setSpriteAnime(anim, 0, 0, false, false);
                m_botton_2.noTouchIndex = 14;
                m_botton_2.onTouchIndex = 14;
                m_botton_2.Pos = new Vector3(570, 0, 0);
                m_botton_2.m_touchSe = 1;
            }
        }
    }

    public void load()
    {

    }

    /// <summary>
    /// Dropping the finished skill viewer here means a later call falls through to the panel's own
    /// end check.
    /// </summary>
    public bool isEnd()
    {
        if (m_skillConbiObj != null && m_skillConbiObj.endModeEnd())
        {
            m_skillConbiObj = null;
            return true;
        }
        return endModeEnd();
    }

    public bool isActive()
    {
        return true;
    }
    /// <summary>
    /// Skips the touch prompt and starts the closing slide directly.
    /// </summary>
    public void exec_MultiBattle()
    {
        m_mode = 1;
        endMode();
    }

    /// <summary>
    /// Order matters: the transitions advance first, then pending mode changes resolve, then a
    /// pending press finishes, and only then is new input read.
    /// </summary>
    public void exec(IResInput input)
    {
        if (input.m_state == IResInput.InputTouchState.INPUT_STATE_TOUCH)
        {
            m_touchFlag = true;
        }

        move_base_anim.update();
        move_button_anim.update();
        // Once closing, only the slides keep moving; the touch pulse and m_anim also stop
        // updating.
        if (m_end_mode)
        {
            return;
        }

        //モード切り替え終了判定
        changeModeEnd();


        // A pending press swallows the whole frame, so no second button can be taken until its
        // animation ends.
        if (m_push_anim != null)
        {
            if (m_push_anim.isEnd())
            {
                m_push_anim = null;
                // With the skill viewer active this closes the viewer and replays the button
                // slide; otherwise the whole panel closes.
                if (m_button_mode == 0)//武器ボタン
                {
                    if (m_skillConbiObj != null && m_skillConbiObj.m_active)
                    {
                        m_skillConbiObj.endMode();
                        move_button_anim.mode = 1;
                        move_button_anim.end = false;
                    }
                    else
                    {
                        // 通常終了
                        endMode();
                    }
                }
                else if (m_button_mode == 1 && m_skillConbiObj != null)//スキルボタン
                {
                    // An active viewer switches back through its own changeMode; otherwise the
                    // panel slides out and changeModeEnd activates the viewer.
                    if (m_skillConbiObj.m_active)
                    {
                        m_skillConbiObj.changeMode();
                        move_button_anim.mode = 1;
                        move_button_anim.end = false;
                    }
                    else
                    {
                        changeMode();
                    }
                }
            }
            return;
        }

        //表示スキルの描画物
        if (m_skillConbiObj != null && m_skillConbiObj.m_active)
        {
            // While the viewer is active it gets the input, and the buttons respond only once its
            // isInput allows.
            m_skillConbiObj.main(input);

            if (m_skillConbiObj.isInput())
            {
                if (m_mode > 1 && m_botton_1.isTouchUp(input))
                {
                    m_push_anim = new SpriteAnimeObject();
                    m_push_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/jouken2.bytes");
                    m_push_anim.ChangeSeq(2);
                    m_push_anim.m_pos.Set(610, 445, 0);

                    m_button_mode = 0;
                }
                if (m_skillConbiObj != null && m_mode > 1 && m_botton_2.isTouchUp(input))
                {
                    m_push_anim = new SpriteAnimeObject();
                    m_push_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/jouken2.bytes");
                    m_push_anim.ChangeSeq(16);
                    m_push_anim.m_pos.Set(570, 0, 0);

                    m_button_mode = 1;
                }
            }
            return;
        }

        // Input is read only after the body has finished sliding in.
        if (move_base_anim.isEnd())
        {
            // A touch followed by a release in mode 0 starts the close; later releases do nothing
            // because mode is no longer 0.
            if (input.getState(0) == IResInput.InputTouchState.INPUT_STATE_UP && m_touchFlag)
            {
                if (m_mode == 0 && move_base_anim.isEnd())
                {
                    m_mode = 1;
                    endMode();
                }
            }

            // Buttons respond only in the mode reset() sets and only when both slides have
            // stopped.
            if (m_mode == SPEED && isInput())
            {
                if (m_mode > 1 && m_botton_1.isTouchUp(input))
                {
                    m_push_anim = new SpriteAnimeObject();
                    m_push_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/jouken2.bytes");
                    m_push_anim.ChangeSeq(2);
                    m_push_anim.m_pos.Set(610, 445, 0);

                    m_button_mode = 0;
                }
                if (m_skillConbiObj != null && m_mode > 1 && m_botton_2.isTouchUp(input))
                {
                    m_push_anim = new SpriteAnimeObject();
                    m_push_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/jouken2.bytes");
                    m_push_anim.ChangeSeq(16);
                    m_push_anim.m_pos.Set(570, 0, 0);

                    m_button_mode = 1;
                }
            }
        }

        // Squaring makes the alpha fade out and back in: phase -1 gives 255, 0 gives 0, 0.5 gives
        // 63.
        m_touch.color.setA((byte)(m_color * m_color * 255));
        m_anim.Update();
        m_touch.Update();
        m_anim.m_pos.Set(0, 0, -51);

        // At 0.015 per frame one full pulse from -1 to 1 takes about 134 frames.
        m_color += 0.015f;
        if (m_color >= 1.0f)
            m_color = -1;

    }



    public int getPriority()
    {
        return 700;
    }



    /// <summary>
    /// EventManager keeps this event running (EVENT_STOP) until isEnd is true; isEnd can also drop
    /// the skill viewer as a side effect.
    /// </summary>
    public byte getChengeMode()
    {
        if (isEnd())
        {
            return 0;
        }
        return EventManager.EVENT_STOP;
    }


    public void draw()
    {
        // Depth testing is turned off for the panel layers and restored before the skill viewer
        // and buttons are drawn.
        bool dep_e = IRes2DManager.getDepthEnable();
        
        IRes2DManager.setDepthEnable(false);
        // A sprite with no image name spanning the whole view from the camera offset, drawn before
        // everything else.
        IRes2DManager.drawSprite(string.Empty, IResSceneManager.getCameraOffset().x, IResSceneManager.getCameraOffset().y, IResSceneManager.getCameraOffset().x + BattleSceneV3.v3_width, IResSceneManager.getCameraOffset().y + BattleSceneV3.v3_height, 0, 0, 0, 0, 0.5f, 0, 0, 0, 0);

        // The 360-wide window is centred on the view and shifted by move_base.pos.x, so it slides
        // with the text.
        IRes2DManager.drawSprite("Image/UI/battle_mission_window",
			IResSceneManager.getCameraOffset().x + move_base.pos.x + BattleSceneV3.v3_width / 2 - 180,
			IResSceneManager.getCameraOffset().y + 102,
			IResSceneManager.getCameraOffset().x + move_base.pos.x + BattleSceneV3.v3_width / 2 +180,
			 IResSceneManager.getCameraOffset().y + 102 + 276, -1, 1, 1, 1, 1, 0, 0, 1, 1);

        // The gauge needs a break trigger, a reset() call and no G-break flag.
        if (m_waitMode && m_hasBreak &&  m_isGBreak != true)
        {
            // ブレイクチャンスゲージ
            m_anim_breakTime.Draw(Matrix44.createScale(0.9f, 1, 1) * Matrix44.createTranslate(35 + move_base.pos.x, 0 + IResSceneManager.getCameraOffset().y,0));
            for (int i = 0; i < m_array.Length; i++)
            {
                // Each digit picks sequence 4 plus its value, so '8' draws sequence 12; digits sit
                // 40 units apart from x 455.
                m_anim_breakTime.drawSetSequenceAndTime((short)(4 + m_array[i] - '0'), 0, Matrix44.createTranslate(455 + i * 40 + move_base.pos.x, 315 + IResSceneManager.getCameraOffset().y, 0));
            }
        }

        // Callers pass x with the camera offset already added; drawShadowText adds only the y
        // offset.
        drawShadowText(m_win, IResSceneManager.getCameraOffset().x + BattleSceneV3.v3_width / 2 + move_base.pos.x, 155);
        drawShadowText(m_lose, IResSceneManager.getCameraOffset().x + BattleSceneV3.v3_width / 2 + move_base.pos.x, 225);
        drawShadowText(com_mis.mission_text[0],IResSceneManager.getCameraOffset().x -1 + BattleSceneV3.v3_width/2 + move_base.pos.x,298);
        drawShadowText(com_mis.mission_text[1],IResSceneManager.getCameraOffset().x -1 + BattleSceneV3.v3_width/2 + move_base.pos.x,328);
        drawShadowText(com_mis.mission_text[2],IResSceneManager.getCameraOffset().x -1 + BattleSceneV3.v3_width/2 + move_base.pos.x,358);

        // The touch hint shows only while the panel waits for its dismissing touch.
        if (m_mode == 0 && move_base_anim.isEnd())
        {
            m_touch.Draw(Matrix44.createScale(1.5f,1.5f,1) * Matrix44.createTranslate(IResSceneManager.getCameraOffset().x + BattleSceneV3.v3_width / 2 - 360 + 200 + move_base.pos.x, 380 + IResSceneManager.getCameraOffset().y, -51));
        }
		
        IRes2DManager.setDepthEnable(dep_e);
		
        //表示スキルの描画物
        if (m_skillConbiObj != null && m_skillConbiObj.m_active)
        {
            m_skillConbiObj.draw();
        }

        // The draw offset is copied, forced to the camera's y for the buttons, and restored at the
        // end so later drawing is unaffected.
        IRes.Math.Vector3 bake = new IRes.Math.Vector3(IRes2DManager.m_drawOffset);
        IRes2DManager.m_drawOffset.set(0, IResSceneManager.getCameraOffset().y, 0);
        if (m_mode > 1 && m_botton_1 != null)
        {
            // Button positions are reset every frame so they follow the button slide.
            m_botton_1.Pos.Set(610 + move_button.pos.x, 445, 0);
            m_botton_1.draw();
        }
        if (m_skillConbiObj != null && m_mode > 1 && m_botton_2 != null)
        {
            m_botton_2.Pos.Set(570 + move_button.pos.x, 0, 0);
            m_botton_2.draw();
        }
        if (m_push_anim != null)
        {
            // The press animation advances here, so exec sees its end only through draw calls.
            m_push_anim.Update();
            m_push_anim.Draw();
        }

        IRes2DManager.m_drawOffset.set(bake.x, bake.y, bake.z);
    }

    /// <summary>
    /// Draws the text twice, black shifted one unit right and white shifted one unit down, centred
    /// on x and y.
    /// </summary>
    public void drawShadowText(string text, float x, float y)
    {
        y += IResSceneManager.getCameraOffset().y;
        float width = IRes2DManager.getStringSafeSize_Width(text, 12, 350);

        float size = 10.5f;
        IRes2DManager.drawText(text, x + 1, y, -52, Color.black, size, size, TextAnchor.MiddleCenter);
        IRes2DManager.drawText(text, x, y + 1, -52, Color.white, size, size, TextAnchor.MiddleCenter);
    }

    public bool isAddUnit()
    {
        return false;
    }

    public bool isEndAnim()
    {
        return m_anim.isEnd();
    }

    public void update()
    {

    }

    /// <summary>
    /// Only an object still playing its entry animation resets the slide fields.
    /// </summary>
    public void setSkillConbiDrawObj(ActiveSkillConbiObject obj)
    {
        if (obj != null && obj.m_inAnim)
        {
            m_anim_offset = -720;
            m_anim_offset = -v3_anim_offset;
            m_anim_move = 0;
            m_anim_end = false;
        }
    }


    public void resetEnd()
    {
        m_anim_end = false;
        m_anim_offset = -720;
        m_anim_offset = -v3_anim_offset;
        m_anim_move = 0;
    }

    /// <summary>
    /// One and a half screen widths, used as the off-screen start for both slides.
    /// </summary>
    static float v3_anim_offset = BattleSceneV3.v3_width * 1.5f;

    /// <summary>
    /// True only when both the body and button transitions have finished.
    /// </summary>
    public bool isInput()
    {
        return move_base_anim.isEnd() && move_button_anim.isEnd();
    }

    /// <summary>
    /// Replays both transitions in mode 1 and marks closing; endModeEnd then waits on the body
    /// transition.
    /// </summary>
    public void endMode()
    {
        move_base_anim.mode = 1;
        move_base_anim.end = false;

        move_button_anim.mode = 1;
        move_button_anim.end = false;

        m_end_mode = true;
    }

    /// <summary>
    /// Only the body transition is checked, so the buttons may still be moving when this returns
    /// true.
    /// </summary>
    public bool endModeEnd()
    {
        return m_end_mode && move_base_anim.isEnd();
    }

    /// <summary>
    /// A null argument removes the viewer, which also hides button 2.
    /// </summary>
    public void setSkillViewer(CharacterSkill units)
    {
        if (units != null)
        {
            m_skillConbiObj = new SkillConbiObject2(units);
        }
        else
        {
            m_skillConbiObj = null;
        }
    }

    /// <summary>
    /// Same slide-out as endMode, but flags a hand-over to the skill viewer instead of closing.
    /// </summary>
    public void changeMode()
    {
        move_base_anim.mode = 1;
        move_base_anim.end = false;

        move_button_anim.mode = 1;
        move_button_anim.end = false;

        m_change_mode = true;
    }

    public bool changeModeEnd()
    {
        // After the slide-out, the viewer is activated and plays its entry, the buttons slide back
        // in, and button 2 switches to sequence 15.
        if (m_change_mode && move_base_anim.isEnd() && move_button_anim.isEnd())
        {
            m_skillConbiObj.m_active = true;
            m_change_mode = false;

            m_skillConbiObj.move_anim.mode = 0;
            m_skillConbiObj.move_anim.end = false;

            move_button_anim.mode = 0;
            move_button_anim.end = false;

            {
                SpriteAnimeObject anim = new SpriteAnimeObject();
                anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/jouken2.bytes");
                anim.ChangeSeq(15);

                m_botton_2 = new IResTouchButton();
                m_botton_2.Width = 100;
                m_botton_2.Height = 60;
                m_botton_2.setSpriteAnime(anim, 0, 0, false, false);
                m_botton_2.noTouchIndex = 15;
                m_botton_2.onTouchIndex = 15;
                m_botton_2.Pos = new Vector3(570, 0, 0);
                m_botton_2.m_touchSe = 1;
            }
            return true;
        }
        else if (m_skillConbiObj != null && m_skillConbiObj.changeModeEnd())
        {
            // When the viewer reports its own change done, the panel and buttons slide back in and
            // button 2 returns to sequence 14.
            move_base_anim.mode = 0;
            move_base_anim.end = false;

            move_button_anim.mode = 0;
            move_button_anim.end = false;
            {
                SpriteAnimeObject anim = new SpriteAnimeObject();
                anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/jouken2.bytes");
                anim.ChangeSeq(14);

                m_botton_2 = new IResTouchButton();
                m_botton_2.Width = 100;
                m_botton_2.Height = 60;
                m_botton_2.setSpriteAnime(anim, 0, 0, false, false);
                m_botton_2.noTouchIndex = 14;
                m_botton_2.onTouchIndex = 14;
                m_botton_2.Pos = new Vector3(570, 0, 0);
                m_botton_2.m_touchSe = 1;
            }
            return true;
        }
        return false;
    }
}
