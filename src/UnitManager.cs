/*
 * Keeps every unit of a battle and drives them each frame. It builds units from machine or network
 * parameters into a player list and an enemy list, and also puts them into m_allUnit (update
 * order) and m_sortUnit (draw order). It turns touch input into unit orders (attack, support,
 * return to ship, move) or into vertical map scrolling. It applies character-skill effects to one
 * side, pushes overlapping units apart, and draws units, the minimap and edge guides. update()
 * drops units in state 4 only from m_allUnit, so indices into the side lists stay fixed for
 * m_touchUnitIndex and m_cameraTarget. initialize must run before units are added, because every
 * unit shares the icon object it loads.
 */
using System;
using UnityEngine;
using System.Linq;
using ZenleVo;
using ZenleVo.Text;
using PsLinq;
using IRes.Math;
using System.Collections.Generic;
using Vector2 = IRes.Math.Vector2;
using Vector3 = UnityEngine.Vector3;

/// <summary>
/// getArrys sends army 0 to the player list and any other value to the enemy list, so side lookups
/// never return null. getTargets and getUnitToID use their own tests on the id.
/// </summary>
public class UnitManager
{
    /// <summary>
    /// Map size in map pixels. A touch point becomes a map point by adding m_offset to its y, and
    /// empty-ground moves are clamped against MAP_WIDTH_SIZE.
    /// </summary>
    public const float MAP_WIDTH_SIZE = 720.0f;
    /// <summary>
    /// Half of this height, 480, is both the upper bound of m_offset and the visible screen height
    /// used by the camera and guide code. Together they cover the whole map: 0..480 on screen plus
    /// an offset of up to 480.
    /// </summary>
    public const float MAP_HEIGHT_SIZE = 960.0f;
    protected const float CAMERA_WIDTH = 80.0f;
    /// <summary>
    /// Army ids stored in BattleUnit.m_army and passed as the army argument to the skill and lookup
    /// methods.
    /// </summary>
    public const byte ARMY_TYPE_PLAYER = 0;//player
    public const byte ARMY_TYPE_ENEMY = 1;//enemy
    /// <summary>
    /// The main addUnit overload returns at once for this id, so no BattleUnit is created with it.
    /// </summary>
    public const byte ARMY_TYPE_CONTAINER = 2;//コンテナ

    /// <summary>
    /// Number of sides the touch-down scans walk. The player list is tested first, so a player unit
    /// wins when units of both sides cover the touch point.
    /// </summary>
    public const int ARMY_MAX = 2;

    /// <summary>
    /// Values of m_touchType. TOUCH_DOWN means the touch began on a unit. MAP_OFFSET_DOWN means it
    /// began on empty map and is now dragging the view.
    /// </summary>
    private const byte TOUCH_NONE = 0x00;
    private const byte TOUCH_DOWN = 0x01;
    private const byte TOUCH_UP = 0x02;
    private const byte MAP_OFFSET_DOWN = 0x03;

    /// <summary>
    /// Per-side lists. No code in this class removes entries from them, so m_index,
    /// m_touchUnitIndex and m_cameraTarget stay valid indices into them.
    /// </summary>
    public List<BattleUnit> m_playerUnits = new List<BattleUnit>();
    public List<BattleUnit> m_enemyUnits = new List<BattleUnit>();
    /// <summary>
    /// Units of both sides in insertion order, walked by the update and draw helpers. update()
    /// removes units whose state is 4, and continueFunc adds player units back.
    /// </summary>
    public List<BattleUnit> m_allUnit = new List<BattleUnit>();
    /// <summary>
    /// Same units as m_allUnit, re-sorted by sortUnit on every update() so that units lower on the
    /// map, and raid bosses, are drawn later.
    /// </summary>
    public List<BattleUnit> m_sortUnit = new List<BattleUnit>();
    private ObjectManager m_objManager = null;
    public ObjectManager ObjectManager
    {
        get
        {
            return m_objManager;
        }
    }
    /// <summary>
    /// Counts every unit added through the main addUnit overload. Nothing here decrements it.
    /// </summary>
    private int m_unitNum = 0;
    /// <summary>
    /// Index into getArrys(m_cameraArmy) of the unit the camera follows. -1 means a free camera
    /// driven only by m_offset.
    /// </summary>
    public int m_cameraTarget = -1;
    private byte m_touchType = 0x00;
    /// <summary>
    /// Unit and side captured at touch-down. The move and release branches read them back to know
    /// which unit is being ordered.
    /// </summary>
    private int m_touchUnitIndex = 0;
    private byte m_touchUnitArmy = 0;
    /// <summary>
    /// Previous touch position during a map drag. Only y is updated afterwards, so each move event
    /// scrolls by the y delta since the last event.
    /// </summary>
    private Vector2 m_mapTouchBefor = new Vector2(0, 0);
    /// <summary>
    /// Vertical camera scroll in map pixels, kept within 0..480. It starts at 480, the lowest
    /// scroll position.
    /// </summary>
    public float m_offset = MAP_HEIGHT_SIZE / 2;
    public int m_playerBreakNum = 0;
    public int m_enemyBreakNum = 0;
    public bool[,] m_containerMap = new bool[16, 12];
    public byte m_cameraArmy = 0x00;
    public EventManager m_eventManager = new EventManager();

    /// <summary>
    /// m_selectObject marks the unit under the finger while a player unit is dragged, and
    /// m_selectObject2 marks the dragged unit itself.
    /// </summary>
    protected UnitSelectObject m_selectObject = new UnitSelectObject();
    protected UnitSelectObject m_selectObject2 = new UnitSelectObject();
    /// <summary>
    /// Sum of drag deltas since the drag began, capped at 30 on the positive side.
    /// </summary>
    protected float m_scrollPoint = 0.0f;
    /// <summary>
    /// Where a map drag started. In keyInput the long-press test measures distance from this point.
    /// </summary>
    private Vector2 m_firstTouch = new Vector2(0, 0);
    public bool m_stopMode = false;
    /// <summary>
    /// Long-press countdown in keyInput. It is set to 60 at touch-down and decremented per move
    /// event while the finger stays within 10 pixels of the start. It is set to -1 once the finger
    /// strays, which stops the test for the rest of the touch.
    /// </summary>
    private int m_stopCount = 0;
    public SpriteAnimeObject m_iconObj = new SpriteAnimeObject();
    public CSVReader2 m_attackAnimDatabase = new CSVReader2();
    /// <summary>
    /// Unit hovered during the previous move event. When it changes, the hover marker is
    /// re-initialised so its animation restarts on the new unit.
    /// </summary>
    private BattleUnit m_selectTemp = null;
    //アイテムボーナス系
    public short m_addPower_item = 0;
    public short m_addDefencei_tem = 0;
    public short m_addAbs_item = 0;
    public float m_addMoveSpeed_item = 0.0f;
    public float m_downMoveSpped_item = 0.0f;
    public float m_addAtkSpeed_item = 1.0f;
    public float m_downAtkSpped_item = 1.0f;
    List<Vector2> m_ferstPos = new List<Vector2>();
    /// <summary>
    /// Ids of enemies pushed from strings. isTimeCount reports true while any remain.
    /// </summary>
    public List<int> m_enemyFlag = new List<int>();
    /// <summary>
    /// Stores the object manager, prepares the selection marker and the shared battle icon
    /// animation, then loads the attack animation table. If attack_param2 cannot be read the method
    /// returns early, so neither m_attackAnimDatabase nor FerstAttackAnimeDB gets filled.
    /// </summary>
    public void initialize(ObjectManager manager)
    {
        m_objManager = manager;
        m_selectObject.init();
        m_iconObj.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/battle.bytes");
        m_iconObj.ChangeSeq(0);
        byte[] dataBase = FileLoader.load(GameResourcesRoot.DATA_BASE_PATH + "attack_param2.bytes");
        if (dataBase == null)
        {
            return;
        }
        // Column parser that splits on ':' into a short array, using 0 for any part that fails to
        // parse. For example "3:x:5" gives {3, 0, 5}, and an empty cell gives {0}.
        CSVReader2.createFunc func2 = delegate(string s)
        {
            string[] s2 = s.Split(':');
            return System.Array.ConvertAll(s2, delegate(string v) { return PsText.TryParseShort(v, (short)0); });
        };
        // Same split as func2 but producing ints.
        CSVReader2.createFunc func3 = delegate(string s)
        {
            string[] s2 = s.Split(':');
            return System.Array.ConvertAll(s2, delegate(string v) { return PsText.TryParseInt(v, 0); });
        };
        // Twelve parsers, one per CSV column in order. Adding or reordering a column in the data
        // file needs the same change here.
        m_attackAnimDatabase.createItem(dataBase,
            new CSVReader2.createFunc[]{
        CSVReader2.func_int,
        CSVReader2.func_short,
        CSVReader2.func_float_array,
        CSVReader2.func_byte_array,
        CSVReader2.func_float,
        CSVReader2.func_float,
        CSVReader2.func_short,
        func2,
        CSVReader2.func_short,
        CSVReader2.func_short,
        CSVReader2.func_byte,
        func3,
        });
        // Loaded only after the attack table succeeded, because of the early return above.
        FerstAttackAnimeDB.load(GameResourcesRoot.DATA_BASE_PATH + "attack_ferst_anime_data_base.bytes");
    }

    /// <summary>
    /// Creates one unit and registers it. Container army 2 is ignored, a raid-boss machine becomes
    /// a RaidBossUnit and anything else a BattleUnit2. The unit's m_index is the size of its side
    /// list before it is added. After the unit joins its side list, m_allUnit and m_sortUnit,
    /// addSeting pushes the other units out of overlap with it.
    /// </summary>
    public void addUnit(MachineParameter param, int id, byte arrmyID, float x, float y, bool hit = false, byte way = 0, byte ai = 0, int wait_time = 0, int follow = -1, byte container = 0)
    {
        // Exceptions thrown anywhere below are caught and discarded, so a failed add returns as
        // quietly as a refused one.
        try
        {
            if (arrmyID == 0x02)
            {
                return;
            }
            List<BattleUnit> arry = getArrys(arrmyID);
            if (arry == null)
            {
                return;
            }
            // Taken before the Add below, so the unit's m_index equals its position in its side
            // list.
            byte index = (byte)arry.Count;
            BattleUnit unit = null;
            if (param.m_unit.isRaidBoss())
            {
                unit = new RaidBossUnit(this, param, hit);
            }
            else
            {
                unit = new BattleUnit2(this, param, hit);
            }
            unit.m_pos = new Vector2(x, y);
            // m_temp is the move destination. Starting it at the spawn point keeps the unit from
            // heading anywhere until an order changes it.
            unit.m_temp.copy(unit.m_pos);
            unit.m_army = arrmyID;
            unit.m_buffIcon = OpIconObject.createBuffIconObject(unit.m_army);
            //攻撃モード変更
            if (arrmyID == 0 && unit.m_weapon != null)
            {
                byte type = unit.m_weapon.getParam().param.type;
                // Only player units are checked. Weapon type 16 or 17 turns the flag on, and the
                // OR keeps it on if BattleUnit had already set it.
                unit.m_fAnimType |= (type == 17) || (type == 16);
            }

            // Maps the incoming facing 0, 3, 6, 9 to way values 3, 1, 0, 2. Any other input leaves
            // way2 at 0, the same as facing 6.
            short way2 = 0;
            switch (way)
            {
                case 0x00: way2 = 3; break;
                case 0x03: way2 = 1; break;
                case 0x06: way2 = 0; break;
                case 0x09: way2 = 2; break;
            }
            unit.m_way = (byte)way2;
            unit.loadAnim();
            unit.m_icon_obj = m_iconObj;
            unit.m_breakObj = new SpriteAnimeObject();
            // The break effect is named after the machine's crash effect id. When that file is
            // missing from the archive, the "3002" effect is used instead.
            string crashFilname = GameResourcesRoot.EFFECT_PATH + "attack/" + unit.m_machine.m_unit.getCrashEffect() + "_a.bytes";
            if (!FileLoader.isFileInArchive(crashFilname))
            {
                crashFilname = GameResourcesRoot.EFFECT_PATH + "attack/" + "3002" + "_a.bytes";
            }
            unit.m_breakObj.LoadFromFile(crashFilname);
            unit.m_breakObj.ChangeSeq(0);
            // The draw object starts out as the movement animation.
            unit.draw_obj = unit.move_obj;

            unit.m_index = index;
            unit.m_id = (short)id;
            unit.m_aiNumber = ai;
            unit.m_waitTime = (short)wait_time;
            unit.m_supportIndex = follow;
            unit.m_dropContainer = container;
            
            
            // The unit joins all three lists together, so iteration and draw order include it from
            // the next frame.
            arry.Add(unit);
            m_allUnit.Add(unit);
            m_sortUnit.Add(unit);
            
            unit.m_ferstpos.copy(unit.m_pos);
            unit.setupActiveAbility();
            m_unitNum++;
            // Moves the other units out of overlap with the new one. The new unit keeps the
            // position it was given.
            addSeting(unit);
            // AI number 90 also registers the unit with BattleScene.
            if (unit.m_aiNumber == 90)
            {
                BattleScene.addExRaidBoss(unit);//乱入ボス追加
            }
        }
        catch (System.Exception e)
        {
            
        }
    }

