/*
 * Two menu popups for choosing how a list is sorted and filtered. SortandFilterPopup holds a sort
 * direction, a sort-type index and an 8-bit rarity mask, and opens SortTypePopup on top of itself
 * to pick the type. Each popup builds its buttons and sprites into a GGenePopObject in _init,
 * reads touch input in _main and renders the popup plus any running button effect in _draw.
 * Buttons that open or close something play an effect animation and set a wait flag first, and the
 * action runs on a later _main once the effect reports isEnd. The chosen type comes back through
 * changeSortType when the child ends, and the final three values go to the EndCall delegate after
 * the decision button's effect finishes.
 */
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Button indices are fixed by setObj and relied on by _main and _draw: 0 and 1 are the
/// sort-direction pair, 2 opens SortTypePopup, 3 to 10 toggle rarity mask bits 0x01 to 0x80, 11
/// sets every rarity bit, and 12 confirms.
/// </summary>
class SortandFilterPopup : GGeneObjectInterface
{
    /// <summary>
    /// Only TIME is read here, as the zero base of the sort-type label sequence in setObj.
    /// </summary>
    private enum SORT {
        TIME = 0,
        ID,
        COST,
        RARITY,
        RANGE,
        MAX,
    }
    // ポップアップの中身
    public GGenePopObject popup;
    /// <summary>
    /// Receives the final m_sort_ud, m_sort_type and m_rare, in that order, once the decision
    /// button's effect has ended.
    /// </summary>
    public delegate void EndCall(int sort_ud, int sort_tyep, int sort_rare);
    EndCall endcall;
    /// <summary>
    /// Holds 0 or 1, set by buttons 0 and 1, and decides which sequence each button of that pair
    /// shows.
    /// </summary>
    int m_sort_ud;
    int m_sort_type;
    /// <summary>
    /// Rarity filter mask with one bit per rarity button: button i toggles bit 1 &lt;&lt; (i - 3),
    /// so button 5 toggles 0x04. The value 255 means every bit is set.
    /// </summary>
    int m_rare;
    byte m_change;
    string extraText = string.Empty;
    int m_category;
    /// <summary>
    /// True while a button effect is playing, which blocks every other button press until the
    /// matching flag below has been handled.
    /// </summary>
    bool waitamine;
    /// <summary>
    /// Effect animation for the last pressed action button, or null when none is running; _draw
    /// checks for null before drawing it.
    /// </summary>
    SpriteAnimeObject buttoneffect;
    /// <summary>
    /// At most one of these three flags is set at a time, because each is set only while waitamine
    /// is false and each setter also sets waitamine.
    /// </summary>
    bool button_change_flage;
    bool button_reset_flage;
    bool button_decision_flage;

    /// <summary>
    /// Only stores state here. The buttons and sprites are built later by _init through setObj,
    /// which reads m_category, m_sort_ud and m_sort_type.
    /// </summary>
    public SortandFilterPopup(GGenePopObject.SLIDETYPE _startAnim, GGenePopObject.SLIDETYPE _endAnim, float _speed,int category ,int sort_ud, int sort_tyep,int sort_rare ,EndCall _endcall)
    {
        this.popup = GGenePopObject.createObject(_startAnim, _endAnim, _speed);
        m_category = category;
        m_sort_ud = sort_ud;
        m_sort_type = sort_tyep;
        m_rare = sort_rare;
        this.endcall = _endcall;
    }

