/*
 * Shows one unit, character or warship as a sliding detail panel. The panel has a card image, a
 * scrollable data frame holding level, status table and abilities, and up to three buttons down
 * the right side. A createObject factory builds the panel from a save-data key, id text or
 * MachineParameter, resolves the model object and picks sprite sequences. Each frame the owner
 * calls exec, which steps the MODE state machine and fires button callbacks, and then draw. Queued
 * translation animations write into m_basePos, whose offset every drawn element adds to m_pos.
 * Strengthening results compare the current object with one passed through the fluctuation
 * methods.
 */
using System;
using UnityEngine;
using IRes.Math;

/// <summary>
/// Instances are only filled in through createObject. The parameterless constructor loads sprites
/// and buttons but leaves the type key, model objects and callbacks unset, and setAnimButton reads
/// m_callbacks, which stays null until a factory assigns it.
/// </summary>
public class DetaileObject2
{
    //--------------------------------------------------
    // 定数定義
    //--------------------------------------------------
    // 開始方向
    public enum START
    {
        /// <summary>
        /// Entry and exit style kept in m_startWork. exec and exitForcing turn each SLIDE_ value
        /// into an offset for m_basePos: SLIDE_UP starts at y -500 and slides to 0, SLIDE_LEFT
        /// starts at x -900. FADE queues no animation in exec.
        /// </summary>
        FADE,
        SLIDE_UP,
        SLIDE_DOWN,
        SLIDE_LEFT,
        SLIDE_RIGHT,
        END
    }

    // ボタン種類
    public enum UP_BUTTON
    {
        /// <summary>
        /// Top button states. ICHIOSHI_ENTRY (0) and ICHIOSHI_RELEASE (1) double as indexes into
        /// m_buttonAnimObj. DECIDE and REMOVE reuse slot 0 and RECEIVE reuses slot 1 with other
        /// sequences, and END stops callback 0 from firing in exec.
        /// </summary>
        ICHIOSHI_ENTRY,
        ICHIOSHI_RELEASE,
        DECIDE,
        REMOVE,
        RECEIVE,
        END
    }

    public enum CENTER_BUTTON
    {
        /// <summary>
        /// Middle button states. DISPOSAL uses the slot 2 sprite and every other state the slot 3
        /// sprite. CONTINUITY2 shows the CONTINUITY sequences but disables the button, and END
        /// stops callback 1 from firing.
        /// </summary>
        DISPOSAL,
        OP_OPEN,
        OP_REMOVE,
        CONTINUITY,
        CONTINUITY2,
        END
    }

    // データの種類
    public enum DATATYPE
    {
        /// <summary>
        /// Decides how m_value is read. INDEX_ values are save-data keys searched in
        /// GlobalDatas.m_userdata and loaded with createObject. ID_ values are integer text parsed
        /// with int.Parse and built without save data at the requested level. MASHINE_ values are
        /// only used by the MachineParameter factory.
        /// </summary>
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

    public enum MODE
    {
        /// <summary>
        /// Steps of exec, compared as ints throughout. END is 7, the value endCheck tests. draw
        /// shows nothing in INIT. No method in this class sets FAST_END, so the normal exit starts
        /// when outside code writes it to m_mode.
        /// </summary>
        INIT,
        FAST_STRAT,
        FAST_MAIN,
        FAST_END,
        FAST_NEXT,
        FORCING_END,
        PROCESS_END,
        END
    }

    // ボタン押下時のコールバック
    public delegate void Callback();

    //--------------------------------------------------
    // メンバ定義
    //--------------------------------------------------
    // オブジェクトバーの合わせ位置Ｚ
    private const float Z_BASE = 0.0F;
    private const float Z_BUTTON = 0.0F;
    private const float Z_OBJ = 0.0F;
    private const float Z_FONT = 0.0F;

    // アニメーションオブジェクト情報
    private class TransObject : IResAnimetionObject.IResAnimObjLinkInterface
    {
        /// <summary>
        /// Link target for the entry and exit animations. setAnimetionObject_pos points each
        /// animation's m_linkObject here, and the offset stored in m_pos is added to the panel's
        /// m_pos in every draw and layout calculation.
        /// </summary>
        public IRes.Math.Vector3 m_pos = new IRes.Math.Vector3();

        //--------------------------------------------------
        // プロセス
        //--------------------------------------------------
        public void updateAnim(IResAnimetionObject obj)
        {
            // Copies the animation's first vector on each update, so m_basePos follows the latest
            // position of the running slide.
            m_pos = obj.getIResVector3(0);
        }
    }

    // ワーク
    private int m_startWork;
    /// <summary>
    /// Holds a MODE value as an int. exec and exitForcing move it forward, and it is public so the
    /// owner can read or set it directly.
    /// </summary>
    public int m_mode;
    /// <summary>
    /// Holds a DATATYPE value. Every draw and update method branches on it to choose among unit,
    /// character and warship.
    /// </summary>
    private int m_type;
    /// <summary>
    /// Key text whose meaning depends on m_type: a save-data key for INDEX and MASHINE types, or
    /// integer id text for ID types. update re-reads it on every call.
    /// </summary>
    private String m_value;
    /// <summary>
    /// Resolved card id. The factories use it to build m_texpath, and ID types use it to build the
    /// model object.
    /// </summary>
    private int m_id;

    /// <summary>
    /// Panel origin; every drawn element adds m_basePos.m_pos to it. The MachineParameter factory
    /// sets z to -5 and also puts the data frame at z -5.
    /// </summary>
    private UnityEngine.Vector3 m_pos;
    /// <summary>
    /// Current top and middle button states stored as bytes. setAnimButton and draw compare them
    /// with the enum values.
    /// </summary>
    private byte m_upbutton;
    private byte m_centerbutton;

    /// <summary>
    /// The factory for the matching kind fills one of these and leaves the other two null. Each
    /// draw method reads only the object of its own kind.
    /// </summary>
    private MSObject m_unitobj;
    private CharaObject m_charaobj;
    private WSObject m_warshipobj;

    /// <summary>
    /// Before-snapshot set through the fluctuation methods. The strengthening and super limit break
    /// branches of the draw methods read it on the first draw, so it has to be set before a panel
    /// created with strengthen non-zero or super_limit_break is drawn.
    /// </summary>
    private MSObject m_unitobjBefore;
    private CharaObject m_charaobjBefore;
    private WSObject m_warshipobjBefore;

    /// <summary>
    /// Set only by the MachineParameter factory. The MASHINE_ drawing paths read level and rarity
    /// from it, plus the totals shown in brackets next to the model's own values.
    /// </summary>
    private MachineParameter m_machineParam;
    /// <summary>
    /// Set to 42 when the weapon type and category are both 10 or more, otherwise 0. The unit and
    /// warship drawing adds it to most y positions to make room for a second weapon line, and
    /// HeightMax grows by the same amount.
    /// </summary>
    private float m_plural_weapon_offset;

    /// <summary>
    /// 0 for a plain panel. A non-zero value turns on the exp, level-up and limit-break effects; 1
    /// also switches the bottom button to slot 5, and 2 gives it another sequence pair.
    /// </summary>
    private byte m_strengthen;
    /// <summary>
    /// Starts equal to strengthen. While it is non-zero, the non-machine tables show before-values
    /// plus arrow and after-value columns. The exp-only branch of each draw clears it, so a result
    /// with no level change falls back to current values from that frame on.
    /// </summary>
    private byte m_change_status_flag;
    /// <summary>
    /// Becomes true once m_limitbreak_wait runs out. From then on, the effect row shows the
    /// limit-break sprite instead of the exp or level-up display.
    /// </summary>
    private bool m_limitbreak_check;
    /// <summary>
    /// Copied from the factory argument. It only takes effect when strengthen is 0, because every
    /// draw method tests strengthen first.
    /// </summary>
    private bool m_super_limit_break_check;
    /// <summary>
    /// Guards the level-up sound, so drawLevelUp plays it once per panel even though drawLevelUp
    /// runs every frame.
    /// </summary>
    private bool m_lvUp_playSe;

    /// <summary>
    /// Created by createStatusAnime only when needed. Level, exp, limit and digit sprites are made
    /// when strengthen is non-zero; the super limit and digit sprites are made when only
    /// super_limit_break is set. The draw paths that use them run under the same conditions.
    /// </summary>
    private SpriteAnimeObject m_lv_anim;
    private SpriteAnimeObject m_exp_anim;
    private SpriteAnimeObject m_limit_anim;
    private SpriteAnimeObject m_st_num_anim;
    private SpriteAnimeObject m_super_limit_anim;

    /// <summary>
    /// Three button positions at x 630, spaced 100 apart at y 180, 280 and 380. Slot 0 is the top
    /// button, 1 the middle and 2 the bottom.
    /// </summary>
    public UnityEngine.Vector3[] ButtonPos = new UnityEngine.Vector3[] { new UnityEngine.Vector3(630.0F, 180.0F, Z_BUTTON), new UnityEngine.Vector3(630.0F, 280.0F, Z_BUTTON), new UnityEngine.Vector3(630.0F, 380.0F, Z_BUTTON) };
    /// <summary>
    /// Number of draw calls a changed level cap must persist before the limit-break sprite takes
    /// over the effect row. m_limitbreak_wait counts down from it and flips on the 121st decrement,
    /// when it drops below zero.
    /// </summary>
    private const Int32 LIMIT_BREAK_STATUS_WAIT = 120;
    private int m_limitbreak_wait = LIMIT_BREAK_STATUS_WAIT;

    /// <summary>
    /// Two sprites per button slot: 0 and 1 for the top, 2 and 3 for the middle, 4 and 5 for the
    /// bottom. setAnimButton hands one of each pair to its touch button, and draw shows the same
    /// one. The constructor replaces all six entries with loaded sprites.
    /// </summary>
    private SpriteAnimeObject[] m_buttonAnimObj = new SpriteAnimeObject[] { new SpriteAnimeObject(), new SpriteAnimeObject(), new SpriteAnimeObject(), new SpriteAnimeObject(), new SpriteAnimeObject(), new SpriteAnimeObject() };

    // 編集ボタン
    public IResTouchButton m_ichioshibutton = new IResTouchButton();
    public IResTouchButton m_dismantlingbutton = new IResTouchButton();
    public IResTouchButton m_returnbutton = new IResTouchButton();

    // アニメーション
    private SpriteAnimeObject m_param_anim = new SpriteAnimeObject();
    /// <summary>
    /// m_param_anim is drawn at the panel top, m_status_anim behind the status table, and
    /// m_gauge_anim is scaled by the exp ratio. The factories switch the first two to the sequence
    /// for each kind.
    /// </summary>
    private SpriteAnimeObject m_status_anim = new SpriteAnimeObject();
    private SpriteAnimeObject m_gauge_anim = new SpriteAnimeObject();
    /// <summary>
    /// Up to six ability frames. The factories null every entry past the number of filled
    /// abilities, and the draw loops skip null entries.
    /// </summary>
    private SpriteAnimeObject[] m_abi_op_anim = new SpriteAnimeObject[6];
    /// <summary>
    /// Three icons and three marks drawn in a row by drawMachineHeader. setRightnessType picks each
    /// mark's sequence.
    /// </summary>
    private SpriteAnimeObject[] m_typeIconObj = new SpriteAnimeObject[3];
    private SpriteAnimeObject[] m_typeMarkObj = new SpriteAnimeObject[3];

    // アニメーションオブジェクト管理
    private IResAnimObjManager m_animManager = new IResAnimObjManager();

    // アニメーションオブジェクト情報
    private TransObject m_basePos = new TransObject();

    /// <summary>
    /// Scrollable window that holds the status content. Width and height stay 400 by 480, while
    /// each draw method rewrites HeightMax from the number of abilities.
    /// </summary>
    private IResWindowFrame m_dataFrame = new IResWindowFrame();

    /// <summary>
    /// Top, middle and bottom button handlers, in that order. A null top or middle entry skips that
    /// button's touch test in exec and its drawing in draw. A null bottom entry on a plain panel
    /// (strengthen 0) disables the return button.
    /// </summary>
    public Callback[] m_callbacks;

    /// <summary>
    /// Card texture path, built from m_id by the factories. It is deleted from the texture manager
    /// when an exit animation finishes.
    /// </summary>
    public String m_texpath;

    /// <summary>
    /// Optional icon assigned from outside. It is null after construction; once set, draw places it
    /// at offset (8, 12) from the panel origin every frame.
    /// </summary>
    public SpriteAnimeObject m_okiniIconObj;

