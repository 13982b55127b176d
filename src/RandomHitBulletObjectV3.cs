/*
 * Fires a volley of straight bullets from the unit's attack positions toward a target, with each
 * volley turned by a random angle. RandomHitRifleV3.attackAdd makes one RandomHitBulletObjectV3
 * per attack position, links the volley and hands it to the ObjectManager. Each bullet's update
 * then moves it, collects the units near its position and resolves hits through BattleMathV3. In
 * pierce mode (all) a bullet keeps flying and hits each enemy once, sharing the unit it last hit
 * with its linked siblings. Otherwise the nearest enemy in range takes one hit or miss, and that
 * ends the whole linked volley.
 */
using System.Collections.Generic;
using IRes.Math;


class RandomHitRifleV3 : WeaponInterfaceV3
{
    /// <summary>
    /// Rotation in degrees for the next volley. It starts at 0, so the first volley flies straight
    /// at the target.
    /// </summary>
    public float offset = 0.0f;

    /// <summary>
    /// Handed to every bullet as its all flag; true makes the bullets pierce and hit every enemy
    /// they cross.
    /// </summary>
    private bool m_all = false;
    /// <summary>
    /// マシンガン作成
    /// </summary>
    /// <param name="unit">使用ユニット</param>
    /// <param name="p">特効データ</param>
    /// <returns>武器クラス</returns>
    public static RandomHitRifleV3 createObject(BattleAnimetionData data, BattleUnitV3 unit, WeaponInterface.AddParam p, bool all = false)
    {
        RandomHitRifleV3 obj = new RandomHitRifleV3();
        obj.init(unit, data, p);
        obj.m_all = all;
        return obj;
    }


    // 攻撃オブジェクト追加
    public override int attackAdd(ObjectManager manager, BattleUnit temp)
    {
        List<BattleObject> objs = new List<BattleObject>();

        for (int i = 0; i < m_data.attackNum(); ++i)
        {
            BattleObject obj = null;
            // 弾の位置をとりだす
            obj = RandomHitBulletObjectV3.createObject(manager, m_unit, temp, m_data,
                m_unit.draw_obj.m_player.getSeqInfoNow()[m_data.getAttackPos()[i] - 1], this.m_addParam, this.offset, m_all, m_data.attackNum() > 1);
            objs.Add(obj);

            // 発射エフェクト追加
            ((BattleUnitV3)m_unit).addFireAnim(m_data.m_fireAnim, 
                (short)(m_data.getAttackPos()[i] - 1) );
        }

        if (m_data.attackNum() > 0)
        {
            // The angle is re-rolled only after the volley is built, so it affects the next
            // volley. For example, a getRandum(21) result of 15 gives -10 + 15 = 5 degrees.
            offset = -10 + GameParameter.getRandum(21);
        }

        // リンク
        linkObjects(objs);

        // 弾の追加
        addObjects(manager, objs);

        // When the data marks the end of one loop, the angle goes back to 0 so the next loop opens
        // with a straight shot.
        if (m_data.m_oneLoopEnd)
        {
            this.offset = 0.0f;
		}

		return 0;
	}
}

class RandomHitBulletObjectV3 : AttackObjectBase
{
	/// <summary>
	/// Template damage object. update only reads its m_addParam and builds a fresh DamageObjectV3
	/// for each hit.
	/// </summary>
	private DamageObjectV3 m_damageObj = null;

	private BattleUnit m_target = null;

	private SpriteAnimeObject m_object   = new SpriteAnimeObject();   // アニメーションオブジェクト格納用

	/// <summary>
	/// Units this bullet has already hit in pierce mode, so each is hit at most once.
	/// </summary>
	private List<BattleUnit> m_skipList = new List<BattleUnit>();

	private UnityEngine.Vector2 normal = new UnityEngine.Vector2();

	private float m_dir = 0.0f;

	/// <summary>
	/// The last unit hit by this bullet or by any bullet linked to it, so a sibling from the same
	/// volley passes over that unit.
	/// </summary>
	private BattleUnit befoer = null;

	private bool m_all = false;

	private int id;
	/// <summary>
	/// Counter shared by every bullet: each createObject takes its current value as id and then
	/// increments it.
	/// </summary>
	public static int s_id = 0;