    public override void _init()
    {
        setObj();
    }
    public override void _main(IResInput input)
    {
        // The && order matters: buttoneffect is null whenever no flag is set, so isEnd is called
        // only while an effect exists.
        if(button_change_flage && buttoneffect.isEnd())
        {
            buttoneffect = null;
            button_change_flage = false;
            waitamine = false;
            // Opens the sort-type chooser on top of this popup; its result arrives later through
            // changeSortType, not here.
            MenuScene.m_instance.addGGeneObject(new SortTypePopup(m_category,m_sort_type,changeSortType));
        }
        if (button_reset_flage && buttoneffect.isEnd())
        {
            buttoneffect = null;
            button_reset_flage = false;
            waitamine = false;
            // 255 sets all eight rarity bits, so every rarity is selected.
            m_rare = 255;
            // Buttons 3 to 10 are the rarity toggles. Buttons 3 to 8 use sequence i + 32 (35 to
            // 40, the same values setObj starts them with), while 9 and 10 use 76 and 92. Both
            // touch indices are set to the sequence shown.
            for(int i = 3;i < 11;i++)
            { // レアボタンをチェック色に
                if(i == 9)
                {
                    popup.buttons[i].button.m_object.ChangeSeq(76);
                    popup.buttons[i].button.m_object.Update();
                    popup.buttons[i].button.onTouchIndex = popup.buttons[i].button.noTouchIndex = (short)(76);

                }
                else if(i == 10)
                {
                    popup.buttons[i].button.m_object.ChangeSeq(92);
                    popup.buttons[i].button.m_object.Update();
                    popup.buttons[i].button.onTouchIndex = popup.buttons[i].button.noTouchIndex = (short)(92);

                }
                else
                {
                    popup.buttons[i].button.m_object.ChangeSeq((short)(i + 32));
                    popup.buttons[i].button.m_object.Update();
                    popup.buttons[i].button.onTouchIndex = popup.buttons[i].button.noTouchIndex = (short)(i + 32);
                }
             }
        }
        // The callback receives the values as they stand now, then the slide-out starts; returning
        // skips input handling for this frame.
        if(button_decision_flage && buttoneffect.isEnd())
        {
            buttoneffect = null;
            button_decision_flage = false;
            waitamine = false;
            endcall(m_sort_ud, m_sort_type, m_rare);
            _returnAnimeStartFunc();
            return;
        }
        // Handles at most one released button per frame, and returns early on a press, so
        // popup.main(input) is skipped on that frame.
        for (int i = 0; i < this.popup.buttons.Count; i++)
        {
            // The !waitamine check stops every button, including the direction and rarity ones,
            // from reacting while an effect plays.
            if (popup.buttons[i].button.isTouchUp(input) && !waitamine)
            {
                switch (i)
                {
                    case 0:
                        // A direction change takes effect at once, with no effect animation; the
                        // visual swap of the pair happens below the switch.
                        m_sort_ud = 0;
                        break;
                    case 1:
                        m_sort_ud = 1;
                        break;
                    case 2:
                        // Buttons 2 and 11 both play effect sequence 51, placed at the pressed
                        // button. Opening SortTypePopup waits until that effect ends.
                        waitamine = true;
                        button_change_flage = true;
                        buttoneffect = new SpriteAnimeObject();
                        buttoneffect.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/uketori2.bytes");
                        buttoneffect.ChangeSeq(51);
                        buttoneffect.m_pos = popup.buttons[i].button.Pos;
                        buttoneffect.m_scale = new Vector3(1.0f, 1.0f, 1.0f);
                        buttoneffect.m_speed = GameParameter.button_effect_speed;
                        buttoneffect.Update();
                        break;
                    case 3:
                        // Each rarity case flips one bit: XOR clears it when it is set, and OR
                        // sets it when it is clear. Example: with m_rare 0x05, button 3 gives
                        // 0x04, and pressing it again gives 0x05.
                        if ((m_rare & 0x01) != 0)
                        {
                            m_rare ^= 0x01;
                        }
                        else
                        {
                            m_rare |= 0x01;
                        }
                        break;
                    case 4:
                        if ((m_rare & 0x02) != 0)
                        {
                            m_rare ^= 0x02;
                        }
                        else
                        {
                            m_rare |= 0x02;
                        }
                        break;
                    case 5:
                        if ((m_rare & 0x04) != 0)
                        {
                            m_rare ^= 0x04;
                        }
                        else
                        {
                            m_rare |= 0x04;
                        }
                        break;
                    case 6:
                        if ((m_rare & 0x08) != 0)
                        {
                            m_rare ^= 0x08;
                        }
                        else
                        {
                            m_rare |= 0x08;
                        }
                        break;
                    case 7:
                        if ((m_rare & 0x10) != 0)
                        {
                            m_rare ^= 0x10;
                        }
                        else
                        {
                            m_rare |= 0x10;
                        }
                        break;
                    case 8:
                        if ((m_rare & 0x20) != 0)
                        {
                            m_rare ^= 0x20;
                        }
                        else
                        {
                            m_rare |= 0x20;
                        }
                        break;
                    case 9:
                        if ((m_rare & 0x40) != 0)
                        {
                            m_rare ^= 0x40;
                        }
                        else
                        {
                            m_rare |= 0x40;
                        }
                        break;
                    case 10:
                        if ((m_rare & 0x80) != 0)
                        {
                            m_rare ^= 0x80;
                        }
                        else
                        {
                            m_rare |= 0x80;
                        }
                        break;
                    case 11:
                        // Reset is deferred as well: m_rare becomes 255 only after the effect
                        // ends.
                        waitamine = true;
                        button_reset_flage = true;
                        buttoneffect = new SpriteAnimeObject();
                        buttoneffect.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/uketori2.bytes");
                        buttoneffect.ChangeSeq(51);
                        buttoneffect.m_pos = popup.buttons[i].button.Pos;
                        buttoneffect.m_scale = new Vector3(1.0f, 1.0f, 1.0f);
                        buttoneffect.m_speed = GameParameter.button_effect_speed;
                        buttoneffect.Update();
                        break;
                    case 12:
                        // Confirm plays effect sequence 88 instead of 51, and endcall fires only
                        // after that effect ends, at the top of a later _main.
                        waitamine = true;
                        button_decision_flage = true;
                        buttoneffect = new SpriteAnimeObject();
                        buttoneffect.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/uketori2.bytes");
                        buttoneffect.ChangeSeq(88);
                        buttoneffect.m_pos = popup.buttons[i].button.Pos;
                        buttoneffect.m_scale = new Vector3(1.0f, 1.0f, 1.0f);
                        buttoneffect.m_speed = GameParameter.button_effect_speed;
                        buttoneffect.Update();
                        break;

                }
                // Runs after every handled press, not just after buttons 0 and 1, and re-syncs the
                // pair: m_sort_ud 0 shows 31 and 34, any other value shows 33 and 32. These are
                // the same values setObj chooses.
                if(m_sort_ud == 0)  //昇降順ボタンの切り替え
                {
                    popup.buttons[0].button.m_object.ChangeSeq(31);
                    popup.buttons[0].button.onTouchIndex = popup.buttons[0].button.noTouchIndex = (short)(31);
                    popup.buttons[0].button.m_object.Update();
                    popup.buttons[1].button.m_object.ChangeSeq(34);
                    popup.buttons[1].button.onTouchIndex = popup.buttons[1].button.noTouchIndex = (short)(34);
                    popup.buttons[1].button.m_object.Update();
                }
                else
                {
                    popup.buttons[0].button.m_object.ChangeSeq(33);
                    popup.buttons[0].button.onTouchIndex = popup.buttons[0].button.noTouchIndex = (short)(33);
                    popup.buttons[0].button.m_object.Update();
                    popup.buttons[1].button.m_object.ChangeSeq(32);
                    popup.buttons[1].button.onTouchIndex = popup.buttons[1].button.noTouchIndex = (short)(32);
                    popup.buttons[1].button.m_object.Update();
                }
                // Swaps the pressed rarity button between its two sequences, based on the one it
                // currently shows. Buttons 3 to 8 alternate between i + 32 and i + 38 (button 4:
                // 36 and 42), button 9 between 76 and 77, and button 10 between 92 and 93. _draw
                // sets these same buttons again from m_rare on each call.
                if (i > 2 && i < 11)    //レアボタンの押した時の切り替え
                {
                    if(i == 9)
                    {
                        if (popup.buttons[i].button.m_object.GetSeqIndex() == 76)
                        {
                            popup.buttons[i].button.m_object.ChangeSeq(77);
                            popup.buttons[i].button.m_object.Update();
                            popup.buttons[i].button.onTouchIndex = popup.buttons[i].button.noTouchIndex = (short)(77);
                        }
                        else
                        {
                            popup.buttons[i].button.m_object.ChangeSeq(76);
                            popup.buttons[i].button.m_object.Update();
                            popup.buttons[i].button.onTouchIndex = popup.buttons[i].button.noTouchIndex = (short)(76);
                        }
                    }
                    else if(i == 10)
                    {
                        if (popup.buttons[i].button.m_object.GetSeqIndex() == 92)
                        {
                            popup.buttons[i].button.m_object.ChangeSeq(93);
                            popup.buttons[i].button.m_object.Update();
                            popup.buttons[i].button.onTouchIndex = popup.buttons[i].button.noTouchIndex = (short)(93);
                        }
                        else
                        {
                            popup.buttons[i].button.m_object.ChangeSeq(92);
                            popup.buttons[i].button.m_object.Update();
                            popup.buttons[i].button.onTouchIndex = popup.buttons[i].button.noTouchIndex = (short)(92);
                        }
                    }
                    else
                    {
                        if (popup.buttons[i].button.m_object.GetSeqIndex() == (i + 32))
                        {
                            popup.buttons[i].button.m_object.ChangeSeq((short)((i + 32) + 6));
                            popup.buttons[i].button.m_object.Update();
                            popup.buttons[i].button.onTouchIndex = popup.buttons[i].button.noTouchIndex = (short)((i + 32) + 6);
                        }
                        else
                        {
                            popup.buttons[i].button.m_object.ChangeSeq((short)(i + 32));
                            popup.buttons[i].button.m_object.Update();
                            popup.buttons[i].button.onTouchIndex = popup.buttons[i].button.noTouchIndex = (short)(i + 32);
                        }
                    }
                }
                // Returning here means popup.main(input) does not run on a frame that handled a
                // press.
                return;
            }
        }
        
        popup.main(input);
    }