    //--------------------------------------------------
    // プロセス
    //--------------------------------------------------
    // コンストラクタ
    public DetaileObject2()
    {
        // 初期化
        m_type = (int)DATATYPE.INDEX_UNIT;
        // Every factory overwrites these defaults except m_mode. That stays INIT, so the first
        // exec call queues the entry animation.
        m_value = "0";
        m_mode = (int)MODE.INIT;

        // ボタン作成
        m_buttonAnimObj[0] = new SpriteAnimeObject();
        // Each button sprite loads one of two animation files, jumps to a fixed sequence and is
        // placed at its ButtonPos slot. Update is called once here so a frame is set before the
        // first draw.
        m_buttonAnimObj[0].LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo.bytes");
        m_buttonAnimObj[0].ChangeSeq(72);
        m_buttonAnimObj[0].m_scale = new UnityEngine.Vector3(1.0F, 1.0F, 1.0F);
        m_buttonAnimObj[0].m_pos = ButtonPos[0];
        m_buttonAnimObj[0].Update();

        m_buttonAnimObj[1] = new SpriteAnimeObject();
        m_buttonAnimObj[1].LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
        m_buttonAnimObj[1].ChangeSeq(10);
        m_buttonAnimObj[1].m_scale = new UnityEngine.Vector3(1.0F, 1.0F, 1.0F);
        m_buttonAnimObj[1].m_pos = ButtonPos[0];
        m_buttonAnimObj[1].Update();

        m_buttonAnimObj[2] = new SpriteAnimeObject();
        m_buttonAnimObj[2].LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo.bytes");
        m_buttonAnimObj[2].ChangeSeq(74);
        m_buttonAnimObj[2].m_scale = new UnityEngine.Vector3(1.0F, 1.0F, 1.0F);
        m_buttonAnimObj[2].m_pos = ButtonPos[1];
        m_buttonAnimObj[2].Update();

        m_buttonAnimObj[3] = new SpriteAnimeObject();
        m_buttonAnimObj[3].LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo.bytes");
        m_buttonAnimObj[3].ChangeSeq(96);
        m_buttonAnimObj[3].m_scale = new UnityEngine.Vector3(1.0F, 1.0F, 1.0F);
        m_buttonAnimObj[3].m_pos = ButtonPos[1];
        m_buttonAnimObj[3].Update();

        m_buttonAnimObj[4] = new SpriteAnimeObject();
        m_buttonAnimObj[4].LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
        m_buttonAnimObj[4].ChangeSeq(4);
        m_buttonAnimObj[4].m_scale = new UnityEngine.Vector3(1.0F, 1.0F, 1.0F);
        m_buttonAnimObj[4].m_pos = ButtonPos[2];
        m_buttonAnimObj[4].Update();

        m_buttonAnimObj[5] = new SpriteAnimeObject();
        m_buttonAnimObj[5].LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo.bytes");
        m_buttonAnimObj[5].ChangeSeq(84);
        m_buttonAnimObj[5].m_scale = new UnityEngine.Vector3(1.0F, 1.0F, 1.0F);
        m_buttonAnimObj[5].m_pos = ButtonPos[2];
        m_buttonAnimObj[5].Update();

        // 一押し
        m_ichioshibutton.Width = 80.0F;
        m_ichioshibutton.Height = 80.0F;
        m_ichioshibutton.setSpriteAnime(m_buttonAnimObj[0], 0.0F, 0.0F, false, true);
        m_ichioshibutton.noTouchIndex = 52;
        m_ichioshibutton.onTouchIndex = 52;
        // m_pos is still the default zero vector here, because the factories assign it only after
        // the constructor returns. The button's z is therefore 0, and x and y are ButtonPos plus
        // whatever m_basePos holds.
        m_ichioshibutton.Pos = new UnityEngine.Vector3(m_basePos.m_pos.x + ButtonPos[0].x, m_basePos.m_pos.y + ButtonPos[0].y, m_pos.z);
        m_ichioshibutton.m_touchSe = 4;

        m_dismantlingbutton.Width = 80.0F;
        m_dismantlingbutton.Height = 80.0F;
        m_dismantlingbutton.setSpriteAnime(m_buttonAnimObj[2], 0.0F, 0.0F, false, true);
        m_dismantlingbutton.noTouchIndex = 74;
        m_dismantlingbutton.onTouchIndex = 75;
        m_dismantlingbutton.Pos = new UnityEngine.Vector3(m_basePos.m_pos.x + ButtonPos[1].x, m_basePos.m_pos.y + ButtonPos[1].y, m_pos.z);
        m_dismantlingbutton.m_touchSe = 4;

        m_returnbutton.Height = 80.0F;
        m_returnbutton.Width = 80.0F;
        m_returnbutton.setSpriteAnime(m_buttonAnimObj[4], 0.0F, 0.0F, false, true);
        m_returnbutton.noTouchIndex = 4;
        m_returnbutton.onTouchIndex = 5;
        m_returnbutton.Pos = new UnityEngine.Vector3(m_basePos.m_pos.x + ButtonPos[2].x, m_basePos.m_pos.y + ButtonPos[2].y, m_pos.z);
        // The bottom button plays touch sound 3, while the top and middle buttons play 4.
        m_returnbutton.m_touchSe = 3;

        // アニメーションの初期化
        m_param_anim = new SpriteAnimeObject();
        // These three sprites share one animation file. The factories later move m_param_anim and
        // m_status_anim to the sequence for unit, character or warship.
        m_param_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/status.bytes");
        m_param_anim.ChangeSeq(0);
        m_param_anim.m_scale = new UnityEngine.Vector3(1.0F, 1.0F, 1.0F);
        m_param_anim.m_pos = new UnityEngine.Vector3(0.0F, 0.0F, 0.0F);
        m_param_anim.Update();

        m_status_anim = new SpriteAnimeObject();
        m_status_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/status.bytes");
        m_status_anim.ChangeSeq(1);
        m_status_anim.m_scale = new UnityEngine.Vector3(1.0F, 1.0F, 1.0F);
        m_status_anim.m_pos = new UnityEngine.Vector3(0.0F, 0.0F, 0.0F);
        m_status_anim.Update();

        m_gauge_anim = new SpriteAnimeObject();
        m_gauge_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/status.bytes");
        m_gauge_anim.ChangeSeq(2);
        m_gauge_anim.m_scale = new UnityEngine.Vector3(1.0F, 1.0F, 1.0F);
        m_gauge_anim.m_pos = new UnityEngine.Vector3(0.0F, 0.0F, 0.0F);
        m_gauge_anim.Update();

        // All six ability frames start on sequence 16. The character paths switch them to 20, and
        // every path nulls the unused tail.
        for (int i = 0; i < m_abi_op_anim.Length; i++)
        {
            m_abi_op_anim[i] = new SpriteAnimeObject();
            m_abi_op_anim[i].LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/status.bytes");
            m_abi_op_anim[i].ChangeSeq(16);
            m_abi_op_anim[i].m_scale = new UnityEngine.Vector3(1.0F, 1.0F, 1.0F);
            m_abi_op_anim[i].m_pos = new UnityEngine.Vector3(0.0F, 0.0F, 0.0F);
            m_abi_op_anim[i].Update();
        }

        // Stays null unless outside code assigns an icon, which makes draw skip it.
        m_okiniIconObj = null;

        // Icons take sequences 3, 4 and 5 and sit 54 apart from x 539. Marks all start on sequence
        // 15 at x 570, 624 and 678. drawMachineHeader moves both rows every frame, so only the
        // sequences set here and by setRightnessType last.
        for (int i = 0; i < 3; i++)
        {
            m_typeIconObj[i] = new SpriteAnimeObject();
            m_typeIconObj[i].LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/status.bytes");
            m_typeIconObj[i].ChangeSeq((short)(3 + i));
            m_typeIconObj[i].m_scale = new UnityEngine.Vector3(1.0F, 1.0F, 1.0F);
            m_typeIconObj[i].m_pos = new UnityEngine.Vector3(539 + (i * 54), 101.0F, 0.0F);
            m_typeIconObj[i].Update();

            m_typeMarkObj[i] = new SpriteAnimeObject();
            m_typeMarkObj[i].LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/status.bytes");
            m_typeMarkObj[i].ChangeSeq((short)15);
            m_typeMarkObj[i].m_scale = new UnityEngine.Vector3(1.0F, 1.0F, 1.0F);
            m_typeMarkObj[i].m_pos = new UnityEngine.Vector3(570 + (i * 54), 107.0F, 0.0F);
            m_typeMarkObj[i].Update();
        }
    }

    // 生成ユニット
    public static DetaileObject2 createObject(UnityEngine.Vector3 pos, START start, DATATYPE type, String value, UP_BUTTON upbutton, CENTER_BUTTON centerbutton, Callback call1, Callback call2, Callback call3, byte strengthen = 0, short lv = 1, int exp = 0, byte level_cap = 0, bool super_limit_break = false)
    {
        // Builds a panel from a save-data key (INDEX types) or id text (ID types). lv, exp and
        // level_cap only apply to ID types, whose objects are built without save data; INDEX types
        // take everything from the saved record. MASHINE types match no branch here, so their
        // model objects stay null.
        DetaileObject2 ret = new DetaileObject2();

        // 設定
        ret.m_pos = pos;
        ret.m_startWork = (int)start;
        ret.m_type = (int)type;
        ret.m_value = value;
        ret.m_id = 0;
        ret.m_upbutton = (byte)upbutton;
        ret.m_centerbutton = (byte)centerbutton;
        ret.m_unitobj = null;
        ret.m_charaobj = null;
        ret.m_warshipobj = null;
        // strengthen seeds both the effect switch and m_change_status_flag, so a strengthening
        // panel starts in before/after comparison mode.
        ret.m_strengthen = strengthen;
        ret.m_limitbreak_check = false;
        ret.m_super_limit_break_check = super_limit_break;
        ret.m_change_status_flag = strengthen;

        // ユニット
        if (ret.m_type == (int)DATATYPE.INDEX_UNIT || ret.m_type == (int)DATATYPE.ID_UNIT)
        {
            if (ret.m_type == (int)DATATYPE.INDEX_UNIT)
            {
                // INDEX types resolve the id by searching the user's unit save data with the key.
                // ID types parse m_value, so non-numeric text makes int.Parse throw.
                ret.m_id = GlobalDatas.m_userdata.searchItemIDUnitSaveData(ret.m_value).id;
            }
            else
            {
                ret.m_id = int.Parse(ret.m_value);
            }

            // データ
            ret.m_texpath = GameParameter.createUnitCardPath(ret.m_id);

            if (ret.m_type == (int)DATATYPE.INDEX_UNIT)
            {
                ret.m_unitobj = MSObject.createObject(ret.m_value);
            }
            else
            {
                // ID units are built at the requested level as NORMAL_UNIT, and exp and level cap
                // are then written straight into the object's fields.
                ret.m_unitobj = MSObject.createObjectNoSave(ret.m_id, lv, 0, GameParameter.UNIT_TYPE.NORMAL_UNIT, 0);
                ret.m_unitobj.m_exp = exp;
                ret.m_unitobj.m_level_cap = level_cap;
            }

            // 複数武装の場合はY座標をずらす
            ret.m_plural_weapon_offset = 0;
            // Example: weapon type 12 with category 11 gives an offset of 42, which moves the
            // status table from baseY+197 to baseY+239. Type 12 with category 3 keeps 0.
            if (ret.m_unitobj.getWeaponType() >= 10 && ret.m_unitobj.getWeaponCategory() >= 10)
            {
                ret.m_plural_weapon_offset = 42.0F;
            }

            // リスト作成
            ret.m_dataFrame.addObject(new IResCallBackObject(ret.listMain, ret.listDraw));
            ret.m_dataFrame.m_pos = new IRes.Math.Vector3(320.0F, 0.0F, 0);
            ret.m_dataFrame.WidthMax = 400;
            ret.m_dataFrame.HeightMax = 1320;
            ret.m_dataFrame.Width = 400;
            ret.m_dataFrame.Height = 480;
            ret.m_dataFrame.drawScrollBerWidth = false;
            ret.m_dataFrame.drawScrollBerHeight = false;
            ret.m_dataFrame.m_frameColor = new UnityEngine.Color(0.5F, 0.5F, 0.5F, 0.0F);

            // アニメーション設定
            ret.m_status_anim.ChangeSeq(6);
            ret.m_param_anim.ChangeSeq(0);

            // Unit and warship marks come from the model's rightness value. Characters skip this
            // step, so their marks stay on sequence 15.
            setRightnessType(ret, ret.m_unitobj.getRightness());

            // Counts filled ability slots, treating 10000000 and 0 as empty, then nulls every
            // frame from that count on. Only the count matters: abilities in slots 0 and 3 give i
            // = 2, so frames 0 and 1 stay.
            int i = 0;
            if (ret.m_unitobj.getAbility(0) != 10000000 && ret.m_unitobj.getAbility(0) != 0)
            {
                i++;
            }

            if (ret.m_unitobj.getAbility(1) != 10000000 && ret.m_unitobj.getAbility(1) != 0)
            {
                i++;
            }

            if (ret.m_unitobj.getAbility(2) != 10000000 && ret.m_unitobj.getAbility(2) != 0)
            {
                i++;
            }

            if (ret.m_unitobj.getAbility(3) != 10000000 && ret.m_unitobj.getAbility(3) != 0)
            {
                i++;
            }

            if (ret.m_unitobj.getAbility(4) != 10000000 && ret.m_unitobj.getAbility(4) != 0)
            {
                i++;
            }

            for (int s = i; s < ret.m_abi_op_anim.Length; s++)
            {
                ret.m_abi_op_anim[s] = null;
            }
        }
        // キャラクター
        else if (ret.m_type == (int)DATATYPE.INDEX_CHARA || ret.m_type == (int)DATATYPE.ID_CHARA)
        {
            if (ret.m_type == (int)DATATYPE.INDEX_CHARA)
            {
                ret.m_id = GlobalDatas.m_userdata.searchItemIDCharaSaveData(ret.m_value).id;
            }
            else
            {
                ret.m_id = int.Parse(ret.m_value);
            }

            // データ
            ret.m_texpath = GameParameter.createCharaCardPath(ret.m_id);

            if (ret.m_type == (int)DATATYPE.INDEX_CHARA)
            {
                ret.m_charaobj = CharaObject.createObject(ret.m_value);
            }
            else
            {
                // Characters are built without a unit type argument. Exp and level cap are then
                // set directly, as for units.
                ret.m_charaobj = CharaObject.createObjectNoSave(ret.m_id, lv, 0);
                ret.m_charaobj.m_exp = exp;
                ret.m_charaobj.m_level_cap = level_cap;
            }

            // リスト作成
            ret.m_dataFrame.addObject(new IResCallBackObject(ret.listMain, ret.listDraw));
            ret.m_dataFrame.m_pos = new IRes.Math.Vector3(320.0F, 0.0F, 0);
            ret.m_dataFrame.WidthMax = 400;
            // Characters get a scroll limit of 620. drawCharaData replaces it each frame with 550,
            // or with 330 plus 205 per skill.
            ret.m_dataFrame.HeightMax = 620;
            ret.m_dataFrame.Width = 400;
            ret.m_dataFrame.Height = 480;
            ret.m_dataFrame.drawScrollBerWidth = false;
            ret.m_dataFrame.drawScrollBerHeight = false;
            ret.m_dataFrame.m_frameColor = new UnityEngine.Color(0.5F, 0.5F, 0.5F, 0.0F);

            // アニメーション設定
            ret.m_param_anim.ChangeSeq(1);
            ret.m_status_anim.ChangeSeq(7);

            // A character has at most two entries, a skill and a sub ability, and each is counted
            // when non-zero.
            int i = 0;
            if (ret.m_charaobj.getAbility() != 0)
            {
                i++;
            }

            if (ret.m_charaobj.getSubAbility() != 0)
            {
                i++;
            }

            // All six frames switch to sequence 20 before the tail is nulled. Nulling first would
            // leave null entries for this loop to call ChangeSeq on.
            for (int j = 0; j < ret.m_abi_op_anim.Length; j++)
            {
                ret.m_abi_op_anim[j].ChangeSeq(20);
            }

            for (int j = i; j < ret.m_abi_op_anim.Length; j++)
            {
                ret.m_abi_op_anim[j] = null;
            }
        }
        // 戦艦
        else if (ret.m_type == (int)DATATYPE.INDEX_WARSHIP || ret.m_type == (int)DATATYPE.ID_WARSHIP)
        {
            if (ret.m_type == (int)DATATYPE.INDEX_WARSHIP)
            {
                ret.m_id = GlobalDatas.m_userdata.searchItemIDShipSaveData(ret.m_value).id;
            }
            else
            {
                ret.m_id = int.Parse(ret.m_value);
            }

            // データ
            ret.m_texpath = GameParameter.createShipCardPath(ret.m_id);

            if (ret.m_type == (int)DATATYPE.INDEX_WARSHIP)
            {
                ret.m_warshipobj = WSObject.createObject(ret.m_value);
            }
            else
            {
                ret.m_warshipobj = WSObject.createObjectNoSave(ret.m_id, lv, 0, GameParameter.UNIT_TYPE.NORMAL_UNIT, 0);
                ret.m_warshipobj.m_exp = exp;
                ret.m_warshipobj.m_level_cap = level_cap;
            }

            // 複数武装の場合はY座標をずらす
            ret.m_plural_weapon_offset = 0;
            if (ret.m_warshipobj.getWeaponType() >= 10 && ret.m_warshipobj.getWeaponCategory() >= 10)
            {
                ret.m_plural_weapon_offset = 42.0F;
            }

            // リスト作成
            ret.m_dataFrame.addObject(new IResCallBackObject(ret.listMain, ret.listDraw));
            ret.m_dataFrame.m_pos = new IRes.Math.Vector3(320.0F, 0.0F, 0);
            ret.m_dataFrame.WidthMax = 400;
            ret.m_dataFrame.HeightMax = 1320;
            ret.m_dataFrame.Width = 400;
            ret.m_dataFrame.Height = 480;
            ret.m_dataFrame.drawScrollBerWidth = false;
            ret.m_dataFrame.drawScrollBerHeight = false;
            ret.m_dataFrame.m_frameColor = new UnityEngine.Color(0.5F, 0.5F, 0.5F, 0.0F);

            // アニメーション設定
            ret.m_param_anim.ChangeSeq(0);
            setRightnessType(ret, ret.m_warshipobj.getRightness());
            ret.m_status_anim.ChangeSeq(19);

            // Warships check only three ability slots, so at most three frames stay.
            int i = 0;
            if (ret.m_warshipobj.getAbility(0) != 10000000 && ret.m_warshipobj.getAbility(0) != 0)
            {
                i++;
            }

            if (ret.m_warshipobj.getAbility(1) != 10000000 && ret.m_warshipobj.getAbility(1) != 0)
            {
                i++;
            }

            if (ret.m_warshipobj.getAbility(2) != 10000000 && ret.m_warshipobj.getAbility(2) != 0)
            {
                i++;
            }

            for (int s = i; s < ret.m_abi_op_anim.Length; s++)
            {
                ret.m_abi_op_anim[s] = null;
            }
        }

        // The callbacks are stored before setAnimButton runs, because setAnimButton reads
        // m_callbacks to decide which buttons to set up and the array is null until this line.
        ret.m_callbacks = new Callback[] { call1, call2, call3 };

        ret.setAnimButton();

        // The result-effect sprites are created last, and only for panels that show an effect.
        createStatusAnime(ret);

        return ret;
    }

