/*
 * Drives a battle command selector. A start button shows the current command. A long press fans
 * five option buttons out from it over a few frames, and a release on one of them picks that
 * command. A short tap steps to the next option without opening the fan. main is a per-frame state
 * machine on m_mode (0 idle, 1 opening, 2 open, 3 closing, 10 tap-advance) and runs before draw
 * each frame, because draw shifts button Y positions by the camera offset and main puts them back
 * from m_pos and m_control_pos before any touch test. Command modes and on-screen button indices
 * differ, and change_out and change_in convert between them.
 */
using System;
using UnityEngine;

public class BattleControlObject {
    /// <summary>
    /// Frames the start button must be held before the fan opens; a release before that counts as a
    /// tap and leads to mode 10.
    /// </summary>
    private const int TOUCH_FRAME = 10;

    /// <summary>
    /// Start value of m_speed for the open and close slides: five steps plus a final snap, so each
    /// slide takes six main calls; create divides each offset by 5 to match.
    /// </summary>
    private const int SPEED = 5;

    /// <summary>
    /// Per-button slide step, one fifth of that button's ButtonPos offset; static, so all instances
    /// share it and the latest create call sets it.
    /// </summary>
    private static readonly Vector2[] move_speed = new Vector2[] {
        new Vector2(0f, 0f), new Vector2(0f, 0f), new Vector2(0f, 0f), new Vector2(0f, 0f), new Vector2(0f, 0f)
    };

    /// <summary>
    /// Maps a button index to a command mode and undoes change_out, e.g. button 4 gives command 2,
    /// and change_out[2] is 4.
    /// </summary>
    private static readonly short[] change_in = new short[] {
        0, 1, 3, 4, 2
    };

    /// <summary>
    /// Maps a command mode to its button index; the start button plays sequence index + 8 of
    /// control2, so command 2 shows sequence 12.
    /// </summary>
    protected static readonly short[] change_out = new short[] {
        0, 1, 4, 2, 3
    };

    public IResTouchButton m_control_start_Touch = new IResTouchButton();
    public IResTouchButton[] m_controlTouch = new IResTouchButton[] {
        new IResTouchButton(), new IResTouchButton(), new IResTouchButton(), new IResTouchButton(), new IResTouchButton()
    };

