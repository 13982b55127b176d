/// <summary>
/// A three-tab selection screen that slides in from the right, hands input to a StrengthenList3
/// child list, then slides back out and passes on any chosen id. main steps a mode counter: mode 0
/// slides the panel in, mode 1 runs the list, mode 2 slides it out, and mode 3 finishes and calls
/// the base callbacks. Touching a tab other than the current one rebuilds the child list for that
/// tab, while change_tag and _draw keep the tab sprites and positions in step with tag and
/// m_offset. In tutorial mode a navi text and then a finger animation overlay the list until the
/// list opens its detail object.
/// </summary>
public class DevelopSelect : NEWStrengthenListObject_overlap
{
    /// <summary>
    /// Tutorial text overlay, created only when tutorial is nonzero and cleared once the list's
    /// m_detaileObj3 appears.
    /// </summary>
    private TutorialNaviObject m_navi;

    /// <summary>
    /// Pointer animation shown after the navi text ends, created lazily on the first frame after
    /// that.
    /// </summary>
    private FingerAnimObject m_finger;

    /// <summary>
    /// Child list for the current tab; a tab switch replaces it, and its m_anim_offset.x follows
    /// m_offset.x so it slides with the panel.
    /// </summary>
    private StrengthenList3 obj2;

    public DevelopSelect(MenuScene _manager, bool _selectable, byte _cardType, System.Collections.Generic.List<string> _selectCardList, int _tag, byte _tutorial = 0, bool _g_menu = false) : base(_manager, _selectable, _cardType, _selectCardList, _tag, _tutorial, _g_menu)
    {
        this.manager = _manager;
        this.selectable = _selectable;
        this.cardType = _cardType;
        this.selectCardList = _selectCardList;
        this.tag = (StrengthenList.TAG)_tag;
        this.tutorial = _tutorial;
        this.g_menu = _g_menu;
        // The panel starts fully off screen at (720, 100), and each axis moves 1/15 of that per
        // frame, so x moves 48 and y about 6.67, and the slide takes 15 frames.
        this.m_offset.x = 720f;
        this.m_offset.y = 100f;
        this.m_speed.x = this.m_offset.x / 15f;
        this.m_speed.y = this.m_offset.y / 15f;
        // setup_obj reads tag, tutorial and the other fields assigned above, so it has to run
        // after them.
        this.setup_obj();
        if (this.tutorial != 0)
        {
            this.m_navi = new TutorialNaviObject(TutorialTextDataBase.createTutorialText2(new int[]
            {
                18
            }), false, false);
        }
    }

