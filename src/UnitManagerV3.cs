/*
 * Manages the battle units on a 3000 by 2000 map. It builds units from parameter records,
 * registers each one in its army list and in the shared all-unit and sort lists, turns touch input
 * into unit orders or map panning, moves units while pushing overlapping ellipses apart, and draws
 * the units and a minimap. Touch handling is a small state machine: a press records in m_touchType
 * either a unit (army plus index) or a map drag, and the release acts on what was recorded. The
 * camera is driven through m_offset_x/m_offset_y and m_cameraArmy/m_cameraTarget; the target
 * setters write these, and updateCameraTargetForV3 eases the scene camera toward them a step per
 * call. Nearly every loop casts units to BattleUnitV3, so the lists must hold only that type.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using static PrilaLio.GameConnectProt;
using IRes;
using IRes.Math;
using PsLinq;
using ZenleVo;
using Vector3 = UnityEngine.Vector3;

public class UnitManagerV3 : UnitManager {

	/// <summary>
	/// Map extent in world units for this mode. Scroll limits subtract the base class's
	/// UnitManager.MAP_WIDTH_SIZE from this width to get the largest horizontal offset.
	/// </summary>
	public readonly float MAP_WIDTH_SIZE = 3000;
	public readonly float MAP_HEIGHT_SIZE = 2000;

	/// <summary>
	/// Values for m_touchType: TOUCH_DOWN means the press landed on a unit, MAP_OFFSET_DOWN means
	/// it landed on empty map and drags the view, and TOUCH_NONE means no gesture is in progress.
	/// </summary>
	private const byte		TOUCH_NONE = 0;
	private const byte		TOUCH_DOWN = 1;
	private const byte		TOUCH_UP = 2;
	private const byte		MAP_OFFSET_DOWN = 3;

	private int m_unitNum = 0;

	private byte			m_touchType = 0;
	/// <summary>
	/// Army of the pressed unit: -1 for none, 0 for player, 1 for enemy. m_touchUnitIndex is that
	/// unit's index in the army's list.
	/// </summary>
	private short			m_touchUnitArmy = -1;
	private int				m_touchUnitIndex = 0;
	/// <summary>
	/// Last touch position in screen coordinates, without the camera offset added. Each drag step
	/// measures its delta from here.
	/// </summary>
	IRes.Math.Vector2		m_mapTouchBefor = new IRes.Math.Vector2( 0, 0 );
	/// <summary>
	/// Scroll offsets that the camera eases toward. Dragging, target selection and the follow dead
	/// zone all write them.
	/// </summary>
	public float			m_offset_x = 0;
	public float			m_offset_y = 480;
	/// <summary>
	/// Screen position where the current map drag began.
	/// </summary>
	IRes.Math.Vector2		m_firstTouch = new IRes.Math.Vector2( 0, 0 );
	private int				m_stopCount = 0;

	/// <summary>
	/// Unit last highlighted as the drop target while dragging. When it changes, m_selectObject is
	/// re-initialised so its animation restarts.
	/// </summary>
	private BattleUnit		m_selectTemp = null;

	public int MultiTest;

	public bool m_IsCameraMove = false;

	/// <summary>
	/// Camera position with BattleSceneV3.aspect_offset removed. It is read back from the scene,
	/// stepped toward the offsets, and written back on each update.
	/// </summary>
	Vector3 moveCamPos = new Vector3(0,0,0);

	/// <summary>
	/// Cached index of the ace in m_allUnit. -1 means it must be searched again;
	/// GetAceUnitAllArrayIndexforV3 revalidates it on every call.
	/// </summary>
	int AceIndex = -1;
	public UnitManagerV3() : base()
	{
		
	}

	public static readonly float _MAP_WIDTH_SIZE = 3000;
	public static readonly float _MAP_HEIGHT_SIZE = 2000;

	/// <summary>
	/// Creates a BattleUnitV3 for army arrmyID at world position (x, y) and registers it. NPC army
	/// requests and armies without a list are ignored.
	/// </summary>
	public void addUnit( MachineParameter_V3 param, int id, byte arrmyID, float x, float y, bool hit, byte way, byte ai, int wait_time, int follow, byte container) {
		if( arrmyID == BattleUnit.ARMY_NPC )
		{
			return;
		}
		List<BattleUnit> arry = getArrys( arrmyID );
		if( arry == null ){ return; }
		// The index is the list's count before adding, so it equals the unit's position in its
		// army list. The byte cast limits it to 0–255.
		byte u_id = (byte)arry.Count;

		BattleUnitV3 add = new BattleUnitV3( this, param, hit, id );
		add.m_pos = new IRes.Math.Vector2( x, y );
		add.m_temp.copy( add.m_pos );
		add.m_army = arrmyID;
		add.m_buffIcon = OpIconObject.createBuffIconObject( add.m_army );

		if( arrmyID == BattleUnit.ARMY_PLAYER )
		{
			if (add.m_weapon != null)
			{
				byte wp_type = ((WeaponInterfaceV3)add.m_weapon).getParam().param.type;
				// Players whose weapon is a blaster charge or a sail lock-on launcher get the
				// flag. The OR assignment only ever sets it and never clears it.
				add.m_fAnimType |= (wp_type == GameParameter.WEAPON.SP.BLASTERCHARGE || wp_type == GameParameter.WEAPON.SP.SAILLOCKONLAUNCHERV3);
			}
		}

		//way
		short w = 0;
		// Maps the input direction code to the unit's way index: 0→3, 3→1, 6→0, 9→2. Any other
		// code keeps w at 0.
		switch( way ){
		case 0: w = 3; break;
		case 3: w = 1; break;
		case 6: w = 0; break;
		case 9: w = 2; break;
		}
		add.m_way = (byte)w;

		add.loadAnim();

		add.m_icon_obj = m_iconObj;

		//DIE表示
		add.m_breakObj = new SpriteAnimeObject();
		string breakPath = GameResourcesRoot.EFFECT_PATH + "attack/" + ((MachineParameter_V3)add.m_machine).m_unit.getCrashEffect() + "_a.bytes";
		// Falls back to a fixed crash effect when the unit's own effect file is not in the
		// archive, so every unit has a break animation loaded.
		if (FileLoader.isFileInArchive(breakPath) == false)
		{
			breakPath = GameResourcesRoot.EFFECT_PATH + "attack/3002_a.bytes";
		}
		add.m_breakObj.LoadFromFile(breakPath);
		add.m_breakObj.ChangeSeq(0);

		add.draw_obj = add.move_obj;
		add.m_index = u_id;
		// Only the last two decimal digits of the id are kept, for example 1234 becomes 34.
		add.m_id = (short)(id%100);
		add.m_aiNumber = ai;
		add.m_waitTime = (short)wait_time;
		add.m_supportIndex = follow;
		add.m_dropContainer = container;

		arry.Add( add );
		m_allUnit.Add( add );
		m_sortUnit.Add( add );
		// The spawn position is recorded before addSeting, but addSeting skips the new unit
		// itself, so this remains its final spawn point.
		add.m_ferstpos.copy( add.m_pos );
		add.setupActiveAbility();
		
		m_unitNum++;
		// Must run after the unit is in m_allUnit so the other units get pushed out of overlap
		// with it.
		addSeting( add );
		if( add.m_aiNumber == BattleUnit.AINUM_RAIDBOSS )
		{
			BattleScene.addExRaidBoss( add );
		}
	}

	/// <summary>
	/// Builds a machine from a stage record and adds it. Unit and character levels are raised by
	/// addlevel.
	/// </summary>
	public void addUnit(battle_base_param p, byte army, byte stage_type, short addlevel, bool stateRaidBoss = false)
	{
		GameParameter.UNIT_TYPE unitType;
		long unit_id = p.unit_id;
		short unit_level	= (short) ( p.unit_level		+ addlevel );
		// Unit ids below PLAYER_UNIT_ID_BASE are treated as user-owned.
		bool userObj		= p.unit_id < GlobalDatas.PLAYER_UNIT_ID_BASE;
		long chara_id		= p.character_id;
		short chara_level	= (short) ( p.character_level	+ addlevel );
		byte unit_life		= 0;
		byte un_r_hit		= 0;
		byte chara_r_hit	= 0;
		int	 option_ai		= p.option_part_id;
		// A raid boss type is used only when the record's flag is set and the stage type is not
		// EVENT_NONE.
		unitType = ( p.raid_boss_flag != 0 && stage_type != GameParameter.EVENT_NONE ? GameParameter.UNIT_TYPE.RAIDBOSS : GameParameter.UNIT_TYPE.NORMAL );

		MachineParameter_V3 machine = MachineParameter_V3.createObjectNormal( unit_id, unit_level, userObj, chara_id, chara_level,
	                                                                 unit_life, un_r_hit, chara_r_hit, option_ai, unitType, BattleUnit.ARMY_PLAYER, 0 );
		if( stateRaidBoss ){
			machine.m_unit.setRaidbossState( stateRaidBoss );
		}
		
		if( machine.m_unit.getID() == 0 )
		{
			return;
		}
		
		// Grid positions are scaled by 30, so pos_x 10 becomes world x 300. A null pos_id becomes
		// 0 and a null friendly position becomes -1. int.Parse throws on any other non-numeric
		// text.
		addUnit( machine, p.pos_id == null ? 0 : int.Parse( p.pos_id ), army, p.pos_x*30, p.pos_y*30, ( p.aggress >= GlobalDatas.BATTLE_BASE_PARAM_AGGRESS_POSITIVE ),
		         p.way, p.enemy_follow_target, p.enemy_wait_time,
		         p.friendly_appli_pos_id == null ? -1: int.Parse( p.friendly_appli_pos_id ),
		         p.container_appearance_rate);
	}

	/// <summary>
	/// Same record-to-position conversion as above, for a machine built elsewhere. Null arguments
	/// or a unit ID of 0 add nothing.
	/// </summary>
	public void addUnit( MachineParameter_V3 ma, battle_base_param p, byte army ){
		if( ma == null || p == null )
		{
			return;
		}
		if( ma.m_unit.getID() == 0 )
		{
			return;
		}

		addUnit( ma	, p.pos_id == null ? 0 : int.Parse( p.pos_id ), army, p.pos_x*30, p.pos_y*30, ( p.aggress >= GlobalDatas.BATTLE_BASE_PARAM_AGGRESS_POSITIVE ),
		         p.way, p.enemy_follow_target, p.enemy_wait_time,
		         p.friendly_appli_pos_id == null ? -1: int.Parse( p.friendly_appli_pos_id ),
		         p.container_appearance_rate);
	}

	#region touch
	/// <summary>
	/// Returns the first live, non-WAIT unit in m_allUnit whose ellipse (x radius = size, y radius
	/// = size × 0.8) contains the touch, skipping es. The touch is turned into world coordinates by
	/// adding the camera offset.
	/// </summary>
	public BattleUnit isTouchUnitForV3( IResInput input, BattleUnit es )
	{
		UnityEngine.Vector2 pos = input.getTouchPos();
		pos.x += IResSceneManager.getCameraOffset().x;
		pos.y += IResSceneManager.getCameraOffset().y;
		
		for( int i=0; i<m_allUnit.Count; i++ )
		{
			if( m_allUnit[i].m_nowHP == 0 || m_allUnit[i].m_state == BattleUnit.WAIT ){ continue; }
            if( Geometry2D.isHitEllipse_Point( m_allUnit[i].m_pos, ((BattleUnitV3)m_allUnit[i]).getSize(), 1.0f, 0.8f, pos.x, pos.y ) )
			{
				if( es == m_allUnit[i] ){
					continue;
				}
				return m_allUnit[i];
			}
		}
		return null;
	}
	
	/// <summary>
	/// Runs once per input state. With touch false, a new press cancels the gesture instead of
	/// starting one.
	/// </summary>
	public void keyInputForV3( IResInput input, bool touch )
	{
		switch( input.getState( 0 )  )
		{
		case IResInput.InputTouchState.INPUT_STATE_NO_TOUCH:
			m_touchType = TOUCH_NONE;
			m_selectObject.m_hide = true;
			m_selectObject2.m_hide = true;
			break;
			
		case IResInput.InputTouchState.INPUT_STATE_TOUCH:
			if( !touch )
			{
				m_touchType = TOUCH_NONE;
				m_touchUnitArmy = -1;
				return;
			}

			// A new gesture starts only when none is active and the virtual stick is not being
			// touched, so steering and selecting cannot both begin.
			if( this.m_touchType == TOUCH_NONE && BattleSceneV3._battleSceneV3Main.battleUI.StickUI.IsTouch == false )
			{
				UnityEngine.Vector2 pos = input.getTouchPos();
				pos.x += IResSceneManager.getCameraOffset().x;
				pos.y += IResSceneManager.getCameraOffset().y;
				
				// Army 0 is scanned first and then army 1; any later j also maps to army 1. The
				// first hit wins.
				for( byte j=0; j<BattleUnit.ARMY_NPC; j++ )
				{
					List<BattleUnit> p = getArrys( j == 0 ? (byte)0 : (byte)1 );
					
					for( int i=0; i<p.Count; i++ )
					{
						BattleUnitV3 u = (BattleUnitV3)p[i];
						if( u.m_nowHP == 0 || u.m_state == BattleUnit.WAIT ){ continue; }

                        // The ace under manual operation cannot be grabbed, and units in UP state
                        // are excluded below.
                        if (u.m_IsAceUnit && u.IsManualOperation)
                        { continue; }

                        if (Geometry2D.isHitEllipse_Point(u.m_pos, u.getSize(), 1.0f, 0.8f, pos.x, pos.y) && u.m_state != BattleUnit.UP)
						{
							m_touchUnitArmy = (j == 0 ? (short)0 : (short)1);
							m_touchUnitIndex = i;
							m_touchType = TOUCH_DOWN;
							m_selectObject2.init();
							
							return;
						}
					}
				}
				
				// A press on empty map starts a drag and drops camera following, so
				// updateCameraTargetForV3 uses the raw offsets.
				m_cameraTarget = -1;
				m_mapTouchBefor.copy( input.getTouchPos().x, input.getTouchPos().y );
				m_touchType = MAP_OFFSET_DOWN;
				
				m_stopCount = 60;
				m_firstTouch.copy( this.m_mapTouchBefor );
			}
			break;
			
		case IResInput.InputTouchState.INPUT_STATE_MOVE:
			if( m_touchType == MAP_OFFSET_DOWN && BattleSceneV3._battleSceneV3Main.battleUI.StickUI.IsTouch == false )
			{
				m_cameraTarget = -1;
				UnityEngine.Vector2 p = input.getTouchPos();
				
				// The view moves opposite to the finger. If the finger moves 50 to the right,
				// m_offset_x drops by 50. CLAMP takes (max, min, value), so x stays in [0,
				// MAP_WIDTH_SIZE − UnitManager.MAP_WIDTH_SIZE] and y stays in [0, 1520].
				m_offset_x = Common.CLAMP( MAP_WIDTH_SIZE - UnitManager.MAP_WIDTH_SIZE, 0, m_offset_x - (p.x-m_mapTouchBefor.x) );
				m_offset_y = Common.CLAMP( MAP_HEIGHT_SIZE - 480, 0, m_offset_y - (p.y-m_mapTouchBefor.y) );
			
				m_mapTouchBefor.x = p.x;
				m_mapTouchBefor.y = p.y;
			}
			else if( m_touchUnitArmy == 0 )
			{
				// The drag is abandoned if the grabbed player unit died, left, or is waiting on
				// cost.
				if( m_playerUnits[m_touchUnitIndex].m_nowHP <= 0 || m_playerUnits[m_touchUnitIndex].m_state == BattleUnit.AWAY || m_playerUnits[m_touchUnitIndex].m_state == BattleUnit.COST_WAIT  )
				{
					m_selectObject.m_hide = true;
					m_selectObject2.m_hide = true;
					m_touchType = TOUCH_NONE;
					return;
				}
				int eid = GlobalDatas.m_userdata.m_multi_user_num -1;
				BattleUnitV3 touchUnit = (BattleUnitV3)isTouchUnitForV3( input, m_playerUnits[m_touchUnitIndex] );

				// m_selectObject2 marks the dragged unit, and m_selectObject marks whatever unit
				// is under the finger.
				m_selectObject2.update( m_playerUnits[m_touchUnitIndex].m_pos.x, m_playerUnits[m_touchUnitIndex].m_pos.y );
				m_selectObject2.m_hide = false;
				m_selectObject2.base_scale = ((BattleUnitV3)m_playerUnits[m_touchUnitIndex]).getSize();

				if( m_selectTemp != touchUnit )
				{
					m_selectObject.init();
				}
				m_selectTemp = touchUnit;

				if( touchUnit != null )
				{
					m_selectObject.update( touchUnit.m_pos.x, touchUnit.m_pos.y );
					m_selectObject.m_hide = false;
					m_selectObject.base_scale = touchUnit.getSize();
				}
				else
				{
					m_selectObject.init();
					m_selectObject.m_hide = true;
				}
			}
			break;
			
		case IResInput.InputTouchState.INPUT_STATE_UP:
			
			m_selectObject.m_hide = true;
			m_selectObject2.m_hide = true;
			
			// Only a press that started on a unit issues an order. A map drag just ends.
			if( m_touchType == TOUCH_DOWN )
			{
				UnityEngine.Vector2 pos = input.getTouchPos();
				pos.x += IResSceneManager.getCameraOffset().x;
				pos.y += IResSceneManager.getCameraOffset().y;

				if( m_touchUnitArmy == 0 )
				{
					if( m_playerUnits[m_touchUnitIndex].isRunaway() || m_playerUnits[m_touchUnitIndex].m_state == BattleUnit.WAIT  )
					{
						m_touchType = TOUCH_NONE;
						return;
					}
                    // A manual order takes the unit off auto AI.
                    if (m_playerUnits[m_touchUnitIndex].m_aiNumber == BattleUnit.AUTO_AI_NUM)
                    { m_playerUnits[m_touchUnitIndex].m_aiNumber = 0; }

                    // Dropping on a live enemy orders an attack. m_priorty is set, and support and
                    // return-ship links are cleared so only the target is pursued.
                    for (int i = 0; i < m_enemyUnits.Count; i++)
					{
						if( m_enemyUnits[i].m_nowHP <= 0 || m_enemyUnits[i].m_state == BattleUnit.AWAY )
						{ continue; }
						if( Geometry2D.isHitEllipse_Point( m_enemyUnits[i].m_pos, ((BattleUnitV3)m_enemyUnits[i]).getSize(), 1.0f, 0.8f, pos.x, pos.y ) )
						{
							m_playerUnits[m_touchUnitIndex].m_state = BattleUnit.ATTACK;
							m_playerUnits[m_touchUnitIndex].m_target = m_enemyUnits[i];
							m_playerUnits[m_touchUnitIndex].m_priorty = true;
							m_playerUnits[m_touchUnitIndex].m_support = null;
							m_playerUnits[m_touchUnitIndex].m_returnShip = null;
							m_touchType = TOUCH_NONE;
							return;
						}
					}
					
					for( int i=0; i<m_playerUnits.Count; i++ )
					{
						if( m_playerUnits[i].m_nowHP <= 0 || m_playerUnits[i].m_state == BattleUnit.WAIT )
						{ continue; }
                        if (Geometry2D.isHitEllipse_Point(m_playerUnits[i].m_pos, ((BattleUnitV3)m_playerUnits[i]).getSize(), 1.0f, 0.8f, pos.x, pos.y))
						{
							// Dropping back on the same unit centres the camera on it instead of
							// issuing an order.
							if( i == m_touchUnitIndex )
							{
								setCameraTargetForV3( m_playerUnits[m_touchUnitIndex], true );
								m_touchType = TOUCH_NONE;
							}
							else if( ((BattleUnitV3)m_playerUnits[i]).isShip() && ( !((BattleUnitV3)m_playerUnits[m_touchUnitIndex]).isShip()) )
							{
								// A non-ship unit dropped on a ship returns to it for repair only
								// while fewer player units than the ship's repair capacity already
								// have a return ship. For example, with capacity 2 and two units
								// already returning, nothing changes.
								if( ZenleVo.PsUtility.Count<BattleUnit>( m_playerUnits, v => v.m_returnShip != null, 0, int.MaxValue )
								   			< m_playerUnits[i].getRepirUnitNum() )
								{
									m_playerUnits[m_touchUnitIndex].m_state = BattleUnit.MOVE;
									m_playerUnits[m_touchUnitIndex].m_support = null;
									m_playerUnits[m_touchUnitIndex].m_target = null;
									m_playerUnits[m_touchUnitIndex].m_returnShip = m_playerUnits[i];
									m_playerUnits[m_touchUnitIndex].m_priorty = true;
								}
								m_touchType = TOUCH_NONE;
							}
							else if( checkSupport( m_playerUnits[m_touchUnitIndex] ) == UnitManagerSupportCheckResult.SUCCESS )
							{
								m_playerUnits[m_touchUnitIndex].m_state = BattleUnit.ATTACK;
								m_playerUnits[m_touchUnitIndex].m_support = m_playerUnits[i];
								m_playerUnits[m_touchUnitIndex].m_target = null;
								m_playerUnits[m_touchUnitIndex].m_returnShip = null;
								m_playerUnits[m_touchUnitIndex].m_priorty = true;
								m_touchType = TOUCH_NONE;
							}
							// Any player unit hit ends the handling here, including when no order
							// was given.
							return;
						}
					}

					// Otherwise the unit moves to the touch point, kept inside the map by its
					// size. With size 40, x stays in [40, 2960] and y in [32, 1898].
					float distanceTemp = ((BattleUnitV3)m_playerUnits[m_touchUnitIndex]).getSize();
					m_playerUnits[m_touchUnitIndex].m_temp.copy(
							Common.CLAMP( MAP_WIDTH_SIZE-distanceTemp, distanceTemp, pos.x ),
							Common.CLAMP( MAP_HEIGHT_SIZE-70 - (distanceTemp*0.8f), (distanceTemp*0.8f), pos.y ) );
					m_playerUnits[m_touchUnitIndex].m_state = BattleUnit.MOVE;
					m_playerUnits[m_touchUnitIndex].m_target = null;
					m_playerUnits[m_touchUnitIndex].m_priorty = true;
					m_playerUnits[m_touchUnitIndex].m_returnShip = null;
					m_playerUnits[m_touchUnitIndex].m_support = null;
					m_touchType = TOUCH_NONE;
				}
                else if (m_touchUnitArmy == 1)
                {
                    // For an enemy press, the release must still be over that same enemy.
                    BattleUnitV3 enemy = (BattleUnitV3)getArrys((byte)m_touchUnitArmy)[m_touchUnitIndex];
                    if (Geometry2D.isHitEllipse_Point(enemy.m_pos, enemy.getSize(), 1.0f, 0.8f, pos.x, pos.y))
                    {
                        BattleUnitV3 ace = (BattleUnitV3)m_allUnit[GetAceUnitAllArrayIndexforV3()];
                        // A manually operated ace toggles its target: the first tap targets the
                        // enemy and a second tap on it clears the target and priority. Otherwise
                        // the tap only moves the camera to the enemy.
                        if (ace.IsManualOperation)
                        {
                            if (ace.m_target != enemy)
                            {
                                ace.m_target = enemy;
                                ace.m_support = null;
                                ace.m_priorty = true;
                            }
                            else
                            {
                                ace.m_target = null;
                                ace.m_support = null;
                                ace.m_priorty = false;
                            }
                        }
                        else
                        {
                            setCameraTargetForV3(enemy, true);
                        }
                        m_touchType = TOUCH_NONE;
                    }
                }
                else
                {
                    m_touchType = TOUCH_NONE;
                }
			}
			else
			{
				m_touchType = TOUCH_NONE;
			}
			// Guarantees every release that reaches here ends the gesture.
			this.m_touchType = TOUCH_NONE;
			
			break;
		}
	}

	#endregion
	

	#region not copy func
	public void dedCheck(){
        m_allUnit.ForEach(v => ((BattleUnitV3)v).dedCheck());
	}
	/// <summary>
	/// Animation runs over m_sortUnit rather than m_allUnit, so only units in the sort list
	/// animate.
	/// </summary>
	public void updateUnitAnimetion(){
		m_sortUnit.ForEach( v => ((BattleUnitV3)v).updateAnimation() );
	}
	public void updateAttack(){
        m_allUnit.ForEach(v => ((BattleUnitV3)v).update(this.ObjectManager));
    }

    /// <summary>
    /// Applies level bonuses to one army. A value of -1 for unit or chara means each unit's bonus
    /// is computed from BattleSceneV3Main instead of a fixed value.
    /// </summary>
    public void setAddLevel(short unit = -1, short chara = -1, byte army = 0)
    {
        getArrys(army).ForEach(pc => 
		    {
				MachineParameter_V3 param = (MachineParameter_V3)pc.m_machine;
				short lv = (short)(unit != -1 ? unit : BattleSceneV3Main.getAddUnitLv(pc));
                param.m_unit.setAddLevel(lv);
                lv = (short)(chara != -1 ? chara : BattleSceneV3Main.addCharaLv(param.m_chara, army));
                param.m_chara.add_level = lv;
            }
        );
    }

    public void updateAutoRepair()
    {
        m_allUnit.ForEach(v => ((BattleUnitV3)v).autoRepair());
    }

	public void allAbility4ResetV3()
	{
        m_allUnit.ForEach(v => ((BattleUnitV3)v).ability4resetV3());
    }

    public void buffRepair()
    {
        m_playerUnits.ForEach(v => ((BattleUnitV3)v).buffRepair_func());
    }

    /// <summary>
    /// Heals each live, present unit of the army by fraction p of its maximum HP, clamped to that
    /// maximum. With p = 0.25 and a max of 8000, it adds 2000. Aces use the ace HP pool.
    /// Non-positive p does nothing.
    /// </summary>
    public void skillRepair(double p, byte army = 0)
    {
        if (p <= 0)
        { return; }

        getArrys(army).ForEach(unit =>
		    {
                BattleUnitV3 u = (BattleUnitV3)unit;
                if (u.m_state != BattleUnit.AWAY && u.m_nowHP > 0)
                {
                    if (u.m_IsAceUnit)
                    {
                        // The product is truncated to long before adding, so tiny fractions of
                        // small HP can add 0.
                        u.m_nowHP = Common.CLAMP(u.MachineV3.getAceHP(), 0L, u.m_nowHP + (long)(p * u.MachineV3.getAceHP()));
                    }
                    else
                    {
                        u.m_nowHP = Common.CLAMP(u.MachineV3.getHP(), 0L, u.m_nowHP + (long)(p * u.MachineV3.getHP()));
                    }

                    BattleScene.getEffectObjManager().add(RepairEffectObject.createObject(u));
                }
            });
    }

    /// <summary>
    /// Gives the ship ship_speed, then gives speed_up non-ship units +2 each. Units whose character
    /// has their own speed skill are boosted first; the rest of the quota goes to random other
    /// units.
    /// </summary>
    public void skillSpeedUp(CharacterSkill skill, byte army = 0)
    {
        if (skill == null)
        { return; }

        if (skill.speed_up <= 0 && skill.ship_speed <= 0)
        { return; }

        List<BattleUnit> unit = getArrys(army);
        // 出撃ユニット全体
        if (skill.ship_speed > 0)
        {
            // 母艦
            BattleUnit ship = unit.Find(v => ((BattleUnitV3)v).isShip());
            // Only the first ship found in the army gets the bonus, and only if it is alive.
            if (ship != null && ship.m_nowHP > 0)
            {
                ship.m_skillAddSpeed += skill.ship_speed;
            }
        }

        // 指定数
        for (int i = skill.speed_up; i > 0;)
        {
            // Rebuilt every pass, so each pass re-boosts the skill holders and then draws from the
            // remaining units again.
            List<int> indices = new List<int>();

            // ユニットをスキル持ちでふるいにかける。
            unit.ForEach((u, i_) =>
			    {
                    BattleUnitV3 v = (BattleUnitV3)u;
                    if (v.m_nowHP > 0 && !v.isShip())
                    {
                        // スキル持ちは効果を与え、対象数を減らす
                        if (v.MachineV3.m_chara.getSkill().speed_up > 0)
                        {
                            v.m_skillAddSpeed += 2.0f;
                            --i;
                        }
                        // 該当しないユニットのインデックスをここで保持する
                        else
                        {
                            indices.Add(i_);
                        }
                    }
                });

            // 条件に当てはまるユニット数が0人で、指定人数が足りない場合は、スキル無しのユニットには効かない
            // 何回ループしても同じ結果なので、ここで防ぐ
            if (indices.Count == 0)
            { break; }

            // スキル持ちを除いたユニットからランダムに選ぶ
            int adjust = 0;
            // Picks without repeats up to the remaining count. With speed_up 3, one holder and
            // four others, pass one gives the holder +2 (i = 2) and two random others +2 (i = 0),
            // ending the loop.
            for (int n = 0; indices.Count > 0 && n < i; ++n)
            {
                int random = GameParameter.getRandom(indices.Count);
                unit[indices[random]].m_skillAddSpeed += 2.0f;
                indices.RemoveAt(random);
                ++adjust;
            }

            i -= adjust;
        }

        // Caps the total bonus at 4, which limits stacking from repeated passes or repeated calls.
        unit.ForEach(v => v.m_skillAddSpeed = Mathf.Clamp(v.m_skillAddSpeed, 0.0f, 4.0f));
    }

	/// <summary>
	/// Sets per-unit display flags from the skill: hit-up for ships when skill.ship &gt; 0 or when
	/// any of the unit's weapon attributes qualifies, critical-up similarly, and reduced shock when
	/// def_shock &gt; 0.
	/// </summary>
	public void skillIcon(CharacterSkill skill, byte army = 0)
	{
	    getArrys(army).ForEach(v =>
	    {
            BattleUnitV3 unitV3 = (BattleUnitV3)v;
            byte[] WeaponCategory = GameParameter.WeaponRangeSetting.getAttributeArray((byte)unitV3.MachineV3.m_unit.getWeaponCategory());

            unitV3.m_isUpHit = (skill.ship > 0 && unitV3.isShip()) || Array.Exists(WeaponCategory, attribute => IsUpHit(skill, unitV3.MachineV3.m_unit, attribute));
            unitV3.m_isUpCritical = skill.c_critical > 0 || Array.Exists(WeaponCategory, attribute => IsUpCritical(skill, unitV3.MachineV3.m_unit, attribute));
            unitV3.m_isReduceShock = skill.def_shock > 0;
        });
	}
	#endregion

	/// <summary>
	/// Advances every unit one step. Units in UP state rise 3.5 per call and switch to WAIT once
	/// above MAP_HEIGHT_SIZE + 200, that is 2200. AWAY and manually operated units are skipped.
	/// </summary>
	public void moveAction()
	{
		for( int i=0; i<m_allUnit.Count; i++ )
		{
			if( m_allUnit[i].m_state == BattleUnit.UP )
			{
				m_allUnit[i].m_move.y += 3.5f;
				m_allUnit[i].m_pos.copy( m_allUnit[i].m_move );
				
				if( m_allUnit[i].m_pos.y > MAP_HEIGHT_SIZE+200 )
				{
					m_allUnit[i].m_state = BattleUnit.WAIT;
				}
			}
			else if( m_allUnit[i].m_state == BattleUnit.AWAY )
			{
				continue;
			}
            else if (((BattleUnitV3)m_allUnit[i]).IsManualOperation)
			{
				continue;
			}
			else
			{
				((BattleUnitV3)m_allUnit[i]).moveUpdate();

				// This continue also skips the final copy, so a noHitCheck unit's m_pos is not
				// updated from m_move in this method.
				if( m_allUnit[i].noHitCheck )
				{
					continue;
				}

				// Collisions are resolved one neighbour at a time against m_move. Each hit
				// replaces m_move with the pushed-out point, so later neighbours can move it again
				// and list order affects the result.
				for( int j=0; j<m_allUnit.Count; j++ )
				{
					if( i == j ){continue;}
					if( m_allUnit[j].noHitCheck )
					{
						continue;
					}
					if( m_allUnit[j].m_nowHP <= 0 || m_allUnit[j].m_state == BattleUnit.WAIT ){ continue; }
					
					IRes.Math.Vector2 rp = Geometry2D.isHitEllipse( m_allUnit[j].m_pos, m_allUnit[i].m_move, ((BattleUnitV3)m_allUnit[j]).getSize(), ((BattleUnitV3)m_allUnit[i]).getSize(), 1.0f, 0.8f );
					if( rp != null )
					{
						((BattleUnitV3)m_allUnit[i]).abutmentTarget(m_allUnit[j]);
						((BattleUnitV3)m_allUnit[i]).m_move.copy( rp );
					}
				}

				m_allUnit[i].m_pos.copy( m_allUnit[i].m_move );
			}
		}
	}

	/// <summary>
	/// Pushes every other present unit out of overlap with all live, non-WAIT units after a unit is
	/// added. The added unit itself is not moved.
	/// </summary>
	public void addSeting( BattleUnit unit )
	{
		for( int i=0; i<m_allUnit.Count; i++ )
		{
			if( m_allUnit[i].m_state == BattleUnit.AWAY ){ continue; }
			if( m_allUnit[i] == unit ){continue;}
			
			IRes.Math.Vector2 touchAfter = new IRes.Math.Vector2( m_allUnit[i].m_pos );
			
			//当たり判定
			for( int j=0; j<m_allUnit.Count; j++ )
			{
				if( i == j ){continue;}
				if( m_allUnit[j].m_nowHP <= 0 || m_allUnit[j].m_state == BattleUnit.WAIT ){ continue; }
				
				IRes.Math.Vector2 rp = Geometry2D.isHitEllipse( m_allUnit[j].m_pos, touchAfter, ((BattleUnitV3)m_allUnit[j]).getSize(), ((BattleUnitV3)m_allUnit[i]).getSize(), 1.0f, 0.8f );
				if( rp != null )
				{
					touchAfter.copy( rp );
				}
			}
			m_allUnit[i].m_pos.copy( touchAfter );
		}
	}
	
	/// <summary>
	/// Draws in layers: selection markers, circles, then circle depth and lines with depth testing
	/// on, then units in sort order, bases, icons, the camera cursor, hit and repair marks, levels
	/// and type icons. Later layers appear on top.
	/// </summary>
	public void draw( float sp_x = 0, float sp_y = 0 )
	{
        List<BattleUnitV3> allUnitV3 = new List<BattleUnitV3>();
        m_allUnit.ForEach(v => allUnitV3.Add((BattleUnitV3)v));

		m_selectObject.draw();
		m_selectObject2.draw();

        allUnitV3.ForEach(v => v.drawCircle(sp_x, sp_y));

		//depthバッファを有効化
		bool backDepth = IRes2DManager.getDepthEnable();
		IRes2DManager.setDepthEnable( true );
        allUnitV3.ForEach(v => v.drawCircleDepth());
        allUnitV3.ForEach(v => v.drawLine());
        allUnitV3.ForEach(v => v.drawLineAnim());

		IRes2DManager.setDepthEnable( backDepth );

		m_sortUnit.ForEach( v => { if(v != null){ v.draw(); }} );
		//台座
		allUnitV3.ForEach(v => v.drawLife(sp_x, sp_y));
		//艦船アイコン類
		allUnitV3.ForEach(v => v.drawIcon(sp_x, sp_y));

		//カーソル
		if( getArrys( m_cameraArmy ).Count > m_cameraTarget  && m_cameraTarget != -1 )
		{
			BattleUnitV3 unit = (BattleUnitV3)getArrys( m_cameraArmy )[ m_cameraTarget ];

			// The cursor stays while the unit is alive, in DEAD state, or the game is not playing.
			// Otherwise camera following is cancelled.
			if( unit.isAlive() || unit.m_state == BattleUnit.DEAD || !BattleSceneV3._battleSceneV3Main.checkGameModePlaying() )
			{
				IRes2DManager.drawSprite( GameResourcesRoot.TEXTURE_PATH + "battle/cursor.png",
				                         -16, -40, 16, 0, 0,
				                         Matrix44.createTranslate( unit.m_pos.x, unit.m_pos.y-40, -2 ), 1, 1, 1, 1 );
			}
			else
			{
				m_cameraTarget = -1;
			}
		}

		//ヒット図
		allUnitV3.ForEach(v => v.drawHitUnit());
		//修理図
		allUnitV3.ForEach(v => v.drawRepairMark());
		//LV
		allUnitV3.ForEach(v => v.drawLv(sp_x, sp_y));
		//ユニットタイプアイコン
		allUnitV3.ForEach(v => v.drawUnitTypeIcon());
	}

	/// <summary>
	/// Draws the minimap frame and unit markers in world space by adding the camera offset, so the
	/// map stays fixed on screen.
	/// </summary>
	public void drawMiniMap( UnityEngine.Vector2 pos, Rect rect ){
		float x = pos.x + rect.x;
		float y = pos.y + rect.y;
		
		float width =  rect.width / 2;
		float height = rect.height / 2;
		
		float x1 = x + width;
		float y1 = y + height;
		
		Vector3 campos = IResSceneManager.getCameraOffset();

		//マップ枠
        IRes2DManager.drawSprite("Image/battleV3UI/map",
		                         x+campos.x, y+campos.y, x+rect.width+campos.x, y+rect.height+campos.y, 9, Matrix44.identity(), 1,1,1,1);

		// Positions are scaled by 148 over the map size around the map centre. A unit at (1500,
		// 1000) is drawn at (x1, y1), and one at x 3000 is drawn 74 to the right of x1.
		float width_size = MAP_WIDTH_SIZE / 2;
		float height_size = MAP_HEIGHT_SIZE / 2;
		float width_scale = 1.0f / (MAP_WIDTH_SIZE / 148.0f);
		float height_scale = 1.0f / (MAP_HEIGHT_SIZE / 148.0f);

		// path1 is shared across the loop, so a non-NPC, non-ace unit with m_id above 24 reuses
		// the previous unit's marker.
		string path1 ="Image/battleV3UI/map_03";
		foreach( BattleUnitV3 unit in m_playerUnits )
		{
			if( unit.m_nowHP == 0 || unit.m_state == BattleUnit.AWAY || unit.m_state == BattleUnit.WAIT){ continue; }

			if( unit.m_IsNPCUnit )
			{
				if( unit.m_id <= 8 ){ path1 = "Image/battleV3UI/map_03"; }
				else if( unit.m_id <= 16 ){ path1 = "Image/battleV3UI/map_04"; }
				else if( unit.m_id <= 24 ){ path1 = "Image/battleV3UI/map_05"; }
				else{ path1 = "Image/UI/map_00"; }
				IRes2DManager.drawSprite( path1,
				                         (unit.m_pos.x-width_size)*width_scale + x1 -11 + campos.x, (unit.m_pos.y-height_size)*height_scale + y1 -11 + campos.y,
				                         (unit.m_pos.x-width_size)*width_scale + x1 +11 + campos.x, (unit.m_pos.y-height_size)*height_scale + y1 +11 + campos.y,
				                         8.5f, Matrix44.identity(), 1,1,1,1);
            }
            else if (unit.m_IsAceUnit)
            {
                // The ace gets a larger marker, ±13 instead of ±11.
                IRes2DManager.drawSprite("Image/UI/map_02",
                                         (unit.m_pos.x - width_size) * width_scale + x1 - 13 + campos.x, (unit.m_pos.y - height_size) * height_scale + y1 - 13 + campos.y,
                                         (unit.m_pos.x - width_size) * width_scale + x1 + 13 + campos.x, (unit.m_pos.y - height_size) * height_scale + y1 + 13 + campos.y,
                                         8.5f, Matrix44.identity(), 1, 1, 1, 1);
            }
            else
			{
				if( unit.m_id <= 8 ){ path1 = "Image/battleV3UI/map_03"; }
				else if( unit.m_id <= 16 ){ path1 = "Image/battleV3UI/map_04"; }
				else if( unit.m_id <= 24 ){ path1 = "Image/battleV3UI/map_05"; }
				IRes2DManager.drawSprite( path1,
				                         (unit.m_pos.x-width_size)*width_scale + x1 -11 + campos.x, (unit.m_pos.y-height_size)*height_scale + y1 -11 + campos.y,
				                         (unit.m_pos.x-width_size)*width_scale + x1 +11 + campos.x, (unit.m_pos.y-height_size)*height_scale + y1 +11 + campos.y,
				                         8.5f, Matrix44.identity(), 1,1,1,1);
			}
		}

		foreach( BattleUnitV3 unit in m_enemyUnits )
		{
			if( unit.m_nowHP == 0 || unit.m_state == BattleUnit.AWAY || unit.m_state == BattleUnit.WAIT){ continue; }
			
			IRes2DManager.drawSprite( "Image/UI/map_01",
			                         (unit.m_pos.x-width_size)*width_scale + x1 -11 + campos.x, (unit.m_pos.y-height_size)*height_scale + y1 -11 + campos.y,
			                         (unit.m_pos.x-width_size)*width_scale + x1 +11 + campos.x, (unit.m_pos.y-height_size)*height_scale + y1 +11 + campos.y,
			                         8.5f, Matrix44.identity(), 1,1,1,1);
		}

		//俯瞰エリア
		IRes2DManager.drawSprite( "",
		                         (campos.x-width_size)*width_scale + x1 + campos.x, (campos.y-height_size)*height_scale + y1 + campos.y,
		                         (campos.x+BattleSceneV3.v3_width-width_size)*width_scale + x1 + campos.x, (campos.y+BattleSceneV3.v3_height-height_size)*height_scale + y1 + campos.y,
		                         8, Matrix44.identity(), 0, 1,0.33f,0.5f );
	}

	public void updateTarget(){
        m_allUnit.ForEach(v => ((BattleUnitV3)v).updateTarget());
	}

    /// <summary>
    /// Returns true as soon as an AWAY player ship whose m_id is m_force_leader × UNIT_PARTY_NUM +
    /// 1 is found. An AWAY ace met first instead returns false, ends manual operation and drops the
    /// camera target. Otherwise it returns true only when every player unit is AWAY, and also for
    /// an empty list.
    /// </summary>
    public bool isArryAllDestroy()
    {
        bool res = true;
        for (int i = 0; i < m_playerUnits.Count; i++)
        {
            if (m_playerUnits[i].m_state == BattleUnit.AWAY)
            {
                if (((BattleUnitV3)m_playerUnits[i]).isShip() && ((BattleUnitV3)m_playerUnits[i]).m_id == GlobalDatas_V3.m_userdata.m_force_leader * BattleScene.UNIT_PARTY_NUM + 1)
                {
                    return true;
                }
                if (((BattleUnitV3)m_playerUnits[i]).m_id == GetAceUnitmIndexforV3())
                {
                    GlobalDatas_V3.m_userdata.m_battle_operation = 0;
                    m_cameraTarget = -1;
                    return false;
                }
            }
            else
            {
                res = false;
            }
        }

        return res;
    }

	/// <summary>
	/// Follows unit, or clears the target if it is gone or dead. The offset centres the unit, so x
	/// 1000 gives offset 640; x is clamped to [-720, max] and y to [0, 2240]. isSmoothCamera is not
	/// passed on; the update is always smooth.
	/// </summary>
	public void setCameraTargetForV3( BattleUnit unit, bool isSmoothCamera = true )
	{
		if( unit.m_state == BattleUnit.AWAY || unit.m_nowHP <= 0 )
		{
			m_cameraTarget = -1;
			return;
		}

		m_cameraArmy = unit.m_army;
		m_cameraTarget = unit.m_index;
        m_offset_x = Common.CLAMP(MAP_WIDTH_SIZE - UnitManager.MAP_WIDTH_SIZE, -480 - 240, unit.m_pos.x - 360);
        m_offset_y = Common.CLAMP(MAP_HEIGHT_SIZE + 240, 0, unit.m_pos.y - 240);
		updateCameraTargetForV3( true );
	}

    /// <summary>
    /// Moves the cursor to the nearest live unit in either army strictly below (lower) or above the
    /// current one on y, breaking ties by smaller x. Nothing changes if none qualifies.
    /// </summary>
    protected void nextCameraTargetScrollForV3(bool lower)
    {
        if (m_cameraTarget == -1)
        { return; }

        float distance = 1000000;
        int next = -1;
        float target_y = getArrys(m_cameraArmy)[m_cameraTarget].m_pos.y;
        float target_x = 1000;
        byte cameraArmy = 0;

        // プレイヤー、エネミー両方から
        for (int i = 0; i < 2; i++)
        {
            List<BattleUnit> p = (i == 0 ? m_playerUnits : m_enemyUnits);
            for (int j = 0; j < p.Count; j++)
            {
                // 現在のカーソルは無視
                if (j == m_cameraTarget)
                { continue; }

                BattleUnit unit = p[j];

                if (unit.m_state == BattleUnit.AWAY || unit.m_nowHP <= 0)
                { continue; }

                float diff = (lower ? unit.m_pos.y - target_y : target_y - unit.m_pos.y);
                if (diff <= 0)
                { continue; }

                if (diff < distance) // それよりも距離が長い場合は却下
                {
                    next = j;
                    distance = diff;
                    target_x = unit.m_pos.x;
					cameraArmy = (byte)i;
                }
                else if (diff == distance) // 同じ距離ならX座標を比較
                {
					if( target_x > unit.m_pos.x )
					{
						target_x = unit.m_pos.x;
						next = j;
						distance = diff;
						cameraArmy = (byte)i;
					}
                }
            }
        }

        // もし見つからなかったならば、カーソルの移動はしない
        if (next == -1)
        { return; }

        // カーソルをターゲットに移動する
        m_cameraArmy = ( cameraArmy==0 ? BattleUnit.ARMY_PLAYER : BattleUnit.ARMY_ENEMEY );
        m_cameraTarget = next;
        m_offset_x = Common.CLAMP(MAP_WIDTH_SIZE, 0, getArrys(m_cameraArmy)[m_cameraTarget].m_pos.x - 360);
        m_offset_y = Common.CLAMP(MAP_HEIGHT_SIZE, 0, getArrys(m_cameraArmy)[m_cameraTarget].m_pos.y - 240);
        updateCameraTargetForV3(true);
    }

	/// <summary>
	/// Picks a new target only when the current one is gone, dead or waiting, or there is none. It
	/// chooses the unit whose y is closest to the lost target's y, or to 0 when there was no
	/// target, with ties broken by smaller x.
	/// </summary>
	protected void nextCameraTargetForV3()
	{
		float xTemp = 0;
		List<BattleUnit> unitList = getArrys( m_cameraArmy );
		if( m_cameraTarget != -1 )
		{
			if( unitList[ m_cameraTarget ].m_state == BattleUnit.AWAY ||
			   unitList[ m_cameraTarget ].m_nowHP <= 0 ||
			   unitList[ m_cameraTarget ].m_state == BattleUnit.WAIT )
			{
				xTemp = unitList[m_cameraTarget].m_pos.y;
				m_cameraTarget = -1;
			}
		}
		if( m_cameraTarget != -1 )
		{
			return;
		}

		float pos = 1000000;
		int next = -1;
		float targetTemp = 1000;
		for( int i=0; i<unitList.Count; i++ )
		{
			BattleUnit unit = unitList[i];

			if( unit.m_state == BattleUnit.AWAY || unit.m_nowHP <= 0 
			   	|| unit.m_state == BattleUnit.WAIT )
			{
				continue;
			}

			float dis = Common.ABS( unit.m_pos.y - xTemp );
			if( pos > dis )
			{
				next = i;
				pos = dis;

				targetTemp = unit.m_pos.x;
			}
			else if( pos == dis )
			{
				if( targetTemp > unit.m_pos.x )
				{
					targetTemp = unit.m_pos.x;
					next = i;
					pos = dis;
				}
			}
		}

		m_cameraTarget = next;
		if( m_cameraTarget != -1 )
		{
            m_offset_x = Common.CLAMP(MAP_WIDTH_SIZE, 0, unitList[m_cameraTarget].m_pos.x - 360);
            m_offset_y = Common.CLAMP(MAP_HEIGHT_SIZE, 0, unitList[m_cameraTarget].m_pos.y - 240);
		}
	}

	/// <summary>
	/// Moves the scene camera one step. With no target it eases toward the offsets; with a target
	/// it first shifts the offsets so the unit stays inside a dead zone.
	/// </summary>
	public void updateCameraTargetForV3( bool isSmoothCamera = true )
	{
		float x = m_offset_x;
		float y = m_offset_y;
		
		if( m_cameraTarget == -1 )
		{
			if( isSmoothCamera )
			{
				moveCamPos = IResSceneManager.getCameraOffset();
	            moveCamPos.x -= BattleSceneV3.aspect_offset;

				if( moveCamPos.x != x )
				{
					// Each call covers half the remaining gap and snaps once the half-step is 10
					// or less. From 0 toward 100 it goes 50, 75, 87.5, then 100.
					float distance = (x-moveCamPos.x)/2;
					if( Math.Abs(distance) > 10 )
					{
						moveCamPos.x += distance; 
					}
					else
					{
						moveCamPos.x = x;
					}
				}
				if( moveCamPos.y != y )
				{
					float distance = (y-moveCamPos.y)/2;
					if( Math.Abs(distance) > 10 )
					{
						moveCamPos.y += distance; 
					}
					else
					{
						moveCamPos.y = y;
					}
				}
			}
			else
			{
				moveCamPos.x = x;
				moveCamPos.y = y;
			}

			IResSceneManager.setCameraOffset( moveCamPos.x + BattleSceneV3.aspect_offset, moveCamPos.y, -100 );
			return;
		}
		
		//ターゲットが範囲外の場合は追跡をやめる
		List<BattleUnit> pm = getArrys( m_cameraArmy );
		// A stale index beyond the army list cancels following.
		if( m_cameraTarget >= pm.Count )
		{
			m_cameraTarget = -1;
			return;
		}
		
		try
		{
			// Horizontally the unit is kept between offset + 280 and offset + 440. With offset 500
			// and unit x 700, diff 200 < 280 gives offset 420. The shift only happens while the
			// offset is inside its scroll range.
			float diff = pm[m_cameraTarget].m_pos.x - m_offset_x;
            if (m_offset_x > 0 && diff < 360.0f - 80)
            {
                m_offset_x += diff - (360.0f - 80);
            }
            else if (m_offset_x < MAP_WIDTH_SIZE - UnitManager.MAP_WIDTH_SIZE && diff > 360.0f + 80)
            {
                m_offset_x += diff - (360.0f + 80);
            }
			x = m_offset_x;
			
			// Vertically the band is offset + 160 to offset + 320, with the lower edge bounded by
			// MAP_HEIGHT_SIZE − 480.
			diff = pm[m_cameraTarget].m_pos.y - m_offset_y;
            if (m_offset_y > 0 && diff < 480.0f / 2 - 80)
            {
                m_offset_y += diff - (480.0f / 2 - 80);
            }
			else if( m_offset_y < MAP_HEIGHT_SIZE - 480 && diff > 480.0f / 2 + 80 )
            {
                m_offset_y += diff - (480.0f / 2 + 80);
            }
			y = m_offset_y;

			m_offset_x = x;
			m_offset_y = y;

			if( isSmoothCamera )
			{
				// カメラを移動する
				moveCamPos = IResSceneManager.getCameraOffset();
				moveCamPos.x -= BattleSceneV3.aspect_offset;

				//追跡到達確認
				if( moveCamPos.x != x )
				{
					float distance = (x-moveCamPos.x)/2;
					if( Math.Abs(distance) > 10 )
					{
						moveCamPos.x += distance; 
					}
					else
					{
						moveCamPos.x = x;
					}
				}
				
				if( moveCamPos.y != y )
				{
					float distance = (y-moveCamPos.y)/2;
					if( Math.Abs(distance) > 10 )
					{
						moveCamPos.y += distance; 
					}
					else
					{
						moveCamPos.y = y;
					}
				}
			}
			else
			{
				moveCamPos.x = x;
				moveCamPos.y = y;
			}

			IResSceneManager.setCameraOffset(moveCamPos.x + BattleSceneV3.aspect_offset, moveCamPos.y, -100);
		}
		catch( Exception e )
		{
			ZenleVo.PsUtility.PrintStackTrace( e );
		}

	}

	/// <summary>
	/// Centres the view on a world point with the same clamps as the unit version. If a camera
	/// target is still set, the update re-applies the dead zone around that unit instead.
	/// </summary>
	public void setCameraTargetForV3( float target_pos_x, float target_pos_y )
	{
        m_offset_x = Common.CLAMP(MAP_WIDTH_SIZE - UnitManager.MAP_WIDTH_SIZE, -480 - 240, target_pos_x - 360);
        m_offset_y = Common.CLAMP(MAP_HEIGHT_SIZE + 240, 0, target_pos_y - 240);
		updateCameraTargetForV3( true );
	}
	

	/// <summary>
	/// Restores all player units for a continue, re-adding any that are missing to m_allUnit and
	/// m_sortUnit without duplicates. Enemy units are only reset.
	/// </summary>
	public void continueFunc(int playerIndex = -1){

		m_playerUnits.ForEach(unit=>
			{
				((BattleUnitV3)unit).resetUnitState();
				if( m_allUnit.FindIndex( u=>u == unit ) < 0 )
				{
					m_allUnit.Add(unit);
				}
				if( m_sortUnit.FindIndex( u=>u == unit ) < 0 )
				{
					m_sortUnit.Add(unit);
				}
			});
        m_enemyUnits.ForEach(v => ((BattleUnitV3)v).resetUnitState());
	}

	/// <summary>
	/// Returns the ace's index in m_allUnit, rescanning when the cache is out of range or points at
	/// another id. The scan keeps the last match, and when no unit matches it returns 0, so callers
	/// then act on the first unit.
	/// </summary>
	public int GetAceUnitAllArrayIndexforV3()
	{
        if (m_allUnit.Count <= AceIndex)
        {
            AceIndex = -1;
        }

        if( AceIndex >= 0 && m_allUnit[AceIndex].m_id != GetAceUnitmIndexforV3() )
		{
			AceIndex = -1;
		}
		
		if( AceIndex == -1 )
		{
			for( int i=0; i<m_allUnit.Count; i++ )
			{
				if( m_allUnit[i].m_id == GetAceUnitmIndexforV3() ){
					AceIndex = i;
				}
			}
			if( AceIndex == -1 ){
				AceIndex = 0;
			}
		}
		return AceIndex;
	}

	public int GetAceUnitmIndexforV3()
	{
		// The ace id is (m_force_leader + 1) × UNIT_PARTY_NUM. For example, leader 0 with a party
		// size of 4 gives 4.
		return ( GlobalDatas_V3.m_userdata.m_force_leader+1) * BattleScene.UNIT_PARTY_NUM;
	}

    public void SetAceManual(bool flg)
    {
        ((BattleUnitV3)m_allUnit[GetAceUnitAllArrayIndexforV3()]).IsManualOperation = flg;
    }
}