    /// <summary>
    /// Loads the level, exp and limit sprites of a strengthening panel, or the super limit
    /// break sprite, with the digits that both use.
    /// </summary>
    private static void createStatusAnime(DetaileObject2 ret)
    {
        // The branches are exclusive: with strengthen non-zero the super limit sprite is never
        // created. This matches the draw methods, which only show the super limit effect when
        // strengthen is 0.
        if (ret.m_strengthen != 0)
        {
            ret.m_lv_anim = new SpriteAnimeObject();
            ret.m_lv_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/status.bytes");
            ret.m_lv_anim.ChangeSeq(10);
            ret.m_lv_anim.m_scale = new UnityEngine.Vector3(1.0F, 1.0F, 1.0F);
            ret.m_lv_anim.m_pos = new UnityEngine.Vector3(0.0F, 0.0F, 0.0F);
            ret.m_lv_anim.Update();

            ret.m_exp_anim = new SpriteAnimeObject();
            ret.m_exp_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/status.bytes");
            ret.m_exp_anim.ChangeSeq(11);
            ret.m_exp_anim.m_scale = new UnityEngine.Vector3(1.0F, 1.0F, 1.0F);
            ret.m_exp_anim.m_pos = new UnityEngine.Vector3(0.0F, 0.0F, 0.0F);
            ret.m_exp_anim.Update();

            ret.m_limit_anim = new SpriteAnimeObject();
            ret.m_limit_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/status.bytes");
            ret.m_limit_anim.ChangeSeq(12);
            ret.m_limit_anim.m_scale = new UnityEngine.Vector3(1.0F, 1.0F, 1.0F);
            ret.m_limit_anim.m_pos = new UnityEngine.Vector3(0.0F, 0.0F, 0.0F);
            ret.m_limit_anim.Update();

            ret.m_st_num_anim = new SpriteAnimeObject();
            // The digit sprite gets no sequence here. drawEffectNumber and drawSuperLimitBreak set
            // one before each draw.
            ret.m_st_num_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/statusnum.bytes");
            ret.m_st_num_anim.m_scale = new UnityEngine.Vector3(1.0F, 1.0F, 1.0F);
            ret.m_st_num_anim.Update();
        }
        else if (ret.m_super_limit_break_check)
        {
            ret.m_super_limit_anim = new SpriteAnimeObject();
            ret.m_super_limit_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/status.bytes");
            ret.m_super_limit_anim.ChangeSeq(18);
            ret.m_super_limit_anim.m_scale = new UnityEngine.Vector3(1.0F, 1.0F, 1.0F);
            ret.m_super_limit_anim.m_pos = new UnityEngine.Vector3(0.0F, 0.0F, 0.0F);
            ret.m_super_limit_anim.Update();

            ret.m_st_num_anim = new SpriteAnimeObject();
            ret.m_st_num_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/statusnum.bytes");
            ret.m_st_num_anim.m_scale = new UnityEngine.Vector3(1.0F, 1.0F, 1.0F);
            ret.m_st_num_anim.Update();
        }
    }

    // msplayer生成ユニット
    public static DetaileObject2 createObject(MachineParameter machineParam, START start, DATATYPE type, UP_BUTTON upbutton, CENTER_BUTTON centerbutton, Callback call1, Callback call2, Callback call3, byte strengthen = 0, short lv = 1, int exp = 0, byte level_cap = 0, bool super_limit_break = false)
    {
        // Builds a panel from a MachineParameter. The key comes from the parameter's unit or
        // character server id, and the panel sits at z -5. Only MASHINE_ types match the branches
        // below; any other type leaves the model objects null.
        DetaileObject2 ret = new DetaileObject2();

        // 設定
        ret.m_pos = new UnityEngine.Vector3(0.0F, 0.0F, -5.0F);
        ret.m_startWork = (int)start;
        ret.m_type = (int)type;
        // MASHINE_CHARA reads the character's key. Every other type, MASHINE_SHIP included, reads
        // the key of m_unit, so a warship has to be held in m_unit.
        ret.m_value = (ret.m_type == (int)DATATYPE.MASHINE_UNIT) ? machineParam.m_unit.getSeverItemID() : (ret.m_type == (int)DATATYPE.MASHINE_CHARA) ? machineParam.m_chara.getSeverItemID() : machineParam.m_unit.getSeverItemID();
        ret.m_id = 0;
        ret.m_upbutton = (byte)upbutton;
        ret.m_centerbutton = (byte)centerbutton;
        ret.m_unitobj = null;
        ret.m_charaobj = null;
        ret.m_warshipobj = null;
        ret.m_machineParam = machineParam;
        ret.m_strengthen = strengthen;
        ret.m_limitbreak_check = false;
        ret.m_super_limit_break_check = super_limit_break;
        ret.m_change_status_flag = strengthen;

        // For characters, builds parameters for indexes 0 to 6 with this parameter's force offset
        // and passes all seven to updateSubSkill. This runs before any drawing reads the sub-skill
        // flags.
        if (ret.m_type == (int)DATATYPE.MASHINE_CHARA)
        {
            MachineParameter[] allMachine = new MachineParameter[7];
            for (Int32 i = 0; i < 7; i++)
            {
                allMachine[i] = MachineParameter.createObject(i, ret.m_machineParam.getForceOffset());
            }

            ret.m_machineParam.updateSubSkill(allMachine);
        }

        // ユニット
        if (ret.m_type == (int)DATATYPE.MASHINE_UNIT)
        {
            if (ret.m_type == (int)DATATYPE.MASHINE_UNIT)
            {
                ret.m_id = GlobalDatas.m_userdata.searchItemIDUnitSaveData(ret.m_value).id;
            }
            else
            {
                ret.m_id = int.Parse(ret.m_value);
            }

            // データ
            ret.m_texpath = GameParameter.createUnitCardPath(ret.m_id);

            if (ret.m_type == (int)DATATYPE.MASHINE_UNIT)
            {
                ret.m_unitobj = MSObject.createObject(ret.m_value);
            }
            else
            {
                ret.m_unitobj = MSObject.createObjectNoSave(ret.m_id, 1, 0, GameParameter.UNIT_TYPE.NORMAL_UNIT, 0);
                ret.m_unitobj.noLink();
                int needExp = 0;
                for (int k = 0; k <= lv; k++)
                {
                    needExp += UnitObjectCommon.EmpiricalValue[k];
                }
                ret.m_unitobj.setNowExp(needExp);
                ret.m_unitobj.m_exp = exp;
                ret.m_unitobj.m_level_cap = level_cap;
            }

            // 複数武装の場合はY座標をずらす
            ret.m_plural_weapon_offset = 0;
            if (ret.m_unitobj.getWeaponType() >= 10 && ret.m_unitobj.getWeaponCategory() >= 10)
            {
                ret.m_plural_weapon_offset = 42.0F;
            }

            // リスト作成
            ret.m_dataFrame.addObject(new IResCallBackObject(ret.listMain, ret.listDraw));
            // z -5 keeps the frame level with the panel origin set at the top of this factory.
            ret.m_dataFrame.m_pos = new IRes.Math.Vector3(320.0F, 0.0F, -5.0F);
            ret.m_dataFrame.WidthMax = 400;
            ret.m_dataFrame.HeightMax = 1320;
            ret.m_dataFrame.Width = 400;
            ret.m_dataFrame.Height = 480;
            ret.m_dataFrame.drawScrollBerWidth = false;
            ret.m_dataFrame.drawScrollBerHeight = false;
            ret.m_dataFrame.m_frameColor = new UnityEngine.Color(0.5F, 0.5F, 0.5F, 0.0F);

            // アニメーション設定
            ret.m_param_anim.ChangeSeq(0);

            // machineParam was already dereferenced when m_value was set, so by this point it is
            // non-null and its rightness picks the marks.
            if (ret.m_machineParam != null)
            {
                setRightnessType(ret, ret.m_machineParam.getRightness());
            }
            else
            {
                setRightnessType(ret, ret.m_unitobj.getRightness());
            }

            ret.m_status_anim.ChangeSeq(6);

            int i = 0;
            if (ret.m_unitobj.getAbility(0) != 10000000 && ret.m_unitobj.getAbility(0) != 0)
            {
                i++;
            }

            if (ret.m_unitobj.getAbility(1) != 10000000 && ret.m_unitobj.getAbility(1) != 0)
            {
                i++;
            }

            if (ret.m_unitobj.getAbility(2) != 10000000 && ret.m_unitobj.getAbility(2) != 0)
            {
                i++;
            }

            if (ret.m_unitobj.getAbility(3) != 10000000 && ret.m_unitobj.getAbility(3) != 0)
            {
                i++;
            }

            if (ret.m_unitobj.getAbility(4) != 10000000 && ret.m_unitobj.getAbility(4) != 0)
            {
                i++;
            }
            // One extra frame stays for the option-part entry that drawUnitData adds for
            // MASHINE_UNIT. Three filled abilities give i = 4, which keeps frames 0 to 3.
            i++; // パーツ部分を考慮.

            for (int s = i; s < ret.m_abi_op_anim.Length; s++)
            {
                ret.m_abi_op_anim[s] = null;
            }
        }
        // キャラクター
        else if (ret.m_type == (int)DATATYPE.MASHINE_CHARA)
        {
            if (ret.m_type == (int)DATATYPE.MASHINE_CHARA)
            {
                ret.m_id = GlobalDatas.m_userdata.searchItemIDCharaSaveData(ret.m_value).id;
            }
            else
            {
                ret.m_id = int.Parse(ret.m_value);
            }

            // データ
            ret.m_texpath = GameParameter.createCharaCardPath(ret.m_id);

            if (ret.m_type == (int)DATATYPE.MASHINE_CHARA)
            {
                ret.m_charaobj = CharaObject.createObject(ret.m_value);
            }
            else
            {
                ret.m_charaobj = CharaObject.createObjectNoSave(ret.m_id, 1, 0);
                ret.m_charaobj.noLink();
                int needExp = 0;
                for (int k = 0; k <= lv; k++)
                {
                    needExp += UnitObjectCommon.EmpiricalValue[k];
                }
                ret.m_charaobj.setNowExp(needExp);
                ret.m_charaobj.m_exp = exp;
                ret.m_charaobj.m_level_cap = level_cap;
            }

            // リスト作成
            ret.m_dataFrame.addObject(new IResCallBackObject(ret.listMain, ret.listDraw));
            ret.m_dataFrame.m_pos = new IRes.Math.Vector3(320.0F, 0.0F, -5.0F);
            ret.m_dataFrame.WidthMax = 400;
            // Machine characters use the same 620 scroll limit as other characters; drawCharaData
            // overwrites it every frame.
            ret.m_dataFrame.HeightMax = 620;
            ret.m_dataFrame.Width = 400;
            ret.m_dataFrame.Height = 480;
            ret.m_dataFrame.drawScrollBerWidth = false;
            ret.m_dataFrame.drawScrollBerHeight = false;
            ret.m_dataFrame.m_frameColor = new UnityEngine.Color(0.5F, 0.5F, 0.5F, 0.0F);

            // アニメーション設定
            ret.m_param_anim.ChangeSeq(1);
            ret.m_status_anim.ChangeSeq(7);

            int i = 0;
            if (ret.m_charaobj.getAbility() != 0)
            {
                i++;
            }

            if (ret.m_charaobj.getSubAbility() != 0)
            {
                i++;
            }

            for (int j = 0; j < ret.m_abi_op_anim.Length; j++)
            {
                ret.m_abi_op_anim[j].ChangeSeq(20);
            }

            for (int j = i; j < ret.m_abi_op_anim.Length; j++)
            {
                ret.m_abi_op_anim[j] = null;
            }
        }
        // 戦艦
        else if (ret.m_type == (int)DATATYPE.MASHINE_SHIP)
        {
            if (ret.m_type == (int)DATATYPE.MASHINE_SHIP)
            {
                ret.m_id = GlobalDatas.m_userdata.searchItemIDShipSaveData(ret.m_value).id;
            }
            else
            {
                ret.m_id = int.Parse(ret.m_value);
            }

            // データ
            ret.m_texpath = GameParameter.createShipCardPath(ret.m_id);

            if (ret.m_type == (int)DATATYPE.MASHINE_SHIP)
            {
                ret.m_warshipobj = WSObject.createObject(ret.m_value);
            }
            else
            {
                ret.m_warshipobj = WSObject.createObjectNoSave(ret.m_id, 1, 0, GameParameter.UNIT_TYPE.NORMAL_UNIT, 0);
                ret.m_warshipobj.noLink();
                int needExp = 0;
                for (int k = 0; k <= lv; k++)
                {
                    needExp += UnitObjectCommon.EmpiricalValue[k];
                }
                ret.m_warshipobj.setNowExp(needExp);
                ret.m_warshipobj.m_exp = exp;
                ret.m_warshipobj.m_level_cap = level_cap;
            }

            // 複数武装の場合はY座標をずらす
            ret.m_plural_weapon_offset = 0;
            if (ret.m_warshipobj.getWeaponType() >= 10 && ret.m_warshipobj.getWeaponCategory() >= 10)
            {
                ret.m_plural_weapon_offset = 42.0F;
            }

            // リスト作成
            ret.m_dataFrame.addObject(new IResCallBackObject(ret.listMain, ret.listDraw));
            ret.m_dataFrame.m_pos = new IRes.Math.Vector3(320.0F, 0.0F, -5.0F);
            ret.m_dataFrame.WidthMax = 400;
            ret.m_dataFrame.HeightMax = 1320;
            ret.m_dataFrame.Width = 400;
            ret.m_dataFrame.Height = 480;
            ret.m_dataFrame.drawScrollBerWidth = false;
            ret.m_dataFrame.drawScrollBerHeight = false;
            ret.m_dataFrame.m_frameColor = new UnityEngine.Color(0.5F, 0.5F, 0.5F, 0.0F);

            // アニメーション設定
            ret.m_param_anim.ChangeSeq(0);
            if (ret.m_machineParam != null)
            {
                setRightnessType(ret, ret.m_machineParam.getRightness());
            }
            else
            {
                setRightnessType(ret, ret.m_warshipobj.getRightness());
            }
            ret.m_status_anim.ChangeSeq(19);

            int i = 0;
            if (ret.m_warshipobj.getAbility(0) != 10000000 && ret.m_warshipobj.getAbility(0) != 0)
            {
                i++;
            }

            if (ret.m_warshipobj.getAbility(1) != 10000000 && ret.m_warshipobj.getAbility(1) != 0)
            {
                i++;
            }

            if (ret.m_warshipobj.getAbility(2) != 10000000 && ret.m_warshipobj.getAbility(2) != 0)
            {
                i++;
            }
            // Same extra frame for the warship option part: two filled abilities give i = 3.
            i++; // パーツ部分を考慮.

            for (int s = i; s < ret.m_abi_op_anim.Length; s++)
            {
                ret.m_abi_op_anim[s] = null;
            }
        }

        ret.m_callbacks = new Callback[] { call1, call2, call3 };

        ret.setAnimButton();

        createStatusAnime(ret);

        return ret;
    }

    public void fluctuationMSObject(MSObject obj)
    {
        // Each setter stores one before-object and clears the other two, so only the kind passed
        // last is available for comparison.
        m_unitobjBefore = obj;
        m_charaobjBefore = null;
        m_warshipobjBefore = null;
    }

    public void fluctuationCharaObject(CharaObject obj)
    {
        m_unitobjBefore = null;
        m_charaobjBefore = obj;
        m_warshipobjBefore = null;
    }

    public void fluctuationWSObject(WSObject obj)
    {
        m_unitobjBefore = null;
        m_charaobjBefore = null;
        m_warshipobjBefore = obj;
    }