    /// <summary>
    /// Callback handed to SortTypePopup. It updates label sprite 2 with the same 55 + type offset
    /// that setObj uses, then stores the type so later SortTypePopups and endcall see it.
    /// </summary>
    private void changeSortType(int sort_type)
    {
        popup.sprites[2].sprites.ChangeSeq((short)(sort_type + 55));
        popup.sprites[2].sprites.Update();
        m_sort_type = sort_type;
    }

    /// <summary>
    /// Rarity button frames are rebuilt from m_rare on every draw. A set bit on an active button
    /// shows the first sequence; a clear bit or an inactive button shows the second. Buttons made
    /// inactive in setObj therefore always show their second frame.
    /// </summary>
    public override void _draw(){

        if((m_rare & 0x01) != 0 && this.popup.buttons[3].button.m_active)
                    popup.buttons[3].button.m_object.ChangeSeq(35);
        else
                    popup.buttons[3].button.m_object.ChangeSeq(41);
        if((m_rare & 0x02) != 0 && this.popup.buttons[4].button.m_active)
                    popup.buttons[4].button.m_object.ChangeSeq(36);
        else
                    popup.buttons[4].button.m_object.ChangeSeq(42);
        if((m_rare & 0x04) != 0 && this.popup.buttons[5].button.m_active)
                    popup.buttons[5].button.m_object.ChangeSeq(37);
        else
                    popup.buttons[5].button.m_object.ChangeSeq(43);
        if((m_rare & 0x08) != 0 && this.popup.buttons[6].button.m_active)
                    popup.buttons[6].button.m_object.ChangeSeq(38);
        else
                    popup.buttons[6].button.m_object.ChangeSeq(44);
        if((m_rare & 0x10) != 0 && this.popup.buttons[7].button.m_active)
                    popup.buttons[7].button.m_object.ChangeSeq(39);
        else
                    popup.buttons[7].button.m_object.ChangeSeq(45);
        if((m_rare & 0x20) != 0 && this.popup.buttons[8].button.m_active)
                    popup.buttons[8].button.m_object.ChangeSeq(40);
        else
                    popup.buttons[8].button.m_object.ChangeSeq(46);
        if((m_rare & 0x40) != 0 && this.popup.buttons[9].button.m_active)
                    popup.buttons[9].button.m_object.ChangeSeq(76);
        else
                    popup.buttons[9].button.m_object.ChangeSeq(77);
        if((m_rare & 0x80) != 0 && this.popup.buttons[10].button.m_active)
                    popup.buttons[10].button.m_object.ChangeSeq(92);
        else
                    popup.buttons[10].button.m_object.ChangeSeq(93);
        // The effect is drawn after the popup and updated here, and _main later polls it with
        // isEnd.
        popup.draw();
        if(buttoneffect != null)
        {
            buttoneffect.Update();
            buttoneffect.Draw();
        }
    }

