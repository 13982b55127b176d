/*
 * Drives a weapon made of small option sprites placed at the unit's attack positions, which aim at
 * and fire on several targets in turn. MultiLockManagerV3 groups the attack frames into phases and
 * builds a target list from the main target plus the nearest in-arc, in-range enemies.
 * OptionWeaponV3 uses that list in updateOption to turn each option toward its phase's target, in
 * fireLineDraw to show aiming lines and in attackAdd to spawn fire objects. It tracks live fire
 * objects so that the unit's reset calls run when the last one finishes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using IRes;
using IRes.Math;
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;

public class MultiLockManagerV3
{
	/// <summary>
	/// One run of equal consecutive attack frames: m_frame is the frame and m_num is how many
	/// attack positions fire on it, in attack_pos order.
	/// </summary>
	public struct Phase
	{
		public short m_frame;
		public byte m_num;
	}

	private List<Phase> m_phase = new List<Phase>();
	public int NumPhase { get { return m_phase.Count; } }
    public List<Phase> Phases { get { return m_phase; } }

	public float Width { get; private set; }

	private System.Func<BattleUnit, bool> m_targetChecker;

	private WeaponInterface m_weapon;

	private MultiLockManagerV3() { }

	public static MultiLockManagerV3 createObject(WeaponInterface weapon, IEnumerable<int> frames, float width)
	{
		MultiLockManagerV3 ret = new MultiLockManagerV3();

		ret.m_weapon = weapon;
		// A width of 0, or 360 and above, means no arc limit, so every unit passes and Width reads
		// as 360.
		if (width == 0 || width >= 360) {
			ret.m_targetChecker = (BattleUnit v)=> { return true; };
			ret.Width = 360.0f;
		}
		else {
            ret.Width = width;
            BattleUnit unit = weapon.m_unit;
			// Folds the angle between the direction to v and the owner's facing into 0..180 and
			// compares it with half the width; with width 90, a unit 40 degrees off is accepted
			// and one 60 degrees off is rejected.
			ret.m_targetChecker = (BattleUnit v)=>
			{
				float theta = DIRECTION[unit.m_way];
				IRes.Math.Vector2 vec = v.m_pos - unit.m_pos;
				float angle = Mathf.Abs( (Mathf.Atan2(vec.y, vec.x) - theta) * Mathf.Rad2Deg);
				while(angle > 180)
                {
					angle = Mathf.Abs(angle - 360);
				}
				return angle <= width / 2;
			};
		}
		
		List<Phase> phase = ret.m_phase;

		{
			// Run-length groups the frames: 10,10,20,30,30 becomes phases (10,2), (20,1), (30,2).
			// Only adjacent equal values merge, and an empty sequence still yields one phase of
			// frame -1 with count 1.
			int frame_pre = -1;
			byte count_pre = 1;
			foreach(int f in frames) {
				if(f != frame_pre) {
					if(frame_pre != -1) {
						phase.Add(new Phase(){ m_frame=(short)frame_pre, m_num=count_pre });
					}
					frame_pre = f;
					count_pre = 1;
				}
				else {
					count_pre++;
				}
			}
			phase.Add(new Phase(){ m_frame=(short)frame_pre, m_num=count_pre });
		}
		return ret;
	}
	
	/// <summary>
	/// Facing angles in radians, indexed by the unit's m_way.
	/// </summary>
	private static readonly float[] DIRECTION = new float[]{
		 1.57079632679489661923f,
		 0.0f,
		 3.14159265358979323846f,
		-1.57079632679489661923f,
	};

	/// <summary>
	/// Returns the given target first, then up to NumPhase-1 other units, nearest first, that are
	/// alive, not in state 6, inside the arc and within the weapon's attack area after both sizes
	/// are subtracted. A null target yields a one-element list holding null.
	/// </summary>
	public List<BattleUnit> selectAimTarget(BattleUnit target)
	{
		List<BattleUnit> retVec = new List<BattleUnit>();

		BattleUnitV3 tmp = (BattleUnitV3)target;
		retVec.Add(tmp);
		if(tmp == null) return retVec;
		
		BattleUnit my = m_weapon.m_unit;

		var ips = ZenleVo.PsUtility.MakeEmptyList<UnitDistance<BattleUnit, float>>(new UnitDistance<BattleUnit, float>(my, 0));
		my.m_manager.getTargets(((BattleUnitV3)my).getArmy()).ForEach((BattleUnit unit)=>
		{
            if (unit != tmp && unit.m_nowHP > 0 && unit.m_state != 6 && m_targetChecker(unit))
            {
                float currentDist = ZenleVo.PsIRes.Distance(my.m_pos, unit.m_pos) - ((BattleUnitV3)my).getSize() - ((BattleUnitV3)unit).getSize();
				if(currentDist > ((BattleUnitV3)my).getWeaponAttackArea(m_weapon)) return;
				UnitDistance<BattleUnit, float> ip = new UnitDistance<BattleUnit, float>(unit, ZenleVo.PsIRes.DistanceSquare(my.m_pos, unit.m_pos));
				ZenleVo.PsUtility.InsertSort(ips, ip, (UnitDistance<BattleUnit, float> a, UnitDistance<BattleUnit, float> b)=> { return a.range.CompareTo(b.range); });
			}
		});
		
		// With three phases and five candidates, two extra targets are taken.
		for(int i = 0, ii = Mathf.Min(NumPhase-1, ips.Count); i < ii; i++)
		{
			retVec.Add(ips[i].unit);
		}

		return retVec;
	}
}

public class OptionWeaponV3 : WeaponInterfaceV3, IFireLineBeam, IOptionWeapon
{
	//兵装の種類(攻撃データの種別47〜50)ごとの弾
	public static class OptionType
	{
		public const int TYPE_MFS = (int)eType.Missile;
		public const int TYPE_BMR = (int)eType.Penetrate;
		public const int TYPE_ML = (int)eType.Meteor;
		public const int TYPE_MBBS = (int)eType.PowerBeam;
	}

    public class Option
    {
		public short m_pos;
        public SpriteAnimeObject m_anim = new SpriteAnimeObject();

        /// <summary>
        /// Adds the unit's draw position, the unit's bullet offset for this slot, and the option's
        /// frame offset rotated by its z angle; a frame offset (10,0) at a quarter-turn angle adds
        /// (0,10).
        /// </summary>
        public Vector2 getFirePos(BattleUnit unit)
        {
            BattleUnitV3 u = (BattleUnitV3)unit;
			SpriteAnimetion.OSpriteInfo offset = u.getbulletPos(m_pos);
			Vector3 unitPos = u.draw_obj.m_pos;
			float rote = m_anim.m_dir.z;
			float sin = Mathf.Sin(rote);
			float cos = Mathf.Cos(rote);
			
			SpriteAnimetion.OSpriteInfo aoffset = m_anim.m_player.getSeqInfoNow(0);
			short x = aoffset.m_posX;
			short y = aoffset.m_posY;
			return new Vector2(
				unitPos.x + offset.m_posX + x*cos - y*sin,
				unitPos.y + offset.m_posY + x*sin + y*cos
			);
        }
    }
    private MultiLockManagerV3 m_mlManager;
	private SpriteAnimeObject m_unitAnim;
	/// <summary>
	/// Largest turn of an option away from the unit's facing, in degrees; 0 disables aiming.
	/// </summary>
	private float m_rotaLimit;
    private float m_width;
	
	/// <summary>
	/// When set, options act only while isSkill(0) holds and only for army 0.
	/// </summary>
	private bool m_onlyInSkill;
	
	private List<Option> m_options = new List<Option>();
	private int m_type;
	
	/// <summary>
	/// Phase cursor for attackAdd, cycling from 0 to NumPhase-1.
	/// </summary>
	private int m_current;
	/// <summary>
	/// Tracks whether m_unitAnim is applied, so changeUnitAnim runs only on a change of state.
	/// </summary>
	private bool m_unitSwitched;
	private HashSet<OptionFireObjectV3> m_effects = new HashSet<OptionFireObjectV3>();
	
	private OptionWeaponV3() { }

    public static OptionWeaponV3 createObject(BattleAnimetionData data, BattleUnitV3 unit, WeaponInterface.AddParam p, int type)
    {
        OptionWeaponV3 ret = new OptionWeaponV3();
        ret.init(unit, data, p);
        ret.initAnim();
        // Data options: 0 is the arc width, 1 the rotation limit, 2 the skill-only flag (0 means
        // skill-only), 3 the unit animation passed to tryCreateEffect.
        float width = ret.m_width = data.getOption(0, 0);
        ret.m_mlManager = MultiLockManagerV3.createObject(ret, data.param.frame, width);
        ret.m_rotaLimit = data.getOption(1, 0);
		ret.m_onlyInSkill = data.getOption(2, 0) == 0;
		ret.m_type = type;
        ret.m_unitAnim = tryCreateEffect(data.getOption(3,0));
        return ret;
    }
    
    private void initAnim()
    {
        // attack_pos is one-based and may repeat; each distinct position gets one Option with a
        // zero-based m_pos.
        m_data.param.attack_pos.ForEach((byte p)=>
        {
            if (m_options.Exists((Option v) => { return v.m_pos == p - 1; })) return;
            Option op = new Option();
            op.m_anim.copy(m_data.m_bulletAnim);
            op.m_pos = (short)(p - 1);
            m_options.Add(op);
        });
    }

	public static readonly float[] DIRECTION = new float[]{
		 1.57079632679489661923f,
		 0.0f,
		 3.14159265358979323846f,
		-1.57079632679489661923f,
	};

	public override int attackAdd(ObjectManager manager, BattleUnit temp)
    {
		if(m_onlyInSkill) {
			if(!BattleScene.isSkill(0)) return 0;
			if(m_unit.m_army != 0) return 0;
		}

		List<byte> frames = m_data.getAttackPos();
		if(frames.Count == 0) return 0;
		
		BattleUnit target = temp;
		// The first attack of a cycle uses the given target; later ones pick from the aim list by
		// m_current, wrapping when fewer targets were found.
		if(m_current > 0)
		{
			List<BattleUnit> targets = m_mlManager.selectAimTarget(temp);
			target = targets[m_current % targets.Count];
		}
		
		// Each listed attack position spawns one fire object from its matching option, all aimed
		// at the same target; Find needs an Option for every position.
		frames.ForEach((v)=>
		{
			Option op = m_options.Find((Option v2)=> { return v2.m_pos == v-1; });
            OptionFireObjectV3 efect = OptionFireObjectV3.createObject(this, manager, target, op.m_anim, m_type);
            manager.add(efect);
            m_effects.Add(efect);
		});

        m_current = (m_current+1) % m_mlManager.NumPhase;
        return 0;
    }

	public void updateOption()
	{
		BattleUnitV3 unit = (BattleUnitV3)m_unit;
		// Outside the skill state the unit animation is switched back once, and the options are
		// neither moved nor aimed.
		if(m_onlyInSkill) {
			if(!BattleSceneV3Main.isSkill(0) || unit.m_army != 0)
            {
				if(m_unitAnim != null && m_unitSwitched) {
					m_unitSwitched = false;
					unit.changeUnitAnim(null);
				}
                return;
			}
		}
		if(m_unitAnim != null && !m_unitSwitched) {
			m_unitSwitched = true;
			unit.changeUnitAnim(m_unitAnim);
		}
		
		if(unit.m_nowHP == 0 || unit.m_state == 6) return;

		List<BattleUnit> targets = m_mlManager.selectAimTarget(unit.getTarget());
		List<byte> pos = m_data.param.attack_pos;

		int pIdx = 0;
		// Phase i aims at targets[i % targets.Count], and its options are the next m_num entries
		// of attack_pos, so attack_pos must hold at least the sum of the phase counts.
		for(int i = 0; i < m_mlManager.Phases.Count; i++)
		{
			MultiLockManagerV3.Phase phase = m_mlManager.Phases[i];

			int targetIdx = i % targets.Count;
			BattleUnit target = targets[targetIdx];

			for(int j = 0; j < phase.m_num; j++)
			{
				int idx = pos[pIdx+j]-1;
				Option op = m_options.Find((Option v)=> { return v.m_pos == idx; });
				// Keeps each option on the unit's animation sequence and resets its rotation when
				// that sequence changes.
				if(op.m_anim.GetSeqIndex() != unit.draw_obj.GetSeqIndex()) {
					op.m_anim.ChangeSeq((short)unit.draw_obj.GetSeqIndex());
					op.m_anim.m_dir.z = 0;
				}

				SpriteAnimetion.OSpriteInfo offset = unit.getbulletPos(op.m_pos);
                Vector3 unitPos = unit.draw_obj.m_pos;
				Vector3 uPos = new Vector3(offset.m_posX + unitPos.x, offset.m_posY + unitPos.y, unitPos.z);

				float rot = 0;
				// Measures the angle to the target relative to the facing, wraps it to -180..180
				// and clamps it to the limit; facing index 1, a target straight above and a limit
				// of 30 give 30 degrees, stored as about 0.52 radians.
				if(m_rotaLimit != 0 && target != null) {
					float dX = target.m_pos.x - uPos.x;
					float dY = target.m_pos.y - uPos.y;
					float dist = (Mathf.Atan2(dY, dX) - DIRECTION[unit.m_way])*Mathf.Rad2Deg;
					while(dist > 180) dist -= 360;
					while(dist < -180) dist += 360;
					rot = Mathf.Clamp(dist, -m_rotaLimit, m_rotaLimit) * Mathf.Deg2Rad;
				}
		
				op.m_anim.m_dir.z = rot;
				op.m_anim.m_pos = uPos;
				op.m_anim.Update();
			}
			pIdx += phase.m_num;
		}
	}

	public void drawOption()
	{
		BattleUnitV3 unit = (BattleUnitV3)m_unit;
		if((m_onlyInSkill && (!BattleSceneV3Main.isSkill(0) || unit.m_army != 0)) || unit.m_nowHP == 0 || unit.m_state == 6)
			return;

		List<byte> pos = m_data.param.attack_pos;

		int pIdx = 0;

		for(int i = 0; i < m_mlManager.Phases.Count; i++)
		{
			MultiLockManagerV3.Phase phase = m_mlManager.Phases[i];

			for(int j = 0; j < phase.m_num; j++)
			{
				int idx = pos[pIdx+j]-1;
				Option op = m_options.Find((Option v)=> { return v.m_pos == idx; });
				op.m_anim.Draw();
			}
			pIdx += phase.m_num;
		}
	}

	public void fireLineDraw()
	{
		if(m_type != (int)eType.Meteor)
			return;
			
		if(m_onlyInSkill) {
			if(!BattleScene.isSkill(0)) return;
			if(m_unit.m_army != 0) return;
		}

		if(m_unit.getTarget() == null)
			return;

		float time = m_data.getNowTime();

		bool isAlly = m_unit.m_army == 0;
		Color color = isAlly ? Color.blue : Color.red;
		
		List<BattleUnit> targets = m_mlManager.selectAimTarget(m_unit.getTarget());
		List<byte> pos = m_data.param.attack_pos;
		
		int pIdx = 0;
		int targetCheck = 0;

		var phases = m_mlManager.Phases;
		for(int i = 0; i < phases.Count; i++)
		{
			MultiLockManagerV3.Phase phase = phases[i];

			// Phases whose frame has already been reached are skipped, and pIdx moves past their
			// options.
			if(time >= phase.m_frame) {
				pIdx += phase.m_num;
				continue;
			}

			int targetIdx = i % targets.Count;

			// Stops at the first phase whose target index already drew lines, so each target shows
			// lines only for its next upcoming phase.
			if((targetCheck & (1<<targetIdx)) != 0)
			{
                break;
			}
            var target = targets[targetIdx];
            if (target == null) {
				pIdx += phase.m_num;
				continue;
			}
			targetCheck |= 1 << (targetIdx % 32);


            for (int j = 0; j < phase.m_num; j++)
			{
				int idx = pos[pIdx+j]-1;
				Option op = m_options.Find((Option v)=> { return v.m_pos == idx; });

				Vector2 firePos = op.getFirePos(m_unit);

				Vector2 dir = ZenleVo.PsIRes.ToUVec(target.m_pos) - firePos;
				float angle = Mathf.Atan2(dir.y, dir.x);
				// Alpha grows toward the phase frame; at time 15 before frame 30 the line is half
				// opaque.
				color.a = time / phases[i].m_frame;

				// Rotates the line sprite about the fire point so that it points at the target.
				Matrix4x4 matrix = Matrix4x4.TRS(firePos, Quaternion.AngleAxis(angle * Mathf.Rad2Deg, Vector3.forward), Vector3.one);

				float harfSpeed = m_data.param.speed * 0.5f;
				IRes.Math.Matrix44 mat = new IRes.Math.Matrix44(matrix);
				mat.m_isRotation = true;
				IRes2DManager.drawSprite(string.Empty, 0, -harfSpeed,1000, harfSpeed, 0, mat, color);

			}
			pIdx += phase.m_num;
		}
	}

	/// <summary>
	/// Returns the unit to its normal animation and forgets the phase cursor and the tracked fire
	/// objects.
	/// </summary>
	public override void reset()
    {
		m_current = 0;
		m_unitSwitched = false;
		m_unit.changeUnitAnim(null);
		m_effects.Clear();
		m_unitSwitched = false;
    }

    public void finish(OptionFireObjectV3 obj)
    {
        m_effects.Remove(obj);
        // Once the last fire object finishes, the unit's noMoveReset and noWayReset are called.
        if(m_effects.Count == 0)
        {
			m_unit.noMoveReset();
			m_unit.noWayReset();
        }
    }
}
