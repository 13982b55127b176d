/*
 * Moves a projectile from the attacking unit toward its target and settles the strike when it
 * arrives. createObject builds it from the attacker's bullet animation and damage data, and the
 * ObjectManager then drives update and draw. On each update the bullet steps along targetVector.
 * Once it is within 90 percent of the target's size, isHit decides the result. A hit queues an
 * EffectObject that carries the same DamageObject, and a miss calls attackMissAction. Either way
 * this bullet and every bullet in m_linkObject are marked ended.
 */
using UnityEngine;
using System;

using IRes.Math;
using Vector2 = IRes.Math.Vector2;
using Vector3 = IRes.Math.Vector3;



public class BulletObject : AttackObjectBase
{
    protected DamageObject m_damageObj;
    protected BattleUnit m_target;

    protected SpriteAnimeObject m_object = new SpriteAnimeObject();

    protected float m_offset;

    public static BulletObject createObject(ObjectManager manager, BattleUnit unit,
                                            BattleUnit target, BattleAnimetionData data,
                                                SpriteAnimetion.OSpriteInfo info, WeaponInterface.AddParam p,float offset = 0)
    {

        BulletObject obj = new BulletObject();
        obj.m_manager = manager;
        obj.m_object.copy(data.m_bulletAnim);
        obj.m_object.ChangeSeq(0);
        obj.m_object.m_scale.Set(1, 1, 1);
        obj.m_object.Update();
        obj.m_unit = unit;
        obj.m_target = target;

        // The start point is the sprite info offset added to the shooter's drawn position, so info
        // (4, -2) on a unit drawn at (100, 50) starts at (104, 48).
        obj.m_pos.copy(info.m_posX + unit.draw_obj.m_pos.x, info.m_posY + unit.draw_obj.m_pos.y, 0);


        // This is true when the RIGHT bit is set, whatever other flip bits are present.
        obj.m_first = (info.m_flip & SpriteAnimetion.Flip.RIGHT) == SpriteAnimetion.Flip.RIGHT ? true : false;

        obj.m_data = data;

        obj.m_damageObj = new DamageObject(obj.m_unit, target, data.m_damagePar, p);

        obj.m_offset = offset;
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
        // A target that was missed or has died ends the bullet without any hit or miss being
        // resolved.
        if(m_target.m_state == BattleUnitState.MISS ||
            m_target.m_state == BattleUnitState.DEAD)
        {
            m_end = true;
            return;
        }
        Vector3 lVec = targetVector(m_target, m_offset);
        m_pos.x += lVec.x * m_data.param.speed;
        m_pos.y += lVec.y * m_data.param.speed;

        m_object.m_pos = Common.IResToUnityVal(m_pos);
        // The facing is computed toward a point one step ahead along the movement vector.
        m_object.m_dir.z = getTargetDir(new Vector2(lVec.x + m_pos.x, lVec.y + m_pos.y));
        m_object.Update();
        float len = Vector2.lenght(new Vector2(m_pos.x,m_pos.y) - m_target.m_pos);
        // This is the arrival threshold: with a getSize of 20, the bullet resolves once it is
        // within 18 units.
        if (len <= m_target.getSize() * 0.9f)
        {
            if(isHit(m_target, m_damageObj))
            {
                // The effect spawns where the bullet stopped, and it receives the same
                // DamageObject.
                m_manager.add(EffectObject.createObject(m_data, new Vector2(m_pos.x, m_pos.y),m_target, m_damageObj));
                m_end = true;
                //生成後の移動処理は行わないので衝突後に座標の更新は意味がないので。。
                for (int i = 0; i < m_linkObject.Count; i++) {
                    ((BulletObject)m_linkObject[i]).m_end = true;
                }
            }
            else
            {
                m_end = true;
                m_damageObj.attackMissAction(m_target,false);
                //後続の矢も消去
                for (int i = 0; i < m_linkObject.Count; i++)
                {
                    ((BulletObject)m_linkObject[i]).m_end = true;
                }

            }
            
        }
    }
}