    /// <summary>
    /// Starts the popup's slide-in before the base class handling.
    /// </summary>
    public override void _startAnimeStartFunc()
    {
        popup.startPopUP();
        base._startAnimeStartFunc();
    }

    public override void _returnAnimeStartFunc()
    {
        // Registers _returnAnimeEndFunc to run when the popup's end animation finishes, then hands
        // over to the base class.
        popup.setEndMode(delegate
        {
            _returnAnimeEndFunc();
        });
        base._returnAnimeStartFunc();
    }

    public override void endFunc()
    {
        base.endFunc();
    }

    /// <summary>
    /// Reports whether the popup's slide in or out has finished, as GGenePopObject judges it.
    /// </summary>
    public override bool _isInOutAnimetionEnd()
    {
        return popup.isInOutEnd();
    }

    public override string getGuidanceText()
    {
        // A non-empty extraText takes priority over the fixed guidance string.
        if(extraText != string.Empty)
            return extraText;
        return "受け取るアイテムのソートが行えます。";
    }
    public override int getDrawState()
    {
        return 16;
    }

    /// <summary>
    /// Builds sprites and buttons in a fixed order, and their list positions are the indices used
    /// by _main, _draw and changeSortType, so inserting or reordering entries shifts every case.
    /// Every element loads the same uketori2.bytes animation file and picks its own sequence.
    /// </summary>
    void setObj(){
        List<GGenePopObject.PopupButton> buttons = new List<GGenePopObject.PopupButton>();
        List<GGenePopObject.PopupSprite> sprites = new List<GGenePopObject.PopupSprite>();

        //ポップ
        SpriteAnimeObject anim = new SpriteAnimeObject();
        GGenePopObject.PopupSprite sprite = new GGenePopObject.PopupSprite();
        GGenePopObject.PopupButton popbutton = new GGenePopObject.PopupButton();

        anim                = new SpriteAnimeObject();
        anim.LoadFromFile(  GameResourcesRoot.MENU_PATH + "data/anim/uketori2.bytes");
        anim.ChangeSeq(     29);
        anim.m_scale        = new Vector3(1.0f, 1.0f, 1.0f);
        anim.m_pos          = new Vector3(0.0f, 0.0f, 0.0f);
        sprite              = new GGenePopObject.PopupSprite();
        sprite.sprites      = anim;
        sprite.isInForm     = false;
        sprites.Add(sprite);

        anim                = new SpriteAnimeObject();
        anim.LoadFromFile(  GameResourcesRoot.MENU_PATH + "data/anim/uketori2.bytes");
        anim.ChangeSeq(     30);
        anim.m_scale        = new Vector3(1.0f, 1.0f, 1.0f);
        anim.m_pos          = new Vector3(350.0f, 115.0f, 0.0f);
        sprite              = new GGenePopObject.PopupSprite();
        sprite.sprites      = anim;
        sprite.isInForm     = false;
        sprites.Add(sprite);

        anim                = new SpriteAnimeObject();
        anim.LoadFromFile(  GameResourcesRoot.MENU_PATH + "data/anim/uketori2.bytes");
        // SORT.TIME is 0, so this is 55 + m_sort_type. For type 3 it shows sequence 58, the same
        // value changeSortType would set.
        anim.ChangeSeq(     (short)(SORT.TIME + 55 + m_sort_type));
        anim.m_scale        = new Vector3(1.0f, 1.0f, 1.0f);
        anim.m_pos          = new Vector3(358.0f, 122.0f, 0.0f);
        sprite              = new GGenePopObject.PopupSprite();
        sprite.sprites      = anim;
        sprite.isInForm     = false;
        sprites.Add(sprite);

        anim                = new SpriteAnimeObject();
        anim.LoadFromFile(  GameResourcesRoot.MENU_PATH + "data/anim/uketori2.bytes");
        anim.m_scale        = new Vector3(1.0f, 1.0f, 1.0f);
        // The starting frames of the direction pair depend on the incoming m_sort_ud, and match
        // what _main sets after a press.
        anim.ChangeSeq((short)(m_sort_ud == 0 ? 31:33));
        popbutton           = new GGenePopObject.PopupButton();
        popbutton.button.setSpriteAnime(anim, 0, 0, false, false);
        popbutton.button.Width       = 92.0f;
        popbutton.button.Height      = 42.0f;
        popbutton.button.Pos         = new Vector3(70.0f, 112.0f, 0.0f);
        popbutton.button.noTouchIndex = popbutton.button.onTouchIndex =  (short)(m_sort_ud == 0 ? 31 : 33) ;
        popbutton.button.m_touchSe   = 1;
        popbutton.isInForm           = false;
        buttons.Add(popbutton);

        anim                = new SpriteAnimeObject();
        anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/uketori2.bytes");
        anim.m_scale = new Vector3(1.0f, 1.0f, 1.0f);
        anim.ChangeSeq((short)(m_sort_ud == 0 ? 34 : 32));
        popbutton = new GGenePopObject.PopupButton();
        popbutton.button.setSpriteAnime(anim, 0, 0, false, false);
        popbutton.button.Width = 92.0f;
        popbutton.button.Height = 42.0f;
        popbutton.button.Pos = new Vector3(180.0f, 112.0f, 0.0f);
        popbutton.button.noTouchIndex = popbutton.button.onTouchIndex = (short)(m_sort_ud == 0 ? 34 : 32);
        popbutton.button.m_touchSe = 1;
        popbutton.isInForm = false;
        buttons.Add(popbutton);
        anim = new SpriteAnimeObject();
        anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/uketori2.bytes");
        anim.m_scale = new Vector3(1.0f, 1.0f, 1.0f);
        anim.ChangeSeq(47);
        popbutton = new GGenePopObject.PopupButton();
        popbutton.button.setSpriteAnime(anim, 0, 0, false, false);
        popbutton.button.Width = 96.0f;
        popbutton.button.Height = 40.0f;
        popbutton.button.Pos = new Vector3(520.0f, 112.0f, 0.0f);
        popbutton.button.noTouchIndex = 47 ;
        popbutton.button.onTouchIndex = 47;
        // Touch sound 4, shared with the reset and confirm buttons; the direction and rarity
        // buttons use 1.
        popbutton.button.m_touchSe = 4;
        popbutton.isInForm = false;
        buttons.Add(popbutton);
        //レアボタン
        float[] xpos = { 70.0f, 210.0f, 350.0f, 490.0f, 70.0f, 210.0f, 350.0f, 490.0f};
        short[] motionno = { 35, 36, 37, 38, 39, 40,76,92};
        for (int i = 0; i < 8; i++)
        {
            anim = new SpriteAnimeObject();
            anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/uketori2.bytes");
            anim.m_scale = new Vector3(1.0f, 1.0f, 1.0f);
            anim.ChangeSeq(motionno[i]);
            popbutton = new GGenePopObject.PopupButton();
            popbutton.button.setSpriteAnime(anim, 0, 0, false, false);
            popbutton.button.Width = 130.0f;
            popbutton.button.Height = 42.0f;
            popbutton.button.Pos = new Vector3(xpos[i], (i < 4) ? 233 : 308, 0.0f);
            popbutton.button.noTouchIndex = popbutton.button.onTouchIndex = motionno[i];
            popbutton.button.m_touchSe = 1;
            popbutton.isInForm = false;
            // For categories 0, 4, 5 and 6, rarity filtering is switched off: each button starts
            // on its second sequence (41 to 46, 77, 93), and m_active is false, which _draw also
            // reads.
            if(m_category == 0 || m_category == 4 || m_category == 5 || m_category ==6)
            {
                 if(i == 6)
                     popbutton.button.m_object.ChangeSeq(77);
                 else if(i == 7)
                     popbutton.button.m_object.ChangeSeq(93);
                 else
                    popbutton.button.m_object.ChangeSeq((short)(i + 41));
                popbutton.button.m_active = false;
            }
            buttons.Add(popbutton);

        }
        //すべてクリア
        anim = new SpriteAnimeObject();
        anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/uketori2.bytes");
        anim.m_scale = new Vector3(1.0f, 1.0f, 1.0f);
        anim.ChangeSeq(48);
        popbutton = new GGenePopObject.PopupButton();
        popbutton.button.setSpriteAnime(anim, 0, 0, false, false);
        popbutton.button.Width = 96.0f;
        popbutton.button.Height = 40.0f;
        popbutton.button.Pos = new Vector3(550.0f, 380.0f, 0.0f);
        popbutton.button.noTouchIndex = 48;
        popbutton.button.onTouchIndex = 48;
        popbutton.button.m_touchSe = 4;
        popbutton.isInForm = false;
        // For the same categories, the reset button is tinted 0x40 per colour channel and made
        // inactive.
        if (m_category == 0 || m_category == 4 || m_category == 5 || m_category == 6)
        {
            popbutton.button.m_object.color.set(0x40, 0x40, 0x40, 0xff);
            popbutton.button.m_active = false;
        }
        buttons.Add(popbutton);

        //決定
        anim = new SpriteAnimeObject();
        anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/uketori2.bytes");
        anim.m_scale = new Vector3(1.0f, 1.0f, 1.0f);
        anim.ChangeSeq(87);
        popbutton = new GGenePopObject.PopupButton();
        popbutton.button.setSpriteAnime(anim, 0, 0, false, false);
        popbutton.button.Width = 168.0f;
        popbutton.button.Height = 44.0f;
        popbutton.button.Pos = new Vector3(274.0f, 380.0f, 0.0f);
        popbutton.button.noTouchIndex = 87;
        popbutton.button.onTouchIndex = 87;
        popbutton.button.m_touchSe = 4;
        popbutton.isInForm = false;
        buttons.Add(popbutton);

        // Both lists are assigned first and init is called last, so the popup initialises with the
        // complete layout.
        popup.buttons = buttons;
        popup.sprites = sprites;
        popup.init();
    }
}

