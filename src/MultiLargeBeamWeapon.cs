/*
 * Drives a multi-muzzle large beam weapon that rotates its fire across several aim targets in
 * phases. createObject reads the weapon parameters and builds a MultiLockManager. attackAdd spawns
 * one LargeBeamObject per attack position and registers the beams either at once or when the fire
 * animation signals "attack", then advances the phase counter. Live beams are tracked in m_beams;
 * finish removes a beam, and once none remain it calls noWayReset and noMoveReset and clears the
 * unit animation override. fireLineDraw previews upcoming phases as fading muzzle lines, while
 * selectTargets and isHit test which units lie inside a beam's straight band.
 */
using ZenleVo;

public class MultiLargeBeamWeapon : LargeBeamWeapon
{
    /// <summary>
    /// Beams currently in flight; finish removes them, and the last removal releases the unit.
    /// </summary>
    private System.Collections.Generic.HashSet<LargeBeamObject> m_beams = new System.Collections.Generic.HashSet<LargeBeamObject>();
    
    private MultiLockManager m_mlManager;
 
    private SpriteAnimeObject m_unitAnim;
 
    /// <summary>
    /// Phase index for the next attackAdd, kept between 0 and NumPhase minus one.
    /// </summary>
    private int m_current;
    
    private float m_width;
    
    //  攻撃、移動中に行動不能になる
    private int m_lockFlag;

    //  エフェクト発動でビーム
    private bool m_useFireAnim;

    //  マズル線の表示
    private bool m_showLine;

    private MultiLargeBeamWeapon()
    {
    }

    private static readonly float[] DIRECTION = { UnityEngine.Mathf.PI * 0.5f, 0, UnityEngine.Mathf.PI, UnityEngine.Mathf.PI * -0.5f };

    public static MultiLargeBeamWeapon createObject(BattleAnimetionData data, BattleUnit unit, WeaponInterface.AddParam p, bool rota)
    {
        MultiLargeBeamWeapon ret = new MultiLargeBeamWeapon();
        ret.init(unit, data, p);
 
        // The nock_back parameter is used as the lock width handed to MultiLockManager.
        int width = data.param.nock_back;
        ret.m_width = width;

        ret.m_mlManager = MultiLockManager.createObject(ret, data.param.frame, width);
        // attackAdd returns this value: 1 when rota is set, otherwise 3.
        ret.m_lockFlag = rota ? 1 : 3;
                
        ret.m_useFireAnim = data.m_fireAnim != null && data.m_fireAnim.isUserDataString("attack");
        // Option slot 0 turns the aim lines off when it is nonzero.
        ret.m_showLine = data.getOption(0, (short)0) == 0;
        // Option slot 1 selects an optional unit animation that is shown while the weapon fires.
        ret.m_unitAnim = WeaponInterface.tryCreateEffect(data.getOption(1, (short)0));
        return ret;
    }

    public override int attackAdd(ObjectManager manager, BattleUnit temp)
    {
        //  行動可能にするかどうか
        int ret = 0;
        
        // Phase 0 always shoots at the unit passed in. Later phases pick from the aim list by
        // m_current modulo its size, so m_current 4 with three targets picks index 1.
        BattleUnit target = temp;
        //  複数の射撃目標がある場合ローテーション射撃する
        if (m_current > 0)
        {
            var list = m_mlManager.selectAimTarget(temp);
            target = list[m_current % list.Count];
        }

        byte[] attackPos = m_data.getAttackPos().ToArray();

        System.Collections.Generic.List<LargeBeamObject> objs = new System.Collections.Generic.List<LargeBeamObject>();

        for (int i = 0; i < m_data.attackNum(); i++)
        {
            // Attack positions are one-based, so 1 is subtracted before asking for the bullet
            // position.
            SpriteAnimetion.OSpriteInfo pos = m_unit.getbulletPos((short)(attackPos[i] - 1));
            var obj = LargeBeamObject.createObject(this, target, manager, pos, attackPos, i != 0, !m_useFireAnim, m_unit);
            objs.Add(obj);

            // ret stays 0 when attackNum is zero, so no lock value is returned.
            ret = m_lockFlag;
        }
  
        if (m_useFireAnim)
        {
            for (int i = 0; i < objs.Count; i++)
            {
                var obj = objs[i];

                m_unit.addFireAnim(
                    m_data.m_fireAnim,
                    (short)(attackPos[i] - 1),
                    (v) => 
                    {
                        // Each beam waits for its own fire animation's attack event. The whole
                        // batch enters m_beams at that point, so finish counts every beam,
                        // including muzzles that have not fired yet.
                        if (v.Contains("attack"))
                        {
                            m_beams.UnionWith(objs);
                            manager.add(obj);
                        }
                    },
                    this,
                    false, false, false, null, false, m_dir);
            }
        }
        else
        {
            m_beams.UnionWith(objs);
            objs.ForEach(manager.add);
        }
     
        if (m_unitAnim != null)
        {
            m_unit.changeUnitAnim(m_unitAnim);
        }
        // Wraps the phase; with NumPhase 3 the sequence is 0, 1, 2, 0.
        m_current = (m_current + 1) % m_mlManager.NumPhase;
        return ret;
    }

