/*
 * A special attack that can first buff units according to data options, then plays one fire
 * animation whose attack event spawns an SFRBullet. attackAdd reads option 2 to decide on buffs
 * and hands options 3-6 and 7-10 to SpBuffSet for unit groups 0 and 1. It then flags the unit for
 * the special attack and starts the animation. SpBuffSet writes the ability id, buff flag and buff
 * time on the chosen units, then calls buffRepair on the UnitManagerV3.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IRes;
using IRes.Math;

public class SFRFireV3 : WeaponInterfaceV3 {

    private const int OPERROR = 99; // Skill判定用オブジェクトのエラー値
    private SFRFireV3() {

    }
	
    /// <summary>
    /// SFRクラスのインスタンスを作成する
    /// </summary>
    /// <param name="data">攻撃パターンのデータ(CSV)</param>
    /// <param name="unit">攻撃ユニット</param>
    /// <param name="param">補正データ</param>
    /// <returns>生成したインスタンス</returns>
    public static SFRFireV3 createObject(BattleAnimetionData data,
                  BattleUnitV3 unit, WeaponInterface.AddParam param)
    {

        SFRFireV3 obj = new SFRFireV3();
        obj.init(unit, data, param);

        return obj;
    }

    // 攻撃オブジェクト追加
    public override int attackAdd(ObjectManager manager, BattleUnit temp)
    {
        List<byte> data = m_data.getAttackPos();
        // With no attack positions there is nothing to play; data[0] below needs at least one
        // entry.
        if (data.Count == 0)
        {
            return 0;
        }
        // Options 3 and 7 choose the target kind, 4 and 8 the random count, 5 and 9 the ability
        // id, and 6 and 10 the buff time, for groups 0 and 1.
        if (m_data != null &&
            m_data.getOption(2, OPERROR) == 1)
        {
            SpBuffSet(0, m_data.getOption(3, OPERROR),
                m_data.getOption(4, 0), m_data.getOption(5, 0), (short)m_data.getOption(6, 0), (BattleUnitV3)m_unit);

            SpBuffSet(1, m_data.getOption(7, OPERROR),
                m_data.getOption(8, 0), m_data.getOption(9, 0), (short)m_data.getOption(10, 0), (BattleUnitV3)m_unit);
        }


        // Set before the animation starts, so the unit is hidden and marked as in its special
        // attack while the animation plays.
        m_unit.skipDrawUnit = true;
        m_unit.m_spAttackStart = true;
        BattleUnit.SpriteAnimeFirePack pack = m_unit.addFireAnim(m_data.m_fireAnim, (short)(data[0] - 1),
            (string s) =>
            {
                // The bullet spawns only on the exact event string attack, not on strings that
                // merely contain it.
                if (s == "attack")
                {
                    SFRBullet sfrEffect = SFRBullet.createObject(this, temp, manager, 0);
                    manager.add(sfrEffect);
                }
            }, this, true, true, false, null, true);

        // Restarts the returned animation at sequence 0.
        pack.anim.ChangeSeq(0);

        return 3;
    }

    public void SpBuffSet(byte arrysNo, int buffTargets, int randomNum, int opId, short buffTime, BattleUnitV3 unit) {

        // Id 0 means no buff: the method returns before any unit is touched and before buffRepair.
        if (opId == 0) {
            return;
        }

        // 0 buffs the caster, 1 every living unit of the group, and 2 randomNum random living
        // units. Any other value, such as OPERROR, changes no unit but still reaches buffRepair.
        switch(buffTargets) {
            case 0:
                //ユニットへ
                unit.MachineV3.m_ability4.setID(opId);
                unit.m_isBuff = true;
                unit.m_spBuffTime = buffTime;
                break;
            case 1:
                //全体へ
                List<BattleUnit> list = unit.m_manager.getArrys(arrysNo);
                foreach (BattleUnitV3 v3 in list) {
                    if (v3.isAlive())
                    {
                        v3.MachineV3.m_ability4.setID(opId);
                        v3.m_isBuff = true;
                        v3.m_spBuffTime = buffTime;
                    }
                }
                break;
            case 2:
                //ランダム
                List<BattleUnit>  rlist = unit.m_manager.getArrys(arrysNo);
                List<BattleUnitV3> rlistv3 = rlist.Select(e =>(BattleUnitV3)e).ToList();
                int count = rlistv3.Count;
                List<int> count2 = new List<int>() ;
                for (int i = 0; i < count; i++) {
                    if (rlistv3[i].isAlive()){
                        count2.Add(i);
                    }
                }
                // Shuffles the indices of the living units by sorting them on fresh GUIDs.
                int[] array = count2.OrderBy(i => Guid.NewGuid()).ToArray();

                // Clamps the count: with 3 living units and randomNum 5, all 3 are buffed. A zero
                // or negative count buffs nobody.
                if (count2.Count < randomNum) {
                    randomNum = count2.Count;
                }

                for (int a = 0; a < randomNum; a++){
                    rlistv3[array[a]].MachineV3.m_ability4.setID(opId);
                    rlistv3[array[a]].m_isBuff = true;
                    rlistv3[array[a]].m_spBuffTime = buffTime;
                }

                break;
        }

        UnitManagerV3 manager = (UnitManagerV3)unit.m_manager;
        manager.buffRepair();

    }
}
