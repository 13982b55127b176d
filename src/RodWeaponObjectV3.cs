/*
 * A rod attack that never moves. It waits for an animation event and then resolves a single hit or
 * miss on its target. RodWeaponV3 registers fireAnimCallBack on the bullet animation, and on a hit
 * the object adds an effect object to its ObjectManager.
 */
using IRes;
/// <summary>
/// ロッドクラス
/// </summary>
class RodWeaponObjectV3 : AttackObjectBase
{
    BattleUnit m_target = null;
    DamageObjectV3 m_damageObject = null;


    public static RodWeaponObjectV3 createObject(
        ObjectManager manager,
        BattleUnit unit,
        BattleAnimetionData data,
        BattleUnit target,
        WeaponInterface.AddParam p
        )
    {
        return new RodWeaponObjectV3()
        {
            m_manager = manager,
            m_unit = unit,
            m_target = target,
            m_data = data,
            m_damageObject = new DamageObjectV3(unit, target, data.m_damagePar, p, true, false, false)
        };
    }


    //発射アニメと弾アニメが重なっていることを前提とします

    // 攻撃アニメオブジェクトのコールバック
    public void fireAnimCallBack(string str)
    {
        // Any event string containing attack resolves the shot. A target already at 0 HP takes the
        // miss path, and either branch then sets m_end.
        if (str.Contains("attack"))
        {
            // 当たったら
            if(m_target.m_nowHP > 0 && this.isHit(m_target, m_damageObject, 1.0f))
            {
                //エフェクトが存在していれば
                if (m_data != null)
                {
                    // エフェクト追加
                    m_manager.add(
                        EffectObjectV3.createObject(m_data, m_target.m_pos, m_target, m_damageObject)
                    );
                }
            }
            // 外れていたら
            else
            {
                m_damageObject.attackMissAction(m_target, false);
            }
            // 消滅フラグを立てる
            m_end = true;
        }
        else
        {
            //何もしない
        }
    }



    /// <summary>
    /// Same hit roll as the other V3 weapons, with the range type and element read from the damage
    /// object's add params.
    /// </summary>
    public bool isHit(BattleUnit target, DamageObject obj, float par = 1.0f)
    {
        WeaponInterface.AddParam p = obj.m_addParam;

        return BattleMathV3.isHit(m_unit, target, (short)(p.lenType), p.element, obj, par);
    }
}