    /// <summary>
    /// Anchor position; the start button and the collapsed option buttons both sit here.
    /// </summary>
    public Vector3 m_pos = new Vector3(0f, 0f, 0f);
    /// <summary>
    /// Unscrolled positions of the option buttons, kept so main can undo the camera offset that
    /// draw writes into Pos.y.
    /// </summary>
    public Vector3[] m_control_pos = new Vector3[] {
        new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f)
    };
    /// <summary>
    /// Open-fan offsets per button index: x is added to m_pos.x, y is subtracted from m_pos.y, and
    /// z is the button's depth whether open or closed.
    /// </summary>
    public Vector3[] ButtonPos = new Vector3[] {
        new Vector3(90f, 175f, 5f), new Vector3(0f, 140f, 4f), new Vector3(90f, 105f, 3f), new Vector3(0f, 70f, 2f), new Vector3(90f, 35f, 1f)
    };
    /// <summary>
    /// Selection flash shown at the picked button; while it is set, closing waits for it to finish.
    /// </summary>
    protected SpriteAnimeObject m_anim;
    protected byte m_mode;
    /// <summary>
    /// Current command mode; main overwrites it with its argument on every call, so getCommandMode
    /// only reports a change made during that same call.
    /// </summary>
    protected short m_command_mode;
    /// <summary>
    /// Scratch button index, usually derived from m_command_mode through change_out.
    /// </summary>
    protected short m_command_mode2;
    /// <summary>
    /// Remaining slide steps, counted down from SPEED.
    /// </summary>
    private int m_speed;
    /// <summary>
    /// Builds every button from control2 and must run before main or draw. The start button shows
    /// the saved first command, and option button i plays sequence i and starts collapsed at pos.
    /// E.g. button 0 gets a step of (18, 35) toward its (90, 175) offset.
    /// </summary>
    public void create(Vector3 pos) {
        this.m_pos = pos;
        this.m_command_mode = LocalSaveData.first_command;
        SpriteAnimeObject spriteAnimeObject = new SpriteAnimeObject();
        spriteAnimeObject.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/control2.bytes");
        spriteAnimeObject.ChangeSeq((short)(BattleControlObject.change_out[(int)this.m_command_mode] + 8));
        this.m_control_start_Touch.setSpriteAnime(spriteAnimeObject, 0f, 0f, false, false);
        this.m_control_start_Touch.onTouchIndex = (short)(BattleControlObject.change_out[(int)this.m_command_mode] + 8);
        this.m_control_start_Touch.noTouchIndex = (short)(BattleControlObject.change_out[(int)this.m_command_mode] + 8);
        this.m_control_start_Touch.Width = 108f;
        this.m_control_start_Touch.Height = 70f;
        this.m_control_start_Touch.Pos.Set(pos.x, pos.y, 0f);
        this.m_control_start_Touch.m_touchSe = 4;
        for (int i = 0; i < this.m_controlTouch.Length; i++) {
            SpriteAnimeObject spriteAnimeObject2 = new SpriteAnimeObject();
            spriteAnimeObject2 = new SpriteAnimeObject();
            spriteAnimeObject2.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/control2.bytes");
            spriteAnimeObject2.ChangeSeq((short)i);
            this.m_controlTouch[i].Width = 108f;
            this.m_controlTouch[i].Height = 70f;
            this.m_controlTouch[i].Pos.Set(pos.x, pos.y, this.ButtonPos[i].z);
            this.m_controlTouch[i].m_touchSe = 4;
            this.m_controlTouch[i].setSpriteAnime(spriteAnimeObject2, 0f, 0f, false, false);
            this.m_control_pos[i] = this.m_controlTouch[i].Pos;
            // The pos terms cancel, which leaves ButtonPos[i] divided by 5.
            BattleControlObject.move_speed[i].x = (pos.x + this.ButtonPos[i].x - pos.x) / 5f;
            BattleControlObject.move_speed[i].y = (pos.y + this.ButtonPos[i].y - pos.y) / 5f;
        }
    }
    public short getCommandMode() {
        return this.m_command_mode;
    }
    public bool isActive() {
        return (this.m_mode != 0) ? true : false;
    }
    /// <summary>
    /// Advances the selector by one frame from this frame's touch state; command_mode is the
    /// caller's current command and is also the result whenever the fan closes without a new pick.
    /// </summary>
    public void main(IResInput input, short command_mode) {
        this.m_command_mode = command_mode;
        // Undo the camera offset that draw added, so touch tests run on unscrolled positions.
        this.m_control_start_Touch.Pos.y = (this.m_pos.y);
        for (int i = 0; i < this.m_controlTouch.Length; i++) {
            this.m_controlTouch[i].Pos.y = (this.m_control_pos[i].y);
        }
        switch (this.m_mode) {
            case 0:
                if (this.m_control_start_Touch.isLongTouch(input, TOUCH_FRAME)) {
                    this.m_speed = SPEED;
                    this.m_mode = 1;
                    break;
                }
                if (this.m_control_start_Touch.isTouchUp(input)) {
                    this.m_mode = 10;
                    break;
                }
                break;
            case 1:
                // Opening: five outward steps, then a snap to the exact open positions so
                // accumulated float steps end on target before the fan accepts picks.
                this.m_speed--;
                if (this.m_speed < 0) {
                    for (int j = 0; j < this.m_controlTouch.Length; j++) {
                        this.m_controlTouch[j].Pos.Set(this.m_pos.x + this.ButtonPos[j].x, this.m_pos.y - this.ButtonPos[j].y, this.ButtonPos[j].z);
                        this.m_control_pos[j] = this.m_controlTouch[j].Pos;
                    }
                    this.m_mode = 2;
                    break;
                }
                for (int k = 0; k < this.m_controlTouch.Length; k++) {
                    this.m_controlTouch[k].Pos.x = (this.m_controlTouch[k].Pos.x + BattleControlObject.move_speed[k].x);
                    this.m_controlTouch[k].Pos.y = (this.m_controlTouch[k].Pos.y - BattleControlObject.move_speed[k].y);
                    this.m_control_pos[k] = this.m_controlTouch[k].Pos;
                }
                break;
            case 2:
                // No touch at all while open: close and keep the caller's command.
                if (input.m_state == IResInput.InputTouchState.INPUT_STATE_NO_TOUCH) {
                    this.m_command_mode = command_mode;
                    this.m_speed = SPEED;
                    this.m_mode = 3;
                    break;
                }
                // Release: the first button under the touch point wins. A button other than the
                // current one switches the command, shows its sequence on the start button, starts
                // the flash and plays sound effect 4. A release on the current button only closes
                // the fan.
                if (input.m_state == IResInput.InputTouchState.INPUT_STATE_UP) {
                    this.m_command_mode2 = BattleControlObject.change_out[(int)this.m_command_mode];
                    int l = 0;
                    while (l < this.m_controlTouch.Length) {
                        if (this.m_controlTouch[l].isTouch(input.getTouchPos())) {
                            if (this.m_command_mode2 != l) {
                                this.m_command_mode2 = (short)l;
                                this.m_control_start_Touch.m_object.ChangeSeq((short)(this.m_command_mode2 + 8));
                                this.m_control_start_Touch.onTouchIndex = (short)(this.m_command_mode2 + 8);
                                this.m_control_start_Touch.noTouchIndex = (short)(this.m_command_mode2 + 8);
                                this.m_command_mode = BattleControlObject.change_in[(int)this.m_command_mode2];
                                this.m_anim = new SpriteAnimeObject();
                                this.m_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/control2.bytes");
                                this.m_anim.ChangeSeq(13);
                                this.m_anim.m_speed = 2f;
                                this.m_anim.m_pos.Set(this.m_pos.x + this.ButtonPos[(int)this.m_command_mode2].x, this.m_pos.y - this.ButtonPos[(int)this.m_command_mode2].y, 0f);
                                if (IResSceneManager.m_soundManager != null) {
                                    IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
                                }
                            }
                            this.m_speed = SPEED;
                            this.m_mode = 3;
                            // Returns instead of breaking, so m_anim is not updated on the frame
                            // it is created.
                            return;
                        } else {
                            l++;
                        }
                    }
                    // Released outside every button: close and keep the caller's command.
                    this.m_command_mode = command_mode;
                    this.m_speed = SPEED;
                    this.m_mode = 3;
                    break;
                }
                // Stays open while there is no drag, or while the drag is over the start button or
                // any option; dragging off all of them closes it.
                if (input.m_state != IResInput.InputTouchState.INPUT_STATE_MOVE || this.m_control_start_Touch.isTouch(input.getTouchPos()) || this.m_controlTouch[0].isTouch(input.getTouchPos()) || this.m_controlTouch[1].isTouch(input.getTouchPos()) || this.m_controlTouch[2].isTouch(input.getTouchPos()) || this.m_controlTouch[3].isTouch(input.getTouchPos()) || this.m_controlTouch[4].isTouch(input.getTouchPos())) {
                    break;
                }
                this.m_command_mode = command_mode;
                this.m_speed = SPEED;
                this.m_mode = 3;
                break;
            case 3:
                // Closing waits for the selection flash to end before the buttons slide back.
                if (this.m_anim != null) {
                    if (!this.m_anim.isEnd()) {
                        break;
                    }
                    this.m_anim = null;
                }
                // Mirror of opening: five inward steps, then a snap to m_pos with each button's
                // depth, and back to idle.
                this.m_speed--;
                if (this.m_speed < 0) {
                    for (int m = 0; m < this.m_controlTouch.Length; m++) {
                        this.m_controlTouch[m].Pos.Set(this.m_pos.x, this.m_pos.y, this.ButtonPos[m].z);
                        this.m_control_pos[m] = this.m_controlTouch[m].Pos;
                    }
                    this.m_mode = 0;
                    break;
                }
                for (int n = 0; n < this.m_controlTouch.Length; n++) {
                    this.m_controlTouch[n].Pos.x = (this.m_controlTouch[n].Pos.x - BattleControlObject.move_speed[n].x);
                    this.m_controlTouch[n].Pos.y = (this.m_controlTouch[n].Pos.y + BattleControlObject.move_speed[n].y);
                    this.m_control_pos[n] = this.m_controlTouch[n].Pos;
                }
                break;
            case 10:
                // Tap: step to the next button index, wrapping 4 to 0, and convert it back. E.g.
                // command 4 is button 3, so the tap moves to button 4, which is command 2.
                this.m_command_mode2 = BattleControlObject.change_out[(int)this.m_command_mode];
                this.m_command_mode2 += 1;
                if (this.m_command_mode2 == 5) {
                    this.m_command_mode2 = 0;
                }
                this.m_control_start_Touch.m_object.ChangeSeq((short)(this.m_command_mode2 + 8));
                this.m_control_start_Touch.onTouchIndex = (short)(this.m_command_mode2 + 8);
                this.m_control_start_Touch.noTouchIndex = (short)(this.m_command_mode2 + 8);
                this.m_mode = 0;
                this.m_command_mode = BattleControlObject.change_in[(int)this.m_command_mode2];
                break;
        }
        if (this.m_anim != null) {
            this.m_anim.Update();
        }
    }
    /// <summary>
    /// Draws the option buttons whenever m_mode is nonzero, with the current command's button
    /// darkened (32 against 128), then the start button and the flash, each moved in Y by
    /// camera_offset_y.
    /// </summary>
    public void draw(float camera_offset_y) {
        if (this.m_mode >= 1) {
            this.m_command_mode2 = BattleControlObject.change_out[(int)this.m_command_mode];
            for (int i = 0; i < this.m_controlTouch.Length; i++) {
                // Pos.y is left scrolled after drawing; the first lines of main put it back.
                this.m_controlTouch[i].Pos.y = (this.m_control_pos[i].y + camera_offset_y);
                if ((int)this.m_command_mode2 == i) {
                    this.m_controlTouch[i].m_object.color.set(32f, 32f, 32f, 255f);
                } else {
                    this.m_controlTouch[i].m_object.color.set(128f, 128f, 128f, 255f);
                }
                if (this.m_controlTouch[i] != null) {
                    this.m_controlTouch[i].draw();
                }
            }
        }
        if (this.m_control_start_Touch != null) {
            this.m_control_start_Touch.Pos.y = (this.m_pos.y + camera_offset_y);
            this.m_control_start_Touch.draw();
        }
        if (this.m_anim != null) {
            this.m_anim.Draw(IRes.Math.Matrix44.createTranslate(this.m_anim.m_pos.x, this.m_anim.m_pos.y + camera_offset_y, 0f));
        }
    }
}
