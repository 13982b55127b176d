/*
 * Shows a detail panel for a unit, a character or a warship: a card image beside a scrolling data
 * frame with the name, weapons, stats and abilities, plus up to two action buttons and a close
 * button. One of the two createObject factories builds the panel, loading the object from save
 * data, from a numeric id or from a MachineParameter. The owner then calls exec each frame for
 * input and mode steps, and draw each frame for rendering; draw also advances the press effect
 * that exec waits on before it runs a callback. A linked TransObject receives the slide
 * animation's position as m_basePos, and every placement adds it to m_pos. The frame's callbacks
 * lead to listMain and listDraw, which compares against a snapshot from a fluctuation method to
 * show strengthen results, and endCheck turns true once an exit slide has ended.
 */
using System;
using System.Text;
using IRes;
using UnityEngine;

/// <summary>
/// m_mode, m_type, m_startWork, m_upbutton and m_centerbutton hold the numeric values of the nested
/// MODE, DATATYPE, START, UP_BUTTON and CENTER_BUTTON enums. Most of the code compares them as raw
/// numbers rather than enum names, so reordering or inserting an enum member changes which branches
/// run without any compile error.
/// </summary>
public class DetaileObject3
{
    private const float Z_BASE = 0f;
    private const float Z_BUTTON = 0f;
    private const float Z_OBJ = 0f;
    private const float Z_FONT = 0f;
    /// <summary>
    /// START value chosen at creation. exec uses it to pick the slide-in start offset and the
    /// slide-out end offset, and exitForcing uses it for the forced exit: values 1 and 2 move
    /// vertically by 500, values 3 and 4 move horizontally by 900, and 0 queues no entry slide.
    /// </summary>
    private int m_startWork;
    /// <summary>
    /// Lifecycle step matching MODE: 0 queues the entry slide, 1 waits for it to end, 2 takes
    /// input, 3 queues the normal exit slide, 5 and 6 wait for an exit slide to end, and 7 means
    /// finished. The field is public, so an owner can set it to 3 to start a normal exit; draw
    /// shows nothing while it is 0.
    /// </summary>
    public int m_mode;
    /// <summary>
    /// DATATYPE as a number. Values 0–2 look up save data by key, 3–5 parse m_value as a numeric
    /// id, and 6–8 come from a MachineParameter. Within each group of three the order is unit,
    /// character, warship, so most branches test the three values that share a kind, for example 0,
    /// 3 and 6 for units.
    /// </summary>
    private int m_type;
    /// <summary>
    /// Save-data key for the index and machine types, or a decimal id string for the id types.
    /// update reloads the object from this same value, so it must stay valid for the life of the
    /// panel.
    /// </summary>
    private string m_value;
    /// <summary>
    /// Master id resolved from m_value: looked up in user save data for the index and machine
    /// types, parsed for the id types. It feeds the card texture path and the no-save object
    /// creation.
    /// </summary>
    private int m_id;
    /// <summary>
    /// Panel origin added to every drawn coordinate and to every button position. The
    /// MachineParameter factory fixes it at (0,0,-5); the other factory takes it from the caller.
    /// </summary>
    private Vector3 m_pos;
    /// <summary>
    /// Offset written by the slide animation through TransObject.updateAnim. It starts at the
    /// origin and is added to m_pos in every placement, so changing it moves the whole panel as one
    /// piece during entry and exit.
    /// </summary>
    private DetaileObject3.TransObject m_basePos = new DetaileObject3.TransObject();
    /// <summary>
    /// UP_BUTTON and CENTER_BUTTON stored as bytes. setAnimButton turns them into button sprite
    /// sequences and enablement, and exec reads them to skip a callback for the END values and to
    /// shift both buttons when the up button is 4.
    /// </summary>
    private byte m_upbutton;
    private byte m_centerbutton;
    /// <summary>
    /// The factories set only the one of these three that matches the kind in m_type; the others
    /// stay null. listDraw dereferences the object for the current kind, so m_type and the set
    /// object must agree.
    /// </summary>
    private MSObject m_unitobj;
    private CharaObject m_charaobj;
    private WSObject m_warshipobj;
    /// <summary>
    /// Before-snapshots set through the fluctuation methods, each of which clears the other two.
    /// listDraw compares the current object against the one of matching kind whenever strengthen or
    /// super limit break display is on, so one fluctuation method must be called before the first
    /// draw in those cases.
    /// </summary>
    private MSObject m_unitobjBefore;
    private CharaObject m_charaobjBefore;
    private WSObject m_warshipobjBefore;
    /// <summary>
    /// Set only by the MachineParameter factory. The machine types 6–8 read totals, levels, caps,
    /// skills and option-part data from it, while the reloaded save object supplies the values
    /// shown on the left of each comparison.
    /// </summary>
    private MachineParameter m_machineParam;
    /// <summary>
    /// Extra vertical space added to every row below the weapon list. For units it is 28 per weapon
    /// name beyond the first, so "A,B,C" gives 2 × 28 = 56; for warships it is either 27 or 0; for
    /// characters it stays 0.
    /// </summary>
    private float m_plural_weapon_offset;
    /// <summary>
    /// Nonzero turns on the strengthen-result view: createStatusAnime loads the level, exp and
    /// limit sprites, and listDraw shows the exp or level gain and the before/after stat columns.
    /// </summary>
    private byte m_strengthen;
    /// <summary>
    /// Starts equal to the strengthen argument. While nonzero, the stat block shows before values,
    /// arrows and new values. listDraw clears it on the first call that finds the level unchanged,
    /// which drops the view back to the plain stat list.
    /// </summary>
    private byte m_change_status_flag;
    /// <summary>
    /// Turns true once the level cap has changed and m_limitbreak_wait has run out. From then on
    /// the limit sprite replaces the level or exp display in the strengthen view.
    /// </summary>
    private bool m_limitbreak_check;
    /// <summary>
    /// When set and m_strengthen is zero, createStatusAnime loads the super limit sprite and
    /// listDraw shows it with the cap increase as one digit.
    /// </summary>
    private bool m_super_limit_break_check;
    /// <summary>
    /// Countdown in listDraw calls, not in time. It starts at 120 and is decremented on each call
    /// while the level cap differs from the snapshot; the switch happens on the call that takes it
    /// below zero, the 121st, after which it is held at 0.
    /// </summary>
    private int m_limitbreak_wait = 120;
    private SpriteAnimeObject m_lv_anim;
    private SpriteAnimeObject m_exp_anim;
    /// <summary>
    /// Latch so the level-up sound plays only on the first listDraw call that sees a level change,
    /// instead of on every call.
    /// </summary>
    private bool m_lvUp_playSe;
    private SpriteAnimeObject m_limit_anim;
    private SpriteAnimeObject m_st_num_anim;
    private SpriteAnimeObject m_super_limit_anim;
    private OpObject m_exOption;
    /// <summary>
    /// Three slots filled from call1, call2 and call3. Slot 0 backs button1, slot 1 backs button2,
    /// slot 2 runs on a close press. A null slot 0 or 1 keeps that button from being positioned,
    /// drawn or touched; a null slot 2 makes the close button start exitForcing.
    /// </summary>
    public DetaileObject3.Callback[] m_callbacks;
    public IResTouchButton m_button1 = new IResTouchButton();
    public IResTouchButton m_button2 = new IResTouchButton();
    public IResTouchButton m_close = new IResTouchButton();
    public string m_texpath;
    private SpriteAnimeObject m_base_anim = new SpriteAnimeObject();
    private SpriteAnimeObject m_param_anim = new SpriteAnimeObject();
    private SpriteAnimeObject m_status_anim = new SpriteAnimeObject();
    private SpriteAnimeObject m_gauge_anim = new SpriteAnimeObject();
    /// <summary>
    /// Six panel sprites drawn under the stat block: one per filled ability, plus one more for the
    /// option-part block on machine units and warships. The factories null every entry from that
    /// count onward, and listDraw skips null entries, so the count decides how many panels appear.
    /// </summary>
    private SpriteAnimeObject[] m_abi_op_anim = new SpriteAnimeObject[6];
    /// <summary>
    /// Three type icons with a mark beside each. The icons keep sequences 3, 4 and 5;
    /// setRightnessType picks each mark's sequence. Only unit and warship content draws them.
    /// </summary>
    private SpriteAnimeObject[] m_typeIconObj = new SpriteAnimeObject[3];
    private SpriteAnimeObject[] m_typeMarkObj = new SpriteAnimeObject[3];
    /// <summary>
    /// When true the level is drawn as level / limit with a colored limit number; when false only
    /// the level is drawn, centered 12 px further right. Only the first factory can set it to
    /// false.
    /// </summary>
    private bool m_show_lv_max = true;
    public IResAnimObjManager m_animManager = new IResAnimObjManager();
    private IResWindowFrame m_dataFrame = new IResWindowFrame();
    /// <summary>
    /// Relative button offsets used when the constructor places the buttons; exec overwrites both
    /// positions every frame with its own offsets.
    /// </summary>
    public Vector3[] ButtonPos = new Vector3[]
	{
		new Vector3(390f, 375f, 0f),
		new Vector3(490f, 375f, 0f)
	};
    /// <summary>
    /// Set false after a button1 or button2 callback runs and true after a close press, so the
    /// owner can tell which kind of action ended the last press.
    /// </summary>
    public bool m_end_callback = true;
    /// <summary>
    /// Press effect sprite. While it is non-null, exec skips input and mode steps and only waits
    /// for the effect to end, then runs the chosen callback. draw is what advances it, so a press
    /// never completes unless draw keeps being called.
    /// </summary>
    public SpriteAnimeObject m_push_anim;
    /// <summary>
    /// Which press the running effect belongs to: 0 for button1, 1 for button2, 2 for close. Any
    /// other value would also take the close path in exec.
    /// </summary>
    private byte m_button_action;
    /// <summary>
    /// Param sheet sequence indexed by weapon count minus one: one name uses 0, two use 17, three
    /// or more use 47.
    /// </summary>
    private short[] weapon_seq = new short[]
	{
		0,
		17,
		47
	};
    /// <summary>
    /// Loads every sprite the panel may need from the menu sheets with default sequences and
    /// positions; each sprite object calls LoadFromFile itself. The factories later change
    /// sequences per kind and null the ability panels they do not need.
    /// </summary>
    public DetaileObject3()
    {
        this.m_type = 0;
        this.m_value = "0";
        this.m_mode = 0;
        SpriteAnimeObject button1Anime = new SpriteAnimeObject();
        button1Anime.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/status2.bytes");
        button1Anime.ChangeSeq(23);
        this.m_button1.Width = 90f;
        this.m_button1.Height = 40f;
        this.m_button1.setSpriteAnime(button1Anime, 0f, 0f, false, false);
        this.m_button1.noTouchIndex = 23;
        this.m_button1.onTouchIndex = 23;
        // Starting position only; exec recomputes both button positions every frame from m_pos,
        // m_basePos and fixed offsets.
        this.m_button1.Pos = new Vector3(this.m_basePos.m_pos.x + this.ButtonPos[0].x + 390f, this.m_basePos.m_pos.y + this.ButtonPos[0].y + 375f, this.m_pos.z);
        this.m_button1.m_touchSe = 4;
        SpriteAnimeObject button2Anime = new SpriteAnimeObject();
        button2Anime.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/status2.bytes");
        button2Anime.ChangeSeq(23);
        this.m_button2.Width = 90f;
        this.m_button2.Height = 40f;
        this.m_button2.setSpriteAnime(button2Anime, 0f, 0f, false, false);
        this.m_button2.noTouchIndex = 23;
        this.m_button2.onTouchIndex = 23;
        this.m_button2.Pos = new Vector3(this.m_basePos.m_pos.x + this.ButtonPos[1].x + 490f, this.m_basePos.m_pos.y + this.ButtonPos[1].y + 375f, this.m_pos.z);
        this.m_button2.m_touchSe = 4;
        // Replaces the instance created by the field initializer with a freshly loaded one; the
        // same holds for the param, status and gauge sprites below.
        this.m_base_anim = new SpriteAnimeObject();
        this.m_base_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/status2.bytes");
        this.m_base_anim.ChangeSeq(22);
        this.m_base_anim.m_scale = new Vector3(1f, 1f, 1f);
        this.m_base_anim.m_pos = new Vector3(0f, 0f, 0f);
        this.m_base_anim.Update();
        this.m_param_anim = new SpriteAnimeObject();
        this.m_param_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/status2.bytes");
        this.m_param_anim.ChangeSeq(0);
        this.m_param_anim.m_scale = new Vector3(1f, 1f, 1f);
        this.m_param_anim.m_pos = new Vector3(0f, 0f, 0f);
        this.m_param_anim.Update();
        this.m_status_anim = new SpriteAnimeObject();
        this.m_status_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/status2.bytes");
        this.m_status_anim.ChangeSeq(6);
        this.m_status_anim.m_scale = new Vector3(1f, 1f, 1f);
        // The status heading sprite sits 90 px down here; listDraw repositions it per kind, at 90
        // plus the weapon offset for units and warships and at 60 for characters.
        this.m_status_anim.m_pos = new Vector3(0f, 90f, 0f);
        this.m_status_anim.Update();
        this.m_gauge_anim = new SpriteAnimeObject();
        this.m_gauge_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/status2.bytes");
        this.m_gauge_anim.ChangeSeq(2);
        this.m_gauge_anim.m_scale = new Vector3(1f, 1f, 1f);
        // The gauge's x scale is set later from the exp fill rate, so only its position and
        // sequence matter here.
        this.m_gauge_anim.m_pos = new Vector3(90f, 72f, 0f);
        this.m_gauge_anim.Update();
        // All six ability panels start on sequence 16, the unit and warship look; the character
        // paths switch them to 20.
        for (int i = 0; i < this.m_abi_op_anim.Length; i++)
        {
            this.m_abi_op_anim[i] = new SpriteAnimeObject();
            this.m_abi_op_anim[i].LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/status2.bytes");
            this.m_abi_op_anim[i].ChangeSeq(16);
            this.m_abi_op_anim[i].m_scale = new Vector3(1f, 1f, 1f);
            this.m_abi_op_anim[i].m_pos = new Vector3(0f, 0f, 0f);
            this.m_abi_op_anim[i].Update();
        }
        // Icons j = 0..2 sit at x 140, 175 and 210; each mark sits 19 px right and 4 px down, at
        // 159, 194 and 229.
        for (int j = 0; j < 3; j++)
        {
            this.m_typeIconObj[j] = new SpriteAnimeObject();
            this.m_typeIconObj[j].LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/status2.bytes");
            this.m_typeIconObj[j].ChangeSeq((short)(3 + j));
            this.m_typeIconObj[j].m_scale = new Vector3(1f, 1f, 1f);
            this.m_typeIconObj[j].m_pos = new Vector3((float)(140 + j * 35), 62f, 0f);
            this.m_typeIconObj[j].Update();
            this.m_typeMarkObj[j] = new SpriteAnimeObject();
            this.m_typeMarkObj[j].LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/status2.bytes");
            // Marks start on sequence 13. setRightnessType leaves this in place for code 0, so
            // such panels show the same marks as code 26.
            this.m_typeMarkObj[j].ChangeSeq(13);
            this.m_typeMarkObj[j].m_scale = new Vector3(1f, 1f, 1f);
            this.m_typeMarkObj[j].m_pos = new Vector3((float)(159 + j * 35), 66f, 0f);
            this.m_typeMarkObj[j].Update();
        }
        // The close sheet at 0.75 scale with a 45 × 45 touch box at (575,31); exec's close press
        // effect uses the same spot and a 0.75 scale so the effect covers the button.
        SpriteAnimeObject closeAnime = new SpriteAnimeObject();
        closeAnime.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/close.bytes");
        closeAnime.ChangeSeq(0);
        closeAnime.m_scale.Set(0.75f, 0.75f, 0.75f);
        this.m_close = new IResTouchButton();
        this.m_close.setSpriteAnime(closeAnime, 0f, 0f, false, false);
        this.m_close.noTouchIndex = 0;
        this.m_close.onTouchIndex = 0;
        this.m_close.m_touchSe = 4;
        this.m_close.Width = 45f;
        this.m_close.Height = 45f;
        this.m_close.Pos.Set(575f, 31f, 0f);
    }
    /// <summary>
    /// createObject reads the option once to choose the rightness marks; assigning a different
    /// option later does not redo them.
    /// </summary>
    public OpObject ExOptionParts
    {
        get
        {
            return this.m_exOption;
        }
        set
        {
            this.m_exOption = value;
        }
    }
    /// <summary>
    /// Builds a panel for data types 0–5; the machine types 6–8 belong to the other overload. For
    /// 0–2 m_value is a save key looked up in user data; for 3–5 it is parsed as an id and the
    /// object is built without save data using lv, exp and level_cap. The callbacks are stored
    /// before setAnimButton, which reads them, and createStatusAnime runs last because it depends
    /// on m_strengthen and the super limit flag.
    /// </summary>
    public static DetaileObject3 createObject(Vector3 pos, DetaileObject3.START start, DetaileObject3.DATATYPE type, string value, DetaileObject3.UP_BUTTON upbutton, DetaileObject3.CENTER_BUTTON centerbutton, DetaileObject3.Callback call1, DetaileObject3.Callback call2, DetaileObject3.Callback call3, byte strengthen = 0, short lv = 1, int exp = 0, byte level_cap = 0, bool super_limit_break = false, bool _show_lv_max = true, OpObject op = null)
    {
        DetaileObject3 created = new DetaileObject3();
        created.m_exOption = op;
        created.m_pos = pos;
        created.m_startWork = (int)start;
        created.m_type = (int)type;
        created.m_value = value;
        created.m_id = 0;
        created.m_upbutton = (byte)upbutton;
        created.m_centerbutton = (byte)centerbutton;
        created.m_unitobj = null;
        created.m_charaobj = null;
        created.m_warshipobj = null;
        created.m_strengthen = strengthen;
        created.m_limitbreak_check = false;
        created.m_super_limit_break_check = super_limit_break;
        // The change flag copies strengthen, so a strengthen panel starts in before/after mode
        // until listDraw sees no level change.
        created.m_change_status_flag = strengthen;
        created.m_show_lv_max = _show_lv_max;
        DetaileObject3 dop = created;
        // Unit branch for save-key (0) and id (3) panels.
        if (dop.m_type == 0 || dop.m_type == 3)
        {
            if (dop.m_type == 0)
            {
                // The save record's id drives the card texture; the object itself is built from
                // the key below.
                dop.m_id = GlobalDatas.m_userdata.searchItemIDUnitSaveData(dop.m_value).id;
            }
            else
            {
                // int.Parse throws FormatException if the id string is not a decimal integer, so
                // id types need a plain number in value.
                dop.m_id = int.Parse(dop.m_value);
            }
            dop.m_texpath = GameParameter.createUnitCardPath(dop.m_id);
            if (dop.m_type == 0)
            {
                dop.m_unitobj = MSObject.createObject(dop.m_value);
            }
            else
            {
                // Built without save data at level lv. exp and level_cap are then set straight on
                // the object rather than passed to creation.
                dop.m_unitobj = MSObject.createObjectNoSave(dop.m_id, lv, 0, GameParameter.UNIT_TYPE.NORMAL_UNIT, 0);
                dop.m_unitobj.m_exp = exp;
                dop.m_unitobj.m_level_cap = level_cap;
            }
            // One comma-separated name per weapon; "Beam,Saber" splits into 2 parts, giving 28 ×
            // (2 − 1) = 28 px of extra space below the weapon list.
            dop.m_plural_weapon_offset = (float)(28 * (dop.m_unitobj.getWeaponName().Split(new char[]
			{
				','
			}).Length - 1));
            // The frame gets listMain and listDraw as its content callbacks. Its visible area is
            // 345 × 300 at (345,80), and the scrollable height starts at 1320 until listDraw sets
            // HeightMax from the content it drew. The frame color has zero alpha and both scroll
            // bars are off.
            dop.m_dataFrame.addObject(new IResCallBackObject(new IResCallBackObject.MainCallBack(dop.listMain), new IResCallBackObject.DrawCallBack(dop.listDraw)));
            dop.m_dataFrame.m_pos = new IRes.Math.Vector3(345f, 80f, 0f);
            dop.m_dataFrame.WidthMax = 345f;
            dop.m_dataFrame.HeightMax = 1320f;
            dop.m_dataFrame.Width = 345f;
            dop.m_dataFrame.Height = 300f;
            dop.m_dataFrame.drawScrollBerWidth = false;
            dop.m_dataFrame.drawScrollBerHeight = false;
            dop.m_dataFrame.m_frameColor = new UnityEngine.Color(0.5f, 0.5f, 0.5f, 0f);
            // Unit panels use param sequence 0 and status sequence 6; characters use 1 and 7,
            // warships 0 and 19.
            dop.m_param_anim.ChangeSeq(0);
            dop.m_status_anim.ChangeSeq(6);
            byte rightness = 0;
            // With an option part attached, the marks come from BattleMath's combined rightness
            // for unit and option; otherwise from the unit alone.
            if (dop.m_exOption != null)
                rightness = BattleMath.getRightnessUnitAndOp(dop.m_unitobj, dop.m_exOption);
            else
                rightness = dop.m_unitobj.getRightness();
            DetaileObject3.setRightnessType(dop, rightness);
            // Counts slots 0–4 that hold neither 10000000 nor 0, which mark an empty slot. With
            // only slots 0 and 3 filled the count is 2, so entries 2–5 are nulled and listDraw
            // draws two panels.
            int abilityCount = 0;
            if (dop.m_unitobj.getAbility(0) != 10000000 && dop.m_unitobj.getAbility(0) != 0)
            {
                abilityCount++;
            }
            if (dop.m_unitobj.getAbility(1) != 10000000 && dop.m_unitobj.getAbility(1) != 0)
            {
                abilityCount++;
            }
            if (dop.m_unitobj.getAbility(2) != 10000000 && dop.m_unitobj.getAbility(2) != 0)
            {
                abilityCount++;
            }
            if (dop.m_unitobj.getAbility(3) != 10000000 && dop.m_unitobj.getAbility(3) != 0)
            {
                abilityCount++;
            }
            if (dop.m_unitobj.getAbility(4) != 10000000 && dop.m_unitobj.getAbility(4) != 0)
            {
                abilityCount++;
            }
           
            // Nulling from the count onward is what limits how many panels listDraw draws; a count
            // of 6 or more would leave all six.
            for (int i = abilityCount; i < dop.m_abi_op_anim.Length; i++)
            {
                dop.m_abi_op_anim[i] = null;
            }
        }
        else if (dop.m_type == 1 || dop.m_type == 4)
        {
            if (dop.m_type == 1)
            {
                dop.m_id = GlobalDatas.m_userdata.searchItemIDCharaSaveData(dop.m_value).id;
            }
            else
            {
                dop.m_id = int.Parse(dop.m_value);
            }
            // Character cards come from their own path builder; m_plural_weapon_offset stays at
            // its default 0 for characters.
            dop.m_texpath = GameParameter.createCharaCardPath(dop.m_id);
            if (dop.m_type == 1)
            {
                dop.m_charaobj = CharaObject.createObject(dop.m_value);
            }
            else
            {
                // Built without save data at level lv, then exp and level_cap are set on the
                // object.
                dop.m_charaobj = CharaObject.createObjectNoSave(dop.m_id, lv, 0);
                dop.m_charaobj.m_exp = exp;
                dop.m_charaobj.m_level_cap = level_cap;
            }
            dop.m_dataFrame.addObject(new IResCallBackObject(new IResCallBackObject.MainCallBack(dop.listMain), new IResCallBackObject.DrawCallBack(dop.listDraw)));
            dop.m_dataFrame.m_pos = new IRes.Math.Vector3(345f, 80f, 0f);
            dop.m_dataFrame.WidthMax = 345f;
            dop.m_dataFrame.HeightMax = 1320f;
            dop.m_dataFrame.Width = 345f;
            dop.m_dataFrame.Height = 300f;
            dop.m_dataFrame.drawScrollBerWidth = false;
            dop.m_dataFrame.drawScrollBerHeight = false;
            dop.m_dataFrame.m_frameColor = new UnityEngine.Color(0.5f, 0.5f, 0.5f, 0f);
            dop.m_param_anim.ChangeSeq(1);
            dop.m_status_anim.ChangeSeq(7);
            // A character has at most two ability blocks: the main ability and the sub ability,
            // each counted when nonzero.
            int abilityCount = 0;
            if (dop.m_charaobj.getAbility() != 0)
            {
                abilityCount++;
            }
            if (dop.m_charaobj.getSubAbility() != 0)
            {
                abilityCount++;
            }
            // Character panels use sequence 20; all six are switched before the unused ones are
            // dropped, so the kept ones already show the character look.
            for (int i = 0; i < dop.m_abi_op_anim.Length; i++)
            {
                dop.m_abi_op_anim[i].ChangeSeq(20);
            }
            for (int i = abilityCount; i < dop.m_abi_op_anim.Length; i++)
            {
                dop.m_abi_op_anim[i] = null;
            }
        }
        else if (dop.m_type == 2 || dop.m_type == 5)
        {
            if (dop.m_type == 2)
            {
                dop.m_id = GlobalDatas.m_userdata.searchItemIDShipSaveData(dop.m_value).id;
            }
            else
            {
                dop.m_id = int.Parse(dop.m_value);
            }
            dop.m_texpath = GameParameter.createShipCardPath(dop.m_id);
            if (dop.m_type == 2)
            {
                dop.m_warshipobj = WSObject.createObject(dop.m_value);
            }
            else
            {
                dop.m_warshipobj = WSObject.createObjectNoSave(dop.m_id, lv, 0, GameParameter.UNIT_TYPE.NORMAL_UNIT, 0);
                dop.m_warshipobj.m_exp = exp;
                dop.m_warshipobj.m_level_cap = level_cap;
            }
            // Warships get a flat 27 px when both weapon type and category are 10 or more, instead
            // of the per-name count units use; listDraw then draws the weapon list one name per
            // row.
            dop.m_plural_weapon_offset = 0f;
            if (dop.m_warshipobj.getWeaponType() >= 10 && dop.m_warshipobj.getWeaponCategory() >= 10)
            {
                dop.m_plural_weapon_offset = 27f;
            }
            dop.m_dataFrame.addObject(new IResCallBackObject(new IResCallBackObject.MainCallBack(dop.listMain), new IResCallBackObject.DrawCallBack(dop.listDraw)));
            dop.m_dataFrame.m_pos = new IRes.Math.Vector3(345f, 80f, 0f);
            dop.m_dataFrame.WidthMax = 345f;
            dop.m_dataFrame.HeightMax = 1320f;
            dop.m_dataFrame.Width = 345f;
            dop.m_dataFrame.Height = 300f;
            dop.m_dataFrame.drawScrollBerWidth = false;
            dop.m_dataFrame.drawScrollBerHeight = false;
            dop.m_dataFrame.m_frameColor = new UnityEngine.Color(0.5f, 0.5f, 0.5f, 0f);
            dop.m_param_anim.ChangeSeq(0);
            dop.m_status_anim.ChangeSeq(19);
            byte rightness = 0;
            if (dop.m_exOption != null)
                rightness = BattleMath.getRightnessUnitAndOp(dop.m_warshipobj, dop.m_exOption);
            else
                rightness = dop.m_warshipobj.getRightness();

            DetaileObject3.setRightnessType(dop, rightness);
            // Warships have three ability slots, counted with the same 10000000-or-0 empty rule as
            // units.
            int abilityCount = 0;
            if (dop.m_warshipobj.getAbility(0) != 10000000 && dop.m_warshipobj.getAbility(0) != 0)
            {
                abilityCount++;
            }
            if (dop.m_warshipobj.getAbility(1) != 10000000 && dop.m_warshipobj.getAbility(1) != 0)
            {
                abilityCount++;
            }
            if (dop.m_warshipobj.getAbility(2) != 10000000 && dop.m_warshipobj.getAbility(2) != 0)
            {
                abilityCount++;
            }
            for (int i = abilityCount; i < dop.m_abi_op_anim.Length; i++)
            {
                dop.m_abi_op_anim[i] = null;
            }
        }
        // Must be assigned before setAnimButton, which indexes m_callbacks and would throw on a
        // null array.
        dop.m_callbacks = new DetaileObject3.Callback[]
		{
			call1,
			call2,
			call3
		};
        dop.setAnimButton();
        createStatusAnime(dop);
        return dop;
    }