    // 更新
    public void update(UP_BUTTON upbutton, CENTER_BUTTON centerbutton)
    {
        // Stores the new button states, rebuilds the model object from m_value and reapplies the
        // button sprites. ID types are rebuilt at level 1 with no exp or level cap. m_texpath,
        // m_plural_weapon_offset and the ability frames keep what the factory set.
        m_upbutton = (byte)upbutton;
        m_centerbutton = (byte)centerbutton;

        // ユニット
        if (m_type == (int)DATATYPE.INDEX_UNIT || m_type == (int)DATATYPE.ID_UNIT || m_type == (int)DATATYPE.MASHINE_UNIT)
        {
            if (m_type == (int)DATATYPE.INDEX_UNIT || m_type == (int)DATATYPE.MASHINE_UNIT)
            {
                m_id = GlobalDatas.m_userdata.searchItemIDUnitSaveData(m_value).id;
            }
            else
            {
                m_id = int.Parse(m_value);
            }

            if (m_type == (int)DATATYPE.INDEX_UNIT || m_type == (int)DATATYPE.MASHINE_UNIT)
            {
                m_unitobj = MSObject.createObject(m_value);
            }
            else
            {
                m_unitobj = MSObject.createObjectNoSave(m_id, 1, 0, GameParameter.UNIT_TYPE.NORMAL_UNIT, 0);
                m_unitobj.noLink();
            }
        }
        // キャラクター
        else if (m_type == (int)DATATYPE.INDEX_CHARA || m_type == (int)DATATYPE.ID_CHARA || m_type == (int)DATATYPE.MASHINE_CHARA)
        {
            if (m_type == (int)DATATYPE.INDEX_CHARA || m_type == (int)DATATYPE.MASHINE_CHARA)
            {
                m_id = GlobalDatas.m_userdata.searchItemIDCharaSaveData(m_value).id;
            }
            else
            {
                m_id = int.Parse(m_value);
            }

            if (m_type == (int)DATATYPE.INDEX_CHARA || m_type == (int)DATATYPE.MASHINE_CHARA)
            {
                m_charaobj = CharaObject.createObject(m_value);
            }
            else
            {
                m_charaobj = CharaObject.createObjectNoSave(m_id, 1, 0);
                m_charaobj.noLink();
            }
        }
        // 戦艦
        else if (m_type == (int)DATATYPE.INDEX_WARSHIP || m_type == (int)DATATYPE.ID_WARSHIP || m_type == (int)DATATYPE.MASHINE_SHIP)
        {
            if (m_type == (int)DATATYPE.INDEX_WARSHIP || m_type == (int)DATATYPE.MASHINE_SHIP)
            {
                m_id = GlobalDatas.m_userdata.searchItemIDShipSaveData(m_value).id;
            }
            else
            {
                m_id = int.Parse(m_value);
            }

            if (m_type == (int)DATATYPE.INDEX_WARSHIP || m_type == (int)DATATYPE.MASHINE_SHIP)
            {
                m_warshipobj = WSObject.createObject(m_value);
            }
            else
            {
                m_warshipobj = WSObject.createObjectNoSave(m_id, 1, 0, GameParameter.UNIT_TYPE.NORMAL_UNIT, 0);
                m_warshipobj.noLink();
            }
        }

        setAnimButton();
    }

    // ボタンアニメーションをセットする
    public void setAnimButton()
    {
        // 一押しボタン
        if (m_callbacks[0] != null)
        {
            // Top button: each branch binds a sprite slot, sets the idle and pressed sequences,
            // and switches the sprite to the idle one at once. With END, none of the branches
            // runs, so the previous binding stays.
            if (m_upbutton == (int)UP_BUTTON.ICHIOSHI_ENTRY)
            {
                m_ichioshibutton.setSpriteAnime(m_buttonAnimObj[(int)UP_BUTTON.ICHIOSHI_ENTRY], 0.0F, 0.0F, false, true);
                m_ichioshibutton.noTouchIndex = 72;
                m_ichioshibutton.onTouchIndex = 73;
                m_ichioshibutton.m_object.ChangeSeq(m_ichioshibutton.noTouchIndex);
            }
            else if (m_upbutton == (int)UP_BUTTON.ICHIOSHI_RELEASE)
            {
                m_ichioshibutton.setSpriteAnime(m_buttonAnimObj[(int)UP_BUTTON.ICHIOSHI_RELEASE], 0.0F, 0.0F, false, true);
                m_ichioshibutton.noTouchIndex = 10;
                m_ichioshibutton.onTouchIndex = 11;
                m_ichioshibutton.m_object.ChangeSeq(m_ichioshibutton.noTouchIndex);
            }
            else if (m_upbutton == (int)UP_BUTTON.DECIDE)
            {
                m_ichioshibutton.setSpriteAnime(m_buttonAnimObj[(int)UP_BUTTON.ICHIOSHI_ENTRY], 0.0F, 0.0F, false, true);
                m_ichioshibutton.noTouchIndex = 80;
                m_ichioshibutton.onTouchIndex = 81;
                m_ichioshibutton.m_object.ChangeSeq(m_ichioshibutton.noTouchIndex);
            }
            else if (m_upbutton == (int)UP_BUTTON.REMOVE)
            {
                m_ichioshibutton.setSpriteAnime(m_buttonAnimObj[(int)UP_BUTTON.ICHIOSHI_ENTRY], 0.0F, 0.0F, false, true);
                m_ichioshibutton.noTouchIndex = 94;
                m_ichioshibutton.onTouchIndex = 95;
                m_ichioshibutton.m_object.ChangeSeq(m_ichioshibutton.noTouchIndex);
            }
            else if (m_upbutton == (int)UP_BUTTON.RECEIVE)
            {
                m_ichioshibutton.setSpriteAnime(m_buttonAnimObj[(int)UP_BUTTON.ICHIOSHI_RELEASE], 0.0F, 0.0F, false, true);
                m_ichioshibutton.noTouchIndex = 50;
                m_ichioshibutton.onTouchIndex = 51;
                m_ichioshibutton.m_object.ChangeSeq(m_ichioshibutton.noTouchIndex);
            }
        }

        // 廃棄ボタン
        if (m_callbacks[1] != null)
        {
            // Before the state branch, the middle button is re-enabled and the slot 3 sprite is
            // set to colour 128, 128, 128, 255. A later call with another state therefore leaves
            // the button active again.
            m_dismantlingbutton.m_active = true;
            m_buttonAnimObj[3].color = new SpriteAnimetion.Color(128.0F, 128.0F, 128.0F, 255.0F);
            if (m_centerbutton == (int)CENTER_BUTTON.DISPOSAL)
            {
                m_dismantlingbutton.setSpriteAnime(m_buttonAnimObj[2], 0.0F, 0.0F, false, true);
                m_dismantlingbutton.noTouchIndex = 74;
                m_dismantlingbutton.onTouchIndex = 75;
                m_dismantlingbutton.m_object.ChangeSeq(m_dismantlingbutton.noTouchIndex);
            }
            else if (m_centerbutton == (int)CENTER_BUTTON.OP_OPEN)
            {
                m_dismantlingbutton.setSpriteAnime(m_buttonAnimObj[3], 0.0F, 0.0F, false, true);
                m_dismantlingbutton.noTouchIndex = 96;
                m_dismantlingbutton.onTouchIndex = 97;
                m_dismantlingbutton.m_object.ChangeSeq(m_dismantlingbutton.noTouchIndex);
            }
            else if (m_centerbutton == (int)CENTER_BUTTON.OP_REMOVE)
            {
                m_dismantlingbutton.setSpriteAnime(m_buttonAnimObj[3], 0.0F, 0.0F, false, true);
                m_dismantlingbutton.noTouchIndex = 98;
                m_dismantlingbutton.onTouchIndex = 99;
                m_dismantlingbutton.m_object.ChangeSeq(m_dismantlingbutton.noTouchIndex);
            }
            else if (m_centerbutton == (int)CENTER_BUTTON.CONTINUITY)
            {
                m_dismantlingbutton.setSpriteAnime(m_buttonAnimObj[3], 0.0F, 0.0F, false, true);
                m_dismantlingbutton.noTouchIndex = 88;
                m_dismantlingbutton.onTouchIndex = 89;
                m_dismantlingbutton.m_object.ChangeSeq(m_dismantlingbutton.noTouchIndex);
            }
            else if (m_centerbutton == (int)CENTER_BUTTON.CONTINUITY2)
            {
                // CONTINUITY2 uses the CONTINUITY sequences, then turns the button inactive and
                // dims its sprite to 64, 64, 64.
                m_dismantlingbutton.setSpriteAnime(m_buttonAnimObj[3], 0.0F, 0.0F, false, true);
                m_dismantlingbutton.noTouchIndex = 88;
                m_dismantlingbutton.onTouchIndex = 89;
                m_dismantlingbutton.m_active = false;
                m_dismantlingbutton.m_object.color = new SpriteAnimetion.Color(64.0F, 64.0F, 64.0F, 255.0F);
                m_dismantlingbutton.m_object.ChangeSeq(m_dismantlingbutton.noTouchIndex);
            }
        }

        // 戻るボタン
        if (m_callbacks[2] != null)
        {
            // Bottom button: strengthen 0 and 2 use the slot 4 sprite with sequence pairs 4/5 and
            // 2/3, and 1 uses slot 5 with 84/85. Other strengthen values keep whatever was set
            // before.
            if (m_strengthen == 0)
            {
                m_returnbutton.setSpriteAnime(m_buttonAnimObj[6 - 2], 0.0F, 0.0F, false, true);
                m_returnbutton.noTouchIndex = 4;
                m_returnbutton.onTouchIndex = 5;
                m_returnbutton.m_object.ChangeSeq(m_returnbutton.noTouchIndex);
            }
            else if (m_strengthen == 1)
            {
                m_returnbutton.setSpriteAnime(m_buttonAnimObj[5], 0.0F, 0.0F, false, true);
                m_returnbutton.noTouchIndex = 84;
                m_returnbutton.onTouchIndex = 85;
                m_returnbutton.m_object.ChangeSeq(m_returnbutton.noTouchIndex);
            }
            else if (m_strengthen == 2)
            {
                m_returnbutton.setSpriteAnime(m_buttonAnimObj[6 - 2], 0.0F, 0.0F, false, true);
                m_returnbutton.noTouchIndex = 2;
                m_returnbutton.onTouchIndex = 3;
                m_returnbutton.m_object.ChangeSeq(m_returnbutton.noTouchIndex);
            }
        }
        else
        {
            // Without a bottom callback, only a plain panel (strengthen 0) greys out and disables
            // the return button; strengthening panels leave it unchanged.
            if (m_strengthen == 0)
            {
                m_returnbutton.m_active = false;
                m_returnbutton.m_object.color = new SpriteAnimetion.Color(64.0F, 64.0F, 64.0F, 255.0F);
            }
        }
    }

    // 実行
    public void exec(IResInput input, bool tutorial = false)
    {
        // Advances the state machine once per call. INIT queues the entry slide; FAST_STRAT waits
        // for the animation manager; FAST_MAIN runs the frame and at most one button; FAST_END
        // queues the exit slide. FORCING_END and PROCESS_END wait, free the card texture and reach
        // END.
        switch (m_mode)
        {
            case (int)MODE.INIT:
                switch (m_startWork)
                {
                    case (int)START.FADE:
                        break;
                    case (int)START.SLIDE_UP:
                        // Entry slides start away from the rest position and bring m_basePos back
                        // to zero in 10 frames. For example, SLIDE_UP starts at y -500.
                        setAnimetionObject_pos(0.0F, -500.0F, 0.0F, 10, 0.0F, 0.0F, 0.0F);
                        break;
                    case (int)START.SLIDE_DOWN:
                        setAnimetionObject_pos(0.0F, 500.0F, 0.0F, 10, 0.0F, 0.0F, 0.0F);
                        break;
                    case (int)START.SLIDE_LEFT:
                        setAnimetionObject_pos(-900.0F, 0.0F, 0.0F, 10, 0.0F, 0.0F, 0.0F);
                        break;
                    case (int)START.SLIDE_RIGHT:
                        setAnimetionObject_pos(900.0F, 0.0F, 0.0F, 10, 0.0F, 0.0F, 0.0F);
                        break;
                }
                m_mode = (int)MODE.FAST_STRAT;
                break;
            case (int)MODE.FAST_STRAT:
                m_animManager.update();
                if (m_animManager.isAllEnd())
                {
                    m_mode = (int)MODE.FAST_MAIN;
                }
                break;
            case (int)MODE.FAST_MAIN:
                // The frame's input runs first. Buttons are then tested top to bottom with
                // else-if, so one call fires at most one callback even if several buttons report a
                // release.
                m_dataFrame.main(input);
                if (m_callbacks[0] != null && m_ichioshibutton.isTouchUp(input))
                {
                    // In the END state the callback is skipped, even though the button still
                    // answers touches.
                    if (m_callbacks[0] != null && m_upbutton != (int)UP_BUTTON.END)
                    {
                        m_callbacks[0].Invoke();
                    }
                }
                else if (m_callbacks[1] != null && m_dismantlingbutton.isTouchUp(input))
                {
                    if (m_callbacks[1] != null && m_centerbutton != (int)CENTER_BUTTON.END)
                    {
                        m_callbacks[1].Invoke();
                    }
                }
                else if ((m_callbacks[2] != null && (m_returnbutton.isTouchUp(input) || (input.isBackKey() && !tutorial))))
                {
                    // Reached by a release on the bottom button, or by the back key when tutorial
                    // is false. Both paths need a non-null callback 2.
                    if (m_callbacks[2] != null)
                    {
                        m_callbacks[2].Invoke();
                    }
                }
                break;
            case (int)MODE.FAST_END:
                // Exit slides run from the rest position out to the same offsets the entries start
                // from. PROCESS_END then waits for them to finish.
                switch (m_startWork)
                {
                    case (int)START.FADE:
                        break;
                    case (int)START.SLIDE_UP:
                        setAnimetionObject_pos(0.0F, 0.0F, 0.0F, 10, 0.0F, -500.0F, 0.0F);
                        break;
                    case (int)START.SLIDE_DOWN:
                        setAnimetionObject_pos(0.0F, 0.0F, 0.0F, 10, 0.0F, 500.0F, 0.0F);
                        break;
                    case (int)START.SLIDE_LEFT:
                        setAnimetionObject_pos(0.0F, 0.0F, 0.0F, 10, -900.0F, 0.0F, 0.0F);
                        break;
                    case (int)START.SLIDE_RIGHT:
                        setAnimetionObject_pos(0.0F, 0.0F, 0.0F, 10, 900.0F, 0.0F, 0.0F);
                        break;
                }
                m_mode = (int)MODE.PROCESS_END;
                break;
            case (int)MODE.FORCING_END:
                m_animManager.update();
                if (m_animManager.isAllEnd())
                {
                    // The card texture is released only after the exit animation ends, because
                    // draw keeps using m_texpath through FORCING_END and PROCESS_END.
                    IResTextureManager.deleteTexture(m_texpath);
                    m_mode = (int)MODE.END;
                }
                break;
            case (int)MODE.PROCESS_END:
                m_animManager.update();
                if (m_animManager.isAllEnd())
                {
                    IResTextureManager.deleteTexture(m_texpath);
                    m_mode = (int)MODE.END;
                }
                break;
        }

        // Button sprites advance on every call whatever the mode, so their animations keep running
        // while the buttons are hidden.
        foreach (SpriteAnimeObject v in m_buttonAnimObj)
        {
            if (v != null) v.Update();
        }
    }

    // 描画
    public void draw(int DepthZ)
    {
        // Nothing is drawn before the first exec call, which is what queues the entry offset.
        if (m_mode == (int)MODE.INIT)
        {
            return;
        }

        // 映りこみ防止
        IRes2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH + "bg/bg_etc.png",
                0, 0, 720.0F, 480.0F, 0.0F,
                IRes.Math.Matrix44.createTranslate(m_pos.x + m_basePos.m_pos.x, m_pos.y + m_basePos.m_pos.y, m_pos.z + DepthZ),
                0.5F, 0.5F, 0.5F, 1.0F,
                0.0F, 0.0F, 1.0F, 1.0F);

        // 描画位置調整用
        m_dataFrame.m_pos = new IRes.Math.Vector3(m_pos.x + m_basePos.m_pos.x + 320.0F, m_pos.y + m_basePos.m_pos.y, 0);
        // The frame is moved to the current slide offset plus 320 before drawing, so its content
        // slides together with the card.
        m_dataFrame.draw();

        // カード
        if ((((int)START.END > m_mode && m_mode >= (int)MODE.FAST_STRAT) || m_mode == (int)MODE.FORCING_END || m_mode == (int)MODE.PROCESS_END))
        {
            // The card shows from FAST_STRAT through FAST_NEXT (1 to 4, below START.END's value 5)
            // and during FORCING_END (5) and PROCESS_END (6), so it is hidden only in INIT and
            // END. The image is 300 by 440, drawn at (10, 20) from the origin.
            if (m_type == (int)DATATYPE.INDEX_UNIT || m_type == (int)DATATYPE.ID_UNIT || m_type == (int)DATATYPE.MASHINE_UNIT)
            {
                IRes2DManager.drawSprite(m_texpath, 0, 0, 300.0F, 440.0F, 0.0F,
                    IRes.Math.Matrix44.createTranslate(m_pos.x + m_basePos.m_pos.x + 10.0F, m_pos.y + m_basePos.m_pos.y + 20.0F, m_pos.z + DepthZ),
                    0.5F, 0.5F, 0.5F, 1.0F,
                    0.0F, 0.0F, 1.0F, 1.0F);
            }
            // キャラクター
            else if (m_type == (int)DATATYPE.INDEX_CHARA || m_type == (int)DATATYPE.ID_CHARA || m_type == (int)DATATYPE.MASHINE_CHARA)
            {
                IRes2DManager.drawSprite(m_texpath, 0, 0, 300.0F, 440.0F, 0.0F,
                    IRes.Math.Matrix44.createTranslate(m_pos.x + m_basePos.m_pos.x + 10.0F, m_pos.y + m_basePos.m_pos.y + 20.0F, m_pos.z + DepthZ),
                    0.5F, 0.5F, 0.5F, 1.0F,
                    0.0F, 0.0F, 1.0F, 1.0F);
            }
            // 戦艦
            else if (m_type == (int)DATATYPE.INDEX_WARSHIP || m_type == (int)DATATYPE.ID_WARSHIP || m_type == (int)DATATYPE.MASHINE_SHIP)
            {
                IRes2DManager.drawSprite(m_texpath, 0, 0, 300.0F, 440.0F, 0.0F,
                    IRes.Math.Matrix44.createTranslate(m_pos.x + m_basePos.m_pos.x + 10.0F, m_pos.y + m_basePos.m_pos.y + 20.0F, m_pos.z + DepthZ),
                    0.5F, 0.5F, 0.5F, 1.0F,
                    0.0F, 0.0F, 1.0F, 1.0F);
            }
        }