	public static RandomHitBulletObjectV3 createObject(ObjectManager manager, BattleUnit unit, BattleUnit target, BattleAnimetionData data, SpriteAnimetion.OSpriteInfo info, WeaponInterface.AddParam p, float offset = 0.0f, bool all = false, bool two = false)
	{
		RandomHitBulletObjectV3 obj = new RandomHitBulletObjectV3();		

		obj.m_manager = manager;
		
		obj.m_object.copy(data.m_bulletAnim);
		obj.m_object.ChangeSeq(0);
		obj.m_object.m_scale.Set(1.0f, 1.0f, 1.0f);

		obj.m_object.Update();
		
		obj.m_unit        = unit;
		obj.m_target      = target;
		obj.m_pos.copy(info.m_posX + unit.draw_obj.m_pos.x, info.m_posY + unit.draw_obj.m_pos.y, 0.0f);
		// m_first is true when the muzzle sprite is flipped horizontally.
		obj.m_first       =  ((info.m_flip & (int)SpriteAnimetion.FLIP.H_FLIP) == (int)SpriteAnimetion.FLIP.H_FLIP);

		obj.m_data        = data;
		
		obj.m_damageObj   = new DamageObjectV3(obj.m_unit, target, data.m_damagePar, p, true, false, false);
		
		UnityEngine.Vector3 v = new UnityEngine.Vector3(target.m_pos.x - obj.m_pos.x, target.m_pos.y - obj.m_pos.y, 0.0f);
		// With two set, the direction starts at the unit's own position instead of the muzzle, so
		// bullets leaving different muzzles travel parallel.
		if (two)
		{
			v = new UnityEngine.Vector3(target.m_pos.x - unit.m_pos.x,
					target.m_pos.y - unit.m_pos.y, 0.0f);
		}
		
		// Rotates the aim vector by offset degrees about the z axis; the result is then normalized
		// to a unit step.
		UnityEngine.Matrix4x4 m = UnityEngine.Matrix4x4.TRS(new UnityEngine.Vector3(), UnityEngine.Quaternion.AngleAxis(offset, new UnityEngine.Vector3(0.0f, 0.0f, 1.0f)), new UnityEngine.Vector3(1.0f, 1.0f, 1.0f));
		v = m.MultiplyVector(v);
		obj.normal.Set(v.x, v.y);
		obj.normal = obj.normal.normalized;

		// Angle of the direction measured from the +y axis; update adds GET_RADIAN(180) to it for
		// the sprite's rotation.
		obj.m_dir = (float)-System.Math.Atan2(obj.normal.x, obj.normal.y);
		obj.m_all = all;
		obj.id = s_id;
		++s_id;
		return obj;
	}

	public override void draw()
	{
		m_object.Draw();
	}

