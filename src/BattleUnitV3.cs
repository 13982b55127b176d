/*
 * Runs one unit in the V3 battle: the constructor builds it from a shallow copy of its machine
 * parameters and weapon sets, and update() then runs, in a fixed order, buff and stun timers, ship
 * return and repair, damage, movement and attacks. moveUpdate() and moveFor() only write the
 * wanted next position into m_move, and keepArea() clamps it to the map. The byte m_state holds
 * one of the UNIT_STATE_* codes. dedCheck, returnShip, repairFunc and resetUnitState move a unit
 * between alive, dying, break-wait, repairing, retreating and dead. The five option objects from
 * getOpObjects, always in the order ability1, ability2, ability3, part, ability4, index
 * m_useAbilityNums and the reduction slots 0–4 in the mitigation methods. A ship keeps landed
 * units in its m_repair list, heals them in its own repairFunc and puts them back into play.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using IRes.Math;
using UnityEngine.UI;
using static PrilaLio.GameConnectProt;
using Vector2 = IRes.Math.Vector2;

/// <summary>
/// Battle unit that extends BattleUnit2 with ace and NPC handling, per-slot ace sprites, ship
/// repair, scripted break events and the V3 weapon factory.
/// </summary>
public class BattleUnitV3 : BattleUnit2
{
	/// <summary>
	/// Shared constants for unit state codes, battle range types, drawing sizes and army colours;
	/// m_state and the draw methods compare against these values.
	/// </summary>
	public static class BattleParameterUtil{
		/// <summary>
		/// State codes stored in m_state. DED is final, DED_ANIM waits for the break animation,
		/// BREAK_WAIT hands control to a break script, REPAIR means the unit is docked in a ship,
		/// and RETREAT freezes update() and checkTarget().
		/// </summary>
		public const byte UNIT_STATE_NONE			= 0;
		public const byte UNIT_STATE_MOVE_POINT		= 1;
		public const byte UNIT_STATE_MOVE_ENEMY		= 2;
		public const byte UNIT_STATE_BATTLE			= 3;
		public const byte UNIT_STATE_DED			= 4;
		public const byte UNIT_STATE_RETURN			= 5;
		public const byte UNIT_STATE_REPAIR			= 6;
		public const byte UNIT_STATE_DED_ANIM		= 7;
		public const byte UNIT_STATE_BREAK_WAIT		= 8;
		public const byte UNIT_STATE_RETREAT		= 9;

		/// <summary>
		/// Range category codes, 1 to 3 from close to far.
		/// </summary>
		public const byte UNIT_BATTLE_TYPE_CLOSE	= 1;
		public const byte UNIT_BATTLE_TYPE_MIDDLE	= 2;
		public const byte UNIT_BATTLE_TYPE_FAR		= 3;

		/// <summary>
		/// Ratio of the selection ellipse's height to its width in drawCircle; it is also passed
		/// there as that sprite's z value.
		/// </summary>
		public const  float UNIT_ELLIPSE_PARAM		= 0.8f;

		/// <summary>
		/// moveUpdate counts pointerAnimTime up by one per call and wraps it to 0 on reaching this
		/// value, so it cycles through 0..59.
		/// </summary>
		public const float POINTER_ANIM_TIME_MAX	= 60.0f;
		public const float POINTER_SPACE_LENGHT		= 100.0f;
		/// <summary>
		/// Indexed directly by m_army in drawCircle. Index 3 is used for NPC units, 4 for player
		/// units in runaway mode and 5 for ace units, so the array must keep at least six entries.
		/// </summary>
		public static readonly UnitColor[] ARMY_COLOR =
				{new UnitColor(0,0,1,1),
				new UnitColor(1,0,0,1),
				new UnitColor(0,1,0,1),
				new UnitColor(0,1,1,1),
				new UnitColor(1,1,0,1),
				new UnitColor(1,0.96f,0.64f,1)};
		/// <summary>
		/// Three line colours with partial alpha; they are not read anywhere in this class.
		/// </summary>
		public static readonly UnitColor[] ARMY_LINE_COLOR = {
				new UnitColor(0.125f,0.125f,1,0.75f),
				new UnitColor(1,0,0,0.5f),
				new UnitColor(0,1,0,0.5f)};
	}

	/// <summary>
	/// Knockback decay factor per moveUpdate call. Starting from a hit power of 1.0 it goes 0.8,
	/// 0.64, … and drops below HIT_POWER_SUB_LIMIT on the 11th call (0.8^11 ≈ 0.086). keepArea and
	/// the ship exit offset in repairFunc also use it as a 0.8 scale on unit size.
	/// </summary>
	private const float HIT_POWER_SUB = 0.8f;
	/// <summary>
	/// Hit power at or below this value is zeroed, which ends knockback; it also serves as the 0.1
	/// z offset for the run-start and super animations in updateAnimation.
	/// </summary>
	private const float HIT_POWER_SUB_LIMIT = 0.1f;

	/// <summary>
	/// Extra sprites for an ace unit's second and third weapon slots. loadAnim creates them only
	/// for aces, and attackFunc swaps draw_obj to them when that slot fires.
	/// </summary>
	public SpriteAnimeObject draw_obj_wep2 = null;
	public SpriteAnimeObject draw_obj_wep3 = null;

	/// <summary>
	/// Set by the constructor when the unit number ends up as 8, 16 or 24. An ace uses ace HP and
	/// speed, gets three weapon sprites, never docks at a ship and draws a larger circle.
	/// </summary>
	public bool m_IsAceUnit;
	public bool m_IsNPCUnit;
	/// <summary>
	/// These two flags are only read by drawUnitTypeIcon to pick the guard or target marker; they
	/// are set outside this class.
	/// </summary>
	public bool m_IsDefenceTargetUnit;
	public bool m_IsDestroyTargetUnit;
	public int m_NoReactionCount;
	/// <summary>
	/// Frame counter for the move pointer, advanced in moveUpdate while the unit has a destination,
	/// support partner or target.
	/// </summary>
	private float pointerAnimTime;


	/// <summary>
	/// If manager or param is null the constructor returns at once, leaving the unit without
	/// machine data, weapons or AI; every later method that reads MachineV3 assumes this did not
	/// happen.
	/// </summary>
	public BattleUnitV3( UnitManagerV3 manager, MachineParameter_V3 param, bool hit ,int _m_id)
	{
		if( manager == null )
		{
			return;
		}
		if( param == null )
		{
			return;
		}
		// The machine parameters are shallow-copied so this unit can replace members such as
		// m_ability4 without changing the caller's object.
		m_machine = param.shallowCopy();
		MachineV3 = (MachineParameter_V3)m_machine;
		MachineV3.initBaseUnit();
		m_manager = _UnitManagerV3 = manager;
		m_ai = new UnitAISystemV3( this );
		// Option objects in slot order. They decide the transform unit, the blow object and the
		// permanent tension state below.
		OpObject_V3[] opList = getOpObjects();
		// Only the first option with a non-zero transform unit ID is used. IDs below 30000000 are
		// built through WSObject and all others through MSObject, both with the unit's level, part
		// ID and unit type.
		int index = Array.FindIndex(opList, v => v.getTransformUnit() != 0);
		if (index != -1)
		{
			int transformunitid = opList[index].getTransformUnit();
			var lvl = MachineV3.m_unit.getLevel();
			short parts = (short)MachineV3.m_part.getID();
			GameParameter.UNIT_TYPE unitType = MachineV3.m_unit.getUnitType();
			if (transformunitid < 30000000)
			{
				m_transform = WSObject.createObjectNoSave(transformunitid, lvl, parts, unitType, 0);
			}
			else
			{
				m_transform = MSObject.createObjectNoSave(transformunitid, lvl, parts, unitType, 0);
			}
		}

		// 対象がNPC部隊かチェックする
		if(checkIsNPCUnit(_m_id))
		{
			m_IsNPCUnit = true;
		}

		// 最後の剰余で部隊番号を計算
		m_id = (short)(_m_id % 1000);

		// エースユニット判定
		if(m_id == 8 || m_id == 16 || m_id == 24)
		{
			// _m_id is reduced modulo 1000 to get the unit number, e.g. 12008 → 8. Numbers 8, 16
			// and 24 mark aces, and these are the last members of parties 0, 1 and 2 as numbered
			// by getPartyNo.
			m_IsAceUnit = true;
			MachineV3.m_IsAceUnit = true;
		}

		// Weapon set 0 comes from the main unit's weapon effect and set 1, added only when a
		// transform exists, from the transform's effect. Set 0 and its first weapon become the
		// current ones.
		m_weapons.Add(new WeaponSetV3(WeaponHolderV3.createObjectDummey(this, manager, MachineV3.m_unit.getWeaponEffect())));

		if (m_transform != null)
		{
			m_weapons.Add(new WeaponSetV3(WeaponHolderV3.createObjectDummey(this, manager, m_transform.getWeaponEffect())));
		}

		m_currentWep = m_weapons[0];
		m_weapon = ((WeaponSetV3)m_currentWep).m_wepList[0];

		// The initial search range is the first weapon's attack area: range times the rarity
		// multiplier, plus half the wake value when the unit needs wake.
		m_appreciation = getWeaponAttackArea(m_weapon);
		// Aces start from the ace HP value and other units from normal HP. drawLife and
		// buffRepair_func divide by the same maximum.
		if (m_IsAceUnit)
		{
			m_nowHP = MachineV3.getAceHP();
		}
		else
		{
			m_nowHP = MachineV3.getHP();
		}
		m_hitFlag = hit;
		// The use counts keep slot order 0–4 = ability1, ability2, ability3, part, ability4,
		// matching getOpObjects. getOpObjects(true) treats a count of 0 as used up.
		m_useAbilityNums[0] = MachineV3.m_ability1.getUseNum();
		m_useAbilityNums[1] = MachineV3.m_ability2.getUseNum();
		m_useAbilityNums[2] = MachineV3.m_ability3.getUseNum();
		m_useAbilityNums[3] = MachineV3.m_part.getUseNum();
		m_useAbilityNums[4] = MachineV3.m_ability4.getUseNum();
		// Takes the blow object from the first option slot whose ID creates one; the loop stops as
		// soon as m_blowObject is non-null.
		for (int i = 0; i < opList.Length && m_blowObject == null; i++)
		{
			m_blowObject = BlowObject.createObject(opList[i].getID());
		}
		// Break-repair counts are copied only for skills that exist, so the counters of missing
		// skills keep whatever value they already had.
		if (MachineV3.main_sub_skill != null)
		{
			main_sub_skill_num = MachineV3.main_sub_skill.break_repair_num;
		}
		if (MachineV3.sub1_skill != null)
		{
			sub_skill_num_1 = MachineV3.sub1_skill.break_repair_num;
		}
		if (MachineV3.sub2_skill != null)
		{
			sub_skill_num_2 = MachineV3.sub2_skill.break_repair_num;
		}
		if (MachineV3.sub3_skill != null)
		{
			sub_skill_num_3 = MachineV3.sub3_skill.break_repair_num;
		}
		m_opIcon = OpIconObjectV3.createObject(MachineV3.m_part);
		// -1 marks permanent tension when any option is always bullish. setTensionMax never
		// overwrites it, dedCheck only zeroes positive values, and getAttackSpeed treats any
		// non-zero value, -1 included, as the ×1.5 boost.
		if (Array.Exists(opList, v => v.isAlwaysBullishess() == true))
		{
			m_tensionMax = -1;
		}

		// FireResearve starts at -1; this class only sets it.
		IsManualOperation = false;
		FireResearve = -1;
	}

	/// <summary>
	/// Typed view of m_machine. The constructor assigns both from the same copy, so changes made
	/// through either one are seen by the other.
	/// </summary>
	public MachineParameter_V3 MachineV3 { get; set; }
	public UnitManagerV3 _UnitManagerV3 { get; set; }
	public bool IsManualOperation { get; set; }
	public int FireResearve { get; set; }


	/// <summary>
	/// Builds the sprite animations. It must run after construction and before anything reads
	/// draw_obj through move_obj, because move_obj is created here and faces m_way.
	/// </summary>
	public void loadAnim()
	{
		string anim_path = null;
		// Maps a unit object to its animation file. A graphic ID of 0 or 30000000 means the unit's
		// own ID is used instead, e.g. ID 123 with graphic 0 gives "…anim/123_a.bytes".
		Func<UnitObject, string> analyzer = u =>
		{
			var imageId = u.getGraphicID();
			return GameResourcesRoot.UNIT_PATH + "anim/" + ((imageId == 0 || imageId == 30000000) ? u.getID() : imageId) + "_a.bytes";
		};
		anim_path = analyzer(MachineV3.m_unit);

		// An ace replaces the normal path with the animation of its weapon 0. Any path missing
		// from the archive falls back to the shared 30000000 animation file.
		if (m_IsAceUnit)
		{
			anim_path = GameResourcesRoot.UNIT_PATH + "anim/" + BattleData_V3.Instance.GetWeponAnimation(MachineV3.m_unitAce, (byte)0) + "_a.bytes";
		}
		if (!FileLoader.isFileInArchive(anim_path))
		{
			anim_path = GameResourcesRoot.UNIT_PATH + "anim/30000000_a.bytes";
		}
		move_obj = new SpriteAnimeObject();
		move_obj.LoadFromFile(anim_path);
		move_obj.ChangeSeq(m_way);
		move_obj.Update();
		// A transform sprite is created only when its file exists; otherwise move_sub_obj keeps
		// its previous value.
		if (m_transform != null)
		{
			anim_path = analyzer(m_transform);
			if (FileLoader.isFileInArchive(anim_path))
			{
				move_sub_obj = new SpriteAnimeObject();
				move_sub_obj.LoadFromFile(anim_path);
				move_sub_obj.ChangeSeq(m_way);
				move_sub_obj.Update();
			}
		}
		// Ace weapon 1 and 2 sprites fall back to anim_path when their file is absent. By then
		// anim_path holds the transform path if a transform exists, otherwise the main path.
		if (m_IsAceUnit)
		{
			draw_obj_wep2 = new SpriteAnimeObject();
			string path = GameResourcesRoot.UNIT_PATH + "anim/" + BattleData_V3.Instance.GetWeponAnimation(MachineV3.m_unitAce, (byte)1) + "_a.bytes";
			if (!FileLoader.isFileInArchive(path))
			{
				path = anim_path;
			}
			draw_obj_wep2.LoadFromFile(path);
			draw_obj_wep2.ChangeSeq(m_way);
			draw_obj_wep2.Update();

			draw_obj_wep3 = new SpriteAnimeObject();
			path = GameResourcesRoot.UNIT_PATH + "anim/" + BattleData_V3.Instance.GetWeponAnimation(MachineV3.m_unitAce, (byte)2) + "_a.bytes";
			if (!FileLoader.isFileInArchive(path))
			{
				path = anim_path;
			}
			draw_obj_wep3.LoadFromFile(path);
			draw_obj_wep3.ChangeSeq(m_way);
			draw_obj_wep3.Update();
		}
	}
	/// <summary>
	/// Creates the stun overlay once, chosen by unit size: S gets none, while M, L and XL each load
	/// their own attack-effect file. The null check means an existing overlay is kept.
	/// </summary>
	public void createPalsyAnim()
	{
		if(m_damageAnim == null) {
			switch(MachineV3.m_unit.getSize()) {
				case (byte)PrilaLio.GameConnectProt.CampData.SIZE.SIZE_S: {
					break;
				}
				case (byte)PrilaLio.GameConnectProt.CampData.SIZE.SIZE_M: {
					m_damageAnim = new SpriteAnimeObject();
					m_damageAnim.LoadFromFile(GameResourcesRoot.EFFECT_PATH + "attack/3017_a.bytes");
					m_damageAnim.ChangeSeq(0);
					break;
				}
				case (byte)PrilaLio.GameConnectProt.CampData.SIZE.SIZE_L: {
					m_damageAnim = new SpriteAnimeObject();
					m_damageAnim.LoadFromFile(GameResourcesRoot.EFFECT_PATH + "attack/3018_a.bytes");
					m_damageAnim.ChangeSeq(0);
					break;
				}
				case (byte)PrilaLio.GameConnectProt.CampData.SIZE.SIZE_XL: {
					m_damageAnim = new SpriteAnimeObject();
					m_damageAnim.LoadFromFile(GameResourcesRoot.EFFECT_PATH + "attack/3019_a.bytes");
					m_damageAnim.ChangeSeq(0);
					break;
				}
			}
		}
	}
	/// <summary>
	/// Factory for a weapon of the given effect ID. It reads that row from the manager's attack
	/// animation database, loads it and lets param.type choose the weapon class. A null p is
	/// replaced by a default AddParam.
	/// </summary>
	public WeaponInterface createWeapon( int effectid, UnitManager manager, WeaponInterface.AddParam p )
	{
		if( p == null )
		{
			p = new WeaponInterface.AddParam();
		}
		BattleAnimetionData data = new BattleAnimetionData();
		data.param.createCsvReader( manager.m_attackAnimDatabase, effectid );
		data.load();
		// Several codes share a class and differ only by a flag, e.g. 1 and 34 are both close
		// weapons with false/true, and 9 and 10 both build a line-flagged large beam.
		switch( data.param.type )
		{
		case 1:
			return CloseWeaponV3.createObject( data, this, p, false );
		case 2:
			return WeaponTesterV3.createObject( data, this, p );
		case 3:
			return WideWeaponType1V3.createObject( data, this, p );
		case 4:
			return WideWeaponType2V3.createObject( data, this, p );
		case 5:
			return WideWeaponType3V3.createObject( data, this, p );
		case 6:
			return FunnelWeaponV3.createObject( data, this, p, false );
		case 7:
			return HammerWeaponV3.createObject ( data, this, p );
		case 8:
			return LargeBeamWeaponV3.createObject( data, this, p, LargeBeamWeaponV3.Flag.FLAG_ALL );
		case 9:
			return LargeBeamWeaponV3.createObject( data, this, p, LargeBeamWeaponV3.Flag.FLAG_LINE );
		case 10:
			return LargeBeamWeaponV3.createObject( data, this, p, LargeBeamWeaponV3.Flag.FLAG_LINE );
		case 11:
			return AllRangeWeaponV3.createObject ( data, this, p );
		case 12:
			return RodWeaponV3.createObject( data, this, p );
		case 13: 
			return LandingWideWeaponV3.createObject( data, this, p );
		case 14:
			return LandingWideWeapon2V3.createObject( data, this, p );
		case 15:
			return LandingWideWeapon3V3.createObject( data, this, p );
		case 16:
			return FeatherWeaponType1.createObject(data, this, p);
		case 17:
			return FeatherWeaponType2.createObject(data, this, p);
		case 22:
			return FingerWeaponV3.createObject(data, this, p);
		case 26:
			return AreaCloseWeaponV3.createObject (data, this, p );
		case 27:
			return SphereBulletWeaponV3.createObject( data, this, p, false );
		case 28:
			return FunnelWeaponV3.createObject( data, this, p ,true);
		case 29:
			return LandingWideWeaponType2V3.createObject( data, this, p);
		case 30:
			return LandingWideWeaponType22V3.createObject( data, this, p);
		case 31:
			return LandingWideWeaponType23V3.createObject( data, this, p);
		case 32:
			return RandomHitRifleV3.createObject( data, this, p, false );
		case 33:
			return RandomHitRifleV3.createObject( data, this, p, true );
		case 34:
			return CloseWeaponV3.createObject( data, this, p, true );
		case 35:
			return AssaultWeaponV3.createObject( data, this, p);
		case 36:
			return LandingWideWeaponType24V3.createObject( data, this, p);
		case 37:
			return LandingWideWeaponType25V3.createObject( data, this, p);	
		case 38:
			return LandingWideWeaponType26V3.createObject( data, this, p);
		case 39:
			return LargeBeamWeaponV3.createObject( data, this, p, LargeBeamWeaponV3.Flag.FLAG_NONE );
		case 40:
			return SphereBulletWeaponV3.createObject( data, this, p, true );
		case 41:
			return MultiLargeBeamWeaponV3.createObject( data, this, p, false );
		case 42:
			return MultiLargeBeamWeaponV3.createObject( data, this, p, true );
		case 43:
			return BeamFunnelWeaponV3.createObject( data, this, p, false, 0 );
		case 44:
			return BeamFunnelWeaponV3.createObject( data, this, p, true, 0 );
		case 45:
			return BeamFunnelWeaponV3.createObject( data, this, p, false, 1 );
		case 46:
			return BeamFunnelWeaponV3.createObject( data, this, p, true, 1 );
		case 47:
			return OptionWeaponV3.createObject( data, this, p, OptionWeaponV3.OptionType.TYPE_MFS );
		case 48:
			return OptionWeaponV3.createObject( data, this, p, OptionWeaponV3.OptionType.TYPE_BMR );
		case 49:
			return OptionWeaponV3.createObject( data, this, p, OptionWeaponV3.OptionType.TYPE_ML );
		case 50:
			return OptionWeaponV3.createObject( data, this, p, OptionWeaponV3.OptionType.TYPE_MBBS );
		case 51:
			return ForceFix.FixedAllRangeWeaponV3.createObject( data, this, p );
		case 52:
			return ForceFix.FixedFunnelWeaponV3.createObject( data, this, p ,false);
		case 53:
			return ForceFix.FixedFunnelWeaponV3.createObject( data, this, p ,true);
		case 54:
			return FingerWeaponExV3.createObject(data, this, p);
        case 55:
            return MultiLandingWideWeaponV3.createObejct(data, this, p);
		case 56:
			return FunnelChargeWeaponV3.createObject(data, this, p);
		case 57:
			return FinFunnelWeaponV3.createObject(data, this, p, true);
		case 58:
			return GNLauncherWeaponV3.createObject(data, this, p);
		case 59:
			return SFRFireV3.createObject(data, this, p);
		case 90:
			return RaidBossClose.createObject(data, this, p);
		case 99:
			return RaidBossAnimWeapon.createObject(data, this, p);
		// Any type code not listed here, 18–21 and 23–25 among them, becomes a dummy weapon;
		// attackFunc skips dummies, so such a weapon never attacks.
		default:
			return DummyWeaponV3.createObject( data, this, p );
		}
	}
	/// <summary>
	/// Drives death in three stages. The first call with HP ≤ 0 starts either a scripted break
	/// (BREAK_WAIT) or the death animation (DED_ANIM). Later calls in DED_ANIM wait for the break
	/// animation to end and then set DED. DED and BREAK_WAIT are left untouched.
	/// </summary>
	public override void dedCheck()
	{
		if (m_state == BattleParameterUtil.UNIT_STATE_DED || m_state == BattleParameterUtil.UNIT_STATE_BREAK_WAIT)
		{
			return;
		}
		// While the death animation plays, HP and damage tint stay zeroed and docked units are
		// killed. An enemy is reported to BattleCheckerV3 only once m_breakObj finishes, right
		// before the state becomes DED.
		if (m_state == BattleParameterUtil.UNIT_STATE_DED_ANIM)
		{
			m_nowHP = 0;
			m_colorAdd = 0;
			m_damageColor = 0;
			m_damageIndex = 0;
			for (int i = 0; i < m_repair.Count; i++)
			{
				m_repair[i].m_nowHP = 0;
				m_repair[i].m_state = BattleParameterUtil.UNIT_STATE_DED;
			}
			if (m_breakObj.isEnd())
			{
				if (m_army == (byte)GameParameter.CampId.ENEMY)
				{
					BattleCheckerV3.addBreak(this);
				}
				m_state = BattleParameterUtil.UNIT_STATE_DED;
			}
			return;
		}
		// First death pass: it drops fire animations, the ship link and the special animation,
		// ends the buff, clears positive tension and kills every unit docked in this one. This
		// path runs only once, because the state set below makes the earlier checks return on
		// later calls.
		if (m_nowHP <= 0)
		{
			m_fireAnims.Clear();
			m_returnShip = null;
			m_superAnim = null;
			spBuffEnd();
			if (m_tensionMax > 0)
			{
				m_tensionMax = 0;
			}
			for (int i = 0; i < m_repair.Count; i++)
			{
				m_repair[i].m_nowHP = 0;
				m_repair[i].m_state = BattleParameterUtil.UNIT_STATE_DED;
			}

			// Break counters: ENEMY raises m_enemyBreakNum, and every other army, NPCs included,
			// raises m_playerBreakNum.
			if (m_army == (byte)GameParameter.CampId.ENEMY)
			{
				_UnitManagerV3.m_enemyBreakNum++;
			}
			else
			{
				_UnitManagerV3.m_playerBreakNum++;
			}
			UnitManagerV3 manager = _UnitManagerV3;
			ScriptManagerV3 script = (ScriptManagerV3)BattleScene.getScriptManager();
			// The label is "break_unit_" plus the unit number padded to two digits, e.g. unit 5 →
			// "break_unit_05". When the script defines it, the unit waits in BREAK_WAIT and gets a
			// size-based damage overlay instead of the death animation.
			if (script != null && script.isLabel("break_unit_" + string.Format("{0:00}", m_id)))
			{

				m_state = BattleParameterUtil.UNIT_STATE_BREAK_WAIT;
				m_colorAdd = 0;
				m_damageColor = 0;
				m_nowHP = 0;
				m_damageIndex = 0;
				manager.updateTarget();

				switch(MachineV3.m_unit.getSize()) {
					case (byte)PrilaLio.GameConnectProt.CampData.SIZE.SIZE_S: {
						break;
					}
					case (byte)PrilaLio.GameConnectProt.CampData.SIZE.SIZE_M: {
						m_damageAnim = new SpriteAnimeObject();
						m_damageAnim.LoadFromFile(GameResourcesRoot.EFFECT_PATH + "attack/3017_a.bytes");
						m_damageAnim.ChangeSeq(0);
						break;
					}
					case (byte)PrilaLio.GameConnectProt.CampData.SIZE.SIZE_L: {
						m_damageAnim = new SpriteAnimeObject();
						m_damageAnim.LoadFromFile(GameResourcesRoot.EFFECT_PATH + "attack/3018_a.bytes");
						m_damageAnim.ChangeSeq(0);
						break;
					}
					case (byte)PrilaLio.GameConnectProt.CampData.SIZE.SIZE_XL: {
						m_damageAnim = new SpriteAnimeObject();
						m_damageAnim.LoadFromFile(GameResourcesRoot.EFFECT_PATH + "attack/3019_a.bytes");
						m_damageAnim.ChangeSeq(0);
						break;
					}
				}
				m_palsy = false;
				m_spAttackStart = false;
				// Finds this unit's index in its army list by unit number. If none matches, index
				// ends equal to the list's Count.
				int index = 0;
				if (m_army == (byte)GameParameter.CampId.PLAYER)
				{
					for (index = 0; index < manager.m_playerUnits.Count; index++)
					{
						if (((BattleUnitV3)manager.m_playerUnits[index]).m_id == m_id)
						{
							break;
						}
					}
				}
				else
				{
					for (index = 0; index < manager.m_enemyUnits.Count; index++)
					{
						if (((BattleUnitV3)manager.m_enemyUnits[index]).m_id == m_id)
						{
							break;
						}
					}
				}
				// Queues three events: a camera move to the unit (y offset −240), the break
				// script, and a camera return to the manager's saved offset, target and army. The
				// last arguments are 2200, 2100 and 700.
				BattleScene.getEventManager().setEventObject (CameraSetEventV3.createObject (manager, m_pos.y - 240f, index, m_army, false, 2200));
				BattleScene.getEventManager().setEventObject (ScriptEventObjectV3.createObject (script, "break_unit_" + string.Format("{0:00}", m_id), manager, 2100));
				BattleScene.getEventManager().setEventObject (ReturnCameraObjectV3.createObject (manager, manager.m_offset, manager.m_cameraTarget, manager.m_cameraArmy, true, 700));

			}
			else
			{
				// Unscripted death: the state becomes DED_ANIM and setDedState() starts the break
				// animation that the DED_ANIM branch waits on. Only player and enemy units get a
				// guide message.
				m_state = BattleParameterUtil.UNIT_STATE_DED_ANIM;
				m_colorAdd = 0;
				m_damageColor = 0;
				m_nowHP = 0;
				m_damageIndex = 0;
				setDedState();
				manager.updateTarget();
				if (m_army == (byte)GameParameter.CampId.PLAYER)
				{
					if (m_IsAceUnit){
						BattleScene.addGuideMessage(MachineV3.m_unitAce.getName() + "が撃破されました。");
						BattleSceneV3._battleSceneV3Main.SetUnitAbility(false);
					}else {
						BattleScene.addGuideMessage(MachineV3.m_unit.getName() + "が撃破されました。");
					}
					// Losing a player ship forces its group to retreat. The group is the eight
					// unit numbers starting at the ship's, e.g. ship 9 covers 9..16.
					if (MachineV3.isShip())
					{
						BattleScene.addGuideMessage("母艦が撃破されたため撤退します。");

						int shipGroupNumber = m_id;
						//撃破されたユニットが母艦ならば、同グループの子機を強制撤退させる
						foreach (BattleUnitV3 me in manager.m_playerUnits)
						{
							// Units are skipped when outside the group, when they have unit ID 0,
							// or when their full HP value (ace or normal) is 0; ships and dead
							// units are skipped below as well.
							if (me.m_id < shipGroupNumber || me.m_id >= shipGroupNumber + 8 || me.get_unit_id() == 0)
							{
								continue;
							}
							if (me.m_IsAceUnit)
							{
								if (me.MachineV3.getAceHP() == 0)
								{
									continue;
								}
							}
							else
							{
								if (me.MachineV3.getHP() == 0)
								{
									continue;
								}
							}
							// Retreating units reset to sequence 0 and lose target, support and
							// priority. update() and checkTarget() return at once for RETREAT, so
							// this state is final here.
							if (!me.MachineV3.isShip() && me.m_state != BattleParameterUtil.UNIT_STATE_DED)
							{
								me.draw_obj.ChangeSeq(0);
								me.m_state = BattleParameterUtil.UNIT_STATE_RETREAT;
								me.m_target = null;
								me.m_support = null;
								me.m_priorty = false;
							}
						}
					}
				}
				else if (m_army == (byte)GameParameter.CampId.ENEMY)
				{
					BattleScene.addGuideMessage(MachineV3.m_unit.getName() + "を撃破しました。");
				}
				return;
			}
		}
	}

	/// <summary>
	/// Places and advances the sprites. The unit, break and damage sprites sit at m_pos shifted up
	/// by 15 plus the shake offset picked by m_damageIndex.
	/// </summary>
	public override void updateAnimation()
	{
		if (chenge)
		{
			draw_obj.ChangeSeq(m_way);
			chenge = false;
		}
		// damageOffsetx/y are indexed by m_damageIndex, which must stay inside those tables;
		// dedCheck and resetUnitState reset it to 0.
		draw_obj.m_pos.x = m_pos.x + damageOffsetx[m_damageIndex];
		draw_obj.m_pos.y = m_pos.y - 15 + damageOffsety[m_damageIndex];
		draw_obj.m_pos.z = -0.5f;
		draw_obj.m_scale.x = drawSize();
		draw_obj.m_scale.y = drawSize();
		draw_obj.m_scale.z = 1.0f;
		// A current weapon of type 99 freezes the body animation (speed 0); every other case, and
		// no weapon at all, plays at normal speed.
		if (m_weapon != null)
		{
			if (m_weapon.getParam().param.type != 99)
			{
				draw_obj.m_speed = 1.0f;
			}
			else
			{
				draw_obj.m_speed = 0.0f;
			}
		}
		else
		{
			draw_obj.m_speed = 1.0f;
		}
		draw_obj.Update();
		if (dedAnimPlay)
		{
			m_breakObj.m_pos.x = m_pos.x + damageOffsetx[m_damageIndex];
			m_breakObj.m_pos.y = m_pos.y - 15 + damageOffsety[m_damageIndex];
			m_breakObj.m_pos.z = -0.5f;
			m_breakObj.m_scale.x = drawSize();
			m_breakObj.m_scale.y = drawSize();
			m_breakObj.m_scale.z = 1.0f;
			m_breakObj.m_speed = 1.0f;
			m_breakObj.Update();
		}
		updateFireAnim();
		if (m_damageAnim != null)
		{
			m_damageAnim.m_pos.x = m_pos.x + damageOffsetx[m_damageIndex];
			m_damageAnim.m_pos.y = m_pos.y - 15 + damageOffsety[m_damageIndex];
			m_damageAnim.m_pos.z = -0.5f;
			m_damageAnim.m_scale.x = 1.0f;
			m_damageAnim.m_scale.y = 1.0f;
			m_damageAnim.m_scale.z = 1.0f;
			m_damageAnim.m_speed = 1.0f;
			// While stunned the overlay animation still advances but with its sound flag turned
			// off.
			if (m_palsy)
			{
				m_damageAnim.setSeFlag(false);
			}
			m_damageAnim.Update();
		}
		// The run-start animation is dropped once it ends, and while it lives it follows draw_obj
		// offset 0.1 in z. The special animation follows the same way but is never dropped here.
		if (m_runStartAnime != null)
		{
			if (m_runStartAnime.isEnd())
			{
				m_runStartAnime = null;
			}
			else
			{
				m_runStartAnime.m_pos.x = draw_obj.m_pos.x;
				m_runStartAnime.m_pos.y = draw_obj.m_pos.y;
				m_runStartAnime.m_pos.z = draw_obj.m_pos.z - HIT_POWER_SUB_LIMIT;
				m_runStartAnime.Update();
			}
		}
		if (m_superAnim != null)
		{
			m_superAnim.m_pos.x = draw_obj.m_pos.x;
			m_superAnim.m_pos.y = draw_obj.m_pos.y;
			m_superAnim.m_pos.z = draw_obj.m_pos.z - HIT_POWER_SUB_LIMIT;
			m_superAnim.Update();
		}
	}

	/// <summary>
	/// Computes the wanted next position m_move for this tick. Knockback comes first, then stun or
	/// special-attack locks, then abilities, command mode, support following, waypoint moves or the
	/// AI. Dead and repairing units leave m_move as it is.
	/// </summary>
	public override void moveUpdate()
	{
		if (m_nowHP <= 0 || m_state == BattleParameterUtil.UNIT_STATE_REPAIR)
		{
			return;
		}
		// Type 99 weapons pin the unit: knockback does not decay and the method returns before any
		// movement logic.
		bool isAttackBeamAnim = m_weapon != null && m_weapon.m_data.param.type == 99;

		// Knockback pushes along m_movePowerVec, scaled by a decaying power, e.g. vector (10,0) at
		// power 0.8 aims 8 units right of m_pos. Power reaching the 0.1 limit is zeroed, and
		// m_move then keeps its last value for this tick.
		if (!isAttackBeamAnim && m_moveHitPower > 0.0f)
		{
			m_moveHitPower *= HIT_POWER_SUB;
			if (m_moveHitPower <= HIT_POWER_SUB_LIMIT)
			{
				m_moveHitPower = 0.0f;
			}
			else
			{
				m_move.x = m_pos.x + m_movePowerVec.x * m_moveHitPower;
				m_move.y = m_pos.y + m_movePowerVec.y * m_moveHitPower;
			}
			// Stunned or special-attacking units may still be pushed, so knockback is clamped and
			// kept instead of being reset to m_pos as below.
			if (m_palsy)
			{
				keepArea(ref m_move);
				return;
			}
			if (m_spAttackStart)
			{
				keepArea(ref m_move);
				return;
			}
		}
		// Without knockback, stun and special attack pin the unit to its current position.
		if (m_palsy)
		{
			m_move.copy(m_pos);
			return;
		}
		if (m_spAttackStart)
		{
			m_move.copy(m_pos);
			return;
		}
		if(isAttackBeamAnim)
		{
			return;
		}
		// The pointer animation runs while the unit is walking to a point with no target, or has a
		// support partner or a target.
		if (m_target == null && m_state == BattleParameterUtil.UNIT_STATE_MOVE_POINT
		 || m_support != null || getTarget() != null)
		{
			pointerAnimTime++;
			if (pointerAnimTime >= BattleParameterUtil.POINTER_ANIM_TIME_MAX)
			{
				pointerAnimTime = 0.0f;
			}
		}
		if (m_fAnimType)
		{
			m_move.copy(m_pos);
			keepArea(ref m_move);
			return;
		}
		// Own movement only starts once knockback is over; while power remains, m_move keeps the
		// knockback value and only keepArea is applied.
		if (m_moveHitPower <= 0.0f)
		{
			// An active ability that moves the unit itself takes over. Priority orders skip this
			// check.
			if (!m_priorty && m_actAbility.Exists (v => v.moveUnit (this)))
			{
				return;
			}
			// In command mode 2, player units without a priority order and not in runaway mode
			// return here without touching m_move.
			if (!m_priorty && BattleScene.getCommandMode() == 2 && m_army == (byte)GameParameter.CampId.PLAYER && !m_ai.runawayMode)
			{
				return;
			}
			if (getTarget() == null)
			{
				// Support follow: the gap is measured between the two circle edges. Within 50 the
				// unit stops and clears its state, otherwise it walks toward the partner.
				if(m_support != null)
				{
					Vector2 dir = m_support.m_pos - m_pos;
					float length = Vector2.lenght(dir) - (getSize() + ((BattleUnitV3)m_support).getSize());
					if(length <= 50)
					{
						m_state = BattleParameterUtil.UNIT_STATE_NONE;
						m_move.copy(m_pos);
						return;
					}
					else
					{
						moveFor(m_support.m_pos);
						return;
					}
				}

				// With no target or support: runaway units stand still, units in MOVE_POINT walk
				// to m_temp, and player units in command mode 1 or 4 walk straight to y = −1 or y
				// = 961 while keeping their x.
				if (m_ai.runawayMode)
				{
					m_move.copy(m_pos);
				}
				else if (m_state == BattleParameterUtil.UNIT_STATE_MOVE_POINT ||
						(m_army == (byte)GameParameter.CampId.PLAYER && BattleScene.getCommandMode() == 1 ||
						 m_army == (byte)GameParameter.CampId.PLAYER && BattleScene.getCommandMode() == 4))
				{
					if (m_state != BattleParameterUtil.UNIT_STATE_MOVE_POINT)
					{
						if (m_army == (byte)GameParameter.CampId.PLAYER &&
							BattleScene.getCommandMode() == 1)
						{
							m_temp.copy(m_pos.x, -1f);
						}
						else if (m_army == (byte)GameParameter.CampId.PLAYER &&
							BattleScene.getCommandMode() == 4)
						{
							m_temp.copy(m_pos.x, 961f);
						}


					}
					// Arrival needs the distance to fall to 0.001 or less. moveFor's step is
					// capped at the remaining distance, so the last step lands exactly on m_temp
					// and the next call finishes here.
					Vector2 dir = m_temp - m_pos;
					float length = Vector2.lenght(dir);
					if (length <= 0.001f) 
					{
						chenge = true;
						m_priorty = false;
						m_state = BattleParameterUtil.UNIT_STATE_NONE;
						m_move.copy(m_pos);
						return;
					}
					moveFor(m_temp);
				}
				else
				{
					m_move.copy(m_pos);
				}
			}
			else
			{
				((UnitAISystemV3)m_ai).update();
			}
		}

		// Every path that falls through ends clamped to the map; the early returns above leave
		// m_move without this clamp unless they applied keepArea themselves.
		keepArea(ref m_move);
	}

	/// <summary>
	/// Keeps a position inside the map by the unit's size. x is held in [size, width − size] and y
	/// in [0.8·size, height − 0.8·size], e.g. size 20 on width 1000 allows x 20..980.
	/// </summary>
	private void keepArea(ref Vector2 pos)
	{
		pos.x = Common.CLAMP(_UnitManagerV3.MAP_WIDTH_SIZE - getSize(), getSize(), pos.x);
		pos.y = Common.CLAMP(_UnitManagerV3.MAP_HEIGHT_SIZE - getSize() * HIT_POWER_SUB, getSize() * HIT_POWER_SUB, pos.y);
	}

	/// <summary>
	/// Sets m_move one speed step toward pos and, unless m_noWay is set, turns the unit to face it.
	/// A zero vector or m_noMove leaves m_move equal to m_pos.
	/// </summary>
	public void moveFor(Vector2 pos)
	{
		Vector2 dir = pos - m_pos;
		if (dir.x == 0.0f && dir.y == 0.0f)
		{
			m_move.copy(m_pos);
			return;
		}
		// Facing codes: 1 = +x, 2 = −x, 0 = +y, 3 = −y. The larger axis wins and a tie goes to y,
		// e.g. dir (3,−5) gives 3. A change sets chenge so updateAnimation switches the sequence.
		if (!m_noWay)
		{
			byte way = 0;
			if (Common.ABS(dir.x) > Common.ABS(dir.y)) 
			{
				way = (byte)(dir.x >= 0 ? 1 : 2);
			}
			else
			{
				way = (byte)(dir.y >= 0 ? 0 : 3);
			}
			if(way != m_way)
			{
				m_way = way;
				chenge = true;
			}
		}
		if(m_noMove)
		{
			m_move.copy(m_pos);
			return;
		}
		// The step is getMoveSpeed() / distance, capped at 1 so the unit never overshoots. Speed 3
		// over distance 10 moves 30% (3 units); over distance 2 it lands exactly on pos.
		float length = UnityEngine.Mathf.Sqrt(dir.x * dir.x + dir.y * dir.y);
		float moveLength = Common.MIN(getMoveSpeed() / length, 1.0f);
		m_move.copy(m_pos.x + dir.x * moveLength,
				  m_pos.y + dir.y * moveLength );
	}

	/// <summary>
	/// Drops a target whose HP is exactly 0 and clears the priority flag before the AI picks a new
	/// target.
	/// </summary>
	public override void updateTarget()
	{
		if(m_target != null && ((BattleUnitV3)m_target).getNowHP() == 0)
		{
			m_target = null;
			m_priorty = false;
		}
		((UnitAISystemV3)m_ai).updateTarget();
	}
	/// <summary>
	/// Docks the unit when it comes within 10 units, edge to edge, of the ship in m_returnShip. Ace
	/// units, stunned units and special-attacking units never dock. A true result makes update()
	/// stop for this tick.
	/// </summary>
	protected override bool returnShip()
	{
		BattleUnitV3 ship = (BattleUnitV3)m_returnShip;
		if (ship != null && !m_palsy && !m_spAttackStart)
		{
			if (m_IsAceUnit)
			{
				ship = null;
				return false;
			}
			if (m_state != BattleParameterUtil.UNIT_STATE_REPAIR)
			{
				//子機が母艦に着艦が遠くから出来るのを修正(1/4)
				Vector2 dir = m_pos - ship.m_pos;
				// The distance is between the two circle edges and clamped at 0, so overlapping
				// units count as 0.
				float length = Common.MAX(0, Vector2.lenght(dir) - getSize() - ship.getSize());//子機が母艦に着艦が遠くから出来るのを修正(2/4)
				if (length <= 10)
				{
					if (m_IsAceUnit)
					{
						BattleScene.addGuideMessage(MachineV3.m_unitAce.getName() + "が母艦に着艦。ＨＰ回復を行います。");
					}
					else
					{
						BattleScene.addGuideMessage(MachineV3.m_unit.getName() + "が母艦に着艦。ＨＰ回復を行います。");
					}
					// Docking: the state becomes REPAIR and the unit joins the ship's m_repair
					// list, which the ship's repairFunc heals. The 60-tick repairTime sets the
					// minimum time spent docked.
					m_state = BattleParameterUtil.UNIT_STATE_REPAIR;
					repairTime = 60;
					//子機が母艦に着艦が遠くから出来るのを修正(3/4)
					ship.m_repair.Add(this);
					repairCallFunc();
					_UnitManagerV3.updateTarget();
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Counts the special buff down by one per update and ends it when the count reaches 0.
	/// </summary>
	protected override void spBuffFunc()
	{
		if (m_isBuff)
		{
			m_spBuffTime--;
			if (m_spBuffTime <= 0)
			{
				spBuffEnd();
			}
		}
	}

	/// <summary>
	/// Ending the buff replaces ability slot 4 with an empty option (ID 0), so any effect that came
	/// from slot 4 stops with it.
	/// </summary>
	protected override void spBuffEnd()
	{
		MachineV3.m_ability4 = OpObject_V3.createObjectNoSave(0, 0);
		m_spBuffTime = 0;
		m_isBuff = false;
		m_isDamageShow = false;
	}

	/// <summary>
	/// Run by the ship itself: each docked unit gains a rarity-based share of its unit HP per call.
	/// A unit leaves only once it is both full and its 60-tick repairTime has run out.
	/// </summary>
	protected override void repairFunc()
	{
		if (!isShip())
		{
			return;
		}
		for (int i = 0; i < m_repair.Count; i++)
		{
			BattleUnitV3 repairUnit = (BattleUnitV3)m_repair[i];
            MachineParameter_V3 m = repairUnit.MachineV3;            
			// Heal share per call by rarity, e.g. B = 0.0016 of max HP: 10000 HP gains 16 per
			// call, so about 625 calls from empty. Rarities not listed heal 100% at once. The
			// share is then multiplied by this ship's repair speed bonus.
			double repair = 1.0;
			switch (m.m_unit.getRarity())
			{
				case (byte)GameParameter.Rarity.RARITY_D:
                    repair = 0.001f;
					break;
				case (byte)GameParameter.Rarity.RARITY_D_PLUS:
                    repair = 0.00116f;
                    break;
                case (byte)GameParameter.Rarity.RARITY_C:
                    repair = 0.00133f;
                    break;
                case (byte)GameParameter.Rarity.RARITY_C_PLUS:
                    repair = 0.0015f;
                    break;
				case (byte)GameParameter.Rarity.RARITY_B:
                    repair = 0.0016f;
                    break;
				case (byte)GameParameter.Rarity.RARITY_B_PLUS:
                    repair = 0.0018f;
                    break;
				case (byte)GameParameter.Rarity.RARITY_A:
                    repair = 0.002f;
                    break;
				case (byte)GameParameter.Rarity.RARITY_A_PLUS:
                    repair = 0.00216f;
                    break;
            }
            // 回復速度アップOP計算を追加
            repair *= MachineV3.getAddUnit_RepirSpeed();
            long nowHP = m.m_unit.getHp();
			// HP is capped at the docked unit's unit HP, and the (long) cast floors each gain.
			repairUnit.m_nowHP = Math.Min(nowHP, repairUnit.m_nowHP + (long)(nowHP * repair));
			repairUnit.repairTime = (short)Common.MAX(0, repairUnit.repairTime - 1);
			if (repairUnit.m_nowHP >= nowHP && repairUnit.repairTime == 0)
			{
				repairUnit.m_pos.copy(m_pos);
				// The released unit is placed just −y of the ship, at 0.8 × (its size + ship
				// size), e.g. sizes 20 and 40 give an offset of 48.
				repairUnit.m_pos += new Vector2(0, -1) * ((m.m_unit.getSize() + getSize()) * HIT_POWER_SUB);
				//子機が母艦に着艦が遠くから出来るのを修正(4/4)
				repairUnit.m_returnShip = null;
				repairUnit.m_state = BattleParameterUtil.UNIT_STATE_NONE;
				repairUnit.m_priorty = false;
				repairUnit.skipDrawUnit = false;
				repairUnit.no_drawUnit = false;
				repairUnit.dedAnimPlay = false;
				_UnitManagerV3.updateTarget();
				if (m_IsAceUnit)
				{
					BattleScene.addGuideMessage(m.m_unitAce.getName() + "が母艦より出撃。戦線へ復帰します。");
				}
				else
				{
					BattleScene.addGuideMessage(m.m_unit.getName() + "が母艦より出撃。戦線へ復帰します。");
				}
				// Removing at i and stepping i back keeps the loop on the next docked unit after
				// the list shifts.
				m_repair.RemoveAt(i);
				i--;
			}
		}
	}

	/// <summary>
	/// Starts tension for time update calls (600 by default), optionally with the visual event. A
	/// unit in permanent tension (−1) is left unchanged.
	/// </summary>
	public void setTensionMax(int time = 600, bool effect = false)
	{
		if (m_tensionMax == -1)
		{
			return;
		}
		m_tensionMax = time;
		if (effect)
		{
			BattleScene.getEventManager().setEventObject(TensionMaxObjectV3.createObject(this));
		}
	}

	/// <summary>
	/// Distance between the two circle edges, never below 0. attackFunc compares it with weapon
	/// range and minLen.
	/// </summary>
	protected override float getTargetLength(BattleUnit target)
	{
		return Common.MAX(0, Vector2.lenght(m_pos - target.m_pos) - (getSize() + ((BattleUnitV3)target).getSize()));
	}

	/// <summary>
	/// Called when no weapon could fire; it still advances the current weapon and switches the unit
	/// to MOVE_ENEMY.
	/// </summary>
	protected override void noAttackFunc()
	{
        if(m_weapon != null)
        {
            ((WeaponInterfaceV3)m_weapon).update();
        }
		m_state = BattleParameterUtil.UNIT_STATE_MOVE_ENEMY;
	}

	/// <summary>
	/// Alive means the unit has HP, is not dead or dying, and is neither docked nor retreating.
	/// BREAK_WAIT units only count as alive if their HP is non-zero.
	/// </summary>
	public bool isAlive()
	{
		if (m_state == BattleParameterUtil.UNIT_STATE_DED ||
			m_state == BattleParameterUtil.UNIT_STATE_DED_ANIM ||
			m_nowHP == 0 ||
			m_state == BattleParameterUtil.UNIT_STATE_REPAIR ||
			m_state == BattleParameterUtil.UNIT_STATE_RETREAT)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Per-tick logic, in this order: timers, buff, stun, ship docking (which ends the tick), ship
	/// repair, damage, blow, tension, skill combos and option weapons. Attack logic follows only
	/// when isAttack() allows it and no ability, move action or weapon mode stops it.
	/// </summary>
	public override void update(ObjectManager manager)
	{
		//撤退指示も介入不可
		if(m_state == BattleParameterUtil.UNIT_STATE_RETREAT)
		{
			return;
		}
		if (!isActive())
		{
			return;
		}
		// The invincibility timer counts down by one per call and stops at 0.
		if (m_invincibleTimer > 0)
		{
			m_invincibleTimer--;
		}
		spBuffFunc();
		palsyFunc();
		if (returnShip())
		{
			return;
		}
		repairFunc();
		damegeFunc();
		blowFunc();
		tensionMaxFunc();
		skillcombFunc();
		updateOption();
		if (!isAttack())
		{
			return;
		}
		// Active abilities run before the attack; any of them with IsSkipAttack set cancels the
		// attack for this tick.
		m_actAbility.ForEach(v => v.update(this, BattleScene.getObjectManager()));
		if (m_actAbility.Exists(v => v.IsSkipAttack))
		{
			return;
		}
		if (moveActionFunc(manager))
		{
			return;
		}
		if( animetionOnlyWeapon() )
		{
			return;
		}
		if( stopAttackMode() )
		{
			return;
		}
		// A special-attack unit with no target takes the first living unit from unit list 1.
		BattleUnit target = getTarget();
		if (m_spAttackUnit && target == null)
		{
			List<BattleUnit> list = BattleScene.getUnitManager().getArrys(1);
			foreach (BattleUnit virus in list)
			{
				if (virus.isAlive())
				{
					target = virus;
					break;
				}
			}
		}
		if (target == null)
		{
			return;
		}
		// A target that died or docked is dropped, and checkSupport chooses what to do next.
		if (target.m_nowHP <= 0 || target.m_state == BattleParameterUtil.UNIT_STATE_REPAIR)
		{
			m_target = null;
			checkSupport();
			return;
		}
		// Faces the target before attacking, with the same codes as moveFor but a tie between axes
		// going to x. If no weapon fires, the old facing is put back.
		byte way = m_way;
		float dx = target.m_pos.x - m_pos.x;
		float dy = target.m_pos.y - m_pos.y;
		if (Mathf.Abs(dx) < Mathf.Abs(dy))
		{
			if (target.m_pos.y > m_pos.y)
			{
				m_way = 0;
			}
			else
			{
				m_way = 3;
			}
		}
		else
		{
			if (target.m_pos.x > m_pos.x)
			{
				m_way = 1;
			}
			else
			{
				m_way = 2;
			}
		}
		if(!IsManualOperation)
		{
			if(!attackFunc (target, manager))
			{
				noAttackFunc();
				m_way = way;
			}
		}
		else
		{
			if(!attackFunc(target, manager ))
			{
				noAttackFunc();
				m_way = way;
			}
		}
		// The sequence is switched only when it differs, so a running animation is not restarted
		// every call.
		if (draw_obj.GetSeqIndex() != m_way)
		{
			draw_obj.ChangeSeq(m_way);
		}
		checkSupport();
	}
	/// <summary>
	/// Lets each option weapon advance its own state; other weapons are ignored here.
	/// </summary>
	private void updateOption()
	{
		enumWeapons().ForEach(wep =>
		{
			OptionWeaponV3 opt = wep as OptionWeaponV3;
			if (opt != null)
			{
				opt.updateOption();
			}
		});
	}

	public long get_unit_id()
	{
		return MachineV3.m_unit.getID();
	}

	//描画範囲チェック
	public bool check_draw_area()
	{
		// Visible when m_pos lies inside the camera rectangle widened by the unit's size on every
		// side; every draw helper returns early when this fails.
		if(m_pos.x > (IResSceneManager.getCameraOffset().x + BattleSceneV3.v3_width + getSize()) 	//右
			|| m_pos.x < (IResSceneManager.getCameraOffset().x - getSize())							//左
			|| m_pos.y > IResSceneManager.getCameraOffset().y + BattleSceneV3.v3_height + getSize()	//上
			|| m_pos.y < IResSceneManager.getCameraOffset().y - getSize())							//下
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Draws the ground ellipse under the unit in its army colour with RGB halved and alpha kept.
	/// Dead, docked and retreating units get none.
	/// </summary>
	public void drawCircle(float sp_x = 0, float sp_y = 0)
	{
		if (!check_draw_area()) return;
		if (m_nowHP == 0 || m_state == BattleParameterUtil.UNIT_STATE_REPAIR || m_state == BattleParameterUtil.UNIT_STATE_RETREAT)
		{
			return;
		}
		// Colour priority: NPC (index 3) beats ace (5), which beats a player unit in runaway mode
		// (4); otherwise m_army is the index.
		UnitColor color = BattleParameterUtil.ARMY_COLOR[m_army];
		if (m_IsNPCUnit)
		{
			color = BattleParameterUtil.ARMY_COLOR[3];
		}
		else if (m_IsAceUnit)
		{
			color = BattleParameterUtil.ARMY_COLOR[5];
		}
		else if (m_ai.runawayMode && m_army == (byte)GameParameter.CampId.PLAYER)
		{
			color = BattleParameterUtil.ARMY_COLOR[4];
		}
		// An ace's ellipse is 1.5 times larger; its height is always 0.8 of its width.
		float size = getSize();
		if(m_IsAceUnit)
		{
			size *= 1.5f;
		}
		IRes2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH + "battle/round.png",
			-size, -size * BattleParameterUtil.UNIT_ELLIPSE_PARAM,
			size, size * BattleParameterUtil.UNIT_ELLIPSE_PARAM,
			BattleParameterUtil.UNIT_ELLIPSE_PARAM,
			Matrix44.createTranslate(m_pos.x, m_pos.y, 0),
			color.r / 2.0f, color.g / 2.0f, color.b / 2.0f, color.a,
			0, 0, 1, 1);
	}

	/// <summary>
	/// Draws an invisible ellipse (colour alpha 0) at z 0.4, scaled to size by 0.75 size, for depth
	/// only; retreating units still get it.
	/// </summary>
	public override void drawCircleDepth()
	{
		if (!check_draw_area()) return;
		if (m_nowHP == 0 || m_state == BattleParameterUtil.UNIT_STATE_REPAIR)
		{
			return;
		}
		IRes2DManager.drawTest("no", new Color ( 0, 0, 0, 0 ),
			Matrix44.createScale(getSize(), getSize() * 0.75f, 1.0f) * Matrix44.createTranslate(m_pos.x, m_pos.y, 0.4f) );
	}
	/// <summary>
	/// Shows at most one role marker 32 to the right of the unit: guard beats target, which beats
	/// ace. A unit with none of these also gets no ace skill icon.
	/// </summary>
	public void drawUnitTypeIcon()
	{
		if (!check_draw_area()) return;
		if (m_nowHP == 0 || m_state == BattleParameterUtil.UNIT_STATE_REPAIR || m_state == BattleParameterUtil.UNIT_STATE_RETREAT)
		{
			return;
		}
		string str = string.Empty;
		if (m_IsDefenceTargetUnit)
		{
			// 防衛対象
			str = "Image/battleV3UI/guard_icon";
		}
		else if(m_IsDestroyTargetUnit)
		{
			// 撃破対象
			str = "Image/battleV3UI/target_icon";
		}
		else if(m_id == _UnitManagerV3.GetAceUnitmIndexforV3())
		{
			// エース
            str = "Image/battleV3UI/ace_icon";
		}
		else
		{
			return;
		}
        
        IRes2DManager.drawSprite(
            str,
            0, 0, 41, 37,
            0.8f,
            Matrix44.createTranslate(m_pos.x + 32, m_pos.y, -2.0f),
            1.0f, 1.0f, 1.0f, 1.0f,
            0, 0, 1, 1);
        // ace skill icon
        if(MachineV3.m_unitAblity.IsEffectiveAbility())
        {
            IRes2DManager.drawSprite(
                "Image/battleV3UI/ace_skillicon",
                0, 0, 14, 14,
                0.8f,
                Matrix44.createTranslate(m_pos.x - 44, m_pos.y + 18, -2.0f),
                1.0f, 1.0f, 1.0f, 1.0f,
                0, 0, 1, 1);
        }
	}

	/// <summary>
	/// Draws only large-beam fire animations, rotated by each shot's direction. Bit 2 of the
	/// bullet's flip value picks the pass: set for the positive-offset pass, clear for the negative
	/// one.
	/// </summary>
	public override void largeBeamDraw(float offsetz)
	{
		int z = offsetz > 0 ? 2 : 0;
		foreach (SpriteAnimeFirePack p in m_fireAnims)
		{
			SpriteAnimetion.OSpriteInfo pos = getbulletPos(p.m_index);
			if ((pos.m_flip & 2) != z)
			{
				continue;
			}
			LargeBeamWeaponV3 lweapon = p.weapon as LargeBeamWeaponV3;
			if(lweapon != null)
			{
				p.anim.Draw(Matrix44.createRotationZ(p.m_dir) * Matrix44.createTranslate(pos.m_posX + draw_obj.m_pos.x, pos.m_posY + draw_obj.m_pos.y, draw_obj.m_pos.z + offsetz));
			}
		}
	}
    /// <summary>
    /// Draws fire animations of type 11 weapons that have more than one sequence, in the pass
    /// chosen by bit 2 of the flip value as above.
    /// </summary>
    public override void allwayDraw(float offsetz)
    {
        for (int i = 0; i < m_fireAnims.Count; i++)
        {
            SpriteAnimetion.OSpriteInfo pos = getbulletPos(m_fireAnims[i].m_index);
            if (offsetz > 0)
            {
                if ((pos.m_flip & 2) != 2)
                {
                    continue;
                }
            }
            else
            {
                if ((pos.m_flip & 2) == 2)
                {
                    continue;
                }
            }
            // The cast assumes every fire animation's weapon is a WeaponInterfaceV3.
            if(((WeaponInterfaceV3)m_fireAnims[i].weapon).getParam().param.type == 11
            && m_fireAnims[i].anim.GetNumSeq() > 1)
            {
                m_fireAnims[i].anim.Draw(Matrix44.createTranslate(pos.m_posX + draw_obj.m_pos.x, pos.m_posY + draw_obj.m_pos.y, draw_obj.m_pos.z + offsetz));
            }
        }
    }
	/// <summary>
	/// Draws all non-large-beam fire animations, split into passes by bit 2 of the flip value like
	/// the other draw helpers.
	/// </summary>
	public override void  commonDraw(float offsetz){
		for (int i = 0; i < m_fireAnims.Count; i++)
		{
            SpriteAnimeFirePack p = m_fireAnims[i];
            if(p.weapon is LargeBeamWeaponV3)
            {
                continue;
            }
			SpriteAnimetion.OSpriteInfo pos = getbulletPos(p.m_index);
			if (offsetz > 0)
			{
				if ((pos.m_flip & 2) != 2)
				{
					continue;
				}
			}
			else
			{
				if ((pos.m_flip & 2) == 2)
				{
					continue;
				}
			}
			// Multi-sequence animations draw unrotated. Otherwise a body sprite with at most 2
			// sequences uses the fire_dirs2 angle for its current sequence, pristine shots are
			// placed by position only, and the rest use fire_dirs.
			if (p.anim.GetNumSeq() > 1)
			{
                p.anim.Draw(Matrix44.createTranslate(pos.m_posX + draw_obj.m_pos.x, pos.m_posY + draw_obj.m_pos.y, draw_obj.m_pos.z + offsetz));
			}
			else if (draw_obj.GetNumSeq() <= 2)
			{
                p.anim.Draw( Matrix44.createRotationZDeg(BattleUnit.fire_dirs2[draw_obj.GetSeqIndex()]) * Matrix44.createTranslate(pos.m_posX + draw_obj.m_pos.x, pos.m_posY + draw_obj.m_pos.y, draw_obj.m_pos.z + offsetz));
			}
            else if (p.m_isPristine)
			{
                p.anim.m_pos.x = draw_obj.m_pos.x + pos.m_posX;
                p.anim.m_pos.y = draw_obj.m_pos.y + pos.m_posY;
                p.anim.m_pos.z = draw_obj.m_pos.z + offsetz;
                p.anim.Draw();
			}
			else
			{
				p.anim.Draw( Matrix44.createRotationZDeg(BattleUnit.fire_dirs[draw_obj.GetSeqIndex()]) * Matrix44.createTranslate(pos.m_posX + draw_obj.m_pos.x, pos.m_posY + draw_obj.m_pos.y, draw_obj.m_pos.z + offsetz));
			}
		}
	}
	/// <summary>
	/// Draw order: positive-offset weapon passes with depth off, then the tinted body with additive
	/// blending, then the break animation, the negative-offset passes, options, icons and overlays.
	/// Docked units and units outside the camera draw nothing.
	/// </summary>
	public override void draw()
	{
		if (!check_draw_area()) return;
		if (m_state == BattleParameterUtil.UNIT_STATE_REPAIR)
		{
			return;
		}
		IRes2DManager.setDepthEnable(false);
		hummerDraw(1.0f);
		if (!BattleScene.getObjectHide())
		{
			if (m_fireAnims.Count != 0)
			{
				largeBeamDraw(1.0f);
                allwayDraw(1.0f);
                commonDraw (1.0f);
			}
		}
		IRes2DManager.setDepthEnable(true);
		if (!skipDrawUnit && !no_drawUnit)
		{
			if (m_army == (byte)GameParameter.CampId.PLAYER)
			{
				// Additive tint: red = m_damageColor + 2·m_colorAdd², clamped to 0..128, e.g.
				// colorAdd 5 gives 50. Player units add the same value to green and blue, enemies
				// only to blue.
				byte added_red = (byte)Common.CLAMP(128, 0, m_damageColor + m_colorAdd * m_colorAdd * 2);
				draw_obj.color.setR(added_red);
				draw_obj.color.setG((byte)(m_colorAdd * m_colorAdd * 2));
				draw_obj.color.setB((byte)(m_colorAdd * m_colorAdd * 2));
			}
			else
			{
				byte added_red = (byte)Common.CLAMP(128, 0, m_damageColor + m_colorAdd * m_colorAdd * 2);
				draw_obj.color.setR(added_red);
				draw_obj.color.setG(0);
				draw_obj.color.setB((byte)(m_colorAdd * m_colorAdd * 2));
			}
			IRes2DManager.setAddEnable(true);
			draw_obj.Draw(Matrix44.createTranslate(draw_obj.m_pos.x + m_drawOffset.x, draw_obj.m_pos.y + m_drawOffset.y, draw_obj.m_pos.z));
			IRes2DManager.setAddEnable(false);
			// A retreating unit shows only its body and stops here.
			if (m_state == BattleParameterUtil.UNIT_STATE_RETREAT)
			{
				return;
			}
		}
		if (dedAnimPlay)
		{
			m_breakObj.Draw(Matrix44.createTranslate(draw_obj.m_pos.x + m_drawOffset.x, draw_obj.m_pos.y + m_drawOffset.y, draw_obj.m_pos.z));
		}
		if (!BattleScene.getObjectHide())
		{
			IRes2DManager.setDepthEnable(false);
			largeBeamDraw(-1.0f);
            allwayDraw(-1.0f);
            commonDraw (-1.0f);
		}
		hummerDraw(-1.0f);

		drawOption();

		drawOPIcon();
		drawBuffIcon();
		// Overlays need HP and no docking. The run-start animation takes the place of the special
		// animation while it exists.
		if (m_nowHP != 0 && m_state != BattleParameterUtil.UNIT_STATE_REPAIR)
		{
			if (m_damageAnim != null)
			{
				m_damageAnim.Draw();
			}
			if (m_runStartAnime != null)
			{
				m_runStartAnime.Draw();
			}
			else if (m_superAnim != null)
			{
				m_superAnim.Draw();
			}
			if (m_blowObject != null)
			{
				m_blowObject.draw(this);
			}
		}
		IRes2DManager.setDepthEnable(true);
	}

	/// <summary>
	/// Draws the extra visuals of every weapon that implements IOptionWeapon.
	/// </summary>
	private void drawOption()
	{
		enumWeapons().ForEach(wep =>
		{
			IOptionWeapon opt = wep as IOptionWeapon;
			if (opt != null)
			{
				opt.drawOption();
			}
		});
	}

	/// <summary>
	/// HP bar 25 above the unit: a white frame, a 43-wide green bar from x−14 to x+29, and red
	/// covering the lost part from the right. At 75% HP per = 0.25, so the red part is about 10.75
	/// wide. Only unit number 0 applies the sp_x/sp_y shift.
	/// </summary>
	public void drawLife(float sp_x = 0, float sp_y = 0)
	{
		if (!check_draw_area()) return;
		if (m_nowHP == 0 || m_state == BattleParameterUtil.UNIT_STATE_REPAIR || m_state == BattleParameterUtil.UNIT_STATE_RETREAT)
		{
			return;
		}
		float per = 1.0f;
		if(m_IsAceUnit)
		{
			per = 1.0f - (float)((double)m_nowHP / MachineV3.getAceHP());
		}
		else
		{
			per = 1.0f - (float)((double)m_nowHP / MachineV3.getHP());
		}
        if (m_id == 0)
        {
            IRes2DManager.drawLine(m_pos.x - 15 - sp_x, m_pos.y + 25 - sp_y, m_pos.x + 30 - sp_x, m_pos.y + 25 - sp_y, -1.0f, 10, 1, 1, 1, 1);
            IRes2DManager.drawLine(m_pos.x - 14 - sp_x, m_pos.y + 25 - sp_y, m_pos.x + 29 - sp_x, m_pos.y + 25 - sp_y, -1.1f, 8, 0, 1, 0, 1);
            IRes2DManager.drawLine(m_pos.x + 29 - sp_x - per * 43, m_pos.y + 25 - sp_y, m_pos.x + 29 - sp_x, m_pos.y + 25 - sp_y, -1.2f, 8, 1, 0, 0, 1);
        }
        else
        {
            IRes2DManager.drawLine(m_pos.x - 15, m_pos.y + 25, m_pos.x + 30, m_pos.y + 25, -1.0f, 10, 1, 1, 1, 1);
            IRes2DManager.drawLine(m_pos.x - 14, m_pos.y + 25, m_pos.x + 29, m_pos.y + 25, -1.1f, 8, 0, 1, 0, 1);
            IRes2DManager.drawLine(m_pos.x + 29 - per * 43, m_pos.y + 25, m_pos.x + 29, m_pos.y + 25, -1.2f, 8, 1, 0, 0, 1);
        }
	}

	/// <summary>
	/// The option icon is drawn at the sprite position while the unit has HP.
	/// </summary>
	private void drawOPIcon()
	{
		if (m_opIcon == null || m_nowHP <= 0)
		{
			return;
		}
		m_opIcon.draw(draw_obj.m_pos.x, draw_obj.m_pos.y);
	}

	/// <summary>
	/// The buff icon appears only while the buff timer is positive, placed 12 left and 65 above the
	/// sprite.
	/// </summary>
	private void drawBuffIcon()
	{
		if (m_buffIcon == null || m_nowHP <= 0 || m_spBuffTime <= 0)
		{
			return;
		}
		m_buffIcon.draw(draw_obj.m_pos.x - 12, draw_obj.m_pos.y + 65);
	}

	/// <summary>
	/// Draws the range-type icon and a row of buff markers. The sequence is 17 for battle type 0,
	/// otherwise 13 plus the base attribute capped at 4.
	/// </summary>
	public void drawIcon(float sp_x = 0, float sp_y = 0)
	{
		if (!check_draw_area()) return;
		if (m_nowHP == 0 || m_state == BattleParameterUtil.UNIT_STATE_REPAIR || m_state == BattleParameterUtil.UNIT_STATE_RETREAT)
		{
			return;
		}
		short type = (short)(GameParameter.WeaponRangeSetting.getBaseAttribute(MachineV3.getBattleType()) >= 4 ? 4 : GameParameter.WeaponRangeSetting.getBaseAttribute(MachineV3.getBattleType()));
		// Raid bosses with a large beam weapon, and units flagged with m_advantage, always show
		// the type-4 icon.
		if ((isRaidBoss() && enumWeapons().Exists(w => w is LargeBeamWeapon)) || m_advantage) type = 4;
        if (m_id == 0)
        {
            m_icon_obj.drawSetSequenceAndTime((short)(MachineV3.getBattleType() == 0 ? 17 : 13 + type), 0, Matrix44.createTranslate(m_pos.x - 30 - sp_x, m_pos.y + 18 - sp_y, -1.2f));
        }
        else
        {
            m_icon_obj.drawSetSequenceAndTime((short)(MachineV3.getBattleType() == 0 ? 17 : 13 + type), 0, Matrix44.createTranslate(m_pos.x - 30, m_pos.y + 18, -1.2f));
        }
		if (BattleScene.getBattleAnim() != null)
		{
			SpriteAnimeObject anim = BattleScene.getBattleAnim();
			bool depth = IRes2DManager.getDepthEnable();
			IRes2DManager.setDepthEnable(false);
			// Each active buff marker takes the next 15-unit slot from x−30, e.g. critical-up
			// alone sits at −30 while cancel plus critical-up sit at −30 and −15. The depth
			// setting is restored afterward.
			int adder = -30;
			if (m_three_way_cancel)
			{
				anim.drawSetSequenceAndTime(40, 0, Matrix44.createTranslate(m_pos.x + adder, m_pos.y + 30, 0));
				adder += 15;
			}
			if (m_skillAddSpeed > 0.0f)
			{
				anim.drawSetSequenceAndTime(39, 0, Matrix44.createTranslate(m_pos.x + adder, m_pos.y + 30, 0));
				adder += 15;
			}
			if (m_isUpCritical)
			{
				anim.drawSetSequenceAndTime(41, 0, Matrix44.createTranslate(m_pos.x + adder, m_pos.y + 30, 0));
				adder += 15;
			}
			if (m_isUpHit)
			{
				anim.drawSetSequenceAndTime(60, 0, Matrix44.createTranslate(m_pos.x + adder, m_pos.y + 30, 0));
				adder += 15;
			}
			if (m_isReduceShock)
			{
				anim.drawSetSequenceAndTime(61, 0, Matrix44.createTranslate(m_pos.x + adder, m_pos.y + 30, 0));
				adder += 15;
			}
			IRes2DManager.setDepthEnable(depth);
		}
	}

	/// <summary>
	/// Level text 19 above the unit; only unit number 0 applies the sp_x/sp_y shift.
	/// </summary>
	public void drawLv(float sp_x = 0, float sp_y = 0)
	{
		if (!check_draw_area()) return;
		if (m_nowHP == 0 || m_state == BattleParameterUtil.UNIT_STATE_REPAIR || m_state == BattleParameterUtil.UNIT_STATE_RETREAT)
		{
			return;
		}
		if (m_id == 0)
		{
			IRes2DManager.drawText("Lv" + MachineV3.m_unit.getLevel(), m_pos.x - sp_x, m_pos.y + 19 - sp_y, 0, Color.white, 7, 7, TextAnchor.LowerCenter);
		}
		else
		{
			IRes2DManager.drawText("Lv" + MachineV3.m_unit.getLevel(), m_pos.x, m_pos.y + 19, 0, Color.white, 7, 7, TextAnchor.LowerCenter);
		}
	}
	/// <summary>
	/// Draws the hit marker at the sprite's corner, half the unit size right and −y, when m_hitFlag
	/// was set at construction.
	/// </summary>
	public void drawHitUnit()
	{
		if (!check_draw_area()) return;
		if (m_nowHP == 0 || m_state == BattleParameterUtil.UNIT_STATE_REPAIR || m_state == BattleParameterUtil.UNIT_STATE_RETREAT)
		{
			return;
		}
		if (m_hitFlag)
		{
			IRes2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH + "battle/ex.png",
						-20, -20, 20, 20,
						-1.0f,
						Matrix44.createTranslate(draw_obj.m_pos.x + getSize() * 0.5f, draw_obj.m_pos.y - getSize() * 0.5f, draw_obj.m_pos.z),
						1.0f, 1.0f, 1.0f, 1.0f,
						0, 0, 1, 1);
		}
	}
	/// <summary>
	/// True as soon as any option slot reports an active HP effect for this unit; slots are checked
	/// in the order 1, 2, 3, 4, part.
	/// </summary>
	public bool isDrawActHp()
	{
		if (MachineV3.m_ability1.isActHp(this))
		{
			return true;
		}
		if (MachineV3.m_ability2.isActHp(this))
		{
			return true;
		}
		if (MachineV3.m_ability3.isActHp(this))
		{
			return true;
		}
		if (MachineV3.m_ability4.isActHp(this))
		{
			return true;
		}
		if (MachineV3.m_part.isActHp(this))
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// Sets the run-start effect when an active-HP option has one of two listed IDs. If several
	/// match, the last slot checked wins; slot order here is 1, 2, 3, part, 4.
	/// </summary>
	public void setOPEffect()
	{
		OpObject_V3[] list = new OpObject_V3[]{
			MachineV3.m_ability1, MachineV3.m_ability2, MachineV3.m_ability3, MachineV3.m_part, MachineV3.m_ability4 };
		for (int i = 0; i < list.Length; i++)
		{
			if (list[i].isActHp(this))
			{
				if (list[i].getID() == 10000063 || list[i].getID() == 10000151)
				{
					SpriteAnimeObject anim = new SpriteAnimeObject();
					anim.LoadFromFile(GameResourcesRoot.EFFECT_PATH + "attack/3031_a.bytes");
					anim.ChangeSeq(0);
					m_runStartAnime = anim;
				}
			}
		}
	}
	/// <summary>
	/// Offers unit as a target. Retreating units and units with a non-zero m_aiNumber ignore it,
	/// dead or docked units run dedCheck instead, and priority orders and same-army units are
	/// skipped.
	/// </summary>
	public override void checkTarget(BattleUnit unit)
	{
		if (m_state == BattleParameterUtil.UNIT_STATE_RETREAT)
		{
			return;
		}
		if (m_aiNumber != 0)
		{
			return;
		}
		if (m_nowHP <= 0 || m_state == BattleParameterUtil.UNIT_STATE_REPAIR)
		{
			dedCheck();
			return;
		}
		if ((m_priorty) || unit.m_army == m_army)
		{
			return;
		}
		// Keeps the weaker target: an offered unit replaces the current one only when it has
		// strictly less HP.
		if (m_target == null)
		{
			m_target = unit;
			m_state = BattleParameterUtil.UNIT_STATE_MOVE_ENEMY;
		}
		else if (m_target.m_nowHP > unit.m_nowHP)
		{
			m_target = unit;
			m_state = BattleParameterUtil.UNIT_STATE_MOVE_ENEMY;
		}
	}

	/// <summary>
	/// Collision and draw sizes are table lookups by the unit's size code, which must be a valid
	/// index into both tables.
	/// </summary>
	public float getSize()
	{
		return BattleParams.UnitSize[MachineV3.m_unit.getSize()];
	}

	public float drawSize()
	{
		return BattleParams.UnitDrawSize[MachineV3.m_unit.getSize()];
	}

	public bool isShip()
	{
		return MachineV3.m_unit.isShip();
	}

	public short getType()
	{
		return MachineV3.m_unit.getWeaponType();
	}

	/// <summary>
	/// Movement per tick, clamped to 0..45. Adds terrain aptitude (code 2 uses SPEED, code 0 uses
	/// D_SPEED, each × 0.125), the army item modifier, the skill speed × 0.125 and the rarity bonus
	/// × 0.125 to the base speed.
	/// </summary>
	public override float getMoveSpeed()
	{
		float add_speed_item = 0.0f;
		if (BattleMath.isRightness((int)MachineV3.getRightness(), BattleScene.getGround()) == 2)
		{
			add_speed_item = BattleGameParam.TerrainReasonable.getParam(BattleGameParam.TerrainReasonable.DataType.SPEED) * 0.125f;
			
		}

		if (BattleMath.isRightness((int)MachineV3.getRightness(), BattleScene.getGround()) == 0)
		{
			add_speed_item = BattleGameParam.TerrainReasonable.getParam(BattleGameParam.TerrainReasonable.DataType.D_SPEED) * 0.125f;
		}

		// Army 0 adds the player speed item and army 1 the enemy reduction item; other armies get
		// neither.
		if (m_army == 0)
		{
			add_speed_item += _UnitManagerV3.m_addMoveSpeed_item;
		}
		// 属性が敵と味方のみ（NPCはdefault）
		else if (m_army == 1)
		{
			add_speed_item += _UnitManagerV3.m_downMoveSpped_item;
		}
		float moveSpeed = 0.0f;

		if (m_IsAceUnit)
		{
			moveSpeed = MachineV3.getAceSpeed(null);
		}
		else
		{
			moveSpeed = MachineV3.getSpeed(this);
		}

		float speed = m_skillAddSpeed * 0.125f + moveSpeed + add_speed_item + BattleGameParam.RarityParam.getAddMoveSpeed(MachineV3.m_unit.getWeaponType(), MachineV3.m_unit.getRarity()) * 0.125f;
		return Common.CLAMP(45f, 0, speed);
	}

	/// <summary>
	/// Reads only m_weapon, the first weapon; getWeaponAttackArea takes a given weapon instead.
	/// </summary>
	[Obsolete("複数武装に対応していません")]
	public float getAttackArea()
	{
		float atk = ((WeaponInterfaceV3)m_weapon).range() * BattleGameParam.RarityParam.getMltRange(m_weapon.m_addParam.GetOriginalLengthType(), MachineV3.m_unit.getRarity());
		if (MachineV3.m_unit.getNeedWake() > 0)
		{
			atk += MachineV3.getWake(this) * 0.5f;
		}
		return atk;
	}

	/// <summary>
	/// Same formula through m_machine. A search call by a unit that passes IsOwnUnitForShortRange()
	/// adds the s_rengeUp bonus on top.
	/// </summary>
	public float getAttackArea(bool search)
	{
		float atk = m_weapon.range() * BattleGameParam.RarityParam.getMltRange(m_weapon.m_addParam.GetOriginalLengthType(), m_machine.m_unit.getRarity());
		if (m_machine.m_unit.getNeedWake() > 0)
		{
			atk += m_machine.getWake(this) * 0.5f;
		}
		if (search && IsOwnUnitForShortRange())
		{
			atk += s_rengeUp;
		}
		return atk;
	}
	/// <summary>
	/// Range of a given weapon: range × rarity multiplier, plus half the wake value when the unit
	/// needs wake. The cast assumes w is a WeaponInterfaceV3.
	/// </summary>
	public float getWeaponAttackArea( WeaponInterface w )
	{
        WeaponInterfaceV3 wep = w as WeaponInterfaceV3;
        float atk = wep.range() * BattleGameParam.RarityParam.getMltRange(wep.m_addParam.GetOriginalLengthType(), MachineV3.m_unit.getRarity());
		if (MachineV3.m_unit.getNeedWake() > 0)
		{
			return atk + MachineV3.getWake(this) * 0.5f;
		}
		return atk;
	}

	/// <summary>
	/// The result is only the external attack-speed modifier: the army item value, for army 0
	/// scaled by the SLB bonus, then by the rarity multiplier. Other armies start from 0, so only
	/// tension can change their value.
	/// </summary>
	public override float getAttackSpeed()
	{
		// ここはユニットのパラメータ以外を反映するための処理
		float base_spped = 0.0f;

		// 攻撃速度が味方と敵では計算方法が違うので分ける
		if (m_army == 0)
		{
			// 自軍はスキルの加算がある
			base_spped = _UnitManagerV3.m_addAtkSpeed_item;
		}
		else if (m_army == 1)
		{
			base_spped = _UnitManagerV3.m_downAtkSpped_item;
		}

		if (m_army == 0)
		{
			// 自軍の攻撃速度計算
			base_spped *= GameParameter.getBattleEffectSpeed_SLBBonus(MachineV3.m_unit.getRarity(), MachineV3.m_unit.getLevelcap(), MachineV3.m_unit.getLevel(), MachineV3.m_unit.getAddLevel());
		}

		base_spped *= BattleGameParam.RarityParam.getMltAttackSpeed(MachineV3.m_unit.getWeaponType(), MachineV3.m_unit.getRarity());
		// Any non-zero m_tensionMax, including the permanent −1, multiplies the modifier by 1.5.
		if (m_tensionMax != 0)
		{
			base_spped *= 1.5f;
		}
		return base_spped;
	}
	
	/// <summary>
	/// Runs the damage through all five option slots in order, each slot's result feeding the next.
	/// Slots whose defence type differs from defenceType are passed as not applicable to
	/// GetDamageReduction.
	/// </summary>
	protected override long GetDamageReductionDefence(long power, byte type, int defenceType)
	{
		short wake = MachineV3.getWake(null);
		// Each lambda reads the local power when it is invoked, so it sees the value left by the
		// previous slot.
		power = GetDamageReduction(0, MachineV3.m_ability1.getDefenseType() == defenceType, power, () => MachineV3.m_ability1.mitigation(power, type, wake));
		power = GetDamageReduction(1, MachineV3.m_ability2.getDefenseType() == defenceType, power, () => MachineV3.m_ability2.mitigation(power, type, wake));
		power = GetDamageReduction(2, MachineV3.m_ability3.getDefenseType() == defenceType, power, () => MachineV3.m_ability3.mitigation(power, type, wake));
		power = GetDamageReduction(3, MachineV3.m_part.getDefenseType() == defenceType, power, () => MachineV3.m_part.mitigation(power, type, wake));
		power = GetDamageReduction(4, MachineV3.m_ability4.getDefenseType() == defenceType, power, () => MachineV3.m_ability4.mitigation(power, type, wake));
		return power;
	}

	/// <summary>
	/// The four wrappers differ only in the defence type they pass.
	/// </summary>
	public long mitigationBarrier(long power, byte type)
	{
		return GetDamageReductionDefence(power, type, (int)GameParameter.DefenseType.BARRIER);
	}

	public long mitigationField(long power, byte type)
	{
		return GetDamageReductionDefence(power, type, (int)GameParameter.DefenseType.FIELD);
	}

	public long mitigationShield(long power, byte type)
	{
		return GetDamageReductionDefence(power, type, (int)GameParameter.DefenseType.SHIELD);
	}

	public long mitigationArmor(long power, byte type)
	{
		return GetDamageReductionDefence(power, type, (int)GameParameter.DefenseType.ARMOR);
	}

	/// <summary>
	/// Range-based reduction: every slot is passed as applicable, and each slot decides by the
	/// attack's range type.
	/// </summary>
	public long mitigationRange(long power, WeaponInterface.AddParam.RangeType range)
	{
		short wake = MachineV3.getWake(null);
		power = GetDamageReduction(0, true, power, () => MachineV3.m_ability1.mitigationRange(power, range, wake));
		power = GetDamageReduction(1, true, power, () => MachineV3.m_ability2.mitigationRange(power, range, wake));
		power = GetDamageReduction(2, true, power, () => MachineV3.m_ability3.mitigationRange(power, range, wake));
		power = GetDamageReduction(3, true, power, () => MachineV3.m_part.mitigationRange(power, range, wake));
		power = GetDamageReduction(4, true, power, () => MachineV3.m_ability4.mitigationRange(power, range, wake));
		return power;
	}

	public long mitigationFrontierBurst(long power)
	{
		power = GetDamageReduction(0, true, power, () => MachineV3.m_ability1.mitigationFrontierBurst(power));
		power = GetDamageReduction(1, true, power, () => MachineV3.m_ability2.mitigationFrontierBurst(power));
		power = GetDamageReduction(2, true, power, () => MachineV3.m_ability3.mitigationFrontierBurst(power));
		power = GetDamageReduction(3, true, power, () => MachineV3.m_part.mitigationFrontierBurst(power));
		power = GetDamageReduction(4, true, power, () => MachineV3.m_ability4.mitigationFrontierBurst(power));
		return power;
	}

	/// <summary>
	/// Each option slot holding ID 10000040 heals 2% of normal max HP, so two such slots heal 4%
	/// per call, capped at max HP. Units with HP 0 are not healed.
	/// </summary>
	public void autoRepair()
	{
		if (m_nowHP <= 0)
		{
			return;
		}
		if (MachineV3.m_ability1.getID() == 10000040)
		{
			m_nowHP = Common.CLAMP(MachineV3.getHP(), 0L, m_nowHP + (long)(MachineV3.getHP() * 0.02));
		}
		if (MachineV3.m_ability2.getID() == 10000040)
		{
			m_nowHP = Common.CLAMP(MachineV3.getHP(), 0L, m_nowHP + (long)(MachineV3.getHP() * 0.02));
		}
		if (MachineV3.m_ability3.getID() == 10000040)
		{
			m_nowHP = Common.CLAMP(MachineV3.getHP(), 0L, m_nowHP + (long)(MachineV3.getHP() * 0.02));
		}
		if (MachineV3.m_part.getID() == 10000040)
		{
			m_nowHP = Common.CLAMP(MachineV3.getHP(), 0L, m_nowHP + (long)(MachineV3.getHP() * 0.02));
		}
		if (MachineV3.m_ability4.getID() == 10000040)
		{
			m_nowHP = Common.CLAMP(MachineV3.getHP(), 0L, m_nowHP + (long)(MachineV3.getHP() * 0.02));
		}
	}

	// 持続回復の処理
	public void buffRepair_func()
	{
		// Only slot 4's buff repair rate counts, and only when it is positive. HP gains rate × max
		// HP (ace or normal), floored and capped, e.g. 0.01 of 5000 gives 50.
		double buffRepairRate = 0.0;
		float repairAbility = MachineV3.m_ability4.getBuffRepair();
		if (repairAbility > 0f)
		{
			buffRepairRate += repairAbility;
		}
		if (m_IsAceUnit)
		{
			long repair = (long)(buffRepairRate * MachineV3.getAceHP());
			m_nowHP = Common.CLAMP(MachineV3.getAceHP(), 0L, m_nowHP + repair);
		}
		else
		{
			long repair = (long)(buffRepairRate * MachineV3.getHP());
			m_nowHP = Common.CLAMP(MachineV3.getHP(), 0L, m_nowHP + repair);
		}

	}
	/// <summary>
	/// Same reset of slot 4 as spBuffEnd, without touching the buff timer or flags.
	/// </summary>
	public void ability4resetV3()
	{
		MachineV3.m_ability4 = OpObject_V3.createObjectNoSave(0, 0);
	}

	/// <summary>
	/// Rolls whether this unit cancels temp's weapon: temp's unit must be of weapon category 6 and
	/// have a wake process, and the highest invalid value among this unit's options is used as a
	/// percent chance against a random 0..99.
	/// </summary>
	public bool isInvalidWeapon(BattleUnitV3 temp)
	{
		byte invlid_process_prob = ZenleVo.PsUtility.Max<OpObject_V3, byte>(getOpObjects(), v => v.getInvalidWakeWeapon());
		UnitObject object_unit = temp.MachineV3.m_unit;
		return invlid_process_prob >= 0 && object_unit.getWeaponCategory() == 6
				&& BattleUnit.HasExecuteWakeProcess(object_unit) && invlid_process_prob > GameParameter.getRandom(100);
	}

	/// <summary>
	/// Takes d[1] when positive, otherwise d[0]. HP is clamped between 0 and its current value, so
	/// a negative amount cannot heal. Damage on enemies is reported through d[0] even when d[1] was
	/// applied.
	/// </summary>
	public override void unitDamage(long[] d)
	{
		m_nowHP = Common.CLAMP(m_nowHP, 0L, m_nowHP - (d[1] > 0 ? d[1] : d[0]));
		if (m_army == (byte)GameParameter.CampId.ENEMY)
		{
			BattleChecker.addDamage(d[0]);
		}
	}
	/// <summary>
	/// Restores a unit for reuse. Living player units get a repair effect, dead ones a respawn
	/// effect, and both get full HP and cleared states. Dead enemies are left unchanged, while
	/// living enemies and NPCs only get the shared cleanup at the end.
	/// </summary>
	public void resetUnitState()
	{
		if (m_army == (byte)GameParameter.CampId.ENEMY && m_nowHP == 0)
		{
			return;
		}
		if (m_army == (byte)GameParameter.CampId.PLAYER)
		{
			if (m_nowHP <= 0)
			{
				m_target = null;
				if (m_tensionMax > 0)
				{
					m_tensionMax = 0;
				}
				m_temp.copy(m_pos);
				m_priorty = false;
				BattleScene.getObjectManager().add(AddUnitEffect.createObject(this));
				weaponReset();
			}
			else
			{
				BattleScene.getObjectManager().add(RepairEffectObject.createObject(this));
			}

			// A transformed player unit returns to its base unit before its weapons and HP are
			// rebuilt, so HP is read from the base unit.
			if (m_machine.m_baseUnit != null && m_machine.m_baseUnit != m_machine.m_unit)
			{
				m_machine.m_unit = m_machine.m_baseUnit;
			}

			weaponReset();

			if (m_IsAceUnit)
			{
				m_nowHP = MachineV3.getAceHP();
			}
			else
			{
				m_nowHP = m_machine.m_unit.getHp();
			}
			m_moveHitPower = 0.0f;
			m_movePowerVec.copy(0.0f, 0.0f);
			m_noWay = false;
			m_noMove = false;
			m_state = BattleParameterUtil.UNIT_STATE_NONE;
			m_palsy = false;
			m_palsyTime = 0;
			m_spAttackStart = false;
			m_useAbilityNums[0] = m_machine.m_ability1.getUseNum();
			m_useAbilityNums[1] = m_machine.m_ability2.getUseNum();
			m_useAbilityNums[2] = m_machine.m_ability3.getUseNum();
			m_useAbilityNums[3] = m_machine.m_part.getUseNum();
			m_useAbilityNums[4] = m_machine.m_ability4.getUseNum();
			// The body sprite goes back to move_obj, undoing the ace weapon sprite swaps, and the
			// break animation rewinds to sequence 0.
			draw_obj = move_obj;
			skipDrawUnit = false;
			no_drawUnit = false;
			dedAnimPlay = false;
			m_breakObj.ChangeSeq(0);
		}
		// A new m_repair list is assigned rather than cleared; units listed before are no longer
		// tracked by this ship.
		m_returnShip = null;
		m_repair = new List<BattleUnit>();
		m_support = null;
		m_supportIndex = -1;
		m_fireAnims.Clear();
		m_drawOffset.copy(0.0f, 0.0f);
		m_damageIndex = 0;
		m_damageColor = 0;
		m_damageAnim = null;
		m_superAnim = null;
		m_ai.runawayMode = false;
	}

	/// <summary>
	/// Returns the five option slots in the fixed order used for the m_useAbilityNums indices. With
	/// use_check, slots whose use count is 0 are replaced by one shared empty option (ID 0).
	/// </summary>
	public OpObject_V3[] getOpObjects(bool use_check = false)
	{
		if (use_check)
		{
			OpObject_V3 fix = OpObject_V3.createObjectNoSave(0, 0);
			return new OpObject_V3[]{
				m_useAbilityNums[0] == 0 ? fix : MachineV3.m_ability1,
				m_useAbilityNums[1] == 0 ? fix : MachineV3.m_ability2,
				m_useAbilityNums[2] == 0 ? fix : MachineV3.m_ability3,
				m_useAbilityNums[3] == 0 ? fix : MachineV3.m_part,
				m_useAbilityNums[4] == 0 ? fix : MachineV3.m_ability4 };
		}
		return new OpObject_V3[]{
			MachineV3.m_ability1,
			MachineV3.m_ability2,
			MachineV3.m_ability3,
			MachineV3.m_part,
			MachineV3.m_ability4 };
	}

	/// <summary>
	/// Only the final DED state counts here; isAlive is the broader test.
	/// </summary>
	public bool isDead()
	{
		return m_state == BattleParameterUtil.UNIT_STATE_DED;
	}

	/// <summary>
	/// Party number from the unit number in groups of eight: 1..8 → 0, 9..16 → 1, 17..24 → 2. Unit
	/// 0 also gives 0 because integer division truncates toward zero.
	/// </summary>
	public int getPartyNo()
	{
		return (m_id - 1) / 8;
	}

	/// <summary>
	/// Tries every weapon slot of the current set against target and returns true if any slot
	/// fired. Each firing sets BATTLE and may lock movement or facing.
	/// </summary>
	protected override bool attackFunc(BattleUnit target, ObjectManager manager)
	{
		bool ret = false;
		WeaponSetV3 set = (WeaponSetV3)m_currentWep;
		if (set == null)
		{
			return ret;
		}
		for (int i = 0; i < set.m_wepList.Count; i++)
		{
			WeaponInterfaceV3 wep = null;
			// Dummy weapons and other types are skipped, so a slot holding one never fires.
			if (set.m_wepList[i] is WeaponInterfaceV3 && !(set.m_wepList[i] is DummyWeaponV3))
			{
				wep = (WeaponInterfaceV3)set.m_wepList[i];
			}
			if (wep == null)
			{
				continue;
			}
			// When a weapon is done and the unit is free to move and turn, the holder's next
			// weapon replaces it. Slot 0's replacement also becomes m_weapon, and a null or dummy
			// next weapon skips the slot.
			if (wep.nextWeapon() && !m_noWay && !m_noMove)
			{
				if (set.m_holders[i].getNextWeapon() is WeaponInterfaceV3
				&& !(set.m_holders[i].getNextWeapon() is DummyWeaponV3))
				{
					WeaponInterfaceV3 newWep = (WeaponInterfaceV3)set.m_holders[i].getNextWeapon();
					wep.nextReset(wep != newWep);
					set.m_wepList[i] = newWep;
					wep = newWep;
					if (i == 0)
					{
						m_weapon = wep;
					}
				}
				else
				{
					wep = null;
				}
				if (wep == null)
				{
					continue;
				}
			}
			// Types 8 and 9 and special attacks have practically unlimited range (99999).
			float range = wep.getParam().param.type == 8 || wep.getParam().param.type == 9 || wep.getParam().IsSpecialAttack() ? 99999f : getWeaponAttackArea(wep);
			// Under manual control, weapons of the force leader's ace outside categories 1–3 get
			// range 1000, taken by slot index.
			if (IsManualOperation)
			{
				AceMSObject ace = AceMSObject.createObject(MachineParameter_V3.createObject(7, (int)GlobalDatas_V3.m_userdata.m_force_leader).m_unitAce.getSaveData().item_id);
				if (ace.getWeaponCategory(i) != 1 && ace.getWeaponCategory(i) != 2 && ace.getWeaponCategory(i) != 3)
				{
					range = 1000f;
				}
			}
			// Fires only when minLen ≤ edge distance < range.
			float length = getTargetLength(target);
			if (length < range &&
				wep.m_addParam.minLen <= length)
			{
				m_state = BattleParameterUtil.UNIT_STATE_BATTLE;
				bool ace_fire = _UnitManagerV3.GetAceUnitmIndexforV3() == m_id && IsManualOperation ? true : false;
				int ret_wep_attack = 0;
                ret_wep_attack = wep.attack(manager, ace_fire, i);
				// Bit 1 of the attack result locks movement and bit 2 locks facing. Both are OR-ed
				// in, so they stay set until cleared elsewhere, e.g. in resetUnitState.
				m_noMove |= !((ret_wep_attack & 1) == 0);
				m_noWay |= !((ret_wep_attack & 2) == 0);

				// An ace that fired switches its body sprite to that slot's sprite: slot 0 →
				// move_obj, 1 → weapon 2 sprite, 2 or higher → weapon 3 sprite.
				if (m_IsAceUnit && ret_wep_attack != 0)
				{
					if (i == 0)
					{
						move_obj.m_pos = draw_obj.m_pos;
						draw_obj = move_obj;
					}
					else if (i == 1)
					{
						draw_obj_wep2.m_pos = draw_obj.m_pos;
						draw_obj = draw_obj_wep2;
					}
					else
					{
						draw_obj_wep3.m_pos = draw_obj.m_pos;
						draw_obj = draw_obj_wep3;
					}
				}
				ret = true;
				if (MachineV3.m_IsAceUnit && MachineV3.m_unitAce != null)
				{
					MachineV3.m_unitAce.lastWeaponIndex = i;
				}
			}
		}
		// Slots are all tried in the same call, so several weapons can fire in one tick.
		return ret;
	}

	/// <summary>
	/// The first battle base entry whose position ID text equals id decides: camp 30 means NPC. No
	/// match also returns false.
	/// </summary>
	private bool checkIsNPCUnit(int id)
	{
		foreach(v3_battle_base_param param in BattleData_V3.Instance.battle_base_params)
		{
			if(param.appli_pos_id == id.ToString())
			{
				// byte.Parse throws when camp is not a number from 0 to 255.
				if (byte.Parse(param.camp) == 30)
				{
					return true;
				}
				return false;
			}
		}
		return false;
	}

	/// <summary>
	/// Checks whether slot no could hit the current target without firing. Unlike attackFunc, it
	/// always applies the ace category range rule and does not skip dummy weapons.
	/// </summary>
	public bool checkWeaponRange(int no)
	{
		BattleUnit target = getTarget();
		if (target == null)
		{
			return false;
		}
		// 目標ユニットが破壊されていた時
		if (target.m_nowHP <= 0 || target.m_state == BattleParameterUtil.UNIT_STATE_REPAIR)
		{
			// A dead or docked target is dropped here as well, just as in update().
			m_target = null;
			checkSupport();
			return false;
		}
		WeaponSetV3 set = (WeaponSetV3)m_currentWep;
		WeaponInterfaceV3 wep = (WeaponInterfaceV3)set.m_wepList[no];
		if (wep == null)
		{
			return false;
		}
		// It may still swap in the next weapon, which changes the set and m_weapon for slot 0 even
		// though this is only a check.
		if (wep.nextWeapon() && !m_noWay && !m_noMove)
		{
			WeaponInterfaceV3 newWep = (WeaponInterfaceV3)set.m_holders[no].getNextWeapon();
			wep.nextReset(wep != newWep);
			set.m_wepList[no] = newWep;
			wep = newWep;
			if (no == 0)
			{
				m_weapon = wep;
			}
			if (wep == null)
			{
				return false;
			}
		}
		float range = wep.getParam().param.type == 8 || wep.getParam().param.type == 9 || wep.getParam().IsSpecialAttack() ? 99999f : getWeaponAttackArea(wep);
		AceMSObject ace = AceMSObject.createObject(MachineParameter_V3.createObject(7, (int)GlobalDatas_V3.m_userdata.m_force_leader).m_unitAce.getSaveData().item_id);
		if (ace.getWeaponCategory(no) != 1 && ace.getWeaponCategory(no) != 2 && ace.getWeaponCategory(no) != 3)
		{
			range = 1000f;
		}
		float length = getTargetLength(target);
		if (length < range &&
			wep.m_addParam.minLen <= length)
		{
			return true;
		}
		return false;
	}
	// マニュアル操作時のアビリティボタンのエフェクトに使用される処理
	public float GetWeaponReloadTime(int weaponslot)
	{
		// Returns the remaining reload share for the manual ability button: 1 − min(time,
		// max)/max, e.g. max 120 and time 30 gives 0.75. A first frame value of 0 returns −1.
		if (m_currentWep.m_wepList[weaponslot].m_data.param.frame[0] == 0)
		{
			return -1.0f;
		}
		double time = m_currentWep.m_wepList[weaponslot].m_data.m_time;
		int max = m_currentWep.m_wepList[weaponslot].m_data.param.frame[0];
		if (time > max)
		{
			time = max;
		}
		return 1.0f - ((float)time / max);
	}
	/// <summary>
	/// Returns the first positive anti-stun value from a slot that CanUseAbility allows, taken in
	/// getOpObjects order; 0 when none qualifies.
	/// </summary>
	public override byte GetAntiStun()
	{
		OpObject_V3[] op = getOpObjects();
		for(int i = 0; i < op.Length; i++)
		{
			byte antiStun = op[i].getAntiStun();
			if(antiStun > 0 && CanUseAbility(i))
			{
				return antiStun;
			}
		}
		return 0;
	}


	/// <summary>
	/// Weapon set that keeps m_holders and m_wepList index-aligned. Holder 0 always stays, even
	/// with no weapon, and later holders whose current weapon is null are removed. For example [A,
	/// empty, C] becomes holders [A, C] with weapons [a, c].
	/// </summary>
	public class WeaponSetV3 : WeaponSet
	{
		public WeaponSetV3( List<WeaponHolder> holders )
		{
			m_holders = holders;
			for( int i = 0; i < m_holders.Count; i++)
			{
				WeaponInterface w = m_holders[i].CurrentWeapon;
				if( i == 0 || w != null )
				{
					m_wepList.Add( w );
				}
				else
				{
					m_holders.RemoveAt( i );
					i--;
				}
			}
		}
	}
}
