/*
 * Defines battle weapons and the objects they spawn: a line beam, homing bullets, close-range and
 * placeholder weapons, a drone weapon, and a dash attack that moves the unit itself. Weapons build
 * objects in attackAdd and give them to the ObjectManager either at once or from a fire-animation
 * callback. The objects then run per frame through update and draw and end by setting m_end.
 * FingerWeaponV3 tracks its live dash objects, which report back through finish when disposed.
 */
using UnityEngine;
using System.Collections.Generic;
using ZenleVo;
using IRes.Math;
using ForceFix;


/// <summary>
/// A beam fired from a fixed point toward where the target stood at creation; the angle is never
/// updated afterwards.
/// </summary>
public class BeamFunnelLargeBeamObjectV3 : AttackObjectBase
{
	WeaponInterface m_weapon;
	BattleUnit m_target;
	UnityEngine.Vector3 m_shotPos;
	float m_dir;
	SpriteAnimeObject m_anim = new SpriteAnimeObject ();
	private BeamFunnelLargeBeamObjectV3 ()
	{}
	public static BeamFunnelLargeBeamObjectV3 createObject (WeaponInterface weapon,BattleUnit target,ObjectManager manager, UnityEngine.Vector2 pos)
	{
		BeamFunnelLargeBeamObjectV3 obj = new BeamFunnelLargeBeamObjectV3 ();
		
		obj.m_data = weapon.m_data;
		obj.m_unit = weapon.m_unit;
		
		obj.m_manager = manager;
		obj.m_weapon = weapon;
		obj.m_target = target;
		obj.m_shotPos = pos;

		UnityEngine.Vector2 seg = target.m_pos.ToUVec () - pos;
		obj.m_dir = Mathf.Atan2 (seg.y, seg.x);
		if (weapon.m_data.m_subBulletAnim != null) {
			obj.m_anim.copy (weapon.m_data.m_subBulletAnim[0]);
		} else {
			obj.m_anim.copy (weapon.m_data.m_bulletAnim);
		}
		obj.m_anim.m_pos = obj.m_shotPos;
		// The sprite is turned 90 degrees beyond the beam angle, so a beam angle of 0 gives a z
		// rotation of pi/2 radians.
		obj.m_anim.m_dir.z = obj.m_dir + 90 * Mathf.Deg2Rad;
		obj.m_anim.ChangeSeq (0);
		obj.m_anim.Update ();
		obj.m_anim.setUserDataCallback (new SpriteAnimePlayer.userFuncCallback (obj.callback));

		obj.m_first = false;

		return obj;
	}
	public override void update ()
	{
		
		if (m_end) {
			return;
		}
		
		m_anim.Update ();
		if (m_anim.isEnd ()) {
			m_end = true;
		}
	}
	public override void draw ()
	{
		m_anim.Draw ();
	}

	void callback (string word)
	{
		// Damage comes from the animation's user data: any word containing "attack" tests every
		// living enemy against the beam line.
		if (word.Contains ("attack")) {
			UnityEngine.Vector2 dir = new UnityEngine.Vector2 (Mathf.Cos (m_dir), Mathf.Sin (m_dir));
			// The width given to the line test is half of nock_back, so 40 becomes 20.
			float width = m_data.param.nock_back * 0.5f;
			m_unit.m_manager.getTargets (m_unit.getArmy ()).ForEach (unit => {
				if (unit.isAlive () == false) {
					return;
				}

				if (MultiLargeBeamWeaponV3.isHit (unit, m_shotPos, dir, width) == true) {
					WeaponInterface.AddParam p = m_weapon.m_addParam;
					DamageObjectV3 obj = new DamageObjectV3 (m_unit, unit, m_data.m_damagePar, p, true);
					// Each enemy on the line gets its own damage object and hit roll. A failed
					// roll or an enemy already at zero HP takes the miss path.
					if (m_data != null && unit.m_nowHP > 0 && BattleMathV3.isHit (m_unit, unit, (short)p.lenType, p.element, obj) == true) 
					{
						m_manager.add (EffectObjectV3.createObject (m_data, unit.m_pos, unit, obj));
					}
					else
					{
						obj.attackMissAction(unit, false);
					}
				}
			});
		}
	}
}
public class BulletObjectV3 : BulletObject
{
	protected bool set_tag_flag = false;
	protected int mID = 0;
	public BulletObjectV3()
	{

	}

