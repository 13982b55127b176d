/*
 * Fires large beams at targets from a multi-lock manager and steps through them one phase per
 * attackAdd call. Each call builds one LargeBeamObjectV3 per attack position. The beams are added
 * to the ObjectManager either at once or when the unit's fire animation reports "attack", and they
 * are tracked in m_beams. finish removes each ended beam, and once the set is empty it clears the
 * unit's direction and movement locks and its unit animation. selectTargets and isHit define the
 * beam area as a strip in front of the muzzle, and fireLineDraw draws matching aim strips for the
 * phases still to come.
 */
using IRes;
using ZenleVo;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// MultiLockターゲットを使用するLargeBeamWeaponクラスです。
/// 複数の角度を利用する可能性があるため準備
/// </summary>
public class MultiLargeBeamWeaponV3 : LargeBeamWeaponV3
{
    private MultiLargeBeamWeaponV3()
    {
        // do nothing
    }

    static readonly float[] DIRECTION = { Mathf.PI / 2f, 0.0f, Mathf.PI, -Mathf.PI / 2f };

    private MultiLockManagerV3 m_mlManager;
    private SpriteAnimeObject m_unitAnim = null;

    /// <summary>
    /// Index of the next phase, which wraps modulo NumPhase after every attackAdd.
    /// </summary>
    private int m_current = 0;
    private float m_width;
    private int m_lockFlag;

    private bool m_useFireAnim;
    private HashSet<LargeBeamObjectV3> m_beams = new HashSet<LargeBeamObjectV3>();
    private bool m_showLine;

    public static MultiLargeBeamWeaponV3 createObject(BattleAnimetionData data, BattleUnitV3 unit, WeaponInterface.AddParam p, bool rota)
    {
        MultiLargeBeamWeaponV3 obj = new MultiLargeBeamWeaponV3();
        obj.init(unit, data, p);

        int width = data.param.nock_back;
        obj.m_width = (float)width;
        obj.m_mlManager = MultiLockManagerV3.createObject(obj, data.param.frame, width);
        // This value is returned by attackAdd whenever at least one bullet is created, and
        // otherwise 0 is returned.
        obj.m_lockFlag = rota ? 0b01 : 0b11;
        // The fire animation is used only if it emits "attack", because that event is what adds
        // the bullets.
        obj.m_useFireAnim = data.m_fireAnim != null && data.m_fireAnim.isUserDataString("attack");
        obj.m_showLine = (data.getOption(0) == 0);

        obj.m_unitAnim = tryCreateEffect(data.getOption(1));

        return obj;
    }

    public override int attackAdd(ObjectManager manager, BattleUnit temp)
    {
        int lockFlag = 0;

        BattleUnitV3 target = (BattleUnitV3)temp;
        BattleUnitV3 unit = (BattleUnitV3)m_unit;

        // The first phase uses the target that was passed in. Later phases pick from the lock list
        // by modulo, so with 3 locked targets and m_current 4 the index is 1.
        if (m_current > 0)
        {
            List<BattleUnit> targets = m_mlManager.selectAimTarget(temp);
            target = (BattleUnitV3)targets[m_current % targets.Count];
        }

        byte[] pos = m_data.getAttackPos().ToArray();
        List<LargeBeamObjectV3> objs = new List<LargeBeamObjectV3>();
        for (int i = 0; i < m_data.attackNum(); i++)
        {
            SpriteAnimetion.OSpriteInfo add_info = unit.getbulletPos((short)(pos[i] - 1));
            // Passing i != 0 makes every bullet except the first a dummy, so damage is resolved
            // once per call.
            LargeBeamObjectV3 bullet = LargeBeamObjectV3.createObject(this, target, manager, add_info, pos, i != 0, !m_useFireAnim, m_unit);
            objs.Add(bullet);
            lockFlag = m_lockFlag;
        }

        // Each bullet is added when its own fire animation reaches "attack". All bullets enter
        // m_beams at the first such event, and UnionWith ignores duplicates after that.
        if (m_useFireAnim)
        {
            for (int i = 0; i < objs.Count; i++)
            {
                LargeBeamObjectV3 obj = objs[i];
                unit.addFireAnim(m_data.m_fireAnim, (short)(pos[i] - 1), (string v) =>
                {
                    if (v.Contains("attack"))
                    {
                        m_beams.UnionWith(objs);
                        manager.add(obj);
                    }
                }, this, false, false, false, null, false, this.m_dir);
            }
        }
        else
        {
            m_beams.UnionWith(objs);
            objs.ForEach(manager.add);
        }

        if (m_unitAnim != null)
        {
            unit.changeUnitAnim(m_unitAnim);
        }

        // Moves to the next phase so that the next call aims at the next locked target.
        m_current = (m_current + 1) % m_mlManager.NumPhase;

        return lockFlag;
    }