/// <summary>
/// Child chooser that lists sort types as buttons. Picking one plays an effect, then the popup
/// slides out and reports the index through EndCall from endFunc.
/// </summary>
internal class SortTypePopup : GGeneObjectInterface
{
    public GGenePopObject popup;
    public delegate void EndCall(int sort_tyep);
    EndCall endcall;
    int category;
    int sort_type;
    bool waitanime;
    SpriteAnimeObject buttoneffect;
    /// <summary>
    /// ButtonObj and button_flage are parallel lists: CreateButton adds one entry to each, so
    /// button index i, flag i and sort type i line up.
    /// </summary>
    List<GGenePopObject.PopupButton> ButtonObj = new List<GGenePopObject.PopupButton>();
    List<GGenePopObject.PopupSprite> SpriteObj = new List<GGenePopObject.PopupSprite>();
    List<bool> button_flage = new List<bool>();
    
    /// <summary>
    /// Slides in right to left and out left to right at speed 1.5. sort_type starts as the caller's
    /// current type.
    /// </summary>
    public SortTypePopup(int _category,int _slot_type, EndCall _endcall)
    {
        this.category = _category;
        this.endcall = _endcall;
        this.sort_type = _slot_type;
        this.popup = GGenePopObject.createObject(GGenePopObject.SLIDETYPE.RtoL, GGenePopObject.SLIDETYPE.LtoR, 1.5f);
    }