	public static new BulletObject createObject(ObjectManager manager, BattleUnit unit, BattleUnit target, BattleAnimetionData data
		, SpriteAnimetion.OSpriteInfo info, WeaponInterface.AddParam p, float offset = 0)
	{
		BulletObjectV3 obj = new BulletObjectV3 ();

		obj.m_manager = manager;
		obj.m_object.copy (data.m_bulletAnim);
		obj.m_object.ChangeSeq (0);
		obj.m_object.m_scale.Set (1.0f, 1.0f,1.0f);
		obj.m_object.Update ();

		obj.m_unit = unit;
		obj.m_target = target;

		// The bullet starts at the sprite info offset added to the unit's draw position. Bit 0x02
		// of the flip flags sets m_first.
		obj.m_pos.copy ((info.m_posX + unit.draw_obj.m_pos.x), (info.m_posY + unit.draw_obj.m_pos.y), 0.0f);
		obj.m_first = ((info.m_flip & 0x02) == 0x02) ? (true) : (false);

		obj.m_data = data;
		obj.m_damageObj = new DamageObjectV3 (obj.m_unit, target, data.m_damagePar, p, true);
		obj.m_offset = offset;

		return obj;
	}

	public override void update()
	{
		BattleUnitV3 target = (BattleUnitV3)m_target;
		DamageObjectV3 damageObj = (DamageObjectV3)m_damageObj;
		
		if (m_end == true) {
			return;
		}
		
		// A target in state 6 or 4 ends the bullet at once, with no hit or miss handling.
		if (target.m_state == 6 || target.m_state == 4) {
			m_end = true;
			return;
		}
		
		
		IRes.Math.Vector3 direct_dist = targetVector (target, m_offset);
		
		m_pos.x += direct_dist.x * m_data.param.speed;
		m_pos.y += direct_dist.y * m_data.param.speed;
		
		m_object.m_dir.z = getTargetDir(new IRes.Math.Vector2(direct_dist.x + m_pos.x, direct_dist.y + m_pos.y));
		
		m_object.m_pos = (Common.IResToUnityVal (m_pos));
		m_object.Update ();
		
		float len = IRes.Math.Vector2.lenght(new IRes.Math.Vector2(m_pos.x, m_pos.y) - new IRes.Math.Vector2(target.m_pos.x, target.m_pos.y));
		
		// Contact is checked against 90% of the target's size, so a size of 20 gives a contact
		// distance of 18.
		if (len <= target.getSize() * 0.9f) {
			
			if(isHit(target, damageObj, 1.0f))
			{
				m_manager.add (EffectObjectV3.createObject (m_data, new IRes.Math.Vector2 (m_pos.x, m_pos.y), target, damageObj));
				m_end = true;
				// Hit or miss, this bullet and every linked bullet end together, so a linked
				// volley resolves once. Linked objects must be BulletObjectV3 for the cast.
				for (int i = 0; i < m_linkObject.Count; i ++) {
					((BulletObjectV3)m_linkObject [i]).m_end = true;
				}
			}
			else
			{
				m_end = true;
				damageObj.attackMissAction(target, false);
				for (int i = 0; i < m_linkObject.Count; i ++) {
					((BulletObjectV3)m_linkObject [i]).m_end = true;
				}
			}
		}
	}