        // ボタンアニメーション
        if (m_callbacks[(int)UP_BUTTON.ICHIOSHI_ENTRY] != null && m_mode == (int)MODE.FAST_MAIN)
        {
            // Top and middle buttons are drawn only in FAST_MAIN, using the same sprite slot that
            // setAnimButton bound to the touch button for each state.
            if (m_upbutton == (int)UP_BUTTON.ICHIOSHI_ENTRY)
            {
                m_buttonAnimObj[(int)UP_BUTTON.ICHIOSHI_ENTRY].Draw();
            }
            else if (m_upbutton == (int)UP_BUTTON.ICHIOSHI_RELEASE)
            {
                m_buttonAnimObj[(int)UP_BUTTON.ICHIOSHI_RELEASE].Draw();
            }
            else if (m_upbutton == (int)UP_BUTTON.DECIDE)
            {
                m_buttonAnimObj[(int)UP_BUTTON.ICHIOSHI_ENTRY].Draw();
            }
            else if (m_upbutton == (int)UP_BUTTON.REMOVE)
            {
                m_buttonAnimObj[(int)UP_BUTTON.ICHIOSHI_ENTRY].Draw();
            }
            else if (m_upbutton == (int)UP_BUTTON.RECEIVE)
            {
                m_buttonAnimObj[(int)UP_BUTTON.ICHIOSHI_RELEASE].Draw();
            }
        }

        if (m_callbacks[1] != null && m_mode == (int)MODE.FAST_MAIN)
        {
            if (m_centerbutton == (int)CENTER_BUTTON.DISPOSAL)
            {
                m_buttonAnimObj[2].Draw();
            }
            else if (m_centerbutton == (int)CENTER_BUTTON.OP_OPEN)
            {
                m_buttonAnimObj[3].Draw();
            }
            else if (m_centerbutton == (int)CENTER_BUTTON.OP_REMOVE)
            {
                m_buttonAnimObj[3].Draw();
            }
            else if (m_centerbutton == (int)CENTER_BUTTON.CONTINUITY)
            {
                m_buttonAnimObj[3].Draw();
            }
            else if (m_centerbutton == (int)CENTER_BUTTON.CONTINUITY2)
            {
                m_buttonAnimObj[3].Draw();
            }
        }

        // Index 2 here is the value of START.SLIDE_DOWN, which is the bottom button slot. In
        // FAST_MAIN, slot 5 is drawn for strengthen 1 and slot 4 otherwise.
        if (m_callbacks[(int)START.SLIDE_DOWN] != null)
        {
            if (m_mode == (int)MODE.FAST_MAIN)
            {
                if (m_strengthen == 1)
                {
                    m_buttonAnimObj[5].Draw();
                }
                else
                {
                    m_buttonAnimObj[6 - 2].Draw();
                }
            }
        }
        else
        {
            if (m_mode == (int)MODE.FAST_MAIN)
            {
                if (m_strengthen == 1)
                {
                    m_buttonAnimObj[5].Draw();
                }
                else
                {
                    m_buttonAnimObj[6 - 2].Draw();
                }
            }
        }

        // お気に入りアイコン表示
        if (m_okiniIconObj != null)
        {
            // The icon is moved and updated on every draw so it follows the slide offset.
            m_okiniIconObj.m_pos.Set(m_pos.x + m_basePos.m_pos.x + 8.0F, m_pos.y + m_basePos.m_pos.y + 12.0F, m_pos.z + DepthZ);
            m_okiniIconObj.Update();
            m_okiniIconObj.Draw();
        }
    }

    // 終了チェック
    public bool endCheck()
    {
        // 7 is MODE.END, reached after an exit animation finishes and the texture is freed.
        return (m_mode == 7 ? true : false);
    }

    // 強制終了
    public void exitForcing()
    {
        // Can be called in any mode: it switches to FORCING_END and queues an exit slide. FADE and
        // any other unlisted value slide up to y -500. Animations already in the manager are not
        // removed here.
        m_mode = (int)MODE.FORCING_END;

        switch (m_startWork)
        {
            case (int)START.SLIDE_UP:
                setAnimetionObject_pos(0.0F, 0.0F, 0.0F, 10, 0.0F, -500.0F, 0.0F);
                break;
            case (int)START.SLIDE_DOWN:
                setAnimetionObject_pos(0.0F, 0.0F, 0.0F, 10, 0.0F, 500.0F, 0.0F);
                break;
            case (int)START.SLIDE_LEFT:
                setAnimetionObject_pos(0.0F, 0.0F, 0.0F, 10, -900.0F, 0.0F, 0.0F);
                break;
            case (int)START.SLIDE_RIGHT:
                setAnimetionObject_pos(0.0F, 0.0F, 0.0F, 10, 900.0F, 0.0F, 0.0F);
                break;
            default:
                setAnimetionObject_pos(0.0F, 0.0F, 0.0F, 10, 0.0F, -500.0F, 0.0F);
                break;
        }
    }

    public bool getInitMoveEnd()
    {
        // True once the entry animation has finished and the buttons accept input.
        return (m_mode == (int)MODE.FAST_MAIN ? true : false);
    }

    // リスト処理
    public int listMain(IResInput m_input)
    {
        // Keeps the frame's position in step with the slide offset. The input argument is not
        // read, and the method returns 0.
        m_dataFrame.m_pos = new IRes.Math.Vector3(m_pos.x + m_basePos.m_pos.x + 320.0F, m_pos.y + m_basePos.m_pos.y, m_pos.z + m_basePos.m_pos.z);
        return 0;
    }

    // リスト描画
    public void listDraw(IRes.Math.Vector3 scroll)
    {
        // ユニット
        if (m_type == (int)DATATYPE.ID_UNIT || m_type == (int)DATATYPE.INDEX_UNIT || m_type == (int)DATATYPE.MASHINE_UNIT)
        {
            // Dispatches on m_type to one of three painters; a type outside the nine known values
            // draws nothing.
            drawUnitData();
        }
        // 戦艦
        else if (m_type == (int)DATATYPE.ID_WARSHIP || m_type == (int)DATATYPE.INDEX_WARSHIP || m_type == (int)DATATYPE.MASHINE_SHIP)
        {
            drawShipData();
        }
        // キャラクター
        else if (m_type == (int)DATATYPE.ID_CHARA || m_type == (int)DATATYPE.INDEX_CHARA || m_type == (int)DATATYPE.MASHINE_CHARA)
        {
            drawCharaData();
        }
    }

    // ユニット情報描画
    private void drawUnitData()
    {
        // Paints a unit's header, level, strengthening effect, status table, range and attribute,
        // abilities and, for MASHINE_UNIT, the option part. Every element is placed from the panel
        // origin plus the slide offset.
        float baseX = m_pos.x + m_basePos.m_pos.x;
        float baseY = m_pos.y + m_basePos.m_pos.y;
        UnityEngine.Color white = new UnityEngine.Color(1.0F, 1.0F, 1.0F);
        UnityEngine.Color red = new UnityEngine.Color(1.0F, 0.0F, 0.0F);
        float width;

        // An abilityTop of 400 puts the ability frames at baseY+400, 10 above each ability's text
        // at baseY+410.
        drawMachineHeader(m_unitobj.getName(), m_unitobj.getWeaponName(), m_unitobj.getNowExp(), m_unitobj.getNextExp(), 400.0F);

        // レベル
        int level;
        int limitLevel;
        byte levelcap;
        byte rarity;
        // Machine panels take level, level cap and rarity from the MachineParameter's unit rather
        // than from the object rebuilt from its key.
        if (m_type == (int)DATATYPE.MASHINE_UNIT)
        {
            level = m_machineParam.m_unit.getLevel();
            levelcap = m_machineParam.m_unit.getLevelcap();
            limitLevel = GameParameter.getLimitLevel(m_machineParam.m_unit.getRarity(), levelcap);
            rarity = m_machineParam.m_unit.getRarity();
        }
        else
        {
            level = m_unitobj.getLevel();
            levelcap = m_unitobj.getLevelcap();
            limitLevel = GameParameter.getLimitLevel(m_unitobj.getRarity(), levelcap);
            rarity = m_unitobj.getRarity();
        }
        // The level row is at y 109 plus the weapon offset. limitLevel comes from rarity and level
        // cap, and the limit-break status picks its colour in drawLevel.
        drawLevel(level, limitLevel, GameParameter.getLimitBreakStatus(rarity, levelcap), 109.0F + m_plural_weapon_offset);

        // 強化演出
        float effectY = baseY + 70.0F + m_plural_weapon_offset;
        // For units, the effect and the cap countdown run only while m_limitbreak_check is false.
        // An unchanged level shows the exp gain and clears m_change_status_flag; a new level shows
        // the difference, e.g. 12 before and 15 now shows 3.
        if (m_strengthen != 0)
        {
            if (!m_limitbreak_check)
            {
                if (m_unitobj.getLevel() == m_unitobjBefore.getLevel())
                {
                    drawExpUp(m_unitobj.getNowExp() - m_unitobjBefore.getNowExp(), effectY);
                    m_change_status_flag = 0;
                }
                else
                {
                    drawLevelUp(m_unitobj.getLevel() - m_unitobjBefore.getLevel(), effectY);
                }

                // While the level cap differs, each draw lowers m_limitbreak_wait. After 121 calls
                // it falls below 0, is clamped to 0, and the limit-break sprite takes over the
                // effect row.
                if (m_unitobj.getLevelcap() != m_unitobjBefore.getLevelcap())
                {
                    m_limitbreak_wait--;
                    if (m_limitbreak_wait < 0)
                    {
                        m_limitbreak_wait = 0;
                        m_limitbreak_check = true;
                        m_limit_anim.m_pos = new UnityEngine.Vector3(baseX + 8.0F, effectY, 0.0F);
                    }
                }
            }
            else
            {
                drawLimitBreak(effectY);
            }
        }
        else if (m_super_limit_break_check)
        {
            // Shows the level-cap gain, e.g. a cap of 2 before and 5 now gives 3.
            // drawSuperLimitBreak draws a digit only for gains from 1 to 9.
            drawSuperLimitBreak(m_unitobj.getLevelcap() - m_unitobjBefore.getLevelcap(), effectY);
        }

        // ステータス
        float statusY = baseY + 197.0F + m_plural_weapon_offset;
        // The labels fill nine rows, 21 apart from statusY. Rows 1 and 2 (range and attribute) get
        // their text from separate calls further down.
        drawShadowText("ＨＰ\n距離\n属性\n命中\n攻撃\n防御\n反応\n必要覚醒\n搭載コスト\n", baseX + 5.0F, statusY, 1.0F, 0.0F, white, 10.0F, 10.0F, UnityEngine.TextAnchor.UpperLeft);

        if (m_type == (int)DATATYPE.MASHINE_UNIT)
        {
            int offset = (int)m_plural_weapon_offset;
            // Machine rows compare the unit's own value with the MachineParameter total. HP uses
            // getHP, and hit, power, defence and response add the parameter's bonuses to its
            // unit's values.
            setStatus(m_unitobj.getHp(), m_machineParam.getHP(), 110, 197 + offset);
            setStatus(String.Empty, String.Empty, 110, 218 + offset);
            setStatus(String.Empty, String.Empty, 110, 239 + offset);
            setStatus((long)m_unitobj.getWeaponHit(), (long)(m_machineParam.m_unit.getWeaponHit() + m_machineParam.getAddUnit_Hit(null)), 110, 260 + offset);
            setStatus((long)m_unitobj.getWeaponPower(), (long)(m_machineParam.m_unit.getWeaponPower() + m_machineParam.getAddUnit_Power(null, 0)), 110, 281 + offset);
            // Defence and response totals below 1 are shown as 1; a total of -4, for example,
            // shows 1.
            int defence = m_machineParam.m_unit.getDefence() + m_machineParam.getAddUnit_Defense(null);
            setStatus((long)m_unitobj.getDefence(), (long)(defence <= 0 ? 1 : defence), 110, 302 + offset);
            int response = m_machineParam.m_unit.getAbs() + m_machineParam.getAddUnit_Response(null);
            setStatus((long)m_unitobj.getAbs(), (long)(response <= 0 ? 1 : response), 110, 323 + offset);
            // Required wake and cost pass draw = false, so only the unit's value appears, with no
            // bracket.
            setStatus((long)m_unitobj.getNeedWake(), 0L, 110, 344 + offset, false);
            setStatus((long)m_unitobj.getCost(), 0L, 110, 365 + offset, false);
        }
        else
        {
            drawShadowText("：\n：\n：\n：\n：\n：\n：\n：\n：\n", baseX + 105.0F, statusY, 1.0F, 0.0F, white, 10.0F, 10.0F, UnityEngine.TextAnchor.UpperLeft);

            // This column shows before-values while m_change_status_flag is non-zero and current
            // values otherwise. The two empty lines leave the range and attribute rows for the
            // separate texts.
            String values = (m_change_status_flag == 0 ? m_unitobj.getHp() : m_unitobjBefore.getHp()) + "\n"
                + "\n"
                + "\n"
                + (m_change_status_flag == 0 ? m_unitobj.getWeaponHit() : m_unitobjBefore.getWeaponHit()) + "\n"
                + (m_change_status_flag == 0 ? m_unitobj.getWeaponPower() : m_unitobjBefore.getWeaponPower()) + "\n"
                + (m_change_status_flag == 0 ? m_unitobj.getDefence() : m_unitobjBefore.getDefence()) + "\n"
                + (m_change_status_flag == 0 ? m_unitobj.getAbs() : m_unitobjBefore.getAbs()) + "\n"
                + m_unitobj.getNeedWake() + "\n"
                + m_unitobj.getCost() + "\n";
            width = 10.0F;
            // When comparing, the column width is measured by getStringSafeSize_Width on a
            // six-digit sample with 65, which keeps it narrow beside the after column at +218.
            if (m_change_status_flag != 0)
            {
                width = IRes2DManager.getStringSafeSize_Width("999999", 10.0F, 65.0F);
            }
            drawShadowText(values, baseX + 125.0F, statusY, 1.0F, 0.0F, white, width, 10.0F, UnityEngine.TextAnchor.UpperLeft);
        }

        // 距離・属性
        String rangeName = GameParameter.getWeaponRangeNames(m_unitobj.getWeaponType());
        // Range and attribute names come from the weapon type and category. They are drawn on rows
        // 1 and 2, at statusY + 21 and + 42.
        width = IRes2DManager.getStringSafeSize_Width(rangeName, 10.0F, 160.0F);
        drawShadowText(rangeName, baseX + 125.0F, statusY + 21.0F, 1.0F, 0.0F, white, width, 10.0F, UnityEngine.TextAnchor.UpperLeft);
        String attributeName = GameParameter.getAttributeNames(m_unitobj.getWeaponCategory());
        width = IRes2DManager.getStringSafeSize_Width(attributeName, 10.0F, 160.0F);
        drawShadowText(attributeName, baseX + 125.0F, statusY + 42.0F, 1.0F, 0.0F, white, width, 10.0F, UnityEngine.TextAnchor.UpperLeft);

        // 強化後ステータス
        if (m_change_status_flag != 0)
        {
            // Arrows mark HP, power, defence and response, the four rows that get after-values;
            // hit has none.
            drawShadowText("→\n\n\n\n→\n→\n→\n\n\n", baseX + 195.0F, statusY, 1.0F, 0.0F, white, 10.0F, 10.0F, UnityEngine.TextAnchor.UpperLeft);

            // Each of those rows gets its new value in white when unchanged and in red when it
            // rose, both drawn at +218. A drop leaves the row blank in both strings. Example:
            // defence 80 before and 95 now puts 95 only in the red string.
            String sameValues = (m_unitobj.getHp() == m_unitobjBefore.getHp() ? m_unitobj.getHp() + "\n" : "\n")
                + "\n" + "\n" + "\n"
                + (m_unitobj.getWeaponPower() == m_unitobjBefore.getWeaponPower() ? m_unitobj.getWeaponPower() + "\n" : "\n")
                + (m_unitobj.getDefence() == m_unitobjBefore.getDefence() ? m_unitobj.getDefence() + "\n" : "\n")
                + (m_unitobj.getAbs() == m_unitobjBefore.getAbs() ? m_unitobj.getAbs() + "\n" : "\n")
                + "\n" + "\n";
            width = IRes2DManager.getStringSafeSize_Width("999999", 10.0F, 65.0F);
            drawShadowText(sameValues, baseX + 218.0F, statusY, 1.0F, 0.0F, white, width, 10.0F, UnityEngine.TextAnchor.UpperLeft);

            String upValues = (m_unitobj.getHp() > m_unitobjBefore.getHp() ? m_unitobj.getHp().ToString() : String.Empty) + "\n"
                + "\n" + "\n" + "\n"
                + (m_unitobj.getWeaponPower() > m_unitobjBefore.getWeaponPower() ? m_unitobj.getWeaponPower() + "\n" : "\n")
                + (m_unitobj.getDefence() > m_unitobjBefore.getDefence() ? m_unitobj.getDefence() + "\n" : "\n")
                + (m_unitobj.getAbs() > m_unitobjBefore.getAbs() ? m_unitobj.getAbs() + "\n" : "\n")
                + "\n" + "\n";
            drawShadowText(upValues, baseX + 218.0F, statusY, 1.0F, 0.0F, red, width, 10.0F, UnityEngine.TextAnchor.UpperLeft);
        }

        // アビリティ
        String[] abilityLabels = new String[] { "アビリティ①", "アビリティ②", "アビリティ③", "アビリティ④", "アビリティ⑤" };
        // Ability text moves down 165 per slot index. abilityCount counts only filled slots and
        // sets both the option-part position and the scroll height.
        int abilityCount = 0;
        for (int i = 0; i < 5; i++)
        {
            if (m_unitobj.getAbility(i) != 10000000 && m_unitobj.getAbility(i) != 0)
            {
                var info = DataBaseOptionParts.searchIDInfo(m_unitobj.getAbility(i));
                drawAbilityText(abilityLabels[i], info.Name, info.Description, baseY + 410.0F + 165 * i + m_plural_weapon_offset, white);
                abilityCount++;
            }
        }

        // オプションパーツ
        m_dataFrame.HeightMax = 420 + abilityCount * 180 + m_plural_weapon_offset;
        if (m_type == (int)DATATYPE.MASHINE_UNIT)
        {
            // The option part goes after the last counted ability. Without a part, the name is
            // empty and the description shows the fixed placeholder text.
            drawAbilityText("オプションパーツ",
                m_machineParam.isOp() ? m_machineParam.m_part.getName() : String.Empty,
                m_machineParam.isOp() ? m_machineParam.m_part.getDescription() : "未所持",
                baseY + 410.0F + abilityCount * 165 + m_plural_weapon_offset, white);
            m_dataFrame.HeightMax += 150.0F;
        }
    }