    //-------------------------------------------------------------
    //機体データからユニット作成
    //-------------------------------------------------------------
    public void addUnit(PrilaLio.GameConnectProt.battle_base_param p, byte army, byte stage_type, short addlevel, bool stateRaidBoss = false)
    {
        // Builds a MachineParameter from a network battle record and adds it. addlevel raises both
        // the unit level and the character level, e.g. levels 10/12 with addlevel 3 become 13/15.
        long uid = p.unit_id;
        int unitLevel = p.unit_level + addlevel;
        // Unit ids below 30000000 are passed as the formal flag.
        bool uisFormal = (p.unit_id < 30000000);
        long cid = p.character_id;
        short clevel = (short)(p.character_level + addlevel);
        long contribution_pt = 0;
        long shipId = 0;
        long character_favorite = 0;
        int option_part_id = p.option_part_id;
        // Raid type needs both a nonzero raid_boss_flag and a nonzero stage_type. Either one at 0
        // gives a normal unit.
        GameParameter.UNIT_TYPE unitType = ((p.raid_boss_flag != 0) && (stage_type != 0)) ? GameParameter.UNIT_TYPE.RAID : GameParameter.UNIT_TYPE.NORMAL;
        MachineParameter oneObject = MachineParameter.createObjectNormal(
            uid,
            (short)unitLevel,
            uisFormal,
            cid,
            clevel,
            contribution_pt,
            shipId,
            character_favorite,
            option_part_id,
            unitType,
            0,
            0);
        if (stateRaidBoss)
        {
            oneObject.m_unit.setRaidbossState(stateRaidBoss);
        }
        // A machine whose unit id resolves to 0 is not added.
        if (oneObject.m_unit.getID() == 0)
        {
            return;
        }

        // Grid positions become pixels at 30 per cell, e.g. pos_x 4 gives x 120. A null pos_id
        // becomes id 0 and a null friendly pos becomes follow -1. aggress of 1 or more sets the
        // hit flag, and enemy_follow_target is passed as the AI number. int.Parse runs outside the
        // callee's try, so a non-numeric id throws to the caller.
        addUnit(oneObject, p.pos_id == null ? 0 : int.Parse(p.pos_id), army, p.pos_x*30, p.pos_y*30, p.aggress >= 1, p.way, p.enemy_follow_target, p.enemy_wait_time, 
            p.friendly_appli_pos_id == null ? -1 : int.Parse(p.friendly_appli_pos_id), p.container_appearance_rate);
    }

    public void addUnit(MachineParameter ma,PrilaLio.GameConnectProt.battle_base_param p,byte army)
    {
        // Same mapping as the overload above, but for a machine built by the caller. A null
        // argument or a unit id of 0 adds nothing.
        if ((ma == null) || (p == null))
        {
            return;
        }
        if (ma.m_unit.getID() == 0)
        {
            return;
        }
        addUnit(ma, p.pos_id == null ? 0 : int.Parse(p.pos_id), army, p.pos_x*30, p.pos_y*30, (p.aggress >= 1), p.way, p.enemy_follow_target, p.enemy_wait_time, 
            p.friendly_appli_pos_id == null ? -1 : int.Parse(p.friendly_appli_pos_id), p.container_appearance_rate);
    }

    /// <summary>
    /// Opposing side of an army: 0 gives the enemy list and every other value the player list.
    /// </summary>
    public List<BattleUnit> getTargets(byte army)
    {
        return (army == 0x00) ? m_enemyUnits : m_playerUnits;
    }

    public List<BattleUnit> getArrys(byte army)
    {
        return (army == 0) ? m_playerUnits : m_enemyUnits;
    }

    /// <summary>
    /// Break counter of a side, using the same 0-or-other test as getArrys.
    /// </summary>
    public int getBreadNum(byte army)
    {
        return (army == 0) ? m_playerBreakNum : m_enemyBreakNum;
    }

    /// <summary>
    /// Army 1 searches enemies and any other value searches players. Find returns the first unit
    /// with that id, or null if none has it.
    /// </summary>
    public BattleUnit getUnitToID(byte army, int id)
    {
        List<BattleUnit> arry = (army == 0x01) ? m_enemyUnits : m_playerUnits;
        return arry.Find(delegate(BattleUnit v) { return v.m_id == id; });
    }

    /// <summary>
    /// Number of units on the same side whose m_support points at this unit. The touch handlers
    /// allow a new support order only when this is 0.
    /// </summary>
    public int checkSupport(BattleUnit unit)
    {
        List<BattleUnit> arry = getArrys(unit.m_army);
        return PsUtility.Count<BattleUnit>(arry, delegate(BattleUnit v) { return v.m_support == unit; }, 0, int.MaxValue);
    }

    public void multiTouchUpdate()
    {
    }

    public void multiTouchEndUpdate()
    {
    }