    public override void _init() {
        // Sprite 0 sits at the origin with sequence 54, and sprite 1 at (170, 80) with sequence
        // 84. Both are added before any button.
        GGenePopObject.PopupSprite sprite = new GGenePopObject.PopupSprite();
        sprite.sprites.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/uketori2.bytes");
        sprite.sprites.m_scale = new Vector3(1.0f, 1.0f, 1.0f);
        sprite.sprites.ChangeSeq(54);
        sprite.sprites.m_pos.Set(0.0f, 0.0f, 0.0f);
        sprite.sprites.Update();
        sprite.isInForm = false;
        SpriteObj.Add(sprite);
        sprite = new GGenePopObject.PopupSprite();
        sprite.sprites.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/uketori2.bytes");
        sprite.sprites.m_scale = new Vector3(1.0f, 1.0f, 1.0f);
        sprite.sprites.ChangeSeq(84);
        sprite.sprites.m_pos.Set(170.0f, 80.0f, 0.0f);
        sprite.sprites.Update();
        sprite.isInForm = false;
        SpriteObj.Add(sprite);
        // The category decides how many sort types are offered: 0, 5, 6 and 7 get only type 0; 1
        // and 2 get types 0 to 4; 3 gets 0 to 3; any other value gets 0 to 2.
        if (category == 0 || category == 5 || category == 6 || category == 7 )
        {
            CreateButton(0);
        }
        else if(category == 1 || category == 2)
        {
            for(int i =0 ;i < 5;i++)
                CreateButton(i);
        }
        else if(category == 3)
        {
            for(int i = 0;i < 4;i++)
                CreateButton(i);
        }
        else
        {
            for(int i = 0;i < 3;i++)
                CreateButton(i);
        }
        popup.buttons = ButtonObj;
        popup.sprites = SpriteObj;
        popup.init();

    }