	public bool isHit(BattleUnit target, DamageObject obj, float par = 1.0f)
	{
		WeaponInterface.AddParam p = obj.m_addParam;
		return BattleMathV3.isHit (m_unit, target, (short)p.lenType, p.element, obj, par);
	}
}
public class CloseWeaponV3 : WeaponInterfaceV3
{
	bool m_continuation = false;
	public CloseWeaponV3(){
	}
	public static CloseWeaponV3 createObject(BattleAnimetionData data, BattleUnitV3 unit, WeaponInterface.AddParam p,bool continuation = false)
	{
		CloseWeaponV3 obj = new CloseWeaponV3 ();
		
		obj.init (unit, data, p);
		
		obj.m_continuation = continuation;
		
		
		return obj;
	}
	/// <summary>
	/// Makes attackNum close-range objects against the given target, links them and adds them to
	/// the manager in the same call. Returns 3 when any were made, else 0.
	/// </summary>
	public override int attackAdd(ObjectManager manager,BattleUnit temp)
	{
		List<BattleObject> link = new List<BattleObject> ();
		
		for (int i = 0; i < m_data.attackNum(); i ++) {
			BattleObject obj = null;
			
			
			obj = TestCloseV3.createObject(m_unit, m_data, temp, m_addParam,m_continuation);
			
			link.Add(obj);
			
		}
		linkObjects (ref link);
		addObjects (manager, ref link);
		
		if (link.Count > 0) {
			return 3;
		}
		
		return 0;
	}
}
class DummyWeaponV3 : WeaponInterfaceV3
{

	public DummyWeaponV3()
	{

	}

	public static DummyWeaponV3 createObject(BattleAnimetionData data, BattleUnitV3 unit, WeaponInterface.AddParam p)
	{
		DummyWeaponV3 obj = new DummyWeaponV3 ();
		
		obj.init (unit, data, p);
		
		return obj;
	}
	/// <summary>
	/// Makes no objects and reports 0.
	/// </summary>
	public override int attackAdd(ObjectManager manager, BattleUnit temp)
	{
		return 0;
	}
	/// <summary>
	/// Range is fixed at 250 regardless of the animation data.
	/// </summary>
	public override float range ()
	{
		return 250;
	}
}
public class FinFunnelWeaponV3 : WeaponInterfaceV3
{
	const short INTERVAL = 6;
	bool m_overlap;

	private FinFunnelWeaponV3(){
		
	}
	public static FinFunnelWeaponV3 createObject(BattleAnimetionData data, BattleUnitV3 unit, WeaponInterface.AddParam param, bool overlap)
	{
		FinFunnelWeaponV3 obj = new FinFunnelWeaponV3 ();

		obj.init (unit, data, param);
		obj.m_overlap = overlap;
		return obj;
	}

	
	/// <summary>
	/// Each attack position value gets its own drone set. Positions with the same value share one
	/// fire animation, made the first time that value is seen.
	/// </summary>
	public override int attackAdd(ObjectManager manager, BattleUnit temp)
	{
		List<byte> pos = m_data.getAttackPos ();

		// No positions gives 0. Otherwise 3 is returned, even when no enemy is alive.
		if (pos.Count == 0) {
			return 0;
		}

		List<FunnelWeapon.Funnel> objects = new List<FunnelWeapon.Funnel> ();
		List<short> added = new List<short> (pos.Count);

		pos.ForEach (v => {
			List<BattleUnit> targets = getTargetListWideWeapon (m_unit, temp);
			List<short> n = PsUtility.MakeList<short>(targets.Count);
			SpriteAnimetion.OSpriteInfo info = m_unit.getbulletPos ((short)(v - 1));
			int index = 0;
			// option_param[1] is the drone count per position. With overlap on, 3 enemies and 5
			// drones, drones 0 to 2 take enemies 0 to 2. With overlap off and 3 enemies, drone 0
			// takes the first, drone 1 the last remaining, drone 2 the only one left, and the loop
			// then stops.
			for (int i = 0; i < m_data.param.option_param[1]; i++) {
				if (targets.Count == 0) {
					break;
				}
				index = i;
				// Once every living target has been used (or removed), the remaining drones pick a
				// random target. With no target left the loop stops above, as targets[index] would
				// fail.
				if (targets.Count - i <= 0) {
					//後半部分
					index = UnityEngine.Random.Range (0, targets.Count);
				}


				// Each drone receives i + INTERVAL, which rises by one per drone (6, 7, 8 and so
				// on), together with INTERVAL itself.
				FinFunnelObject obj = FinFunnelObject.createObject (this, targets [index], info, manager, 0.75f, (short)(i + INTERVAL), INTERVAL);
				objects.Add (new FunnelWeapon.Funnel (obj, v));

				n [index] += INTERVAL;
				
				if (m_overlap == false) {
					targets.RemoveAt (index);
				}
			}

			if (added.Contains ((short) v)) {
				return;
			}

			added.Add ((short)v);

			// skipDrawUnit is set here and cleared in the fire animation's "attack" callback,
			// after that position's drones are released.
			m_unit.skipDrawUnit = true;
			BattleUnit.SpriteAnimeFirePack pack = m_unit.addFireAnim (m_data.m_fireAnim, (short)(v - 1), (string str) => {
				if (str == "attack") {
					objects.ForEach (o => {
						if (o.m_pos == v) {
							manager.add (o.m_obj);
						}
					});

					m_unit.skipDrawUnit = false;
				}
			}, this, true, true, false, null, true);

			pack.anim.m_scale.Set (1.2f, 1.2f, 1.0f);
		});

		return 3;
	}