    /// <summary>
    /// Finds the first unit in m_allUnit, either side, whose ellipse contains the touch point. It
    /// skips units at 0 HP, in state 6, and the unit passed as es, so a dragged unit never reports
    /// itself. Returns null when nothing is hit.
    /// </summary>
    public BattleUnit isTouchUnit(IResInput input, BattleUnit es)
    {
        //敵味方判定
        for (int i = 0; i < m_allUnit.Count; i++)
        {
            if ((m_allUnit[i].m_nowHP == 0) || (m_allUnit[i].m_state == 0x06))
            {
                continue;
            }
            // Touch y plus m_offset converts screen space to map space. The ellipse factors 1.0
            // and 0.8 are the same in every hit test of this class.
            if (Geometry2D.isHitEllipse_Point(m_allUnit[i].m_pos, m_allUnit[i].getSize(), 1.0f, 0.8f, input.getTouchPos().x, input.getTouchPos().y + m_offset))
            {
                if (es == m_allUnit[i])
                {
                    continue;
                }
                return m_allUnit[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Main touch handler, called with the current state of touch 0. Touch-down decides between a
    /// unit touch and a map drag. A move either scrolls or previews the target under the finger.
    /// Release turns a player-unit touch into an order chosen by what lies under the finger: enemy,
    /// ally, the unit itself, or empty ground.
    /// </summary>
    public void keyInput(IResInput input)
    {
        switch (input.getState(0))
        {
            //未押下状態----------
            case IResInput.InputTouchState.INPUT_STATE_NO_TOUCH:
                m_touchType = TOUCH_NONE;
                m_selectObject.m_hide = true;
                m_selectObject2.m_hide = true;
                break;
            //押下ダウン----------
            case IResInput.InputTouchState.INPUT_STATE_TOUCH:
                // Only a fresh touch is examined. While a touch is already being tracked, further
                // down events are ignored.
                if (m_touchType == TOUCH_NONE)
                {
                    //ユニットタッチチェック
                    for (byte i = 0; i < ARMY_MAX; i++)
                    {
                        // Players first, then enemies. The first unit hit ends the scan, and units
                        // at 0 HP or in state 6 cannot be picked.
                        List<BattleUnit> arry = getArrys((i == 0) ? ARMY_TYPE_PLAYER : ARMY_TYPE_ENEMY);
                        for (int j = 0; j < arry.Count; j++)
                        {
                            if ((arry[j].m_nowHP == 0) || (arry[j].m_state == 6))
                            {
                                continue;
                            }
                            if (Geometry2D.isHitEllipse_Point(arry[j].m_pos, arry[j].getSize(), 1.0f, 0.8f, input.getTouchPos().x, input.getTouchPos().y + m_offset))
                            {
                                m_touchUnitArmy = (i == 0) ? ARMY_TYPE_PLAYER : ARMY_TYPE_ENEMY;
                                m_touchUnitIndex = j;
                                m_touchType = TOUCH_DOWN;
                                m_selectObject2.init();
                                return;
                            }
                        }
                    }
                    // Empty ground: the camera stops following, and the long-press countdown
                    // starts at 60 move events.
                    m_cameraTarget = -1;
                    m_mapTouchBefor.copy(input.getTouchPos().x, input.getTouchPos().y);
                    m_touchType = MAP_OFFSET_DOWN;
                    m_scrollPoint = 0.0f;
                    m_stopCount = 60;
                    m_firstTouch.copy(m_mapTouchBefor);
                }
                break;
            //ドラッグ----------
            case IResInput.InputTouchState.INPUT_STATE_MOVE:
                if (m_touchType == MAP_OFFSET_DOWN)
                {
                    // Drag delta in screen pixels. Dragging down by 20 lowers m_offset by 20, so
                    // the map follows the finger.
                    m_scrollPoint = Common.MIN(30.0f, m_scrollPoint + (input.getTouchPos().y - m_mapTouchBefor.y));
                    m_cameraTarget = -1;
                    // Bounds are 0 and 480. For example offset 10 with a drag of +30 gives -20,
                    // which is held at 0.
                    m_offset = Common.CLAMP(MAP_HEIGHT_SIZE / 2, 0, m_offset - (input.getTouchPos().y - m_mapTouchBefor.y));
                    m_mapTouchBefor.y = input.getTouchPos().y;
                    // Long-press test. It runs only until the countdown either fires or is
                    // cancelled with -1.
                    if (m_stopCount >= 0)
                    {
                        // The distance is always measured from the first touch point, so slow
                        // drift adds up until it passes 10 pixels.
                        if (Vector2.lenght(new Vector2(input.getTouchPos().x, input.getTouchPos().y) - m_firstTouch) < 10)
                        {
                            --m_stopCount;
                            // After 60 move events near the start point, stop mode turns on with a
                            // sound and the touch is released. Later move events skip the drag
                            // branch because m_touchType is no longer MAP_OFFSET_DOWN.
                            if (m_stopCount == 0)
                            {
                                IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(1), 0);
                                m_stopMode = true;
                                m_touchType = TOUCH_NONE;
                                m_selectObject.m_hide = true;
                                m_selectObject2.m_hide = true;
                            }
                        }
                        else
                        {
                            // Moving 10 pixels or more cancels the long press for this touch and
                            // clears stop mode.
                            m_stopCount = -1;
                            m_stopMode = false;
                        }
                    }
                }
                else if (m_touchUnitArmy == ARMY_TYPE_PLAYER)
                {
                    // The touched player unit is checked on every move. If it has no HP or is in
                    // state 4 or 7, the drag is cancelled and both markers are hidden.
                    if ((m_playerUnits[m_touchUnitIndex].m_nowHP <= 0) || (m_playerUnits[m_touchUnitIndex].m_state == 4) || (m_playerUnits[m_touchUnitIndex].m_state == 7))
                    {
                        m_selectObject.m_hide = true;
                        m_selectObject2.m_hide = true;
                        m_touchType = TOUCH_NONE;
                        return;
                    }
                    // Looks for the unit under the finger other than the dragged one. It is shown
                    // as the prospective target below.
                    BattleUnit es = isTouchUnit(input, m_playerUnits[m_touchUnitIndex]);
                    m_selectObject2.update(m_playerUnits[m_touchUnitIndex].m_pos.x, m_playerUnits[m_touchUnitIndex].m_pos.y);
                    m_selectObject2.m_hide = false;
                    m_selectObject2.base_scale = m_playerUnits[m_touchUnitIndex].getSize();

                    //敵選択値が変わったら初期化
                    if (m_selectTemp != es)
                    {
                        // Restarts the hover marker whenever the hovered unit changes, including a
                        // change to or from null.
                        m_selectObject.init();
                    }
                    m_selectTemp = es;
                    if (es != null)
                    {
                        m_selectObject.update(es.m_pos.x, es.m_pos.y);
                        m_selectObject.m_hide = false;
                        m_selectObject.base_scale = es.getSize();
                    }
                    else
                    {
                        m_selectObject.init();
                        m_selectObject.m_hide = true;
                    }
                }
                break;
            //押上状態----------
            case IResInput.InputTouchState.INPUT_STATE_UP:
                // Release always hides both markers before the order is decided.
                m_selectObject.m_hide = true;
                m_selectObject2.m_hide = true;
                //ユニットタッチ時
                if (m_touchType == TOUCH_DOWN)
                {
                    //自軍の場合
                    if (m_touchUnitArmy == ARMY_TYPE_PLAYER)
                    {
                        // A player unit that is running away or in state 6 takes no order from
                        // this touch.
                        if ((m_playerUnits[m_touchUnitIndex].isRunaway()) || (m_playerUnits[m_touchUnitIndex].m_state == 6))
                        {
                            m_touchType = TOUCH_NONE;
                            break;
                        }
                        //攻撃移動
                        for (int j = 0; j < m_enemyUnits.Count; j++)
                        {
                            // Enemies at or below 0 HP or in state 4 cannot be attack targets, so
                            // a release over them falls through to the ally and ground checks.
                            if ((m_enemyUnits[j].m_nowHP <= 0) || (m_enemyUnits[j].m_state == 4))
                            {
                                continue;
                            }
                            if (Geometry2D.isHitEllipse_Point(m_enemyUnits[j].m_pos, m_enemyUnits[j].getSize(), 1.0f, 0.8f, input.getTouchPos().x, input.getTouchPos().y + m_offset))
                            {
                                // Attack order: state 2 with the enemy as target. The priority
                                // flag is set, and any support or return-to-ship order is cleared.
                                m_playerUnits[m_touchUnitIndex].m_state = 2;
                                m_playerUnits[m_touchUnitIndex].m_target = m_enemyUnits[j];
                                m_playerUnits[m_touchUnitIndex].m_priorty = true;
                                m_playerUnits[m_touchUnitIndex].m_support = null;
                                m_playerUnits[m_touchUnitIndex].m_returnShip = null;
                                m_touchType = TOUCH_NONE;
                                return;
                            }
                        }

                        //味方の場合
                        for (int i = 0; i < m_playerUnits.Count; i++)
                        {
                            // Allies at or below 0 HP or in state 6 are skipped, so a release over
                            // them counts as empty ground.
                            if ((m_playerUnits[i].m_nowHP <= 0) || (m_playerUnits[i].m_state == 6))
                            {
                                continue;
                            }
                            if (Geometry2D.isHitEllipse_Point(m_playerUnits[i].m_pos, m_playerUnits[i].getSize(), 1.0f, 0.8f, input.getTouchPos().x, input.getTouchPos().y + m_offset))
                            {
                                //自ユニットならキャラクター表示
                                if (i == m_touchUnitIndex)
                                {
                                    // Releasing on the touched unit itself moves the camera to it.
                                    setCameraTarget(m_playerUnits[m_touchUnitIndex]);
                                    m_touchType = TOUCH_NONE;
                                }
                                //対象がすでに帰投状態なら空移動
                                else if (m_playerUnits[i].isShip() && !m_playerUnits[m_touchUnitIndex].isShip())
                                {
                                    // Return to a ship. It is allowed only while fewer player
                                    // units are heading to a ship than the ship's repair capacity:
                                    // with capacity 2 and one unit already returning, the order is
                                    // accepted. A third unit would be refused, though the touch
                                    // still ends.
                                    if (PsUtility.Count<BattleUnit>(m_playerUnits, delegate (BattleUnit v) { return v.m_returnShip != null; }, 0, int.MaxValue) < m_playerUnits[i].getRepirUnitNum())
                                    {
                                        m_playerUnits[m_touchUnitIndex].m_state = 1;
                                        m_playerUnits[m_touchUnitIndex].m_support = null;
                                        m_playerUnits[m_touchUnitIndex].m_target = null;
                                        m_playerUnits[m_touchUnitIndex].m_returnShip = m_playerUnits[i];
                                        m_playerUnits[m_touchUnitIndex].m_priorty = true;
                                    }
                                    m_touchType = TOUCH_NONE;
                                }
                                else if (checkSupport(m_playerUnits[m_touchUnitIndex]) == 0)
                                {
                                    // Support order, given only if no unit is currently supporting
                                    // the touched one. Otherwise nothing changes, but the method
                                    // still returns.
                                    m_playerUnits[m_touchUnitIndex].m_state = 2;
                                    m_playerUnits[m_touchUnitIndex].m_support = m_playerUnits[i];
                                    m_playerUnits[m_touchUnitIndex].m_target = null;
                                    m_playerUnits[m_touchUnitIndex].m_returnShip = null;
                                    m_playerUnits[m_touchUnitIndex].m_priorty = true;
                                    m_touchType = TOUCH_NONE;
                                }
                                // Any ally hit ends the release here, so the empty-ground move
                                // below never runs for it.
                                return;
                            }
                        }
                        //空移動
                        float size = m_playerUnits[m_touchUnitIndex].getSize();
                        m_playerUnits[m_touchUnitIndex].m_temp.copy(
                            Common.CLAMP(MAP_WIDTH_SIZE - size, size, input.getTouchPos().x),
                            Common.CLAMP(890.0f - (size * 0.8f), size * 0.8f, input.getTouchPos().y + m_offset));
                        // State 1 with no target, support or ship means a plain move to m_temp.
                        m_playerUnits[m_touchUnitIndex].m_state = 1;
                        m_playerUnits[m_touchUnitIndex].m_target = null;
                        m_playerUnits[m_touchUnitIndex].m_priorty = true;
                        m_playerUnits[m_touchUnitIndex].m_returnShip = null;
                        m_playerUnits[m_touchUnitIndex].m_support = null;
                        m_touchType = TOUCH_NONE;
                    }
                    //敵味方のキャラクター表示
                    else
                    {
                        // Enemy touch: releasing on the same enemy focuses the camera on it.
                        // Releasing elsewhere does nothing.
                        BattleUnit unit = getArrys(m_touchUnitArmy)[m_touchUnitIndex];
                        if (Geometry2D.isHitEllipse_Point(unit.m_pos, unit.getSize(), 1.0f, 0.8f, input.getTouchPos().x, input.getTouchPos().y + m_offset))
                        {
                            setCameraTarget(unit);
                            m_touchType = TOUCH_NONE;
                        }
                    }
                }
                else
                {
                    m_touchType = TOUCH_NONE;
                }
                // Whatever branch ran, the touch is finished and the next down event starts a new
                // one.
                m_touchType = TOUCH_NONE;
                break;
        }
    }

    /// <summary>
    /// Each per-frame helper below forwards one BattleUnit call to every unit of m_allUnit, except
    /// updateUnitAnimetion, which walks m_sortUnit.
    /// </summary>
    public void dedCheck()
    {
        m_allUnit.ForEach(delegate(BattleUnit v) { v.dedCheck(); });
    }

    public void updateUnitAnimetion()
    {
        m_sortUnit.ForEach(delegate(BattleUnit v) { v.updateAnimation(); });
    }

    /// <summary>
    /// The shared object manager is handed to each unit's update.
    /// </summary>
    public void updateAttack()
    {
        m_allUnit.ForEach(delegate(BattleUnit v) { v.update(m_objManager); });
    }

    /// <summary>
    /// Sets extra levels on one side. An argument of -1 means the per-unit value comes from
    /// BattleScene. For example setAddLevel(5) gives every unit +5 unit levels while the character
    /// levels still come from BattleScene.
    /// </summary>
    public void setAddLevel(short unit = -1, short chara = -1, byte army = 0)
    {
        getArrys(army).ForEach(delegate(BattleUnit pc)
        {
            short addLevel;
            // The BattleScene value is cast to short.
            addLevel = (short)((unit != -1) ? unit : BattleScene.getAddUnitLv(pc));
            pc.m_machine.m_unit.setAddLevel(addLevel);
            addLevel = (short)((chara != -1) ? chara : BattleScene.addCharaLv(pc.m_machine.m_chara, army));
            pc.m_machine.m_chara.add_level = addLevel;
        });
    }

    public void updateAutoRepair()
    {
        m_allUnit.ForEach(delegate(BattleUnit v) { v.autoRepair(); });
    }


    /// <summary>
    /// Runs only for player units.
    /// </summary>
    public void buffRepair()
    {
        m_playerUnits.ForEach(delegate(BattleUnit v) { v.buffRepair_func(); });
    }

    /// <summary>
    /// Counts every unit's wait time down by one per call, stopping at 0.
    /// </summary>
    public void updateTime()
    {
        m_allUnit.ForEach(delegate(BattleUnit v) { v.m_waitTime = (short)Common.MAX(0, v.m_waitTime - 1); });
    }

    /// <summary>
    /// Heals one side by a fraction p of max HP. With max 1000, p 0.25 raises 600 to 850, while 900
    /// is capped at 1000. Units in state 4 or at 0 HP are not revived, and p of 0 or less does
    /// nothing.
    /// </summary>
    public void skillRepair(double p, byte army = 0)
    {
        if (p <= 0.0)
        {
            return;
        }
        getArrys(army).ForEach(delegate(BattleUnit unit)
        {
            if ((unit.m_state != 4) && (unit.m_nowHP > 0))
            {
                // The product is truncated to a whole number before being added.
                unit.m_nowHP = Common.CLAMP(unit.m_machine.getHP(), 0, unit.m_nowHP + (long)(p * unit.m_machine.getHP()));
                BattleScene.getEffectObjManager().add(RepairEffectObject.createObject(unit)); 
            }
        });
    }

    /// <summary>
    /// Applies a speed skill to one side. ship_speed goes to the side's first ship if it is alive.
    /// speed_up is then a count of +2 bonuses spread over non-ship units, and at the end every
    /// unit's bonus is clamped to 0..4.
    /// </summary>
    public void skillSpeedUp(CharacterSkill skill, byte army = 0)
    {
        if (skill == null)
        {
            return;
        }
        if ((skill.speed_up <= 0) && (skill.ship_speed <= 0))
        {
            return;
        }
        List<BattleUnit> units = getArrys(army);
        if (skill.ship_speed > 0)
        {
            // Only the first ship in list order is considered. If it has no HP, ship_speed is
            // lost.
            BattleUnit unit = units.Find(delegate(BattleUnit v) { return v.isShip(); });
            if ((unit != null) && (unit.m_nowHP > 0))
            {
                unit.m_skillAddSpeed += (float)skill.ship_speed;//空母がいる場合はそちらに優先して加算
            }
        } 

        // count is the number of +2 bonuses still to give. The loop goes round again while bonuses
        // remain and any candidate exists.
        int count = skill.speed_up;
        while (count > 0)
        {
            List<int> matches = new List<int>();
            // Each pass, a living non-ship unit whose own character has speed_up takes +2 and uses
            // one bonus. This can push count to 0 or below, which ends the loop. Other living
            // non-ship units become candidates.
            units.ForEach(delegate(BattleUnit unit, int i)
            {
                if ((units[i].m_nowHP > 0) && (!units[i].isShip()))
                {
                    if (units[i].m_machine.m_chara.getSkill().speed_up > 0)
                    {
                        units[i].m_skillAddSpeed += 2;
                        --count;
                    }
                    else
                    {
                        matches.Add(i);
                    }
                }
            });
            // No candidates left means the remaining bonuses are dropped.
            if (matches.Count == 0)
            {
                break;
            }
            int processed = 0;
            // Gives +2 to distinct random candidates, up to the remaining count. Example: speed_up
            // 3, with unit A holding its own speed_up and B, C, D not: A takes one bonus and two
            // of B, C, D take the other two.
            for (int i = 0; (matches.Count > 0) && (i < count); ++i)
            {
                int index = GameParameter.getRandom(matches.Count);
                units[matches[index]].m_skillAddSpeed += 2;
                matches.RemoveAt(index);
                ++processed;
            }
            count -= processed;
        }
        // Clamping to 4 means a unit picked on two passes keeps +4, and further picks add nothing.
        // The ship's bonus is capped the same way.
        units.ForEach(delegate(BattleUnit v) { v.m_skillAddSpeed = Common.CLAMP<float>(4.0f,0.0f,v.m_skillAddSpeed); });
    }

    public void skillSpeedDown(byte army = 0)
    {
        getArrys(army).ForEach(delegate(BattleUnit v) { v.m_skillAddSpeed = 0.0f; });
    }

    /// <summary>
    /// Every unit of the side gets the same flag from BattleScene.
    /// </summary>
    public void skillAdvantageUp(byte army = 0)
    {
        getArrys(army).ForEach(delegate(BattleUnit v) { v.m_advantage = BattleScene.getSkillAllRange(); });
    }

    public void skillAdvantageDown(byte army = 0)
    {
        getArrys(army).ForEach(delegate(BattleUnit v) { v.m_advantage = false; });
    }

    /// <summary>
    /// Tries to stun units that are not in the given army. Units are skipped if they are at 0 HP,
    /// in state 6, already stunned (m_palsyTime not 0) or a raid boss. Each remaining unit gets its
    /// own chance roll with p, and p of 0 does nothing.
    /// </summary>
    public void skillPalsyEnemey(int p, byte army=0)
    {
        if (p == 0)
        {
            return;
        }
        foreach (BattleUnit unit in m_allUnit)
        {
            if ((unit.m_nowHP <= 0) || (unit.m_army == army) || (unit.m_state == 0x06) || (unit.m_palsyTime != 0x00) || unit.isRaidBoss())
            {
                continue;
            }
            // A failed roll leaves the unit alone with no text. The avoidance check below runs
            // only after a successful roll.
            if (!GameParameter.IsPercentFor_100_Of_X(p))
            {
                continue;
            }
            // A unit that avoids the stun, using its anti-stun value, gets only the avoidance
            // text.
            if (!DamageObject.IsAvoidance(unit, unit.GetAntiStun()))
            {
                unit.m_palsy = true;
                unit.createPalsyAnim();
                // Stun lasts 300, counted by the unit's own update. The pressure flag is set as
                // well.
                unit.m_palsyTime = 300;
                unit.m_pressure = true;
                BattleScene.getEffectObjManager().add(new DmageDrawObject(unit, "プレッシャー", 10.0f, 20, false, false, false));
            }
            else
            {
                BattleScene.getEffectObjManager().add(new DmageDrawObject(unit, "行動不能回避", 10.0f, 20, false, false, false));
            }
        }
    }

    /// <summary>
    /// True when no player unit still has m_spAttackUnit set. An empty player list gives true.
    /// </summary>
    public bool spAttackEndCheck()
    {
        bool flag = true;
        foreach (BattleUnit unit in m_playerUnits)
        {
            if (!unit.m_spAttackUnit)
            {
                continue;
            }
            flag = false;
        }
        return flag;
    }

    /// <summary>
    /// Clears both special-attack flags on every unit in m_allUnit, enemies included.
    /// </summary>
    public void spAttackEnd()
    {
        m_allUnit.ForEach(delegate(BattleUnit v) { v.m_spAttackStart = false; });
        m_allUnit.ForEach(delegate(BattleUnit v) { v.m_spAttackUnit = false; });
    }

    /// <summary>
    /// Replaces ability 4 on every machine with the object built from "0".
    /// </summary>
    public void ability4Reset()
    {
        m_allUnit.ForEach(delegate(BattleUnit v) { v.m_machine.m_ability4 = OpObject.createObject("0"); });
    }

    /// <summary>
    /// Gives lucky-shot mode to luck_shot random living units of the side, or to all of them if
    /// that many or fewer are alive.
    /// </summary>
    public void skillLuckyShot(CharacterSkill skill, byte army = 0)
    {
        if (skill == null)
        {
            return;
        }
        if(skill.luck_shot <= 0)
        {
            return;
        }
        this.setAnyPlyers(skill.luck_shot, delegate(BattleUnit v) { v.luck_shot_mode = true; }, army);
    }

    /// <summary>
    /// Same random pick as skillLuckyShot, for three-way cancellation.
    /// </summary>
    public void skillThreeWayCancel(CharacterSkill skill, byte army = 0)
    {
        if (skill == null)
        {
            return;
        }
        if (skill.three_way_nullity <= 0)
        {
            return;
        }
        setAnyPlyers(skill.three_way_nullity, delegate(BattleUnit v) { v.m_three_way_cancel = true; }, army);
    }

    /// <summary>
    /// Clears three-way cancel, advantage, speed bonus, lucky shot and the skill icon flags for one
    /// side. Tension changes from skillTensionUp are not touched.
    /// </summary>
    public void skilReset(byte army = 0)
    {
        skillThreeWayCancelReset(army);
        skillAdvantageDown(army);
        skillSpeedDown(army);
        skillLuckyShotReset(army);
        skillIconReset(army);
    }

    public void skillThreeWayCancelReset(byte army = 0)
    {
        getArrys(army).ForEach(delegate(BattleUnit v) { v.m_three_way_cancel = false; });
    }

    public void skillLuckyShotReset(byte army = 0)
    {
        getArrys(army).ForEach(delegate(BattleUnit u) { u.luck_shot_mode = false; });
    }

    /// <summary>
    /// Raises the tension maximum for morale random living units. The duration is 600 plus 60 per
    /// long_morale, e.g. long_morale 2 gives 720.
    /// </summary>
    public void skillTensionUp(CharacterSkill skill, byte army = 0)
    {
        if (skill == null)
        {
            return;
        }
        if (skill.morale <= 0)
        {
            return;
        }
        int time = 600 + (skill.long_morale*60);
        //最大値上昇
        setAnyPlyers(skill.morale, delegate(BattleUnit v) { v.setTensionMax(time, false); }, army);
    }

    /// <summary>
    /// Whether a skill raises hit rate for one weapon attribute code 1..7. all_hit_add raises it
    /// for every code, and any other code returns false.
    /// </summary>
    protected bool IsUpHit(CharacterSkill skill, UnitObject unit, byte element)
    {
        if (skill.all_hit_add > 0)
        {
            return true;
        }
        switch (element)
        {
            case 1: return skill.shock_hit_add > 0;
            case 2: return (skill.close_assist_hit > 0) || (skill.fight_hit_add > 0);
            case 3: return (skill.close_assist_hit > 0) || (skill.beam_fight_hit_add > 0);
            case 4: return (skill.shot_hit_add > 0) || (skill.bullet_hit_add > 0);
            case 5: return (skill.shot_hit_add > 0) || (skill.beam_hit_add > 0);
            // && binds tighter than ||, so special_beam_hit_add counts on its own. feeling_hit
            // counts only while the unit's wake process is running.
            case 6: return BattleUnit.HasExecuteWakeProcess(unit) && (skill.feeling_hit > 0) || (skill.special_beam_hit_add > 0);
            case 7: return skill.special_hit_add > 0;
        }
        return false;
    }

    /// <summary>
    /// Critical counterpart of IsUpHit, with no all-attributes override. Case 6 has the same
    /// precedence rule as above.
    /// </summary>
    protected bool IsUpCritical(CharacterSkill skill,UnitObject unit, byte element)
    {
        switch (element)
        {
            case 1: return skill.shock_cli_add > 0;
            case 2: return (skill.close_assist_critical > 0) || (skill.fight_cli_add > 0);
            case 3: return (skill.close_assist_critical > 0) || (skill.beam_fight_cli_add > 0);
            case 4: return (skill.shot_cli_add > 0) || (skill.bullet_cli_add > 0);
            case 5: return (skill.shot_cli_add > 0) || (skill.beam_cli_add > 0);
            case 6: return BattleUnit.HasExecuteWakeProcess(unit) && (skill.feeling_critical > 0)  || (skill.special_beam_cli_add > 0);
            case 7: return skill.special_cli_add > 0;
        }
        return false;
    }

    /// <summary>
    /// Sets the three skill icon flags on each unit of a side from its weapon category's attribute
    /// codes. skill is dereferenced without a null check.
    /// </summary>
    public void skillIcon(CharacterSkill skill, byte army = 0)
    {
        getArrys(army).ForEach(delegate(BattleUnit v) 
        {
            byte[] array = GameParameter.WeaponRangeSetting.getAttributeArray((byte)v.m_machine.m_unit.getWeaponCategory());
            // True for a ship when the skill has ship > 0, or for any unit whose weapon has at
            // least one attribute that IsUpHit accepts.
            v.m_isUpHit = (skill.ship > 0) && v.isShip() || Array.Exists(array, a => IsUpHit(skill,v.m_machine.m_unit, a));
            v.m_isUpCritical = (skill.c_critical > 0) || Array.Exists(array, a => IsUpCritical(skill,v.m_machine.m_unit,a));
            v.m_isReduceShock = (skill.def_shock > 0);
        });
    }

    public void skillIconReset(byte army = 0)
    {
        getArrys(army).ForEach(delegate(BattleUnit u) 
        { 
            u.m_isUpHit = false; 
            u.m_isUpCritical = false;
            u.m_isReduceShock = false;
        });
    }

    /// <summary>
    /// Applies act to count distinct random living units of the side. If count or fewer are alive,
    /// every living unit gets it. With 5 alive and count 2, exactly two different units are chosen.
    /// </summary>
    void setAnyPlyers(int count, Action<BattleUnit> act, byte army=0)
    {
        List<BattleUnit> units = getArrys(army);
        // Positions of units with HP above 0. Picked positions are removed from this list, so no
        // unit is chosen twice.
        List<int> indices = units.MatchIndices(v => v.m_nowHP > 0);
        if (indices.Count <= count)
        {
            indices.ForEach(delegate(int i) { act(units[i]); });
            return;
        }
        for (int i = 0; i < count; ++i)
        {
            int index = GameParameter.getRandum(indices.Count);
            act(units[indices[index]]);
            indices.RemoveAt(index);
        }
    }

    /// <summary>
    /// Moves every unit not in state 4, in m_allUnit order. Each unit's new position from
    /// moveUpdate is pushed out of every other solid unit before being stored. Units earlier in the
    /// list already sit at their new positions, so the result depends on list order.
    /// </summary>
    public void moveAction()
    {
        for (int i = 0; i < m_allUnit.Count; i++)
        {
            if (m_allUnit[i].m_state == 4)
            {
                continue;
            }
            m_allUnit[i].moveUpdate();
            // With noHitCheck the continue also skips the copy of m_move into m_pos at the end of
            // the loop body.
            if (m_allUnit[i].noHitCheck)
            {
                continue;
            }
            for (int j = 0; j < m_allUnit.Count; j++)
            {
                if (i == j)
                {
                    continue;
                }
                if (m_allUnit[j].noHitCheck)
                {
                    continue;
                }
                // Units at 0 HP or below or in state 6 are not obstacles.
                if ((m_allUnit[j].m_nowHP <= 0) || (m_allUnit[j].m_state == 0x06))
                {
                    continue;
                }
                // Returns a pushed-out position when the two ellipses overlap, or null otherwise.
                // The corrected m_move is then tested against the remaining units in turn.
                Vector2 pos = Geometry2D.isHitEllipse(m_allUnit[j].m_pos, m_allUnit[i].m_move, m_allUnit[j].getSize(), m_allUnit[i].getSize(), 1.0f, 0.8f);
                if (pos != null)
                {
                    m_allUnit[i].abutmentTarget(m_allUnit[j]);
                    m_allUnit[i].m_move.copy(pos);
                }
            }
            // The position is written only after all obstacles were checked, so later units
            // collide with this unit's final spot.
            m_allUnit[i].m_pos.copy(m_allUnit[i].m_move);
        }
    }

    /// <summary>
    /// Called after a unit is added. Every other unit not in state 4 is pushed out of overlap with
    /// all living units, the new one included, while the new unit itself stays where it spawned.
    /// noHitCheck is not consulted here.
    /// </summary>
    public void addSeting(BattleUnit unit)
    {
        for (int i = 0; i < m_allUnit.Count; i++)
        {
            if (m_allUnit[i].m_state == 4)
            {
                continue;
            }
            if (m_allUnit[i] == unit)
            {
                continue;
            }
            Vector2 move = new Vector2(m_allUnit[i].m_pos);
            for (int j = 0; j < m_allUnit.Count; j++)
            {
                if (i == j)
                {
                    continue;
                }
                if ((m_allUnit[j].m_nowHP <= 0) || (m_allUnit[j].m_state == 0x06))
                {
                    continue;
                }
                Vector2 pos = Geometry2D.isHitEllipse(m_allUnit[j].m_pos, move, m_allUnit[j].getSize(), m_allUnit[i].getSize(), 1.0f, 0.8f);
                if (pos != null)
                {
                    move.copy(pos);
                }
            }
            // Each unit's adjusted position is stored before the next unit is processed.
            m_allUnit[i].m_pos.copy(move);
        }
    }


    public void update()
    {
        // Units in state 4 leave m_allUnit only. They stay in their side list and in m_sortUnit,
        // and m_sortUnit is then re-sorted with sortUnit.
        m_allUnit.RemoveAll(
            delegate(BattleUnit v)
            {
                if (v.m_state == 0x04)
                {
                    return true;
                }
                return false;
            });
        //ソート
        m_sortUnit.Sort(sortUnit);
    }

    public void drawLine()
    {
        m_allUnit.ForEach(delegate(BattleUnit u) { u.drawFireLine(); });
    }

    /// <summary>
    /// Draw order matters. Dead checks run first, then the markers and ground circles. Depth-tested
    /// circles and lines follow, then the sorted unit bodies, and finally the overlays on top.
    /// </summary>
    public void draw()
    {
        dedCheck();
        m_selectObject.draw();
        m_selectObject2.draw();
        m_allUnit.ForEach(delegate(BattleUnit v) { v.drawCircle(); });
        //ここからZテスト
        //Z的どうかの初期設定
        bool zFlag = IRes2DManager.getDepthEnable();
        // The previous depth-test setting is saved so it can be put back right after the
        // depth-tested pass.
        IRes2DManager.setDepthEnable(true);
        m_allUnit.ForEach(delegate(BattleUnit v) { v.drawCircleDepth(); });
        m_allUnit.ForEach(delegate(BattleUnit v) { v.drawLine(); });
        m_allUnit.ForEach(delegate (BattleUnit v) { v.drawLineAnim(); });
        //戻す
        IRes2DManager.setDepthEnable(zFlag);
        //ソート分描画
        m_sortUnit.ForEach(delegate(BattleUnit v) { if (v != null)v.draw(); });
        // Life bars and the later overlays come after the bodies, so they are never hidden by
        // another unit.
        m_allUnit.ForEach(delegate(BattleUnit v) { v.drawLife(); });
        m_allUnit.ForEach(delegate (BattleUnit v) { v.drawIcon(); });
        // The cursor is drawn only while m_cameraTarget is a valid index in the followed side's
        // list, 40 pixels above the unit.
        if ((getArrys(m_cameraArmy).Count > m_cameraTarget) && (m_cameraTarget != -1))
        {
            BattleUnit unit = getArrys(m_cameraArmy)[m_cameraTarget];
            IRes2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH + "battle/cursor.png", -16.0f, -40.0f, 16.0f, 0.0f, 0.0f,
                Matrix44.createTranslate(unit.m_pos.x, unit.m_pos.y - 40.0f, -2.0f), 1.0f, 1.0f, 1.0f, 1.0f, 0.0f, 0.0f, 1.0f, 1.0f);
        }
        m_allUnit.ForEach(delegate (BattleUnit v) { v.drawHitUnit(); });
        m_allUnit.ForEach(delegate(BattleUnit v) { v.drawRepairMark(); });
        m_allUnit.ForEach(delegate(BattleUnit v) { v.drawLv(); });
    }

    /// <summary>
    /// Draws a one-tenth scale map at the camera offset. It holds a background, a marker for each
    /// living unit, containers that report isMapDraw, and a box for the visible area.
    /// </summary>
    public void drawMiniMap()
    {
        //描画場所
        Vector3 p = IResSceneManager.getCameraOffset();

        // Scale 0.1 turns the 720-wide map into 72 pixels, which is why the view box below spans x
        // 0..72.
        Matrix44 scale = Matrix44.createScale(0.1f, 0.1f, 1.0f);
        Matrix44 translate = Matrix44.createTranslate(p.x, p.y, -2.0f);
        IRes2DManager.drawSprite(string.Empty, 0.0f, 0.0f, 
            MAP_WIDTH_SIZE, 980.0f, 0.0f,
            scale * translate, 0, 0, 0, 0.5f, 0, 0, 0, 0);
        //プレイヤー表示
        foreach (BattleUnit unit in m_playerUnits)
        {
            if ((unit.m_nowHP == 0) || (unit.m_state == 4) || (unit.m_state == 6))
            {
                continue;
            }
            // Unit markers are squares of twice the unit's size, scaled with the map. Players use
            // colour arguments (0,0,1,1), enemies (1,0,0,1) and containers (0,1,0,1).
            IRes2DManager.drawSprite(string.Empty,
                -unit.getSize(), 
                -unit.getSize(), 
                unit.getSize(), 
                unit.getSize(), 0.0f, 
                Matrix44.createTranslate(unit.m_pos.x, unit.m_pos.y, 0.0f) * scale * translate, 0.0f, 0.0f, 1.0f, 1.0f, 0x00, 0, 0, 0);
        }
        //エネミー表示
        foreach (BattleUnit unit in m_enemyUnits)
        {
            if ((unit.m_nowHP == 0) || (unit.m_state == 4) || (unit.m_state == 6))
            {
                continue;
            }
            IRes2DManager.drawSprite(string.Empty,
                -unit.getSize(),
                -unit.getSize(),
                unit.getSize(),
                unit.getSize(), 0.0f,
                Matrix44.createTranslate(unit.m_pos.x, unit.m_pos.y, 0.0f) * scale * translate, 1.0f, 0.0f, 0.0f, 1.0f, 0x00, 0, 0, 0);
        }
        //コンテナ表示
        foreach (ContainerObject unit in BattleScene.getContainers())
        {
            if (!unit.isMapDraw())
            {
                continue;
            }
            IRes2DManager.drawSprite(string.Empty,
                -unit.getDrawSize(),
                -unit.getDrawSize(),
                unit.getDrawSize(),
                unit.getDrawSize(), 0.0f,
                Matrix44.createTranslate(unit.m_pos.x, unit.m_pos.y, 0.0f) * scale * translate, 0.0f, 1.0f, 0.0f, 1.0f, 0x00, 0, 0, 0);
        }
        //カメラ視点描画
        IRes2DManager.drawLine(0.0f, p.y + p.y * 0.1f, 72.0f, p.y + p.y * 0.1f, -2.0f, 1, 0.0f, 1.0f, 0.0f, 1.0f);
        // The box spans camera y to camera y + 480, scaled by 0.1 and placed under the camera. For
        // example p.y 200 gives top 220 and bottom 268.
        IRes2DManager.drawLine(0.0f, p.y + (p.y + 480) * 0.1f, 72.0f, p.y + (p.y + 480) * 0.1f, -2.0f, 1, 0.0f, 1.0f, 0.0f, 1.0f);
        IRes2DManager.drawLine(0.0f, p.y + p.y * 0.1f, 0.0f, p.y + (p.y + 480) * 0.1f, -2.0f, 2, 0.0f, 1.0f, 0.0f, 1.0f);
        IRes2DManager.drawLine(72.0f, p.y + p.y * 0.1f, 72.0f, p.y + (p.y + 480) * 0.1f, -2.0f, 1, 0.0f, 1.0f, 0.0f, 1.0f);
    }

    /// <summary>
    /// For each living unit entirely above or below the 480-pixel view, draws a half-transparent
    /// 32-pixel marker just inside that screen edge at the unit's x. Player markers use the first
    /// colour set and enemy markers the second.
    /// </summary>
    public void drawUnitGuide()
    {
        Vector3 p = IResSceneManager.getCameraOffset();
        foreach (BattleUnit unit in m_playerUnits)//プレイヤー表示
        {
            if ((unit.m_nowHP == 0) || (unit.m_state == 4) || (unit.m_state == 6))
            {
                continue;
            }
            //画面外上
            if (unit.m_pos.y + unit.getSize() < p.y)
            {
                // Marker centre sits 16 pixels below the top of the view.
                IRes2DManager.drawSprite(string.Empty,-16f,-16.0f,16.0f,16.0f,0.0f,
                    Matrix44.createTranslate(unit.m_pos.x, p.y + 16.0f, 0.0f), 0.0f, 0.0f, 1.0f, 0.5f, 0x00, 0, 0, 0);
            }
            //画面外下
            if (unit.m_pos.y - unit.getSize() > p.y + 480.0f)
            {
                // Marker centre sits 16 pixels above the bottom of the view.
                IRes2DManager.drawSprite(string.Empty, -16f, -16.0f, 16.0f, 16.0f, 0.0f,
                    Matrix44.createTranslate(unit.m_pos.x, p.y + 480.0f - 16.0f, 0.0f), 0.0f, 0.0f, 1.0f, 0.5f, 0x00, 0, 0, 0);
            }
        }
        foreach (BattleUnit unit in m_enemyUnits)//エネミー表示
        {
            if ((unit.m_nowHP == 0) || (unit.m_state == 4) || (unit.m_state == 6))
            {
                continue;
            }
            if (unit.m_pos.y + unit.getSize() < p.y)
            {
                IRes2DManager.drawSprite(string.Empty, -16f, -16.0f, 16.0f, 16.0f, 0.0f,
                    Matrix44.createTranslate(unit.m_pos.x, p.y + 16.0f, 0.0f), 1.0f, 0.0f, 0.0f, 0.5f, 0x00, 0, 0, 0);
            }
            if (unit.m_pos.y - unit.getSize() > p.y + 480.0f)
            {
                IRes2DManager.drawSprite(string.Empty, -16f, -16.0f, 16.0f, 16.0f, 0.0f,
                    Matrix44.createTranslate(unit.m_pos.x, p.y + 480.0f - 16.0f, 0.0f), 1.0f, 0.0f, 0.0f, 0.5f, 0x00, 0, 0, 0);
            }
        }
    }

    //------------------------------------------------------
    //ターゲットの更新
    //------------------------------------------------------
    public void updateTarget()
    {
        m_allUnit.ForEach(delegate(BattleUnit v) { v.updateTarget(); });
    }

    //-----------------------------------------
    //味方が全滅判定
    //-----------------------------------------
    public bool isArryAllDestroy()
    {
        // Player-side defeat test. Reaching a ship in state 4 returns true at once, whatever the
        // other units are doing. Otherwise the result is true only when every player unit is in
        // state 4, and an empty list gives true.
        bool flag = true;
        for (int i = 0; i < m_playerUnits.Count; i++)
        {
            if (m_playerUnits[i].m_state == 4)
            {
                if (m_playerUnits[i].isShip())
                {
                    return true;
                }
                flag = flag && true;
            }
            else
            {
                flag = flag && false;
            }
        }
        return flag;
    }

    //-----------------------------------------
    //敵が全滅判定
    //-----------------------------------------
    public bool isEnemyAllDestroy()
    {
        // True when every enemy is in state 4. An empty list gives true.
        return m_enemyUnits.TrueForAll(delegate(BattleUnit v) { return (v.m_state == 4); });
    }

    //敵全体判定
    public bool isEnemyAllDestroyTimeUp()
    {
        // Like isEnemyAllDestroy but tests HP at or below 0, so units still on the field at 0 HP
        // count.
        return m_enemyUnits.TrueForAll(delegate(BattleUnit v) { return (v.m_nowHP <= 0); });
    }

    //レイドボス全滅チェック
    public bool isRaidBossAllDestroy()
    {
        // False when there are no raid bosses, or when any raid boss is not in state 4. True only
        // if at least one exists and all are in state 4.
        bool flag = false;
        for (int i = 0; i < m_enemyUnits.Count; i++)
        {
            if (!m_enemyUnits[i].isRaidBoss())
            {
                continue;
            }
            flag = true;
            if (m_enemyUnits[i].m_state != 4)
            {
                return false;
            }
        }
        return flag;
    }

    //指定ユニットをカメラの焦点に置く
    public void setCameraTarget(BattleUnit unit)
    {
        // A unit in state 4 or without HP cannot become the camera target.
        if (unit.m_state == 4 || unit.m_nowHP <=0)
        {
            return;
        }
        m_cameraArmy = unit.m_army;
        m_cameraTarget = unit.m_index;
        // Centres the unit in the 480-pixel view: offset = y - 240, kept within 0..480. y 700
        // gives 460 and y 100 gives 0.
        m_offset = Common.CLAMP(MAP_HEIGHT_SIZE / 2, 0, unit.m_pos.y - 480 / 2);
        updateCameraTarget();
    }

    //次のターゲットに移動
    //指定したユニット以下に最も近いユニットを検出
    protected void nextCameraTargetScroll(bool lower)
    {
        // Moves the camera to the nearest living unit of either side below the current one (lower
        // true) or above it. Ties on distance go to the smaller x. Nothing changes if no unit lies
        // in that direction.
        if (m_cameraTarget == -1)
        {
            return;
        }
        // Large starting distance so the first candidate always replaces it.
        float distance = 1000000.0f;
        int maxNo = -1;
        float nowY = getArrys(m_cameraArmy)[m_cameraTarget].m_pos.y;
        float nowX = 1000;
        byte army = 0x00;
        for (int i = 0; i < 2; i++)
        {
            var arry = (i == 0) ? m_playerUnits : m_enemyUnits;
            for (int j = 0; j < arry.Count; j++)
            {
                if (j == m_cameraTarget)
                {
                    continue;
                }
                BattleUnit unit = arry[j];
                if (unit.m_state == 4 || unit.m_nowHP <= 0)
                {
                    continue;
                }
                // Positive only in the requested direction. Units level with the current one, or
                // on the other side, are skipped.
                float tar = (lower)? unit.m_pos.y - nowY : nowY - unit.m_pos.y;
                if ((tar) <= 0)
                {
                    continue;
                }
                if (tar < distance)
                {
                    maxNo = j;
                    distance = tar;
                    nowX = unit.m_pos.x;
                    army = (byte)i;
                }
                else if ((tar == distance) && (nowX > unit.m_pos.x))
                {
                    // Equal distance: the unit further left wins.
                    nowX = unit.m_pos.x;
                    maxNo = j;
                    distance = tar;
                    army = (byte)i;
                }
            }
        }
        if (maxNo == -1)
        {
            return;
        }
        m_cameraArmy = (army == 0x00) ? ARMY_TYPE_PLAYER : ARMY_TYPE_ENEMY;
        m_cameraTarget = maxNo;
        m_offset = Common.CLAMP(MAP_HEIGHT_SIZE / 2, 0, getArrys(m_cameraArmy)[m_cameraTarget].m_pos.y - 480 / 2);
        updateCameraTarget();
    }

    /// <summary>
    /// Keeps the camera target valid. If the followed unit is gone (state 4 or 6, or no HP), it
    /// picks the living unit of the same side closest in y to where the old one was. Ties go to the
    /// smaller x, and -1 is left if none remain. Called with no target, nowY stays 0 and the unit
    /// nearest the top is picked.
    /// </summary>
    protected void nextCameraTarget()
    {
        float nowY = 0;
        List<BattleUnit> arry = getArrys(m_cameraArmy);
        if (m_cameraTarget != -1)
        {
            if (arry[m_cameraTarget].m_state == 4 || arry[m_cameraTarget].m_nowHP <= 0 || arry[m_cameraTarget].m_state == 6)
            {
                nowY = arry[m_cameraTarget].m_pos.y;
                m_cameraTarget = -1;
            }
        }
        if (m_cameraTarget != -1)
        {
            return;
        }
        //状態の切り替え候補
        float distance = 1000000.0f;
        int maxNo = -1;
        float resultX = 1000;
        for (int i = 0; i < arry.Count; i++)
        {
            BattleUnit unit = arry[i];
            if (unit.m_state == 4 || unit.m_nowHP <= 0 || unit.m_state == 6)
            {
                continue;
            }
            // Vertical distance only. A unit level with the lost one at the far side of the map is
            // preferred over one slightly above it.
            float dis = Common.ABS(unit.m_pos.y - nowY);
            if (dis < distance)
            {
                maxNo = i;
                distance = dis;
                resultX = unit.m_pos.x;
                continue;
            }
            else if ((dis == distance) && (resultX > unit.m_pos.x))
            {
                resultX = unit.m_pos.x;
                maxNo = i;
                distance = dis;
            }
        }
        // A found unit is centred like setCameraTarget does. With no unit found the offset is left
        // as it was.
        m_cameraTarget = maxNo;
        if (m_cameraTarget != -1)
        {
            m_offset = Common.CLAMP(MAP_HEIGHT_SIZE / 2, 0, arry[m_cameraTarget].m_pos.y - 480 / 2);
        }
    }

    /// <summary>
    /// Pushes m_offset to the scene camera. While a unit is followed, the offset scrolls only when
    /// the unit leaves the middle band of the screen, from 160 to 320 pixels down.
    /// </summary>
    public void updateCameraTarget()
    {
        if (m_cameraTarget == -1)
        {
            IResSceneManager.setCameraOffset(0, m_offset, -100);
            return;
        }
        // May switch to another unit or clear the target if the followed one was lost.
        nextCameraTarget();
        if (m_cameraTarget == -1)
        {
            IResSceneManager.setCameraOffset(0, m_offset, -100);
            return;
        }
        List<BattleUnit> arry = getArrys(m_cameraArmy);
        // An index past the end of the side list drops the follow and leaves the camera where it
        // is.
        if (m_cameraTarget >= arry.Count)
        {
            IResSceneManager.setCameraOffset(0, m_offset, -100);
            m_cameraTarget = -1;
            return;
        }
        try
        {
            // Unit's y on screen. Below 160 the view moves up by the excess, and above 320 it
            // moves down by the excess. Example: y 300 at offset 200 is on screen at 100, so the
            // offset becomes 140.
            float disY = arry[m_cameraTarget].m_pos.y - m_offset;
            if (disY < MAP_HEIGHT_SIZE / 2 / 3)
            {
                m_offset = Common.CLAMP(MAP_HEIGHT_SIZE / 2, 0, m_offset + (disY - MAP_HEIGHT_SIZE / 2 / 3));
            }
            else if (disY > 480.0f - MAP_HEIGHT_SIZE / 2 / 3)
            {
                // Example: y 900 at offset 480 is on screen at 420, so the offset would become
                // 580, which is held at 480.
                m_offset = Common.CLAMP(MAP_HEIGHT_SIZE / 2, 0, m_offset + (disY - (480 - (MAP_HEIGHT_SIZE / 2 / 3))));
            }
            IResSceneManager.setCameraOffset(0, m_offset, -100);
        }
        catch (System.Exception e)
        {
            // Failures are printed and the camera keeps its previous offset.
            PsUtility.PrintStackTrace(e);
        }
    }

    public int getCameraIndex()
    {
        return m_cameraTarget;
    }


    //時間をカウントするタイプか
    public bool isTimeCount()
    {
        if (m_enemyFlag.Count > 0)
        {
            return true;
        }
        return false;
    }

    public void timeEnemyFlag_Pop(int id)
    {
        // Removes every copy of the id, so duplicates pushed earlier all go at once.
        m_enemyFlag.RemoveAll(delegate(int i) { return (i == id); });
    }

    public void timeEnemyFlag_Push(string id)
    {
        // int.Parse throws on a string that is not a whole number.
        m_enemyFlag.Add(int.Parse(id));
    }

    public bool timeEnemyFlag_Check(int id)
    {
        return m_enemyFlag.Contains(id);
    }

    /// <summary>
    /// Touch handler variant. Touch-down picks any unit, even one at 0 HP, and touching empty
    /// ground only stops camera following without scrolling. A release on the touched unit itself
    /// gives no camera focus. Empty-ground moves are refused beyond map y 890, and enemy touches
    /// give no order.
    /// </summary>
    public void keyInput_Type2(IResInput input)
    {
        switch (input.getState(0))
        {
            //未押下状態----------
            case IResInput.InputTouchState.INPUT_STATE_NO_TOUCH:
                m_touchType = TOUCH_NONE;
                m_selectObject.m_hide = true;
                m_selectObject2.m_hide = true;
                break;
            //押下ダウン----------
            case IResInput.InputTouchState.INPUT_STATE_TOUCH:
                if (m_touchType == TOUCH_NONE)
                {
                    //ユニットタッチチェック
                    for (byte i = 0; i < ARMY_MAX; i++)
                    {
                        List<BattleUnit> arry = getArrys((i == 0) ? ARMY_TYPE_PLAYER : ARMY_TYPE_ENEMY);
                        for (int j = 0; j < arry.Count; j++)
                        {
                            // No HP or state filter here, unlike keyInput.
                            if (Geometry2D.isHitEllipse_Point(arry[j].m_pos, arry[j].getSize(), 1.0f, 0.8f, input.getTouchPos().x, input.getTouchPos().y + m_offset))
                            {
                                m_touchUnitArmy = (i == 0) ? ARMY_TYPE_PLAYER : ARMY_TYPE_ENEMY;
                                m_touchUnitIndex = j;
                                m_touchType = TOUCH_DOWN;
                                m_selectObject2.init();
                                return;
                            }
                        }
                    }
                    m_cameraTarget = -1;
                }
                break;
            //ドラッグ----------
            case IResInput.InputTouchState.INPUT_STATE_MOVE:
                // Drag branch previews the hovered unit just like keyInput, but does not cancel
                // the drag when the touched unit dies.
                if (m_touchUnitArmy == ARMY_TYPE_PLAYER)
                {
                    BattleUnit es = isTouchUnit(input, m_playerUnits[m_touchUnitIndex]);
                    m_selectObject2.update(m_playerUnits[m_touchUnitIndex].m_pos.x, m_playerUnits[m_touchUnitIndex].m_pos.y);
                    m_selectObject2.m_hide = false;
                    m_selectObject2.base_scale = m_playerUnits[m_touchUnitIndex].getSize();
                    //敵選択値が変わったら初期化
                    if (m_selectTemp != es)
                    {
                        m_selectObject.init();
                    }
                    m_selectTemp = es;
                    if (es != null)
                    {
                        m_selectObject.update(es.m_pos.x, es.m_pos.y);
                        m_selectObject.m_hide = false;
                        m_selectObject.base_scale = es.getSize();
                    }
                    else
                    {
                        m_selectObject.init();
                        m_selectObject.m_hide = true;
                    }
                }
                break;
            //押上状態----------
            case IResInput.InputTouchState.INPUT_STATE_UP:
                m_selectObject.m_hide = true;
                m_selectObject2.m_hide = true;
                //ユニットタッチ時
                if (m_touchType == TOUCH_DOWN)
                {
                    //自軍の場合
                    if (m_touchUnitArmy == ARMY_TYPE_PLAYER)
                    {
                        // Only the runaway test blocks orders here. State 6 does not.
                        if (m_playerUnits[m_touchUnitIndex].isRunaway())
                        {
                            m_touchType = TOUCH_NONE;
                            break;
                        }
                        //攻撃移動
                        for (int j = 0; j < m_enemyUnits.Count; j++)
                        {
                            // Exactly 0 HP, or state 4, excludes an enemy here.
                            if ((m_enemyUnits[j].m_nowHP == 0) || (m_enemyUnits[j].m_state == 4))
                            {
                                continue;
                            }
                            if (Geometry2D.isHitEllipse_Point(m_enemyUnits[j].m_pos, m_enemyUnits[j].getSize(), 1.0f, 0.8f, input.getTouchPos().x, input.getTouchPos().y + m_offset))
                            {
                                m_playerUnits[m_touchUnitIndex].m_state = 2;
                                m_playerUnits[m_touchUnitIndex].m_target = m_enemyUnits[j];
                                m_playerUnits[m_touchUnitIndex].m_priorty = true;
                                m_playerUnits[m_touchUnitIndex].m_support = null;
                                m_playerUnits[m_touchUnitIndex].m_returnShip = null;
                                m_touchType = TOUCH_NONE;
                                return;
                            }
                        }

                        //味方の場合
                        for (int i = 0; i < m_playerUnits.Count; i++)
                        {
                            // Allies at exactly 0 HP or in state 4 are skipped.
                            if (m_playerUnits[i].m_nowHP == 0 || (m_playerUnits[i].m_state == 4))
                            {
                                continue;
                            }
                            if (Geometry2D.isHitEllipse_Point(m_playerUnits[i].m_pos, m_playerUnits[i].getSize(), 1.0f, 0.8f, input.getTouchPos().x, input.getTouchPos().y + m_offset))
                            {
                                if (i == m_touchUnitIndex)
                                {
                                    m_touchType = TOUCH_NONE;
                                }
                                //対象が母艦なら帰投
                                else if (m_playerUnits[i].isShip() && !m_playerUnits[m_touchUnitIndex].isShip())
                                {
                                    // Return to ship is allowed only while no player unit already
                                    // has a ship to return to. The ship's repair capacity is not
                                    // consulted.
                                    if (m_playerUnits.TrueForAll(delegate(BattleUnit v) { return v.m_returnShip == null; }))
                                    {
                                        m_playerUnits[m_touchUnitIndex].m_state = 1;
                                        m_playerUnits[m_touchUnitIndex].m_support = null;
                                        m_playerUnits[m_touchUnitIndex].m_target = null;
                                        m_playerUnits[m_touchUnitIndex].m_returnShip = m_playerUnits[i];
                                        m_playerUnits[m_touchUnitIndex].m_priorty = true;
                                    }
                                    m_touchType = TOUCH_NONE;
                                }
                                else if (checkSupport(m_playerUnits[m_touchUnitIndex]) == 0)
                                {
                                    m_playerUnits[m_touchUnitIndex].m_state = 2;
                                    m_playerUnits[m_touchUnitIndex].m_support = m_playerUnits[i];
                                    m_playerUnits[m_touchUnitIndex].m_target = null;
                                    m_playerUnits[m_touchUnitIndex].m_returnShip = null;
                                    m_playerUnits[m_touchUnitIndex].m_priorty = true;
                                    m_touchType = TOUCH_NONE;
                                }
                                return;
                            }
                        }
                        //空移動
                        float size = m_playerUnits[m_touchUnitIndex].getSize();
                        // A release below map y 890 gives no move order.
                        if (input.getTouchPos().y + m_offset > 890)
                        {
                            m_touchType = TOUCH_NONE;
                            return;
                        }
                        // y is clamped against the full 960 map height rather than 890, though the
                        // check above has already limited it.
                        m_playerUnits[m_touchUnitIndex].m_temp.copy(
                            Common.CLAMP(MAP_WIDTH_SIZE - size, size, input.getTouchPos().x),
                            Common.CLAMP(MAP_HEIGHT_SIZE - (size * 0.8f), size * 0.8f, input.getTouchPos().y + m_offset));
                        m_playerUnits[m_touchUnitIndex].m_state = 1;
                        m_playerUnits[m_touchUnitIndex].m_target = null;
                        m_playerUnits[m_touchUnitIndex].m_priorty = true;
                        m_playerUnits[m_touchUnitIndex].m_returnShip = null;
                        m_playerUnits[m_touchUnitIndex].m_support = null;
                        m_touchType = TOUCH_NONE;
                    }
                }
                else
                {
                    m_touchType = TOUCH_NONE;
                }
                m_touchType = TOUCH_NONE;
                break;
        }
    }

    /// <summary>
    /// Scroll-only handler. A touch on a unit just records it and blocks scrolling until release,
    /// and no orders or markers are produced. Dragging from empty ground scrolls the view the same
    /// way keyInput does, without the long-press test.
    /// </summary>
    public void keyInput_Type3(IResInput input)
    {
        switch (input.getState(0))
        {
            //未押下状態----------
            case IResInput.InputTouchState.INPUT_STATE_NO_TOUCH:
                m_touchType = TOUCH_NONE;
                break;
            //押下ダウン----------
            case IResInput.InputTouchState.INPUT_STATE_TOUCH:
                if (m_touchType == TOUCH_NONE)
                {
                    //ユニットタッチチェック
                    for (byte i = 0; i < ARMY_MAX; i++)
                    {
                        List<BattleUnit> arry = getArrys((i == 0) ? ARMY_TYPE_PLAYER : ARMY_TYPE_ENEMY);
                        for (int j = 0; j < arry.Count; j++)
                        {
                            if (Geometry2D.isHitEllipse_Point(arry[j].m_pos, arry[j].getSize(), 1.0f, 0.8f, input.getTouchPos().x, input.getTouchPos().y + m_offset))
                            {
                                m_touchUnitArmy = (i == 0) ? ARMY_TYPE_PLAYER : ARMY_TYPE_ENEMY;
                                m_touchUnitIndex = j;
                                m_touchType = TOUCH_DOWN;
                                return;
                            }
                        }
                    }
                    m_cameraTarget = -1;
                    m_mapTouchBefor.copy(input.getTouchPos().x, input.getTouchPos().y);
                    m_touchType = MAP_OFFSET_DOWN;
                    m_scrollPoint = 0.0f;
                }
                break;
            //ドラッグ----------
            case IResInput.InputTouchState.INPUT_STATE_MOVE:
                // Same drag arithmetic as keyInput: bounds 0..480, map follows the finger.
                if (m_touchType == MAP_OFFSET_DOWN)
                {
                    m_scrollPoint = Common.MIN(30.0f, m_scrollPoint + (input.getTouchPos().y - m_mapTouchBefor.y));
                    m_cameraTarget = -1;
                    m_offset = Common.CLAMP(MAP_HEIGHT_SIZE / 2, 0, m_offset - (input.getTouchPos().y - m_mapTouchBefor.y));
                    m_mapTouchBefor.y = input.getTouchPos().y;
                }
                break;
            //押上状態----------
            case IResInput.InputTouchState.INPUT_STATE_UP:
                m_touchType = TOUCH_NONE;
                break;
        }
    }


    /// <summary>
    /// Handler like keyInput, with these differences. Dragging scrolls without a long-press check,
    /// and the drag is not cancelled when the touched unit dies. Return to ship needs no unit to be
    /// already returning, and empty-ground moves are refused beyond map y 880.
    /// </summary>
    public void keyInputt_Type4(IResInput input)
    {
        switch (input.getState(0))
        {
            //未押下状態----------
            case IResInput.InputTouchState.INPUT_STATE_NO_TOUCH:
                m_touchType = TOUCH_NONE;
                m_selectObject.m_hide = true;
                m_selectObject2.m_hide = true;
                break;
            //押下ダウン----------
            case IResInput.InputTouchState.INPUT_STATE_TOUCH:
                if (m_touchType == TOUCH_NONE)
                {
                    //ユニットタッチチェック
                    for (byte i = 0; i < ARMY_MAX; i++)
                    {
                        List<BattleUnit> arry = getArrys((i == 0) ? ARMY_TYPE_PLAYER : ARMY_TYPE_ENEMY);
                        for (int j = 0; j < arry.Count; j++)
                        {
                            if ((arry[j].m_nowHP == 0) || (arry[j].m_state == 6))
                            {
                                continue;
                            }
                            if (Geometry2D.isHitEllipse_Point(arry[j].m_pos, arry[j].getSize(), 1.0f, 0.8f, input.getTouchPos().x, input.getTouchPos().y + m_offset))
                            {
                                m_touchUnitArmy = (i == 0) ? ARMY_TYPE_PLAYER : ARMY_TYPE_ENEMY;
                                m_touchUnitIndex = j;
                                m_touchType = TOUCH_DOWN;
                                m_selectObject2.init();
                                return;
                            }
                        }
                    }
                    m_cameraTarget = -1;
                    m_mapTouchBefor.copy(input.getTouchPos().x, input.getTouchPos().y);
                    m_touchType = MAP_OFFSET_DOWN;
                    m_scrollPoint = 0.0f;
                    m_stopCount = 60;
                    m_firstTouch.copy(m_mapTouchBefor);
                }
                break;
            //ドラッグ----------
            case IResInput.InputTouchState.INPUT_STATE_MOVE:
                if (m_touchType == MAP_OFFSET_DOWN)
                {
                    m_scrollPoint = Common.MIN(30.0f, m_scrollPoint + (input.getTouchPos().y - m_mapTouchBefor.y));
                    m_cameraTarget = -1;
                    m_offset = Common.CLAMP(MAP_HEIGHT_SIZE / 2, 0, m_offset - (input.getTouchPos().y - m_mapTouchBefor.y));
                    m_mapTouchBefor.y = input.getTouchPos().y;
                }
                else if (m_touchUnitArmy == ARMY_TYPE_PLAYER)
                {
                    // Preview of the unit under the finger while a player unit is dragged, with
                    // the same marker handling as keyInput.
                    BattleUnit es = isTouchUnit(input, m_playerUnits[m_touchUnitIndex]);
                    m_selectObject2.update(m_playerUnits[m_touchUnitIndex].m_pos.x, m_playerUnits[m_touchUnitIndex].m_pos.y);
                    m_selectObject2.m_hide = false;
                    m_selectObject2.base_scale = m_playerUnits[m_touchUnitIndex].getSize();

                    //敵選択値が変わったら初期化
                    if (m_selectTemp != es)
                    {
                        m_selectObject.init();
                    }
                    m_selectTemp = es;
                    if (es != null)
                    {
                        m_selectObject.update(es.m_pos.x, es.m_pos.y);
                        m_selectObject.m_hide = false;
                        m_selectObject.base_scale = es.getSize();
                    }
                    else
                    {
                        m_selectObject.init();
                        m_selectObject.m_hide = true;
                    }
                }
                break;
            //押上状態----------
            case IResInput.InputTouchState.INPUT_STATE_UP:
                m_selectObject.m_hide = true;
                m_selectObject2.m_hide = true;
                //ユニットタッチ時
                if (m_touchType == TOUCH_DOWN)
                {
                    //自軍の場合
                    if (m_touchUnitArmy == ARMY_TYPE_PLAYER)
                    {
                        // Only the runaway test blocks orders here.
                        if (m_playerUnits[m_touchUnitIndex].isRunaway())
                        {
                            m_touchType = TOUCH_NONE;
                            break;
                        }
                        //攻撃移動
                        for (int j = 0; j < m_enemyUnits.Count; j++)
                        {
                            if ((m_enemyUnits[j].m_nowHP == 0) || (m_enemyUnits[j].m_state == 4))
                            {
                                continue;
                            }
                            if (Geometry2D.isHitEllipse_Point(m_enemyUnits[j].m_pos, m_enemyUnits[j].getSize(), 1.0f, 0.8f, input.getTouchPos().x, input.getTouchPos().y + m_offset))
                            {
                                m_playerUnits[m_touchUnitIndex].m_state = 2;
                                m_playerUnits[m_touchUnitIndex].m_target = m_enemyUnits[j];
                                m_playerUnits[m_touchUnitIndex].m_priorty = true;
                                m_playerUnits[m_touchUnitIndex].m_support = null;
                                m_playerUnits[m_touchUnitIndex].m_returnShip = null;
                                m_touchType = TOUCH_NONE;
                                return;
                            }
                        }

                        //味方の場合
                        for (int i = 0; i < m_playerUnits.Count; i++)
                        {
                            if ((m_playerUnits[i].m_nowHP == 0) || (m_playerUnits[i].m_state == 6))
                            {
                                continue;
                            }
                            if (Geometry2D.isHitEllipse_Point(m_playerUnits[i].m_pos, m_playerUnits[i].getSize(), 1.0f, 0.8f, input.getTouchPos().x, input.getTouchPos().y + m_offset))
                            {
                                //自ユニットならキャラクター表示
                                if (i == m_touchUnitIndex)
                                {
                                    setCameraTarget(m_playerUnits[m_touchUnitIndex]);
                                    m_touchType = TOUCH_NONE;
                                }
                                //対象が母艦なら帰投
                                else if (m_playerUnits[i].isShip() && !m_playerUnits[m_touchUnitIndex].isShip())
                                {
                                    // Same return-to-ship rule as keyInput_Type2: refused while
                                    // any player unit already has m_returnShip.
                                    if (m_playerUnits.TrueForAll(delegate(BattleUnit v) { return v.m_returnShip == null; }))
                                    {
                                        m_playerUnits[m_touchUnitIndex].m_state = 1;
                                        m_playerUnits[m_touchUnitIndex].m_support = null;
                                        m_playerUnits[m_touchUnitIndex].m_target = null;
                                        m_playerUnits[m_touchUnitIndex].m_returnShip = m_playerUnits[i];
                                        m_playerUnits[m_touchUnitIndex].m_priorty = true;
                                    }
                                    m_touchType = TOUCH_NONE;
                                }
                                else if (checkSupport(m_playerUnits[m_touchUnitIndex]) == 0)
                                {
                                    m_playerUnits[m_touchUnitIndex].m_state = 2;
                                    m_playerUnits[m_touchUnitIndex].m_support = m_playerUnits[i];
                                    m_playerUnits[m_touchUnitIndex].m_target = null;
                                    m_playerUnits[m_touchUnitIndex].m_returnShip = null;
                                    m_playerUnits[m_touchUnitIndex].m_priorty = true;
                                    m_touchType = TOUCH_NONE;
                                }
                                return;
                            }
                        }
                        //空移動
                        float size = m_playerUnits[m_touchUnitIndex].getSize();
                        // Releases below map y 880 are ignored. Otherwise the point is clamped to
                        // the map as in keyInput_Type2.
                        if (input.getTouchPos().y + m_offset > 880)
                        {
                            m_touchType = TOUCH_NONE;
                            return;
                        }
                        m_playerUnits[m_touchUnitIndex].m_temp.copy(
                            Common.CLAMP(MAP_WIDTH_SIZE - size, size, input.getTouchPos().x),
                            Common.CLAMP(MAP_HEIGHT_SIZE - (size * 0.8f), size * 0.8f, input.getTouchPos().y + m_offset));
                        m_playerUnits[m_touchUnitIndex].m_state = 1;
                        m_playerUnits[m_touchUnitIndex].m_target = null;
                        m_playerUnits[m_touchUnitIndex].m_priorty = true;
                        m_playerUnits[m_touchUnitIndex].m_returnShip = null;
                        m_playerUnits[m_touchUnitIndex].m_support = null;
                        m_touchType = TOUCH_NONE;
                    }
                    //敵味方のキャラクター表示
                    else
                    {
                        BattleUnit unit = getArrys(m_touchUnitArmy)[m_touchUnitIndex];
                        if (Geometry2D.isHitEllipse_Point(unit.m_pos, unit.getSize(), 1.0f, 0.8f, input.getTouchPos().x, input.getTouchPos().y + m_offset))
                        {
                            setCameraTarget(unit);
                            m_touchType = TOUCH_NONE;
                        }
                    }
                }
                else
                {
                    m_touchType = TOUCH_NONE;
                }
                m_touchType = TOUCH_NONE;
                break;
        }
    }

    /// <summary>
    /// 継続時のユニット処理
    /// </summary>
    public void continueFunc()
    {
        // Resets every player unit's state and puts back into m_allUnit and m_sortUnit any player
        // unit not already there, such as those removed by update() after reaching state 4.
        // FindIndex keeps each unit from being listed twice.
        m_playerUnits.ForEach(delegate(BattleUnit unit)
        {
            unit.resetUnitState();
            if (m_allUnit.FindIndex(u => (unit == u)) < 0)
            {
                m_allUnit.Add(unit);
            }
            if (m_sortUnit.FindIndex(u => (unit == u)) < 0)
            {
                m_sortUnit.Add(unit);
            }
        }
        );
        // Enemies are reset but not re-added, so any enemy already dropped from m_allUnit stays
        // out of updates.
        m_enemyUnits.ForEach(delegate(BattleUnit v) { v.resetUnitState(); });
    }

    /// <summary>
    /// Re-evaluates sub-skill conditions for every machine on both sides, from the side lists, so
    /// units dropped from m_allUnit are included.
    /// </summary>
    public void subSkillCheck()
    {
        m_playerUnits.ForEach(delegate(BattleUnit v) { v.m_machine.updateSubSkillCheck(); });
        m_enemyUnits.ForEach(delegate(BattleUnit v) { v.m_machine.updateSubSkillCheck(); });
    }

    /// <summary>
    /// Comparison for m_sortUnit. Raid bosses go after all other units, and among units of the same
    /// kind the smaller y comes first. Later entries are drawn later and so appear on top.
    /// List.Sort is not stable, so units with equal y may swap order between frames.
    /// </summary>
    private static int sortUnit(BattleUnit x, BattleUnit y)
    {
        //レイドボスは優先して一番上
        BattleUnit unit1 = x;
        BattleUnit unit2 = y;
        // Returning 1 places x after y, which puts a raid boss behind every normal unit in the
        // list.
        if (unit1.isRaidBoss() && !unit2.isRaidBoss())
        {
            return 1;
        }
        else if (!unit1.isRaidBoss() && unit2.isRaidBoss())
        {
            return -1;
        }
        //yがあとの場合
        else if (unit1.m_pos.y < unit2.m_pos.y)
        {
            // Smaller y, higher on the map, sorts earlier and is drawn first.
            return -1;
        }
        //xがあとの場合
        else if (unit1.m_pos.y > unit2.m_pos.y)
        {
            return 1;
        }
        // Equal y and the same raid-boss status count as equal.
        return 0;
    }
}