	public override void update()
	{
		if (m_end)
		{
			return;
		}
		
		// The bullet ends as soon as its position is outside the 0..map-size rectangle. This is
		// checked before it moves.
		if (m_pos.x > UnitManagerV3._MAP_WIDTH_SIZE ||
			m_pos.x < 0.0f ||
			m_pos.y > UnitManagerV3._MAP_HEIGHT_SIZE ||
			m_pos.y < 0.0f)
		{
			m_end = true;
			return;
		}
		
		// 移動
		m_pos.x += normal.x * (m_data.param.speed*2);
		m_pos.y += normal.y * (m_data.param.speed*2);
		m_object.m_pos = IRes.Math.Common.IResToUnityVal(m_pos);
		m_object.m_dir.z = m_dir + IRes.Math.Common.GET_RADIAN(180.0f);
		
		m_object.Update();
		
		List<BattleUnit> list = new List<BattleUnit>(BattleScene.UnitMassManager.getTargetList(m_pos.x, m_pos.y));
		
		// The original target is put first so it is tested even if the position lookup misses it.
		// It may then appear twice, which the skip list and the nearest search both absorb.
		list.Insert(0, m_target);
		
		if (m_all)
		{
			for (int i = 0; i < list.Count; ++i)
			{
				// 敵じゃなかったらダメージ与えない
				if (list[i].getArmy() == m_unit.getArmy())
				{
					continue;
				}
				// 死んでいたらダメージ与えない
				if (list[i].m_nowHP <= 0 ||
				    list[i].m_state == BattleUnit.STATE.DIE)
				{
					continue;
				}//当たっていたらはじく

				bool skip = false;
				
				if (befoer == list[i])
				{
					continue;
				}

				for (int s = 0; s < m_skipList.Count; ++s)
				{
					if (m_skipList[s] == list[i])
					{
						skip = true;
						break;
					}
				}

				if (skip){
					continue;
				}
				
				
				// Contact radius is 0.9 times the original target's size, and it is used for every
				// candidate unit.
				if (Vector2.lenght(new Vector2(list[i].m_pos.x - m_pos.x, list[i].m_pos.y - m_pos.y)) <= ((BattleUnitV3)m_target).getSize()*0.9f)
				{

					m_skipList.Add(list[i]);
					befoer = list[i];

					// Marks the unit on every linked bullet, so siblings overlapping the same unit
					// don't hit it right after.
					for (int k = 0; k < m_linkObject.Count; k++)
					{
						((RandomHitBulletObjectV3)m_linkObject[k]).befoer = list[i];
					}

				
					// A new damage object for each hit carries the shared add params but is aimed
					// at this unit.
					DamageObjectV3 t = new DamageObjectV3(m_unit, list[i],
					                                      m_data.m_damagePar, m_damageObj.m_addParam, true, false, false);

					if (this.isHit(list[i], t, 1.0f))
					{
						m_manager.add(
							EffectObjectV3.createObject(m_data, new Vector2(m_pos.x, m_pos.y), list[i],
						                                          t)
						);
					}
					else
					{
						t.attackMissAction(list[i], false);
					}
				}
			}
		}
		else
		{
			// Nearest-enemy search: compares squared distances and keeps only units inside the
			// contact radius.
			float min = float.MaxValue;
			BattleUnit target = null;
			for (int i = 0; i < list.Count; ++i)
			{

				// 敵じゃなかったらダメージ与えない
				if (list[i].getArmy() == m_unit.getArmy())
				{
					continue;
				}
				// 死んでいたらダメージ与えない
				if (list[i].m_nowHP <= 0 ||
				    list[i].m_state == BattleUnit.STATE.DIE)
				{
					continue;
				}

				float l = UnityEngine.Vector2.SqrMagnitude(new UnityEngine.Vector2(list[i].m_pos.x - m_pos.x,
					list[i].m_pos.y - m_pos.y));

				if (l < min &&
					Vector2.lenght(new Vector2(list[i].m_pos.x - m_pos.x, list[i].m_pos.y - m_pos.y)) <= ((BattleUnitV3)m_target).getSize()*0.9f
					)
				{
					min = l;
					target = list[i];
				}
			}


			if (target != null)
			{
				DamageObjectV3 t = new DamageObjectV3(m_unit, target,
				                                      m_data.m_damagePar, m_damageObj.m_addParam, true, false, false);


				if (this.isHit(target, t, 1.0f))
				{
					m_manager.add(
						EffectObjectV3.createObject(m_data, new Vector2(m_pos.x, m_pos.y), target,
						                            t)
					);

					// Hit or miss, one resolved shot ends this bullet and every bullet linked to
					// it.
					m_end = true;
					for (int k = 0; k < m_linkObject.Count; k++)
					{
						((RandomHitBulletObjectV3)m_linkObject[k]).m_end = true;
					}
				}
				else
				{
					m_end = true;
					t.attackMissAction(target, false);

					for (int k = 0; k < m_linkObject.Count; k++)
					{
						((RandomHitBulletObjectV3)m_linkObject[k]).m_end = true;
					}
				}
			}
		}
	}
	/// <summary>
	/// Hit roll that takes its range type and element from the damage object's add params; par is
	/// passed through unchanged.
	/// </summary>
	public bool isHit(BattleUnit target, DamageObject obj, float par = 1.0f)
	{
		WeaponInterface.AddParam p = obj.m_addParam;
		
		return BattleMathV3.isHit(m_unit, target,(short)(p.lenType), p.element, obj, par);
	}
}
