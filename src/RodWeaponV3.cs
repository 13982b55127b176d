/*
 * Rod weapon that builds one RodWeaponObjectV3 per attack position and plays two animations at
 * that muzzle. The fire animation has no callback. The bullet animation calls the object's
 * fireAnimCallBack, which resolves the hit.
 */
using System.Collections.Generic;
using IRes;
/// <summary>
/// ロッド武器クラス
/// 中に弾が何かを持っている
/// </summary>
class RodWeaponV3 : WeaponInterfaceV3
{
    // 描画オブジェクト
    List<SpriteAnimeObject> m_drawObject = new List<SpriteAnimeObject>();
    // 描画場所
    List<int> m_drawIndex = new List<int>();

    public static RodWeaponV3 createObject(BattleAnimetionData data, BattleUnitV3 unit, WeaponInterface.AddParam p)
    {
        RodWeaponV3 obj = new RodWeaponV3();
        obj.init(unit, data, p);

        // Adds a fire-animation sprite each time a position is greater than the number built so
        // far. attack_pos [1,2,2,3] gives sprites for indices 0, 1 and 2, with the repeated 2
        // skipped, while [2,1] gives only index 1.
        for (int i = 0; i < data.param.attack_pos.Count; ++i)
        {
            if (data.param.attack_pos[i] > obj.m_drawObject.Count)
            {
                SpriteAnimeObject temp = new SpriteAnimeObject();
                temp.copy(data.m_fireAnim);
                temp.ChangeSeq(0);
                temp.m_scale.Set(1.0f, 1.0f, 1.0f);
                temp.Update();

                obj.m_drawObject.Add(temp);
                obj.m_drawIndex.Add(data.param.attack_pos[i] - 1);
            }
        }

        return obj;
    }

    public override int attackAdd(ObjectManager manager, BattleUnit temp)
    {
        List<BattleObject> objs = new List<BattleObject>();

        for (int i = 0; i < m_data.attackNum(); ++i)
        {
            BattleObject obj = null;

            obj = RodWeaponObjectV3.createObject(manager, m_unit, m_data, temp, m_addParam);
            objs.Add(obj);


            // 発射アニメ追加
            // コールバックは発射アニメのコールバック
            ((BattleUnitV3)m_unit).addFireAnim( m_data.m_fireAnim, (short)(m_data.getAttackPos()[i] - 1), null, this, true, true);

            // 弾のアニメ追加
            // コールバックは弾アニメのコールバック
            ((BattleUnitV3)m_unit).addFireAnim(m_data.m_bulletAnim, 
                            (short)(m_data.getAttackPos()[i] - 1), 
                                ((RodWeaponObjectV3)obj).fireAnimCallBack, 
                                    this, 
                                        true,
                                        true
                                        );
        }

        // オブジェクトをリンク
        this.linkObjects(ref objs);

        // Returns 3 when at least one rod object was built, and 0 when attackNum() is 0.
        if (objs.Count > 0)
        {
            return 3;
        }
        
        return 0;
    }
}