	/// <summary>
	/// Returns every living unit that getTargets gives for the unit's army.
	/// </summary>
	protected List<BattleUnit> getTargetListWideWeapon(BattleUnit unit, BattleUnit target)
	{
		List<BattleUnit> r = new List<BattleUnit> ();
		
		List<BattleUnit> targets = unit.m_manager.getTargets (unit.getArmy ());
		for (int i = 0; i < targets.Count; i ++) {
			if(targets[i].isAlive() == false){
				continue;
			}
			
			r.Add(targets[i]);
		}
		
		return r;
	}
}
class FingerWeaponExV3 : FingerWeaponV3
{
	public FingerWeaponExV3()
	{
		
	}
	public static FingerWeaponExV3 createObject(BattleAnimetionData data, BattleUnitV3 unit, WeaponInterface.AddParam p)
	{
		FingerWeaponExV3 obj = new FingerWeaponExV3 ();
		
		obj.init (unit, data, p);
		
		return obj;
	}
	/// <summary>
	/// Unlike the base weapon, each object goes to the manager at once and nothing is linked. The
	/// unit animation is left unchanged, and 3 is returned even when attackNum is 0.
	/// </summary>
	public override int attackAdd(ObjectManager manager, BattleUnit temp)
	{
		for (int i = 0; i < m_data.attackNum(); i ++) {
			FingerWeaponObjectV3 obj = FingerWeaponObjectV3.createObject(m_unit, m_data, temp, m_addParam, this);
			// The number is padded to four digits, so 7 gives attack/0007_a.bytes under the effect
			// path.
			if(m_ferstAnimeNumber != 0) obj.loadStarteAnime(GameResourcesRoot.EFFECT_PATH + "attack/" + string.Format("{0:0000}",m_ferstAnimeNumber) + "_a.bytes", m_unit, 0);
			
			short index_temp = (short)(m_data.getAttackPos()[i] - 1);
			
			// The callback builds the floating fire animation, with the bullet sprite attached
			// when one exists, at the position read above.
			obj.setup(manager, () => {
				//浮遊物
				MultiSpriteAnime temp_obj = new MultiSpriteAnime();
				temp_obj.copy(m_data.m_fireAnim);
				if(m_data.m_bulletAnim != null)
				{
					SpriteAnimeObject bullet = new SpriteAnimeObject();
					bullet.copy(m_data.m_bulletAnim);
					bullet.ChangeSeq(0);
					temp_obj.addSpriteAnime(true, bullet, true);
				}
				
				m_unit.addFireAnim(temp_obj, index_temp, null, this, true, true, true, obj);
			});
			
			

			m_unit.skipDrawUnit = true;

			m_obj.Add(obj);
			manager.add(obj);
		}
		
		return 3;
	}

	/// <summary>
	/// Once the base has removed the object and the set is empty, skipDrawUnit is cleared.
	/// </summary>
	public override void finish (FingerWeaponObjectV3 obj)
	{
		base.finish (obj);
		
		if (m_obj.Count == 0) {
			m_unit.skipDrawUnit = false;
		}
	}
}

/// <summary>
/// Dash attack: it waits, then moves the attacking unit faster each frame toward the target until
/// it is within 2 units. It plays a lunge offset and the hit animation, then rolls hit or miss once
/// and disposes itself.
/// </summary>
class FingerWeaponObjectV3 : AttackObjectBase,IDisposableObject
{
	const int attack_frame = 30;
	const float add_speed = 1.5f;