    /// <summary>
    /// Places type n in a two-column grid: even types at x 180, odd types at x 380, with rows from
    /// _ypos (130, 190 and 250 for the pairs 0-1, 2-3 and 4-5). Type 3 gives x 380, y 190 and
    /// sequence 82 (79 + 3).
    /// </summary>
    void CreateButton(int _type)
    {
        float[] _ypos = { 130, 130, 190, 190, 250, 250 };
        SpriteAnimeObject anim = new SpriteAnimeObject();
        anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/uketori2.bytes");
        anim.ChangeSeq((short)(79 + _type));
        GGenePopObject.PopupButton popbuttonobj = new GGenePopObject.PopupButton();
        popbuttonobj.button = new IResTouchButton();
        popbuttonobj.button.setSpriteAnime(anim, 0, 0, false, false);
        popbuttonobj.button.Width = 160.0f;
        popbuttonobj.button.Height = 42.0f;
        popbuttonobj.button.noTouchIndex = (short)(79 + _type);
        popbuttonobj.button.onTouchIndex = (short)(79 + _type);
        popbuttonobj.button.Pos = new Vector3((_type % 2 == 0 ? 180 : 380), _ypos[_type], 0.0f);
        popbuttonobj.button.m_touchSe = 1;
        popbuttonobj.isInForm = false;
        ButtonObj.Add(popbuttonobj);
        // Keeps button_flage one-to-one with ButtonObj, which _main indexes with the same i.
        button_flage.Add(false);

    }