    public List<BattleUnit> selectTargets(BattleUnit target, int posIdx, float fireDir)
    {
        List<BattleUnit> targets = new List<BattleUnit>();
        BattleUnitV3 attacker = (BattleUnitV3)m_unit;
        BattleUnitV3 _target = (BattleUnitV3)target;

        SpriteAnimetion.OSpriteInfo c = attacker.getbulletPos((short)posIdx);
        Vector2 uPos = (Vector2)attacker.draw_obj.m_pos + new Vector2((float)c.m_posX, (float)c.m_posY);
        Vector2 dir = new Vector2(Mathf.Cos(fireDir), Mathf.Sin(fireDir));

        // The half-width is speed × 0.5, the same value fireLineDraw uses for the drawn strip.
        float width = m_data.param.speed * 0.5f;
        System.Predicate<BattleUnit> p = (BattleUnit v) =>
        {
            // The primary target is excluded here so that it is tested separately and appears at
            // most once, at the end of the list.
            return v != _target && v.m_nowHP > 0 && v.m_state != (int)BattleUnit.STATE.DEAD &&
                     isHit(v, uPos, dir, width);
        };

        targets.AddWhere(attacker.m_manager.getTargets(attacker.getArmy()), p);

        // The primary target is checked only against the beam geometry, not against HP or state.
        if (_target != null && isHit(_target, uPos, dir, width))
        {
            targets.Add(_target);
        }

        return targets;
    }

    public static bool isHit(BattleUnit target, Vector2 pos, Vector2 dir, float width)
    {
        BattleUnitV3 _t = (BattleUnitV3)target;
        // Example: with pos (0,0), dir (1,0), target at (5,3), size 2 and width 2, the forward dot
        // is 5, the side distance is 3 and the limit is 1.6+2=3.6, so it is a hit. A target at
        // (-1,0) lies behind the muzzle and is rejected.
        Vector2 tgtPos = _t.m_pos.ToUVec() - pos;
        if (Vector2.Dot(dir, tgtPos) < 0.0f)
        {
            return false;
        }

        Vector2 width_dir = new Vector2(-dir.y, dir.x);
        float dist = _t.getSize() * 0.8f + width;

        return Mathf.Abs(Vector2.Dot(width_dir, tgtPos)) <= dist;
    }

    public override void fireLineDraw()
    {
        BattleUnitV3 unit = (BattleUnitV3)m_unit;
        if (unit.getTarget() == null || !m_showLine)
        {
            return;
        }

        List<BattleUnit> targets = m_mlManager.selectAimTarget(unit.getTarget());
        float now_time = m_data.getNowTime();

        bool isPlayerUnit = unit.m_army == 0;
        Color color = isPlayerUnit ? Color.blue : Color.red;

        List<byte> posList = m_data.param.attack_pos;
        int pos = 0;
        int lockFlag = 0b0;

        List<MultiLockManagerV3.Phase> phases = m_mlManager.Phases;
        // pos advances by each phase's m_num, so posList[pos+i] reads that phase's own attack
        // positions.
        for (int j = 0; j < phases.Count; pos += phases[j].m_num, j++)
        {
            MultiLockManagerV3.Phase phase = phases[j];
            // Phases whose frame has already passed are skipped.
            if (now_time >= phase.m_frame) continue;

            int idx = j % targets.Count;
            // Drawing stops at the first phase whose target index already has a line, so each
            // locked target is drawn at most once per frame.
            if (((lockFlag >> idx) & 0b1) == 0b1)
            {
                break;
            }

            BattleUnit target = targets[idx];
            if (target == null)
            {
                continue;
            }
            lockFlag |= 0b1 << (idx & 0x1f);

            for (int i = 0; i < phase.m_num; i++)
            {
                SpriteAnimetion.OSpriteInfo axis = unit.getbulletPos((short)(posList[pos + i] - 1));
                Vector2 axisPos;
                // The choice of origin mirrors LargeBeamObjectV3: the unit position when there are
                // several positions, and the muzzle point when there is one.
                if (phase.m_num >= 2)
                {
                    axisPos = unit.m_pos.ToUVec();
                }
                else
                {
                    axisPos = unit.draw_obj.m_pos + new Vector3((float)axis.m_posX, (float)axis.m_posY, 0.0f);
                }
                Vector2 dir = target.m_pos.ToUVec() - axisPos;
                float rota = Mathf.Atan2(dir.y, dir.x);

                // The alpha rises toward 1 as the phase frame approaches. For example, time 30
                // against frame 60 gives 0.5.
                color.a = now_time / phase.m_frame;
                Vector3 targetPos = new Vector3(unit.draw_obj.m_pos.x + (float)axis.m_posX, unit.draw_obj.m_pos.y + (float)axis.m_posY, 0.0f);
                Matrix4x4 mat = Matrix4x4.TRS(targetPos, Quaternion.AngleAxis(rota * Mathf.Rad2Deg, Vector3.forward), Vector3.one);
                float w = m_data.param.speed * 0.5f;
                IRes.Math.Matrix44 m44 = new IRes.Math.Matrix44(mat);
                m44.m_isRotation = true;
                // Draws a strip 1000 units long along the rotated x axis, from -w to w across it.
                IRes2DManager.drawSprite("", 0.0f, -w, 1000.0f, w, 0.0f, m44, color, 0, 0, 0, 0);
            }
        }
    }

    public override void reset()
    {
        m_beams.Clear();
    }

    public void finish(LargeBeamObjectV3 obj)
    {
        BattleUnitV3 unit = (BattleUnitV3)m_unit;
        m_beams.Remove(obj);
        // The unit's direction and movement locks are released only when the last beam of the
        // volley ends.
        if (m_beams.Count == 0)
        {
            unit.noWayReset();
            unit.noMoveReset();

            if (m_unitAnim != null)
            {
                unit.changeUnitAnim(null);
            }
        }
    }
}