	public SpriteAnimeObject m_animetion;
	private DamageObjectV3 m_damageObj;
	private BattleUnit m_target;

	private int anim_frame = -4;
	private int attack_count = attack_frame;
	private float attack_speed = 1.0f;
	private int wait_count = 12;

	private bool anim_flag;

	private bool anime_on;

	private FingerWeaponV3 m_weapon;

	public FingerWeaponObjectV3()
	{
		
	}
	public static FingerWeaponObjectV3 createObject(BattleUnit unit, BattleAnimetionData data, BattleUnit target, WeaponInterface.AddParam p, FingerWeaponV3 wep)
	{
		FingerWeaponObjectV3 obj = new FingerWeaponObjectV3 ();
		
		obj.m_animetion = new SpriteAnimeObject ();
		
		obj.m_animetion.copy (data.m_hitAnim);
		obj.m_animetion.ChangeSeq (0);
		obj.m_animetion.m_scale.Set (1.0f, 1.0f,1.0f);

		obj.m_unit = unit;
		obj.m_target = target;
		
		obj.m_damageObj = new DamageObjectV3 (unit, target, data.m_damagePar, p, true);
		obj.m_weapon = wep;
		return obj;
	}

	public override void draw ()
	{
		if (anim_flag) {
			m_animetion.Draw ();
		}
	}
	
	public override void update ()
	{
		// After finishing, each later update calls finish again. The weapon's set no longer holds
		// this object, so its count is unaffected.
		if (m_end) {
			finish();
			return;
		}
		
		if(anime_on)
		{
			attack_animetion();
			return;
		}
		
		
		if(wait_count > 0)
		{
			wait_count --;
			return;
		}
		
		float range = BattleMathV3.getUnitToUnitRange (m_unit, m_target);
		
		// The step grows 1.5 times per frame (1.5, 2.25, 3.375 and so on). It is capped at range -
		// 1 and never goes below zero, so the unit stops short of the target.
		attack_speed *= add_speed;
		
		float move_val = Common.CLAMP (range - 1.0f, 0.0f, attack_speed);

		IRes.Math.Vector2 move_vec = IRes.Math.Vector2.normal (m_target.m_pos - m_unit.m_pos);

		move_vec *= move_val;
		
		m_unit.m_pos +=  move_vec;
		
		m_unit.m_move.copy (m_unit.m_pos);
		range = BattleMathV3.getUnitToUnitRange (m_unit, m_target);
		// Within 2 units the lunge starts on this same frame, and later updates go straight to
		// attack_animetion.
		if (range <= 2.0f) 
		{
			anime_on = true;
			attack_animetion ();
			return;
		}
	}

	void attack_animetion()
	{
		//攻撃前アニメ
		if (this.anim_frame < 4) 
		{
			IRes.Math.Vector2 vec = IRes.Math.Vector2.normal (m_target.m_pos - m_unit.m_pos);

			// The offset toward the target is 16 - f², which gives 0, 7, 12, 15, 16, 15, 12, 7 for
			// f from -4 to 3.
			float len = 16 - this.anim_frame * this.anim_frame;
			vec *= len;
			m_unit.m_drawOffset.copy (vec.x, vec.y);
			
			anim_frame ++;
			
			
			// The hit animation shows once anim_frame reaches 0, after four lunge frames.
			if(anim_frame >= 0)
			{
				anim_flag = true;
			}
			
			return;
		}
		
		//攻撃
		if(anim_flag)
		{
			if(m_animetion.isEnd() == true && m_end == false)
			{
				// The roll happens only while the attacker's own HP is above zero. Either way the
				// object finishes when the hit animation ends.
				if(m_unit.m_nowHP > 0)
				{
					if(isHit(m_target, m_damageObj, 1.0f))
					{
						m_damageObj.attackHitAction(m_target, 0, false);
					}
					else
					{
						m_damageObj.attackMissAction(m_target, false);
					}
				}
				
				finish();
			}

			// The hit animation follows the target's position each frame, at z -5.
			m_animetion.m_pos.Set(m_target.m_pos.x, m_target.m_pos.y, -5.0f);
			m_animetion.m_scale.Set(1.0f, 1.0f, 1.0f);
			m_animetion.Update();
		}		
	}
	