    /// <summary>
    /// Loads the level, exp and limit sprites of a strengthening panel, or the super limit
    /// break sprite, with the digits that both use.
    /// </summary>
    private static void createStatusAnime(DetaileObject3 dop)
    {
        // Strengthen takes precedence: with both flags set, only the strengthen sprites are
        // loaded, and listDraw checks strengthen first in the same way.
        if (dop.m_strengthen != 0)
        {
            dop.m_lv_anim = new SpriteAnimeObject();
            dop.m_lv_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/status2.bytes");
            dop.m_lv_anim.ChangeSeq(10);
            dop.m_lv_anim.m_scale = new Vector3(1f, 1f, 1f);
            dop.m_lv_anim.m_pos = new Vector3(0f, 0f, 0f);
            dop.m_lv_anim.Update();
            dop.m_exp_anim = new SpriteAnimeObject();
            dop.m_exp_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/status2.bytes");
            dop.m_exp_anim.ChangeSeq(11);
            dop.m_exp_anim.m_scale = new Vector3(1f, 1f, 1f);
            dop.m_exp_anim.m_pos = new Vector3(0f, 0f, 0f);
            dop.m_exp_anim.Update();
            dop.m_limit_anim = new SpriteAnimeObject();
            dop.m_limit_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/status2.bytes");
            dop.m_limit_anim.ChangeSeq(12);
            dop.m_limit_anim.m_scale = new Vector3(1f, 1f, 1f);
            dop.m_limit_anim.m_pos = new Vector3(0f, 0f, 0f);
            dop.m_limit_anim.Update();
            dop.m_st_num_anim = new SpriteAnimeObject();
            // The digit sheet keeps its default sequence here; listDraw sets a digit's sequence
            // before each draw.
            dop.m_st_num_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/statusnum2.bytes");
            dop.m_st_num_anim.m_scale = new Vector3(1f, 1f, 1f);
            dop.m_st_num_anim.Update();
        }
        else if (dop.m_super_limit_break_check)
        {
            dop.m_super_limit_anim = new SpriteAnimeObject();
            dop.m_super_limit_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/status2.bytes");
            dop.m_super_limit_anim.ChangeSeq(18);
            dop.m_super_limit_anim.m_scale = new Vector3(1f, 1f, 1f);
            dop.m_super_limit_anim.m_pos = new Vector3(0f, 0f, 0f);
            dop.m_super_limit_anim.Update();
            dop.m_st_num_anim = new SpriteAnimeObject();
            dop.m_st_num_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/statusnum2.bytes");
            dop.m_st_num_anim.m_scale = new Vector3(1f, 1f, 1f);
            dop.m_st_num_anim.Update();
        }
    }