    public override void _main(IResInput input)
    {
        // A pending selection completes once its effect ends: the flag's index becomes sort_type
        // and the slide-out starts. The caller learns of it only in endFunc.
        for(int i = 0; i < button_flage.Count;i++)
        {
            // buttoneffect is non-null whenever a flag is set, and only one flag can be set at a
            // time because a press requires waitanime to be false.
            if(button_flage[i] && buttoneffect.isEnd())
            {
                waitanime = false;
                button_flage[i] = false;
                buttoneffect = null;
                sort_type = i;
                _returnAnimeStartFunc();
            }
        }
        // The break takes at most one press per frame and starts effect sequence 75 at the pressed
        // button.
        for (int i = 0; i < this.popup.buttons.Count; i++)
        {
            if (this.popup.buttons[i].button.isTouchUp(input) && !waitanime)
            {
                waitanime = true;
                button_flage[i] = true;
                buttoneffect = new SpriteAnimeObject();
                buttoneffect.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/uketori2.bytes");
                buttoneffect.ChangeSeq(75);
                buttoneffect.m_pos = popup.buttons[i].button.Pos;
                buttoneffect.m_scale = new Vector3(1.0f, 1.0f, 1.0f);
                buttoneffect.m_speed = GameParameter.button_effect_speed;
                buttoneffect.Update();
                break;
            }
        }

    }
    public override void _draw()
    {
        popup.draw();
        if (buttoneffect != null)
        {
            buttoneffect.Update();
            buttoneffect.Draw();
        }
    }

    public override void _startAnimeStartFunc()
    {
        popup.startPopUP();
        base._startAnimeStartFunc();
    }

    public override void _returnAnimeStartFunc()
    {
        popup.setEndMode(delegate
        {
            _returnAnimeEndFunc();
        });
        base._returnAnimeStartFunc();
    }

    public override void endFunc()
    {
        // endcall runs whenever endFunc does, so the caller always receives sort_type; if nothing
        // was picked, that is the type given to the constructor.
        endcall(sort_type);
        base.endFunc();
    }

    public override bool _isInOutAnimetionEnd()
    {
        return popup.isInOutEnd();
    }

    public override string getGuidanceText()
    {
        return "ソート方法を指定してください｡";
    }
    public override int getDrawState()
    {
        // Returns the same draw state value as SortandFilterPopup.
        return 16;
    }

}
