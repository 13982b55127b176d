/*
 * Fires funnel drones at each attack position. One FunnelObject always goes to the first target,
 * which the inherited getTargetListWideWeapon lists first as the given target. Up to a
 * speed-derived number of extra funnels then go to random targets, each attempt passing a
 * rarity-based roll. The funnels wait in a shared list until the position's fire animation reports
 * "attack", and then the callback registers the ones with the matching position.
 */
using System.Collections.Generic;
namespace ForceFix
{
    class FixedFunnelWeapon : FixedAllRangeWeapon
    {
        public bool m_overlap;
        public FixedFunnelWeapon()
        {
        }

        public static FixedFunnelWeapon createObject(BattleAnimetionData data,
            BattleUnit unit, WeaponInterface.AddParam p, bool overlap = false)
        {
            FixedFunnelWeapon obj = new FixedFunnelWeapon();

            obj.init(unit, data, p);
            obj.attack_num = IRes.Math.Common.CLAMP(16, 1, (int)data.param.speed);
            obj.m_overlap = overlap;

            return obj;
        }

        /// <summary>
        /// 攻撃生成
        /// </summary>
        /// <param name="Manager">登録先のマネージャー</param>
        /// <param name="target">攻撃目標</param>
        /// <returns>攻撃の実行数。</returns>
        public override int attackAdd(ObjectManager manager, BattleUnit temp)
        {
            // Shared across all attack positions, so each fire callback filters by position.
            System.Collections.Generic.List<Funnel> link = new System.Collections.Generic.List<Funnel>();

            for (int t = 0; t < m_data.attackNum(); t++)
            {
                List<BattleUnit> targets = new List<BattleUnit>(getTargetListWideWeapon(this.m_unit, temp, m_data));
                // Per-target value passed to FunnelObject.createObject, starting at 0 and raised
                // by 6 each time that target gets a funnel. With overlap on, repeated picks of one
                // target get 6, 12 and so on after the first funnel.
                List<float> attacks = new List<float>(IRes.Math.Common.MAX(1, targets.Count));
                byte pos = m_data.getAttackPos()[t];
                for (int z = 0; z < targets.Count; z++)
                {
                    attacks.Add(0);
                }

                // Number of extra funnel attempts after the first; if the clamp yields 0 this is
                // -1 and no extra attempt runs.
                int c = IRes.Math.Common.CLAMP(16, 0, (int)m_data.param.speed) - 1;

                if (targets.Count > 0)
                {

                    BattleObject added = null;
                    added = FunnelObject.createObject(manager, this.m_unit, targets[0], m_data,
                        this.m_unit.draw_obj.m_player.getSeqInfoNow(m_data.getAttackPos()[t] - 1),
                        1,
                        0,
                        m_addParam);

                    link.Add(new Funnel(added, pos));
                    attacks[0] += 6;
                    if (!m_overlap)
                    {
                        targets.RemoveAt(0);
                    }
                }

                for (int f = 0; f < c; f++)
                {
                    if (targets.Count == 0)
                    {
                        break;
                    }
                    // A roll above the rarity's threshold skips the attempt, which still uses up
                    // one of the c tries. Rarity 0 uses 50, and the thresholds for rarities 1 to 8
                    // are 10, 20, 30, 40, 55, 75, 90 and 90. Any other rarity never skips.
                    int per = GameParameter.getRandum(100);
                    switch (m_unit.m_machine.m_chara.getRarity())
                    {
                        case 0:
                            if (per > 50) {
                                continue;
                            }
                            break;
                        case 1:
                            if (per > 10) {
                                continue;
                            }
                            break;
                        case 2:
                            if (per > 20) {
                                continue;
                            }
                            break;
                        case 3:
                            if (per > 30) {
                                continue;
                            }
                            break;
                        case 4:
                            if (per > 40) {
                                continue;
                            }
                            break;
                        case 5:
                            if (per > 55) {
                                continue;
                            }
                            break;
                        case 6:
                            if (per > 75) {
                                continue;
                            }
                            break;
                        case 7:
                            if (per > 90) {
                                continue;
                            }
                            break;
                        case 8:
                            if (per > 90) {
                                continue;
                            }
                            break;
                        default:
                            break;
                    }

                    // Picks a random remaining target; the guard skips the attempt if the returned
                    // index is out of range.
                    int i = GameParameter.getRandum(targets.Count);
                    if (i >= targets.Count)
                    {
                        continue;
                    }

                    BattleObject added = FunnelObject.createObject(manager, this.m_unit, targets[i], m_data,
                        this.m_unit.draw_obj.m_player.getSeqInfoNow(m_data.getAttackPos()[t] - 1),
                        0.75f,
                        attacks[i],
                        m_addParam);

                    link.Add(new Funnel(added, pos));
                    attacks[i] += 6;
                    // With overlap off, each target gets at most one funnel from this position.
                    if (!m_overlap)
                    {
                        targets.RemoveAt(i);
                    }
                }

                this.m_unit.addFireAnim(this.m_data.m_fireAnim, (short)(this.m_data.getAttackPos()[t] - 1),
                    (string str) =>
                    {
                        if (str == "attack")
                        {
                            // Registers every funnel in the shared list whose position byte
                            // matches this fire animation's.
                            for (int i = 0; i < link.Count; i++)
                            {
                                if (link[i].m_pos != pos)
                                {
                                    continue;
                                }
                                manager.add(link[i].m_obj);
                            }
                        }
                    }, this);
            }

            // Returns 3 whenever any funnel was created; since the given target is always listed,
            // that is whenever attackNum is above 0.
            return link.Count > 0 ? 3 : 0;
        }

        /// <summary>
        /// Pairs a funnel with the attack position it was fired from, so the fire callback can pick
        /// out its own funnels.
        /// </summary>
        public struct Funnel
        {
            public BattleObject m_obj;
            public short m_pos;

            public Funnel(BattleObject obj, short pos)
            {
                m_obj = obj;
                m_pos = pos;
            }
        }
    }
}