    /// <summary>
    /// Builds a panel for machine types 6–8 from a MachineParameter, which also supplies the save
    /// key. m_pos is fixed at (0,0,-5), while m_exOption and m_show_lv_max keep their defaults. The
    /// rightness marks come from the machine parameter, and machine units and warships reserve one
    /// extra ability panel for the option-part block that listDraw adds below the abilities.
    /// </summary>
    public static DetaileObject3 createObject(MachineParameter machineParam, DetaileObject3.START start, DetaileObject3.DATATYPE type, DetaileObject3.UP_BUTTON upbutton, DetaileObject3.CENTER_BUTTON centerbutton, DetaileObject3.Callback call1, DetaileObject3.Callback call2, DetaileObject3.Callback call3, byte strengthen = 0, short lv = 1, int exp = 0, byte level_cap = 0, bool super_limit_break = false)
    {
        DetaileObject3 created = new DetaileObject3();
        created.m_pos = new Vector3(0f, 0f, -5f);
        created.m_startWork = (int)start;
        created.m_type = (int)type;
        // The save key comes from the parameter's character for type 7 and from its unit for every
        // other type, including 8.
        created.m_value = ((created.m_type == 6) ? machineParam.m_unit.getSeverItemID() : ((created.m_type == 7) ? machineParam.m_chara.getSeverItemID() : machineParam.m_unit.getSeverItemID()));
        created.m_id = 0;
        created.m_upbutton = (byte)upbutton;
        created.m_centerbutton = (byte)centerbutton;
        created.m_unitobj = null;
        created.m_charaobj = null;
        created.m_warshipobj = null;
        created.m_machineParam = machineParam;
        created.m_strengthen = strengthen;
        created.m_limitbreak_check = false;
        created.m_super_limit_break_check = super_limit_break;
        created.m_change_status_flag = strengthen;

        // For machine characters whose key passes forceCheck, the sub skill is recomputed from
        // seven MachineParameter entries built for the parameter's force offset. The main user
        // data is checked first, so the V3 data and V3 entries are used only when the first check
        // fails.
        if (created.m_type == 7)
        {
            if (GlobalDatas.m_userdata.forceCheck(machineParam.m_chara.getSeverItemID(), -1))
            {
                MachineParameter[] mp = new MachineParameter[7];
                for (int j = 0; j < 7; j++)
                {
                    // The offset is read on every pass but does not change between passes; when it
                    // is outside 0–2 every entry stays null and updateSubSkill receives seven
                    // nulls.
                    int forceOffset = created.m_machineParam.getForceOffset();
                    if (forceOffset >= 0 && forceOffset <= 2)
                    {
                        mp[j] = MachineParameter.createObject(j, forceOffset);
                    }
                }
                created.m_machineParam.updateSubSkill(mp);
            }
            else if (GlobalDatas_V3.m_userdata.forceCheck(machineParam.m_chara.getSeverItemID(), -1))
            {
                MachineParameter_V3[] mp_V3 = new MachineParameter_V3[7];
                for (int i = 0; i < 7; i++)
                {
                    int forceOffset = created.m_machineParam.getForceOffset();
                    if (forceOffset >= 0 && forceOffset <= 2)
                    {
                        mp_V3[i] = MachineParameter_V3.createObject(i, forceOffset);
                    }
                }
                created.m_machineParam.updateSubSkill(mp_V3);
            }
        }

        DetaileObject3 dop = created;
        // Machine unit branch: the object is always loaded from the save key.
        if (dop.m_type == 6)
        {
            if (dop.m_type == 6)
            {
                dop.m_id = GlobalDatas.m_userdata.searchItemIDUnitSaveData(dop.m_value).id;
            }
            else
            {
                dop.m_id = int.Parse(dop.m_value);
            }
            dop.m_texpath = GameParameter.createUnitCardPath(dop.m_id);
            if (dop.m_type == 6)
            {
                dop.m_unitobj = MSObject.createObject(dop.m_value);
            }
            else
            {
                dop.m_unitobj = MSObject.createObjectNoSave(dop.m_id, 1, 0, GameParameter.UNIT_TYPE.NORMAL_UNIT, 0);
                dop.m_unitobj.noLink();
                int totalExp = 0;
                for (int levelIndex = 0; levelIndex <= lv; levelIndex++)
                {
                    totalExp += UnitObjectCommon.EmpiricalValue[levelIndex];
                }
                dop.m_unitobj.setNowExp(totalExp);
                dop.m_unitobj.m_exp = exp;
                dop.m_unitobj.m_level_cap = level_cap;
            }
            // Same comma-count spacing as the other factory: three weapon names give 56 px.
            dop.m_plural_weapon_offset = (float)(28 * (dop.m_unitobj.getWeaponName().Split(new char[]
			{
				','
			}).Length - 1));
            // Same frame setup as in the other factory: 345 × 300 visible, scroll bars off,
            // HeightMax replaced by listDraw.
            dop.m_dataFrame.addObject(new IResCallBackObject(new IResCallBackObject.MainCallBack(dop.listMain), new IResCallBackObject.DrawCallBack(dop.listDraw)));
            dop.m_dataFrame.m_pos = new IRes.Math.Vector3(345f, 80f, 0f);
            dop.m_dataFrame.WidthMax = 345f;
            dop.m_dataFrame.HeightMax = 1320f;
            dop.m_dataFrame.Width = 345f;
            dop.m_dataFrame.Height = 300f;
            dop.m_dataFrame.drawScrollBerWidth = false;
            dop.m_dataFrame.drawScrollBerHeight = false;
            dop.m_dataFrame.m_frameColor = new UnityEngine.Color(0.5f, 0.5f, 0.5f, 0f);
            dop.m_param_anim.ChangeSeq(0);
            dop.m_status_anim.ChangeSeq(6);
            // Machine panels take the rightness from the parameter, which can include equipment
            // effects, falling back to the unit's own value.
            if (dop.m_machineParam != null)
            {
                DetaileObject3.setRightnessType(dop, dop.m_machineParam.getRightness());
            }
            else
            {
                DetaileObject3.setRightnessType(dop, dop.m_unitobj.getRightness());
            }
            // Counts filled slots 0–4; a slot holding 10000000 or 0 is empty.
            int abilityCount = 0;
            if (dop.m_unitobj.getAbility(0) != 10000000 && dop.m_unitobj.getAbility(0) != 0)
            {
                abilityCount++;
            }
            if (dop.m_unitobj.getAbility(1) != 10000000 && dop.m_unitobj.getAbility(1) != 0)
            {
                abilityCount++;
            }
            if (dop.m_unitobj.getAbility(2) != 10000000 && dop.m_unitobj.getAbility(2) != 0)
            {
                abilityCount++;
            }
            if (dop.m_unitobj.getAbility(3) != 10000000 && dop.m_unitobj.getAbility(3) != 0)
            {
                abilityCount++;
            }
            if (dop.m_unitobj.getAbility(4) != 10000000 && dop.m_unitobj.getAbility(4) != 0)
            {
                abilityCount++;
            }
            
            // One more than the filled slots, for the option-part block that listDraw draws below
            // the abilities of a machine unit. With two filled slots, entries 3–5 are nulled.
            abilityCount++;
            for (int i = abilityCount; i < dop.m_abi_op_anim.Length; i++)
            {
                dop.m_abi_op_anim[i] = null;
            }
        }
        else if (dop.m_type == 7)
        {
            if (dop.m_type == 7)
            {
                dop.m_id = GlobalDatas.m_userdata.searchItemIDCharaSaveData(dop.m_value).id;
            }
            else
            {
                dop.m_id = int.Parse(dop.m_value);
            }
            dop.m_texpath = GameParameter.createCharaCardPath(dop.m_id);
            if (dop.m_type == 7)
            {
                dop.m_charaobj = CharaObject.createObject(dop.m_value);
            }
            else
            {
                dop.m_charaobj = CharaObject.createObjectNoSave(dop.m_id, 1, 0);
                dop.m_charaobj.noLink();
                int totalExp = 0;
                for (int levelIndex = 0; levelIndex <= lv; levelIndex++)
                {
                    totalExp += UnitObjectCommon.EmpiricalValue[levelIndex];
                }
                dop.m_charaobj.setNowExp(totalExp);
                dop.m_charaobj.m_exp = exp;
                dop.m_charaobj.m_level_cap = level_cap;
            }
            dop.m_dataFrame.addObject(new IResCallBackObject(new IResCallBackObject.MainCallBack(dop.listMain), new IResCallBackObject.DrawCallBack(dop.listDraw)));
            dop.m_dataFrame.m_pos = new IRes.Math.Vector3(345f, 80f, 0f);
            dop.m_dataFrame.WidthMax = 345f;
            dop.m_dataFrame.HeightMax = 1320f;
            dop.m_dataFrame.Width = 345f;
            dop.m_dataFrame.Height = 300f;
            dop.m_dataFrame.drawScrollBerWidth = false;
            dop.m_dataFrame.drawScrollBerHeight = false;
            dop.m_dataFrame.m_frameColor = new UnityEngine.Color(0.5f, 0.5f, 0.5f, 0f);
            dop.m_param_anim.ChangeSeq(1);
            dop.m_status_anim.ChangeSeq(7);
            // Character counting has no extra option-part entry, unlike machine units and
            // warships.
            int abilityCount = 0;
            if (dop.m_charaobj.getAbility() != 0)
            {
                abilityCount++;
            }
            if (dop.m_charaobj.getSubAbility() != 0)
            {
                abilityCount++;
            }
            // Same switch to sequence 20 as the other factory's character path.
            for (int i = 0; i < dop.m_abi_op_anim.Length; i++)
            {
                dop.m_abi_op_anim[i].ChangeSeq(20);
            }
            for (int i = abilityCount; i < dop.m_abi_op_anim.Length; i++)
            {
                dop.m_abi_op_anim[i] = null;
            }
        }
        else if (dop.m_type == 8)
        {
            if (dop.m_type == 8)
            {
                dop.m_id = GlobalDatas.m_userdata.searchItemIDShipSaveData(dop.m_value).id;
            }
            else
            {
                dop.m_id = int.Parse(dop.m_value);
            }
            dop.m_texpath = GameParameter.createShipCardPath(dop.m_id);
            if (dop.m_type == 8)
            {
                dop.m_warshipobj = WSObject.createObject(dop.m_value);
            }
            else
            {
                dop.m_warshipobj = WSObject.createObjectNoSave(dop.m_id, 1, 0, GameParameter.UNIT_TYPE.NORMAL_UNIT, 0);
                dop.m_warshipobj.noLink();
                int totalExp = 0;
                for (int levelIndex = 0; levelIndex <= lv; levelIndex++)
                {
                    totalExp += UnitObjectCommon.EmpiricalValue[levelIndex];
                }
                dop.m_warshipobj.setNowExp(totalExp);
                dop.m_warshipobj.m_exp = exp;
                dop.m_warshipobj.m_level_cap = level_cap;
            }
            // Same flat 27 px rule as the other factory: both weapon type and category must be 10
            // or more.
            dop.m_plural_weapon_offset = 0f;
            if (dop.m_warshipobj.getWeaponType() >= 10 && dop.m_warshipobj.getWeaponCategory() >= 10)
            {
                dop.m_plural_weapon_offset = 27f;
            }
            dop.m_dataFrame.addObject(new IResCallBackObject(new IResCallBackObject.MainCallBack(dop.listMain), new IResCallBackObject.DrawCallBack(dop.listDraw)));
            dop.m_dataFrame.m_pos = new IRes.Math.Vector3(345f, 80f, 0f);
            dop.m_dataFrame.WidthMax = 345f;
            dop.m_dataFrame.HeightMax = 1320f;
            dop.m_dataFrame.Width = 345f;
            dop.m_dataFrame.Height = 300f;
            dop.m_dataFrame.drawScrollBerWidth = false;
            dop.m_dataFrame.drawScrollBerHeight = false;
            dop.m_dataFrame.m_frameColor = new UnityEngine.Color(0.5f, 0.5f, 0.5f, 0f);
            dop.m_param_anim.ChangeSeq(0);
            dop.m_status_anim.ChangeSeq(19);
            if (dop.m_machineParam != null)
            {
                DetaileObject3.setRightnessType(dop, dop.m_machineParam.getRightness());
            }
            else
            {
                DetaileObject3.setRightnessType(dop, dop.m_warshipobj.getRightness());
            }
            // Counts filled slots 0–2 with the same empty rule.
            int abilityCount = 0;
            if (dop.m_warshipobj.getAbility(0) != 10000000 && dop.m_warshipobj.getAbility(0) != 0)
            {
                abilityCount++;
            }
            if (dop.m_warshipobj.getAbility(1) != 10000000 && dop.m_warshipobj.getAbility(1) != 0)
            {
                abilityCount++;
            }
            if (dop.m_warshipobj.getAbility(2) != 10000000 && dop.m_warshipobj.getAbility(2) != 0)
            {
                abilityCount++;
            }
            
            // Extra entry for the option-part block, as for machine units.
            abilityCount++;
            for (int i = abilityCount; i < dop.m_abi_op_anim.Length; i++)
            {
                dop.m_abi_op_anim[i] = null;
            }
        }
        // Stored before setAnimButton for the same reason as in the other factory.
        dop.m_callbacks = new DetaileObject3.Callback[]
		{
			call1,
			call2,
			call3
		};
        dop.setAnimButton();
        createStatusAnime(dop);
        return dop;
    }
    /// <summary>
    /// Stores the before-snapshot for a unit and clears the character and warship snapshots, so
    /// only one comparison source is set at a time. Call it before drawing when strengthen or super
    /// limit break display is on.
    /// </summary>
    public void fluctuationMSObject(MSObject obj)
    {
        this.m_unitobjBefore = obj;
        this.m_charaobjBefore = null;
        this.m_warshipobjBefore = null;
    }
    /// <summary>
    /// Same as fluctuationMSObject, for a character snapshot.
    /// </summary>
    public void fluctuationCharaObject(CharaObject obj)
    {
        this.m_unitobjBefore = null;
        this.m_charaobjBefore = obj;
        this.m_warshipobjBefore = null;
    }
    /// <summary>
    /// Same as fluctuationMSObject, for a warship snapshot.
    /// </summary>
    public void fluctuationWSObject(WSObject obj)
    {
        this.m_unitobjBefore = null;
        this.m_charaobjBefore = null;
        this.m_warshipobjBefore = obj;
    }
    /// <summary>
    /// Stores new button states, reloads the object from m_value and refreshes the button sprites.
    /// It leaves m_texpath, the ability panels, the rightness marks and the weapon offset as they
    /// were. For id types the object is rebuilt at level 1 and noLink is called, without the level,
    /// exp or cap the factory was given.
    /// </summary>
    public void update(DetaileObject3.UP_BUTTON upbutton, DetaileObject3.CENTER_BUTTON centerbutton)
    {
        this.m_upbutton = (byte)upbutton;
        this.m_centerbutton = (byte)centerbutton;
        if (this.m_type == 0 || this.m_type == 3 || this.m_type == 6)
        {
            if (this.m_type == 0 || this.m_type == 6)
            {
                this.m_id = GlobalDatas.m_userdata.searchItemIDUnitSaveData(this.m_value).id;
            }
            else
            {
                this.m_id = int.Parse(this.m_value);
            }
            if (this.m_type == 0 || this.m_type == 6)
            {
                this.m_unitobj = MSObject.createObject(this.m_value);
            }
            else
            {
                this.m_unitobj = MSObject.createObjectNoSave(this.m_id, 1, 0, GameParameter.UNIT_TYPE.NORMAL_UNIT, 0);
                this.m_unitobj.noLink();
            }
        }
        else if (this.m_type == 1 || this.m_type == 4 || this.m_type == 7)
        {
            if (this.m_type == 1 || this.m_type == 7)
            {
                this.m_id = GlobalDatas.m_userdata.searchItemIDCharaSaveData(this.m_value).id;
            }
            else
            {
                this.m_id = int.Parse(this.m_value);
            }
            if (this.m_type == 1 || this.m_type == 7)
            {
                this.m_charaobj = CharaObject.createObject(this.m_value);
            }
            else
            {
                this.m_charaobj = CharaObject.createObjectNoSave(this.m_id, 1, 0);
                this.m_charaobj.noLink();
            }
        }
        else if (this.m_type == 2 || this.m_type == 5 || this.m_type == 8)
        {
            if (this.m_type == 2 || this.m_type == 8)
            {
                this.m_id = GlobalDatas.m_userdata.searchItemIDShipSaveData(this.m_value).id;
            }
            else
            {
                this.m_id = int.Parse(this.m_value);
            }
            if (this.m_type == 2 || this.m_type == 8)
            {
                this.m_warshipobj = WSObject.createObject(this.m_value);
            }
            else
            {
                this.m_warshipobj = WSObject.createObjectNoSave(this.m_id, 1, 0, GameParameter.UNIT_TYPE.NORMAL_UNIT, 0);
                this.m_warshipobj.noLink();
            }
        }
        this.setAnimButton();
    }
    /// <summary>
    /// Maps the stored button states to sprite sequences. Button1 states 0–4 each pick a sequence,
    /// state 4 also widening the touch box to 158 × 40; any other value leaves button1 as it was.
    /// Button2 is made active first, then states 2, 7, 9 and 11 disable it and tint it 64 instead
    /// of 128. A button whose callback slot is null is left untouched, since exec and draw skip it
    /// anyway.
    /// </summary>
    public void setAnimButton()
    {
        // noTouchIndex and onTouchIndex are set to the same sequence, so the button shows no
        // separate pressed look; the press feedback comes from exec's effect sprite.
        if (this.m_callbacks[0] != null)
        {
            if (this.m_upbutton == 0)
            {
                this.m_button1.noTouchIndex = 23;
                this.m_button1.onTouchIndex = 23;
                this.m_button1.m_object.color = new SpriteAnimetion.Color(128f, 128f, 128f, 255f);
                this.m_button1.m_object.ChangeSeq(this.m_button1.noTouchIndex);
            }
            else if (this.m_upbutton == 1)
            {
                this.m_button1.noTouchIndex = 24;
                this.m_button1.onTouchIndex = 24;
                this.m_button1.m_object.color = new SpriteAnimetion.Color(128f, 128f, 128f, 255f);
                this.m_button1.m_object.ChangeSeq(this.m_button1.noTouchIndex);
            }
            else if (this.m_upbutton == 2)
            {
                this.m_button1.noTouchIndex = 33;
                this.m_button1.onTouchIndex = 33;
                this.m_button1.m_object.color = new SpriteAnimetion.Color(128f, 128f, 128f, 255f);
                this.m_button1.m_object.ChangeSeq(this.m_button1.noTouchIndex);
            }
            else if (this.m_upbutton == 3)
            {
                this.m_button1.noTouchIndex = 30;
                this.m_button1.onTouchIndex = 30;
                this.m_button1.m_object.color = new SpriteAnimetion.Color(128f, 128f, 128f, 255f);
                this.m_button1.m_object.ChangeSeq(this.m_button1.noTouchIndex);
            }
            else if (this.m_upbutton == 4)
            {
                // Only this state changes the size; a later call with another state keeps the
                // 158-px width.
                this.m_button1.Width = 158f;
                this.m_button1.Height = 40f;
                this.m_button1.noTouchIndex = 41;
                this.m_button1.onTouchIndex = 41;
                this.m_button1.m_object.color = new SpriteAnimetion.Color(128f, 128f, 128f, 255f);
                this.m_button1.m_object.ChangeSeq(this.m_button1.noTouchIndex);
            }
        }
        if (this.m_callbacks[1] != null)
        {
            // Reset to active on every call, so a button disabled by an earlier state comes back
            // when update passes an enabled one.
            this.m_button2.m_active = true;
            if (this.m_centerbutton == 0)
            {
                this.m_button2.noTouchIndex = 30;
                this.m_button2.onTouchIndex = 30;
                this.m_button2.m_object.color = new SpriteAnimetion.Color(128f, 128f, 128f, 255f);
                this.m_button2.m_object.ChangeSeq(this.m_button2.noTouchIndex);
            }
            else if (this.m_centerbutton == 1)
            {
                this.m_button2.noTouchIndex = 29;
                this.m_button2.onTouchIndex = 29;
                this.m_button2.m_object.color = new SpriteAnimetion.Color(128f, 128f, 128f, 255f);
                this.m_button2.m_object.ChangeSeq(this.m_button2.noTouchIndex);
            }
            else if (this.m_centerbutton == 2)
            {
                // CONTINUITY2 shows the same sprite as CONTINUITY but inactive and darker, so a
                // touch does not register.
                this.m_button2.noTouchIndex = 29;
                this.m_button2.onTouchIndex = 29;
                this.m_button2.m_active = false;
                this.m_button2.m_object.color = new SpriteAnimetion.Color(64f, 64f, 64f, 255f);
                this.m_button2.m_object.ChangeSeq(this.m_button2.noTouchIndex);
            }
            else if (this.m_centerbutton == 3)
            {
                this.m_button2.noTouchIndex = 25;
                this.m_button2.onTouchIndex = 25;
                this.m_button2.m_object.color = new SpriteAnimetion.Color(128f, 128f, 128f, 255f);
                this.m_button2.m_object.ChangeSeq(this.m_button2.noTouchIndex);
            }
            else if (this.m_centerbutton == 4)
            {
                this.m_button2.noTouchIndex = 40;
                this.m_button2.onTouchIndex = 40;
                this.m_button2.m_object.color = new SpriteAnimetion.Color(128f, 128f, 128f, 255f);
                this.m_button2.m_object.ChangeSeq(this.m_button2.noTouchIndex);
            }
            else if (this.m_centerbutton == 5)
            {
                this.m_button2.noTouchIndex = 33;
                this.m_button2.onTouchIndex = 33;
                this.m_button2.m_object.color = new SpriteAnimetion.Color(128f, 128f, 128f, 255f);
                this.m_button2.m_object.ChangeSeq(this.m_button2.noTouchIndex);
            }
            // A separate if rather than else-if, but every value tested in the chain is distinct,
            // so at most one branch of the whole chain runs for a given state.
            if (this.m_centerbutton == 6)
            {
                this.m_button2.noTouchIndex = 44;
                this.m_button2.onTouchIndex = 44;
                this.m_button2.m_object.color = new SpriteAnimetion.Color(128f, 128f, 128f, 255f);
                this.m_button2.m_object.ChangeSeq(this.m_button2.noTouchIndex);
            }
            else if (this.m_centerbutton == 7)
            {
                this.m_button2.noTouchIndex = 44;
                this.m_button2.onTouchIndex = 44;
                this.m_button2.m_active = false;
                this.m_button2.m_object.color = new SpriteAnimetion.Color(64f, 64f, 64f, 255f);
                this.m_button2.m_object.ChangeSeq(this.m_button2.noTouchIndex);
            }
            if (this.m_centerbutton == 8)
            {
                this.m_button2.noTouchIndex = 43;
                this.m_button2.onTouchIndex = 43;
                this.m_button2.m_object.color = new SpriteAnimetion.Color(128f, 128f, 128f, 255f);
                this.m_button2.m_object.ChangeSeq(this.m_button2.noTouchIndex);
            }
            else if (this.m_centerbutton == 9)
            {
                this.m_button2.noTouchIndex = 43;
                this.m_button2.onTouchIndex = 43;
                this.m_button2.m_active = false;
                this.m_button2.m_object.color = new SpriteAnimetion.Color(64f, 64f, 64f, 255f);
                this.m_button2.m_object.ChangeSeq(this.m_button2.noTouchIndex);
            }
            if (this.m_centerbutton == 10)
            {
                this.m_button2.noTouchIndex = 45;
                this.m_button2.onTouchIndex = 45;
                this.m_button2.m_object.color = new SpriteAnimetion.Color(128f, 128f, 128f, 255f);
                this.m_button2.m_object.ChangeSeq(this.m_button2.noTouchIndex);
            }
            else if (this.m_centerbutton == 11)
            {
                this.m_button2.noTouchIndex = 45;
                this.m_button2.onTouchIndex = 45;
                this.m_button2.m_active = false;
                this.m_button2.m_object.color = new SpriteAnimetion.Color(64f, 64f, 64f, 255f);
                this.m_button2.m_object.ChangeSeq(this.m_button2.noTouchIndex);
            }
        }
    }
    /// <summary>
    /// Per-frame logic. While a press effect exists it only waits for the effect to end and then
    /// dispatches the press; otherwise it runs the m_mode step and then repositions the base sprite
    /// and the buttons from m_pos and m_basePos.
    /// </summary>
    public void exec(IResInput input, bool tutorial = false)
    {
        // Input and mode steps are skipped while the effect plays; draw advances it, so the
        // callback fires only after enough draw calls.
        if (this.m_push_anim != null)
        {
            if (this.m_push_anim.isEnd())
            {
                if (this.m_button_action == 0)
                {
                    // UP_BUTTON 5 (END) swallows the press: the effect plays but no callback runs.
                    if (this.m_callbacks[0] != null && this.m_upbutton != 5)
                    {
                        this.m_callbacks[0]();
                    }
                    this.m_button_action = 0;
                    this.m_end_callback = false;
                }
                else if (this.m_button_action == 1)
                {
                    // CENTER_BUTTON 12 (END) likewise swallows a button2 press.
                    if (this.m_callbacks[1] != null && this.m_centerbutton != 12)
                    {
                        this.m_callbacks[1]();
                    }
                    this.m_button_action = 0;
                    this.m_end_callback = false;
                }
                else
                {
                    // The close callback runs at most once: the slot is cleared, so a later close
                    // press falls through to exitForcing.
                    if (this.m_callbacks[2] != null)
                    {
                        this.m_callbacks[2]();
                        this.m_callbacks[2] = null;
                    }
                    else
                    {
                        this.exitForcing();
                    }
                    this.m_button_action = 0;
                    this.m_end_callback = true;
                }
                // Cleared after dispatch, so the next frame goes back to the mode step; the
                // current frame still returns below without running it.
                this.m_push_anim = null;
            }
            return;
        }
        switch (this.m_mode)
        {
            case 0:
                // Queues the entry slide for the start type: SLIDE_UP starts at y −500, SLIDE_DOWN
                // at +500, SLIDE_LEFT at x −900 and SLIDE_RIGHT at +900, each ending at the origin
                // after 10 frames. FADE queues nothing.
                switch (this.m_startWork)
                {
                    case 0:
                        break;
                    case 1:
                        this.setAnimetionObject_pos(0f, -500f, 0f, 10, 0f, 0f, 0f);
                        break;
                    case 2:
                        this.setAnimetionObject_pos(0f, 500f, 0f, 10, 0f, 0f, 0f);
                        break;
                    case 3:
                        this.setAnimetionObject_pos(-900f, 0f, 0f, 10, 0f, 0f, 0f);
                        break;
                    case 4:
                        this.setAnimetionObject_pos(900f, 0f, 0f, 10, 0f, 0f, 0f);
                        break;
                }
                // Mode 1 then runs the animation manager until every queued animation has ended.
                this.m_mode = 1;
                break;
            case 1:
                this.m_animManager.update();
                if (this.m_animManager.isAllEnd())
                {
                    this.m_mode = 2;
                }
                break;
            case 2:
                // Frame input goes first, then at most one button per frame in the order button1,
                // button2, close; each break skips the rest of the checks.
                this.m_dataFrame.main(input);
                if (this.m_callbacks[0] != null && this.m_button1.isTouchUp(input))
                {
                    this.m_push_anim = new SpriteAnimeObject();
                    // Up state 4 uses the wide button, so its effect comes from another sheet and
                    // sits 50 px left, matching the button at x 340.
                    if (this.m_upbutton == 4)
                    {
                        this.m_push_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/status2.bytes");
                        this.m_push_anim.ChangeSeq(42);
                        this.m_push_anim.m_speed = GameParameter.button_effect_speed;
                        this.m_push_anim.m_pos.Set(340f, 375f, this.m_pos.z);
                    }
                    else
                    {
                        this.m_push_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
                        this.m_push_anim.ChangeSeq(1);
                        this.m_push_anim.m_speed = GameParameter.button_effect_speed;
                        this.m_push_anim.m_pos.Set(390f, 375f, this.m_pos.z);
                    }

                    this.m_button_action = 0;
                    break;
                }
                if (this.m_callbacks[1] != null && this.m_button2.isTouchUp(input))
                {
                    this.m_push_anim = new SpriteAnimeObject();
                    this.m_push_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
                    this.m_push_anim.ChangeSeq(1);
                    this.m_push_anim.m_speed = GameParameter.button_effect_speed;
                    // Shifted 20 px right when the up button is 4, matching button2's move to 510
                    // below.
                    this.m_push_anim.m_pos.Set((float)(490 + ((this.m_upbutton == 4) ? 20 : 0)), 375f, this.m_pos.z);
                    this.m_button_action = 1;
                    break;
                }
                if (this.m_close.isTouchUp(input))
                {
                    this.m_push_anim = new SpriteAnimeObject();
                    this.m_push_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/close.bytes");
                    this.m_push_anim.ChangeSeq(1);
                    this.m_push_anim.m_speed = GameParameter.button_effect_speed;
                    this.m_push_anim.m_scale.Set(0.75f, 0.75f, 1f);
                    this.m_push_anim.m_pos.Set(575f, 31f, 0f);
                    this.m_button_action = 2;
                    break;
                }
                break;
            case 3:
                // Mode 3 mirrors the entry: the panel slides from the origin back to the start
                // offset over 10 frames, and mode 6 waits for it. FADE queues nothing here.
                switch (this.m_startWork)
                {
                    case 0:
                        break;
                    case 1:
                        this.setAnimetionObject_pos(0f, 0f, 0f, 10, 0f, -500f, 0f);
                        break;
                    case 2:
                        this.setAnimetionObject_pos(0f, 0f, 0f, 10, 0f, 500f, 0f);
                        break;
                    case 3:
                        this.setAnimetionObject_pos(0f, 0f, 0f, 10, -900f, 0f, 0f);
                        break;
                    case 4:
                        this.setAnimetionObject_pos(0f, 0f, 0f, 10, 900f, 0f, 0f);
                        break;
                }
                this.m_mode = 6;
                break;
            // Forced exit (5) and normal exit (6) wait the same way; once the slide ends the card
            // texture is released and the mode becomes 7, which endCheck reports.
            case 5:
                this.m_animManager.update();
                if (this.m_animManager.isAllEnd())
                {
                    IResTextureManager.deleteTexture(this.m_texpath);
                    this.m_mode = 7;
                }
                break;
            case 6:
                this.m_animManager.update();
                if (this.m_animManager.isAllEnd())
                {
                    IResTextureManager.deleteTexture(this.m_texpath);
                    this.m_mode = 7;
                }
                break;
        }
        // These placements run only on frames without a press effect, since that path returns
        // early; the buttons hold their last positions while an effect plays.
        if (this.m_base_anim != null)
        {
            this.m_base_anim.m_pos.Set(this.m_basePos.m_pos.x, this.m_basePos.m_pos.y, 0f);
            this.m_base_anim.Update();
        }
        if (this.m_button1 != null && this.m_callbacks[0] != null)
        {
            if (this.m_upbutton == 4)
            {
                // Relative to the panel, button1 sits at (390,375), or at 340 when it is the wide
                // state-4 button; button2 sits at 490, or at 510 next to the wide button.
                this.m_button1.Pos.Set(this.m_pos.x + this.m_basePos.m_pos.x + 340f, this.m_pos.y + this.m_basePos.m_pos.y + 375f, this.m_pos.z);
            }
            else
            {
                this.m_button1.Pos.Set(this.m_pos.x + this.m_basePos.m_pos.x + 390f, this.m_pos.y + this.m_basePos.m_pos.y + 375f, this.m_pos.z);
            }
            this.m_button1.m_object.Update();
        }
        if (this.m_button2 != null && this.m_callbacks[1] != null)
        {
            if (this.m_upbutton == 4)
            {
                this.m_button2.Pos.Set(this.m_pos.x + this.m_basePos.m_pos.x + 510f, this.m_pos.y + this.m_basePos.m_pos.y + 375f, this.m_pos.z);
            }
            else
            {
                this.m_button2.Pos.Set(this.m_pos.x + this.m_basePos.m_pos.x + 490f, this.m_pos.y + this.m_basePos.m_pos.y + 375f, this.m_pos.z);
            }
            this.m_button2.m_object.Update();
        }
        if (this.m_close != null)
        {
            // The close button follows the slide offset like the others, but its depth is always 0
            // rather than m_pos.z.
            this.m_close.Pos.Set(this.m_pos.x + this.m_basePos.m_pos.x + 575f, this.m_pos.y + this.m_basePos.m_pos.y + 31f, 0f);
            this.m_close.m_object.Update();
        }
    }
    /// <summary>
    /// Renders the base sprite, the data frame, the card, the buttons and the press effect in that
    /// order. DepthZ is added only to the card's depth. Nothing is drawn in mode 0, so exec must
    /// run once before the panel appears.
    /// </summary>
    public void draw(int DepthZ = 0)
    {
        if (this.m_mode == 0)
        {
            return;
        }
        if (this.m_base_anim != null)
        {
            this.m_base_anim.Draw();
        }
        // Recomputed here and in listMain so the frame follows the slide offset.
        this.m_dataFrame.m_pos = new IRes.Math.Vector3(this.m_pos.x + this.m_basePos.m_pos.x + 345f, this.m_pos.y + this.m_basePos.m_pos.y + 80f, 0f);
        this.m_dataFrame.draw();
        // The card shows in modes 1–6; mode 7 leaves it out because exec has already deleted its
        // texture by then.
        if ((this.m_mode >= 1 && this.m_mode <= 4) || this.m_mode == 6 || this.m_mode == 5)
        {
            if (this.m_type == 0 || this.m_type == 3 || this.m_type == 6)
            {
                // Card drawn as a 210 × 308 sprite at panel offset (125,80); the three kinds share
                // the same call and differ only in the texture path the factory chose.
                IRes2DManager.drawSprite(this.m_texpath, 0f, 0f, 210f, 308f, 0f, IRes.Math.Matrix44.createTranslate(this.m_pos.x + this.m_basePos.m_pos.x + 125f, this.m_pos.y + this.m_basePos.m_pos.y + 80f, this.m_pos.z + (float)DepthZ), 0.5f, 0.5f, 0.5f, 1f, 0f, 0f, 1f, 1f);
            }
            else if (this.m_type == 1 || this.m_type == 4 || this.m_type == 7)
            {
                IRes2DManager.drawSprite(this.m_texpath, 0f, 0f, 210f, 308f, 0f, IRes.Math.Matrix44.createTranslate(this.m_pos.x + this.m_basePos.m_pos.x + 125f, this.m_pos.y + this.m_basePos.m_pos.y + 80f, this.m_pos.z + (float)DepthZ), 0.5f, 0.5f, 0.5f, 1f, 0f, 0f, 1f, 1f);
            }
            else if (this.m_type == 2 || this.m_type == 5 || this.m_type == 8)
            {
                IRes2DManager.drawSprite(this.m_texpath, 0f, 0f, 210f, 308f, 0f, IRes.Math.Matrix44.createTranslate(this.m_pos.x + this.m_basePos.m_pos.x + 125f, this.m_pos.y + this.m_basePos.m_pos.y + 80f, this.m_pos.z + (float)DepthZ), 0.5f, 0.5f, 0.5f, 1f, 0f, 0f, 1f, 1f);
            }
        }
        // Same null-callback rule as exec, so a button without a callback is neither drawn nor
        // touchable.
        if (this.m_button1 != null && this.m_callbacks[0] != null)
        {
            this.m_button1.draw();
        }
        if (this.m_button2 != null && this.m_callbacks[1] != null)
        {
            this.m_button2.draw();
        }
        if (this.m_close != null)
        {
            this.m_close.draw();
        }
        // Advancing the effect here is what lets exec's isEnd check pass on a later frame.
        if (this.m_push_anim != null)
        {
            this.m_push_anim.Update();
            this.m_push_anim.Draw();
        }
    }
    /// <summary>
    /// True only in mode 7, reached after either exit path has finished its slide and released the
    /// card texture.
    /// </summary>
    public bool endCheck()
    {
        return this.m_mode == 7;
    }
    /// <summary>
    /// Starts an exit straight away from any mode, skipping mode 3. Unlike mode 3, a FADE panel or
    /// an unknown start type falls to the default slide toward y −500, so a forced exit always
    /// queues an animation.
    /// </summary>
    public void exitForcing()
    {
        this.m_mode = 5;
        switch (this.m_startWork)
        {
            case 1:
                this.setAnimetionObject_pos(0f, 0f, 0f, 10, 0f, -500f, 0f);
                break;
            case 2:
                this.setAnimetionObject_pos(0f, 0f, 0f, 10, 0f, 500f, 0f);
                break;
            case 3:
                this.setAnimetionObject_pos(0f, 0f, 0f, 10, -900f, 0f, 0f);
                break;
            case 4:
                this.setAnimetionObject_pos(0f, 0f, 0f, 10, 900f, 0f, 0f);
                break;
            default:
                this.setAnimetionObject_pos(0f, 0f, 0f, 10, 0f, -500f, 0f);
                break;
        }
    }
    /// <summary>
    /// True while in mode 2: after the entry slide ends and until an exit starts.
    /// </summary>
    public bool getInitMoveEnd()
    {
        return this.m_mode == 2;
    }
    /// <summary>
    /// Queues a non-looping translation on the animation manager that starts at (px,py,pz) and has
    /// one key at the given frame with (ex,ey,ez). Linking it to m_basePos makes the manager pass
    /// the animated object to TransObject.updateAnim, which is how the whole panel moves. Example:
    /// exec's SLIDE_LEFT entry passes a start of (−900,0,0) and an end of (0,0,0) over 10 frames.
    /// </summary>
    private void setAnimetionObject_pos(float px, float py, float pz, int frame, float ex, float ey, float ez)
    {
        IResAnimetionObject resAnimetionObject = new IResAnimetionObject(new IRes.Math.Vector4(px, py, pz, 1f), new IRes.Math.Vector4(0f, 0f, 0f, 0f), new IRes.Math.Vector4(1f, 1f, 1f, 1f), new IRes.Math.Vector4(0.5f, 0.5f, 0.5f, 1f));
        resAnimetionObject.addTransAnim(new IResAnimetionObject.KeyState(frame, new IRes.Math.Vector4(ex, ey, ez, 0f)));
        resAnimetionObject.m_linkObject = this.m_basePos;
        resAnimetionObject.isLoop = false;
        this.m_animManager.addObject(new IResAnimObjManager.ListObject(resAnimetionObject, true));
        this.m_animManager.linkUpdate();
    }
    /// <summary>
    /// Keeps the frame position in step with the panel and the slide offset, including depth; both
    /// branches compute the same value. Always returns 0.
    /// </summary>
    public int listMain(IResInput m_input)
    {
        if (this.m_type == 1 || this.m_type == 4 || this.m_type == 7)
        {
            this.m_dataFrame.m_pos = new IRes.Math.Vector3(this.m_pos.x + this.m_basePos.m_pos.x + 345f, this.m_pos.y + this.m_basePos.m_pos.y + 80f, this.m_pos.z + this.m_basePos.m_pos.z);
        }
        else
        {
            this.m_dataFrame.m_pos = new IRes.Math.Vector3(this.m_pos.x + this.m_basePos.m_pos.x + 345f, this.m_pos.y + this.m_basePos.m_pos.y + 80f, this.m_pos.z + this.m_basePos.m_pos.z);
        }
        return 0;
    }
    /// <summary>
    /// Draws the frame content for the current kind in two passes: first the header (icons, name,
    /// weapons, exp gauge, status heading, panels, level), then the strengthen results, the stat
    /// block and the ability blocks. Every text is drawn twice, a black copy shifted by 1–2 px and
    /// then the colored copy, which gives a drop shadow. It also sets m_dataFrame.HeightMax from
    /// how many ability blocks it drew.
    /// </summary>
    public void listDraw(IRes.Math.Vector3 scroll)
    {
        if (this.m_type == 3 || this.m_type == 0 || this.m_type == 6)
        {
            for (int i = 0; i < 3; i++)
            {
                if (this.m_typeIconObj[i] != null)
                {
                    // Icons and marks move down with the weapon offset, so three unit weapons push
                    // them 56 px lower.
                    this.m_typeIconObj[i].m_pos = new Vector3(this.m_pos.x + this.m_basePos.m_pos.x + 140f + (float)(i * 35), this.m_pos.y + this.m_basePos.m_pos.y + 62f + this.m_plural_weapon_offset, this.m_pos.z);
                    this.m_typeIconObj[i].Update();
                    this.m_typeIconObj[i].Draw();
                }
                if (this.m_typeMarkObj[i] != null)
                {
                    this.m_typeMarkObj[i].m_pos = new Vector3(this.m_pos.x + this.m_basePos.m_pos.x + 140f + 19f + (float)(i * 35), this.m_pos.y + this.m_basePos.m_pos.y + 62f + 4f + this.m_plural_weapon_offset, this.m_pos.z);
                    this.m_typeMarkObj[i].Update();
                    this.m_typeMarkObj[i].Draw();
                }
            }
            float width = 0f;
            // Weapon count from the comma-separated names, capped at 3 because weapon_seq has
            // three entries: one name picks sequence 0, two pick 17, and four names are drawn as
            // three.
            int weaponCount = this.m_unitobj.getWeaponName().Split(new char[]
			{
				','
			}).Length;
            if (weaponCount > 3)
            {
                weaponCount = 3;
            }
            // drawSetSequenceAndTime draws the param sheet at the chosen sequence and time 0
            // without keeping a sequence change on the object.
            short weaponSeq = this.weapon_seq[weaponCount - 1];
            this.m_param_anim.drawSetSequenceAndTime(weaponSeq, 0f, IRes.Math.Matrix44.createTranslate(this.m_pos.x + this.m_basePos.m_pos.x, this.m_pos.y + this.m_basePos.m_pos.y, this.m_pos.z));
            for (int j = 0; j < weaponCount; j++)
            {
                string text = string.Empty;
                text = this.m_unitobj.getWeaponName().Split(new char[]
				{
					','
				})[j];
                if (text != null)
                {
                    width = IRes2DManager.getStringSafeSize_Width(text, 9f, 195f);
                    // Name rows are 29 px apart; the shadow sits at +2,+2 and the white copy on
                    // top.
                    IRes2DManager.drawText(text, this.m_pos.x + this.m_basePos.m_pos.x + 47f, this.m_pos.y + this.m_basePos.m_pos.y + 37f + (float)(29 * j), this.m_pos.z, new UnityEngine.Color(0f, 0f, 0f), width, 9f, TextAnchor.UpperLeft);
                    IRes2DManager.drawText(text, this.m_pos.x + this.m_basePos.m_pos.x + 45f, this.m_pos.y + this.m_basePos.m_pos.y + 35f + (float)(29 * j), this.m_pos.z, new UnityEngine.Color(1f, 1f, 1f), width, 9f, TextAnchor.UpperLeft);
                }
            }
            width = IRes2DManager.getStringSafeSize_Width(this.m_unitobj.getName(), 9f, 235f);
            IRes2DManager.drawText(this.m_unitobj.getName(), this.m_pos.x + this.m_basePos.m_pos.x + 7f, this.m_pos.y + this.m_basePos.m_pos.y + 7f, this.m_pos.z, new UnityEngine.Color(0f, 0f, 0f), width, 9f, TextAnchor.UpperLeft);
            IRes2DManager.drawText(this.m_unitobj.getName(), this.m_pos.x + this.m_basePos.m_pos.x + 5f, this.m_pos.y + this.m_basePos.m_pos.y + 5f, this.m_pos.z, new UnityEngine.Color(1f, 1f, 1f), width, 9f, TextAnchor.UpperLeft);
            // Two more pixels when there are several weapons: an offset of 28 puts the gauge 30 px
            // lower, while 0 leaves it at 72.
            float gaugeOffset = (this.m_plural_weapon_offset > 0f) ? (this.m_plural_weapon_offset + 2f) : this.m_plural_weapon_offset;
            this.m_gauge_anim.m_pos = new Vector3(this.m_pos.x + this.m_basePos.m_pos.x + 90f, this.m_pos.y + this.m_basePos.m_pos.y + 72f + gaugeOffset, this.m_pos.z);
            // Fill is current exp over next-level exp: 30 of 120 gives an x scale of 0.25. A rate
            // of 1 or more shows an empty gauge.
            float expRate = (float)this.m_unitobj.getNowExp() / (float)this.m_unitobj.getNextExp();
            this.m_gauge_anim.m_scale = new Vector3((expRate >= 1f) ? 0f : expRate, 1f, 1f);
            this.m_gauge_anim.Update();
            this.m_gauge_anim.Draw();
            this.m_status_anim.m_pos = new Vector3(this.m_pos.x + this.m_basePos.m_pos.x, this.m_pos.y + this.m_basePos.m_pos.y + 90f + this.m_plural_weapon_offset, this.m_pos.z);
            this.m_status_anim.Update();
            this.m_status_anim.Draw();
            width = IRes2DManager.getStringSafeSize_Width("ステータス", 10f, 235f);
            IRes2DManager.drawText("ステータス", this.m_pos.x + this.m_basePos.m_pos.x + 7f, this.m_pos.y + this.m_basePos.m_pos.y + 97f + this.m_plural_weapon_offset, this.m_pos.z, new UnityEngine.Color(0f, 0f, 0f), width, 10f, TextAnchor.UpperLeft);
            IRes2DManager.drawText("ステータス", this.m_pos.x + this.m_basePos.m_pos.x + 5f, this.m_pos.y + this.m_basePos.m_pos.y + 95f + this.m_plural_weapon_offset, this.m_pos.z, new UnityEngine.Color(1f, 1f, 1f), width, 10f, TextAnchor.UpperLeft);
            for (int i = 0; i < this.m_abi_op_anim.Length; i++)
            {
                if (this.m_abi_op_anim[i] != null)
                {
                    // Unit panels start at 261 and repeat every 117 px; warship panels start at
                    // 291, character panels at 212 every 133.
                    this.m_abi_op_anim[i].m_pos = new Vector3(this.m_pos.x + this.m_basePos.m_pos.x, this.m_pos.y + this.m_basePos.m_pos.y + 261f + (float)(i * 117) + this.m_plural_weapon_offset, this.m_pos.z);
                    this.m_abi_op_anim[i].Update();
                    this.m_abi_op_anim[i].Draw();
                }
            }
            int level = 0;
            int limitLevel = 0;
            byte levelCap = 0;
            byte rarity = 0;
            // Machine units read level, cap and rarity from the MachineParameter's unit rather
            // than from the reloaded save object.
            if (this.m_type == 6)
            {
                level = (int)this.m_machineParam.m_unit.getLevel();
                levelCap = this.m_machineParam.m_unit.getLevelcap();
                limitLevel = (int)GameParameter.getLimitLevel(this.m_machineParam.m_unit.getRarity(), levelCap);
                rarity = this.m_machineParam.m_unit.getRarity();
            }
            else
            {
                level = (int)this.m_unitobj.getLevel();
                levelCap = this.m_unitobj.getLevelcap();
                limitLevel = (int)GameParameter.getLimitLevel(this.m_unitobj.getRarity(), levelCap);
                rarity = this.m_unitobj.getRarity();
            }
            if (this.m_show_lv_max)
            {
                // These level texts use fixed coordinates without m_pos or m_basePos, unlike the
                // rest of listDraw.
                IRes2DManager.drawText(level.ToString(), 54f, 66f + this.m_plural_weapon_offset, 0f, new UnityEngine.Color(0f, 0f, 0f), 7f, 7f, TextAnchor.UpperCenter);
                IRes2DManager.drawText(level.ToString(), 53f, 65f + this.m_plural_weapon_offset, 0f, new UnityEngine.Color(1f, 1f, 1f), 7f, 7f, TextAnchor.UpperCenter);
                IRes2DManager.drawText("/", 66f, 65f + this.m_plural_weapon_offset, 0f, new UnityEngine.Color(0f, 0f, 0f), 8f, 8f, TextAnchor.UpperCenter);
                IRes2DManager.drawText("/", 65f, 64f + this.m_plural_weapon_offset, 0f, new UnityEngine.Color(1f, 1f, 1f), 8f, 8f, TextAnchor.UpperCenter);
                IRes2DManager.drawText(limitLevel.ToString(), 64f, 68f + this.m_plural_weapon_offset, 0f, new UnityEngine.Color(0f, 0f, 0f), 7f, 7f, TextAnchor.UpperLeft);

                byte limitBreakStatus = GameParameter.getLimitBreakStatus(rarity, levelCap);
                // The limit number's color comes from the limit-break status: 0 gray, 2 or 4 red,
                // 1 yellow, any other value magenta.
                IRes2DManager.drawText(limitLevel.ToString(), 63f, 67f + this.m_plural_weapon_offset, 0f, limitBreakStatus == 0 ? new UnityEngine.Color(0.4f, 0.4f, 0.4f) : ((limitBreakStatus == 2 || limitBreakStatus == 4) ? new UnityEngine.Color(1f, 0f, 0f) : ((limitBreakStatus == 1) ? new UnityEngine.Color(1f, 1f, 0f) : new UnityEngine.Color(1f, 0f, 1f))), 7f, 7f, TextAnchor.UpperLeft);
            }
            else
            {
                IRes2DManager.drawText(level.ToString(), 66f, 66f + this.m_plural_weapon_offset, 0f, new UnityEngine.Color(0f, 0f, 0f), 7f, 7f, TextAnchor.UpperCenter);
                IRes2DManager.drawText(level.ToString(), 65f, 65f + this.m_plural_weapon_offset, 0f, new UnityEngine.Color(1f, 1f, 1f), 7f, 7f, TextAnchor.UpperCenter);
            }
        }
        else if (this.m_type == 5 || this.m_type == 2 || this.m_type == 8)
        {
            for (int i = 0; i < 3; i++)
            {
                if (this.m_typeIconObj[i] != null)
                {
                    this.m_typeIconObj[i].m_pos = new Vector3(this.m_pos.x + this.m_basePos.m_pos.x + 140f + (float)(i * 35), this.m_pos.y + this.m_basePos.m_pos.y + 62f + this.m_plural_weapon_offset, this.m_pos.z);
                    this.m_typeIconObj[i].Update();
                    this.m_typeIconObj[i].Draw();
                }
                if (this.m_typeMarkObj[i] != null)
                {
                    this.m_typeMarkObj[i].m_pos = new Vector3(this.m_pos.x + this.m_basePos.m_pos.x + 140f + 19f + (float)(i * 35), this.m_pos.y + this.m_basePos.m_pos.y + 62f + 4f + this.m_plural_weapon_offset, this.m_pos.z);
                    this.m_typeMarkObj[i].Update();
                    this.m_typeMarkObj[i].Draw();
                }
            }
            float width = 0f;
            // With the 27 px offset the weapon list uses sequence 17 and one row per name, 28 px
            // apart; otherwise the whole name string is drawn as one line on sequence 0.
            if (this.m_plural_weapon_offset > 0f)
            {
                this.m_param_anim.drawSetSequenceAndTime(17, 0f, IRes.Math.Matrix44.createTranslate(this.m_pos.x + this.m_basePos.m_pos.x, this.m_pos.y + this.m_basePos.m_pos.y, this.m_pos.z));
                for (int j = 0; j < this.m_warshipobj.getWeaponName().Split(new char[]
				{
					','
				}).Length; j++)
                {
                    string text = string.Empty;
                    text = this.m_warshipobj.getWeaponName().Split(new char[]
					{
						','
					})[j];
                    if (text != null)
                    {
                        width = IRes2DManager.getStringSafeSize_Width(text, 9f, 195f);
                        IRes2DManager.drawText(text, this.m_pos.x + this.m_basePos.m_pos.x + 47f, this.m_pos.y + this.m_basePos.m_pos.y + 37f + (float)(j * 28), this.m_pos.z, new UnityEngine.Color(0f, 0f, 0f), width, 9f, TextAnchor.UpperLeft);
                        IRes2DManager.drawText(text, this.m_pos.x + this.m_basePos.m_pos.x + 45f, this.m_pos.y + this.m_basePos.m_pos.y + 35f + (float)(j * 28), this.m_pos.z, new UnityEngine.Color(1f, 1f, 1f), width, 9f, TextAnchor.UpperLeft);
                    }
                }
            }
            else
            {
                this.m_param_anim.drawSetSequenceAndTime(0, 0f, IRes.Math.Matrix44.createTranslate(this.m_pos.x + this.m_basePos.m_pos.x, this.m_pos.y + this.m_basePos.m_pos.y, this.m_pos.z));
                width = IRes2DManager.getStringSafeSize_Width(this.m_warshipobj.getWeaponName(), 9f, 195f);
                IRes2DManager.drawText(this.m_warshipobj.getWeaponName(), this.m_pos.x + this.m_basePos.m_pos.x + 47f, this.m_pos.y + this.m_basePos.m_pos.y + 37f, this.m_pos.z, new UnityEngine.Color(0f, 0f, 0f), width, 9f, TextAnchor.UpperLeft);
                IRes2DManager.drawText(this.m_warshipobj.getWeaponName(), this.m_pos.x + this.m_basePos.m_pos.x + 45f, this.m_pos.y + this.m_basePos.m_pos.y + 35f, this.m_pos.z, new UnityEngine.Color(1f, 1f, 1f), width, 9f, TextAnchor.UpperLeft);
            }
            width = IRes2DManager.getStringSafeSize_Width(this.m_warshipobj.getName(), 9f, 235f);
            IRes2DManager.drawText(this.m_warshipobj.getName(), this.m_pos.x + this.m_basePos.m_pos.x + 7f, this.m_pos.y + this.m_basePos.m_pos.y + 7f, this.m_pos.z, new UnityEngine.Color(0f, 0f, 0f), width, 9f, TextAnchor.UpperLeft);
            IRes2DManager.drawText(this.m_warshipobj.getName(), this.m_pos.x + this.m_basePos.m_pos.x + 5f, this.m_pos.y + this.m_basePos.m_pos.y + 5f, this.m_pos.z, new UnityEngine.Color(1f, 1f, 1f), width, 9f, TextAnchor.UpperLeft);
            float gaugeOffset = (this.m_plural_weapon_offset > 0f) ? (this.m_plural_weapon_offset + 2f) : this.m_plural_weapon_offset;
            this.m_gauge_anim.m_pos = new Vector3(this.m_pos.x + this.m_basePos.m_pos.x + 90f, this.m_pos.y + this.m_basePos.m_pos.y + 72f + gaugeOffset, this.m_pos.z);
            float expRate = (float)this.m_warshipobj.getNowExp() / (float)this.m_warshipobj.getNextExp();
            this.m_gauge_anim.m_scale = new Vector3((expRate >= 1f) ? 0f : expRate, 1f, 1f);
            this.m_gauge_anim.Update();
            this.m_gauge_anim.Draw();
            this.m_status_anim.m_pos = new Vector3(this.m_pos.x + this.m_basePos.m_pos.x, this.m_pos.y + this.m_basePos.m_pos.y + 90f + this.m_plural_weapon_offset, this.m_pos.z);
            this.m_status_anim.Update();
            this.m_status_anim.Draw();
            width = IRes2DManager.getStringSafeSize_Width("ステータス", 10f, 235f);
            IRes2DManager.drawText("ステータス", this.m_pos.x + this.m_basePos.m_pos.x + 7f, this.m_pos.y + this.m_basePos.m_pos.y + 97f + this.m_plural_weapon_offset, this.m_pos.z, new UnityEngine.Color(0f, 0f, 0f), width, 10f, TextAnchor.UpperLeft);
            IRes2DManager.drawText("ステータス", this.m_pos.x + this.m_basePos.m_pos.x + 5f, this.m_pos.y + this.m_basePos.m_pos.y + 95f + this.m_plural_weapon_offset, this.m_pos.z, new UnityEngine.Color(1f, 1f, 1f), width, 10f, TextAnchor.UpperLeft);
            for (int i = 0; i < this.m_abi_op_anim.Length; i++)
            {
                if (this.m_abi_op_anim[i] != null)
                {
                    this.m_abi_op_anim[i].m_pos = new Vector3(this.m_pos.x + this.m_basePos.m_pos.x, this.m_pos.y + this.m_basePos.m_pos.y + 291f + (float)(i * 117) + this.m_plural_weapon_offset, this.m_pos.z);
                    this.m_abi_op_anim[i].Update();
                    this.m_abi_op_anim[i].Draw();
                }
            }
            int level = 0;
            int limitLevel = 0;
            byte levelCap = 0;
            byte rarity = 0;
            // Machine warships read level, cap and rarity from the MachineParameter's unit, as
            // machine units do.
            if (this.m_type == 8)
            {
                level = (int)this.m_machineParam.m_unit.getLevel();
                levelCap = this.m_machineParam.m_unit.getLevelcap();
                limitLevel = (int)GameParameter.getLimitLevel(this.m_machineParam.m_unit.getRarity(), levelCap);
                rarity = this.m_machineParam.m_unit.getRarity();
            }
            else
            {
                level = (int)this.m_warshipobj.getLevel();
                levelCap = this.m_warshipobj.getLevelcap();
                limitLevel = (int)GameParameter.getLimitLevel(this.m_warshipobj.getRarity(), levelCap);
                rarity = this.m_warshipobj.getRarity();
            }
            if (this.m_show_lv_max)
            {
                IRes2DManager.drawText(level.ToString(), 54f, 65f + this.m_plural_weapon_offset, 0f, new UnityEngine.Color(0f, 0f, 0f), 7f, 7f, TextAnchor.UpperCenter);
                IRes2DManager.drawText(level.ToString(), 53f, 64f + this.m_plural_weapon_offset, 0f, new UnityEngine.Color(1f, 1f, 1f), 7f, 7f, TextAnchor.UpperCenter);
                IRes2DManager.drawText("/", 66f, 64f + this.m_plural_weapon_offset, 0f, new UnityEngine.Color(0f, 0f, 0f), 8f, 8f, TextAnchor.UpperCenter);
                IRes2DManager.drawText("/", 65f, 63f + this.m_plural_weapon_offset, 0f, new UnityEngine.Color(1f, 1f, 1f), 8f, 8f, TextAnchor.UpperCenter);
                IRes2DManager.drawText(limitLevel.ToString(), 64f, 67f + this.m_plural_weapon_offset, 0f, new UnityEngine.Color(0f, 0f, 0f), 7f, 7f, TextAnchor.UpperLeft);

                byte limitBreakStatus = GameParameter.getLimitBreakStatus(rarity, levelCap);
                IRes2DManager.drawText(limitLevel.ToString(), 63f, 66f + this.m_plural_weapon_offset, 0f, limitBreakStatus == 0 ? new UnityEngine.Color(0.4f, 0.4f, 0.4f) : ((limitBreakStatus == 2 || limitBreakStatus == 4) ? new UnityEngine.Color(1f, 0f, 0f) : ((limitBreakStatus == 1) ? new UnityEngine.Color(1f, 1f, 0f) : new UnityEngine.Color(1f, 0f, 1f))), 7f, 7f, TextAnchor.UpperLeft);
            }
            else
            {
                IRes2DManager.drawText(level.ToString(), 66f, 65f + this.m_plural_weapon_offset, 0f, new UnityEngine.Color(0f, 0f, 0f), 7f, 7f, TextAnchor.UpperCenter);
                IRes2DManager.drawText(level.ToString(), 65f, 64f + this.m_plural_weapon_offset, 0f, new UnityEngine.Color(1f, 1f, 1f), 7f, 7f, TextAnchor.UpperCenter);
            }
        }
        else if (this.m_type == 4 || this.m_type == 1 || this.m_type == 7)
        {
            // Characters have no weapon list, so the param sprite, gauge and heading sit at fixed
            // offsets with no weapon spacing.
            this.m_param_anim.m_pos = new Vector3(this.m_pos.x + this.m_basePos.m_pos.x, this.m_pos.y + this.m_basePos.m_pos.y, this.m_pos.z);
            this.m_param_anim.Update();
            this.m_param_anim.Draw();
            float width = IRes2DManager.getStringSafeSize_Width(this.m_charaobj.getName(), 9f, 235f);
            IRes2DManager.drawText(this.m_charaobj.getName(), this.m_pos.x + this.m_basePos.m_pos.x + 7f, this.m_pos.y + this.m_basePos.m_pos.y + 7f, this.m_pos.z, new UnityEngine.Color(0f, 0f, 0f), width, 9f, TextAnchor.UpperLeft);
            IRes2DManager.drawText(this.m_charaobj.getName(), this.m_pos.x + this.m_basePos.m_pos.x + 5f, this.m_pos.y + this.m_basePos.m_pos.y + 5f, this.m_pos.z, new UnityEngine.Color(1f, 1f, 1f), width, 9f, TextAnchor.UpperLeft);
            this.m_gauge_anim.m_pos = new Vector3(this.m_pos.x + this.m_basePos.m_pos.x + 90f, this.m_pos.y + this.m_basePos.m_pos.y + 43f, this.m_pos.z);
            // Same fill rule as units: a rate of 1 or more empties the gauge.
            float expRate = (float)this.m_charaobj.getNowExp() / (float)this.m_charaobj.getNextExp();
            this.m_gauge_anim.m_scale = new Vector3((expRate >= 1f) ? 0f : expRate, 1f, 1f);
            this.m_gauge_anim.Update();
            this.m_gauge_anim.Draw();
            this.m_status_anim.m_pos = new Vector3(this.m_pos.x + this.m_basePos.m_pos.x, this.m_pos.y + this.m_basePos.m_pos.y + 60f, this.m_pos.z);
            this.m_status_anim.Update();
            this.m_status_anim.Draw();
            width = IRes2DManager.getStringSafeSize_Width("ステータス", 10f, 235f);
            IRes2DManager.drawText("ステータス", this.m_pos.x + this.m_basePos.m_pos.x + 7f, this.m_pos.y + this.m_basePos.m_pos.y + 67f, this.m_pos.z, new UnityEngine.Color(0f, 0f, 0f), width, 10f, TextAnchor.UpperLeft);
            IRes2DManager.drawText("ステータス", this.m_pos.x + this.m_basePos.m_pos.x + 5f, this.m_pos.y + this.m_basePos.m_pos.y + 65f, this.m_pos.z, new UnityEngine.Color(1f, 1f, 1f), width, 10f, TextAnchor.UpperLeft);
            for (int i = 0; i < this.m_abi_op_anim.Length; i++)
            {
                if (this.m_abi_op_anim[i] != null)
                {
                    this.m_abi_op_anim[i].m_pos = new Vector3(this.m_pos.x + this.m_basePos.m_pos.x, this.m_pos.y + this.m_basePos.m_pos.y + 212f + (float)(i * 133), this.m_pos.z);
                    this.m_abi_op_anim[i].Update();
                    this.m_abi_op_anim[i].Draw();
                }
            }
            int level = 0;
            int limitLevel = 0;
            byte levelCap = 0;
            byte rarity = 0;
            // Machine characters read level, cap and rarity from the MachineParameter's character.
            if (this.m_type == 7)
            {
                level = (int)this.m_machineParam.m_chara.getLevel();
                levelCap = this.m_machineParam.m_chara.getLevelcap();
                limitLevel = (int)GameParameter.getLimitLevel(this.m_machineParam.m_chara.getRarity(), levelCap);
                rarity = this.m_machineParam.m_chara.getRarity();
            }
            else
            {
                level = (int)this.m_charaobj.getLevel();
                levelCap = this.m_charaobj.getLevelcap();
                limitLevel = (int)GameParameter.getLimitLevel(this.m_charaobj.getRarity(), levelCap);
                rarity = this.m_charaobj.getRarity();
            }
            if (this.m_show_lv_max)
            {
                IRes2DManager.drawText(level.ToString(), 54f, 35f, 0f, new UnityEngine.Color(0f, 0f, 0f), 7f, 7f, TextAnchor.UpperCenter);
                IRes2DManager.drawText(level.ToString(), 53f, 34f, 0f, new UnityEngine.Color(1f, 1f, 1f), 7f, 7f, TextAnchor.UpperCenter);
                IRes2DManager.drawText("/", 66f, 34f, 0f, new UnityEngine.Color(0f, 0f, 0f), 7f, 7f, TextAnchor.UpperCenter);
                IRes2DManager.drawText("/", 65f, 33f, 0f, new UnityEngine.Color(1f, 1f, 1f), 7f, 7f, TextAnchor.UpperCenter);
                IRes2DManager.drawText(limitLevel.ToString(), 64f, 37f, 0f, new UnityEngine.Color(0f, 0f, 0f), 7f, 7f, TextAnchor.UpperLeft);

                byte limitBreakStatus = GameParameter.getLimitBreakStatus(rarity, levelCap);
                IRes2DManager.drawText(limitLevel.ToString(), 63f, 36f, 0f, limitBreakStatus == 0 ? new UnityEngine.Color(0.4f, 0.4f, 0.4f) : ((limitBreakStatus == 2 || limitBreakStatus == 4) ? new UnityEngine.Color(1f, 0f, 0f) : ((limitBreakStatus == 1) ? new UnityEngine.Color(1f, 1f, 0f) : new UnityEngine.Color(1f, 0f, 1f))), 7f, 7f, TextAnchor.UpperLeft);
            }
            else
            {
                IRes2DManager.drawText(level.ToString(), 66f, 35f, 0f, new UnityEngine.Color(0f, 0f, 0f), 7f, 7f, TextAnchor.UpperCenter);
                IRes2DManager.drawText(level.ToString(), 65f, 34f, 0f, new UnityEngine.Color(1f, 1f, 1f), 7f, 7f, TextAnchor.UpperCenter);
            }
        }

        // Local copy of m_strengthen that the character and warship branches test; it is cleared
        // together with m_change_status_flag when the level did not change.
        byte strengthenFlag = this.m_strengthen;
        if (this.m_type == 3 || this.m_type == 0 || this.m_type == 6)
        {
            if (this.m_strengthen != 0)
            {
                if (!this.m_limitbreak_check)
                {
                    // Same level: show the exp gain. Otherwise show the level gain, with the
                    // level-up sound once. Either way the panel keeps one flag for both, so a
                    // later level change keeps the before/after columns only if the first call saw
                    // one.
                    if (this.m_unitobj.getLevel() == this.m_unitobjBefore.getLevel())
                    {
                        int expDiff = this.m_unitobj.getNowExp() - this.m_unitobjBefore.getNowExp();
                        if (expDiff != 0)
                        {
                            this.m_exp_anim.m_pos = new Vector3(this.m_pos.x + this.m_basePos.m_pos.x + 95f, this.m_pos.y + this.m_basePos.m_pos.y + 30f + this.m_plural_weapon_offset, 0f);
                            this.m_exp_anim.Update();
                            this.m_exp_anim.Draw();
                            // Digits are drawn from the last one leftward, 12 px apart: a gain of
                            // 345 puts 5 at x 233, 4 at 221 and 3 at 209 relative to the panel.
                            // Each digit's value is used as its sequence on the digit sheet.
                            for (int k = 0; k < expDiff.ToString().Length; k++)
                            {
                                this.m_st_num_anim.ChangeSeq(short.Parse(expDiff.ToString()[expDiff.ToString().Length - 1 - k].ToString()));
                                this.m_st_num_anim.m_pos = new Vector3(this.m_pos.x + this.m_basePos.m_pos.x + 95f + 138f - (float)(k * 12), this.m_pos.y + this.m_basePos.m_pos.y + 36f + this.m_plural_weapon_offset, 0f);
                                this.m_st_num_anim.Update();
                                this.m_st_num_anim.Draw();
                            }
                        }
                        // Clearing these on each call means a strengthen that gained only exp
                        // shows the plain stat list, not the before/after arrows.
                        strengthenFlag = 0;
                        this.m_change_status_flag = 0;
                    }
                    else
                    {
                        if (!this.m_lvUp_playSe)
                        {
                            IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(33), 0);
                            this.m_lvUp_playSe = true;
                        }
                        this.m_lv_anim.m_pos = new Vector3(this.m_pos.x + this.m_basePos.m_pos.x, this.m_pos.y + this.m_basePos.m_pos.y + 30f + this.m_plural_weapon_offset, 0f);
                        this.m_lv_anim.Update();
                        this.m_lv_anim.Draw();
                        int levelDiff = this.m_unitobj.getLevel() - this.m_unitobjBefore.getLevel();
                        // Same right-to-left digit layout as the exp gain, ending at x 135 instead
                        // of 233.
                        for (int k = 0; k < levelDiff.ToString().Length; k++)
                        {
                            this.m_st_num_anim.ChangeSeq(short.Parse(levelDiff.ToString()[levelDiff.ToString().Length - 1 - k].ToString()));
                            this.m_st_num_anim.m_pos = new Vector3(this.m_pos.x + this.m_basePos.m_pos.x + 135f - (float)(k * 12), this.m_pos.y + this.m_basePos.m_pos.y + 36f + this.m_plural_weapon_offset, 0f);
                            this.m_st_num_anim.Update();
                            this.m_st_num_anim.Draw();
                        }
                    }
                    // Counts down while the cap differs; on the call that takes the wait below
                    // zero the limit view takes over and its sprite gets its position.
                    if (this.m_unitobj.getLevelcap() != this.m_unitobjBefore.getLevelcap())
                    {
                        this.m_limitbreak_wait--;
                        if (this.m_limitbreak_wait < 0)
                        {
                            this.m_limitbreak_wait = 0;
                            this.m_limitbreak_check = true;
                            this.m_limit_anim.m_pos = new Vector3(this.m_pos.x + this.m_basePos.m_pos.x, this.m_pos.y + this.m_basePos.m_pos.y + 30f + this.m_plural_weapon_offset, 0f);
                        }
                    }
                }
                else
                {
                    // Once the limit check is set, the limit sprite replaces both the exp and the
                    // level displays for the rest of the panel's life.
                    this.m_limit_anim.m_pos = new Vector3(this.m_pos.x + this.m_basePos.m_pos.x, this.m_pos.y + this.m_basePos.m_pos.y + 30f + this.m_plural_weapon_offset, 0f);
                    this.m_limit_anim.Update();
                    this.m_limit_anim.Draw();
                }
            }
            else if (this.m_super_limit_break_check)
            {
                this.m_super_limit_anim.m_pos = new Vector3(this.m_pos.x + this.m_basePos.m_pos.x, this.m_pos.y + this.m_basePos.m_pos.y + 30f + this.m_plural_weapon_offset, 0f);
                this.m_super_limit_anim.Update();
                this.m_super_limit_anim.Draw();
                // Only a single-digit cap increase (1–9) gets a number; 0, a negative difference
                // or 10 or more shows the sprite alone.
                int capDiff = this.m_unitobj.getLevelcap() - this.m_unitobjBefore.getLevelcap();
                if (capDiff > 0 && capDiff < 10)
                {
                    this.m_st_num_anim.ChangeSeq((short)capDiff);
                    this.m_st_num_anim.m_pos = new Vector3(this.m_pos.x + this.m_basePos.m_pos.x + 130f, this.m_pos.y + this.m_basePos.m_pos.y + 36f + this.m_plural_weapon_offset, 0f);
                    this.m_st_num_anim.Update();
                    this.m_st_num_anim.Draw();
                }
            }
            StringBuilder stringBuilder = new StringBuilder();
            // Nine label rows, 15 px apart, shared by the machine and plain unit paths; the value
            // column is drawn next to them.
            stringBuilder.Append("ＨＰ\n").Append("距離\n").Append("属性\n").Append("命中\n").Append("攻撃\n").Append("防御\n").Append("反応\n").Append("必要覚醒\n").Append("搭載コスト\n");
            IRes2DManager.drawText(stringBuilder.ToString(), this.m_pos.x + this.m_basePos.m_pos.x + 6f, this.m_pos.y + this.m_basePos.m_pos.y + 120f + this.m_plural_weapon_offset, 0f, new UnityEngine.Color(0f, 0f, 0f), 7f, 7f, TextAnchor.UpperLeft);
            IRes2DManager.drawText(stringBuilder.ToString(), this.m_pos.x + this.m_basePos.m_pos.x + 5f, this.m_pos.y + this.m_basePos.m_pos.y + 120f + this.m_plural_weapon_offset, 0f, new UnityEngine.Color(1f, 1f, 1f), 7f, 7f, TextAnchor.UpperLeft);
            // Machine units compare the save object's value with the MachineParameter's total
            // (base plus additions) through setStatus, which prints both when they differ. The
            // range and attribute rows get bare colons here and their names are drawn separately
            // below.
            if (this.m_type == 6)
            {
                this.setStatus(this.m_unitobj.getHp(), this.m_machineParam.getHP(), 90, 120 + (int)this.m_plural_weapon_offset, true, -1, false);
                this.setStatus(string.Empty, string.Empty, 90, 135 + (int)this.m_plural_weapon_offset, true);
                this.setStatus(string.Empty, string.Empty, 90, 150 + (int)this.m_plural_weapon_offset, true);
                this.setStatus(this.m_unitobj.getWeaponHit(), (long)(this.m_machineParam.m_unit.getWeaponHit() + this.m_machineParam.getAddUnit_Hit(null)), 90, 165 + (int)this.m_plural_weapon_offset, true, -1, false);
                this.setStatus(this.m_unitobj.getWeaponPower(), (long)this.m_machineParam.m_unit.getWeaponPower() + (long)this.m_machineParam.getAddUnit_Power(null, 0), 90, 180 + (int)this.m_plural_weapon_offset, true, -1, false);
                // Defense and response totals are floored at 1, so a zero or negative total shows
                // 1.
                int defence = (int)((long)this.m_machineParam.m_unit.getDefence() + (long)this.m_machineParam.getAddUnit_Defense(null));
                if (defence <= 0)
                {
                    defence = 1;
                }
                this.setStatus((long)this.m_unitobj.getDefence(), (long)defence, 90, 195 + (int)this.m_plural_weapon_offset, true, -1, false);
                int response = this.m_machineParam.m_unit.getAbs() + this.m_machineParam.getAddUnit_Response(null);
                if (response <= 0)
                {
                    response = 1;
                }
                this.setStatus(this.m_unitobj.getAbs(), (long)response, 90, 210 + (int)this.m_plural_weapon_offset, true, -1, false);
                // Wake and cost pass draw = false, so they print a single value; cost goes through
                // the unit_cost path, which shows "-" for 999 or more.
                this.setStatus(this.m_unitobj.getNeedWake(), 0L, 90, 225 + (int)this.m_plural_weapon_offset, false, -1, false);
                this.setStatus(this.m_unitobj.getCost(), 0L, 90, 240 + (int)this.m_plural_weapon_offset, false, -1, true);
                float width = IRes2DManager.getStringSafeSize_Width(GameParameter.getWeaponRangeNames(this.m_unitobj.getWeaponType()), 7f, 140f);
                IRes2DManager.drawText(GameParameter.getWeaponRangeNames(this.m_unitobj.getWeaponType()), this.m_pos.x + this.m_basePos.m_pos.x + 103f, this.m_pos.y + this.m_basePos.m_pos.y + 119f + 16f + this.m_plural_weapon_offset, 0f, new UnityEngine.Color(0f, 0f, 0f), width, 7f, TextAnchor.UpperLeft);
                IRes2DManager.drawText(GameParameter.getWeaponRangeNames(this.m_unitobj.getWeaponType()), this.m_pos.x + this.m_basePos.m_pos.x + 102f, this.m_pos.y + this.m_basePos.m_pos.y + 119f + 15f + this.m_plural_weapon_offset, 0f, new UnityEngine.Color(1f, 1f, 1f), width, 7f, TextAnchor.UpperLeft);
                width = IRes2DManager.getStringSafeSize_Width(GameParameter.getAttributeNames(this.m_unitobj.getWeaponCategory()), 7f, 140f);
                IRes2DManager.drawText(GameParameter.getAttributeNames(this.m_unitobj.getWeaponCategory()), this.m_pos.x + this.m_basePos.m_pos.x + 103f, this.m_pos.y + this.m_basePos.m_pos.y + 119f + 31f + this.m_plural_weapon_offset, 0f, new UnityEngine.Color(0f, 0f, 0f), width, 7f, TextAnchor.UpperLeft);
                IRes2DManager.drawText(GameParameter.getAttributeNames(this.m_unitobj.getWeaponCategory()), this.m_pos.x + this.m_basePos.m_pos.x + 102f, this.m_pos.y + this.m_basePos.m_pos.y + 119f + 30f + this.m_plural_weapon_offset, 0f, new UnityEngine.Color(1f, 1f, 1f), width, 7f, TextAnchor.UpperLeft);
            }
            else
            {
                // Plain unit path: a column of nine colons, then a value column with the range and
                // attribute rows left blank for their names.
                StringBuilder stringBuilder2 = new StringBuilder();
                stringBuilder2.Append("：\n").Append("：\n").Append("：\n").Append("：\n").Append("：\n").Append("：\n").Append("：\n").Append("：\n").Append("：\n");
                IRes2DManager.drawText(stringBuilder2.ToString(), this.m_pos.x + this.m_basePos.m_pos.x + 91f, this.m_pos.y + this.m_basePos.m_pos.y + 121f + this.m_plural_weapon_offset, 0f, new UnityEngine.Color(0f, 0f, 0f), 7f, 7f, TextAnchor.UpperLeft);
                IRes2DManager.drawText(stringBuilder2.ToString(), this.m_pos.x + this.m_basePos.m_pos.x + 90f, this.m_pos.y + this.m_basePos.m_pos.y + 120f + this.m_plural_weapon_offset, 0f, new UnityEngine.Color(1f, 1f, 1f), 7f, 7f, TextAnchor.UpperLeft);
                stringBuilder2 = new StringBuilder();
                // With the change flag set, the left column shows the before-snapshot values so
                // the arrows can lead to the new ones; wake and cost always come from the current
                // object.
                stringBuilder2.Append(((this.m_change_status_flag == 0) ? this.m_unitobj.getHp() : this.m_unitobjBefore.getHp()) + "\n").Append("\n").Append("\n").Append(((this.m_change_status_flag == 0) ? this.m_unitobj.getWeaponHit() : this.m_unitobjBefore.getWeaponHit()) + "\n").Append(((this.m_change_status_flag == 0) ? this.m_unitobj.getWeaponPower() : this.m_unitobjBefore.getWeaponPower()) + "\n").Append(((this.m_change_status_flag == 0) ? this.m_unitobj.getDefence() : this.m_unitobjBefore.getDefence()) + "\n").Append(((this.m_change_status_flag == 0) ? this.m_unitobj.getAbs() : this.m_unitobjBefore.getAbs()) + "\n").Append(this.m_unitobj.getNeedWake() + "\n").Append(((this.m_unitobj.getCost() < 999) ? ((int)this.m_unitobj.getCost()).ToString() : "-") + "\n");
                // A narrow width normally; while comparing, the width of "999999" so the before
                // values fit the column left of the arrows.
                float valueWidth = 7f;
                if (this.m_change_status_flag != 0)
                {
                    valueWidth = IRes2DManager.getStringSafeSize_Width("999999", 7f, 65f);
                }
                IRes2DManager.drawText(stringBuilder2.ToString(), this.m_pos.x + this.m_basePos.m_pos.x + 105f, this.m_pos.y + this.m_basePos.m_pos.y + 121f + this.m_plural_weapon_offset, 0f, new UnityEngine.Color(0f, 0f, 0f), valueWidth, 7f, TextAnchor.UpperLeft);
                IRes2DManager.drawText(stringBuilder2.ToString(), this.m_pos.x + this.m_basePos.m_pos.x + 104f, this.m_pos.y + this.m_basePos.m_pos.y + 120f + this.m_plural_weapon_offset, 0f, new UnityEngine.Color(1f, 1f, 1f), valueWidth, 7f, TextAnchor.UpperLeft);
                float width = IRes2DManager.getStringSafeSize_Width(GameParameter.getWeaponRangeNames(this.m_unitobj.getWeaponType()), 7f, 140f);
                IRes2DManager.drawText(GameParameter.getWeaponRangeNames(this.m_unitobj.getWeaponType()), this.m_pos.x + this.m_basePos.m_pos.x + 105f, this.m_pos.y + this.m_basePos.m_pos.y + 120f + 16f + this.m_plural_weapon_offset, 0f, new UnityEngine.Color(0f, 0f, 0f), width, 7f, TextAnchor.UpperLeft);
                IRes2DManager.drawText(GameParameter.getWeaponRangeNames(this.m_unitobj.getWeaponType()), this.m_pos.x + this.m_basePos.m_pos.x + 104f, this.m_pos.y + this.m_basePos.m_pos.y + 120f + 15f + this.m_plural_weapon_offset, 0f, new UnityEngine.Color(1f, 1f, 1f), width, 7f, TextAnchor.UpperLeft);
                width = IRes2DManager.getStringSafeSize_Width(GameParameter.getAttributeNames(this.m_unitobj.getWeaponCategory()), 7f, 140f);
                IRes2DManager.drawText(GameParameter.getAttributeNames(this.m_unitobj.getWeaponCategory()), this.m_pos.x + this.m_basePos.m_pos.x + 105f, this.m_pos.y + this.m_basePos.m_pos.y + 120f + 31f + this.m_plural_weapon_offset, 0f, new UnityEngine.Color(0f, 0f, 0f), width, 7f, TextAnchor.UpperLeft);
                IRes2DManager.drawText(GameParameter.getAttributeNames(this.m_unitobj.getWeaponCategory()), this.m_pos.x + this.m_basePos.m_pos.x + 104f, this.m_pos.y + this.m_basePos.m_pos.y + 120f + 30f + this.m_plural_weapon_offset, 0f, new UnityEngine.Color(1f, 1f, 1f), width, 7f, TextAnchor.UpperLeft);
            }
            // Arrows on the HP, attack, defense and response rows. The new-value column is drawn
            // twice in the same place: unchanged values in white, increased values in red, and a
            // decreased value appears in neither.
            if (this.m_change_status_flag != 0)
            {
                StringBuilder stringBuilder3 = new StringBuilder();
                stringBuilder3.Append("→\n").Append("\n").Append("\n").Append("\n").Append("→\n").Append("→\n").Append("→\n").Append("\n").Append("\n");
                IRes2DManager.drawText(stringBuilder3.ToString(), this.m_pos.x + this.m_basePos.m_pos.x + 166f, this.m_pos.y + this.m_basePos.m_pos.y + 121f + this.m_plural_weapon_offset, 0f, new UnityEngine.Color(0f, 0f, 0f), 7f, 7f, TextAnchor.UpperLeft);
                IRes2DManager.drawText(stringBuilder3.ToString(), this.m_pos.x + this.m_basePos.m_pos.x + 165f, this.m_pos.y + this.m_basePos.m_pos.y + 120f + this.m_plural_weapon_offset, 0f, new UnityEngine.Color(1f, 1f, 1f), 7f, 7f, TextAnchor.UpperLeft);
                StringBuilder stringBuilder4 = new StringBuilder();
                stringBuilder4.Append(((this.m_unitobj.getHp() == this.m_unitobjBefore.getHp()) ? (this.m_unitobj.getHp() + "\n") : "\n")).Append("\n").Append("\n").Append("\n").Append((((long)this.m_unitobj.getWeaponPower() == (long)this.m_unitobjBefore.getWeaponPower()) ? (this.m_unitobj.getWeaponPower() + "\n") : "\n")).Append((((long)this.m_unitobj.getDefence() == (long)this.m_unitobjBefore.getDefence()) ? (this.m_unitobj.getDefence() + "\n") : "\n")).Append((((long)this.m_unitobj.getAbs() == (long)this.m_unitobjBefore.getAbs()) ? (this.m_unitobj.getAbs() + "\n") : "\n")).Append("\n").Append("\n");
                float valueWidth = IRes2DManager.getStringSafeSize_Width("999999", 7f, 60f);
                IRes2DManager.drawText(stringBuilder4.ToString(), this.m_pos.x + this.m_basePos.m_pos.x + 181f, this.m_pos.y + this.m_basePos.m_pos.y + 121f + this.m_plural_weapon_offset, 0f, new UnityEngine.Color(0f, 0f, 0f), valueWidth, 7f, TextAnchor.UpperLeft);
                IRes2DManager.drawText(stringBuilder4.ToString(), this.m_pos.x + this.m_basePos.m_pos.x + 180f, this.m_pos.y + this.m_basePos.m_pos.y + 120f + this.m_plural_weapon_offset, 0f, new UnityEngine.Color(1f, 1f, 1f), valueWidth, 7f, TextAnchor.UpperLeft);
                stringBuilder4 = new StringBuilder();
                stringBuilder4.Append(((this.m_unitobj.getHp() > this.m_unitobjBefore.getHp()) ? (this.m_unitobj.getHp().ToString() + "\n") : "\n")).Append("\n").Append("\n").Append("\n").Append((((long)this.m_unitobj.getWeaponPower() > (long)this.m_unitobjBefore.getWeaponPower()) ? (this.m_unitobj.getWeaponPower() + "\n") : "\n")).Append((((long)this.m_unitobj.getDefence() > (long)this.m_unitobjBefore.getDefence()) ? (this.m_unitobj.getDefence() + "\n") : "\n")).Append((((long)this.m_unitobj.getAbs() > (long)this.m_unitobjBefore.getAbs()) ? (this.m_unitobj.getAbs() + "\n") : "\n")).Append("\n").Append("\n");
                valueWidth = IRes2DManager.getStringSafeSize_Width("999999", 7f, 60f);
                IRes2DManager.drawText(stringBuilder4.ToString(), this.m_pos.x + this.m_basePos.m_pos.x + 181f, this.m_pos.y + this.m_basePos.m_pos.y + 121f + this.m_plural_weapon_offset, 0f, new UnityEngine.Color(0f, 0f, 0f), valueWidth, 7f, TextAnchor.UpperLeft);
                IRes2DManager.drawText(stringBuilder4.ToString(), this.m_pos.x + this.m_basePos.m_pos.x + 180f, this.m_pos.y + this.m_basePos.m_pos.y + 120f + this.m_plural_weapon_offset, 0f, new UnityEngine.Color(1f, 0f, 0f), valueWidth, 7f, TextAnchor.UpperLeft);
            }
            // Text blocks are placed by slot index l, 117 px per slot starting at 266, while
            // abilityCount counts the filled slots for the option block and HeightMax.
            int abilityCount = 0;
            for (int l = 0; l < 5; l++)
            {
                if (this.m_unitobj.getAbility(l) != 10000000 && this.m_unitobj.getAbility(l) != 0)
                {
                    string text = string.Empty;
                    if (l == 0)
                    {
                        text = "アビリティ①";
                    }
                    else if (l == 1)
                    {
                        text = "アビリティ②";
                    }
                    else if (l == 2)
                    {
                        text = "アビリティ③";
                    }
                    else if (l == 3)
                    {
                        text = "アビリティ④";
                    }
                    else if (l == 4)
                    {
                        text = "アビリティ⑤";
                    }
                    float width = IRes2DManager.getStringSafeSize_Width(text, 9f, 238f);
                    IRes2DManager.drawText(text, this.m_pos.x + this.m_basePos.m_pos.x + 7f, this.m_pos.y + this.m_basePos.m_pos.y + 268f + (float)(117 * l) + this.m_plural_weapon_offset, 0f, new UnityEngine.Color(0f, 0f, 0f), width, 9f, TextAnchor.UpperLeft);
                    IRes2DManager.drawText(text, this.m_pos.x + this.m_basePos.m_pos.x + 5f, this.m_pos.y + this.m_basePos.m_pos.y + 266f + (float)(117 * l) + this.m_plural_weapon_offset, 0f, new UnityEngine.Color(1f, 1f, 1f), width, 9f, TextAnchor.UpperLeft);
                    // Name and description come from the option-parts database lookup for the
                    // slot's id.
                    width = IRes2DManager.getStringSafeSize_Width(DataBaseOptionParts.searchIDInfo(this.m_unitobj.getAbility(l)).Name, 9f, 238f);
                    IRes2DManager.drawText(DataBaseOptionParts.searchIDInfo(this.m_unitobj.getAbility(l)).Name, this.m_pos.x + this.m_basePos.m_pos.x + 7f, this.m_pos.y + this.m_basePos.m_pos.y + 288f + (float)(117 * l) + this.m_plural_weapon_offset, 0f, new UnityEngine.Color(0f, 0f, 0f), width, 9f, TextAnchor.UpperLeft);
                    IRes2DManager.drawText(DataBaseOptionParts.searchIDInfo(this.m_unitobj.getAbility(l)).Name, this.m_pos.x + this.m_basePos.m_pos.x + 5f, this.m_pos.y + this.m_basePos.m_pos.y + 286f + (float)(117 * l) + this.m_plural_weapon_offset, 0f, new UnityEngine.Color(1f, 1f, 1f), width, 9f, TextAnchor.UpperLeft);
                    width = IRes2DManager.getStringSafeSize_Width(DataBaseOptionParts.searchIDInfo(this.m_unitobj.getAbility(l)).Description, 7f, 238f);
                    IRes2DManager.drawText(DataBaseOptionParts.searchIDInfo(this.m_unitobj.getAbility(l)).Description, this.m_pos.x + this.m_basePos.m_pos.x + 6f, this.m_pos.y + this.m_basePos.m_pos.y + 312f + (float)(117 * l) + this.m_plural_weapon_offset, 0f, new UnityEngine.Color(0f, 0f, 0f), width, 7f, TextAnchor.UpperLeft);
                    IRes2DManager.drawText(DataBaseOptionParts.searchIDInfo(this.m_unitobj.getAbility(l)).Description, this.m_pos.x + this.m_basePos.m_pos.x + 5f, this.m_pos.y + this.m_basePos.m_pos.y + 311f + (float)(117 * l) + this.m_plural_weapon_offset, 0f, new UnityEngine.Color(1f, 1f, 1f), width, 7f, TextAnchor.UpperLeft);
                    abilityCount++;
                }
            }

            // The option block goes after the last counted ability; with no part equipped the name
            // is empty and the description shows the not-owned label.
            if (this.m_type == 6)
            {
                float width = IRes2DManager.getStringSafeSize_Width("オプションパーツ", 9f, 238f);
                IRes2DManager.drawText("オプションパーツ", this.m_pos.x + this.m_basePos.m_pos.x + 7f, this.m_pos.y + this.m_basePos.m_pos.y + 268f + (float)(abilityCount * 117) + this.m_plural_weapon_offset, 0f, new UnityEngine.Color(0f, 0f, 0f), width, 9f, TextAnchor.UpperLeft);
                IRes2DManager.drawText("オプションパーツ", this.m_pos.x + this.m_basePos.m_pos.x + 5f, this.m_pos.y + this.m_basePos.m_pos.y + 266f + (float)(abilityCount * 117) + this.m_plural_weapon_offset, 0f, new UnityEngine.Color(1f, 1f, 1f), width, 9f, TextAnchor.UpperLeft);
                width = IRes2DManager.getStringSafeSize_Width(this.m_machineParam.isOp() ? this.m_machineParam.m_part.getName() : String.Empty, 9f, 238f);
                IRes2DManager.drawText(this.m_machineParam.isOp() ? this.m_machineParam.m_part.getName() : String.Empty, this.m_pos.x + this.m_basePos.m_pos.x + 7f, this.m_pos.y + this.m_basePos.m_pos.y + 288f + (float)(abilityCount * 117) + this.m_plural_weapon_offset, 0f, new UnityEngine.Color(0f, 0f, 0f), width, 9f, TextAnchor.UpperLeft);
                IRes2DManager.drawText(this.m_machineParam.isOp() ? this.m_machineParam.m_part.getName() : String.Empty, this.m_pos.x + this.m_basePos.m_pos.x + 5f, this.m_pos.y + this.m_basePos.m_pos.y + 286f + (float)(abilityCount * 117) + this.m_plural_weapon_offset, 0f, new UnityEngine.Color(1f, 1f, 1f), width, 9f, TextAnchor.UpperLeft);
                width = IRes2DManager.getStringSafeSize_Width(this.m_machineParam.isOp() ? this.m_machineParam.m_part.getDescription() : "未所持", 7f, 238f);
                IRes2DManager.drawText(this.m_machineParam.isOp() ? this.m_machineParam.m_part.getDescription() : "未所持", this.m_pos.x + this.m_basePos.m_pos.x + 6f, this.m_pos.y + this.m_basePos.m_pos.y + 312f + (float)(abilityCount * 117) + this.m_plural_weapon_offset, 0f, new UnityEngine.Color(0f, 0f, 0f), width, 7f, TextAnchor.UpperLeft);
                IRes2DManager.drawText(this.m_machineParam.isOp() ? this.m_machineParam.m_part.getDescription() : "未所持", this.m_pos.x + this.m_basePos.m_pos.x + 5f, this.m_pos.y + this.m_basePos.m_pos.y + 311f + (float)(abilityCount * 117) + this.m_plural_weapon_offset, 0f, new UnityEngine.Color(1f, 1f, 1f), width, 7f, TextAnchor.UpperLeft);
                // Height covers the header and one 117 px block per ability plus the option block:
                // two abilities and a 28 px weapon offset give 261 + 3 × 117 + 28 = 640.
                this.m_dataFrame.HeightMax = (float)(261 + (abilityCount + 1) * 117 + this.m_plural_weapon_offset);
            }
            else
            {
                // Plain units have no option block, so two abilities and no weapon offset give 261
                // + 2 × 117 = 495.
                this.m_dataFrame.HeightMax = (float)(261 + abilityCount * 117 + this.m_plural_weapon_offset);
            }
        }
        else if (this.m_type == 4 || this.m_type == 1 || this.m_type == 7)
        {
            // Character strengthen view, at fixed y 5 and 11 since characters have no weapon
            // spacing.
            if (strengthenFlag != 0)
            {
                if (!this.m_limitbreak_check)
                {
                    if (this.m_charaobj.getLevel() == this.m_charaobjBefore.getLevel())
                    {
                        int expDiff = this.m_charaobj.getNowExp() - this.m_charaobjBefore.getNowExp();
                        if (expDiff != 0)
                        {
                            this.m_exp_anim.m_pos = new Vector3(this.m_pos.x + this.m_basePos.m_pos.x + 95f, this.m_pos.y + this.m_basePos.m_pos.y + 5f, 0f);
                            this.m_exp_anim.Update();
                            this.m_exp_anim.Draw();
                            for (int m = 0; m < expDiff.ToString().Length; m++)
                            {
                                this.m_st_num_anim.ChangeSeq(short.Parse(expDiff.ToString()[expDiff.ToString().Length - 1 - m].ToString()));
                                this.m_st_num_anim.m_pos = new Vector3(this.m_pos.x + this.m_basePos.m_pos.x + 95f + 138f - (float)(m * 12), this.m_pos.y + this.m_basePos.m_pos.y + 11f, 0f);
                                this.m_st_num_anim.Update();
                                this.m_st_num_anim.Draw();
                            }
                        }
                        strengthenFlag = 0;
                        this.m_change_status_flag = 0;
                    }
                    else
                    {
                        if (!this.m_lvUp_playSe)
                        {
                            IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(33), 0);
                            this.m_lvUp_playSe = true;
                        }
                        this.m_lv_anim.m_pos = new Vector3(this.m_pos.x + this.m_basePos.m_pos.x, this.m_pos.y + this.m_basePos.m_pos.y + 5f, 0f);
                        this.m_lv_anim.Update();
                        this.m_lv_anim.Draw();
                        int levelDiff = this.m_charaobj.getLevel() - this.m_charaobjBefore.getLevel();
                        for (int m = 0; m < levelDiff.ToString().Length; m++)
                        {
                            this.m_st_num_anim.ChangeSeq(short.Parse(levelDiff.ToString()[levelDiff.ToString().Length - 1 - m].ToString()));
                            this.m_st_num_anim.m_pos = new Vector3(this.m_pos.x + this.m_basePos.m_pos.x + 135f - (float)(m * 12), this.m_pos.y + this.m_basePos.m_pos.y + 11f, 0f);
                            this.m_st_num_anim.Update();
                            this.m_st_num_anim.Draw();
                        }
                    }
                }
                else
                {
                    this.m_limit_anim.m_pos = new Vector3(this.m_pos.x + this.m_basePos.m_pos.x, this.m_pos.y + this.m_basePos.m_pos.y + 5.0f, 0f);
                    this.m_limit_anim.Update();
                    this.m_limit_anim.Draw();
                }
                // Unlike the unit branch, this cap check also runs after the limit view has
                // started; it then keeps the wait at 0 and the flag set.
                if (this.m_charaobj.getLevelcap() != this.m_charaobjBefore.getLevelcap())
                {
                    this.m_limitbreak_wait--;
                    if (this.m_limitbreak_wait < 0)
                    {
                        this.m_limitbreak_wait = 0;
                        this.m_limitbreak_check = true;
                    }
                }
            }
            else if (this.m_super_limit_break_check)
            {
                // Characters have a weapon offset of 0, so adding it here changes nothing.
                this.m_super_limit_anim.m_pos = new Vector3(this.m_pos.x + this.m_basePos.m_pos.x, this.m_pos.y + this.m_basePos.m_pos.y + 5f + this.m_plural_weapon_offset, 0f);
                this.m_super_limit_anim.Update();
                this.m_super_limit_anim.Draw();
                int capDiff = this.m_charaobj.getLevelcap() - this.m_charaobjBefore.getLevelcap();
                if (capDiff > 0 && capDiff < 10)
                {
                    this.m_st_num_anim.ChangeSeq((short)capDiff);
                    this.m_st_num_anim.m_pos = new Vector3(this.m_pos.x + this.m_basePos.m_pos.x + 130f, this.m_pos.y + this.m_basePos.m_pos.y + 11f + this.m_plural_weapon_offset, 0f);
                    this.m_st_num_anim.Update();
                    this.m_st_num_anim.Draw();
                }
            }
            StringBuilder stringBuilder = new StringBuilder();
            // Seven label rows for characters: three attack ranges, defense, response, wake value
            // and cost.
            stringBuilder.Append("近/攻撃\n").Append("中/攻撃\n").Append("遠/攻撃\n").Append("防御\n").Append("反応\n").Append("覚醒値\n").Append("搭載コスト\n");
            IRes2DManager.drawText(stringBuilder.ToString(), this.m_pos.x + this.m_basePos.m_pos.x + 6f, this.m_pos.y + this.m_basePos.m_pos.y + 91f + 6f, 0f, new UnityEngine.Color(0f, 0f, 0f), 7f, 7f, TextAnchor.UpperLeft);
            IRes2DManager.drawText(stringBuilder.ToString(), this.m_pos.x + this.m_basePos.m_pos.x + 5f, this.m_pos.y + this.m_basePos.m_pos.y + 90f + 6f, 0f, new UnityEngine.Color(1f, 1f, 1f), 7f, 7f, TextAnchor.UpperLeft);
            // Each row compares the save character's value with the MachineParameter character's
            // value plus its additions, at x 110. The cost row uses draw = false and passes the
            // sub cost, printing "cost / sub cost" with "-" for values of 0 or less.
            if (this.m_type == 7)
            {
                this.setStatus((long)this.m_charaobj.getPower_Close(), (long)this.m_machineParam.m_chara.getPower_Close() + (long)this.m_machineParam.getAddChara_ClosePower(), 110, 96, true, -1, false);
                this.setStatus((long)this.m_charaobj.getPower_Middle(), (long)this.m_machineParam.m_chara.getPower_Middle() + (long)this.m_machineParam.getAddChara_MiddlePower(), 110, 111, true, -1, false);
                this.setStatus((long)this.m_charaobj.getPower_Far(), (long)this.m_machineParam.m_chara.getPower_Far() + (long)this.m_machineParam.getAddChara_LongPower(), 110, 126, true, -1, false);
                this.setStatus((long)this.m_charaobj.getDefence(), (long)this.m_machineParam.m_chara.getDefence() + (long)this.m_machineParam.getAddChara_Defence(), 110, 141, true, -1, false);
                this.setStatus((long)this.m_charaobj.getAbs(), (long)this.m_machineParam.m_chara.getAbs() + (long)this.m_machineParam.getAddChara_Response(), 110, 156, true, -1, false);
                this.setStatus((long)this.m_charaobj.getArousal(), (long)this.m_machineParam.m_chara.getArousal() + (long)this.m_machineParam.getAddChara_Wake(), 110, 171, true, -1, false);
                this.setStatus((long)this.m_charaobj.getCost(), (long)this.m_machineParam.m_chara.getSubCost(), 110, 186, false, this.m_machineParam.m_chara.getSubCost(), false);
            }
            else
            {
                // Cost and sub cost show "-" for 0 or less, taken from the before-snapshot while
                // comparing.
                string costText = (this.m_change_status_flag == 0) ? ((this.m_charaobj.getCost() > 0) ? this.m_charaobj.getCost().ToString() : "-") : ((this.m_charaobjBefore.getCost() > 0) ? this.m_charaobjBefore.getCost().ToString() : "-");
                string subCostText = (this.m_change_status_flag == 0) ? ((this.m_charaobj.getSubCost() > 0) ? this.m_charaobj.getSubCost().ToString() : "-") : ((this.m_charaobjBefore.getSubCost() > 0) ? this.m_charaobjBefore.getSubCost().ToString() : "-");
                StringBuilder stringBuilder5 = new StringBuilder();
                stringBuilder5.Append("：" + ((this.m_change_status_flag == 0) ? this.m_charaobj.getPower_Close() : this.m_charaobjBefore.getPower_Close()) + "\n");
                stringBuilder5.Append("：" + ((this.m_change_status_flag == 0) ? this.m_charaobj.getPower_Middle() : this.m_charaobjBefore.getPower_Middle()) + "\n");
                stringBuilder5.Append("：" + ((this.m_change_status_flag == 0) ? this.m_charaobj.getPower_Far() : this.m_charaobjBefore.getPower_Far()) + "\n");
                stringBuilder5.Append("：" + ((this.m_change_status_flag == 0) ? this.m_charaobj.getDefence() : this.m_charaobjBefore.getDefence()) + "\n");
                stringBuilder5.Append("：" + ((this.m_change_status_flag == 0) ? this.m_charaobj.getAbs() : this.m_charaobjBefore.getAbs()) + "\n");
                stringBuilder5.Append("：" + ((this.m_change_status_flag == 0) ? this.m_charaobj.getArousal() : this.m_charaobjBefore.getArousal()) + "\n");
                stringBuilder5.Append("：" + costText + " / " + subCostText + "\n");
                IRes2DManager.drawText(stringBuilder5.ToString(), this.m_pos.x + this.m_basePos.m_pos.x + 91f, this.m_pos.y + this.m_basePos.m_pos.y + 91f + 6f, 0f, new UnityEngine.Color(0f, 0f, 0f), 7f, 7f, TextAnchor.UpperLeft);
                IRes2DManager.drawText(stringBuilder5.ToString(), this.m_pos.x + this.m_basePos.m_pos.x + 90f, this.m_pos.y + this.m_basePos.m_pos.y + 90f + 6f, 0f, new UnityEngine.Color(1f, 1f, 1f), 7f, 7f, TextAnchor.UpperLeft);
            }
            if (this.m_change_status_flag != 0)
            {
                StringBuilder stringBuilder6 = new StringBuilder();
                // Arrows on the first six rows; the cost row has none.
                stringBuilder6.Append("→\n").Append("→\n").Append("→\n").Append("→\n").Append("→\n").Append("→\n").Append("\n");
                IRes2DManager.drawText(stringBuilder6.ToString(), this.m_pos.x + this.m_basePos.m_pos.x + 166f, this.m_pos.y + this.m_basePos.m_pos.y + 91f + 6f, 0f, new UnityEngine.Color(0f, 0f, 0f), 7f, 7f, TextAnchor.UpperLeft);
                IRes2DManager.drawText(stringBuilder6.ToString(), this.m_pos.x + this.m_basePos.m_pos.x + 165f, this.m_pos.y + this.m_basePos.m_pos.y + 90f + 6f, 0f, new UnityEngine.Color(1f, 1f, 1f), 7f, 7f, TextAnchor.UpperLeft);
                StringBuilder stringBuilder7 = new StringBuilder();
                stringBuilder7.Append((((long)this.m_charaobj.getPower_Close() == (long)this.m_charaobjBefore.getPower_Close()) ? (this.m_charaobj.getPower_Close() + "\n") : "\n")).Append((((long)this.m_charaobj.getPower_Middle() == (long)this.m_charaobjBefore.getPower_Middle()) ? (this.m_charaobj.getPower_Middle() + "\n") : "\n")).Append((((long)this.m_charaobj.getPower_Far() == (long)this.m_charaobjBefore.getPower_Far()) ? (this.m_charaobj.getPower_Far() + "\n") : "\n")).Append((((long)this.m_charaobj.getDefence() == (long)this.m_charaobjBefore.getDefence()) ? (this.m_charaobj.getDefence() + "\n") : "\n")).Append((((long)this.m_charaobj.getAbs() == (long)this.m_charaobjBefore.getAbs()) ? (this.m_charaobj.getAbs() + "\n") : "\n")).Append((((long)this.m_charaobj.getArousal() == (long)this.m_charaobjBefore.getArousal()) ? (this.m_charaobj.getArousal() + "\n") : "\n")).Append("\n");
                IRes2DManager.drawText(stringBuilder7.ToString(), this.m_pos.x + this.m_basePos.m_pos.x + 181f, this.m_pos.y + this.m_basePos.m_pos.y + 91f + 6f, 0f, new UnityEngine.Color(0f, 0f, 0f), 7f, 7f, TextAnchor.UpperLeft);
                IRes2DManager.drawText(stringBuilder7.ToString(), this.m_pos.x + this.m_basePos.m_pos.x + 180f, this.m_pos.y + this.m_basePos.m_pos.y + 90f + 6f, 0f, new UnityEngine.Color(1f, 1f, 1f), 7f, 7f, TextAnchor.UpperLeft);
                stringBuilder7 = new StringBuilder();
                stringBuilder7.Append((((long)this.m_charaobj.getPower_Close() > (long)this.m_charaobjBefore.getPower_Close()) ? (this.m_charaobj.getPower_Close() + "\n") : "\n")).Append((((long)this.m_charaobj.getPower_Middle() > (long)this.m_charaobjBefore.getPower_Middle()) ? (this.m_charaobj.getPower_Middle() + "\n") : "\n")).Append((((long)this.m_charaobj.getPower_Far() > (long)this.m_charaobjBefore.getPower_Far()) ? (this.m_charaobj.getPower_Far() + "\n") : "\n")).Append((((long)this.m_charaobj.getDefence() > (long)this.m_charaobjBefore.getDefence()) ? (this.m_charaobj.getDefence() + "\n") : "\n")).Append((((long)this.m_charaobj.getAbs() > (long)this.m_charaobjBefore.getAbs()) ? (this.m_charaobj.getAbs() + "\n") : "\n")).Append((((long)this.m_charaobj.getArousal() > (long)this.m_charaobjBefore.getArousal()) ? (this.m_charaobj.getArousal() + "\n") : "\n")).Append("\n");
                IRes2DManager.drawText(stringBuilder7.ToString(), this.m_pos.x + this.m_basePos.m_pos.x + 181f, this.m_pos.y + this.m_basePos.m_pos.y + 91f + 6f, 0f, new UnityEngine.Color(0f, 0f, 0f), 7f, 7f, TextAnchor.UpperLeft);
                IRes2DManager.drawText(stringBuilder7.ToString(), this.m_pos.x + this.m_basePos.m_pos.x + 180f, this.m_pos.y + this.m_basePos.m_pos.y + 90f + 6f, 0f, new UnityEngine.Color(1f, 0f, 0f), 7f, 7f, TextAnchor.UpperLeft);
            }
            // The skill block sits at 218 and the ability block 133 px below it when a skill
            // exists, or at 218 when it does not.
            int abilityCount = 0;
            if (this.m_charaobj.getAbility() != 0)
            {
                UnityEngine.Color color = new UnityEngine.Color(1f, 1f, 1f);
                // A machine character whose skill is not active gets its skill texts grayed out;
                // the shadow copies stay black.
                if (this.m_type == 7 && !this.m_machineParam.isSkill())
                {
                    color = new UnityEngine.Color(0.3f, 0.3f, 0.3f);
                }
                float width = IRes2DManager.getStringSafeSize_Width("スキル", 9f, 238f);
                IRes2DManager.drawText("スキル", this.m_pos.x + this.m_basePos.m_pos.x + 7f, this.m_pos.y + this.m_basePos.m_pos.y + 219f, 0f, new UnityEngine.Color(0f, 0f, 0f), width, 9f, TextAnchor.UpperLeft);
                IRes2DManager.drawText("スキル", this.m_pos.x + this.m_basePos.m_pos.x + 5f, this.m_pos.y + this.m_basePos.m_pos.y + 218f, 0f, color, width, 9f, TextAnchor.UpperLeft);
                // Skill name and text come from CharaSkillData rows indexed by the ability id,
                // column 0 for the name and 1 for the text.
                width = IRes2DManager.getStringSafeSize_Width(CharaSkillData.charaSkill[(int)this.m_charaobj.getAbility(), 0], 9f, 238f);
                IRes2DManager.drawText(CharaSkillData.charaSkill[(int)this.m_charaobj.getAbility(), 0], this.m_pos.x + this.m_basePos.m_pos.x + 7f, this.m_pos.y + this.m_basePos.m_pos.y + 239f, 0f, new UnityEngine.Color(0f, 0f, 0f), width, 9f, TextAnchor.UpperLeft);
                IRes2DManager.drawText(CharaSkillData.charaSkill[(int)this.m_charaobj.getAbility(), 0], this.m_pos.x + this.m_basePos.m_pos.x + 5f, this.m_pos.y + this.m_basePos.m_pos.y + 238f, 0f, color, width, 9f, TextAnchor.UpperLeft);
                width = IRes2DManager.getStringSafeSize_Width(CharaSkillData.charaSkill[(int)this.m_charaobj.getAbility(), 1], 7f, 238f);
                IRes2DManager.drawText(CharaSkillData.charaSkill[(int)this.m_charaobj.getAbility(), 1], this.m_pos.x + this.m_basePos.m_pos.x + 6f, this.m_pos.y + this.m_basePos.m_pos.y + 263f, 0f, new UnityEngine.Color(0f, 0f, 0f), width, 7f, TextAnchor.UpperLeft);
                IRes2DManager.drawText(CharaSkillData.charaSkill[(int)this.m_charaobj.getAbility(), 1], this.m_pos.x + this.m_basePos.m_pos.x + 5f, this.m_pos.y + this.m_basePos.m_pos.y + 262f, 0f, color, width, 7f, TextAnchor.UpperLeft);
                abilityCount++;
            }
            if (this.m_charaobj.getSubAbility() != 0)
            {
                UnityEngine.Color color = new UnityEngine.Color(1f, 1f, 1f);
                CharacterSubSkill characterSubSkill = new CharacterSubSkill();
                characterSubSkill = CharacterSubSkill.searchSkill(this.m_charaobj.getSubAbility());
                // For machine characters: a force character without an active sub skill is grayed;
                // otherwise a leveled-up sub skill is replaced by the machine's main-character sub
                // skill and drawn in red.
                if (this.m_type == 7)
                {
                    if (this.m_machineParam.isForceChara() && !this.m_machineParam.isSubSkill())
                    {
                        color = new UnityEngine.Color(0.3f, 0.3f, 0.3f);
                    }
                    else if (this.m_machineParam.isLevelUpSubSkill())
                    {
                        characterSubSkill = this.m_machineParam.getMainCharaSubSkill();
                        color = new UnityEngine.Color(1f, 0f, 0f);
                    }
                }
                float width = IRes2DManager.getStringSafeSize_Width("アビリティ", 9f, 238f);
                IRes2DManager.drawText("アビリティ", this.m_pos.x + this.m_basePos.m_pos.x + 7f, this.m_pos.y + this.m_basePos.m_pos.y + 219f + (float)(133 * abilityCount), 0f, new UnityEngine.Color(0f, 0f, 0f), width, 9f, TextAnchor.UpperLeft);
                IRes2DManager.drawText("アビリティ", this.m_pos.x + this.m_basePos.m_pos.x + 5f, this.m_pos.y + this.m_basePos.m_pos.y + 218f + (float)(133 * abilityCount), 0f, color, width, 9f, TextAnchor.UpperLeft);
                width = IRes2DManager.getStringSafeSize_Width(characterSubSkill.name, 9f, 238f);
                IRes2DManager.drawText(characterSubSkill.name, this.m_pos.x + this.m_basePos.m_pos.x + 7f, this.m_pos.y + this.m_basePos.m_pos.y + 239f + (float)(133 * abilityCount), 0f, new UnityEngine.Color(0f, 0f, 0f), width, 9f, TextAnchor.UpperLeft);
                IRes2DManager.drawText(characterSubSkill.name, this.m_pos.x + this.m_basePos.m_pos.x + 5f, this.m_pos.y + this.m_basePos.m_pos.y + 238f + (float)(133 * abilityCount), 0f, color, width, 9f, TextAnchor.UpperLeft);
                width = IRes2DManager.getStringSafeSize_Width(characterSubSkill.text, 7f, 238f);
                IRes2DManager.drawText(characterSubSkill.text, this.m_pos.x + this.m_basePos.m_pos.x + 6f, this.m_pos.y + this.m_basePos.m_pos.y + 263f + (float)(133 * abilityCount), 0f, new UnityEngine.Color(0f, 0f, 0f), width, 7f, TextAnchor.UpperLeft);
                IRes2DManager.drawText(characterSubSkill.text, this.m_pos.x + this.m_basePos.m_pos.x + 5f, this.m_pos.y + this.m_basePos.m_pos.y + 262f + (float)(133 * abilityCount), 0f, color, width, 7f, TextAnchor.UpperLeft);
                abilityCount++;
            }