    // 戦艦情報描画
    private void drawShipData()
    {
        // Same layout as drawUnitData, adapted for warships: abilities start 60 lower, there are
        // three ability slots, and four extra rows follow response (deployment, leader, sub and
        // cost).
        float baseX = m_pos.x + m_basePos.m_pos.x;
        float baseY = m_pos.y + m_basePos.m_pos.y;
        UnityEngine.Color white = new UnityEngine.Color(1.0F, 1.0F, 1.0F);
        UnityEngine.Color red = new UnityEngine.Color(1.0F, 0.0F, 0.0F);
        float width;

        drawMachineHeader(m_warshipobj.getName(), m_warshipobj.getWeaponName(), m_warshipobj.getNowExp(), m_warshipobj.getNextExp(), 460.0F);

        // レベル
        int level;
        int limitLevel;
        byte levelcap;
        byte rarity;
        if (m_type == (int)DATATYPE.MASHINE_SHIP)
        {
            level = m_machineParam.m_unit.getLevel();
            levelcap = m_machineParam.m_unit.getLevelcap();
            limitLevel = GameParameter.getLimitLevel(m_machineParam.m_unit.getRarity(), levelcap);
            rarity = m_machineParam.m_unit.getRarity();
        }
        else
        {
            level = m_warshipobj.getLevel();
            levelcap = m_warshipobj.getLevelcap();
            limitLevel = GameParameter.getLimitLevel(m_warshipobj.getRarity(), levelcap);
            rarity = m_warshipobj.getRarity();
        }
        drawLevel(level, limitLevel, GameParameter.getLimitBreakStatus(rarity, levelcap), 109.0F + m_plural_weapon_offset);

        // 強化演出
        float effectY = baseY + 70.0F + m_plural_weapon_offset;
        if (m_strengthen != 0)
        {
            // Unlike the unit version, the cap countdown below runs whether or not
            // m_limitbreak_check is set, and it does not place m_limit_anim, because
            // drawLimitBreak positions that sprite itself.
            if (!m_limitbreak_check)
            {
                if (m_warshipobj.getLevel() == m_warshipobjBefore.getLevel())
                {
                    drawExpUp(m_warshipobj.getNowExp() - m_warshipobjBefore.getNowExp(), effectY);
                    m_change_status_flag = 0;
                }
                else
                {
                    drawLevelUp(m_warshipobj.getLevel() - m_warshipobjBefore.getLevel(), effectY);
                }
            }
            else
            {
                drawLimitBreak(effectY);
            }

            if (m_warshipobj.getLevelcap() != m_warshipobjBefore.getLevelcap())
            {
                m_limitbreak_wait--;
                if (m_limitbreak_wait < 0)
                {
                    m_limitbreak_wait = 0;
                    m_limitbreak_check = true;
                }
            }
        }
        else if (m_super_limit_break_check)
        {
            drawSuperLimitBreak(m_warshipobj.getLevelcap() - m_warshipobjBefore.getLevelcap(), effectY);
        }

        // ステータス
        float statusY = baseY + 195.0F + m_plural_weapon_offset;
        // Rows 8 and 9 are left blank in this label so the leader and crew labels below can be
        // drawn there with their own widths; row 10 is the cost label.
        drawShadowText("ＨＰ\n距離\n属性\n命中\n攻撃\n防御\n反応\nＭＳ枠数\n\n\n搭載上限\n", baseX + 5.0F, statusY, 1.0F, 0.0F, white, 10.0F, 10.0F, UnityEngine.TextAnchor.UpperLeft);

        // Eight newlines put this label on row 8, and the crew label's nine put it on row 9.
        String leaderLabel = "\n\n\n\n\n\n\n\nリーダー枠数";
        width = IRes2DManager.getStringSafeSize_Width(leaderLabel, 10.0F, 110.0F);
        drawShadowText(leaderLabel, baseX + 5.0F, statusY, 1.0F, 0.0F, white, width, 10.0F, UnityEngine.TextAnchor.UpperLeft);

        String crewLabel = "\n\n\n\n\n\n\n\n\nブリッジクルー枠数";
        width = IRes2DManager.getStringSafeSize_Width(crewLabel, 10.0F, 110.0F);
        drawShadowText(crewLabel, baseX + 5.0F, statusY, 1.0F, 0.0F, white, width, 10.0F, UnityEngine.TextAnchor.UpperLeft);

        if (m_type == (int)DATATYPE.MASHINE_SHIP)
        {
            int offset = (int)m_plural_weapon_offset;
            setStatus(m_warshipobj.getHp(), m_machineParam.getHP(), 110, 195 + offset);
            setStatus(String.Empty, String.Empty, 110, 216 + offset);
            setStatus(String.Empty, String.Empty, 110, 237 + offset);
            setStatus((long)m_warshipobj.getWeaponHit(), (long)(m_machineParam.m_unit.getWeaponHit() + m_machineParam.getAddUnit_Hit(null)), 110, 258 + offset);
            setStatus((long)m_warshipobj.getWeaponPower(), (long)(m_machineParam.m_unit.getWeaponPower() + m_machineParam.getAddUnit_Power(null, 0)), 110, 279 + offset);
            setStatus((long)m_warshipobj.getDefence(), (long)(m_machineParam.m_unit.getDefence() + m_machineParam.getAddUnit_Defense(null)), 110, 300 + offset);
            setStatus((long)m_warshipobj.getAbs(), (long)(m_machineParam.m_unit.getAbs() + m_machineParam.getAddUnit_Response(null)), 110, 321 + offset);
            // The machine deployment total goes through CLAMP with the bounds 6 and 1 before it is
            // compared.
            int deployment = IRes.Math.Common.CLAMP(6, 1, m_machineParam.m_unit.getShipDeployment() + m_machineParam.getAddShip_Deployment());
            setStatus((long)m_warshipobj.getDeployment(), (long)deployment, 110, 342 + offset);
            setStatus((long)m_warshipobj.getLeaderNum(), (long)m_machineParam.m_unit.getLeaderNum(), 110, 363 + offset);
            setStatus((long)m_warshipobj.getSubNum(), (long)m_machineParam.m_unit.getSubNum(), 110, 384 + offset);
            setStatus((long)m_warshipobj.getCost(), (long)m_machineParam.m_unit.getShipCost(), 110, 405 + offset);
        }
        else
        {
            // Non-machine values carry their own colon prefix here, unlike the unit table, and
            // start at +110.
            String values = "：" + (m_change_status_flag == 0 ? m_warshipobj.getHp() : m_warshipobjBefore.getHp()) + "\n"
                + "：\n"
                + "：\n"
                + "：" + (m_change_status_flag == 0 ? m_warshipobj.getWeaponHit() : m_warshipobjBefore.getWeaponHit()) + "\n"
                + "：" + (m_change_status_flag == 0 ? m_warshipobj.getWeaponPower() : m_warshipobjBefore.getWeaponPower()) + "\n"
                + "：" + (m_change_status_flag == 0 ? m_warshipobj.getDefence() : m_warshipobjBefore.getDefence()) + "\n"
                + "：" + (m_change_status_flag == 0 ? m_warshipobj.getAbs() : m_warshipobjBefore.getAbs()) + "\n"
                + "：" + (m_change_status_flag == 0 ? m_warshipobj.getDeployment() : m_warshipobjBefore.getDeployment()) + "\n"
                + "：" + (m_change_status_flag == 0 ? m_warshipobj.getLeaderNum() : m_warshipobjBefore.getLeaderNum()) + "\n"
                + "：" + (m_change_status_flag == 0 ? m_warshipobj.getSubNum() : m_warshipobjBefore.getSubNum()) + "\n"
                + "：" + (m_change_status_flag == 0 ? m_warshipobj.getCost() : m_warshipobjBefore.getCost()) + "\n";
            width = 10.0F;
            if (m_change_status_flag != 0)
            {
                width = IRes2DManager.getStringSafeSize_Width("999999", 10.0F, 65.0F);
            }
            drawShadowText(values, baseX + 110.0F, statusY, 1.0F, 0.0F, white, width, 10.0F, UnityEngine.TextAnchor.UpperLeft);
        }

        // 距離・属性
        String rangeName = GameParameter.getWeaponRangeNames(m_warshipobj.getWeaponType());
        width = IRes2DManager.getStringSafeSize_Width(rangeName, 10.0F, 145.0F);
        drawShadowText(rangeName, baseX + 130.0F, statusY + 21.0F, 1.0F, 0.0F, white, width, 10.0F, UnityEngine.TextAnchor.UpperLeft);
        String attributeName = GameParameter.getAttributeNames(m_warshipobj.getWeaponCategory());
        width = IRes2DManager.getStringSafeSize_Width(attributeName, 10.0F, 145.0F);
        drawShadowText(attributeName, baseX + 130.0F, statusY + 42.0F, 1.0F, 0.0F, white, width, 10.0F, UnityEngine.TextAnchor.UpperLeft);

        // 強化後ステータス
        if (m_change_status_flag != 0)
        {
            // Arrows mark HP, power, defence, response and cost (row 10).
            drawShadowText("→\n\n\n\n→\n→\n→\n\n\n\n→\n", baseX + 195.0F, statusY, 1.0F, 0.0F, white, 10.0F, 10.0F, UnityEngine.TextAnchor.UpperLeft);

            String sameValues = (m_warshipobj.getHp() == m_warshipobjBefore.getHp() ? m_warshipobj.getHp() + "\n" : "\n")
                + "\n" + "\n" + "\n"
                + (m_warshipobj.getWeaponPower() == m_warshipobjBefore.getWeaponPower() ? m_warshipobj.getWeaponPower() + "\n" : "\n")
                + (m_warshipobj.getDefence() == m_warshipobjBefore.getDefence() ? m_warshipobj.getDefence() + "\n" : "\n")
                + (m_warshipobj.getAbs() == m_warshipobjBefore.getAbs() ? m_warshipobj.getAbs() + "\n" : "\n")
                + "\n" + "\n" + "\n"
                + (m_warshipobj.getCost() == m_warshipobjBefore.getCost() ? m_warshipobj.getCost() + "\n" : "\n");
            width = IRes2DManager.getStringSafeSize_Width("999999", 10.0F, 65.0F);
            drawShadowText(sameValues, baseX + 218.0F, statusY, 1.0F, 0.0F, white, width, 10.0F, UnityEngine.TextAnchor.UpperLeft);

            String upValues = (m_warshipobj.getHp() > m_warshipobjBefore.getHp() ? m_warshipobj.getHp() + "\n" : "\n")
                + "\n" + "\n" + "\n"
                + (m_warshipobj.getWeaponPower() > m_warshipobjBefore.getWeaponPower() ? m_warshipobj.getWeaponPower() + "\n" : "\n")
                + (m_warshipobj.getDefence() > m_warshipobjBefore.getDefence() ? m_warshipobj.getDefence() + "\n" : "\n")
                + (m_warshipobj.getAbs() > m_warshipobjBefore.getAbs() ? m_warshipobj.getAbs() + "\n" : "\n")
                + "\n" + "\n" + "\n"
                + (m_warshipobj.getCost() > m_warshipobjBefore.getCost() ? m_warshipobj.getCost() + "\n" : "\n");
            drawShadowText(upValues, baseX + 218.0F, statusY, 1.0F, 0.0F, red, width, 10.0F, UnityEngine.TextAnchor.UpperLeft);
        }

        // アビリティ
        String[] abilityLabels = new String[] { "アビリティ①", "アビリティ②", "アビリティ③" };
        int abilityCount = 0;
        for (int i = 0; i < 3; i++)
        {
            if (m_warshipobj.getAbility(i) != 10000000 && m_warshipobj.getAbility(i) != 0)
            {
                var info = DataBaseOptionParts.searchIDInfo(m_warshipobj.getAbility(i));
                drawAbilityText(abilityLabels[i], info.Name, info.Description, baseY + 470.0F + 165 * i + m_plural_weapon_offset, white);
                abilityCount++;
            }
        }

        // オプションパーツ
        m_dataFrame.HeightMax = 480 + abilityCount * 180 + m_plural_weapon_offset;
        if (m_type == (int)DATATYPE.MASHINE_SHIP)
        {
            drawAbilityText("オプションパーツ",
                m_machineParam.isOp() ? m_machineParam.m_part.getName() : String.Empty,
                m_machineParam.isOp() ? m_machineParam.m_part.getDescription() : "未所持",
                baseY + 470.0F + abilityCount * 165 + m_plural_weapon_offset, white);
            m_dataFrame.HeightMax += 150.0F;
        }
    }