	public bool isHit(BattleUnit target, DamageObject obj, float par = 1.0f)
	{
		WeaponInterface.AddParam p = obj.m_addParam;
		return BattleMathV3.isHit(m_unit, target, (short)p.lenType, p.element, obj, par);
	}

	void finish()
	{
		dispose ();
		m_end = true;
	}

	#region IDisposableObject implementation

	/// <summary>
	/// Clears the unit's draw offset and this object's fire animations, calls noMoveReset and
	/// noWayReset, then reports to the owning weapon.
	/// </summary>
	public void dispose()
	{
		m_unit.m_drawOffset.copy (0, 0);
		m_unit.removeFireAnime (this);
		m_unit.noMoveReset ();
		m_unit.noWayReset ();
		m_weapon.finish (this);
	}

	#endregion
}
/// <summary>
/// Dash weapon that keeps each live FingerWeaponObjectV3 in m_obj. The set drives
/// isInvalidationShock and decides when the optional unit animation is reverted.
/// </summary>
class FingerWeaponV3 : WeaponInterfaceV3
{
	protected HashSet<FingerWeaponObjectV3> m_obj = new HashSet<FingerWeaponObjectV3> ();

	SpriteAnimeObject m_anim;

	public FingerWeaponV3()
	{
		
	}
	public static FingerWeaponV3 createObject(BattleAnimetionData data, BattleUnitV3 unit, WeaponInterface.AddParam p)
	{
		FingerWeaponV3 obj = new FingerWeaponV3 ();
		
		obj.init (unit, data, p);
		
		// Optional unit animation from option (0,0). When it is null, attackAdd and finish leave
		// the unit animation alone.
		obj.m_anim = tryCreateEffect (data.getOption (0, 0));
		
		return obj;
	}
	public override int attackAdd(ObjectManager manager, BattleUnit temp)
	{
		List<BattleObject> link = new List<BattleObject> ();

		for (int i = 0; i < m_data.attackNum(); i ++) {
			FingerWeaponObjectV3 obj = FingerWeaponObjectV3.createObject(m_unit, m_data, temp, m_addParam, this);
			if(m_ferstAnimeNumber != 0 )obj.loadStarteAnime(GameResourcesRoot.EFFECT_PATH + "attack/" + string.Format("{0:0000}",m_ferstAnimeNumber) + "_a.bytes", m_unit, 0);
			
			short index_temp = (short)(m_data.getAttackPos()[i] - 1);
			
			obj.setup(manager, () => {
				//浮遊物
				MultiSpriteAnime temp_obj = new MultiSpriteAnime();
				temp_obj.copy(m_data.m_fireAnim);
				if(m_data.m_bulletAnim != null)
				{
					SpriteAnimeObject bullet = new SpriteAnimeObject();
					bullet.copy(m_data.m_bulletAnim);
					bullet.ChangeSeq(0);
					temp_obj.addSpriteAnime(true, bullet, true);
				}
				
				m_unit.addFireAnim(temp_obj, index_temp, null, this, true, true, true, obj);
			});
			
			
			link.Add (obj);
			m_obj.Add(obj);
		}

		
		if (m_anim != null) {
			((BattleUnitV3)m_unit).changeUnitAnim (m_anim);
		}
		
		linkObjects (link);
		addObjects (manager, link);


		if (link.Count > 0) {
			return 3;
		}
		
		return 0;
	}

	public override bool isInvalidationShock ()
	{
		return (m_obj.Count != 0);
	}

	public override void reset ()
	{
		m_obj.Clear ();
	}

	#region 内部関数
	/// <summary>
	/// Called from each object's dispose. When the last object leaves, the unit animation set in
	/// attackAdd is cleared.
	/// </summary>
	public virtual void finish(FingerWeaponObjectV3 obj)
	{
		m_obj.Remove (obj);

		if (m_obj.Count == 0) {
			if (m_anim != null) {
				((BattleUnitV3)m_unit).changeUnitAnim (null);
			}
		}
	}
	#endregion
}