            // Height is 219 plus 133 per block: both blocks give 219 + 266 = 485.
            this.m_dataFrame.HeightMax = (float)(219 + 133 * abilityCount);
        }
        else if (this.m_type == 5 || this.m_type == 2 || this.m_type == 8)
        {
            // Warship strengthen view, laid out like the unit one with the weapon offset added to
            // y.
            if (strengthenFlag != 0)
            {
                if (!this.m_limitbreak_check)
                {
                    if (this.m_warshipobj.getLevel() == this.m_warshipobjBefore.getLevel())
                    {
                        int expDiff = this.m_warshipobj.getNowExp() - this.m_warshipobjBefore.getNowExp();
                        if (expDiff != 0)
                        {
                            this.m_exp_anim.m_pos = new Vector3(this.m_pos.x + this.m_basePos.m_pos.x + 95f, this.m_pos.y + this.m_basePos.m_pos.y + 30f + this.m_plural_weapon_offset, 0f);
                            this.m_exp_anim.Update();
                            this.m_exp_anim.Draw();
                            for (int m = 0; m < expDiff.ToString().Length; m++)
                            {
                                this.m_st_num_anim.ChangeSeq(short.Parse(expDiff.ToString()[expDiff.ToString().Length - 1 - m].ToString()));
                                this.m_st_num_anim.m_pos = new Vector3(this.m_pos.x + this.m_basePos.m_pos.x + 95f + 138f - (float)(m * 12), this.m_pos.y + this.m_basePos.m_pos.y + 36f + this.m_plural_weapon_offset, 0f);
                                this.m_st_num_anim.Update();
                                this.m_st_num_anim.Draw();
                            }
                        }
                        strengthenFlag = 0;
                        this.m_change_status_flag = 0;
                    }
                    else
                    {
                        if (!this.m_lvUp_playSe)
                        {
                            IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(33), 0);
                            this.m_lvUp_playSe = true;
                        }
                        this.m_lv_anim.m_pos = new Vector3(this.m_pos.x + this.m_basePos.m_pos.x, this.m_pos.y + this.m_basePos.m_pos.y + 30f + this.m_plural_weapon_offset, 0f);
                        this.m_lv_anim.Update();
                        this.m_lv_anim.Draw();
                        int levelDiff = this.m_warshipobj.getLevel() - this.m_warshipobjBefore.getLevel();
                        for (int m = 0; m < levelDiff.ToString().Length; m++)
                        {
                            this.m_st_num_anim.ChangeSeq(short.Parse(levelDiff.ToString()[levelDiff.ToString().Length - 1 - m].ToString()));
                            this.m_st_num_anim.m_pos = new Vector3(this.m_pos.x + this.m_basePos.m_pos.x + 135f - (float)(m * 12), this.m_pos.y + this.m_basePos.m_pos.y + 36f + this.m_plural_weapon_offset, 0f);
                            this.m_st_num_anim.Update();
                            this.m_st_num_anim.Draw();
                        }
                    }
                }
                else
                {
                    this.m_limit_anim.m_pos = new Vector3(this.m_pos.x + this.m_basePos.m_pos.x, this.m_pos.y + this.m_basePos.m_pos.y + 30f + this.m_plural_weapon_offset, 0f);
                    this.m_limit_anim.Update();
                    this.m_limit_anim.Draw();
                }
                // As for characters, this cap check also runs after the limit view has started.
                if (this.m_warshipobj.getLevelcap() != this.m_warshipobjBefore.getLevelcap())
                {
                    this.m_limitbreak_wait--;
                    if (this.m_limitbreak_wait < 0)
                    {
                        this.m_limitbreak_wait = 0;
                        this.m_limitbreak_check = true;
                    }
                }
            }
            else if (this.m_super_limit_break_check)
            {
                this.m_super_limit_anim.m_pos = new Vector3(this.m_pos.x + this.m_basePos.m_pos.x, this.m_pos.y + this.m_basePos.m_pos.y + 30f + this.m_plural_weapon_offset, 0f);
                this.m_super_limit_anim.Update();
                this.m_super_limit_anim.Draw();
                int capDiff = this.m_warshipobj.getLevelcap() - this.m_warshipobjBefore.getLevelcap();
                if (capDiff > 0 && capDiff < 10)
                {
                    this.m_st_num_anim.ChangeSeq((short)capDiff);
                    this.m_st_num_anim.m_pos = new Vector3(this.m_pos.x + this.m_basePos.m_pos.x + 130f, this.m_pos.y + this.m_basePos.m_pos.y + 36f + this.m_plural_weapon_offset, 0f);
                    this.m_st_num_anim.Update();
                    this.m_st_num_anim.Draw();
                }
            }
            StringBuilder stringBuilder = new StringBuilder();
            // Eleven rows; the ninth and tenth are left blank here and filled by the two labels
            // drawn next with leading newlines.
            stringBuilder.Append("ＨＰ\n").Append("距離\n").Append("属性\n").Append("命中\n").Append("攻撃\n").Append("防御\n").Append("反応\n").Append("ＭＳ枠数\n").Append("\n").Append("\n").Append("搭載上限\n");
            IRes2DManager.drawText(stringBuilder.ToString(), this.m_pos.x + this.m_basePos.m_pos.x + 6f, this.m_pos.y + this.m_basePos.m_pos.y + 120f + this.m_plural_weapon_offset, 0f, new UnityEngine.Color(0f, 0f, 0f), 7f, 7f, TextAnchor.UpperLeft);
            IRes2DManager.drawText(stringBuilder.ToString(), this.m_pos.x + this.m_basePos.m_pos.x + 5f, this.m_pos.y + this.m_basePos.m_pos.y + 120f + this.m_plural_weapon_offset, 0f, new UnityEngine.Color(1f, 1f, 1f), 7f, 7f, TextAnchor.UpperLeft);
            // Eight leading newlines put this label on the ninth row, 15 px per row, so it gets
            // its own measured width up to 90 px instead of the list's fixed width.
            string leaderLabel = "\n\n\n\n\n\n\n\nリーダー枠数";
            float leaderWidth = IRes2DManager.getStringSafeSize_Width(leaderLabel, 7f, 90f);
            IRes2DManager.drawText(leaderLabel, this.m_pos.x + this.m_basePos.m_pos.x + 6f, this.m_pos.y + this.m_basePos.m_pos.y + 120f + this.m_plural_weapon_offset, 0f, new UnityEngine.Color(0f, 0f, 0f), leaderWidth, 7f, TextAnchor.UpperLeft);
            IRes2DManager.drawText(leaderLabel, this.m_pos.x + this.m_basePos.m_pos.x + 5f, this.m_pos.y + this.m_basePos.m_pos.y + 120f + this.m_plural_weapon_offset, 0f, new UnityEngine.Color(1f, 1f, 1f), leaderWidth, 7f, TextAnchor.UpperLeft);
            // Nine leading newlines put this label on the tenth row, below the leader label.
            string crewLabel = "\n\n\n\n\n\n\n\n\nブリッジクルー枠数";
            float crewWidth = IRes2DManager.getStringSafeSize_Width(crewLabel, 7f, 90f);
            IRes2DManager.drawText(crewLabel, this.m_pos.x + this.m_basePos.m_pos.x + 6f, this.m_pos.y + this.m_basePos.m_pos.y + 120f + this.m_plural_weapon_offset, 0f, new UnityEngine.Color(0f, 0f, 0f), crewWidth, 7f, TextAnchor.UpperLeft);
            IRes2DManager.drawText(crewLabel, this.m_pos.x + this.m_basePos.m_pos.x + 5f, this.m_pos.y + this.m_basePos.m_pos.y + 120f + this.m_plural_weapon_offset, 0f, new UnityEngine.Color(1f, 1f, 1f), crewWidth, 7f, TextAnchor.UpperLeft);
            // Machine warships compare each row with the MachineParameter's unit values plus
            // additions through setStatus, like machine units.
            if (this.m_type == 8)
            {
                this.setStatus(this.m_warshipobj.getHp(), this.m_machineParam.getHP(), 90, 120 + (int)this.m_plural_weapon_offset, true, -1, false);
                this.setStatus(string.Empty, string.Empty, 90, 135 + (int)this.m_plural_weapon_offset, true);
                this.setStatus(string.Empty, string.Empty, 90, 150 + (int)this.m_plural_weapon_offset, true);
                this.setStatus(this.m_warshipobj.getWeaponHit(), (long)this.m_machineParam.m_unit.getWeaponHit() + (long)this.m_machineParam.getAddUnit_Hit(null), 90, 165 + (int)this.m_plural_weapon_offset, true, -1, false);
                this.setStatus(this.m_warshipobj.getWeaponPower(), (long)this.m_machineParam.m_unit.getWeaponPower() + (long)this.m_machineParam.getAddUnit_Power(null, 0), 90, 180 + (int)this.m_plural_weapon_offset, true, -1, false);
                this.setStatus(this.m_warshipobj.getDefence(), (long)this.m_machineParam.m_unit.getDefence() + (long)this.m_machineParam.getAddUnit_Defense(null), 90, 195 + (int)this.m_plural_weapon_offset, true, -1, false);
                this.setStatus(this.m_warshipobj.getAbs(), (long)this.m_machineParam.m_unit.getAbs() + (long)this.m_machineParam.getAddUnit_Response(null), 90, 210 + (int)this.m_plural_weapon_offset, true, -1, false);
                // The deployment total is clamped between 1 and 6 before comparison.
                int deployment = IRes.Math.Common.CLAMP(6, 1, this.m_machineParam.m_unit.getShipDeployment() + this.m_machineParam.getAddShip_Deployment());
                this.setStatus(this.m_warshipobj.getDeployment(), (long)deployment, 90, 225 + (int)this.m_plural_weapon_offset, true, -1, false);
                this.setStatus(this.m_warshipobj.getLeaderNum(), (long)this.m_machineParam.m_unit.getLeaderNum(), 90, 240 + (int)this.m_plural_weapon_offset, true, -1, false);
                this.setStatus(this.m_warshipobj.getSubNum(), (long)this.m_machineParam.m_unit.getSubNum(), 90, 255 + (int)this.m_plural_weapon_offset, true, -1, false);
                // Cost compares the ship's cost with the parameter's ship cost plus its added ship
                // cost.
                this.setStatus(this.m_warshipobj.getCost(), (long)(this.m_machineParam.m_unit.getShipCost() + this.m_machineParam.addShipCost()), 90, 270 + (int)this.m_plural_weapon_offset, true, -1, false);
                float width = IRes2DManager.getStringSafeSize_Width(GameParameter.getWeaponRangeNames(this.m_warshipobj.getWeaponType()), 7f, 90f);
                IRes2DManager.drawText(GameParameter.getWeaponRangeNames(this.m_warshipobj.getWeaponType()), this.m_pos.x + this.m_basePos.m_pos.x + 105f, this.m_pos.y + this.m_basePos.m_pos.y + 119f + 16f + this.m_plural_weapon_offset, 0f, new UnityEngine.Color(0f, 0f, 0f), width, 7f, TextAnchor.UpperLeft);
                IRes2DManager.drawText(GameParameter.getWeaponRangeNames(this.m_warshipobj.getWeaponType()), this.m_pos.x + this.m_basePos.m_pos.x + 104f, this.m_pos.y + this.m_basePos.m_pos.y + 119f + 15f + this.m_plural_weapon_offset, 0f, new UnityEngine.Color(1f, 1f, 1f), width, 7f, TextAnchor.UpperLeft);
                width = IRes2DManager.getStringSafeSize_Width(GameParameter.getAttributeNames(this.m_warshipobj.getWeaponCategory()), 7f, 90f);
                IRes2DManager.drawText(GameParameter.getAttributeNames(this.m_warshipobj.getWeaponCategory()), this.m_pos.x + this.m_basePos.m_pos.x + 105f, this.m_pos.y + this.m_basePos.m_pos.y + 119f + 31f + this.m_plural_weapon_offset, 0f, new UnityEngine.Color(0f, 0f, 0f), width, 7f, TextAnchor.UpperLeft);
                IRes2DManager.drawText(GameParameter.getAttributeNames(this.m_warshipobj.getWeaponCategory()), this.m_pos.x + this.m_basePos.m_pos.x + 104f, this.m_pos.y + this.m_basePos.m_pos.y + 119f + 30f + this.m_plural_weapon_offset, 0f, new UnityEngine.Color(1f, 1f, 1f), width, 7f, TextAnchor.UpperLeft);
            }
            else
            {
                // Plain warship values, one per row with the colon included, taken from the
                // before-snapshot while comparing; the range and attribute rows get bare colons.
                StringBuilder stringBuilder2 = new StringBuilder();
                stringBuilder2.Append("：" + ((this.m_change_status_flag == 0) ? this.m_warshipobj.getHp() : this.m_warshipobjBefore.getHp()) + "\n");
                stringBuilder2.Append("：\n");
                stringBuilder2.Append("：\n");
                stringBuilder2.Append("：" + ((this.m_change_status_flag == 0) ? this.m_warshipobj.getWeaponHit() : this.m_warshipobjBefore.getWeaponHit()) + "\n");
                stringBuilder2.Append("：" + ((this.m_change_status_flag == 0) ? this.m_warshipobj.getWeaponPower() : this.m_warshipobjBefore.getWeaponPower()) + "\n");
                stringBuilder2.Append("：" + ((this.m_change_status_flag == 0) ? this.m_warshipobj.getDefence() : this.m_warshipobjBefore.getDefence()) + "\n");
                stringBuilder2.Append("：" + ((this.m_change_status_flag == 0) ? this.m_warshipobj.getAbs() : this.m_warshipobjBefore.getAbs()) + "\n");
                stringBuilder2.Append("：" + ((this.m_change_status_flag == 0) ? this.m_warshipobj.getDeployment() : this.m_warshipobjBefore.getDeployment()) + "\n");
                stringBuilder2.Append("：" + ((this.m_change_status_flag == 0) ? this.m_warshipobj.getLeaderNum() : this.m_warshipobjBefore.getLeaderNum()) + "\n");
                stringBuilder2.Append("：" + ((this.m_change_status_flag == 0) ? this.m_warshipobj.getSubNum() : this.m_warshipobjBefore.getSubNum()) + "\n");
                stringBuilder2.Append("：" + ((this.m_change_status_flag == 0) ? this.m_warshipobj.getCost() : this.m_warshipobjBefore.getCost()) + "\n");
                float valueWidth = 7f;
                if (this.m_change_status_flag != 0)
                {
                    valueWidth = IRes2DManager.getStringSafeSize_Width("999999", 7f, 65f);
                }
                IRes2DManager.drawText(stringBuilder2.ToString(), this.m_pos.x + this.m_basePos.m_pos.x + 91f, this.m_pos.y + this.m_basePos.m_pos.y + 120f + this.m_plural_weapon_offset, 0f, new UnityEngine.Color(0f, 0f, 0f), valueWidth, 7f, TextAnchor.UpperLeft);
                IRes2DManager.drawText(stringBuilder2.ToString(), this.m_pos.x + this.m_basePos.m_pos.x + 90f, this.m_pos.y + this.m_basePos.m_pos.y + 120f + this.m_plural_weapon_offset, 0f, new UnityEngine.Color(1f, 1f, 1f), valueWidth, 7f, TextAnchor.UpperLeft);
                float width = IRes2DManager.getStringSafeSize_Width(GameParameter.getWeaponRangeNames(this.m_warshipobj.getWeaponType()), 7f, 90f);
                IRes2DManager.drawText(GameParameter.getWeaponRangeNames(this.m_warshipobj.getWeaponType()), this.m_pos.x + this.m_basePos.m_pos.x + 105f, this.m_pos.y + this.m_basePos.m_pos.y + 120f + 15f + this.m_plural_weapon_offset, 0f, new UnityEngine.Color(0f, 0f, 0f), width, 7f, TextAnchor.UpperLeft);
                IRes2DManager.drawText(GameParameter.getWeaponRangeNames(this.m_warshipobj.getWeaponType()), this.m_pos.x + this.m_basePos.m_pos.x + 104f, this.m_pos.y + this.m_basePos.m_pos.y + 120f + 16f + this.m_plural_weapon_offset, 0f, new UnityEngine.Color(1f, 1f, 1f), width, 7f, TextAnchor.UpperLeft);
                width = IRes2DManager.getStringSafeSize_Width(GameParameter.getAttributeNames(this.m_warshipobj.getWeaponCategory()), 7f, 90f);
                IRes2DManager.drawText(GameParameter.getAttributeNames(this.m_warshipobj.getWeaponCategory()), this.m_pos.x + this.m_basePos.m_pos.x + 105f, this.m_pos.y + this.m_basePos.m_pos.y + 120f + 30f + this.m_plural_weapon_offset, 0f, new UnityEngine.Color(0f, 0f, 0f), width, 7f, TextAnchor.UpperLeft);
                IRes2DManager.drawText(GameParameter.getAttributeNames(this.m_warshipobj.getWeaponCategory()), this.m_pos.x + this.m_basePos.m_pos.x + 104f, this.m_pos.y + this.m_basePos.m_pos.y + 120f + 31f + this.m_plural_weapon_offset, 0f, new UnityEngine.Color(1f, 1f, 1f), width, 7f, TextAnchor.UpperLeft);
            }
            if (this.m_change_status_flag != 0)
            {
                StringBuilder stringBuilder8 = new StringBuilder();
                // Arrows on the HP, attack, defense, response and last rows; the hit and slot rows
                // have none.
                stringBuilder8.Append("→\n").Append("\n").Append("\n").Append("\n").Append("→\n").Append("→\n").Append("→\n").Append("\n").Append("\n").Append("\n").Append("→\n");
                IRes2DManager.drawText(stringBuilder8.ToString(), this.m_pos.x + this.m_basePos.m_pos.x + 166f, this.m_pos.y + this.m_basePos.m_pos.y + 121f + this.m_plural_weapon_offset, 0f, new UnityEngine.Color(0f, 0f, 0f), 7f, 7f, TextAnchor.UpperLeft);
                IRes2DManager.drawText(stringBuilder8.ToString(), this.m_pos.x + this.m_basePos.m_pos.x + 165f, this.m_pos.y + this.m_basePos.m_pos.y + 120f + this.m_plural_weapon_offset, 0f, new UnityEngine.Color(1f, 1f, 1f), 7f, 7f, TextAnchor.UpperLeft);
                StringBuilder stringBuilder9 = new StringBuilder();
                stringBuilder9.Append(((this.m_warshipobj.getHp() == this.m_warshipobjBefore.getHp()) ? (this.m_warshipobj.getHp() + "\n") : "\n")).Append("\n").Append("\n").Append("\n").Append((((long)this.m_warshipobj.getWeaponPower() == (long)this.m_warshipobjBefore.getWeaponPower()) ? (this.m_warshipobj.getWeaponPower() + "\n") : "\n")).Append((((long)this.m_warshipobj.getDefence() == (long)this.m_warshipobjBefore.getDefence()) ? (this.m_warshipobj.getDefence() + "\n") : "\n")).Append((((long)this.m_warshipobj.getAbs() == (long)this.m_warshipobjBefore.getAbs()) ? (this.m_warshipobj.getAbs() + "\n") : "\n")).Append("\n").Append("\n").Append("\n").Append((((long)this.m_warshipobj.getCost() == (long)this.m_warshipobjBefore.getCost()) ? (this.m_warshipobj.getCost() + "\n") : "\n"));
                float valueWidth = IRes2DManager.getStringSafeSize_Width("999999", 7f, 60f);
                IRes2DManager.drawText(stringBuilder9.ToString(), this.m_pos.x + this.m_basePos.m_pos.x + 181f, this.m_pos.y + this.m_basePos.m_pos.y + 121f + this.m_plural_weapon_offset, 0f, new UnityEngine.Color(0f, 0f, 0f), valueWidth, 7f, TextAnchor.UpperLeft);
                IRes2DManager.drawText(stringBuilder9.ToString(), this.m_pos.x + this.m_basePos.m_pos.x + 180f, this.m_pos.y + this.m_basePos.m_pos.y + 120f + this.m_plural_weapon_offset, 0f, new UnityEngine.Color(1f, 1f, 1f), valueWidth, 7f, TextAnchor.UpperLeft);
                stringBuilder9 = new StringBuilder();
                stringBuilder9.Append(((this.m_warshipobj.getHp() > this.m_warshipobjBefore.getHp()) ? (this.m_warshipobj.getHp() + "\n") : "\n")).Append("\n").Append("\n").Append("\n").Append((((long)this.m_warshipobj.getWeaponPower() > (long)this.m_warshipobjBefore.getWeaponPower()) ? (this.m_warshipobj.getWeaponPower() + "\n") : "\n")).Append((((long)this.m_warshipobj.getDefence() > (long)this.m_warshipobjBefore.getDefence()) ? (this.m_warshipobj.getDefence() + "\n") : "\n")).Append((((long)this.m_warshipobj.getAbs() > (long)this.m_warshipobjBefore.getAbs()) ? (this.m_warshipobj.getAbs() + "\n") : "\n")).Append("\n").Append("\n").Append("\n").Append((((long)this.m_warshipobj.getCost() > (long)this.m_warshipobjBefore.getCost()) ? (this.m_warshipobj.getCost() + "\n") : "\n"));
                valueWidth = IRes2DManager.getStringSafeSize_Width("999999", 7f, 60f);
                IRes2DManager.drawText(stringBuilder9.ToString(), this.m_pos.x + this.m_basePos.m_pos.x + 181f, this.m_pos.y + this.m_basePos.m_pos.y + 121f + this.m_plural_weapon_offset, 0f, new UnityEngine.Color(0f, 0f, 0f), valueWidth, 7f, TextAnchor.UpperLeft);
                IRes2DManager.drawText(stringBuilder9.ToString(), this.m_pos.x + this.m_basePos.m_pos.x + 180f, this.m_pos.y + this.m_basePos.m_pos.y + 120f + this.m_plural_weapon_offset, 0f, new UnityEngine.Color(1f, 0f, 0f), valueWidth, 7f, TextAnchor.UpperLeft);
            }
            int abilityCount = 0;
            // Warship slots are skipped for 10000000 or 0. Filled slots use 117 px rows starting
            // 30 px lower than unit rows.
            for (int l = 0; l < 3; l++)
            {
                if (this.m_warshipobj.getAbility(l) != 10000000 && this.m_warshipobj.getAbility(l) != 0)
                {
                    float width = IRes2DManager.getStringSafeSize_Width("アビリティ" + ((l == 0) ? "①" : ((l == 1) ? "②" : "③")), 9f, 238f);
                    IRes2DManager.drawText("アビリティ" + ((l == 0) ? "①" : ((l == 1) ? "②" : "③")), this.m_pos.x + this.m_basePos.m_pos.x + 7f, this.m_pos.y + this.m_basePos.m_pos.y + 298f + (float)(117 * l) + this.m_plural_weapon_offset, 0f, new UnityEngine.Color(0f, 0f, 0f), width, 9f, TextAnchor.UpperLeft);
                    IRes2DManager.drawText("アビリティ" + ((l == 0) ? "①" : ((l == 1) ? "②" : "③")), this.m_pos.x + this.m_basePos.m_pos.x + 5f, this.m_pos.y + this.m_basePos.m_pos.y + 296f + (float)(117 * l) + this.m_plural_weapon_offset, 0f, new UnityEngine.Color(1f, 1f, 1f), width, 9f, TextAnchor.UpperLeft);
                    width = IRes2DManager.getStringSafeSize_Width(DataBaseOptionParts.searchIDInfo(this.m_warshipobj.getAbility(l)).Name, 9f, 238f);
                    IRes2DManager.drawText(DataBaseOptionParts.searchIDInfo(this.m_warshipobj.getAbility(l)).Name, this.m_pos.x + this.m_basePos.m_pos.x + 7f, this.m_pos.y + this.m_basePos.m_pos.y + 318f + (float)(117 * l) + this.m_plural_weapon_offset, 0f, new UnityEngine.Color(0f, 0f, 0f), width, 9f, TextAnchor.UpperLeft);
                    IRes2DManager.drawText(DataBaseOptionParts.searchIDInfo(this.m_warshipobj.getAbility(l)).Name, this.m_pos.x + this.m_basePos.m_pos.x + 5f, this.m_pos.y + this.m_basePos.m_pos.y + 316f + (float)(117 * l) + this.m_plural_weapon_offset, 0f, new UnityEngine.Color(1f, 1f, 1f), width, 9f, TextAnchor.UpperLeft);
                    width = IRes2DManager.getStringSafeSize_Width(DataBaseOptionParts.searchIDInfo(this.m_warshipobj.getAbility(l)).Description, 7f, 238f);
                    IRes2DManager.drawText(DataBaseOptionParts.searchIDInfo(this.m_warshipobj.getAbility(l)).Description, this.m_pos.x + this.m_basePos.m_pos.x + 6f, this.m_pos.y + this.m_basePos.m_pos.y + 348f + (float)(117 * l) + this.m_plural_weapon_offset, 0f, new UnityEngine.Color(0f, 0f, 0f), width, 7f, TextAnchor.UpperLeft);
                    IRes2DManager.drawText(DataBaseOptionParts.searchIDInfo(this.m_warshipobj.getAbility(l)).Description, this.m_pos.x + this.m_basePos.m_pos.x + 5f, this.m_pos.y + this.m_basePos.m_pos.y + 346f + (float)(117 * l) + this.m_plural_weapon_offset, 0f, new UnityEngine.Color(1f, 1f, 1f), width, 7f, TextAnchor.UpperLeft);
                    abilityCount++;
                }
            }

            // The option block follows the counted abilities, 30 px lower than the unit layout.
            if (this.m_type == 8)
            {
                float width = IRes2DManager.getStringSafeSize_Width("オプションパーツ", 9f, 238f);
                IRes2DManager.drawText("オプションパーツ", this.m_pos.x + this.m_basePos.m_pos.x + 7f, this.m_pos.y + this.m_basePos.m_pos.y + 298f + (float)(abilityCount * 117) + this.m_plural_weapon_offset, 0f, new UnityEngine.Color(0f, 0f, 0f), width, 9f, TextAnchor.UpperLeft);
                IRes2DManager.drawText("オプションパーツ", this.m_pos.x + this.m_basePos.m_pos.x + 5f, this.m_pos.y + this.m_basePos.m_pos.y + 296f + (float)(abilityCount * 117) + this.m_plural_weapon_offset, 0f, new UnityEngine.Color(1f, 1f, 1f), width, 9f, TextAnchor.UpperLeft);
                width = IRes2DManager.getStringSafeSize_Width(this.m_machineParam.isOp() ? this.m_machineParam.m_part.getName() : String.Empty, 9f, 238f);
                IRes2DManager.drawText(this.m_machineParam.isOp() ? this.m_machineParam.m_part.getName() : String.Empty, this.m_pos.x + this.m_basePos.m_pos.x + 7f, this.m_pos.y + this.m_basePos.m_pos.y + 318f + (float)(abilityCount * 117) + this.m_plural_weapon_offset, 0f, new UnityEngine.Color(0f, 0f, 0f), width, 9f, TextAnchor.UpperLeft);
                IRes2DManager.drawText(this.m_machineParam.isOp() ? this.m_machineParam.m_part.getName() : String.Empty, this.m_pos.x + this.m_basePos.m_pos.x + 5f, this.m_pos.y + this.m_basePos.m_pos.y + 316f + (float)(abilityCount * 117) + this.m_plural_weapon_offset, 0f, new UnityEngine.Color(1f, 1f, 1f), width, 9f, TextAnchor.UpperLeft);
                width = IRes2DManager.getStringSafeSize_Width(this.m_machineParam.isOp() ? this.m_machineParam.m_part.getDescription() : "未所持", 7f, 238f);
                IRes2DManager.drawText(this.m_machineParam.isOp() ? this.m_machineParam.m_part.getDescription() : "未所持", this.m_pos.x + this.m_basePos.m_pos.x + 6f, this.m_pos.y + this.m_basePos.m_pos.y + 342f + (float)(abilityCount * 117) + this.m_plural_weapon_offset, 0f, new UnityEngine.Color(0f, 0f, 0f), width, 7f, TextAnchor.UpperLeft);
                IRes2DManager.drawText(this.m_machineParam.isOp() ? this.m_machineParam.m_part.getDescription() : "未所持", this.m_pos.x + this.m_basePos.m_pos.x + 5f, this.m_pos.y + this.m_basePos.m_pos.y + 341f + (float)(abilityCount * 117) + this.m_plural_weapon_offset, 0f, new UnityEngine.Color(1f, 1f, 1f), width, 7f, TextAnchor.UpperLeft);
                // Height is 291 plus one 117 px block per ability and the option block: two
                // abilities with a 27 px offset give 291 + 351 + 27 = 669.
                this.m_dataFrame.HeightMax = (float)(291 + (abilityCount + 1) * 117 + this.m_plural_weapon_offset);
            }
            else
            {
                this.m_dataFrame.HeightMax = (float)(291 + abilityCount * 117 + this.m_plural_weapon_offset);
            }
        }
    }
    /// <summary>
    /// Sets the three marks from a code in 0–26. Each code 1–26 gives a different combination of
    /// sequences 13, 14 and 15, none of them all 15. Code 0 and codes above 26 leave the marks as
    /// they are, which right after construction is sequence 13 on all three, the same as code 26.
    /// The factories call it only for units and warships; character panels never draw the marks.
    /// </summary>
    public static void setRightnessType(DetaileObject3 obj, byte no)
    {
        if (no == 0)
        {
        }
        else if (no == 1)
        {
            obj.m_typeMarkObj[0].ChangeSeq(15);
            obj.m_typeMarkObj[1].ChangeSeq(14);
            obj.m_typeMarkObj[2].ChangeSeq(15);
        }
        else if (no == 2)
        {
            obj.m_typeMarkObj[0].ChangeSeq(14);
            obj.m_typeMarkObj[1].ChangeSeq(15);
            obj.m_typeMarkObj[2].ChangeSeq(15);
        }
        else if (no == 3)
        {
            obj.m_typeMarkObj[0].ChangeSeq(15);
            obj.m_typeMarkObj[1].ChangeSeq(15);
            obj.m_typeMarkObj[2].ChangeSeq(14);
        }
        else if (no == 4)
        {
            obj.m_typeMarkObj[0].ChangeSeq(15);
            obj.m_typeMarkObj[1].ChangeSeq(14);
            obj.m_typeMarkObj[2].ChangeSeq(14);
        }
        else if (no == 5)
        {
            obj.m_typeMarkObj[0].ChangeSeq(14);
            obj.m_typeMarkObj[1].ChangeSeq(14);
            obj.m_typeMarkObj[2].ChangeSeq(15);
        }
        else if (no == 6)
        {
            obj.m_typeMarkObj[0].ChangeSeq(14);
            obj.m_typeMarkObj[1].ChangeSeq(14);
            obj.m_typeMarkObj[2].ChangeSeq(14);
        }
        else if (no == 7)
        {
            obj.m_typeMarkObj[0].ChangeSeq(14);
            obj.m_typeMarkObj[1].ChangeSeq(15);
            obj.m_typeMarkObj[2].ChangeSeq(14);
        }
        else if (no == 8)
        {
            obj.m_typeMarkObj[0].ChangeSeq(15);
            obj.m_typeMarkObj[1].ChangeSeq(13);
            obj.m_typeMarkObj[2].ChangeSeq(15);
        }
        else if (no == 9)
        {
            obj.m_typeMarkObj[0].ChangeSeq(13);
            obj.m_typeMarkObj[1].ChangeSeq(15);
            obj.m_typeMarkObj[2].ChangeSeq(15);
        }
        else if (no == 10)
        {
            obj.m_typeMarkObj[0].ChangeSeq(15);
            obj.m_typeMarkObj[1].ChangeSeq(15);
            obj.m_typeMarkObj[2].ChangeSeq(13);
        }
        else if (no == 11)
        {
            obj.m_typeMarkObj[0].ChangeSeq(15);
            obj.m_typeMarkObj[1].ChangeSeq(13);
            obj.m_typeMarkObj[2].ChangeSeq(14);
        }
        else if (no == 12)
        {
            obj.m_typeMarkObj[0].ChangeSeq(13);
            obj.m_typeMarkObj[1].ChangeSeq(14);
            obj.m_typeMarkObj[2].ChangeSeq(15);
        }
        else if (no == 13)
        {
            obj.m_typeMarkObj[0].ChangeSeq(15);
            obj.m_typeMarkObj[1].ChangeSeq(14);
            obj.m_typeMarkObj[2].ChangeSeq(13);
        }
        else if (no == 14)
        {
            obj.m_typeMarkObj[0].ChangeSeq(14);
            obj.m_typeMarkObj[1].ChangeSeq(13);
            obj.m_typeMarkObj[2].ChangeSeq(15);
        }
        else if (no == 15)
        {
            obj.m_typeMarkObj[0].ChangeSeq(14);
            obj.m_typeMarkObj[1].ChangeSeq(15);
            obj.m_typeMarkObj[2].ChangeSeq(13);
        }
        else if (no == 16)
        {
            obj.m_typeMarkObj[0].ChangeSeq(13);
            obj.m_typeMarkObj[1].ChangeSeq(15);
            obj.m_typeMarkObj[2].ChangeSeq(14);
        }
        else if (no == 17)
        {
            obj.m_typeMarkObj[0].ChangeSeq(15);
            obj.m_typeMarkObj[1].ChangeSeq(13);
            obj.m_typeMarkObj[2].ChangeSeq(13);
        }
        else if (no == 18)
        {
            obj.m_typeMarkObj[0].ChangeSeq(13);
            obj.m_typeMarkObj[1].ChangeSeq(13);
            obj.m_typeMarkObj[2].ChangeSeq(15);
        }
        else if (no == 19)
        {
            obj.m_typeMarkObj[0].ChangeSeq(13);
            obj.m_typeMarkObj[1].ChangeSeq(15);
            obj.m_typeMarkObj[2].ChangeSeq(13);
        }
        else if (no == 20)
        {
            obj.m_typeMarkObj[0].ChangeSeq(14);
            obj.m_typeMarkObj[1].ChangeSeq(13);
            obj.m_typeMarkObj[2].ChangeSeq(14);
        }
        else if (no == 21)
        {
            obj.m_typeMarkObj[0].ChangeSeq(13);
            obj.m_typeMarkObj[1].ChangeSeq(14);
            obj.m_typeMarkObj[2].ChangeSeq(14);
        }
        else if (no == 22)
        {
            obj.m_typeMarkObj[0].ChangeSeq(14);
            obj.m_typeMarkObj[1].ChangeSeq(14);
            obj.m_typeMarkObj[2].ChangeSeq(13);
        }
        else if (no == 23)
        {
            obj.m_typeMarkObj[0].ChangeSeq(14);
            obj.m_typeMarkObj[1].ChangeSeq(13);
            obj.m_typeMarkObj[2].ChangeSeq(13);
        }
        else if (no == 24)
        {
            obj.m_typeMarkObj[0].ChangeSeq(13);
            obj.m_typeMarkObj[1].ChangeSeq(13);
            obj.m_typeMarkObj[2].ChangeSeq(14);
        }
        else if (no == 25)
        {
            obj.m_typeMarkObj[0].ChangeSeq(13);
            obj.m_typeMarkObj[1].ChangeSeq(14);
            obj.m_typeMarkObj[2].ChangeSeq(13);
        }
        else if (no == 26)
        {
            obj.m_typeMarkObj[0].ChangeSeq(13);
            obj.m_typeMarkObj[1].ChangeSeq(13);
            obj.m_typeMarkObj[2].ChangeSeq(13);
        }
    }
    /// <summary>
    /// Prints a stat row with a drop shadow at panel offset (x, y). With draw true it compares s_x
    /// with s_y: equal values print once, different values print "s_x (s_y)" with s_y colored. With
    /// draw false s_y is ignored and only the first value is printed. chara_cost ≥ 0 selects the
    /// "value / cost" format and unit_cost the "-" for 999 or more format.
    /// </summary>
    private void setStatus(long s_x, long s_y, int x, int y, bool draw = true, short chara_cost = -1, bool unit_cost = false)
    {
        if (draw)
        {
            // Equal values print once, in the cost formats when those are requested.
            if (s_x == s_y)
            {
                if (chara_cost >= 0)
                {
                    // A value of 0 or less and a cost of 0 or less both show "-": 0 and 5 print ":
                    // - / 5".
                    string valueText = (s_x > 0L) ? s_x.ToString() : "-";
                    string costText = (chara_cost > 0) ? chara_cost.ToString() : "-";
                    IRes2DManager.drawText("：" + valueText + " / " + costText, this.m_pos.x + this.m_basePos.m_pos.x + (float)x + 1f, this.m_pos.y + this.m_basePos.m_pos.y + (float)y + 1f, 0f, new UnityEngine.Color(0f, 0f, 0f), 7f, 7f, TextAnchor.UpperLeft);
                    IRes2DManager.drawText("：" + valueText + " / " + costText, this.m_pos.x + this.m_basePos.m_pos.x + (float)x, this.m_pos.y + this.m_basePos.m_pos.y + (float)y, 0f, new UnityEngine.Color(1f, 1f, 1f), 7f, 7f, TextAnchor.UpperLeft);
                }
                else if (unit_cost)
                {
                    // Unit costs of 999 or more print "-", so 1200 shows ": -".
                    string valueText = (s_x < 999L) ? s_x.ToString() : "-";
                    IRes2DManager.drawText("：" + valueText, this.m_pos.x + this.m_basePos.m_pos.x + (float)x + 1f, this.m_pos.y + this.m_basePos.m_pos.y + (float)y + 1f, 0f, new UnityEngine.Color(0f, 0f, 0f), 7f, 7f, TextAnchor.UpperLeft);
                    IRes2DManager.drawText("：" + valueText, this.m_pos.x + this.m_basePos.m_pos.x + (float)x, this.m_pos.y + this.m_basePos.m_pos.y + (float)y, 0f, new UnityEngine.Color(1f, 1f, 1f), 7f, 7f, TextAnchor.UpperLeft);
                }
                else
                {
                    IRes2DManager.drawText("：" + s_x, this.m_pos.x + this.m_basePos.m_pos.x + (float)x + 1f, this.m_pos.y + this.m_basePos.m_pos.y + (float)y + 1f, 0f, new UnityEngine.Color(0f, 0f, 0f), 7f, 7f, TextAnchor.UpperLeft);
                    IRes2DManager.drawText("：" + s_x, this.m_pos.x + this.m_basePos.m_pos.x + (float)x, this.m_pos.y + this.m_basePos.m_pos.y + (float)y, 0f, new UnityEngine.Color(1f, 1f, 1f), 7f, 7f, TextAnchor.UpperLeft);
                }
            }
            else
            {
                // Prints ": x (" then y and ")". Positions assume 8 px per digit: for x = 1200 and
                // y = 1350, y starts 34 + 4 × 8 = 66 px right of x's start and ")" at 37 + 32 + 32
                // = 101.
                IRes2DManager.drawText("：" + s_x + " (", this.m_pos.x + this.m_basePos.m_pos.x + (float)x + 1f, this.m_pos.y + this.m_basePos.m_pos.y + (float)y + 1f, 0f, new UnityEngine.Color(0f, 0f, 0f), 7f, 7f, TextAnchor.UpperLeft);
                IRes2DManager.drawText("：" + s_x + " (", this.m_pos.x + this.m_basePos.m_pos.x + (float)x, this.m_pos.y + this.m_basePos.m_pos.y + (float)y, 0f, new UnityEngine.Color(1f, 1f, 1f), 7f, 7f, TextAnchor.UpperLeft);
                // The shadow copy of y is always black; the top copy is red when s_x is below s_y
                // and blue when it is above.
                IRes2DManager.drawText(s_y.ToString(), this.m_pos.x + this.m_basePos.m_pos.x + (float)x + 34f + (float)(s_x.ToString().Length * 8) + 1f, this.m_pos.y + this.m_basePos.m_pos.y + (float)y + 1f, 0f, (s_x == s_y) ? new UnityEngine.Color(0f, 0f, 0f) : ((s_x < s_y) ? new UnityEngine.Color(0f, 0f, 0f) : new UnityEngine.Color(0f, 0f, 0f)), 7f, 7f, TextAnchor.UpperLeft);
                IRes2DManager.drawText(s_y.ToString(), this.m_pos.x + this.m_basePos.m_pos.x + (float)x + 34f + (float)(s_x.ToString().Length * 8), this.m_pos.y + this.m_basePos.m_pos.y + (float)y, 0f, (s_x == s_y) ? new UnityEngine.Color(1f, 1f, 1f) : ((s_x < s_y) ? new UnityEngine.Color(1f, 0f, 0f) : new UnityEngine.Color(0f, 0f, 1f)), 7f, 7f, TextAnchor.UpperLeft);
                IRes2DManager.drawText(")", this.m_pos.x + this.m_basePos.m_pos.x + (float)x + 37f + (float)(s_x.ToString().Length * 8) + (float)(s_y.ToString().Length * 8) + 1f, this.m_pos.y + this.m_basePos.m_pos.y + (float)y + 1f, 0f, new UnityEngine.Color(0f, 0f, 0f), 7f, 7f, TextAnchor.UpperLeft);
                IRes2DManager.drawText(")", this.m_pos.x + this.m_basePos.m_pos.x + (float)x + 37f + (float)(s_x.ToString().Length * 8) + (float)(s_y.ToString().Length * 8), this.m_pos.y + this.m_basePos.m_pos.y + (float)y, 0f, new UnityEngine.Color(1f, 1f, 1f), 7f, 7f, TextAnchor.UpperLeft);
            }
        }
        else if (chara_cost >= 0)
        {
            string valueText = (s_x > 0L) ? s_x.ToString() : "-";
            string costText = (chara_cost > 0) ? chara_cost.ToString() : "-";
            IRes2DManager.drawText("：" + valueText + " / " + costText, this.m_pos.x + this.m_basePos.m_pos.x + (float)x + 1f, this.m_pos.y + this.m_basePos.m_pos.y + (float)y + 1f, 0f, new UnityEngine.Color(0f, 0f, 0f), 7f, 7f, TextAnchor.UpperLeft);
            IRes2DManager.drawText("：" + valueText + " / " + costText, this.m_pos.x + this.m_basePos.m_pos.x + (float)x, this.m_pos.y + this.m_basePos.m_pos.y + (float)y, 0f, new UnityEngine.Color(1f, 1f, 1f), 7f, 7f, TextAnchor.UpperLeft);
        }
        else if (unit_cost)
        {
            string valueText = (s_x < 999L) ? s_x.ToString() : "-";
            IRes2DManager.drawText("：" + valueText, this.m_pos.x + this.m_basePos.m_pos.x + (float)x + 1f, this.m_pos.y + this.m_basePos.m_pos.y + (float)y + 1f, 0f, new UnityEngine.Color(0f, 0f, 0f), 7f, 7f, TextAnchor.UpperLeft);
            IRes2DManager.drawText("：" + valueText, this.m_pos.x + this.m_basePos.m_pos.x + (float)x, this.m_pos.y + this.m_basePos.m_pos.y + (float)y, 0f, new UnityEngine.Color(1f, 1f, 1f), 7f, 7f, TextAnchor.UpperLeft);
        }
        else
        {
            IRes2DManager.drawText("：" + s_x, this.m_pos.x + this.m_basePos.m_pos.x + (float)x + 1f, this.m_pos.y + this.m_basePos.m_pos.y + (float)y + 1f, 0f, new UnityEngine.Color(0f, 0f, 0f), 7f, 7f, TextAnchor.UpperLeft);
            IRes2DManager.drawText("：" + s_x, this.m_pos.x + this.m_basePos.m_pos.x + (float)x, this.m_pos.y + this.m_basePos.m_pos.y + (float)y, 0f, new UnityEngine.Color(1f, 1f, 1f), 7f, 7f, TextAnchor.UpperLeft);
        }
    }
    /// <summary>
    /// Prints ":" followed by s_x with a shadow; listDraw passes empty strings to get bare colons
    /// on the range and attribute rows, whose names it draws separately.
    /// </summary>
    private void setStatus(string s_x, string s_y, int x, int y, bool draw = true)
    {
        IRes2DManager.drawText("：" + s_x, this.m_pos.x + this.m_basePos.m_pos.x + (float)x + 1f, this.m_pos.y + this.m_basePos.m_pos.y + (float)y + 1f, 0f, new UnityEngine.Color(0f, 0f, 0f), 7f, 7f, TextAnchor.UpperLeft);
        IRes2DManager.drawText("：" + s_x, this.m_pos.x + this.m_basePos.m_pos.x + (float)x, this.m_pos.y + this.m_basePos.m_pos.y + (float)y, 0f, new UnityEngine.Color(1f, 1f, 1f), 7f, 7f, TextAnchor.UpperLeft);
    }
    /// <summary>
    /// Names for the m_mode values in order 0–7; exec and draw compare the raw numbers, so END is 7
    /// and FORCING_END is 5.
    /// </summary>
    public enum MODE
    {
        INIT,
        FAST_STRAT,
        FAST_MAIN,
        FAST_END,
        FAST_NEXT,
        FORCING_END,
        PROCESS_END,
        END
    }
    /// <summary>
    /// Entry and exit direction for m_startWork: FADE (0) queues no entry slide, the vertical pair
    /// moves 500 px and the horizontal pair 900 px.
    /// </summary>
    public enum START
    {
        FADE,
        SLIDE_UP,
        SLIDE_DOWN,
        SLIDE_LEFT,
        SLIDE_RIGHT,
        END
    }
    /// <summary>
    /// Data source and kind for m_type: INDEX_ values look up save data, ID_ values parse a numeric
    /// id, MASHINE_ values come from a MachineParameter, each in unit, character, warship order.
    /// </summary>
    public enum DATATYPE
    {
        INDEX_UNIT,
        INDEX_CHARA,
        INDEX_WARSHIP,
        ID_UNIT,
        ID_CHARA,
        ID_WARSHIP,
        MASHINE_UNIT,
        MASHINE_CHARA,
        MASHINE_SHIP,
        END
    }
    /// <summary>
    /// States for button1: 0–4 select its sprite, 4 also widening it, and END (5) makes a press
    /// play the effect without a callback.
    /// </summary>
    public enum UP_BUTTON
    {
        ICHIOSHI_ENTRY,
        ICHIOSHI_RELEASE,
        RECEIVE,
        DISPOSAL,
        OTHER_CONTINUITY,
        END
    }
    /// <summary>
    /// States for button2. Several come in pairs whose second value (2, 7, 9, 11) shows the same
    /// sprite disabled; END (12) makes a press play the effect without a callback.
    /// </summary>
    public enum CENTER_BUTTON
    {
        DISPOSAL,
        CONTINUITY,
        CONTINUITY2,
        DECIDE,
        TOP,
        RECEIVE,
        DESIGN,
        DESIGN2,
        DEVELOP,
        DEVELOP2,
        PROMOTION,
        PROMOTION2,
        END
    }
    /// <summary>
    /// Parameterless action run after a press effect ends; the three slots are stored in
    /// m_callbacks.
    /// </summary>
    public delegate void Callback();
    /// <summary>
    /// Link target for the slide animation: the animation manager hands it the animated object, and
    /// it copies vector 0 out as the panel offset that every placement adds.
    /// </summary>
    private class TransObject : IResAnimetionObject.IResAnimObjLinkInterface
    {
        public IRes.Math.Vector3 m_pos = new IRes.Math.Vector3();
        public void updateAnim(IResAnimetionObject obj)
        {
            this.m_pos = obj.getIResVector3(0);
        }
    }
}