    public System.Collections.Generic.List<BattleUnit> selectTargets(BattleUnit target, int posIdx, float fireDir)
    {
        System.Collections.Generic.List<BattleUnit> ret = new System.Collections.Generic.List<BattleUnit>();
        
        var pos = m_unit.getbulletPos((short)posIdx);
        UnityEngine.Vector2 uPos = (UnityEngine.Vector2)m_unit.draw_obj.m_pos + new UnityEngine.Vector2(pos.m_posX, pos.m_posY);

        UnityEngine.Vector2 dir = new UnityEngine.Vector2(UnityEngine.Mathf.Cos(fireDir), UnityEngine.Mathf.Sin(fireDir));

        // The band's half width is half of param.speed, the same value fireLineDraw uses for line
        // thickness.
        float width = m_data.param.speed * 0.5f;
        System.Predicate<BattleUnit> isTarget = (v) =>
            v != target && v.m_nowHP > 0 && v.m_state != (int)BattleUnit.aiType.Dead
            && isHit(v, uPos, dir, width);

        // Living units other than the main target are gathered first. The main target is tested
        // separately and appended last, without the HP and state checks.
        ret.AddWhere(m_unit.m_manager.getTargets(m_unit.getArmy()), isTarget);
        
        if (target != null && isHit(target, uPos, dir, width))
        {
            ret.Add(target);
        }
        return ret;
    }

    public static bool isHit(BattleUnit target, UnityEngine.Vector2 pos, UnityEngine.Vector2 dir, float width)
    {
        UnityEngine.Vector2 targetVec = target.m_pos.ToUVec() - pos;
        // Units behind the origin, which have a negative projection on the firing direction, are
        // never hit.
        if (UnityEngine.Vector2.Dot(dir, targetVec) < 0)
        {
            return false;
        }
        UnityEngine.Vector2 outer = new UnityEngine.Vector2(-dir.y, dir.x);

        // The perpendicular distance is compared with 80 percent of the unit size plus the half
        // width. Size 10 and width 5 give 13, so a unit 12 off the axis is hit.
        float hitRange = (target.getSize() * 0.8f) + width;

        return UnityEngine.Mathf.Abs(UnityEngine.Vector2.Dot(outer, targetVec)) <= hitRange;
    }

    public override void fireLineDraw()
    {
        if (m_unit.getTarget() == null || !m_showLine)
        {
            return;
        }

        var targets = m_mlManager.selectAimTarget(m_unit.getTarget());

        float nowFrame = m_data.getNowTime();

        bool army = m_unit.m_army == 0;
        UnityEngine.Color col = army ? UnityEngine.Color.blue : UnityEngine.Color.red;

        var attackPos = m_data.param.attack_pos;

        // i is the offset into attack_pos of the current phase's first muzzle. It advances by
        // m_num for every phase, including skipped ones.
        int i = 0;
        int using_target = 0;

        var phases = m_mlManager.Phases;
        for (int j = 0; j < phases.Count; i += phases[j].m_num, j++)
        {
            var ph = phases[j];
            // Phases whose frame has already passed are not previewed.
            if (nowFrame >= ph.m_frame)
            {
                continue;
            }

            int index = j % targets.Count;

            // using_target is a bitmask of targets already drawn; reaching a repeated target ends
            // the preview.
            if ((using_target & (1 << index)) != 0)
            {
                //  次のループ
                break;
            }

            var target = targets[index];
            if (target == null)
            {
                continue;
            }

            using_target |= 1 << (index & 0x1F);

            for (int n = 0; n < ph.m_num; n++)
            {
                var pos = m_unit.getbulletPos((short)(attackPos[i + n] - 1));

                UnityEngine.Vector3 vec;

                // Multi-muzzle phases aim from the unit's position, so all their lines share one
                // angle. A single muzzle aims from its own offset.
                if (ph.m_num >= 2)
                {
                    vec = m_unit.m_pos.ToUVec();
                }
                else
                {
                     vec = m_unit.draw_obj.m_pos + new UnityEngine.Vector3(pos.m_posX, pos.m_posY);
                } 
  
                UnityEngine.Vector2 targetVec = target.m_pos.ToUVec() - (UnityEngine.Vector2)vec;
                float targetDis = UnityEngine.Mathf.Atan2(targetVec.y, targetVec.x);
                
                // Alpha rises as the phase frame approaches; frame 15 of 60 gives 0.25.
                col.a = (nowFrame / phases[j].m_frame);
                
                UnityEngine.Vector3 sta = new UnityEngine.Vector3(m_unit.draw_obj.m_pos.x + pos.m_posX, m_unit.draw_obj.m_pos.y + pos.m_posY, 0.0f);
                UnityEngine.Matrix4x4 tran = UnityEngine.Matrix4x4.TRS(sta, UnityEngine.Quaternion.AngleAxis(targetDis * UnityEngine.Mathf.Rad2Deg,  UnityEngine.Vector3.forward), UnityEngine.Vector3.one);
                float range = m_data.param.speed * 0.5f;
                IRes.Math.Matrix44 t = new IRes.Math.Matrix44(tran);
                t.m_isRotation = true;
                // Draws a band 1000 long, spanning -range to range across, rotated from the muzzle
                // toward the target.
                IRes2DManager.drawSprite(string.Empty, 0, -range, 1000, range, 0, t, col, 0, 0, 0, 0);
            }
        }
    }

    public override void reset()
    {
        // Stops tracking all beams without calling the unit resets that finish performs.
        m_beams.Clear();
    }

    public void finish(LargeBeamObject obj)
    {
        m_beams.Remove(obj);
        // Only the last beam to finish releases the unit and restores its animation.
        if (m_beams.Count == 0)
        {
            m_unit.noWayReset();
            m_unit.noMoveReset();
            if (m_unitAnim != null)
            {
                m_unit.changeUnitAnim(null);
            }
        }
    }
}
