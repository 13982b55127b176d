/*
 * Builds a battle panel that lists each non-ship side-0 unit whose unit rarity equals the rarity
 * constant, and lets the player tap one to trigger its special attack. createObject collects those
 * units into sfr_num_temp (one entry per unit, giving the slot order) and sfr_num (one entry per
 * remaining use, two when the character rarity also matches). SetObjects then builds slot sprites
 * and touch areas parented under move_base. reset greys out and strips uses from dead or spent
 * units and rebuilds the star icons, while exec drives the slide animations and, through the
 * window frame's callback, frame_main consumes a use on tap. endMode starts the exit animation,
 * and isEnd reports true once it finishes.
 */
using ZenleVo;
using System;
using System.Collections.Generic;
using UnityEngine;

public class SpAttackInformation : EventManager.EventObjectInterface
{
    /// <summary>
    /// Units qualify only when their unit rarity equals this value, and the same value decides
    /// whether the character grants a second use.
    /// </summary>
    private const byte rarity = 8;
    private const int SPEED = 10;
    public IRes_TransAnimeObject move_base_anim;
    public IRes_TransAnimeObject move_button_anim;
    private SpriteAnimeObject m_push_anim;
    private IResTouchButton m_botton_1;
    private IRes_AnimeObject title = new IRes_AnimeObject(new IRes.Math.Vector3(0f, 0f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/battle2.bytes", new Color(1f, 1f, 1f, 1f), 1, 1f, true);
    private List<IRes_Object> ms_info_list = new List<IRes_Object>();
    private List<IRes_Sprite> ms_texture_list = new List<IRes_Sprite>();
    private List<IRes_Sprite> char_texture_list = new List<IRes_Sprite>();
    private List<IRes_AnimeObject> star_back = new List<IRes_AnimeObject>();
    private List<IRes_AnimeObject> tile = new List<IRes_AnimeObject>();
    private List<IRes_UnityTouchState> ms_touch_list = new List<IRes_UnityTouchState>();
    private List<string> sts_list = new List<string>();
    private List<string> name_list = new List<string>();
    /// <summary>
    /// Remaining uses per slot, recomputed by reset from sfr_num; draw reads it to choose which
    /// stars are bright.
    /// </summary>
    private List<int> attack_count = new List<int>();
    private List<int> attack_count_save = new List<int>();
    private List<IRes_AnimeObject> attack_count_anim = new List<IRes_AnimeObject>();
    /// <summary>
    /// One list of star icons per slot, sized from attack_count_save so a two-use unit always shows
    /// two stars.
    /// </summary>
    private List<List<IRes_AnimeObject>> star_anim = new List<List<IRes_AnimeObject>>();
    private IResWindowFrame frame = new IResWindowFrame();
    private IRes_Object backObj = new IRes_Object(new IRes.Math.Vector3(560f, 30f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f);
    private IRes_AnimeObject backButton = new IRes_AnimeObject(new IRes.Math.Vector3(0f, 0f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/close.bytes", new Color(1f, 1f, 1f, 1f), 0, 1f, true);
    private IRes_UnityTouchState backButtonTouch = new IRes_UnityTouchState(new IRes.Math.Vector3(0f, 0f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, new Vector2(30f, 30f), -1, new Vector2[]
    {new Vector2(0f, 0f), new Vector2(60f, 0f), new Vector2(60f, 60f), new Vector2(0f, 60f)});
    
    private bool m_waitMode;
    private bool m_touchFlag;
    private bool m_anim_end;
    private float m_anim_offset;
    private byte m_anim_move;
    private SpriteAnimeObject m_anim = new SpriteAnimeObject();
    private SpriteAnimeObject m_touch = new SpriteAnimeObject();
    private int m_mode;
    public IRes_AnimeObject move_base = new IRes_AnimeObject(new IRes.Math.Vector3(0f, 0f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, string.Empty, new Color(1f, 1f, 1f, 1f), 0, 1f, true);
    public IRes_Object m_originalPosition = new IRes_Object(120f, 120f);
    public IRes_AnimeObject move_button = new IRes_AnimeObject(new IRes.Math.Vector3(0f, 0f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, string.Empty, new Color(1f, 1f, 1f, 1f), 0, 1f, true);
    private int m_button_mode;
    private bool m_end_mode;
    private bool m_change_mode;
    private float m_color = -1f;
    /// <summary>
    /// Unit indices into the side-0 unit array, repeated once per remaining use; Remove takes out
    /// one occurrence per attack, and Contains tells whether any use is left.
    /// </summary>
    public List<int> sfr_num = new List<int>();
    /// <summary>
    /// One entry per qualifying unit in scan order; slot i in every per-slot list refers to
    /// units[sfr_num_temp[i]].
    /// </summary>
    private List<int> sfr_num_temp = new List<int>();
    public int sfrCount;
    public bool m_isSfrFlg;

    public static SpAttackInformation createObject()
    {
        SpAttackInformation spAttackInformation = new SpAttackInformation();
        spAttackInformation.m_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/hensei2.bytes");
        spAttackInformation.m_anim.m_pos.Set(0f, 0f, 0f);
        spAttackInformation.m_anim.m_scale.Set(1f, 1f, 1f);
        spAttackInformation.m_anim.ChangeSeq(74);
        spAttackInformation.m_anim.Update();
        spAttackInformation.m_anim_end = false;

        spAttackInformation.m_anim_offset = -720f;
        spAttackInformation.m_anim_move = 0;
        // Slides the panel base from x -720 at key time 0 to x 0 at key time 30; the button
        // animation below mirrors this from x 720.
        spAttackInformation.move_base_anim = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal, 1f, spAttackInformation.move_base, 0, new float[]
		{
			0f,
			30f
		}, new UnityEngine.Vector3[]
		{
			new UnityEngine.Vector3(-720f, 0f, 0f),
			new UnityEngine.Vector3(0f, 0f, 0f)
		});
        spAttackInformation.move_base_anim.update();
        spAttackInformation.move_button_anim = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal, 1f, spAttackInformation.move_button, 0, new float[]
		{
			0f,
			30f
		}, new UnityEngine.Vector3[]
		{
			new UnityEngine.Vector3(720f, 0f, 0f),
			new UnityEngine.Vector3(0f, 0f, 0f)
		});
        spAttackInformation.move_button_anim.update();
        SpriteAnimeObject spriteAnimeObject = new SpriteAnimeObject();
        spriteAnimeObject.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/jouken2.bytes");
        spriteAnimeObject.ChangeSeq(1);
        spAttackInformation.m_botton_1 = new IResTouchButton();
        spAttackInformation.m_botton_1.Width = 100f;
        spAttackInformation.m_botton_1.Height = 30f;
        spAttackInformation.m_botton_1.setSpriteAnime(spriteAnimeObject, 0f, 0f, false, false);
        spAttackInformation.m_botton_1.noTouchIndex = 1;
        spAttackInformation.m_botton_1.onTouchIndex = 1;
        spAttackInformation.m_botton_1.Pos = new Vector3(610f, 440f, 0f);
        spAttackInformation.m_botton_1.m_touchSe = 1;
        // Side-0 units; the loop index i is the unit index stored in sfr_num and sfr_num_temp.
        List<BattleUnit> arrys = BattleScene.getUnitManager().getArrys(0);
        string names = string.Empty;
        
        for (int i = 0; i < arrys.Count; i++)
        {
            // For example, unit 3 with both unit and character at the rarity value adds 3 twice to
            // sfr_num and once to sfr_num_temp, giving it two uses.
            if (arrys[i].m_machine.m_unit.getRarity() == rarity && !arrys[i].isShip())
            {
                spAttackInformation.m_isSfrFlg = true;
                spAttackInformation.sfr_num.Add(i);
                if (arrys[i].m_machine.m_chara.getRarity() == rarity)
                {
                    spAttackInformation.sfr_num.Add(i);
                }
                spAttackInformation.sfr_num_temp.Add(i);
                names = arrys[i].m_machine.m_unit.getWeaponName();
                spAttackInformation.sts_list.Add(SpWeaponName(names));
            }
        }
        spAttackInformation.sfrCount = spAttackInformation.sfr_num_temp.Count;
        spAttackInformation.frame.setWindowSize(550f, 500f, 550f, 500f);
        spAttackInformation.frame.addObject(new IResCallBackObject(new IResCallBackObject.MainCallBack(spAttackInformation.frame_main), new IResCallBackObject.DrawCallBack(spAttackInformation.frame_draw)));
        spAttackInformation.frame.drawScrollBerHeight = false;
        spAttackInformation.frame.drawScrollBerWidth = false;
        spAttackInformation.frame.drawBackSprite = false;
        // Title and m_originalPosition hang off move_base, while the back button and its touch
        // area hang off backObj, which hangs off move_button, so each slide animation carries its
        // own group.
        spAttackInformation.title.root = spAttackInformation.move_base;
        spAttackInformation.backObj.root = spAttackInformation.move_button;
        spAttackInformation.backButton.root = spAttackInformation.backObj;
        spAttackInformation.backButtonTouch.root = spAttackInformation.backObj;
        spAttackInformation.m_originalPosition.root = spAttackInformation.move_base;
        // SetObjects must run after sfrCount is set, because it loops up to that count and indexes
        // sfr_num_temp.
        spAttackInformation.SetObjects(arrys);
        // Snapshot of starting uses per unit (1 or 2); reset builds the star icons from this and
        // only continueCount rebuilds it, so the star count stays fixed between continues.
        for (int i = 0; i < spAttackInformation.sfrCount; i++)
        {
            spAttackInformation.attack_count_save.Add(spAttackInformation.AttackCount(spAttackInformation.sfr_num_temp[i], spAttackInformation.sfr_num));
        }
        return spAttackInformation;
    }

    /// <summary>
    /// Counts how often sfr_no appears in sfrList, which equals that unit's remaining uses; for
    /// example, [2, 2, 5] gives 2 for unit 2, 1 for unit 5 and 0 for any other index.
    /// </summary>
    public int AttackCount(int sfr_no, List<int> sfrList)
    {
        List<int> list = new List<int>();
        foreach (int item in sfrList)
        {
            if (item == sfr_no)
            {
                list.Add(item);
            }
        }
        return list.Count;
    }

    /// <summary>
    /// Rebuilds the unit lists and restores full uses; star_back is not cleared here, and
    /// attack_count_save is rebuilt to match the new list.
    /// </summary>
    public void continueCount()
    {
        // The per-slot lists are cleared so SetObjects rebuilds them from index 0 and slot i lines
        // up again with sfr_num_temp[i].
        sfr_num.Clear();
        sfr_num_temp.Clear();
        sts_list.Clear();
        ms_info_list.Clear();
        ms_texture_list.Clear();
        char_texture_list.Clear();
        ms_touch_list.Clear();
        name_list.Clear();
        tile.Clear();
        attack_count.Clear();

        List<BattleUnit> arrys = BattleScene.getUnitManager().getArrys(0);
        string names = string.Empty;
        for (int i = 0; i < arrys.Count; i++)
        {
            if (arrys[i].m_machine.m_unit.getRarity() == rarity && !arrys[i].isShip())
            {
                this.sfr_num.Add(i);
                if (arrys[i].m_machine.m_chara.getRarity() == rarity)
                {
                    this.sfr_num.Add(i);
                }
                this.sfr_num_temp.Add(i);
                names = arrys[i].m_machine.m_unit.getWeaponName();
                this.sts_list.Add(SpWeaponName(names));
            }
        }
        
        sfrCount = sfr_num_temp.Count;
        // SetObjects reads sfrCount, so it must come after the count is refreshed.
        SetObjects(arrys);
        attack_count_save.Clear();
        for (int i = 0; i < sfrCount; i++)
        {
            attack_count_save.Add(AttackCount(sfr_num_temp[i], sfr_num));
        }
    }

    /// <summary>
    /// Appends one set of slot objects per qualifying unit and never clears, so callers empty the
    /// lists first to keep slot i aligned. Each slot's info object is placed by the grid layout and
    /// parented to m_originalPosition, and every sprite, touch area, star background and tile of
    /// that slot is parented to the info object.
    /// </summary>
    private void SetObjects(List<BattleUnit> units)
    {
        for (int i = 0; i < sfrCount; i++)
        {
            this.ms_info_list.Add(new IRes_Object(GetLayoutPositionX(i, 75), GetLayoutPositionY(i, 0)));
            this.ms_texture_list.Add(new IRes_Sprite(0f, 0f, "tex/tip/unit/mst_3.png", 63f, 63f));
            this.char_texture_list.Add(new IRes_Sprite(0f, 0f, "tex/tip/chara/ct_0.png", 63f, 63f));
            this.star_back.Add(new IRes_AnimeObject(0f, 0f, "menu/data/anim/battle2.bytes", 2));
            this.tile.Add(new IRes_AnimeObject(0f, 0f, "menu/data/anim/battle2.bytes", 0));
            // The touch rectangle is 130 by 70, matching the shape points below.
            this.ms_touch_list.Add(new IRes_UnityTouchState(-65f, 0f, 65f, 35f, new Vector2[]
			{
				new Vector2(0f, 0f),
				new Vector2(130f, 0f),
				new Vector2(130f, 70f),
				new Vector2(0f, 70f)
			}));
            MachineParameter machine = units[this.sfr_num_temp[i]].m_machine;
            this.name_list.Add(machine.m_unit.getName());
            // The placeholder paths given to the constructors are replaced here by the unit's and
            // character's thumbnail paths.
            this.ms_texture_list[i].path = GameParameter.createUnitThumbnailPath(machine.m_unit.getID(), true);
            this.char_texture_list[i].path = GameParameter.createCharaThumbnailPath(machine.m_chara.getID(), true, false);
            IRes_Object root = this.ms_info_list[i];
            root.root = this.m_originalPosition;
            this.ms_texture_list[i].root = root;
            this.char_texture_list[i].root = root;
            this.ms_touch_list[i].root = root;
            this.star_back[i].root = root;
            this.tile[i].root = root;
        }
    }


    /// <summary>
    /// Indices 0 to 5 keep their position and later ones shift by one, so layout cell 6 (row 2,
    /// column 0) stays empty; for example, index 6 maps to cell 7.
    /// </summary>
    private int GetLayoutIndex(int index)
    {
        return index < 6 ? index : index + 1;
    }

    /// <summary>
    /// Three columns 165 apart; for example, index 4 with offset 75 maps to cell 4, column 1,
    /// giving x = 75 + 165 = 240.
    /// </summary>
    private float GetLayoutPositionX(int index, int offsetX)
    {
        return offsetX + (GetLayoutIndex(index) % 3) * 165;
    }

    /// <summary>
    /// Rows are 100 apart; for example, index 6 maps to cell 7, row 2, giving y = offset + 200.
    /// </summary>
    private float GetLayoutPositionY(int index, int offsetY)
    {
        return offsetY + (GetLayoutIndex(index) / 3) * 100;
    }

    

    /// <summary>
    /// Prepares the panel for display: it checks each slot's unit, greys out and strips uses where
    /// needed, recomputes remaining uses, rebuilds the star icons and rewinds both slide animations
    /// to mode 0.
    /// </summary>
    public void reset()
    {
        this.m_color = -1f;
        this.m_touchFlag = false;
        this.m_waitMode = true;

        this.m_mode = 10;
        this.resetEnd();
        this.attack_count.Clear();
        List<BattleUnit> arrys = BattleScene.getUnitManager().getArrys(0);
        for (int i = 0; i < this.sfrCount; i++)
        {
            // A slot is disabled when its unit is dead or has no use left in sfr_num.
            if (!arrys[this.sfr_num_temp[i]].isAlive() || !this.sfr_num.Contains(this.sfr_num_temp[i]))
            {
                this.ms_texture_list[i].setColor(0.5f, 0.5f, 0.5f, 0.5f);
                this.char_texture_list[i].setColor(0.5f, 0.5f, 0.5f, 0.5f);
                // While m_state is 6 the unit keeps any entries it still has; otherwise every
                // remaining occurrence is removed, and the loop is needed because Remove takes out
                // only one.
                if (arrys[this.sfr_num_temp[i]].m_state != 6)
                {
                    while (this.sfr_num.Contains(this.sfr_num_temp[i]))
                    {
                        this.sfr_num.Remove(this.sfr_num_temp[i]);
                    }
                }
                // Disabled slots show star background sequence 3 instead of 2.
                this.star_back[i].anim.ChangeSeq(3);
            }
            else
            {
                this.ms_texture_list[i].setColor(1f, 1f, 1f, 1f);
                this.char_texture_list[i].setColor(1f, 1f, 1f, 1f);
                this.star_back[i].anim.ChangeSeq(2);
            }
            // For example, sfr_num [2, 5, 5] with slots [2, 5] gives attack_count [1, 2].
            this.attack_count.Add(this.AttackCount(this.sfr_num_temp[i], this.sfr_num));
        }
        this.star_anim.Clear();
        // Stars are built from the saved starting counts rather than the remaining counts, so
        // spent uses still draw as dimmed stars.
        for (int i = 0; i < this.attack_count_save.Count; i++)
        {
            List<IRes_AnimeObject> list = new List<IRes_AnimeObject>();
            for (int j = 0; j < this.attack_count_save[i]; j++)
            {
                list.Add(new IRes_AnimeObject(new IRes.Math.Vector3(0f, 0f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/battle2.bytes", new Color(1f, 1f, 1f, 1f), 4, 1f, true));
            }
            this.star_anim.Add(list);
        }
        for (int i = 0; i < this.star_anim.Count; i++)
        {
            foreach (IRes_AnimeObject anim in this.star_anim[i])
            {
                // Each star list is parented to the matching slot's info object, which relies on
                // star_anim and ms_info_list sharing the same slot order.
                anim.root = this.ms_info_list[i];
            }
        }
        if (this.m_mode > 0)
        {
            this.m_mode = 10;
            // Mode 0 with end cleared replays the slide-in; endMode and changeMode use mode 1.
            this.move_base_anim.mode = 0;
            this.move_base_anim.end = false;
            this.move_button_anim.mode = 0;
            this.move_button_anim.end = false;
            this.m_end_mode = false;
            this.m_change_mode = false;
            SpriteAnimeObject spriteAnimeObject = new SpriteAnimeObject();
            spriteAnimeObject.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/jouken2.bytes");
            spriteAnimeObject.ChangeSeq(14);
        }
    }

    /// <summary>
    /// Returns the text after the last comma, the whole string when there is no comma, or "ー" for
    /// null; for example, "A,B,C" gives "C", and "A," gives an empty string because Split keeps the
    /// trailing empty part.
    /// </summary>
    public static string SpWeaponName(string names)
    {
        string result;
        
        if (names == null) {
            return "ー";
        } 
        
        if (!names.Contains(","))
        {
            result = names;
        }
        else
        {
            string[] array = names.Split(new char[] { ',' });
            result = array[array.Length - 1];
        }
        return result;
    }

    public void load()
    {
    }

    /// <summary>
    /// True only after endMode has run and the base slide animation has finished.
    /// </summary>
    public bool isEnd()
    {
        return this.endModeEnd();
    }

    public bool isActive()
    {
        return true;
    }

    /// <summary>
    /// Per-frame input handling. It records any touch, advances both slide animations, then stops
    /// early once ending. A pending press animation blocks other input until it ends, and if the
    /// button mode is 0 when it ends, the exit starts. Otherwise the back button can start the
    /// exit, and the window frame runs, which calls frame_main for slot taps.
    /// </summary>
    public void exec(IResInput input)
    {
        if (input.m_state == IResInput.InputTouchState.INPUT_STATE_TOUCH)
        {
            this.m_touchFlag = true;
        }
        // The slides keep advancing after m_end_mode is set, which is what lets endModeEnd
        // eventually return true.
        this.move_base_anim.update();
        this.move_button_anim.update();
        if (this.m_end_mode)
        {
            return;
        }
        // Called for its side effect of finishing a change transition; the return value is
        // ignored.
        this.changeModeEnd();
        if (this.m_push_anim != null)
        {
            if (this.m_push_anim.isEnd())
            {
                this.m_push_anim = null;
                if (this.m_button_mode == 0)
                {
                    this.endMode();
                }
            }
            return;
        }
        if (this.backButtonTouch.isTouchUp(input))
        {
            this.endMode();
        }
        this.m_anim.Update();
        this.frame.main(input);
    }

    public int getPriority()
    {
        return 700;
    }

    /// <summary>
    /// Returns EVENT_STOP while the panel is running and EVENT_NONE once isEnd is true.
    /// </summary>
    public byte getChengeMode()
    {
        return this.isEnd() ? EventManager.EVENT_NONE : EventManager.EVENT_STOP;
    }

    /// <summary>
    /// Draws every element at positions built from move_base.pos.x and the camera's y offset, so
    /// the slots slide with the panel. Slot captions use the same grid as SetObjects, with
    /// different offsets.
    /// </summary>
    public void draw()
    {
        this.m_anim.Draw(IRes.Math.Matrix44.createTranslate(this.move_base.pos.x, IResSceneManager.getCameraOffset().y, 0f));
        this.backButton.pos.set(this.move_button.pos.x, IResSceneManager.getCameraOffset().y, 0f);
        this.backButton.draw();
        this.frame.m_pos.set(this.move_base.pos.x, this.move_base.pos.y, 0f);
        this.frame.draw();
        this.title.pos.set(this.move_base.pos.x + 220f, 65f + IResSceneManager.getCameraOffset().y, 0f);
        this.title.draw();

        int i;
        for (i = 0; i < sfrCount; i++)
        {
            drawShadowText(this.sts_list[i], this.move_base.pos.x + GetLayoutPositionX(i, 130), GetLayoutPositionY(i, 102), Color.white, 125f);
        }
        // The loop runs over attack_count, which only reset fills, so stars are drawn only after
        // reset.
        for (i = 0; i < this.attack_count.Count; i++)
        {
            Action<IRes_AnimeObject, bool, float> DrawStars = delegate (IRes_AnimeObject _animation, bool _isUseSpecial, float _positionX)
            {
                _animation.setColor(1f, 1f, 1f, _isUseSpecial ? 1f : 0.5f);
                _animation.pos.set(this.move_base.pos.x + _positionX, IResSceneManager.getCameraOffset().y + 60f, 0f);
                _animation.draw();
            };
            // Despite its name, usedCount holds the remaining uses, so a star is bright while uses
            // remain.
            int animationCount = attack_count_save[i];
            int usedCount = attack_count[i];
            // A one-use slot draws its single star centred at offset 0.
            if (animationCount == 1)
            {
                for (int j = 0; j < animationCount; j++)
                {
                    DrawStars(star_anim[i][j], usedCount > 0, 0f);
                }
            }
            else
            {
                // A two-use slot draws stars at -10 and +10; for example, with 1 use remaining the
                // left star is bright and the right one is at half alpha.
                for (int j = 0; j < animationCount; j++)
                {
                    DrawStars(star_anim[i][j], usedCount > j, -10 + j * 20);
                }
            }
        }
       
    }

    /// <summary>
    /// Shifts y by the camera offset, sizes the text at font size 9 to fit within the given width,
    /// and draws it anchored at the upper left.
    /// </summary>
    public void drawShadowText(string text, float x, float y, Color color, float width)
    {
        y += IResSceneManager.getCameraOffset().y;
        float stringSafeSize_ = IRes2DManager.getStringSafeSize_Width(text, 9f, width);
        IRes2DManager.drawText(text, x, y, 0f, color, stringSafeSize_, 9f, TextAnchor.UpperLeft);
    }

    public bool isAddUnit()
    {
        return false;
    }

    public bool isEndAnim()
    {
        return this.m_anim.isEnd();
    }

    public void update()
    {
    }

    /// <summary>
    /// Restores the intro animation fields to their starting values; reset calls this first.
    /// </summary>
    public void resetEnd()
    {
        this.m_anim_end = false;
        this.m_anim_offset = -720f;
        this.m_anim_move = 0;
    }

    /// <summary>
    /// True once both slide animations have reached their end.
    /// </summary>
    public bool isInput()
    {
        return this.move_base_anim.isEnd() && this.move_button_anim.isEnd();
    }

    /// <summary>
    /// Starts the exit: both slides switch to mode 1 and restart, and m_end_mode makes exec skip
    /// everything after the slide updates.
    /// </summary>
    public void endMode()
    {
        this.move_base_anim.mode = 1;
        this.move_base_anim.end = false;
        this.move_button_anim.mode = 1;
        this.move_button_anim.end = false;
        this.m_end_mode = true;
    }

    public bool endModeEnd()
    {
        return this.m_end_mode && this.move_base_anim.isEnd();
    }

    /// <summary>
    /// Applies the same use-stripping rule as reset without touching colours, star icons or
    /// attack_count.
    /// </summary>
    public void updateFB()
    {
        List<BattleUnit> arrys = BattleScene.getUnitManager().getArrys(0);
        for (int i = 0; i < this.sfrCount; i++)
        {
            if (!arrys[this.sfr_num_temp[i]].isAlive() || !this.sfr_num.Contains(this.sfr_num_temp[i]))
            {
                if (arrys[this.sfr_num_temp[i]].m_state != 6)
                {
                    while (this.sfr_num.Contains(this.sfr_num_temp[i]))
                    {
                        this.sfr_num.Remove(this.sfr_num_temp[i]);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Starts both slides in mode 1 like endMode does, but without ending; changeModeEnd later
    /// switches the button slide back to mode 0.
    /// </summary>
    public void changeMode()
    {
        this.move_base_anim.mode = 1;
        this.move_base_anim.end = false;
        this.move_button_anim.mode = 1;
        this.move_button_anim.end = false;
        this.m_change_mode = true;
    }

    /// <summary>
    /// Acts only once both slides have finished after changeMode; it then clears the flag and
    /// replays the button slide so exec can continue.
    /// </summary>
    public bool changeModeEnd()
    {
        if (this.m_change_mode && this.move_base_anim.isEnd() && this.move_button_anim.isEnd())
        {
            this.m_change_mode = false;
            this.move_button_anim.mode = 0;
            this.move_button_anim.end = false;
            SpriteAnimeObject spriteAnimeObject = new SpriteAnimeObject();
            spriteAnimeObject.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/jouken2.bytes");
            spriteAnimeObject.ChangeSeq(15);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Handles slot taps, and the first slot touched up this frame decides the outcome. A unit with
    /// no uses left ends the check with no effect. A live unit gets m_state 0 and m_spAttackUnit,
    /// loses one use, and the panel starts closing.
    /// </summary>
    public int frame_main(IResInput input)
    {
        List<BattleUnit> arrys = BattleScene.getUnitManager().getArrys(0);
        List<BattleUnit> arrys2 = BattleScene.getUnitManager().getArrys(1);
        for (int i = 0; i < this.sfrCount; i++)
        {
            if (this.ms_touch_list[i].isTouchUp(input))
            {
                if (!this.sfr_num.Contains(this.sfr_num_temp[i]))
                {
                    return 0;
                }
                if (arrys[this.sfr_num_temp[i]].isAlive())
                {
                    arrys[this.sfr_num_temp[i]].m_state = 0;
                    arrys[this.sfr_num_temp[i]].m_spAttackUnit = true;
                    // List.Remove drops only the first occurrence, so a two-use unit keeps one
                    // entry.
                    this.sfr_num.Remove(this.sfr_num_temp[i]);
                    // When BattleScene.isSpTimeStopCheck returns true, every living side-1 unit is
                    // also flagged with m_spAttackStart.
                    if (BattleScene.isSpTimeStopCheck())
                    {
                        for (int j = 0; j < arrys2.Count; j++)
                        {
                            if (arrys2[j].isAlive())
                            {
                                arrys2[j].m_spAttackStart = true;
                            }
                        }
                    }
                    this.endMode();
                    break;
                }
            }
        }
        return 0;
    }

    /// <summary>
    /// Draws each slot's tile, unit thumbnail (63 to the left of the character thumbnail),
    /// character thumbnail and star background, repositioned every frame from move_base and the
    /// camera offset.
    /// </summary>
    public void frame_draw(IRes.Math.Vector3 scroll)
    {
        for (int i = 0; i < this.sfrCount; i++)
        {
            this.tile[i].pos.set(this.move_base.pos.x, 25f + IResSceneManager.getCameraOffset().y, 0f);
            this.tile[i].draw();
            this.ms_texture_list[i].pos.set(this.move_base.pos.x - 63f, IResSceneManager.getCameraOffset().y + 5f, 0f);
            this.ms_texture_list[i].draw();
            this.char_texture_list[i].pos.set(this.move_base.pos.x, IResSceneManager.getCameraOffset().y + 5f, 0f);
            this.char_texture_list[i].draw();
            this.star_back[i].pos.set(this.move_base.pos.x, 60f + IResSceneManager.getCameraOffset().y, 0f);
            this.star_back[i].draw();
        }
    }
}