    // キャラクター情報描画
    private void drawCharaData()
    {
        // Characters draw their own header without the type row: name, exp gauge, status frame at
        // baseY+101, and ability frames 190 apart from baseY+326. A seven-row table follows.
        float baseX = m_pos.x + m_basePos.m_pos.x;
        float baseY = m_pos.y + m_basePos.m_pos.y;
        UnityEngine.Color white = new UnityEngine.Color(1.0F, 1.0F, 1.0F);
        UnityEngine.Color red = new UnityEngine.Color(1.0F, 0.0F, 0.0F);
        UnityEngine.Color gray = new UnityEngine.Color(0.3F, 0.3F, 0.3F);

        // ヘッダー
        m_param_anim.m_pos = new UnityEngine.Vector3(baseX - 320.0F, baseY, m_pos.z);
        m_param_anim.Update();
        m_param_anim.Draw();

        float width = IRes2DManager.getStringSafeSize_Width(m_charaobj.getName(), 11.0F, 370.0F);
        drawShadowText(m_charaobj.getName(), baseX + 5.0F, baseY + 20.0F, 2.0F, m_pos.z, white, width, 11.0F, UnityEngine.TextAnchor.UpperLeft);

        m_gauge_anim.m_pos = new UnityEngine.Vector3(baseX + 138.0F, baseY + 74.0F, m_pos.z);
        // The gauge is 69 units wide at full exp; 30 of 120, for example, gives a scale of 17.25.
        m_gauge_anim.m_scale = new UnityEngine.Vector3(69.0F * ((float)m_charaobj.getNowExp() / (float)m_charaobj.getNextExp()), 1.0F, 1.0F);
        m_gauge_anim.Update();
        m_gauge_anim.Draw();

        m_status_anim.m_pos = new UnityEngine.Vector3(baseX, baseY + 101.0F, m_pos.z);
        m_status_anim.Update();
        m_status_anim.Draw();

        width = IRes2DManager.getStringSafeSize_Width("ステータス", 12.0F, 240.0F);
        drawShadowText("ステータス", baseX + 5.0F, baseY + 111.0F, 2.0F, m_pos.z, white, width, 12.0F, UnityEngine.TextAnchor.UpperLeft);

        for (int i = 0; i < m_abi_op_anim.Length; i++)
        {
            if (m_abi_op_anim[i] != null)
            {
                m_abi_op_anim[i].m_pos = new UnityEngine.Vector3(baseX, baseY + 326.0F + i * 190, m_pos.z);
                m_abi_op_anim[i].Update();
                m_abi_op_anim[i].Draw();
            }
        }

        // レベル
        int level;
        int limitLevel;
        byte levelcap;
        byte rarity;
        if (m_type == (int)DATATYPE.MASHINE_CHARA)
        {
            level = m_machineParam.m_chara.getLevel();
            levelcap = m_machineParam.m_chara.getLevelcap();
            limitLevel = GameParameter.getLimitLevel(m_machineParam.m_chara.getRarity(), levelcap);
            rarity = m_machineParam.m_chara.getRarity();
        }
        else
        {
            level = m_charaobj.getLevel();
            levelcap = m_charaobj.getLevelcap();
            limitLevel = GameParameter.getLimitLevel(m_charaobj.getRarity(), levelcap);
            rarity = m_charaobj.getRarity();
        }
        // The character level row sits at the fixed y of 65, since characters have no weapon
        // offset.
        drawLevel(level, limitLevel, GameParameter.getLimitBreakStatus(rarity, levelcap), 65.0F);

        // 強化演出
        float effectY = baseY + 25.0F;
        // The effect row sits at baseY+25. The character paths never set m_plural_weapon_offset,
        // so the super limit call adds 0 to this y.
        if (m_strengthen != 0)
        {
            if (!m_limitbreak_check)
            {
                if (m_charaobj.getLevel() == m_charaobjBefore.getLevel())
                {
                    drawExpUp(m_charaobj.getNowExp() - m_charaobjBefore.getNowExp(), effectY);
                    m_change_status_flag = 0;
                }
                else
                {
                    drawLevelUp(m_charaobj.getLevel() - m_charaobjBefore.getLevel(), effectY);
                }
            }
            else
            {
                drawLimitBreak(effectY);
            }

            if (m_charaobj.getLevelcap() != m_charaobjBefore.getLevelcap())
            {
                m_limitbreak_wait--;
                if (m_limitbreak_wait < 0)
                {
                    m_limitbreak_wait = 0;
                    m_limitbreak_check = true;
                }
            }
        }
        else if (m_super_limit_break_check)
        {
            drawSuperLimitBreak(m_charaobj.getLevelcap() - m_charaobjBefore.getLevelcap(), effectY + m_plural_weapon_offset);
        }

        // ステータス
        float statusY = baseY + 155.0F;
        // Seven rows: close, middle and far attack, defence, response, wake value and cost.
        drawShadowText("近/攻撃\n中/攻撃\n遠/攻撃\n防御\n反応\n覚醒値\n搭載コスト\n", baseX + 5.0F, statusY, 1.0F, 0.0F, white, 10.0F, 10.0F, UnityEngine.TextAnchor.UpperLeft);

        if (m_type == (int)DATATYPE.MASHINE_CHARA)
        {
            setStatus((long)m_charaobj.getPower_Close(), (long)(m_machineParam.m_chara.getPower_Close() + m_machineParam.getAddChara_ClosePower()), 110, 155);
            setStatus((long)m_charaobj.getPower_Middle(), (long)(m_machineParam.m_chara.getPower_Middle() + m_machineParam.getAddChara_MiddlePower()), 110, 176);
            setStatus((long)m_charaobj.getPower_Far(), (long)(m_machineParam.m_chara.getPower_Far() + m_machineParam.getAddChara_LongPower()), 110, 197);
            setStatus((long)m_charaobj.getDefence(), (long)(m_machineParam.m_chara.getDefence() + m_machineParam.getAddChara_Defence()), 110, 218);
            setStatus((long)m_charaobj.getAbs(), (long)(m_machineParam.m_chara.getAbs() + m_machineParam.getAddChara_Response()), 110, 239);
            setStatus((long)m_charaobj.getArousal(), (long)(m_machineParam.m_chara.getArousal() + m_machineParam.getAddChara_Wake()), 110, 260);
            // The cost row passes draw = false with the sub cost, so setStatus prints "cost / sub
            // cost" with "-" for non-positive values; 12 and 0, for example, give "：12 / -".
            setStatus((long)m_charaobj.getCost(), (long)m_machineParam.m_chara.getSubCost(), 110, 281, false, m_machineParam.m_chara.getSubCost());
        }
        else
        {
            // Non-machine cost and sub cost also print "-" when they are 0 or below, taken from
            // the before-object while a comparison is shown.
            String cost = m_change_status_flag == 0
                ? (m_charaobj.getCost() > 0 ? m_charaobj.getCost().ToString() : "-")
                : (m_charaobjBefore.getCost() > 0 ? m_charaobjBefore.getCost().ToString() : "-");
            String subCost = m_change_status_flag == 0
                ? (m_charaobj.getSubCost() > 0 ? m_charaobj.getSubCost().ToString() : "-")
                : (m_charaobjBefore.getSubCost() > 0 ? m_charaobjBefore.getSubCost().ToString() : "-");
            String values = "：" + (m_change_status_flag == 0 ? m_charaobj.getPower_Close() : m_charaobjBefore.getPower_Close()) + "\n"
                + "：" + (m_change_status_flag == 0 ? m_charaobj.getPower_Middle() : m_charaobjBefore.getPower_Middle()) + "\n"
                + "：" + (m_change_status_flag == 0 ? m_charaobj.getPower_Far() : m_charaobjBefore.getPower_Far()) + "\n"
                + "：" + (m_change_status_flag == 0 ? m_charaobj.getDefence() : m_charaobjBefore.getDefence()) + "\n"
                + "：" + (m_change_status_flag == 0 ? m_charaobj.getAbs() : m_charaobjBefore.getAbs()) + "\n"
                + "：" + (m_change_status_flag == 0 ? m_charaobj.getArousal() : m_charaobjBefore.getArousal()) + "\n"
                + "：" + cost + " / " + subCost + "\n";
            drawShadowText(values, baseX + 110.0F, statusY, 1.0F, 0.0F, white, 10.0F, 10.0F, UnityEngine.TextAnchor.UpperLeft);
        }

        // 強化後ステータス
        if (m_change_status_flag != 0)
        {
            // Arrows cover the six numeric rows; the cost row gets no after-value.
            drawShadowText("→\n→\n→\n→\n→\n→\n\n", baseX + 185.0F, statusY, 1.0F, 0.0F, white, 10.0F, 10.0F, UnityEngine.TextAnchor.UpperLeft);

            String sameValues = (m_charaobj.getPower_Close() == m_charaobjBefore.getPower_Close() ? m_charaobj.getPower_Close() + "\n" : "\n")
                + (m_charaobj.getPower_Middle() == m_charaobjBefore.getPower_Middle() ? m_charaobj.getPower_Middle() + "\n" : "\n")
                + (m_charaobj.getPower_Far() == m_charaobjBefore.getPower_Far() ? m_charaobj.getPower_Far() + "\n" : "\n")
                + (m_charaobj.getDefence() == m_charaobjBefore.getDefence() ? m_charaobj.getDefence() + "\n" : "\n")
                + (m_charaobj.getAbs() == m_charaobjBefore.getAbs() ? m_charaobj.getAbs() + "\n" : "\n")
                + (m_charaobj.getArousal() == m_charaobjBefore.getArousal() ? m_charaobj.getArousal() + "\n" : "\n")
                + "\n";
            drawShadowText(sameValues, baseX + 208.0F, statusY, 1.0F, 0.0F, white, 10.0F, 10.0F, UnityEngine.TextAnchor.UpperLeft);

            String upValues = (m_charaobj.getPower_Close() > m_charaobjBefore.getPower_Close() ? m_charaobj.getPower_Close() + "\n" : "\n")
                + (m_charaobj.getPower_Middle() > m_charaobjBefore.getPower_Middle() ? m_charaobj.getPower_Middle() + "\n" : "\n")
                + (m_charaobj.getPower_Far() > m_charaobjBefore.getPower_Far() ? m_charaobj.getPower_Far() + "\n" : "\n")
                + (m_charaobj.getDefence() > m_charaobjBefore.getDefence() ? m_charaobj.getDefence() + "\n" : "\n")
                + (m_charaobj.getAbs() > m_charaobjBefore.getAbs() ? m_charaobj.getAbs() + "\n" : "\n")
                + (m_charaobj.getArousal() > m_charaobjBefore.getArousal() ? m_charaobj.getArousal() + "\n" : "\n")
                + "\n";
            drawShadowText(upValues, baseX + 208.0F, statusY, 1.0F, 0.0F, red, 10.0F, 10.0F, UnityEngine.TextAnchor.UpperLeft);
        }

        // スキル
        int skillCount = 0;
        // Skill name and text come from CharaSkillData by ability index (column 0 and column 1)
        // and are drawn at baseY+336. A machine character whose parameter reports isSubSkill has
        // the skill greyed out.
        if (m_charaobj.getAbility() != 0)
        {
            UnityEngine.Color skillColor = white;
            if (m_type == (int)DATATYPE.MASHINE_CHARA && m_machineParam.isSubSkill())
            {
                skillColor = gray;
            }
            drawAbilityText("スキル",
                CharaSkillData.charaSkill[(int)m_charaobj.getAbility(), 0],
                CharaSkillData.charaSkill[(int)m_charaobj.getAbility(), 1],
                baseY + 336.0F, skillColor);
            skillCount++;
        }

        // アビリティ
        if (m_charaobj.getSubAbility() != 0)
        {
            // The sub ability goes 190 below the skill when a skill is present. For machine
            // characters, a force character without isSubSkill is greyed out; otherwise
            // isLevelUpSubSkill swaps in the main character's sub skill, drawn in red.
            UnityEngine.Color subSkillColor = white;
            CharacterSubSkill subSkill = CharacterSubSkill.searchSkill(m_charaobj.getSubAbility());
            if (m_type == (int)DATATYPE.MASHINE_CHARA)
            {
                if (m_machineParam.isForceChara() && !m_machineParam.isSubSkill())
                {
                    subSkillColor = gray;
                }
                else if (m_machineParam.isLevelUpSubSkill())
                {
                    subSkill = m_machineParam.getMainCharaSubSkill();
                    subSkillColor = red;
                }
            }
            drawAbilityText("アビリティ", subSkill.name, subSkill.text, baseY + 336.0F + 190 * skillCount, subSkillColor);
            skillCount++;
        }

        // Two entries give 330 + 410 = 740. Zero or one entry uses 550.
        if (skillCount > 1)
        {
            m_dataFrame.HeightMax = 330 + 205 * skillCount;
        }
        else
        {
            m_dataFrame.HeightMax = 550.0F;
        }
    }

    // ユニット・戦艦共通ヘッダー描画
    private void drawMachineHeader(String name, String weaponName, float nowExp, float nextExp, float abilityTop)
    {
        // Shared top part for units and warships. abilityTop is the y of the first ability frame
        // below the panel origin: 400 for units, 460 for warships.
        float baseX = m_pos.x + m_basePos.m_pos.x;
        float baseY = m_pos.y + m_basePos.m_pos.y;
        UnityEngine.Color white = new UnityEngine.Color(1.0F, 1.0F, 1.0F);
        float width;

        // 適正
        for (int i = 0; i < 3; i++)
        {
            if (m_typeIconObj[i] != null)
            {
                // Icons sit at +219 and marks at +250, 54 apart and shifted by the weapon offset.
                // These replace the positions set in the constructor.
                m_typeIconObj[i].m_pos = new UnityEngine.Vector3(baseX + 219.0F + i * 54, baseY + 101.0F + m_plural_weapon_offset, m_pos.z);
                m_typeIconObj[i].Update();
                m_typeIconObj[i].Draw();
            }

            if (m_typeMarkObj[i] != null)
            {
                m_typeMarkObj[i].m_pos = new UnityEngine.Vector3(baseX + 250.0F + i * 54, baseY + 107.0F + m_plural_weapon_offset, m_pos.z);
                m_typeMarkObj[i].Update();
                m_typeMarkObj[i].Draw();
            }
        }

        // 武装名
        if (m_plural_weapon_offset > 0.0F)
        {
            // With a second weapon line, the top sprite is drawn with sequence 17 and the
            // comma-separated names are drawn 44 apart from baseY+64. With one weapon, sequence 0
            // and a single line are used.
            m_param_anim.drawSetSequenceAndTime(17, 0.0F, IRes.Math.Matrix44.createTranslate(baseX - 320.0F, baseY, m_pos.z));
            String[] weaponNames = weaponName.Split(',');
            for (int i = 0; i < weaponNames.Length; i++)
            {
                width = IRes2DManager.getStringSafeSize_Width(weaponNames[i], 10.0F, 308.0F);
                drawShadowText(weaponNames[i], baseX + 65.0F, baseY + 64.0F + 44 * i, 2.0F, m_pos.z, white, width, 10.0F, UnityEngine.TextAnchor.UpperLeft);
            }
        }
        else
        {
            m_param_anim.drawSetSequenceAndTime(0, 0.0F, IRes.Math.Matrix44.createTranslate(baseX - 320.0F, baseY, m_pos.z));
            width = IRes2DManager.getStringSafeSize_Width(weaponName, 10.0F, 308.0F);
            drawShadowText(weaponName, baseX + 65.0F, baseY + 64.0F, 2.0F, m_pos.z, white, width, 10.0F, UnityEngine.TextAnchor.UpperLeft);
        }

        // 名前
        width = IRes2DManager.getStringSafeSize_Width(name, 11.0F, 370.0F);
        drawShadowText(name, baseX + 5.0F, baseY + 20.0F, 2.0F, m_pos.z, white, width, 11.0F, UnityEngine.TextAnchor.UpperLeft);

        // 経験値ゲージ
        float gaugeOffset = m_plural_weapon_offset > 0.0F ? m_plural_weapon_offset + 2.0F : m_plural_weapon_offset;
        // The gauge moves 2 further than the weapon offset when there is one (44 with offset 42, 0
        // otherwise). Its width follows the same 69 × now / next rule as for characters.
        m_gauge_anim.m_pos = new UnityEngine.Vector3(baseX + 138.0F, baseY + 118.0F + gaugeOffset, m_pos.z);
        m_gauge_anim.m_scale = new UnityEngine.Vector3(69.0F * (nowExp / nextExp), 1.0F, 1.0F);
        m_gauge_anim.Update();
        m_gauge_anim.Draw();

        // ステータス枠
        m_status_anim.m_pos = new UnityEngine.Vector3(baseX, baseY + 145.0F + m_plural_weapon_offset, m_pos.z);
        m_status_anim.Update();
        m_status_anim.Draw();

        width = IRes2DManager.getStringSafeSize_Width("ステータス", 12.0F, 240.0F);
        drawShadowText("ステータス", baseX + 5.0F, baseY + 155.0F + m_plural_weapon_offset, 2.0F, m_pos.z, white, width, 12.0F, UnityEngine.TextAnchor.UpperLeft);

        // アビリティ枠
        for (int i = 0; i < m_abi_op_anim.Length; i++)
        {
            if (m_abi_op_anim[i] != null)
            {
                // Frames step 165 from abilityTop. With three frames left on a unit, they sit at
                // baseY+400, 565 and 730, plus the offset.
                m_abi_op_anim[i].m_pos = new UnityEngine.Vector3(baseX, baseY + abilityTop + i * 165 + m_plural_weapon_offset, m_pos.z);
                m_abi_op_anim[i].Update();
                m_abi_op_anim[i].Draw();
            }
        }
    }