    /// <summary>
    /// Runs one frame; only one stage's logic runs per call, in the order push animation, slide-in,
    /// list, slide-out, finish.
    /// </summary>
    public override void main(IResInput input)
    {
        if (this.m_end)
        {
            return;
        }
        // When the base reports the end, the screen stops for good; with g_menu set it also clears
        // the menu scene's on_menu flag.
        if (this.isEnd())
        {
            this.m_end = true;
            if (this.g_menu)
            {
                MenuScene.m_instance.on_menu = false;
            }
            return;
        }
        // While a push animation plays nothing else is updated, and once it ends the panel goes
        // straight to the slide-out stage.
        if (this.m_push_anim != null)
        {
            if (this.m_push_anim.isEnd())
            {
                this.m_push_anim = null;
                this.m_mode = 2;
            }
            return;
        }
        if (this.m_mode == 0)
        {
            // CLAMP keeps the offset between 0 and its start value, so the last step lands exactly
            // on 0 even though 720 isn't reached in whole steps on every axis.
            this.m_offset.x = IRes.Math.Common.CLAMP(720f, 0f, this.m_offset.x - this.m_speed.x);
            this.m_offset.y = IRes.Math.Common.CLAMP(100f, 0f, this.m_offset.y - this.m_speed.y);
            if (this.obj2 != null)
            {
                this.obj2.m_anim_offset.x = this.m_offset.x;
            }
            if (this.m_offset.x <= 0f)
            {
                this.m_mode = 1;
            }
            return;
        }
        if (this.m_mode == 1)
        {
            // Called on every frame spent in mode 1, not just once.
            this._startAnimeEndFunc();
            // In tutorial mode the list gets input only after the navi text is gone or finished,
            // so the player can't act on the list while the text is up.
            if (this.tutorial != 0)
            {
                if (this.m_navi == null)
                {
                    this.obj2.main(input);
                }
                else if (this.m_navi.getEndCheck())
                {
                    this.obj2.main(input);
                }
            }
            else
            {
                this.obj2.main(input);
            }
            // Once the list finishes, the slide-out starts; otherwise the frame goes on to the
            // tutorial and tab handling below.
            if (this.obj2.m_isEnd)
            {
                this.m_mode = 2;
                return;
            }
        }
        else if (this.m_mode == 2)
        {
            // Only x slides back out, so y stays at 0, and the stage ends once x reaches 720, 15
            // frames later.
            this.m_offset.x = IRes.Math.Common.CLAMP(720f, 0f, this.m_offset.x + this.m_speed.x);
            if (this.obj2 != null)
            {
                this.obj2.m_anim_offset.x = this.m_offset.x;
            }
            if (this.m_offset.x >= 720f)
            {
                this.m_mode = 3;
            }
        }
        else if (this.m_mode == 3)
        {
            this.m_end = true;
            // Series numbers held statically on StrengthenList2 are reset to 0 so the next list
            // opens from the start.
            StrengthenList2.m_seriesNo_unit = 0;
            StrengthenList2.m_seriesNo_chara = 0;
            StrengthenList2.m_seriesNo_ship = 0;
            // The saved id is handed to CBBaseCard only when m_save_data isn't empty; the list's
            // callback fills it.
            if (this.m_save_data != string.Empty)
            {
                this.CBBaseCard(this.m_save_data);
            }
            this._returnAnimeEndFunc();
            return;
        }
        if (this.tutorial != 0 && this.m_navi != null)
        {
            // While the navi text runs it takes the input and returns early, so tabs and LM_base
            // get no update that frame.
            if (!this.m_navi.getEndCheck())
            {
                this.m_navi.main(input);
                return;
            }
            if (this.m_finger == null)
            {
                this.m_finger = new FingerAnimObject(80f, 150f, 135f);
            }
            else
            {
                this.m_finger.main();
                // Both tutorial overlays are dropped once the list has opened its detail object,
                // which ends the guidance.
                if (this.obj2.m_detaileObj3 != null)
                {
                    this.m_finger = null;
                    this.m_navi = null;
                }
            }
        }
        if (this.LM_base != null)
        {
            this.LM_base.main(null);
        }
        // Tab index 0 sets MS, 1 sets CHARA and 2 sets WS; the current tab's index is skipped, so
        // it can't be touched again.
        for (int i = 0; i < 3; i++)
        {
            if (this.tag != StrengthenList.TAG.MS || i != 0)
            {
                if (this.tag != StrengthenList.TAG.WS || i != 2)
                {
                    if (this.tag != StrengthenList.TAG.CHARA || i != 1)
                    {
                        // In tutorial mode the loop stops at index 1 unless that is the current
                        // tab; for example with tag MS no tab can be touched, and only with tag
                        // CHARA is index 2 reachable.
                        if (this.tutorial != 0 && i == 1)
                        {
                            break;
                        }
                        if (this.m_tags[i].isTouchUp(input))
                        {
                            if (i == 0)
                            {
                                this.tag = StrengthenList.TAG.MS;
                            }
                            else if (i == 2)
                            {
                                this.tag = StrengthenList.TAG.WS;
                            }
                            else
                            {
                                this.tag = StrengthenList.TAG.CHARA;
                            }
                            this.change_tag();
                            // A fresh list replaces the old one, and the callback ignores "-1", so
                            // m_save_data keeps "-1" until the new list reports a real id.
                            this.m_save_data = "-1";
                            this.obj2 = new StrengthenList3(this.manager, this.selectable, this.cardType, this.tag, this.selectCardList, this.tutorial);
                            this.obj2.setCBBaseCard(delegate (string id)
                            {
                                if (id != "-1")
                                {
                                    this.m_save_data = id;
                                }
                            });
                            this.obj2.init();
                            // Returns at once so the new list isn't run or checked until the next
                            // frame.
                            return;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Builds the three tab buttons from the same animation file, then the first child list. For
    /// each tab, the lower sequence of its pair (43, 45 or 47) is used when that tab is current and
    /// the higher one (44, 46, 48) otherwise.
    /// </summary>
    public override void setup_obj()
    {
        for (int i = 0; i < 3; i++)
        {
            SpriteAnimeObject spriteAnimeObject = new SpriteAnimeObject();
            spriteAnimeObject.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
            short seq = 0;
            if (i == 0)
            {
                if (this.tag == StrengthenList.TAG.MS)
                {
                    seq = 43;
                }
                else
                {
                    seq = 44;
                }
            }
            else if (i == 2)
            {
                if (this.tag == StrengthenList.TAG.WS)
                {
                    seq = 47;
                }
                else
                {
                    seq = 48;
                }
            }
            else if (this.tag == StrengthenList.TAG.CHARA)
            {
                seq = 45;
            }
            else
            {
                seq = 46;
            }
            spriteAnimeObject.ChangeSeq(seq);
            IResTouchButton iResTouchButton = new IResTouchButton();
            iResTouchButton.Width = 100f;
            iResTouchButton.Height = 40f;
            iResTouchButton.setSpriteAnime(spriteAnimeObject, 0f, 0f, false, false);
            iResTouchButton.noTouchIndex = iResTouchButton.onTouchIndex = seq;
            // This position is only a start value, because _draw sets every tab's position again
            // on each frame.
            iResTouchButton.Pos = new UnityEngine.Vector3(15f, 5f, 0f);
            iResTouchButton.m_touchSe = 1;
            this.m_tags.Add(iResTouchButton);
        }
        // obj2 is created here, so later code in main and _draw can use it without a null check.
        this.obj2 = new StrengthenList3(this.manager, this.selectable, this.cardType, this.tag, this.selectCardList, this.tutorial);
        this.obj2.init();
        this.obj2.setCBBaseCard(delegate (string id)
        {
            if (id != "-1")
            {
                this.m_save_data = id;
            }
        });
    }

    /// <summary>
    /// Uses the same tab-to-sequence mapping as setup_obj, and the two need to stay in step. Both
    /// touch indices get the same sequence, so a tab looks the same pressed or not, and Update
    /// refreshes the sprite after the sequence change.
    /// </summary>
    public override void change_tag()
    {
        for (int i = 0; i < 3; i++)
        {
            short seq = 0;
            if (i == 0)
            {
                if (this.tag == StrengthenList.TAG.MS)
                {
                    seq = 43;
                }
                else
                {
                    seq = 44;
                }
            }
            else if (i == 2)
            {
                if (this.tag == StrengthenList.TAG.WS)
                {
                    seq = 47;
                }
                else
                {
                    seq = 48;
                }
            }
            else if (this.tag == StrengthenList.TAG.CHARA)
            {
                seq = 45;
            }
            else
            {
                seq = 46;
            }
            this.m_tags[i].m_object.ChangeSeq(seq);
            IResTouchButton iResTouchButton = this.m_tags[i];
            short onTouchIndex = seq;
            short noTouchIndex = seq;
            iResTouchButton.noTouchIndex = noTouchIndex;
            iResTouchButton.onTouchIndex = onTouchIndex;
            this.m_tags[i].m_object.Update();
        }
    }

    public override void _draw()
    {
        if (this.m_end)
        {
            return;
        }
        for (int i = 0; i < 3; i++)
        {
            if (this.m_tags[i] != null)
            {
                // Tabs sit 100 apart, the same as their width, starting at x 15 plus the slide
                // offset; for example tab 2 with no offset is at (215, 5).
                this.m_tags[i].Pos.Set((float)(15 + i * 100) + this.m_offset.x, 5f + this.m_offset.y, 0f);
                this.m_tags[i].draw();
                this.m_tags[i].draw();
            }
        }
        if (this.LM_base != null)
        {
            // The base layer follows only the horizontal slide, while the tabs also follow the
            // vertical one.
            this.LM_base.pos.set(0f + this.m_offset.x, 0f, 0f);
            this.LM_base.draw();
        }
        // The push animation is advanced inside _draw, so main only checks whether it has ended.
        if (this.m_push_anim != null)
        {
            this.m_push_anim.Update();
            this.m_push_anim.Draw();
        }
        this.obj2.draw();
        // The navi text is drawn while it runs, and after it ends the finger is drawn until both
        // are cleared in main.
        if (this.tutorial != 0 && this.m_navi != null)
        {
            if (!this.m_navi.getEndCheck())
            {
                IRes2DManager.sendBuffer();
                this.m_navi.draw();
            }
            else if (this.m_finger != null)
            {
                this.m_finger.draw();
            }
        }
    }

    /// <summary>
    /// Returns the prompt for the current tab, and any tag other than MS or WS gets the CHARA text.
    /// </summary>
    public override string getGuidanceText()
    {
        if (this.tag == StrengthenList.TAG.MS)
        {
            return "開発元となるMSを選択してください｡武装開発可能な開発元ユニットのリストを表示しています｡";
        }
        if (this.tag == StrengthenList.TAG.WS)
        {
            return "開発元となる戦艦を選択してください｡武装開発可能な開発元ユニットのリストを表示しています｡";
        }
        return "昇格するキャラクターを選択してください｡昇格可能なキャラクターのリストを表示しています｡";
    }
}
