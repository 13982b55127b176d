/*
 * Launches a group of funnel drones from each attack position of the unit. For every position it
 * builds FinFunnelObjects aimed at living units from getTargets and hides the unit. It then plays
 * one fire animation whose "attack" event hands that position's funnels to the manager and shows
 * the unit again. The funnels are staggered by their creation delay, and the last one in each
 * group is the one that later ends the special attack.
 */
using System.Collections.Generic;

public class FinFunnelWeapon : WeaponInterface
{
    /// <summary> 飛行隊を射出する間隔 </summary>
    private const short INTERVAL = 6;	//タイミング

    private FinFunnelWeapon()
    {
    }

    public static FinFunnelWeapon createObject(BattleAnimetionData data,
        BattleUnit unit, WeaponInterface.AddParam param, bool overlap)
    {
        FinFunnelWeapon obj = new FinFunnelWeapon();

        obj.init(unit, data, param);
        obj.m_overlap = overlap;

        return obj;
    }
    private bool m_overlap;

    /// <summary>
    /// 攻撃生成
    /// </summary>
    /// <param name="Manager">登録先のマネージャー</param>
    /// <param name="target">攻撃目標</param>
    /// <returns>攻撃の実行数。</returns>
    public override int attackAdd(ObjectManager manager, BattleUnit temp)
    {
        // With no attack positions nothing is fired and 0 is returned; each position is reduced by
        // 1 for the bullet sprite lookup.
        List<byte> atkList = m_data.getAttackPos();
        if (atkList.Count == 0)
        {
            return (0);
        }

        List<FunnelWeapon.Funnel> objects = new List<FunnelWeapon.Funnel>();
        List<short> added = new List<short>(atkList.Count);
        int interval = INTERVAL;

        atkList.ForEach((v) => 
        {
            // The target list is rebuilt for each position, so targets removed for one position
            // are available again at the next.
            List<BattleUnit> targets = getTargetListWideWeapon(m_unit, temp);
            List<short> attacks = ZenleVo.PsUtility.MakeList<short>(targets.Count);
            SpriteAnimetion.OSpriteInfo info = m_unit.getbulletPos((short)(v - 1));
            int index = 0 ;

            for (int t = 0; t < m_data.param.option_param[1]; t++)
            {
                if (targets.Count == 0)
                {
                    break;
                }
                index = t;
                // Once there are more drones than targets, or the targets are used up with overlap
                // off, a target is picked at random. The list is never empty here: the loop stops
                // above once no target is left.
                if (targets.Count - t <= 0)
                {
                    index = UnityEngine.Random.Range(0, targets.Count);
                }
                // Funnel t waits t + 6 frames, so 4 funnels wait 6, 7, 8 and 9. Passing interval
                // as type lets only the last one set its end-of-attack flag.
                var obj = FinFunnelObject.createObject(this, targets[index],
                        info, manager, 0.75f, (short)(t + interval), interval);
                objects.Add(new FunnelWeapon.Funnel(obj, v));
                attacks[index] += (short)interval;
                if (!m_overlap)
                {
                    targets.RemoveAt(index);
                }
            }
            
            // A repeated position still gets funnels but no second fire animation.
            if (added.Contains(v))
            {
                return;
            }
            added.Add(v);
            m_unit.skipDrawUnit = true;

            var fire = m_unit.addFireAnim(m_data.m_fireAnim, (short)(v - 1), 
                        (name) => 
                        {
                            // On the fire animation's "attack" event, every funnel in the list
                            // with this position at that moment is registered, and the unit is
                            // drawn again.
                            if (name == "attack")
                            {
                                objects.ForEach((o) =>
                                {
                                    if (o.m_pos == v)
                                    {
                                        manager.add(o.m_obj);
                                    }
                                });
                                m_unit.skipDrawUnit = false;
                            }
                        }, this, true, true, false, null, true);
            fire.anim.m_scale.Set(1.2f, 1.2f, 1.0f);

        });

        // Returns 3 whenever a position exists, even if no living target was found.
        return 3;
    }

    protected List<BattleUnit> getTargetListWideWeapon(BattleUnit unit, BattleUnit target)
    {
        List<BattleUnit> temp = new List<BattleUnit>();
        List<BattleUnit> enemys = unit.m_manager.getTargets(unit.getArmy());
        for (int t = 0; t < enemys.Count; t++)
        {
            if (!enemys[t].isAlive())
            {
                continue;
            }
            temp.Add(enemys[t]);
        }

        return temp;
    }
}