    // レベル表示
    private void drawLevel(int level, int limitLevel, byte limitStatus, float y)
    {
        // Level number, slash and limit level are drawn at x 78, 95 and 99. x and y are used as
        // passed, with no m_pos or slide offset added.
        UnityEngine.Color white = new UnityEngine.Color(1.0F, 1.0F, 1.0F);

        drawShadowText(level.ToString(), 78.0F, y, 1.0F, 0.0F, white, 11.0F, 11.0F, UnityEngine.TextAnchor.UpperCenter);
        drawShadowText("/", 95.0F, y, 1.0F, 0.0F, white, 11.0F, 11.0F, UnityEngine.TextAnchor.UpperCenter);

        // Limit colour depends on the status: 0 gives grey, 2 or 4 red, 1 yellow, and any other
        // value magenta.
        UnityEngine.Color limitColor = limitStatus == 0 ? new UnityEngine.Color(0.4F, 0.4F, 0.4F)
            : (limitStatus == 2 || limitStatus == 4) ? new UnityEngine.Color(1.0F, 0.0F, 0.0F)
            : limitStatus == 1 ? new UnityEngine.Color(1.0F, 1.0F, 0.0F)
            : new UnityEngine.Color(1.0F, 0.0F, 1.0F);
        drawShadowText(limitLevel.ToString(), 99.0F, y, 1.0F, 0.0F, limitColor, 11.0F, 11.0F, UnityEngine.TextAnchor.UpperLeft);
    }

    // 経験値増加表示
    private void drawExpUp(int addExp, float y)
    {
        // A zero gain draws nothing. Otherwise the exp sprite goes at +180 and the gain digits end
        // at x 360.
        if (addExp != 0)
        {
            m_exp_anim.m_pos = new UnityEngine.Vector3(m_pos.x + m_basePos.m_pos.x + 180.0F, y, 0.0F);
            m_exp_anim.Update();
            m_exp_anim.Draw();
            drawEffectNumber(addExp, 360.0F, y + 7.0F);
        }
    }

    // レベルアップ表示
    private void drawLevelUp(int addLevel, float y)
    {
        // The sound plays on the first level-up draw only; the flag is never cleared in this
        // class.
        if (!m_lvUp_playSe)
        {
            IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(33), 0);
            m_lvUp_playSe = true;
        }

        m_lv_anim.m_pos = new UnityEngine.Vector3(m_pos.x + m_basePos.m_pos.x + 8.0F, y, 0.0F);
        m_lv_anim.Update();
        m_lv_anim.Draw();
        // The level-difference digits end at x 188; a gain of 12, for example, puts 2 at 188 and 1
        // at 172.
        drawEffectNumber(addLevel, 188.0F, y + 7.0F);
    }

    // 限界突破表示
    private void drawLimitBreak(float y)
    {
        // Positions and draws the limit sprite at +8 every call, so no earlier placement is
        // needed.
        m_limit_anim.m_pos = new UnityEngine.Vector3(m_pos.x + m_basePos.m_pos.x + 8.0F, y, 0.0F);
        m_limit_anim.Update();
        m_limit_anim.Draw();
    }

    // 超限界突破表示
    private void drawSuperLimitBreak(int addLevelcap, float y)
    {
        m_super_limit_anim.m_pos = new UnityEngine.Vector3(m_pos.x + m_basePos.m_pos.x + 8.0F, y, 0.0F);
        m_super_limit_anim.Update();
        m_super_limit_anim.Draw();

        // Only gains from 1 to 9 show a digit, with the gain itself used as the digit sprite's
        // sequence number.
        if (addLevelcap > 0 && addLevelcap < 10)
        {
            m_st_num_anim.ChangeSeq((short)addLevelcap);
            m_st_num_anim.m_pos = new UnityEngine.Vector3(m_pos.x + m_basePos.m_pos.x + 180.0F, y + 7.0F, 0.0F);
            m_st_num_anim.Update();
            m_st_num_anim.Draw();
        }
    }

    // 演出用数値表示（右詰め）
    private void drawEffectNumber(int value, float x, float y)
    {
        // Draws digits from last to first, each 16 left of the one before: 305 at x 360 puts 5 at
        // 360, 0 at 344 and 3 at 328. value must be non-negative, because a minus sign would make
        // short.Parse throw.
        String str = value.ToString();
        for (int i = 0; i < str.Length; i++)
        {
            m_st_num_anim.ChangeSeq(short.Parse(str[str.Length - 1 - i].ToString()));
            m_st_num_anim.m_pos = new UnityEngine.Vector3(m_pos.x + m_basePos.m_pos.x + x - i * 16, y, 0.0F);
            m_st_num_anim.Update();
            m_st_num_anim.Draw();
        }
    }

    // アビリティ文字描画
    private void drawAbilityText(String label, String name, String description, float y, UnityEngine.Color color)
    {
        float baseX = m_pos.x + m_basePos.m_pos.x;

        // Label at y, name 30 below and description 65 below, each width measured against 280.
        // Label and name get a 2-unit shadow, the description 1.
        float width = IRes2DManager.getStringSafeSize_Width(label, 10.0F, 280.0F);
        drawShadowText(label, baseX + 5.0F, y, 2.0F, 0.0F, color, width, 10.0F, UnityEngine.TextAnchor.UpperLeft);

        width = IRes2DManager.getStringSafeSize_Width(name, 10.0F, 280.0F);
        drawShadowText(name, baseX + 5.0F, y + 30.0F, 2.0F, 0.0F, color, width, 10.0F, UnityEngine.TextAnchor.UpperLeft);

        width = IRes2DManager.getStringSafeSize_Width(description, 10.0F, 280.0F);
        drawShadowText(description, baseX + 5.0F, y + 65.0F, 1.0F, 0.0F, color, width, 10.0F, UnityEngine.TextAnchor.UpperLeft);
    }

    // 影付き文字描画
    private void drawShadowText(String text, float x, float y, float shadow, float z, UnityEngine.Color color, float width, float height, UnityEngine.TextAnchor anchor)
    {
        // The black copy is drawn first, offset by shadow in x and y, so the coloured text ends up
        // on top.
        IRes2DManager.drawText(text, x + shadow, y + shadow, z, new UnityEngine.Color(0.0F, 0.0F, 0.0F), width, height, anchor);
        IRes2DManager.drawText(text, x, y, z, color, width, height, anchor);
    }

    // 初期化
    private void setAnimetionObject_pos(float px, float py, float pz, int frame, float ex, float ey, float ez)
    {

        // 生成
        IResAnimetionObject pbj = new IResAnimetionObject(new IRes.Math.Vector4(px, py, pz, 1.0F), new IRes.Math.Vector4(0.0F, 0.0F, 0.0F, 0.0F), new IRes.Math.Vector4(1.0F, 1.0F, 1.0F, 1.0F), new IRes.Math.Vector4(0.5F, 0.5F, 0.5F, 1.0F));
        // Builds one animation with start position (px, py, pz) and a single translation key
        // reaching (ex, ey, ez) at the given frame. Linking it to m_basePos makes updates write
        // the moving position there, and linkUpdate runs straight after it is added.
        pbj.addTransAnim(new IResAnimetionObject.KeyState(frame, new IRes.Math.Vector4(ex, ey, ez, 0.0F)));
        pbj.m_linkObject = m_basePos;
        pbj.isLoop = false;
        m_animManager.addObject(new IResAnimObjManager.ListObject(pbj, true));
        m_animManager.linkUpdate();
    }

    // 数値更新
    private void setStatus(long s_x, long s_y, int x, int y, bool draw = true, short chara_cost = -1)
    {

        // With draw false or equal values, prints "：value", or "：value / cost" when chara_cost is
        // 0 or more. Otherwise prints "：s_x (" then s_y, in red if higher and blue if lower, then
        // ")".
        if (draw)
        {
            if (s_x == s_y)
            {
                if (chara_cost >= 0)
                {
                    // Non-positive values print "-"; a value of 0 with cost 8, for example, gives
                    // "：- / 8".
                    String x_str = (s_x > 0L) ? s_x.ToString() : "-";
                    String cost_str = (chara_cost > 0) ? chara_cost.ToString() : "-";
                    IRes2DManager.drawText("：" + x_str + " / " +  cost_str, m_pos.x + m_basePos.m_pos.x + x + 1.0F, m_pos.y + m_basePos.m_pos.y + y + 1.0F, 0.0F, new UnityEngine.Color(0.0F, 0.0F, 0.0F), 10.0F, 10.0F, UnityEngine.TextAnchor.UpperLeft);
                    IRes2DManager.drawText("：" + x_str + " / " +  cost_str, m_pos.x + m_basePos.m_pos.x + x, m_pos.y + m_basePos.m_pos.y + y, 0.0F, new UnityEngine.Color(1.0F, 1.0F, 1.0F), 10.0F, 10.0F, UnityEngine.TextAnchor.UpperLeft);
                }
                else
                {
                    IRes2DManager.drawText("：" + s_x.ToString(), m_pos.x + m_basePos.m_pos.x + x + 1.0F, m_pos.y + m_basePos.m_pos.y + y + 1.0F, 0.0F, new UnityEngine.Color(0.0F, 0.0F, 0.0F), 10.0F, 10.0F, UnityEngine.TextAnchor.UpperLeft);
                    IRes2DManager.drawText("：" + s_x.ToString(), m_pos.x + m_basePos.m_pos.x + x, m_pos.y + m_basePos.m_pos.y + y, 0.0F, new UnityEngine.Color(1.0F, 1.0F, 1.0F), 10.0F, 10.0F, UnityEngine.TextAnchor.UpperLeft);
                }
            }
            else
            {
                IRes2DManager.drawText("：" + s_x.ToString() + " (", m_pos.x + m_basePos.m_pos.x + x + 1.0F, m_pos.y + m_basePos.m_pos.y + y + 1.0F, 0.0F, new UnityEngine.Color(0.0F, 0.0F, 0.0F), 10.0F, 10.0F, UnityEngine.TextAnchor.UpperLeft);
                IRes2DManager.drawText("：" + s_x.ToString() + " (", m_pos.x + m_basePos.m_pos.x + x, m_pos.y + m_basePos.m_pos.y + y, 0.0F, new UnityEngine.Color(1.0F, 1.0F, 1.0F), 10.0F, 10.0F, UnityEngine.TextAnchor.UpperLeft);

                // Example with x 110, s_x 120 and s_y 150: s_y starts at 110 + 47 + 33 = 190, and
                // ")" at 110 + 50 + 33 + 33 = 226. Each piece is drawn in black at +1 and then in
                // colour.
                IRes2DManager.drawText(s_y.ToString(), m_pos.x + m_basePos.m_pos.x + x + 47 + s_x.ToString().Length * 11 + 1.0F, m_pos.y + m_basePos.m_pos.y + y + 1.0F, 0.0F, s_x == s_y ? new UnityEngine.Color(0.0F, 0.0F, 0.0F) : (s_x < s_y) ? new UnityEngine.Color(0.0F, 0.0F, 0.0F) : new UnityEngine.Color(0.0F, 0.0F, 0.0F), 10.0F, 10.0F, UnityEngine.TextAnchor.UpperLeft);
                IRes2DManager.drawText(s_y.ToString(), m_pos.x + m_basePos.m_pos.x + x + 47 + s_x.ToString().Length * 11, m_pos.y + m_basePos.m_pos.y + y, 0.0F, s_x == s_y ? new UnityEngine.Color(1.0F, 1.0F, 1.0F) : (s_x < s_y) ? new UnityEngine.Color(1.0F, 0.0F, 0.0F) : new UnityEngine.Color(0.0F, 0.0F, 1.0F), 10.0F, 10.0F, UnityEngine.TextAnchor.UpperLeft);

                IRes2DManager.drawText(")", m_pos.x + m_basePos.m_pos.x + x + 50 + s_x.ToString().Length * 11 + s_y.ToString().Length * 11 + 1.0F, m_pos.y + m_basePos.m_pos.y + y + 1.0F, 0.0F, new UnityEngine.Color(0.0F, 0.0F, 0.0F), 10.0F, 10.0F, UnityEngine.TextAnchor.UpperLeft);
                IRes2DManager.drawText(")", m_pos.x + m_basePos.m_pos.x + x + 50 + s_x.ToString().Length * 11 + s_y.ToString().Length * 11, m_pos.y + m_basePos.m_pos.y + y, 0.0F, new UnityEngine.Color(1.0F, 1.0F, 1.0F), 10.0F, 10.0F, UnityEngine.TextAnchor.UpperLeft);
            }
        }
        else
        {
            if (chara_cost >= 0)
            {
                String x_str = (s_x > 0L) ? s_x.ToString() : "-";
                String cost_str = (chara_cost > 0) ? chara_cost.ToString() : "-";
                IRes2DManager.drawText("：" + x_str + " / " +  cost_str, m_pos.x + m_basePos.m_pos.x + x + 1.0F, m_pos.y + m_basePos.m_pos.y + y + 1.0F, 0.0F, new UnityEngine.Color(0.0F, 0.0F, 0.0F), 10.0F, 10.0F, UnityEngine.TextAnchor.UpperLeft);
                IRes2DManager.drawText("：" + x_str + " / " +  cost_str, m_pos.x + m_basePos.m_pos.x + x, m_pos.y + m_basePos.m_pos.y + y, 0.0F, new UnityEngine.Color(1.0F, 1.0F, 1.0F), 10.0F, 10.0F, UnityEngine.TextAnchor.UpperLeft);
            }
            else
            {
                IRes2DManager.drawText("：" + s_x.ToString(), m_pos.x + m_basePos.m_pos.x + x + 1.0F, m_pos.y + m_basePos.m_pos.y + y + 1.0F, 0.0F, new UnityEngine.Color(0.0F, 0.0F, 0.0F), 10.0F, 10.0F, UnityEngine.TextAnchor.UpperLeft);
                IRes2DManager.drawText("：" + s_x.ToString(), m_pos.x + m_basePos.m_pos.x + x, m_pos.y + m_basePos.m_pos.y + y, 0.0F, new UnityEngine.Color(1.0F, 1.0F, 1.0F), 10.0F, 10.0F, UnityEngine.TextAnchor.UpperLeft);
            }
        }
    }

    // 文字更新
    private void setStatus(string s_x, string s_y, int x, int y, bool draw = true)
    {
        // Prints "：" plus s_x with a black copy 1 below and to the right. With String.Empty this
        // is a bare colon, and the range and attribute text comes from separate calls.
        IRes2DManager.drawText("：" + s_x, m_pos.x + m_basePos.m_pos.x + x + 1.0F, m_pos.y + m_basePos.m_pos.y + y + 1.0F, 0.0F, new UnityEngine.Color(0.0F, 0.0F, 0.0F), 10.0F, 10.0F, UnityEngine.TextAnchor.UpperLeft);
        IRes2DManager.drawText("：" + s_x, m_pos.x + m_basePos.m_pos.x + x, m_pos.y + m_basePos.m_pos.y + y, 0.0F, new UnityEngine.Color(1.0F, 1.0F, 1.0F), 10.0F, 10.0F, UnityEngine.TextAnchor.UpperLeft);
    }

    public static void setRightnessType(DetaileObject2 obj, byte no)
    {
        // Sets the three marks from a code. 0 and values above 26 change nothing. Each code from 1
        // to 26 gives a different mix of sequences 13, 14 and 15 across the three marks, covering
        // every mix except all three on 15, which is the state the constructor leaves.
        if (no == 0)
        {
            // なし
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
}
